/*
 * Draws a date header strip for a Gantt chart, one slanted column per day. Each column is labelled
 * at 45 degrees and filled by priority: highlight first, then weekend shading, then alternating
 * stripes. Changing FirstDate or the highlighted dates repaints at once, while ColumnWidth
 * changes, clearing the highlight and resizing wait for a normal paint. PaintToGraphics sends the
 * same drawing to any Graphics and rectangle, and OnPaint uses it on the control's own surface.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BriroLin.Gantt
{
	public class GanttColumnBar: UserControl
	{
		#region Members

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Pixel width of one day's column. DoPaint divides by it, so zero throws
		/// DivideByZeroException.
		/// </summary>
		private int columnWidth = 20;
		public int ColumnWidth
		{
			get
			{
				return columnWidth;
			}
			set
			{
				columnWidth = value;
				Invalidate();
			}
		}
		private DateTime firstDate = DateTime.Now.Date;
		public DateTime FirstDate
		{
			get
			{
				return firstDate;
			}
			set
			{
				firstDate = value;
				DoImmediatePaint();
			}
		}

		// For highlighting
		private bool datesHighlighted;
		private DateTime firstHighlightedDate = DateTime.Now;
		private DateTime lastHighlightedDate = DateTime.Now;

		#endregion

		#region Initialization Code
		public GanttColumnBar() : base()
		{
			InitializeComponent();

			// Hope this makes drawing faster:
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ContainerControl, true);
			// ResizeRedraw repaints the whole header on resize, because the column count depends
			// on the width.
			SetStyle(ControlStyles.ResizeRedraw, true);

			// Set the text color here so that it can be easily changed later
			ForeColor = Color.LightCyan;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

		// Highlight the columns of the two given dates.
		internal void SetHighlightedColumns(DateTime first, DateTime last)
		{
			this.datesHighlighted = true;
			this.firstHighlightedDate = first;
			this.lastHighlightedDate = last;
			// Painting at once, rather than invalidating, shows the highlight immediately.
			this.DoImmediatePaint();
		}
		internal void ClearHighlightedColumns()
		{
			this.datesHighlighted = false;
			Invalidate();
		}

		private void DoImmediatePaint()
		{
			using (Graphics g = this.CreateGraphics())
			{
				// Draws synchronously through CreateGraphics, outside the normal paint cycle, over
				// the full client area.
				this.DoPaint(g, new Rectangle(0, 0, this.Width, this.Height), this.firstDate, true);
			}
		}

		// Paints the header without starting at the left edge of the control.
		internal void PaintToGraphics(Graphics g, Rectangle destRect, DateTime firstDate, bool highlightDates)
		{
			this.DoPaint(g, destRect, firstDate, highlightDates);
		}
		private void DoPaint(Graphics g, Rectangle destRect, DateTime firstDate, bool highlightDates)
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			if ((destRect.Width <= 0) || (destRect.Height <= 0))
				return;

			// save the clip region in case we're perfoming a paint to graphics
			Region oldClip = g.Clip;
			// Drawing is limited to destRect, so the slanted cells that reach past its edges are
			// cut off.
			g.SetClip(destRect, System.Drawing.Drawing2D.CombineMode.Replace);

			Color weekEndColor;
			// Weekend colour averages ForeColor with LightGray, or with DarkGray when ForeColor is
			// LightGray, so weekends always differ from ForeColor; e.g. LightCyan (224,255,255)
			// with LightGray (211,211,211) gives (217,233,233).
			if (this.ForeColor != Color.LightGray)
				weekEndColor = Color.FromArgb(
					(Color.LightGray.R + this.ForeColor.R) / 2,
					(Color.LightGray.G + this.ForeColor.G) / 2, 
					(Color.LightGray.B + this.ForeColor.B) / 2);
			else
				weekEndColor = Color.FromArgb(
					(Color.DarkGray.R + this.ForeColor.R) / 2,
					(Color.DarkGray.G + this.ForeColor.G) / 2,
					(Color.DarkGray.B + this.ForeColor.B) / 2);
					

			// Cell tops lean left by the full height, so columns starting past the right edge
			// still show at the top; the 10 extra columns fill that strip.
			for (int i = 0; i < destRect.Width / this.columnWidth + 10; i++)
			{
				int left = i * this.columnWidth + destRect.Left;
				// This always comes to columnWidth; e.g. width 20, i 2, Left 5: left 45, width 60
				// - 45 + 5 = 20.
				int width = (i + 1) * this.columnWidth - left + destRect.Left;

				System.Drawing.Drawing2D.GraphicsPath cell = new System.Drawing.Drawing2D.GraphicsPath();

				// Parallelogram with its top edge shifted left by the height and its bottom edge
				// at left, giving the 45 degree slant the label rotation follows.
				cell.AddLine(left - destRect.Height, 0, left - destRect.Height + width, 0);
				cell.AddLine(left - destRect.Height + width, 0, left + width, destRect.Height);
				cell.AddLine(left + width, destRect.Height, left, destRect.Height);
				cell.AddLine(left, destRect.Height, left - destRect.Height, 0);

				// Highlight a selection
				if ((highlightDates && this.datesHighlighted)
					&& (firstDate.AddDays(i).Date == firstHighlightedDate.Date
					|| firstDate.AddDays(i).Date == lastHighlightedDate.Date))
				{
					using (SolidBrush sb = new SolidBrush(SystemColors.Highlight))
						g.FillPath(sb, cell);
				}
				else
				{
					// Shade weekends
					if (firstDate.AddDays(i).DayOfWeek == DayOfWeek.Sunday 
						|| firstDate.AddDays(i).DayOfWeek == DayOfWeek.Saturday)
					{
						using (SolidBrush sb = new SolidBrush(weekEndColor))
							g.FillPath(sb, cell);
					}
					else
					{
						// Shade every other day white.
						if ((i + (int)(firstDate.Date - DateTime.Now.Date).TotalDays) % 2 == 0)
						{
							using (SolidBrush sb = new SolidBrush(this.ForeColor))
								g.FillPath(sb, cell);
						}
						else
						{
							g.FillPath(Brushes.White, cell);
						}
					}
				}
				
				g.DrawPath(Pens.LightGray, cell);

				StringFormat format = new StringFormat();
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags |= StringFormatFlags.DirectionVertical;

				g.TranslateTransform(left - destRect.Height + (this.Font.Height + 3), 7);
				g.RotateTransform(-45);
				g.DrawString(firstDate.AddDays(i).ToString("ddd M / d"), this.Font, Brushes.Black, new PointF(0, 0), format);
				g.RotateTransform(45);
				// Rotation and translation are undone in reverse order, so each column starts from
				// the same transform.
				g.TranslateTransform(-(left - destRect.Height + (this.Font.Height + 3)), -7);
				format.Dispose();
				cell.Dispose();
			}

			Rectangle drawR = destRect;
			// One pixel narrower, so the right edge of the border falls inside the clip.
			drawR = new Rectangle(drawR.Left, drawR.Top, drawR.Width - 1, drawR.Height);
			g.DrawRectangle(SystemPens.ControlDark, drawR);

			// Restores the caller's clip, which matters when PaintToGraphics draws into a shared
			// Graphics.
			g.SetClip(oldClip, System.Drawing.Drawing2D.CombineMode.Replace);
			oldClip.Dispose();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DoPaint(e.Graphics, new Rectangle(0, 0, Width, Height), this.FirstDate, true);
		}
	}
}
