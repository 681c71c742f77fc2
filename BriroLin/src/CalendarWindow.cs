/*
 * Shows a month calendar beside a list of scheduled event-days for the selected date range, plus a
 * checkable list of resources, each with a strip of dots counting its bookings in that range.
 * Populate asks the manager for Gantt data and expands every event into one list row per day,
 * caching the rows by date in listOfEventsByDate. ShowDate then filters that cache for the
 * selected range and rebuilds both lists. Handlers that only change a filter call ShowDate alone;
 * those that change row text or columns call Populate first. Dot strips are drawn on demand and
 * cached in dotImages by their character key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using CalendarEventTag = BriroLin.Calendar.CalendarEventTag;

namespace BriroLin
{
	public class CalendarWindow : Form
	{
		#region Private Vars
		/// <summary>
		/// Holds composed dot strips, all maxDots dots wide; index 0 is a blank image registered
		/// under the empty key.
		/// </summary>
		private ImageList dotImages = new ImageList();
		/// <summary>
		/// Maps a key such as "XU." to its image index in dotImages, so each distinct strip is
		/// drawn only once.
		/// </summary>
		private Dictionary<string, int> dotImageIndexByConfirmedness = new Dictionary<string, int>();
		private Random rand = new Random();
		private MiddleManagerWrapper.ManagerWrapper manager;
		/// <summary>
		/// Cache built by Populate: date to the rows for every event day on it. ShowDate re-adds
		/// these same ListViewItem objects, so it must clear scheduleBox before adding them again.
		/// </summary>
		private Dictionary<DateTime, List<ListViewItem>> listOfEventsByDate = new Dictionary<DateTime, List<ListViewItem>>();
		/// <summary>
		/// Strip width in dots; resource keys longer than maxDots - 1 are cut to that length plus a
		/// trailing '.'.
		/// </summary>
		private const int maxDots = 4;
		/// <summary>
		/// Set in OnShown; until then ShowDate leaves ItemChecked unsubscribed.
		/// </summary>
		private bool hasBeenShown = false;
		/// <summary>
		/// Extra columns chosen by the user, appended after the six fixed columns of scheduleBox
		/// and filled per row in Populate.
		/// </summary>
		private MiddleManagerWrapper.ReportDefWrapper.Column[] selectedColumns = new MiddleManagerWrapper.ReportDefWrapper.Column[0]; 
		#endregion
		#region Properties and Events
		/// <summary>
		/// Setting the manager loads and displays data at once, so Populate and ShowDate must not
		/// run before a manager is assigned; both dereference it.
		/// </summary>
		public MiddleManagerWrapper.ManagerWrapper Manager
		{
			get
			{
				return manager;
			}
			set
			{
				manager = value;
				Populate();
				ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
			}
		}
		/// <summary>
		/// Raised on double-click with the ProjectID of the selected row.
		/// </summary>
		public event EventHandler<Calendar.EventOpenRequestEventArgs> EventOpenRequest;
		#endregion
		#region Constructor
		public CalendarWindow()
		{
			InitializeComponent();
			Icon = GlobalIcons.WindowIcon;

			// listView_ColumnClick casts each list's sorter back to ListViewSorter, so both lists
			// must keep a sorter of that type.
			scheduleBox.ListViewItemSorter = new ListViewSorter(3);
			scheduleBox.ColumnClick += new ColumnClickEventHandler(listView_ColumnClick);

			resourceAvailabilityBox.ListViewItemSorter = new ListViewSorter(1);
			resourceAvailabilityBox.ColumnClick += new ColumnClickEventHandler(listView_ColumnClick);
			resourceAvailabilityBox.SmallImageList = dotImages;
			// Check boxes supply the selection used by the "only for selected resources" filter in
			// ShowDate.
			resourceAvailabilityBox.CheckBoxes = true;


			// With OwnerDraw on, the header handler must set DrawDefault, or the column headers
			// would not be painted.
			scheduleBox.OwnerDraw = true;

			scheduleBox.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(scheduleBox_DrawColumnHeader);
			scheduleBox.DrawSubItem += new DrawListViewSubItemEventHandler(scheduleBox_DrawSubItem);

			calendar.DateChanged += new DateRangeEventHandler(calendar_DateChanged);

			using (Bitmap bitmap = Resources.UnfilledDot)
			{
				// Sizing the list to maxDots dot widths lets every composed strip fit; a single
				// dot is only used here to measure.
				dotImages.ImageSize = new Size(bitmap.Width * maxDots, bitmap.Height);
			}


			// White pixels in the strips are drawn as transparent.
			dotImages.TransparentColor = Color.White;



			// Set resourceSortHeader.Width to show 4 dots
			resourceAvailabilityBox.Columns[0].Width = dotImages.ImageSize.Width + 5;

			// The blank image goes in first, under the key "", so a resource with no bookings gets
			// index 0 and no strip is composed for it.
			Bitmap blankImage = new Bitmap(1, 1);
			{
				using (Graphics gfx = Graphics.FromImage(blankImage))
					gfx.Clear(Color.Transparent);

				dotImages.Images.Add(blankImage);
				dotImageIndexByConfirmedness.Add("", 0);
				// Requesting "U" and "X" here builds and caches the one-dot strips for the legend
				// boxes.
				unconfirmedSampleBox.Image     = dotImages.Images[GetDotImageIndex("U")];
				confirmedSampleBox.Image = dotImages.Images[GetDotImageIndex("X")];
			}
		} 
		#endregion

		#region Event Handlers
		/// <summary>
		/// ItemChecked is attached only after the form is shown; ShowDate detaches and reattaches
		/// it around its rebuild so refilling the list does not re-enter ShowDate.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			hasBeenShown = true;
			resourceAvailabilityBox.ItemChecked += new ItemCheckedEventHandler(resourceAvailabilityBox_ItemChecked);
		}
		/// <summary>
		/// For Gantt rows, the Confirmed column shows one dot, filled for "X" and unfilled for any
		/// other text (U, P, E or empty). The Event column shows a progress bar under its text.
		/// Every other cell, and every non-Gantt row, uses default drawing.
		/// </summary>
		private void scheduleBox_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			if (e.ColumnIndex == confirmedHeader.Index)
			{
				if (((CalendarEventTag)e.Item.Tag).IsGanttEvent)
				{
					string dots = "";
					if (e.SubItem.Text == "X")
					{
						dots = "X";
					}
					else
					{
						dots = "U";
					}

					using (Bitmap tempImg = Resources.UnfilledDot)
					{
						Rectangle rect = e.Bounds;
						// The offset uses one dot's size, so the first dot of the strip lands at
						// the cell centre. The rest of a one-character strip is blank.
						Point center = new Point((rect.Left + e.Bounds.Right) / 2 - tempImg.Width / 2, (e.Bounds.Top + e.Bounds.Bottom) / 2 - tempImg.Height / 2);
						e.Graphics.DrawImage(resourceAvailabilityBox.SmallImageList.Images[GetDotImageIndex(dots)], center);
					}
				}
				else // if it is a creation/due date event and they are visible
				{
					e.DrawDefault = true;
				}
			}
			else if (e.ColumnIndex == eventHeader.Index)
			{
				CalendarEventTag eventTag = (CalendarEventTag)e.Item.Tag;
				if (eventTag.IsGanttEvent)
				{
					e.DrawBackground();
					DrawEventProgressBar(e.Graphics, e.Bounds, eventTag.PercentComplete, eventTag.IsConfirmed);
					e.DrawText();
				}
				else // if it is a creation/due date event and they are visible
				{
					e.DrawDefault = true;
				}
			}
			else
			{
				e.DrawDefault = true;
			}
		}
		/// <summary>
		/// Fills the cell from its left edge to the given fraction of its width, marks the fill
		/// edge with a vertical line, then outlines the cell. With cornerRadius 0 and a 174-pixel
		/// cell, 0.5 gives endBoundaryX 87.
		/// </summary>
		private void DrawEventProgressBar(Graphics g, Rectangle bounds, float percentThroughRange, MiddleManagerWrapper.GanttChartWrapper.ConfirmedState isConfirmed)
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			int cornerRadius = 0;
			System.Drawing.Drawing2D.GraphicsPath border = Drawing.GetRoundedRectangle(bounds, cornerRadius);
			// The prior clip is restored before the outline is drawn, so the 1.5-pixel stroke,
			// which straddles the path, is not cut by the cell clip.
			Region prevRegion = g.Clip.Clone();
			g.SetClip(border, System.Drawing.Drawing2D.CombineMode.Replace); // so it doesn't go outside of it's box
			int endBoundaryX = (int)(percentThroughRange * (bounds.Width - cornerRadius * 2));
			Brush fillBrush;
			Color borderPenColor;
			if (isConfirmed == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Confirmed)
			{
				fillBrush = Brushes.LightGreen;
				borderPenColor = Color.ForestGreen;
			}
			else
			{
				fillBrush = Brushes.LightGreen;
				borderPenColor = Color.ForestGreen;
			}
			using (Pen borderPen = new Pen(borderPenColor, 1.5f))
			{
				g.FillRectangle(fillBrush, new Rectangle(bounds.Left + cornerRadius, bounds.Top, endBoundaryX, bounds.Height));
				g.DrawLine(borderPen, bounds.Left + cornerRadius + endBoundaryX, bounds.Top, bounds.Left + cornerRadius + endBoundaryX, bounds.Bottom);
				g.SetClip(prevRegion, System.Drawing.Drawing2D.CombineMode.Replace);
				g.DrawPath(borderPen, border);
			}
			prevRegion.Dispose();
			border.Dispose();


		}
		private void scheduleBox_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}
		/// <summary>
		/// Returns a cached index, or composes a new strip with one glyph per character: 'X' is a
		/// filled dot, '.' an ellipsis, anything else an unfilled dot. Glyph i is placed at i times
		/// the glyph width, so "XU." gives filled, unfilled, ellipsis. Keys longer than maxDots
		/// would run past the bitmap; ShowDate caps them.
		/// </summary>
		private int GetDotImageIndex(string confirmedness)
		{
			if (dotImageIndexByConfirmedness.ContainsKey(confirmedness))
			{
				return dotImageIndexByConfirmedness[confirmedness];
			}

			Bitmap bitmap;
			using (Bitmap sampleBitmap = Resources.UnfilledDot)
			{
				bitmap = new Bitmap(sampleBitmap.Width * maxDots, sampleBitmap.Height);
			}
			using (Graphics gfx = Graphics.FromImage(bitmap))
			{
				gfx.Clear(Color.Transparent);
				for (int i = 0; i < confirmedness.Length; i++)
				{
					Image img = null;
					if (confirmedness[i] == 'X')
					{
						img = Resources.FilledDot;
					}
					else if (confirmedness[i] == '.')
					{
						img = Resources.Ellipsis;
					}
					else
					{
						img = Resources.UnfilledDot;
					}
					// Each resource image is disposed once it has been drawn into the strip.
					using (img)
					{
						gfx.DrawImage(img, new Point(i * img.Width, 0));
					}
				}
			}
			dotImages.Images.Add(bitmap);
			// The new image is the last in the list, so Count - 1 is its index.
			dotImageIndexByConfirmedness.Add(confirmedness, dotImages.Images.Count - 1);
			return dotImages.Images.Count - 1;
		}
		/// <summary>
		/// Clicking the current sort column flips the direction. Clicking another column switches
		/// to it and keeps the current direction.
		/// </summary>
		private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewSorter sorter = (ListViewSorter)((ListView)sender).ListViewItemSorter;
			if (sorter.Column == e.Column)
			{
				sorter.Ascending = !sorter.Ascending;
			}
			else
			{
				sorter.Column = e.Column;
			}
			((ListView)sender).Sort();
		}
		private void calendar_DateChanged(object sender, DateRangeEventArgs e)
		{
			ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
		}
		#endregion
		#region Shared Code
		/// <summary>
		/// Rebuilds scheduleBox from the cached rows for each day from firstDate to endDate
		/// inclusive. It then rebuilds resourceAvailabilityBox with per-resource dot strips for the
		/// same range, keeping earlier check states.
		/// </summary>
		private void ShowDate(DateTime firstDate, DateTime endDate)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// keep track of which are checked
				Dictionary<string, bool> listOfCheckedResourceIDs = new Dictionary<string, bool>();
				foreach (ListViewItem currentResource in resourceAvailabilityBox.Items)
				{
					// Check states are saved by resource ID (the row Tag) before the list is
					// cleared, so they can be restored and used by the selected-resources filter.
					listOfCheckedResourceIDs.Add((string)currentResource.Tag, currentResource.Checked);
				}

				scheduleBox.BeginUpdate();
				scheduleBox.Items.Clear();

				MiddleManagerWrapper.AttachableResourceWrapper[] attachableResourceList = manager.GetAttachableResourceList();
				Dictionary<string, string> confirmOutputPerResource = new Dictionary<string, string>();
				Dictionary<string, bool> attachability = new Dictionary<string, bool>();
				Dictionary<string, string> altGroupNameOfResources = new Dictionary<string, string>();

				// Only resources belonging to groups in which the current user is an active member
				// get entries. The three dictionaries are keyed by resource ID and store
				// "group/name", an empty dot key and attachability.
				for (int groupNum = 0; groupNum < manager.GroupCount; groupNum++)
				{
					string groupName = manager.GetGroupName(groupNum);
					MiddleManagerWrapper.UserGroupWrapper userGroup = manager.GetUserGroup(groupName);
					try
					{
						if (userGroup.MemberIsActive(manager.UserName))
						{
							for (int i = 0; i < attachableResourceList.Length; i++)
							{
								if (attachableResourceList[i].Group == groupName)
								{
									altGroupNameOfResources.Add(attachableResourceList[i].Id, groupName + "/" + attachableResourceList[i].Name);
									confirmOutputPerResource.Add(attachableResourceList[i].Id, "");
									attachability.Add(attachableResourceList[i].Id, attachableResourceList[i].IsAttachable);
								}
							}
						}
					}
					finally
					{
						// The finally block disposes each group wrapper even if the membership
						// test throws.
						if (userGroup != null) ((IDisposable)userGroup).Dispose();
					}
				}
				// Resource wrappers can be disposed here because every value needed later has
				// already been copied into the dictionaries.
				for (int i = 0; i < attachableResourceList.Length; i++)
				{
					attachableResourceList[i].Dispose();
				}



				for (DateTime currentDate = firstDate.Date; currentDate <= endDate.Date; currentDate = currentDate.AddDays(1))
				{
					if (listOfEventsByDate.ContainsKey(currentDate))
					{
						List<ListViewItem> eventsInDate = listOfEventsByDate[currentDate];
						for (int i = 0; i < eventsInDate.Count; i++)
						{
							// A Gantt row is dropped if: it is unconfirmed while "confirmed only"
							// is on; it has no resources while events without resources are
							// hidden; or the selected-resources filter is on and none of its
							// resource IDs was checked.
							if (((CalendarEventTag)eventsInDate[i].Tag).IsGanttEvent)
							{
								bool shouldAdd = true;
								if (showOnlyConfirmedEvents.Checked == true && ((CalendarEventTag)eventsInDate[i].Tag).IsConfirmed != MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Confirmed)
									shouldAdd = false;
								if (((CalendarEventTag)eventsInDate[i].Tag).Resources.Count == 0 && showEventsWithoutResources.Checked == false)
									shouldAdd = false;
								if (shouldAdd == true && showEventsOnlyforSelectedResources.Checked)
								{
									bool atLeastOneResourceChecked = false;
									foreach (string resource in listOfCheckedResourceIDs.Keys)
									{
										if (listOfCheckedResourceIDs[resource] && ((CalendarEventTag)eventsInDate[i].Tag).Resources.Contains(resource))
										{
											atLeastOneResourceChecked = true;
											break;
										}
									}
									if (!atLeastOneResourceChecked)
									{
										shouldAdd = false;
									}
								}

								if (shouldAdd)
									scheduleBox.Items.Add(eventsInDate[i]);
							}
							else if (showCreationAndDueDates.Checked == true)
								scheduleBox.Items.Add(eventsInDate[i]);
						}
					}

					// Keys are copied to an array because the loop below changes dictionary
					// values, and that would break an enumerator over Keys.
					string[] resourceIDlist = new string[confirmOutputPerResource.Keys.Count];
					confirmOutputPerResource.Keys.CopyTo(resourceIDlist, 0);
					// Each cached Gantt row naming the resource on this day appends one letter by
					// state, so bookings are counted per day and ignore the scheduleBox filters.
					// For example, a confirmed and an unconfirmed event over a two-day range give
					// "XUXU".
					foreach (string resourceID in resourceIDlist)
					{
						if (listOfEventsByDate.ContainsKey(currentDate))
						{
							for (int i = 0; i < listOfEventsByDate[currentDate].Count; i++)
							{
								CalendarEventTag currentEventTag = (CalendarEventTag)listOfEventsByDate[currentDate][i].Tag;

								if (currentEventTag.IsGanttEvent)
								{
									for (int resourceNum = 0; resourceNum < currentEventTag.Resources.Count; resourceNum++)
									{
										if (resourceID == currentEventTag.Resources[resourceNum])
										{
											if (currentEventTag.IsConfirmed == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Confirmed)
											{
												confirmOutputPerResource[resourceID] += "X";
											}
											else if (currentEventTag.IsConfirmed == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Unconfirmed)
											{
												confirmOutputPerResource[resourceID] += "U";
											}
											else if (currentEventTag.IsConfirmed == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Projected)
											{
												confirmOutputPerResource[resourceID] += "P";
											}
											else if (currentEventTag.IsConfirmed == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Expected)
											{
												confirmOutputPerResource[resourceID] += "E";
											}
										}
									}
								}
							}
						}
					}

				}
				scheduleBox.EndUpdate();


				// Detached so that clearing and re-adding checked rows does not fire ItemChecked
				// and recurse into ShowDate.
				resourceAvailabilityBox.ItemChecked -= new ItemCheckedEventHandler(resourceAvailabilityBox_ItemChecked);
				resourceAvailabilityBox.BeginUpdate();
				resourceAvailabilityBox.Items.Clear();
				foreach (string resourceID in confirmOutputPerResource.Keys)
				{
					string currConfirm = confirmOutputPerResource[resourceID];
					// P and E count as unconfirmed. The key is rebuilt as all X's then all U's, so
					// "UXPX" becomes "XXUU", which is longer than 3 and is cut to "XXU.".
					int numConfirmed = 0;
					int numUnconfirmed = 0;
					for (int i = 0; i < currConfirm.Length; i++)
					{
						if (currConfirm[i] == 'X')
						{
							numConfirmed++;
						}
						else
						{
							numUnconfirmed++;
						}
					}
					currConfirm = "";
					for (int i = 0; i < numConfirmed; i++)
					{
						currConfirm += 'X';
					}
					for (int i = 0; i < numUnconfirmed; i++)
					{
						currConfirm += 'U';
					}
					if (currConfirm.Length > maxDots - 1)
					{
						currConfirm = currConfirm.Substring(0, maxDots - 1) + '.';
					}

					string resourceGroup = "";
					string resourceName = "";
					// The stored text is "group/name"; it is split at the first '/'.
					int pos = altGroupNameOfResources[resourceID].IndexOf('/');
					if (pos != -1)
					{
						resourceGroup = altGroupNameOfResources[resourceID].Substring(0, pos);
						resourceName = altGroupNameOfResources[resourceID].Substring(pos + 1);
					}
					else resourceName = altGroupNameOfResources[resourceID];

					// The group is hidden for the user's own group, and for the primary group
					// unless its checkbox is on. Otherwise the full "group/name" is shown.
					string displayGroupName;
					if (resourceGroup == "")
						displayGroupName = altGroupNameOfResources[resourceID];
					else if (resourceGroup == manager.UserName)
						displayGroupName = resourceName;
					else if (resourceGroup == manager.PrimaryGroup && !showGroupForPrimaryGroupResources.Checked)
						displayGroupName = resourceName;
					else
						displayGroupName = altGroupNameOfResources[resourceID];


					// A resource is listed only if it is attachable or has at least one booking in
					// the range.
					if (attachability[resourceID] || currConfirm != "")
					{
						ListViewItem newItem = new ListViewItem(new string[] { "", displayGroupName });
						newItem.Tag = resourceID;
						if (listOfCheckedResourceIDs.ContainsKey(resourceID))
							newItem.Checked = listOfCheckedResourceIDs[resourceID];
						else
							newItem.Checked = false;
						newItem.ImageIndex = GetDotImageIndex(currConfirm);
						resourceAvailabilityBox.Items.Add(newItem);
					}

				}
				resourceAvailabilityBox.EndUpdate();
				// only let resource availability selection update events be updated the window has been shown otherwise we crash because some stuff is null
				if (hasBeenShown == true)
					resourceAvailabilityBox.ItemChecked += new ItemCheckedEventHandler(resourceAvailabilityBox_ItemChecked);
				// Resize runs after the rows are in place so the Resources column fits its longest
				// text.
				scheduleBox.AutoResizeColumn(resourcesHeader.Index, ColumnHeaderAutoResizeStyle.ColumnContent);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Re-filtering is needed only when the list of events depends on which resources are
		/// checked.
		/// </summary>
		private void resourceAvailabilityBox_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (showEventsOnlyforSelectedResources.Checked)
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;
					ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
				}

				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}
		/// <summary>
		/// Rebuilds the date cache from scratch. GetGanttData returns parallel arrays indexed by
		/// event, and each event becomes one row per day from its start boundary through its end
		/// boundary inclusive.
		/// </summary>
		public void Populate()
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
				listOfEventsByDate.Clear();

				string[] projectIDs;
				string[] projectNames;
				string[] eventNames;
				string[] descriptions;
				DateTime[] startboundaryDates;
				DateTime[] endBoundaryDates;
				MiddleManagerWrapper.GanttChartWrapper.ConfirmedState[] isConfirmed;
				string[][] resourceNamesAndGroups;
				string[][] resourceAltNames;
				manager.GetGanttData(out projectIDs, out projectNames, out eventNames, out descriptions, out startboundaryDates, out endBoundaryDates, out isConfirmed, out resourceNamesAndGroups, out resourceAltNames);

				Dictionary<string, string[]> extraColumnText = null;
				if (selectedColumns != null && selectedColumns.Length != 0)
				{
					// Extra column text comes keyed by project ID; it is null when no extra
					// columns are chosen.
					extraColumnText = ProjectList.GetColumnText(manager, selectedColumns);
				}


				for (int i = 0; i < projectIDs.Length; i++)
				{
					// An event whose end is two days after its start yields three rows, labelled
					// "Day 1/3" to "Day 3/3".
					for (int daysAfterStartBoundaryDate = 0; startboundaryDates[i].AddDays(daysAfterStartBoundaryDate) <= endBoundaryDates[i]; daysAfterStartBoundaryDate++)
					{
						DateTime date = startboundaryDates[i].AddDays(daysAfterStartBoundaryDate);

						if (!listOfEventsByDate.ContainsKey(date))
						{
							listOfEventsByDate.Add(date, new List<ListViewItem>());
						}

						string day = eventNames[i] + " - Day " + (daysAfterStartBoundaryDate + 1) + "/" + (int)((endBoundaryDates[i] - startboundaryDates[i]).TotalDays + 1);
						string description = descriptions[i];

						string resources = "";
						// Each resource ID is looked up and shown under the same group rules as
						// ShowDate, joined with ", ". IDs the manager no longer resolves show
						// their alternate name in brackets.
						if (resourceNamesAndGroups.Length != 0)
						{
							for (int j = 0; j < resourceNamesAndGroups[i].Length; j++)
							{
								MiddleManagerWrapper.AttachableResourceWrapper resource = manager.GetAttachableResource(resourceNamesAndGroups[i][j]);
								try
								{
									if (resource != null)
									{
										if (resource.Group == manager.UserName)
										{
											resources += resource.Name;
										}
										else if (resource.Group == manager.PrimaryGroup && !showGroupForPrimaryGroupResources.Checked)
										{
											resources += resource.Name;
										}
										else
										{
											resources += resource.Group + "/" + resource.Name;
										}
									}
									else
									{
										resources += '[' + resourceAltNames[i][j] + ']';
									}
									if (j < resourceNamesAndGroups[i].Length - 1)
									{
										resources += ", ";
									}
								}
								finally
								{
									// Wrappers are disposed in finally so a failure while building
									// the text does not leak them.
									if (resource != null)
										resource.Dispose();
								}
							}
						}
						// Letters match those counted in ShowDate; DrawSubItem paints a filled dot
						// only for "X".
						string confirmedAsString = "";
						if (isConfirmed[i] == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Confirmed)
							confirmedAsString = "X";
						else if (isConfirmed[i] == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Unconfirmed)
							confirmedAsString = "U";
						else if (isConfirmed[i] == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Projected)
							confirmedAsString = "P";
						else if (isConfirmed[i] == MiddleManagerWrapper.GanttChartWrapper.ConfirmedState.Expected)
							confirmedAsString = "E";


						string s = date.ToString("MM/dd/yy ddd");
						// These six values must stay in the order of the six fixed columns, whose
						// indexes DrawSubItem and the export rely on.
						ListViewItem item = new ListViewItem(new string[] { s, projectNames[i], day, description, resources, confirmedAsString });


						// Rows of projects with no extra text are padded with blanks, so every row
						// has one subitem per column, as the export's SubItems[lvCol] access
						// requires.
						if (extraColumnText != null && extraColumnText.ContainsKey(projectIDs[i]))
							item.SubItems.AddRange(extraColumnText[projectIDs[i]]);
						else if (selectedColumns != null)
							item.SubItems.AddRange(Enumerable.Repeat("", selectedColumns.Length).ToArray());




						CalendarEventTag tag = new CalendarEventTag();
						tag.IsGanttEvent = true;
						tag.IsConfirmed = isConfirmed[i];
						tag.ProjectID = projectIDs[i];
						// Resource IDs stored here drive the resource filter and the dot counts in
						// ShowDate.
						tag.Resources.AddRange(resourceNamesAndGroups[i]);
						tag.ResourceAlternateNames.AddRange(resourceAltNames[i]);
						// Fraction of the event completed by the end of this day: day 2 of 3 gives
						// 2/3.
						tag.PercentComplete = (float)(((date - startboundaryDates[i]).TotalDays + 1) / ((endBoundaryDates[i] - startboundaryDates[i]).TotalDays + 1));


						item.Tag = tag;
						listOfEventsByDate[date].Add(item);
					}
				}
			}


			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Populate must run before ShowDate, which reads only the cache that Populate fills.
		/// </summary>
		private void refreshButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				Populate();
				ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Filter changes need only ShowDate; the cached rows are unaffected.
		/// </summary>
		private void showCreationAndDueDates_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		private void showConfirmedOnly_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		private void showEventsWithoutResources_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// With MultiSelect off, at most one row is selected, and its tag supplies the project ID.
		/// </summary>
		private void scheduleBox_DoubleClick(object sender, EventArgs e)
		{
			if (EventOpenRequest != null)
			{
				if (scheduleBox.SelectedIndices.Count != 0)
				{
					EventOpenRequest(this, new Calendar.EventOpenRequestEventArgs(((CalendarEventTag)scheduleBox.SelectedItems[0].Tag).ProjectID));
				}
			}
		}
		/// <summary>
		/// On OK, removes every column after the six fixed ones, adds the chosen columns, then
		/// repopulates so each row gets subitems for the new columns.
		/// </summary>
		private void selectColumnsButton_Click(object sender, EventArgs e)
		{
			using (ChooseColumnsWindow choose = new ChooseColumnsWindow())
			{
				choose.SetSelectedColumns(selectedColumns);
				if (choose.ShowDialog() == DialogResult.OK)
				{
					while (scheduleBox.Columns.Count > 6)
					{
						scheduleBox.Columns.RemoveAt(6);
					}

					selectedColumns = choose.GetSelectedColumns();
					for (int i = 0; i < selectedColumns.Length; i++)
					{
						string columnName = ProjectList.GetColumnName(selectedColumns[i], null);
						scheduleBox.Columns.Add(columnName);
					}


					try
					{
						this.Cursor = Cursors.WaitCursor;
						Populate();
						ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
					}
					finally
					{
						this.Cursor = Cursors.Default;
					}
				}
			}
		}
		/// <summary>
		/// Writes a title to A1, column headers to row 2 and one row per visible list item from row
		/// 3, through late-bound Excel calls. Any exception is reported in a message box.
		/// </summary>
		private void exportListButton_Click(object sender, EventArgs e)
		{
			using (BriroLin.Reports.ExportToExcelWindow exportToExcelWindow = new BriroLin.Reports.ExportToExcelWindow())
			{
				exportToExcelWindow.AllowIncludeReimportData = false;
				if (exportToExcelWindow.ShowDialog() == DialogResult.OK)
				{
					try
					{
						Excel xls = new Excel();
						if (xls.StartExcel())
						{
							xls.SetProperty(xls.ExcelApp, "Visible", false);
							bool fileLoaded = false;
							if (exportToExcelWindow.UseExistingFile)
							{
								fileLoaded = xls.OpenFile(exportToExcelWindow.ExcelFileName);
								if (fileLoaded && exportToExcelWindow.AddWorksheet)
									xls.AddWorksheet(exportToExcelWindow.ExcelSheetName);
							}
							else
							{
								fileLoaded = xls.NewWorkbook();
							}


							if (fileLoaded)
							{
								object xlWorksheet = xls.GetWorksheet(exportToExcelWindow.ExcelSheetName);
								// Clears the sheet's used range before writing, which matters when
								// an existing sheet is reused.
								object xlRange = xlWorksheet.GetType().InvokeMember("UsedRange", System.Reflection.BindingFlags.GetProperty, null, xlWorksheet, null);
								xlRange.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, xlRange, new object[] { "" });


								object xlRange1 = xls.GetRange(xlWorksheet, "A1");
								string title = "Events scheduled for ";
								title += calendar.SelectionStart.ToShortDateString();
								if (calendar.SelectionStart.Date != calendar.SelectionEnd.Date)
									title += " through " + calendar.SelectionEnd.ToShortDateString();
								xlRange1.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, xlRange1, new object[] { title });


								for (int i = 0; i < scheduleBox.Columns.Count; i++)
								{
									string text = scheduleBox.Columns[i].Text;
									decimal number;
									// Text that parses as a number gets a leading apostrophe so
									// the cell keeps it as text.
									if (decimal.TryParse(text, out number))
										text = '\'' + text;
									object xlCell = xls.GetCell(xlWorksheet, i + 1, 2);
									xlCell.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, xlCell, new object[] { text });
								}

								for (int lvRow = 0; lvRow < scheduleBox.Items.Count; lvRow++)
								{
									for (int lvCol = 0; lvCol < scheduleBox.Columns.Count; lvCol++)
									{
										string text = scheduleBox.Items[lvRow].SubItems[lvCol].Text;
										decimal number;
										if (decimal.TryParse(text, out number))
											text = '\'' + text;
										object xlCell = xls.GetCell(xlWorksheet, lvCol + 1, 3 + lvRow);
										xlCell.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, xlCell, new object[] { text });
									}
								}


								// Autofit columns
								xlRange = xlWorksheet.GetType().InvokeMember("UsedRange", System.Reflection.BindingFlags.GetProperty, null, xlWorksheet, null);
								object xlCols = xlRange.GetType().InvokeMember("Columns", System.Reflection.BindingFlags.GetProperty, null, xlRange, null);
								xlCols.GetType().InvokeMember("AutoFit", System.Reflection.BindingFlags.InvokeMethod, null, xlCols, null);


								// Activate first sheet
								xlWorksheet.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, xlWorksheet, null);
							
								// Make sure Excel is visible
								xls.SetProperty(xls.ExcelApp, "Visible", true);
								
							}
						}			
						xls = null;
						GC.Collect();
							
					}
					catch (Exception ex) { MessageBox.Show(this, "An error occured while exporting: " + ex.ToString(), "Exporting error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
				}
			}
		}
		/// <summary>
		/// Populate is needed because resource text in each row depends on the primary-group
		/// setting. InitializeComponent also wires showEventsOnlyforSelectedResources to this
		/// handler.
		/// </summary>
		private void showGroupForPrimaryGroupResources_CheckedChanged(object sender, EventArgs e)
		{
			Populate();
			ShowDate(calendar.SelectionStart.Date, calendar.SelectionEnd.Date);
		}
		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MonthCalendar calendar;
		/// <summary>
		/// Fixed columns: time, project, event, notes, resources, confirmed, in the order Populate
		/// fills them.
		/// </summary>
		private System.Windows.Forms.ListView scheduleBox;
		private System.Windows.Forms.ColumnHeader timeHeader;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.ColumnHeader resourcesHeader;
		private System.Windows.Forms.Label resourceAvailabilityLabel;
		private System.Windows.Forms.CheckBox showCreationAndDueDates;
		private System.Windows.Forms.CheckBox showOnlyConfirmedEvents;
		private System.Windows.Forms.ColumnHeader confirmedHeader;
		/// <summary>
		/// Column 0 shows the dot strip, column 1 the display name, and each row's Tag holds its
		/// resource ID.
		/// </summary>
		private System.Windows.Forms.ListView resourceAvailabilityBox;
		private System.Windows.Forms.ColumnHeader scheduleHeader;
		private System.Windows.Forms.ColumnHeader resourceHeader;
		private System.Windows.Forms.Label unconfirmedLegendLabel;
		private System.Windows.Forms.Button exportListButton;
		private System.Windows.Forms.Button selectColumnsButton;
		private System.Windows.Forms.CheckBox showGroupForPrimaryGroupResources;
		private System.Windows.Forms.PictureBox unconfirmedSampleBox;
		private System.Windows.Forms.PictureBox confirmedSampleBox;
		private System.Windows.Forms.Label confirmedLegendLabel;
		private System.Windows.Forms.ColumnHeader eventHeader;
		private System.Windows.Forms.CheckBox showEventsWithoutResources;
		private System.Windows.Forms.CheckBox showEventsOnlyforSelectedResources;
		private System.Windows.Forms.ColumnHeader eventNotesHeader;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			// Strips are removed and disposed one by one before the ImageList itself is disposed.
			while (dotImages.Images.Count != 0)
			{
				Image image = dotImages.Images[0];
				dotImages.Images.RemoveAt(0);
				if (image != null)
					image.Dispose();
			}
			dotImages.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ColumnHeader projectNameHeader;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarWindow));
			this.eventHeader = new System.Windows.Forms.ColumnHeader();
			this.calendar = new System.Windows.Forms.MonthCalendar();
			this.scheduleBox = new System.Windows.Forms.ListView();
			this.timeHeader = new System.Windows.Forms.ColumnHeader();
			this.eventNotesHeader = new System.Windows.Forms.ColumnHeader();
			this.resourcesHeader = new System.Windows.Forms.ColumnHeader();
			this.confirmedHeader = new System.Windows.Forms.ColumnHeader();
			this.refreshButton = new System.Windows.Forms.Button();
			this.resourceAvailabilityLabel = new System.Windows.Forms.Label();
			this.showCreationAndDueDates = new System.Windows.Forms.CheckBox();
			this.showOnlyConfirmedEvents = new System.Windows.Forms.CheckBox();
			this.resourceAvailabilityBox = new System.Windows.Forms.ListView();
			this.scheduleHeader = new System.Windows.Forms.ColumnHeader();
			this.resourceHeader = new System.Windows.Forms.ColumnHeader();
			this.unconfirmedLegendLabel = new System.Windows.Forms.Label();
			this.exportListButton = new System.Windows.Forms.Button();
			this.selectColumnsButton = new System.Windows.Forms.Button();
			this.showGroupForPrimaryGroupResources = new System.Windows.Forms.CheckBox();
			this.unconfirmedSampleBox = new System.Windows.Forms.PictureBox();
			this.confirmedSampleBox = new System.Windows.Forms.PictureBox();
			this.confirmedLegendLabel = new System.Windows.Forms.Label();
			this.showEventsWithoutResources = new System.Windows.Forms.CheckBox();
			this.showEventsOnlyforSelectedResources = new System.Windows.Forms.CheckBox();
			projectNameHeader = new System.Windows.Forms.ColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.unconfirmedSampleBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.confirmedSampleBox)).BeginInit();
			this.SuspendLayout();
			// 
			// projectNameHeader
			// 
			projectNameHeader.Text = "Project";
			projectNameHeader.Width = 203;
			// 
			// eventHeader
			// 
			this.eventHeader.Text = "Event";
			this.eventHeader.Width = 174;
			// 
			// calendar
			// 
			this.calendar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.calendar.Location = new System.Drawing.Point(639, 18);
			this.calendar.MaxSelectionCount = 107;
			this.calendar.Name = "calendar";
			this.calendar.TabIndex = 0;
			// 
			// scheduleBox
			// 
			this.scheduleBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.scheduleBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.timeHeader,
            projectNameHeader,
            this.eventHeader,
            this.eventNotesHeader,
            this.resourcesHeader,
            this.confirmedHeader});
			this.scheduleBox.FullRowSelect = true;
			this.scheduleBox.Location = new System.Drawing.Point(12, 12);
			this.scheduleBox.MultiSelect = false;
			this.scheduleBox.Name = "scheduleBox";
			this.scheduleBox.Size = new System.Drawing.Size(615, 520);
			this.scheduleBox.TabIndex = 1;
			this.scheduleBox.UseCompatibleStateImageBehavior = false;
			this.scheduleBox.View = System.Windows.Forms.View.Details;
			this.scheduleBox.DoubleClick += new System.EventHandler(this.scheduleBox_DoubleClick);
			// 
			// timeHeader
			// 
			this.timeHeader.Text = "Time";
			this.timeHeader.Width = 63;
			// 
			// eventNotesHeader
			// 
			this.eventNotesHeader.Text = "Event Notes";
			this.eventNotesHeader.Width = 82;
			// 
			// resourcesHeader
			// 
			this.resourcesHeader.Text = "Resources";
			this.resourcesHeader.Width = 98;
			// 
			// confirmedHeader
			// 
			this.confirmedHeader.Text = "Confirmed";
			this.confirmedHeader.Width = 63;
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.Location = new System.Drawing.Point(633, 192);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(75, 23);
			this.refreshButton.TabIndex = 2;
			this.refreshButton.Text = "Refresh";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// resourceAvailabilityLabel
			// 
			this.resourceAvailabilityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.resourceAvailabilityLabel.AutoSize = true;
			this.resourceAvailabilityLabel.Location = new System.Drawing.Point(633, 218);
			this.resourceAvailabilityLabel.Name = "resourceAvailabilityLabel";
			this.resourceAvailabilityLabel.Size = new System.Drawing.Size(105, 13);
			this.resourceAvailabilityLabel.TabIndex = 4;
			this.resourceAvailabilityLabel.Text = "Resource Availability";
			// 
			// showCreationAndDueDates
			// 
			this.showCreationAndDueDates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.showCreationAndDueDates.AutoSize = true;
			this.showCreationAndDueDates.Location = new System.Drawing.Point(361, 538);
			this.showCreationAndDueDates.Name = "showCreationAndDueDates";
			this.showCreationAndDueDates.Size = new System.Drawing.Size(157, 17);
			this.showCreationAndDueDates.TabIndex = 5;
			this.showCreationAndDueDates.Text = "Show Creation / Due Dates";
			this.showCreationAndDueDates.UseVisualStyleBackColor = true;
			this.showCreationAndDueDates.Visible = false;
			this.showCreationAndDueDates.CheckedChanged += new System.EventHandler(this.showCreationAndDueDates_CheckedChanged);
			// 
			// showOnlyConfirmedEvents
			// 
			this.showOnlyConfirmedEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.showOnlyConfirmedEvents.AutoSize = true;
			this.showOnlyConfirmedEvents.Location = new System.Drawing.Point(12, 538);
			this.showOnlyConfirmedEvents.Name = "showOnlyConfirmedEvents";
			this.showOnlyConfirmedEvents.Size = new System.Drawing.Size(163, 17);
			this.showOnlyConfirmedEvents.TabIndex = 6;
			this.showOnlyConfirmedEvents.Text = "Only Show Confirmed Events";
			this.showOnlyConfirmedEvents.UseVisualStyleBackColor = true;
			this.showOnlyConfirmedEvents.CheckedChanged += new System.EventHandler(this.showConfirmedOnly_CheckedChanged);
			// 
			// resourceAvailabilityBox
			// 
			this.resourceAvailabilityBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.resourceAvailabilityBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.scheduleHeader,
            this.resourceHeader});
			this.resourceAvailabilityBox.FullRowSelect = true;
			this.resourceAvailabilityBox.Location = new System.Drawing.Point(633, 234);
			this.resourceAvailabilityBox.Name = "resourceAvailabilityBox";
			this.resourceAvailabilityBox.Size = new System.Drawing.Size(239, 190);
			this.resourceAvailabilityBox.TabIndex = 500;
			this.resourceAvailabilityBox.UseCompatibleStateImageBehavior = false;
			this.resourceAvailabilityBox.View = System.Windows.Forms.View.Details;
			// 
			// scheduleHeader
			// 
			this.scheduleHeader.Text = "Schedule";
			this.scheduleHeader.Width = 77;
			// 
			// resourceHeader
			// 
			this.resourceHeader.Text = "Resource";
			this.resourceHeader.Width = 173;
			// 
			// unconfirmedLegendLabel
			// 
			this.unconfirmedLegendLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.unconfirmedLegendLabel.AutoSize = true;
			this.unconfirmedLegendLabel.Location = new System.Drawing.Point(705, 450);
			this.unconfirmedLegendLabel.Name = "unconfirmedLegendLabel";
			this.unconfirmedLegendLabel.Size = new System.Drawing.Size(161, 13);
			this.unconfirmedLegendLabel.TabIndex = 8;
			this.unconfirmedLegendLabel.Text = " = Unconfirmed event scheduled";
			// 
			// exportListButton
			// 
			this.exportListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.exportListButton.Location = new System.Drawing.Point(767, 529);
			this.exportListButton.Name = "exportListButton";
			this.exportListButton.Size = new System.Drawing.Size(105, 23);
			this.exportListButton.TabIndex = 10000;
			this.exportListButton.Text = "Export List...";
			this.exportListButton.UseVisualStyleBackColor = true;
			this.exportListButton.Click += new System.EventHandler(this.exportListButton_Click);
			// 
			// selectColumnsButton
			// 
			this.selectColumnsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.selectColumnsButton.Location = new System.Drawing.Point(659, 529);
			this.selectColumnsButton.Name = "selectColumnsButton";
			this.selectColumnsButton.Size = new System.Drawing.Size(102, 23);
			this.selectColumnsButton.TabIndex = 10001;
			this.selectColumnsButton.Text = "Select Columns...";
			this.selectColumnsButton.UseVisualStyleBackColor = true;
			this.selectColumnsButton.Click += new System.EventHandler(this.selectColumnsButton_Click);
			// 
			// showGroupForPrimaryGroupResources
			// 
			this.showGroupForPrimaryGroupResources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.showGroupForPrimaryGroupResources.AutoSize = true;
			this.showGroupForPrimaryGroupResources.Location = new System.Drawing.Point(636, 506);
			this.showGroupForPrimaryGroupResources.Name = "showGroupForPrimaryGroupResources";
			this.showGroupForPrimaryGroupResources.Size = new System.Drawing.Size(213, 17);
			this.showGroupForPrimaryGroupResources.TabIndex = 502;
			this.showGroupForPrimaryGroupResources.Text = "Show group for primary group resources";
			this.showGroupForPrimaryGroupResources.UseVisualStyleBackColor = true;
			this.showGroupForPrimaryGroupResources.CheckedChanged += new System.EventHandler(this.showGroupForPrimaryGroupResources_CheckedChanged);
			// 
			// unconfirmedSampleBox
			// 
			this.unconfirmedSampleBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.unconfirmedSampleBox.Location = new System.Drawing.Point(685, 450);
			this.unconfirmedSampleBox.Name = "unconfirmedSampleBox";
			this.unconfirmedSampleBox.Size = new System.Drawing.Size(21, 20);
			this.unconfirmedSampleBox.TabIndex = 10002;
			this.unconfirmedSampleBox.TabStop = false;
			// 
			// confirmedSampleBox
			// 
			this.confirmedSampleBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.confirmedSampleBox.Location = new System.Drawing.Point(685, 472);
			this.confirmedSampleBox.Name = "confirmedSampleBox";
			this.confirmedSampleBox.Size = new System.Drawing.Size(21, 22);
			this.confirmedSampleBox.TabIndex = 10002;
			this.confirmedSampleBox.TabStop = false;
			// 
			// confirmedLegendLabel
			// 
			this.confirmedLegendLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.confirmedLegendLabel.AutoSize = true;
			this.confirmedLegendLabel.Location = new System.Drawing.Point(705, 475);
			this.confirmedLegendLabel.Name = "confirmedLegendLabel";
			this.confirmedLegendLabel.Size = new System.Drawing.Size(148, 13);
			this.confirmedLegendLabel.TabIndex = 8;
			this.confirmedLegendLabel.Text = " = Confirmed event scheduled";
			// 
			// showEventsWithoutResources
			// 
			this.showEventsWithoutResources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.showEventsWithoutResources.AutoSize = true;
			this.showEventsWithoutResources.Location = new System.Drawing.Point(181, 538);
			this.showEventsWithoutResources.Name = "showEventsWithoutResources";
			this.showEventsWithoutResources.Size = new System.Drawing.Size(174, 17);
			this.showEventsWithoutResources.TabIndex = 7;
			this.showEventsWithoutResources.Text = "Show events without resources";
			this.showEventsWithoutResources.UseVisualStyleBackColor = true;
			this.showEventsWithoutResources.CheckedChanged += new System.EventHandler(this.showEventsWithoutResources_CheckedChanged);
			// 
			// showEventsOnlyforSelectedResources
			// 
			this.showEventsOnlyforSelectedResources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.showEventsOnlyforSelectedResources.AutoSize = true;
			this.showEventsOnlyforSelectedResources.Location = new System.Drawing.Point(633, 430);
			this.showEventsOnlyforSelectedResources.Name = "showEventsOnlyforSelectedResources";
			this.showEventsOnlyforSelectedResources.Size = new System.Drawing.Size(217, 17);
			this.showEventsOnlyforSelectedResources.TabIndex = 501;
			this.showEventsOnlyforSelectedResources.Text = "Show events only for selected resources";
			this.showEventsOnlyforSelectedResources.UseVisualStyleBackColor = true;
			this.showEventsOnlyforSelectedResources.CheckedChanged += new System.EventHandler(this.showGroupForPrimaryGroupResources_CheckedChanged);
			// 
			// CalendarWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 564);
			this.Controls.Add(this.showEventsWithoutResources);
			this.Controls.Add(this.confirmedSampleBox);
			this.Controls.Add(this.unconfirmedSampleBox);
			this.Controls.Add(this.showEventsOnlyforSelectedResources);
			this.Controls.Add(this.showGroupForPrimaryGroupResources);
			this.Controls.Add(this.selectColumnsButton);
			this.Controls.Add(this.exportListButton);
			this.Controls.Add(this.confirmedLegendLabel);
			this.Controls.Add(this.unconfirmedLegendLabel);
			this.Controls.Add(this.resourceAvailabilityBox);
			this.Controls.Add(this.showOnlyConfirmedEvents);
			this.Controls.Add(this.showCreationAndDueDates);
			this.Controls.Add(this.resourceAvailabilityLabel);
			this.Controls.Add(this.refreshButton);
			this.Controls.Add(this.scheduleBox);
			this.Controls.Add(this.calendar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CalendarWindow";
			this.Text = "Calendar";
			((System.ComponentModel.ISupportInitialize)(this.unconfirmedSampleBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.confirmedSampleBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
