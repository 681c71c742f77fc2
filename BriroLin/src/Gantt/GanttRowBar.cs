/*
 * Draws the row-name column of a Gantt chart as striped rows that can be scrolled by
 * FirstVisibleRow, and turns user actions into requests for the owner. A right-click on a row
 * records the row and shows a menu whose items raise remove or swap events. A double-click raises
 * a scroll request. The rename item opens an inline TextBox; its text is committed only after the
 * enclosing GanttChart accepts the name. Remove and swap requests do not change the list here; the
 * owner applies them through RemoveLine and SwapRows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BriroLin.Gantt
{
	public class GanttRowBar : UserControl
	{
		private System.ComponentModel.IContainer components;

		List<String> rowNames = new List<string>();
		int rowHeight = 30;
		int firstVisibleRow = 0;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		public int Rows { get { return rowNames.Count; } }
		public int RowHeight { get { return rowHeight; } set { rowHeight = value; Invalidate(); } }
		public int FirstVisibleRow
		{
			get { return firstVisibleRow; }
			// Clamps the value into the existing rows. With 5 rows, 9 becomes 4 and -2 becomes 0;
			// with no rows it is always 0.
			set
			{
				if(value < 0)
					firstVisibleRow = 0;
				else if(value >= rowNames.Count)
					firstVisibleRow = Math.Max(rowNames.Count - 1, 0);
				else
					firstVisibleRow = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Integer division counts only whole rows: a height of 95 with 30-pixel rows gives 3.
		/// </summary>
		public int VisibleRowCount { get { return Height / rowHeight; } }

		internal event EventHandler<RowEventArgs> RemoveRowRequested;
		internal event EventHandler<RenameRowEventArgs> RowRenamed;
		internal event EventHandler<RowEventArgs> ScrollToRowRequested;
		internal event EventHandler<SwapRowEventArgs> SwapRowsRequested;

		private ContextMenu contextMenu = new ContextMenu();
		private int clickedRow = -1;
		private int rowBeingRenamed = -1;

		public GanttRowBar()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ContainerControl | ControlStyles.ResizeRedraw, true);
			this.ForeColor = Color.LightCyan;
			contextMenu.MenuItems.Add(new MenuItem("Remove Row", new EventHandler(removeRowMenu_Click)));
			contextMenu.MenuItems.Add(new MenuItem("Rename Row", new EventHandler(renameRowMenu_Click)));
			contextMenu.MenuItems.Add(new MenuItem("Move Row Up", new EventHandler(moveRowUpMenu_Click)));
			contextMenu.MenuItems.Add(new MenuItem("Move Row Down", new EventHandler(moveRowDownMenu_Click)));
			this.DoubleClick += new EventHandler(GanttRowBar_DoubleClick);
		}

		/// <summary>
		/// The double-clicked Y position is matched against each row's band. Both bounds are
		/// strict, so a click exactly on a row boundary (y = 30 with 30-pixel rows and the first
		/// row at the top) matches no row and raises nothing.
		/// </summary>
		private void GanttRowBar_DoubleClick(object sender, EventArgs e)
		{
			int mousePosition = this.PointToClient(Form.MousePosition).Y;
			for(int i = 0; i < Rows; i++)
			{
				int top = (i - firstVisibleRow) * rowHeight;
				int bottom = (i - firstVisibleRow + 1) * rowHeight;
				if(mousePosition > top && mousePosition < bottom)
				{
					if(ScrollToRowRequested != null)
						ScrollToRowRequested(this, new RowEventArgs(i));
					break;
				}
			}
		}



		public void AddLine(string name)
		{
			rowNames.Add(name);
			this.Invalidate();
		}

		public void InsertLine(int index, string name)
		{
			rowNames.Insert(index, name);
			this.Invalidate();
		}

		public void RemoveLine(int index)
		{
			rowNames.RemoveAt(index);
			this.Invalidate();
		}

		public void Clear()
		{
			if(rowNames.Count > 0)
			{
				rowNames.Clear();
				this.Invalidate();
			}
		}

		public string GetLine(int index)
		{
			return rowNames[index];
		}

		protected int GetClickedRow(Point clickedPoint)
		{
			for(int i = 0; i < Rows; i++)
			{
				if(GetRowRect(i).Contains(clickedPoint))
					return i;
			}
			return -1;
		}

		protected Rectangle GetRowRect(int row)
		{
			// The rectangle starts one pixel inside the row and is one pixel shorter, giving a
			// height of rowHeight - 1. With rowHeight 30 and firstVisibleRow 2, row 3 gives top 31
			// and height 29.
			return new Rectangle(1, (row - firstVisibleRow) * rowHeight + 1, Width, (row + 1 - firstVisibleRow) * rowHeight - (row - firstVisibleRow) * rowHeight - 1);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(e.Button == MouseButtons.Right)
			{
				// clickedRow stays set after the menu closes, and the menu handlers act on it. The
				// menu appears only when the click lands on a row.
				clickedRow = GetClickedRow(e.Location);
				if(clickedRow != -1)
					contextMenu.Show(this, e.Location);
			}
		}

		private void removeRowMenu_Click(object sender, EventArgs e)
		{
			if(clickedRow != -1)
			{
				if(RemoveRowRequested != null)
					RemoveRowRequested(this, new RowEventArgs(clickedRow));
			}
		}

		private void moveRowUpMenu_Click(object sender, EventArgs e)
		{
			// Row 0 cannot move up; moving down also requires that the row is not the last one.
			if(clickedRow > 0 && SwapRowsRequested != null)
				SwapRowsRequested(this, new SwapRowEventArgs(clickedRow - 1, clickedRow));
		}

		private void moveRowDownMenu_Click(object sender, EventArgs e)
		{
			if(clickedRow != -1 && clickedRow < Rows - 1 && SwapRowsRequested != null)
				SwapRowsRequested(this, new SwapRowEventArgs(clickedRow, clickedRow + 1));
		}

		private void renameRowMenu_Click(object sender, EventArgs e)
		{
			if(clickedRow != -1)
			{
				// If a rename is already in progress, focus returns to the existing box instead of
				// opening a second one.
				if(renamingBox != null)
					renamingBox.Focus();
				if(renamingBox == null)
				{
					rowBeingRenamed = clickedRow;
					renamingBox = new TextBox();
					renamingBox.Text = rowNames[rowBeingRenamed];
					Rectangle rowRect = GetRowRect(rowBeingRenamed);
					// A single-line TextBox keeps its own font-based height, so the large
					// requested height leaves it at that height. That height is then used to
					// centre the box vertically in the row.
					renamingBox.Size = new Size(rowRect.Width - 6, 10000);
					renamingBox.Location = new Point(rowRect.Left + 3, rowRect.Top + (rowRect.Height / 2) - (renamingBox.Height / 2));
					renamingBox.LostFocus += new EventHandler(renamingBox_LostFocus);
					renamingBox.KeyPress += new KeyPressEventHandler(renamingBox_KeyPress);
					Controls.Add(renamingBox);
					renamingBox.Focus();
				}
			}
		}

		internal void SetRowName(int index, string name)
		{
			rowNames[index] = name;
			Invalidate();
		}

		private TextBox renamingBox = null;

		private void renamingBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)27)
			{
				// The LostFocus handler is detached before the box is removed, so removing it on
				// Escape does not commit the edited text.
				renamingBox.LostFocus -= renamingBox_LostFocus;
				Controls.Remove(renamingBox);
				renamingBox = null;
			}
			if(e.KeyChar == '\r' || e.KeyChar == '\r')
				renamingBox_LostFocus(this, null);
		}

		private void renamingBox_LostFocus(object sender, EventArgs e)
		{
			// The handler detaches itself first, so focus changes caused by removing the box
			// cannot run it again.
			renamingBox.LostFocus -= renamingBox_LostFocus;
			// If the window is closing, ignore this event.  (This can cause threading problems if we
			// try to do anything other than acknowledge that the window is closing.)
			if(ParentForm == null || !(ParentForm is GanttWindow) || ((GanttWindow)ParentForm).IsClosing)
				return;
			GanttChart chart = null;
			Control trav = Parent;
			while(trav != null)
			{
				if(trav is GanttChart)
				{
					chart = (GanttChart)trav;
					break;
				}
				trav = trav.Parent;
			}
			if(chart != null)
			{
				// Unchanged text just closes the box. Changed text is stored and reported through
				// RowRenamed only when the chart accepts it.
				if(renamingBox.Text != rowNames[rowBeingRenamed])
				{
					if(chart.IsRowNameValid(renamingBox.Text, true))
					{
						rowNames[rowBeingRenamed] = renamingBox.Text;
						FireRenameRow(rowBeingRenamed, renamingBox.Text);
						Controls.Remove(renamingBox);
						renamingBox = null;
						this.Invalidate();
					}
					else
					{
						// A rejected name keeps the box open, re-attaches this handler and
						// refocuses the box, so the user stays in the edit until the text is
						// valid, unchanged or abandoned with Escape.
						renamingBox.LostFocus += new EventHandler(renamingBox_LostFocus);
						renamingBox.Focus();
					}
				}
				else
				{
					Controls.Remove(renamingBox);
					renamingBox = null;
				}
			}
		}

		protected void FireRenameRow(int row, string newName)
		{
			if(RowRenamed != null)
				RowRenamed(this, new RenameRowEventArgs(row, newName));
		}

		/// <summary>
		/// Lets a caller draw the bar into any Graphics and rectangle with its own first row,
		/// without changing this control's scroll position.
		/// </summary>
		internal void PaintToGraphics(Graphics g, Rectangle destRect, int firstVisibleRow)
		{
			DoPaint(g, destRect, firstVisibleRow);
		}

		private void DoPaint(Graphics g, Rectangle destRect, int firstVisibleRow)
		{
			// If no area to paint, just return immediately
			if(destRect.Width <= 0 || destRect.Height <= 0)
				return;
			// Paint background
			Rectangle bgRect = destRect;
			Region oldClip = g.Clip;
			// Drawing is clipped to destRect, and the previous clip is restored at the end. This
			// matters when painting into a shared Graphics through PaintToGraphics.
			g.SetClip(destRect, System.Drawing.Drawing2D.CombineMode.Replace);
			g.FillRectangle(Brushes.White, bgRect);
			// The loop continues past the last named row until a row's top reaches the bottom of
			// the area, so empty striped rows fill the rest of the space.
			for(int y = firstVisibleRow; ; y++)
			{
				Rectangle drawRect = new Rectangle(1 + destRect.Left, (y - firstVisibleRow) * rowHeight + destRect.Top, destRect.Width - 2, (y + 1 - firstVisibleRow) * rowHeight - (y - firstVisibleRow) * rowHeight);
				if(drawRect.Top >= destRect.Bottom)
					break;
				// Stripe colour follows the absolute row index, so each row keeps its colour as
				// scrolling changes. Even rows use ForeColor, which the constructor sets to light
				// cyan.
				if(y % 2 == 0)
				{
					using(SolidBrush bgBrush = new SolidBrush(this.ForeColor))
						g.FillRectangle(bgBrush, drawRect);
				}
				else
					g.FillRectangle(Brushes.White, drawRect);
				g.DrawRectangle(SystemPens.ControlDark, drawRect);
				if(y < rowNames.Count)
				{
					StringFormat stringFormat = new StringFormat();
					stringFormat.LineAlignment = StringAlignment.Center;
					g.DrawString(rowNames[y], this.Font, Brushes.Black, new RectangleF(drawRect.Left + 3, drawRect.Top, drawRect.Width, drawRect.Height), stringFormat);
					stringFormat.Dispose();
				}
			}
			g.SetClip(oldClip, System.Drawing.Drawing2D.CombineMode.Replace);
			oldClip.Dispose();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DoPaint(e.Graphics, new Rectangle(0, 0, Width, Height), FirstVisibleRow);
		}

		internal void SwapRows(int row1, int row2)
		{
			string temp = rowNames[row1];
			rowNames[row1] = rowNames[row2];
			rowNames[row2] = temp;
			Invalidate();
		}
	}
}
