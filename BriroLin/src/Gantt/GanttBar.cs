/*
 * Draws one Gantt bar as a rounded, gradient-filled shape whose label is its text followed by the
 * names of attached resources, and lets the user resize or move it with the mouse, edit the label
 * in place and pick actions from a context menu. Positions are exposed in snap units of
 * pixelsBetweenSnaps pixels, and a drag is rounded to whole snaps on mouse-up. The mouse handlers
 * form a sequence: OnMouseMove sets hover flags and moves edges, OnMouseDown reads those flags and
 * records the starting edges and the indices of later bars, and OnMouseUp snaps the bar, raises
 * ValueChanged and DragEnded, and may open the menu whose shift actions use the recorded data. The
 * per-state colours are static and shared, and every live bar subscribes to one static event so it
 * can recolour itself when any of them changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Gantt {
	public partial class GanttBar : UserControl {
		#region Instantiation and Destruction
		
		/// <summary>
		/// Shows the edit box's text under the box while typing; Dispose releases it and sets the
		/// field to null.
		/// </summary>
		private ToolTip tooltip = new ToolTip();

		public GanttBar() {
			InitializeComponent();

			// The designer size is 74x20, so this yields (27, 5, 20, 10): a 20-pixel-wide target
			// centred horizontally and inset 5 pixels top and bottom. OnSizeChanged recomputes it
			// whenever the bar is resized.
			this.defaultLabelClickRect = new Rectangle(this.Width / 2 - 10, 5, 20, this.Height - 10);
			this.labelClickRect = defaultLabelClickRect;

			// Make the label black or white, whichever makes the most sense.
			double val1 = Math.Sqrt(this.ForeColor.R * this.ForeColor.R + this.ForeColor.G * this.ForeColor.G + this.ForeColor.B * this.ForeColor.B);

			// val1 is the colour's distance from black and val2 its distance from white in RGB
			// space. Taking the square roots again does not change which one is larger. A light
			// colour such as Wheat (245,222,179) gives about 376 against 83, so the label is
			// black.
			double val2 = Math.Sqrt((255 - this.ForeColor.R) * (255 - this.ForeColor.R) + (255 - this.ForeColor.G) * (255 - this.ForeColor.G)
				+ (255 - this.ForeColor.B) * (255 - this.ForeColor.B));

			// ForeColor is changed to Gray a few lines below, and OnForeColorChanged repeats this
			// choice, so this value only holds until then.
			this.labelColor = (Math.Sqrt(val1) > Math.Sqrt(val2)) ? Color.Black : Color.White;


			// Each of the four state items uses confirm_Click, which tells them apart by comparing
			// the sender with the fields.
			this.confirmUnconfirmMenuItem = new MenuItem("Confirm / Unconfirm");
			this.confirmMenuItem = new MenuItem("Confirmed", new EventHandler(confirm_Click));
			this.unconfirmMenuItem = new MenuItem("Unconfirmed", new EventHandler(confirm_Click));
			this.projectedMenuItem = new MenuItem("Projected", new EventHandler(confirm_Click));
			this.expectedMenuItem = new MenuItem("Expected", new EventHandler(confirm_Click));
			this.confirmUnconfirmMenuItem.MenuItems.AddRange(new MenuItem[] { confirmMenuItem, unconfirmMenuItem, expectedMenuItem, projectedMenuItem });
			adjustLaterRowsMenuItem = new MenuItem("Adjust later rows", new EventHandler(moveAndShiftLater_Click));
			adjustOverlappingAndLaterRowsMenuItem = new MenuItem("Adjust overlapping and later rows", new EventHandler(moveAndShiftOverlappingAndLater_Click));
			attachResourceMenuItem = new MenuItem("Attach/remove resource...", new EventHandler(attachResource_Click));
			availableResourcesMenuItem = new MenuItem("Attachable resources");
			// This menu is only shown from OnMouseUp after a right-button drag of the right edge
			// or of the whole bar.
			this.dragMenu = new ContextMenu(new MenuItem[] { confirmUnconfirmMenuItem, adjustLaterRowsMenuItem, adjustOverlappingAndLaterRowsMenuItem, availableResourcesMenuItem, attachResourceMenuItem });
			// AllPaintingInWmPaint together with ResizeRedraw makes every resize repaint the whole
			// rounded shape from OnPaint. SupportsTransparentBackColor is needed so the
			// transparent BackColor on the next lines is accepted.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
			// Setting ForeColor runs OnForeColorChanged, which derives the specular, gradient-end,
			// border and label colours from it.
			this.ForeColor = Color.Gray;
			// The minimum width is one snap. The drag code in OnMouseMove refuses to shrink the
			// bar below MinimumSize.Width.
			this.MinimumSize = new Size(pixelsBetweenSnaps, 10);

			// Set up the text edit box.
			labelEditBox = new TextBox();
			// The box is hidden until OpenLabelTextBox shows it. Losing focus, or pressing Enter
			// or Escape, closes it through CloseTextBox, which copies the text into Text.
			labelEditBox.TextAlign = HorizontalAlignment.Center;
			labelEditBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelEditBox.Leave += textBox_Leave;
			labelEditBox.KeyPress += textBox_KeyPress;
			labelEditBox.Visible = false;
			labelEditBox.TextChanged += labelEditBox_TextChanged;
			this.Controls.Add(labelEditBox);

			// The event is static, so it holds a reference to this bar until Dispose or the
			// finalizer removes the handler again.
			GanttBar.TypeColorChanged += new EventHandler(GanttBar_TypeColorChanged);
		}

		/// <summary>
		/// Runs for every subscribed bar when any static state colour is set, with a null sender.
		/// It reapplies the colour for the current state, but unlike the IsConfirmed setter it
		/// neither clears the other check marks nor raises ConfirmedChanged.
		/// </summary>
		void GanttBar_TypeColorChanged(object sender, EventArgs e) {
			// Update our color because our type color may have changed.
			if (isConfirmed == GanttChartWrapper.ConfirmedState.Confirmed) {
				this.ForeColor = ConfirmedColor;
				this.confirmMenuItem.Checked = true;
			} else if (isConfirmed == GanttChartWrapper.ConfirmedState.Unconfirmed) {
				this.ForeColor = UnconfirmedColor;
				this.unconfirmMenuItem.Checked = true;
			} else if (isConfirmed == GanttChartWrapper.ConfirmedState.Expected) {
				this.ForeColor = ExpectedColor;
				this.expectedMenuItem.Checked = true;
			} else {
				this.ForeColor = ProjectedColor;
				this.projectedMenuItem.Checked = true;
			}

			this.Invalidate();
		}

		/// <summary>
		/// Removing the handler again here is harmless if Dispose already did it, because removing
		/// a delegate that is not subscribed does nothing.
		/// </summary>
		~GanttBar() {
			GanttBar.TypeColorChanged -= new EventHandler(GanttBar_TypeColorChanged);
		}

		/// <summary>
		/// Rebuilds the "Attachable resources" submenu from the manager. It lists only the
		/// resources of groups in which the current user is a member allowed to change resources,
		/// checks the ones already attached, and sorts them by text. It runs when Manager is set
		/// and after the attach dialog closes.
		/// </summary>
		private void PopulateAvailableResources() {
			// Clear the menu items.
			while (this.availableResourcesMenuItem.MenuItems.Count != 0) {
				// Each old item is detached and disposed before new ones are built, so repeated
				// calls do not accumulate items.
				MenuItem mi = this.availableResourcesMenuItem.MenuItems[0];
				this.availableResourcesMenuItem.MenuItems.RemoveAt(0);
				mi.Dispose();
			}

			if (this.manager != null) {
				// The resource list is fetched once and then filtered per group in the loop below.
				AttachableResourceWrapper[] attachableResources = this.manager.GetAttachableResourceList();

				// Sort the menu items.
				List<MenuItem> newMenuItems = new List<MenuItem>();

				for (int groupIndex = 0; groupIndex < this.manager.GroupCount; ++groupIndex) {
					string groupName = manager.GetGroupName(groupIndex);

					using (UserGroupWrapper group = manager.GetUserGroup(groupName)) {
						// Only add that groups resources if I'm an administrator of that group.
						GroupMemberWrapper me = group.GetMember(manager.UserName);

						// A null member means the user is not in this group, so none of its
						// resources are offered.
						if ((me != null) && me.CanChangeResources) {
							for (int j = 0; j < attachableResources.Length; ++j) {
								if (attachableResources[j].Group == groupName && attachableResources[j].IsAttachable) {
									MenuItem menuItem = new MenuItem(groupName + "/" + attachableResources[j].Name, new EventHandler(resourceMenuItem_Click));
									// The Tag holds the resource id. resourceMenuItem_Click and
									// SetAttachedResources match on it, so it must stay a string.
									menuItem.Tag = attachableResources[j].Id;
									// A single & in a WinForms menu caption marks a mnemonic and
									// is not shown. Doubling it displays a literal ampersand, for
									// example "R&D/Lab" becomes "R&&D/Lab".
									menuItem.Text = menuItem.Text.Replace("&", "&&");

									// Check the menu item if it is currently attached.
									for (int x = 0; x < this.attachedResourceIds.Length; ++x) {
										if ((string)menuItem.Tag == this.attachedResourceIds[x]) {
											menuItem.Checked = true;
											break;
										}
									}

									newMenuItems.Add(menuItem);
								}
							}
						}
					}
				}

				// Sort by name.
				for (int i = 0; i < newMenuItems.Count - 1; ++i) {
					// This is a simple exchange sort by String.CompareTo, which is
					// culture-sensitive. For n items it makes n(n-1)/2 comparisons, which is fine
					// for menu-sized lists.
					for (int j = i + 1; j < newMenuItems.Count; ++j) {
						if (newMenuItems[i].Text.CompareTo(newMenuItems[j].Text) > 0) {
							MenuItem temp = newMenuItems[i];
							newMenuItems[i] = newMenuItems[j];
							newMenuItems[j] = temp;
						}
					}
				}

				this.availableResourcesMenuItem.MenuItems.AddRange(newMenuItems.ToArray());
			}

			// An empty submenu is disabled rather than hidden, and this also covers a null
			// manager.
			if (this.availableResourcesMenuItem.MenuItems.Count == 0) {
				this.availableResourcesMenuItem.Enabled = false;
			} else {
				this.availableResourcesMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// Toggles one resource between attached and detached. attachedResourceIds and
		/// attachedResourceAlternateNames are parallel arrays, so both always grow or shrink at the
		/// same index to stay aligned. AttachedResourcesChanged is raised in either case.
		/// </summary>
		private void resourceMenuItem_Click(object sender, EventArgs e) {
			MenuItem menuItem = (MenuItem)sender;
			bool removed = false;

			for (int i = 0; i < this.attachedResourceIds.Length; ++i) {
				if ((string)menuItem.Tag == this.attachedResourceIds[i]) {
					menuItem.Checked = false;

					// Remove the resource id from the list.
					List<string> ids = new List<string>();
					List<string> alternateNames = new List<string>();

					// Copying the entries before and after index i into new lists drops entry i
					// from both arrays. For example, ids [a,b,c] with i=1 become [a,c].
					for (int j = 0; j < i; ++j) {
						ids.Add(this.attachedResourceIds[j]);
						alternateNames.Add(this.attachedResourceAlternateNames[j]);
					}

					for (int j = i + 1; j < this.attachedResourceIds.Length; ++j) {
						ids.Add(this.attachedResourceIds[j]);
						alternateNames.Add(this.attachedResourceAlternateNames[j]);
					}

					this.attachedResourceIds = ids.ToArray();
					this.attachedResourceAlternateNames = alternateNames.ToArray();
					removed = true;
					break;
				}
			}

			// No attached id matched, so the resource is appended. Its alternate name is built as
			// "group/name" from the manager so it can still be shown when the id is later unknown.
			if (!removed) {
				menuItem.Checked = true;
				List<string> a = new List<string>();
				a.AddRange(this.attachedResourceIds);
				a.Add((string)menuItem.Tag);
				this.attachedResourceIds = a.ToArray();

				// This assumes the manager still knows the id from the menu Tag, because ar is
				// dereferenced without a null check.
				using (AttachableResourceWrapper ar = manager.GetAttachableResource((string)menuItem.Tag)) {
					List<string> b = new List<string>();
					b.AddRange(this.attachedResourceAlternateNames);
					b.Add(ar.Group + "/" + ar.Name);
					this.attachedResourceAlternateNames = b.ToArray();
				}
			}

			if (this.attachedResourcesChanged != null) {
				this.attachedResourcesChanged(this, null);
			}
		}

		private void labelEditBox_TextChanged(object sender, EventArgs e) {
			// Tell the user that their text will be cut off.
			tooltip.Show(labelEditBox.Text, labelEditBox, 0, labelEditBox.Height, 2500);
		}
		#endregion


		#region Properties

		/// <summary>
		/// The flag is only read by TextAsShown while painting, so invalidating is enough to apply
		/// a change.
		/// </summary>
		public bool ShowPrimaryGroupNameOnResources {
			get { return this.showPrimaryGroupNameOnResources; }
			set { 
				this.showPrimaryGroupNameOnResources = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// The BriroLin to use for resource info.
		/// </summary>
		public ManagerWrapper Manager {
			get { return this.manager; }
			// Replacing the manager immediately rebuilds the resource submenu against the new one.
			set {
				this.manager = value;
				this.PopulateAvailableResources();
			}
		}

		/// <summary>
		/// Pixels per snap unit. It is used as a divisor in LeftEdge and RightEdge, so a value of
		/// zero would make those getters divide by zero.
		/// </summary>
		private int pixelsBetweenSnaps = 10;

		/// <summary>
		/// The number of pixels in each 'snap'.  For example if one day is represented by ten
		/// pixels then pixelsBetweenSnaps should be
		/// set to ten.
		/// </summary>
		public int PixelsBetweenSnaps {
			get { return this.pixelsBetweenSnaps; }
			// The edges are read in the old snap size and written back in the new one, so the bar
			// keeps its snap positions and its pixels scale. For example, LeftEdge 2 at 10 pixels
			// means Left 20, and at 15 pixels it becomes Left 30. LeftEdge is restored first
			// because the RightEdge setter computes Width from the current Left.
			set {
				// Round our both our edges to the current pixelsBetweenSnaps value.
				int saveLeftEdge = LeftEdge;
				int saveRightEdge = RightEdge;
				this.pixelsBetweenSnaps = value;
				this.MinimumSize = new Size(this.pixelsBetweenSnaps, 10);
				LeftEdge = saveLeftEdge;
				RightEdge = saveRightEdge;
			}
		}

		/// <summary>
		/// LeftEdge property, gets/sets the left edge of the bar but instead of
		/// using pixels it uses pixelsBetweenSnaps to determine the position
		/// of edges.  if pixelsBetweenSnaps is ten and the left edge is located
		/// at a twenty pixel offset then LeftEdge will be two.  Also if the
		/// left edge changes then the left edge will snap to align with a
		/// snap and then ValueChanged will be raised.
		/// </summary>
		public int LeftEdge {
			get {
				// Math.Round rounds halves to even by default, so Left 25 with 10-pixel snaps
				// gives 2, while Left 35 gives 4.
				return (int)Math.Round(((double)this.Left) / pixelsBetweenSnaps);
			}
			set {
				int formerLeftVal = this.Left;
				// Only Left moves, so Width is unchanged and the right edge shifts with it.
				// ValueChanged is raised only if the pixel position actually changed.
				this.Left = value * pixelsBetweenSnaps;

				if (formerLeftVal != this.Left) {
					if (this.valueChanged != null) {
						this.valueChanged(this, null);
					}
				}
			}
		}

		/// <summary>
		/// RightEdge property, gets/sets the right edge of the bar but instead
		/// of using pixels it uses pixelsBetweenSnaps to determine the position
		/// of edges.  if pixelsBetweenSnaps is ten and the right edge is set to 1
		/// then the right edge will move so that it is offfset twenty pixels.
		/// RightEdge can never be less than LeftEdge meaning that if LeftEdge is
		/// set to two then RightEdge will be set to two.  If the right edge
		/// changes then the right edge will snap to align with a snap and then
		/// ValueChanged will be raised.
		/// </summary>
		public int RightEdge {
			get {
				// The result is the index of the last snap the bar covers, hence the -1. For
				// example, Right 50 with 10-pixel snaps gives 4, so a bar covering snaps 2 to 4
				// spans pixels 20 to 50.
				return (int)Math.Round(((double)this.Right) / pixelsBetweenSnaps) - 1;
			}
			set {
				// New width is full snaps after left edge.

				int formerVal = this.Width;
				// The inverse of the getter: the right pixel becomes (value+1) snaps and Width is
				// the distance from Left. For value 4 and Left 20 that is 50 - 20 = 30.
				// MinimumSize keeps the result at least one snap wide.
				this.Width = (value + 1) * pixelsBetweenSnaps - this.Left;

				if (formerVal != this.Width) {
					if (this.valueChanged != null) {
						this.valueChanged(this, null);
					}
				}
			}
		}

		public event EventHandler ValueChanged {
			add {
				this.valueChanged += value;
			}
			remove {
				this.valueChanged -= value;
			}
		}

		public event EventHandler AttachedResourcesChanged {
			add {
				this.attachedResourcesChanged += value;
			}
			remove {
				this.attachedResourcesChanged -= value;
			}
		}

		public event EventHandler Drag {
			add {
				this.drag += value;
			}
			remove {
				this.drag -= value;
			}
		}

		public event EventHandler DragEnded {
			add {
				this.dragEnded += value;
			}
			remove {
				this.dragEnded -= value;
			}
		}

		/// <summary>
		/// Raised at most every 50 ms while a drag is beyond the left or right side of the parent,
		/// asking the field to scroll.
		/// </summary>
		internal event EventHandler<GanttFieldScrollRequestedEventArgs> GanttFieldScrollRequested {
			add {
				this.ganttFieldScrollRequested += value;
			}
			remove {
				this.ganttFieldScrollRequested -= value;
			}
		}

		#region TypeColor

		/// <summary>
		/// The static backing delegate is shared by every bar. Each bar adds itself in its
		/// constructor.
		/// </summary>
		public static event EventHandler TypeColorChanged {
			add {
				typeColorChanged += value;
			}
			remove {
				typeColorChanged -= value;
			}
		}

		public static readonly Color DefaultUnconfirmedColor = Color.Wheat;
		/// <summary>
		/// ControlPaint.Dark and LightLight derive the confirmed and projected defaults from base
		/// colours, and the setters below can replace any of the four.
		/// </summary>
		public static readonly Color DefaultConfirmedColor = ControlPaint.Dark(Color.LightCyan);
		public static readonly Color DefaultProjectedColor = ControlPaint.LightLight(Color.LightGray);
		public static readonly Color DefaultExpectedColor = Color.Maroon;

		private static Color unconfirmedColor = DefaultUnconfirmedColor;
		private static Color confirmedColor = DefaultConfirmedColor;

		private static Color projectedColor = DefaultProjectedColor;

		private static Color expectedColor = DefaultExpectedColor;

		/// <summary>
		/// The color of the bar when it is unconfirmed.  TypeColorChanged
		/// will be raised if the value is modified.
		/// </summary>
		public static Color UnconfirmedColor {
			get { return unconfirmedColor; }
			set {
				unconfirmedColor = value;

				if (typeColorChanged != null) {
					// The sender is null because the change belongs to the class rather than to
					// one bar. Each subscribed bar recolours itself in GanttBar_TypeColorChanged.
					typeColorChanged(null, null);
				}
			}
		}

		/// <summary>
		/// The color of confirmed bars.
		/// </summary>
		public static Color ConfirmedColor {
			get { return confirmedColor; }
			set {
				confirmedColor = value;

				if (typeColorChanged != null) {
					typeColorChanged(null, null);
				}
			}
		}

		/// <summary>
		/// The color of projected bars.
		/// </summary>
		public static Color ProjectedColor {
			get { return projectedColor; }
			set {
				projectedColor = value;

				if (typeColorChanged != null) {
					typeColorChanged(null, null);
				}
			}
		}

		/// <summary>
		/// The color of expected bars.
		/// </summary>
		public static Color ExpectedColor {
			get { return expectedColor; }
			set {
				expectedColor = value;

				if (typeColorChanged != null) {
					typeColorChanged(null, null);
				}
			}
		}

		#endregion TypeColor

		/// <summary>
		/// Whether or not the bar is confirmed.
		/// </summary>
		public GanttChartWrapper.ConfirmedState IsConfirmed {
			// The setter clears all four state check marks first, so exactly one ends up checked.
			get { return isConfirmed; }
			set {
				isConfirmed = value;
				for (int i = 0; i < confirmUnconfirmMenuItem.MenuItems.Count; ++i) {
					confirmUnconfirmMenuItem.MenuItems[i].Checked = false;
				}

				if (isConfirmed == GanttChartWrapper.ConfirmedState.Confirmed) {
					this.ForeColor = ConfirmedColor;
					this.confirmMenuItem.Checked = true;
				} else if (isConfirmed == GanttChartWrapper.ConfirmedState.Unconfirmed) {
					this.ForeColor = UnconfirmedColor;
					this.unconfirmMenuItem.Checked = true;
				} else if (isConfirmed == GanttChartWrapper.ConfirmedState.Expected) {
					this.ForeColor = ExpectedColor;
					this.expectedMenuItem.Checked = true;
				} else {
					this.ForeColor = ProjectedColor;
					this.projectedMenuItem.Checked = true;
				}

                this.Invalidate();

				// This fires whenever the property is set, also when it is
				// changed internally.
				if (confirmedChanged != null) {
					confirmedChanged(this, null);
				}
			}
		}

		public event EventHandler ConfirmedChanged {
			add {
				this.confirmedChanged += value;
			}
			remove {
				this.confirmedChanged -= value;
			}
		}

		/// <summary>
		/// The label text of the bar.
		/// </summary>
		public override string Text {
			// It can be null if a caller sets null, which TextAsShown treats as empty.
			get { return this.text; }
			set {
				this.text = value;
				this.Invalidate();
				// Calling the base handler directly raises TextChanged without going through this
				// class's OnTextChanged override, which would only invalidate again.
				base.OnTextChanged(new EventArgs());
			}
		}

		/// <summary>
		/// The label text followed by the names of the attached resources.
		/// </summary>
		public string TextAsShown {
			// Builds the painted label: the text, then the attached resources in parentheses,
			// separated by commas. A group prefix is left out when the group equals the user's
			// name, or when it is the primary group and ShowPrimaryGroupNameOnResources is off.
			// For example, text "Build" with a primary-group resource "Crane" gives "Build
			// (Crane)". The manager must be set whenever resources are attached, because it is
			// dereferenced here.
			get {
				string shown = this.text;
				if (shown == null) {
					shown = "";
				}

				if (this.attachedResourceIds.Length != 0) {
					if (shown != "") {
						shown += " (";
					} else {
						shown += "(";
					}
				}

				for (int i = 0; i < this.attachedResourceIds.Length; ++i) {
					using (AttachableResourceWrapper resource = this.manager.GetAttachableResource(this.attachedResourceIds[i])) {
						// The manager does not know this id, so the stored "group/name" alternate
						// name is split at its first slash. The name is shown in square brackets,
						// for example "[Team/Lift]". With no slash the whole string is taken as
						// the name, and the group stays empty.
						if (resource == null) {
							// Unknown resource, so use its alternate name ("group/name").
							string groupName = "";
							string resourceName = "";
							int slashIndex = this.attachedResourceAlternateNames[i].IndexOf('/');
							if (slashIndex != -1) {
								groupName = this.attachedResourceAlternateNames[i].Substring(0, slashIndex);
								resourceName = this.attachedResourceAlternateNames[i].Substring(slashIndex + 1);
							} else {
								resourceName = this.attachedResourceAlternateNames[i];
							}

							shown += "[";
							if (groupName != this.manager.UserName) {
								if (groupName != this.manager.PrimaryGroup || this.showPrimaryGroupNameOnResources) {
									shown = shown + groupName + "/";
								}
							}
							shown = shown + resourceName + "]";
						} else {
							if (resource.Group != this.manager.UserName) {
								if (resource.Group != this.manager.PrimaryGroup || this.showPrimaryGroupNameOnResources) {
									shown = shown + resource.Group + "/";
								}
							}
							shown += resource.Name;
						}

						// The comma or closing parenthesis is appended after each entry, so the
						// last one closes the list that was opened above.
						if (i < this.attachedResourceIds.Length - 1) {
							shown += ", ";
						} else {
							shown += ")";
						}
					}
				}

				return shown;
			}
		}
		#endregion

		#region Drawing the bar

		/// <summary>
		/// OnForeColorChanged
		/// </summary>
		protected override void OnForeColorChanged(EventArgs e) {
			// Make the specular color.
			int r = (int)Math.Min(1.4 * this.ForeColor.R, 255);
			// The highlight colour is the fore colour brightened by 40 percent and capped at 255,
			// so Gray (128,128,128) gives (179,179,179).
			int g = (int)Math.Min(1.4 * this.ForeColor.G, 255);
			int b = (int)Math.Min(1.4 * this.ForeColor.B, 255);
			this.specularColor = Color.FromArgb(r, g, b);
			// The gradient runs from the opaque fore colour to the same colour at alpha 150, so
			// the lower part of the bar lets the background show through a little.
			this.gradientEndColor = Color.FromArgb(150, this.ForeColor.R, this.ForeColor.G, this.ForeColor.B);
			// The border is 10 darker per channel, floored at 0, so Gray gives (118,118,118).
			this.borderColor = Color.FromArgb(Math.Max(this.ForeColor.R - 10, 0), Math.Max(this.ForeColor.G - 10, 0), Math.Max(this.ForeColor.B - 10, 0));

			// Make the label black or white, whichever makes the most sense.
			double val1 = Math.Sqrt(this.ForeColor.R * this.ForeColor.R + this.ForeColor.G * this.ForeColor.G + this.ForeColor.B * this.ForeColor.B);

			double val2 = Math.Sqrt((255 - this.ForeColor.R) * (255 - this.ForeColor.R) + (255 - this.ForeColor.G) * (255 - this.ForeColor.G)
				+ (255 - this.ForeColor.B) * (255 - this.ForeColor.B));

			this.labelColor = (Math.Sqrt(val1) > Math.Sqrt(val2)) ? Color.Black : Color.White;
            base.OnForeColorChanged(e);
        }

		private Color specularColor = Color.White;
		private Color borderColor = Color.Black;
		private Color gradientEndColor = Color.Transparent;
		private string text = "";
		private bool drawLabel = true;
		private Color labelColor = Color.Black;
		/// <summary>
		/// Parallel arrays: index i of each describes the same resource. They start empty, not
		/// null, so the Length checks elsewhere need no null test.
		/// </summary>
		private string[] attachedResourceIds = new string[0];
		private string[] attachedResourceAlternateNames = new string[0];

		/// <summary>
		/// This should be called by both OnPaint and for image exporting.
		/// </summary>
		private void DoPaint(Graphics g, Rectangle destRect, bool saveLabelRect, bool showResources, bool showNotes) {
			// Draws the bar into destRect of any Graphics. OnPaint passes saveLabelRect true so
			// the clickable label area follows the measured text, while exporting through
			// PaintToGraphics passes false to leave it untouched.
			if (destRect.Width > 0 && destRect.Height > 0) {
				GraphicsPath gp = new GraphicsPath();
				// The corner arc size is limited by the height, by 18, and by about half the
				// width. For the default 74x20 bar that is min(18, min(18, 34)) = 18, and the
				// value is forced to at least 1 so AddArc always gets a positive size.
				int bubbleRadius = Math.Min(destRect.Height - 1 - 1, Math.Min(18, (destRect.Width - 3) / 2 - 1));
				if (bubbleRadius <= 0) {
					bubbleRadius = 1;
				}

				// The shape is inset by bumperSize (3) on every side, leaving a margin around the
				// rounded outline inside the control.
				int left = destRect.Left + bumperSize;
				int top = destRect.Top + bumperSize;
				int right = destRect.Right - bumperSize;
				int bottom = destRect.Bottom - bumperSize;

				int middleTop = top + bubbleRadius;
				int middleBottom = bottom - bubbleRadius;
				// The straight sides are added only when there is room between the arcs. For a
				// 20-pixel-high bar, middleTop 21 is not below middleBottom -1, so no vertical
				// lines are added and the ends are made of arcs only.
				if (middleTop < middleBottom) {
					gp.AddLine(left, middleTop, left, middleBottom);
				}
				gp.AddArc(left, top, bubbleRadius, bubbleRadius, 180, 90);

				int middleLeft = left + bubbleRadius;
				int middleRight = right - bubbleRadius;
				if (middleLeft < middleRight) {
					gp.AddLine(middleLeft, top, middleRight, top);
				}
				gp.AddArc(right - bubbleRadius, top, bubbleRadius, bubbleRadius, 270, 90);

				if (middleTop < middleBottom) {
					gp.AddLine(right, middleTop, right, middleBottom);
				}
				gp.AddArc(right - bubbleRadius, bottom - bubbleRadius, bubbleRadius, bubbleRadius, 0, 90);

				if (middleLeft < middleRight) {
					gp.AddLine(right - bubbleRadius, bottom, left + bubbleRadius, bottom);
				}
				gp.AddArc(left, bottom - bubbleRadius, bubbleRadius, bubbleRadius, 90, 90);

				// Create the gradient brush.
				Rectangle dest = new Rectangle(left, top, right - left, bottom - top);
				if (dest.Width > 0 && dest.Height > 0) {
					// An angle of 90 degrees makes the gradient run from top to bottom. The width
					// and height check above matters because LinearGradientBrush does not accept
					// an empty rectangle.
					using (LinearGradientBrush lgb = new LinearGradientBrush(dest, this.ForeColor, this.gradientEndColor, 90, false)) {
						g.FillPath(lgb, gp);
					}
				}
				using (Pen redPen = new Pen(this.borderColor)) {
					g.DrawPath(redPen, gp);
				}

				// Highlight arrow in the top left corner.
				int originX = 4 + destRect.Left;
				int originY = 4 + destRect.Top;
				const int ts = bumperSize;
				GraphicsPath triangle = new GraphicsPath();
				triangle.AddLine(originX + 2 + ts, originY + ts, originX + 5 + ts, originY + ts);
				triangle.AddLine(originX + 5 + ts, originY + ts, originX + ts, originY + 5 + ts);
				triangle.AddLine(originX + ts, originY + 5 + ts, originX + ts, originY + 2 + ts);
				triangle.AddLine(originX + ts, originY + 2 + ts, originX + 2 + ts, originY + ts);
				using (Pen p = new Pen(this.specularColor)) {
					g.DrawPath(p, triangle);
				}
				using (SolidBrush slb = new SolidBrush(this.specularColor)) {
					g.FillPath(slb, triangle);
				}
				triangle.Dispose();

				// drawLabel is false while the edit box is open, so the painted text does not show
				// through behind it.
				if (drawLabel) {
					// Draw the label if there is one.
					if (showNotes) {
                        // r1 keeps the caller's clip so it can be restored. r2 is that clip
                        // narrowed to the bar outline, so the text is cut off at the rounded
                        // shape.
                        Region r1 = g.Clip.Clone();
						Region r2 = g.Clip.Clone();
						r2.Intersect(gp);
						g.SetClip(r2, CombineMode.Replace);
                        using (SolidBrush slb = new SolidBrush(labelColor)) {
							StringFormat sf = new StringFormat();
							sf.Alignment = StringAlignment.Center;
							SizeF size = g.MeasureString(this.TextAsShown, this.Font);
                            
							// The layout rectangle extends 5000 pixels past each side, so centred
							// text is never wrapped or trimmed by the layout. Only the clip to the
							// outline limits it, and it is vertically centred on the measured line
							// height.
							RectangleF r = new RectangleF(destRect.Left - 5000, destRect.Top + destRect.Height / 2 - size.Height / 2, destRect.Width + 2 * 5000, size.Height);
                            
                            // MeasureString above always measures TextAsShown, so the saved click
                            // area fits the full label even when only Text is drawn.
                            string s;
                            if (showResources) {
								s = this.TextAsShown;
							} else {
								s = this.Text;
							}

							g.DrawString(s, this.Font, slb, r, sf);
							sf.Dispose();

                            // Save the dimensions of the label rect.
                            if (saveLabelRect) {
                                // With empty text the click area falls back to the default
                                // 20-pixel target. Otherwise it is centred and as wide as the
                                // measured text.
                                if (size.Width == 0) {
                                    this.labelClickRect = this.defaultLabelClickRect;
                                } else {
                                    this.labelClickRect = new Rectangle(destRect.Width / 2 - (int)size.Width / 2, this.defaultLabelClickRect.Top, (int)size.Width, this.defaultLabelClickRect.Height);
                                }
                            }
                        }
						g.SetClip(r1, CombineMode.Replace);
						r1.Dispose();
						r2.Dispose();
                    }
				}
				gp.Dispose();
			}
		}

		/// <summary>
		/// OnPaint
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			// On screen the label always includes resources, and the clickable label area is
			// updated from this paint.
			DoPaint(e.Graphics, new Rectangle(0, 0, this.Width, this.Height), true, true, true);
		}
		#endregion

		/// <summary>
		/// Runs when the base class raises TextChanged, such as through the Text setter's call to
		/// base.OnTextChanged.
		/// </summary>
		protected override void OnTextChanged(EventArgs e) {
			this.Invalidate();
			base.OnTextChanged(e);
		}

		internal void PaintToGraphics(Graphics g, Rectangle destRect, bool showResources, bool showNotes) {
			// Passes saveLabelRect as false so exporting at another size does not move the
			// on-screen click target.
			DoPaint(g, destRect, false, showResources, showNotes);
		}

		void timer_Tick(object sender, EventArgs e) {
			Random r = new Random();
			int rc = r.Next(256);
			int gc = r.Next(256);
			int bc = r.Next(256);
			this.ForeColor = Color.FromArgb(rc, gc, bc);
		}

		/// <summary>
		/// Starts at MinValue so the first drag past the parent's edge sends a scroll request at
		/// once.
		/// </summary>
		private DateTime lastDragScrollEventTime = DateTime.MinValue;

		#region Event Handling


        /// <summary>
        /// A click while the editor is open commits its text. Otherwise, a click inside the label
        /// area, tested against the current screen mouse position converted to client coordinates,
        /// opens the editor.
        /// </summary>
        protected override void OnClick(EventArgs e) {
            if (this.labelEditBox.Visible) {
                // If the text box is open (being edited), then close it and save changes.
                CloseTextBox();
            } else if (this.labelClickRect.Contains(PointToClient(Control.MousePosition))) {
                label_Click(this, null);
            }
            base.OnClick(e);
        }

		/// <summary>
		/// Keeps the clickable label area centered on the bar.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			// The height of a sample string in the bar's font serves as the line height for the
			// clickable label area.
			int textHeight;
			using (Graphics g = this.CreateGraphics()) {
				textHeight = (int)Math.Ceiling(g.MeasureString("Hi.", this.Font).Height);
			}

			this.defaultLabelClickRect.X = this.Width / 2 - 10;
			this.defaultLabelClickRect.Width = 20;
			// The label area is vertically centred but at least 5 pixels from the top, and it is
			// no taller than the bar minus 10. Only Y and Height are copied to labelClickRect,
			// because its X and Width are set from the text measured in DoPaint.
			this.defaultLabelClickRect.Y = Math.Max(this.Height / 2 - textHeight / 2, 5);
			this.defaultLabelClickRect.Height = Math.Min(textHeight, this.Height - 5 - 5);
			this.labelClickRect.Y = this.defaultLabelClickRect.Y;
			this.labelClickRect.Height = this.defaultLabelClickRect.Height;
			base.OnSizeChanged(e);
		}

        /// <summary>
        /// Called when the mouse hovers over the bar.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
			// The drag branches resize or move the bar in the parent's coordinates. The hover code
			// below sets the flags that the next OnMouseDown reads.
			base.OnMouseMove(e);

			if (this.draggingLeft) {
				if (this.Parent != null) {

					Point newParentPos = this.Parent.PointToClient(this.PointToScreen(e.Location));
					int newPos = newParentPos.X;
					int left = newPos;
					// The left edge follows the mouse while the right edge stays put, because the
					// width shrinks by as much as Left grows. For example, Left 20 and Width 50
					// with the mouse at 35 give bounds X 35 and Width 35. The move is skipped if
					// it would leave less than one MinimumSize width.
					int gapSincePush = left - this.Location.X;
					if (left <= this.Right - this.MinimumSize.Width) {
						this.Parent.SuspendLayout();
						this.Bounds = new Rectangle(left, this.Location.Y, this.Width - gapSincePush, this.Height);
						this.Parent.ResumeLayout();
					}
				}
				if (this.drag != null) {
					this.drag(this, null);
				}
			} else if (this.draggingRight) {
				if (this.Parent != null) {
					Point newParentPos = Parent.PointToClient(this.PointToScreen(e.Location));
					int newPos = newParentPos.X;
					int right = newPos;
					// The right edge follows the mouse only while the width stays at least
					// MinimumSize.Width.
					if (right - this.Location.X >= this.MinimumSize.Width) {
						this.Parent.SuspendLayout();
						this.Bounds = new Rectangle(this.Location.X, this.Location.Y, right - this.Location.X, this.Height);
						this.Parent.ResumeLayout();
					}
				}
				if (this.drag != null) {
					this.drag(this, null);
				}
			} else if (this.draggingBoth) {
				if (this.Parent != null) {
					Point parentPos = Parent.PointToClient(this.PointToScreen(e.Location));
					int newPos = parentPos.X;
					// The whole bar moves by the mouse delta since the last event, measured in
					// parent coordinates. lastMousePosX is seeded in OnMouseDown and nudged by one
					// snap when a scroll is requested.
					int deltaPos = newPos - lastMousePosX;
					lastMousePosX = newPos;
					this.Left += deltaPos;
					// The bar is repainted right away through a fresh Graphics instead of waiting
					// for a queued paint.
					using (Graphics g = this.CreateGraphics()) {
						OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, this.Width, this.Height)));
					}
				}
				if (this.drag != null) {
					this.drag(this, null);
				}
			}

			// The left grab zone runs from just outside the left edge to 9 pixels in. The right
			// zone lies 9 pixels either side of Width - 3, so for a 74-wide bar it is X 66 to 76.
			// Both show a horizontal resize cursor, and the edge zones are checked before the
			// label area.
			if (e.X > -bumperSize && e.X < bumperSize + 6) {
				this.hoveringOverDragLeft = true;
				this.hoveringOverDragRight = false;
				this.hoveringOverDragBoth = false;
				this.hoveringOverText = false;
				this.Cursor = Cursors.SizeWE;
			} else if (e.X > this.Width - bumperSize - 6 && e.X < this.Width - bumperSize + 6) {
				this.hoveringOverDragRight = true;
				this.hoveringOverDragLeft = false;
				this.hoveringOverDragBoth = false;
				this.hoveringOverText = false;
				this.Cursor = Cursors.SizeWE;
			} else if (this.labelClickRect.Contains(e.Location)) {
				this.hoveringOverText = true;
				this.hoveringOverDragBoth = false;
				this.hoveringOverDragLeft = false;
				this.hoveringOverDragRight = false;
				this.Cursor = Cursors.IBeam;
			} else if (!this.draggingLeft && !this.draggingRight) {
				this.Cursor = Cursors.Hand;
				this.hoveringOverDragLeft = this.hoveringOverDragRight = false;
				this.hoveringOverDragBoth = true;
				this.hoveringOverText = false;
			}

			if (this.draggingLeft || this.draggingRight || this.draggingBoth) {
				// Scroll requests are throttled to one every 50 ms while any drag is active.
				if ((DateTime.Now - this.lastDragScrollEventTime).TotalMilliseconds >= 50) {
					// If the mouse is currently over the scroll borders then send a scroll left or right event.
                    // We check the mouse position to handle dragging both bar edges and whole bar.
					Point screenPos = this.PointToScreen(e.Location);
                    bool scrollLeft = false;
                    bool scrollRight = false;

					// Parent.Location is in the grandparent's coordinates, so the grandparent
					// converts it to screen coordinates to find the parent's visible left and
					// right sides. This path needs both Parent and Parent.Parent to be set.
					Point distPointLeft = this.Parent.Parent.PointToScreen(this.Parent.Location);
					int distLeft = distPointLeft.X;
					int distRight = Parent.Parent.PointToScreen(new Point(this.Parent.Right, this.Parent.Top)).X;

                    if (screenPos.X < distLeft) {
                        scrollLeft = true;
                    }
                    if (screenPos.X > distRight) {
                        scrollRight = true;
                    }

                    if (scrollLeft || scrollRight) {
						this.lastDragScrollEventTime = DateTime.Now;

                        GanttFieldScrollRequestedEventArgs.Directions direction
                            = GanttFieldScrollRequestedEventArgs.Directions.None;

                        if (scrollLeft) {
                            direction = GanttFieldScrollRequestedEventArgs.Directions.Left;
                            // Raising lastMousePosX by one snap makes the next drag-both delta one
                            // snap smaller, and lowering it for a right scroll makes that delta
                            // one snap larger.
                            this.lastMousePosX += this.pixelsBetweenSnaps;
						} else if (scrollRight) {
                            direction = GanttFieldScrollRequestedEventArgs.Directions.Right;
                            this.lastMousePosX -= this.pixelsBetweenSnaps;
						}

                        if (this.ganttFieldScrollRequested != null) {
                            this.ganttFieldScrollRequested(this, new GanttFieldScrollRequestedEventArgs(direction));
                        }
					}
				}
			}
		}

		// Gets the left and right edge of all the bars to the right of this bar... not including this bar.
		private void GetAllLaterBars(out List<int> indicesOfBarsAtOrAfterLeftEdge, out List<int> indicesOfBarsAtOrAfterRightEdge) {
			// Collects the indices of the other bars in the parent GanttField whose left value
			// from GetBar is at or after this bar's RightEdge, or at or after its LeftEdge. With
			// RightEdge at least LeftEdge, every index in the first list is also in the second.
			// Both lists stay empty if the parent is not a GanttField.
			indicesOfBarsAtOrAfterLeftEdge = new List<int>();
			indicesOfBarsAtOrAfterRightEdge = new List<int>();
			GanttField gf = this.Parent as GanttField;
			if (gf != null) {
				int thisGanttBarIndex = gf.GetBarIndex(this);
				for (int i = 0; i < gf.BarCount; ++i) {
					// We don't want to include ourself in the list.
					if (i != thisGanttBarIndex) {
						int l, r;
						string t;
						string[] beIds, beAlternateNames;
						GanttChartWrapper.ConfirmedState confirmed;
						gf.GetBar(i, out l, out r, out t, out beIds, out beAlternateNames, out confirmed);
						if (l >= this.RightEdge) {
							// At this bar or to the right of this bar's right edge.
							indicesOfBarsAtOrAfterRightEdge.Add(i);
						}
						if (l >= this.LeftEdge) {
							// At this bars left edge or to the right of it.
							indicesOfBarsAtOrAfterLeftEdge.Add(i);
						}
					}
				}
			}
		}

		private void label_Click(object sender, EventArgs e) {
			OpenLabelTextBox();
		}

        private void OpenLabelTextBox() {
            // The edit box gets a side margin of one sixth of the width, but at least 6 pixels. A
            // 74-wide bar gives 12, so the box is 50 wide and vertically centred.
            int minEdgeStartDistance = Math.Max(6, (int)(0.1666 * this.Width));
            this.labelEditBox.Size = new Size(this.Width - minEdgeStartDistance * 2, Math.Max(this.labelEditBox.Height, this.Height - 6));
            this.labelEditBox.Location = new Point(minEdgeStartDistance, this.Height / 2 - this.labelEditBox.Height / 2);
            this.labelEditBox.Text = this.Text;
            // Hiding the painted label before showing the box keeps the text from appearing twice.
            this.drawLabel = false;
            this.Invalidate();
            this.labelEditBox.Visible = true;
            this.labelEditBox.SelectAll();
            this.labelEditBox.Focus();
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e) {
			// Enter and Escape both close the box through textBox_Leave, and both keep the typed
			// text.
			if (e.KeyChar == (char)13 || e.KeyChar == '\r' || e.KeyChar == (char)27) {
				textBox_Leave(sender, null);
            }
		}

        /// <summary>
        /// OnMouseDown, starts dragging an edge or the whole bar unless the mouse is over the label.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);

			// Pressing on the label area starts no drag, so the click can open the editor.
			if (this.hoveringOverText) {
				return;
			}

			// Remember the later bars, so that they can be shifted by the same
			// amount after the drag.
			this.GetAllLaterBars(out barIndicesAfterLeftEdge, out barIndicesAfterRightEdge);

			// Each branch records the starting edges in snap units and the field's right value for
			// this bar plus LeftmostVisible. OnMouseUp later subtracts that value to get how far
			// the right edge moved.
			if (this.hoveringOverDragLeft) {
				this.draggingLeft = true;
				this.dragStartLeft = this.LeftEdge;
				this.dragStartRight = this.RightEdge;
				this.dragStartRightFieldCoord = 0;
				GanttField gf = this.Parent as GanttField;
				if (gf != null) {
					int garb;
					string g1;
					string[] g2, g3;
					GanttChartWrapper.ConfirmedState g4;
					int barIndex = gf.GetBarIndex(this);
					gf.GetBar(barIndex, out garb, out this.dragStartRightFieldCoord, out g1, out g2, out g3, out g4);
					this.dragStartRightFieldCoord += gf.LeftmostVisible;
				}
			} else if (this.hoveringOverDragRight) {
				this.draggingRight = true;
				this.dragStartLeft = this.LeftEdge;
				this.dragStartRight = this.RightEdge;
				this.dragStartRightFieldCoord = 0;
				GanttField gf = this.Parent as GanttField;
				if (gf != null) {
					int garb;
					string g1;
					string[] g2, g3;
					GanttChartWrapper.ConfirmedState g4;
					int barIndex = gf.GetBarIndex(this);
					gf.GetBar(barIndex, out garb, out this.dragStartRightFieldCoord, out g1, out g2, out g3, out g4);
					this.dragStartRightFieldCoord += gf.LeftmostVisible;
				}
			} else if (this.hoveringOverDragBoth) {
				this.draggingBoth = true;
				// The first drag-both delta in OnMouseMove is measured from this parent-relative
				// position. Unlike the edge branches, this one dereferences Parent without a null
				// check.
				this.lastMousePosX = this.Parent.PointToClient(this.PointToScreen(e.Location)).X;
				this.dragStartLeft = this.LeftEdge;
				this.dragStartRight = this.RightEdge;
				this.dragStartRightFieldCoord = 0;
				GanttField gf = this.Parent as GanttField;
				if (gf != null) {
					int barIndex = gf.GetBarIndex(this);
					int garb;
					string g1;
					string[] g2, g3;
					GanttChartWrapper.ConfirmedState g4;
					gf.GetBar(barIndex, out garb, out this.dragStartRightFieldCoord, out g1, out g2, out g3, out g4);
					this.dragStartRightFieldCoord += gf.LeftmostVisible;
				}
			}
		}

		/// <summary>
		/// Called when the edit-label-text box loses focus.
		/// </summary>
		private void textBox_Leave(object sender, EventArgs e) {
			CloseTextBox();
		}

		private void CloseTextBox() {
            // Assigning Text stores the edited text, invalidates the bar and raises TextChanged,
            // and the label is drawn again once drawLabel is back on.
            this.Text = this.labelEditBox.Text;
			this.labelEditBox.Visible = false;
			this.drawLabel = true;
			this.Invalidate();
		}

        /// <summary>
        /// OnMouseUp, snaps the bar to the nearest snaps and ends dragging.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

			if (this.Parent != null) {
				// Left is rounded to the nearest snap and the width changes by the opposite
				// amount, so the right pixel stays put. For example, Left 23 with 10-pixel snaps
				// becomes 20, changeSize is -3 and the width grows by 3.
				double left = (double)this.Left / (double)pixelsBetweenSnaps;
				left = Math.Round(left);
				int leftInt = (int)(left * pixelsBetweenSnaps);
				if (this.Left != leftInt) {
					int changeSize = leftInt - this.Left;
					this.Left = leftInt;
					this.Size = new Size(this.Width - changeSize, this.Height);
				}

                // If we were draggingBoth, right edge change based on left edge change.
                if (this.draggingBoth) {
                    // The right edge moves by the same number of snaps as the left, so a dragged
                    // bar keeps its length. A bar from 2 to 4 whose left lands on 5 gets its right
                    // at 7.
                    this.RightEdge = (dragStartRight + this.LeftEdge - dragStartLeft);
                } else {
                    // Otherwise we dragged a single edge.
                    double right = (double)this.Right / (double)pixelsBetweenSnaps;
                    right = Math.Round(right);
                    // After an edge drag, the right pixel is rounded to the nearest snap as well,
                    // for example 57 becomes 60.
                    if (this.Right != (int)(right * pixelsBetweenSnaps)) {
                        this.Size = new Size((int)(right * pixelsBetweenSnaps) - this.Location.X, this.Height);
                    }
                }

				// The menu appears only after a right-button drag of the right edge or the whole
				// bar. The shift items are shown only when the field's right value for this bar
				// changed since OnMouseDown, and that difference is kept in
				// lastDragRightEdgeMovement for MoveAndShiftLater.
				if (e.Button == MouseButtons.Right) {
					if (this.draggingRight || this.draggingBoth) {
						this.lastDragRightEdgeMovement = 0;
						GanttField gf = this.Parent as GanttField;
						if (gf != null) {
							int garb;
							string g1;
							string[] g2, g3;
							GanttChartWrapper.ConfirmedState g4;
							int barIndex = gf.GetBarIndex(this);
							gf.GetBar(barIndex, out garb, out this.lastDragRightEdgeMovement, out g1, out g2, out g3, out g4);
							this.lastDragRightEdgeMovement += gf.LeftmostVisible;
							this.lastDragRightEdgeMovement = this.lastDragRightEdgeMovement - dragStartRightFieldCoord;
						}

						if (this.lastDragRightEdgeMovement != 0) {
							this.adjustLaterRowsMenuItem.Visible = true;
							this.adjustOverlappingAndLaterRowsMenuItem.Visible = true;
						} else {
							this.adjustLaterRowsMenuItem.Visible = false;
							this.adjustOverlappingAndLaterRowsMenuItem.Visible = false;
						}

						this.dragMenu.Show(this, this.PointToClient(Control.MousePosition));
					}
				}
				// ValueChanged is raised once at the end of the drag if either snapped edge
				// differs from its value at mouse-down.
				if (dragStartLeft != this.LeftEdge || dragStartRight != this.RightEdge) {
					if (this.valueChanged != null) {
						this.valueChanged(this, null);
					}
				}
			}

			if (this.draggingBoth || this.draggingLeft || this.draggingRight) {
				if (this.dragEnded != null) {
					this.dragEnded(this, null);
				}
			}

            // Clearing the drag flags last means the checks above still see which kind of drag
            // just ended.
            this.draggingLeft = this.draggingRight = this.draggingBoth = false;
        }

        /// <summary>
        /// Copies are returned, so a caller cannot change the bar's arrays through them.
        /// </summary>
        public void GetAttachedResources(out string[] resourceIds, out string[] resourceAlternateNames) {
			resourceIds = new string[this.attachedResourceIds.Length];
			Array.Copy(this.attachedResourceIds, resourceIds, resourceIds.Length);
			resourceAlternateNames = new string[this.attachedResourceAlternateNames.Length];
			Array.Copy(this.attachedResourceAlternateNames, resourceAlternateNames, resourceAlternateNames.Length);
		}

		/// <summary>
		/// Copies both arrays, so the caller's later changes do not affect the bar. It then
		/// re-syncs the check marks of the existing submenu items against the new ids without
		/// rebuilding the menu.
		/// </summary>
		public void SetAttachedResources(string[] attachedResourceIds, string[] attachedResourceAlternateNames) {
			this.attachedResourceIds = new string[attachedResourceIds.Length];
			this.attachedResourceAlternateNames = new string[attachedResourceAlternateNames.Length];
			Array.Copy(attachedResourceIds, this.attachedResourceIds, attachedResourceIds.Length);
			Array.Copy(attachedResourceAlternateNames, this.attachedResourceAlternateNames, attachedResourceAlternateNames.Length);

			for (int i = 0; i < this.availableResourcesMenuItem.MenuItems.Count; ++i) {
				bool check = false;
				for (int j = 0; j < attachedResourceIds.Length; ++j) {
					if ((string)this.availableResourcesMenuItem.MenuItems[i].Tag == attachedResourceIds[j]) {
						check = true;
						break;
					}
				}
				this.availableResourcesMenuItem.MenuItems[i].Checked = check;
			}
		}

		#endregion Event Handling

		#region Popup menu events

		private void confirm_Click(object sender, EventArgs e) {
			if (sender == this.confirmMenuItem) {
				this.IsConfirmed = GanttChartWrapper.ConfirmedState.Confirmed;
			} else if (sender == this.unconfirmMenuItem) {
				this.IsConfirmed = GanttChartWrapper.ConfirmedState.Unconfirmed;
			} else if (sender == this.projectedMenuItem) {
				this.IsConfirmed = GanttChartWrapper.ConfirmedState.Projected;
			} else if (sender == this.expectedMenuItem) {
				this.IsConfirmed = GanttChartWrapper.ConfirmedState.Expected;
			}
		}

		/// <summary>
		/// Shifts the left and right values of the bars recorded at the last mouse-down by the
		/// right edge's movement. For example, a movement of +2 turns a bar at (5, 8) into (7, 10).
		/// With moveOverlappingBars the bars starting at or after this bar's left edge are shifted,
		/// otherwise only those starting at or after its right edge.
		/// </summary>
		private void MoveAndShiftLater(bool moveOverlappingBars) {

			// Moving a bar shifts all later bars by the same amount.
			GanttField gf = this.Parent as GanttField;
			if (this.lastDragRightEdgeMovement != 0 && barIndicesAfterLeftEdge != null && gf != null) {
				if (moveOverlappingBars) {
					for (int i = 0; i < this.barIndicesAfterLeftEdge.Count; ++i) {
						// Indices beyond the current BarCount are skipped, so indices recorded at
						// mouse-down that are no longer valid are not passed to GetBar.
						if (gf.BarCount > this.barIndicesAfterLeftEdge[i]) {
							int l, r;
							string t;
							string[] beIds, beAlternateNames;
							GanttChartWrapper.ConfirmedState confirmed;
							gf.GetBar(this.barIndicesAfterLeftEdge[i], out l, out r, out t, out beIds, out beAlternateNames, out confirmed);
							gf.SetBar(this.barIndicesAfterLeftEdge[i], l + this.lastDragRightEdgeMovement, r + this.lastDragRightEdgeMovement);
						}
					}
				} else {
					for (int i = 0; i < this.barIndicesAfterRightEdge.Count; ++i) {
						if (gf.BarCount > this.barIndicesAfterRightEdge[i]) {
							int l, r;
							string t;
							string[] beIds, beAlternateNames;
							GanttChartWrapper.ConfirmedState confirmed;
							gf.GetBar(this.barIndicesAfterRightEdge[i], out l, out r, out t, out beIds, out beAlternateNames, out confirmed);
							gf.SetBar(this.barIndicesAfterRightEdge[i], l + this.lastDragRightEdgeMovement, r + this.lastDragRightEdgeMovement);
						}
					}
				}
			}
		}

		private void moveAndShiftLater_Click(object sender, EventArgs e) {
			this.MoveAndShiftLater(false);
		}

		private void moveAndShiftOverlappingAndLater_Click(object sender, EventArgs e) {
			this.MoveAndShiftLater(true);
		}

		private void attachResource_Click(object sender, EventArgs e) {
			// Edits the attached list in a modal dialog and keeps the result only on OK, when it
			// differs from the current list. The submenu is rebuilt whether the dialog was
			// accepted or cancelled.
			using (AttachResourceWindow arw = new AttachResourceWindow()) {
				arw.Manager = this.manager;
				arw.SetAttachedResourceList(this.attachedResourceIds, this.attachedResourceAlternateNames);
				if (arw.ShowDialog() == DialogResult.OK) {
					string[] newIds;
					string[] newFullNames;
					arw.GetAttachedResourceList(out newIds, out newFullNames);
					// Check to see if anything changed.
					bool changed = false;
					// Lists of different length count as a change. Otherwise every new id must be
					// found among the current ids, and for ids equal to the manager's ZeroGuid the
					// alternate names at the same index must also match.
					if (newIds.Length != this.attachedResourceIds.Length) {
						changed = true;
					} else {
						for (int i = 0; i < newIds.Length; ++i) {
							bool inIds = false;
							for (int j = 0; j < this.attachedResourceIds.Length; ++j) {
								if (newIds[i] == this.attachedResourceIds[j]) {
									if (newIds[i] == this.manager.ZeroGuid) {
										// It's a string from a file... so check the names and just move on if they're all the same.
										if (newFullNames[i] != this.attachedResourceAlternateNames[i]) {
											break;
										} else {
											inIds = true;
											break;
										}
									} else {
										inIds = true;
										break;
									}
								}
							}
							if (!inIds) {
								changed = true;
								break;
							}
						}
					}

					if (changed) {
						// The dialog's arrays are stored directly, keeping the ids and names
						// parallel, and AttachedResourcesChanged is raised only when the list
						// actually changed.
						this.attachedResourceIds = newIds;
						this.attachedResourceAlternateNames = newFullNames;
						if (this.attachedResourcesChanged != null) {
							this.attachedResourcesChanged(this, null);
						}
					}
				}

				this.PopulateAvailableResources();
			}
		}

        #endregion
    }
}
