/*
 * Hosts one GanttBar control per row and paints the day grid behind them. Rows are RowHeight
 * pixels apart. When LeftmostVisible changes, each bar's pixel Left is shifted, while its LeftEdge
 * and RightEdge keep their meaning relative to that column. The bars' own change events are
 * funneled into BarChanged with the bar's row index, except while relayout is set during the
 * field's own updates. Drag and scroll requests are passed through without that check.
 * PaintToGraphics draws the same grid and bars onto any Graphics and rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Gantt
{
    /// <summary>
    /// The bars of a Gantt chart, one row each, over a grid of days: striped rows, weekends,
    /// today's column and the columns a drag highlights. Bar positions are in days from the
    /// leftmost visible column; only the user's changes to a bar raise BarChanged.
    /// </summary>
    internal class GanttField : UserControl
    {
        /// <summary>
        /// Matches the row bar's row height.
        /// </summary>
        private const int RowHeight = 30;
        /// <summary>
        /// The gap above and below each bar inside its row, which makes a bar RowHeight - 2 *
        /// BarMargin = 20 pixels tall.
        /// </summary>
        private const int BarMargin = 5;

        private List<GanttBar> bars = new List<GanttBar>();
        /// <summary>
        /// Every bar's snap distance is kept equal to this value.
        /// </summary>
        private int columnWidth = 40;
        /// <summary>
        /// The bars' pixel positions are kept in step with this value through the LeftmostVisible
        /// setter.
        /// </summary>
        private int leftmostVisible = 0;
        private int firstSunday = 0;
        private int firstVisibleRow = 0;
        private Color zeroColumnColor = Color.LightBlue;
        /// <summary>
        /// PaintGrid tints only the columns whose day equals one of these two values, not the days
        /// between them.
        /// </summary>
        private int highlightFirst = 0, highlightLast = -1;
        private ManagerWrapper manager = null;
        private bool showPrimaryGroupNameOnResources = false;
        /// <summary>
        /// Set while the field moves or sets up bars itself, which is no change of the user's.
        /// </summary>
        private bool relayout = false;

        /// <summary>
        /// Carries the index of the changed bar. It is raised from bar_Changed and from SetBar.
        /// </summary>
        internal event EventHandler<GanttBarChangedEventArgs> BarChanged;
        /// <summary>
        /// These forward a bar's drag, drag-end and scroll events with its current index, and they
        /// ignore relayout.
        /// </summary>
        internal event EventHandler<GanttBarChangedEventArgs> BarDrag;
        internal event EventHandler<GanttBarChangedEventArgs> BarDragEnded;
        internal event EventHandler<GanttFieldScrollRequestedEventArgs> ScrollRequested;

        public GanttField()
        {
            // Double-buffered user painting with a redraw on each resize, so the grid fills the
            // new size without flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        /// <summary>
        /// Pixels per day.
        /// </summary>
        public int ColumnWidth
        {
            get { return columnWidth; }
            set
            {
                // While the bars take on the new snap width, bar_Changed ignores any change events
                // they raise.
                relayout = true;
                columnWidth = value;
                foreach (GanttBar bar in bars)
                    bar.PixelsBetweenSnaps = value;
                relayout = false;
                Invalidate();
            }
        }

        /// <summary>
        /// The day, counted from today, at the left edge.
        /// </summary>
        public int LeftmostVisible
        {
            get { return leftmostVisible; }
            set
            {
                // Worked example: moving from day 0 to day 3 with 40-pixel columns gives (0 - 3) *
                // 40 = -120, so each bar slides 120 pixels left.
                int shift = (leftmostVisible - value) * columnWidth;
                leftmostVisible = value;
                foreach (GanttBar bar in bars)
                    bar.Left += shift;
                Invalidate();
            }
        }

        /// <summary>
        /// A Sunday, counted from today.
        /// </summary>
        public int FirstSunday
        {
            get { return firstSunday; }
            set { firstSunday = value; Invalidate(); }
        }

        public int FirstVisibleRow
        {
            get { return firstVisibleRow; }
            set
            {
                // Negative values clamp to 0. A value past the last row leaves every bar hidden.
                firstVisibleRow = Math.Max(0, value);
                LayoutRows();
            }
        }

        public Color ZeroColumnColor
        {
            get { return zeroColumnColor; }
            set { zeroColumnColor = value; Invalidate(); }
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                foreach (GanttBar bar in bars)
                    bar.Manager = value;
            }
        }

        public bool ShowPrimaryGroupNameOnResources
        {
            get { return showPrimaryGroupNameOnResources; }
            set
            {
                showPrimaryGroupNameOnResources = value;
                foreach (GanttBar bar in bars)
                    bar.ShowPrimaryGroupNameOnResources = value;
            }
        }

        public int BarCount
        {
            get { return bars.Count; }
        }

        public int GetBarIndex(GanttBar bar)
        {
            return bars.IndexOf(bar);
        }

        private void LayoutRows()
        {
            for (int i = 0; i < bars.Count; i++)
            {
                // Rows above the first visible one get a negative Top and are hidden. For example,
                // with firstVisibleRow at 2, row 3 sits at (3 - 2) * 30 + 5 = 35.
                bars[i].Top = (i - firstVisibleRow) * RowHeight + BarMargin;
                bars[i].Visible = i >= firstVisibleRow;
            }
            Invalidate();
        }

        public void InsertBar(int index, int relativeLeft, int relativeRight, string label, GanttChartWrapper.ConfirmedState state, string[] resourceIds, string[] resourceAlternateNames)
        {
            // Setup runs with relayout set, and the handlers are attached only after the edges are
            // set, so none of this reaches listeners as a user change.
            relayout = true;
            GanttBar bar = new GanttBar();
            bar.PixelsBetweenSnaps = columnWidth;
            bar.Manager = manager;
            bar.ShowPrimaryGroupNameOnResources = showPrimaryGroupNameOnResources;
            bar.Text = label;
            bar.IsConfirmed = state;
            // Null id or name arrays are replaced by empty ones.
            bar.SetAttachedResources(resourceIds ?? new string[0], resourceAlternateNames ?? new string[0]);
            bar.Height = RowHeight - 2 * BarMargin;
            Controls.Add(bar);
            bar.LeftEdge = relativeLeft;
            bar.RightEdge = relativeRight;
            // index may run from 0 to BarCount inclusive. LayoutRows afterwards moves this row and
            // every later one into place.
            bars.Insert(index, bar);
            bar.ValueChanged += bar_Changed;
            bar.TextChanged += bar_Changed;
            bar.ConfirmedChanged += bar_Changed;
            bar.AttachedResourcesChanged += bar_Changed;
            bar.Drag += bar_Drag;
            bar.DragEnded += bar_DragEnded;
            bar.GanttFieldScrollRequested += bar_GanttFieldScrollRequested;
            relayout = false;
            LayoutRows();
        }

        /// <summary>
        /// The bar as it stands now, also in the middle of a drag.
        /// </summary>
        public void GetBar(int index, out int relativeLeft, out int relativeRight, out string label, out string[] resourceIds, out string[] resourceAlternateNames, out GanttChartWrapper.ConfirmedState state)
        {
            GanttBar bar = bars[index];
            relativeLeft = bar.LeftEdge;
            relativeRight = bar.RightEdge;
            label = bar.Text;
            bar.GetAttachedResources(out resourceIds, out resourceAlternateNames);
            state = bar.IsConfirmed;
        }

        /// <summary>
        /// Moves a bar, as a change of the user's.
        /// </summary>
        public void SetBar(int index, int relativeLeft, int relativeRight)
        {
            // relayout silences the bar's own events, so exactly one BarChanged goes out after
            // both edges are set, and it is still reported as the user's move.
            relayout = true;
            bars[index].LeftEdge = relativeLeft;
            bars[index].RightEdge = relativeRight;
            relayout = false;
            if (BarChanged != null)
                BarChanged(this, new GanttBarChangedEventArgs(index));
        }

        public void RemoveBar(int index)
        {
            // LayoutRows moves the later rows up by one, so the indexes that listeners hold for
            // them shift too. No event is raised for the removal.
            GanttBar bar = bars[index];
            bars.RemoveAt(index);
            Controls.Remove(bar);
            bar.Dispose();
            LayoutRows();
        }

        /// <summary>
        /// Only the list order and row positions change; no BarChanged is raised.
        /// </summary>
        public void SwapRows(int row1, int row2)
        {
            GanttBar bar = bars[row1];
            bars[row1] = bars[row2];
            bars[row2] = bar;
            LayoutRows();
        }

        public void Clear()
        {
            // Bars are disposed as they are removed. No event is raised, and firstVisibleRow is
            // kept.
            foreach (GanttBar bar in bars)
            {
                Controls.Remove(bar);
                bar.Dispose();
            }
            bars.Clear();
            Invalidate();
        }

        /// <summary>
        /// Days here are absolute, counted from today as in PaintGrid, not relative to the leftmost
        /// visible column.
        /// </summary>
        public void SetHighlightedColumns(int absoluteFirst, int absoluteLast)
        {
            highlightFirst = absoluteFirst;
            highlightLast = absoluteLast;
            Invalidate();
        }

        public void ClearHighlightedColumns()
        {
            highlightFirst = 0;
            highlightLast = -1;
            Invalidate();
        }

        private void bar_Changed(object sender, EventArgs e)
        {
            // IndexOf gives -1 for a bar that is no longer listed, and that case is dropped.
            int index = bars.IndexOf((GanttBar)sender);
            if (!relayout && index >= 0 && BarChanged != null)
                BarChanged(this, new GanttBarChangedEventArgs(index));
        }

        private void bar_Drag(object sender, EventArgs e)
        {
            if (BarDrag != null)
                BarDrag(this, new GanttBarChangedEventArgs(bars.IndexOf((GanttBar)sender)));
        }

        private void bar_DragEnded(object sender, EventArgs e)
        {
            if (BarDragEnded != null)
                BarDragEnded(this, new GanttBarChangedEventArgs(bars.IndexOf((GanttBar)sender)));
        }

        private void bar_GanttFieldScrollRequested(object sender, GanttFieldScrollRequestedEventArgs e)
        {
            if (ScrollRequested != null)
                ScrollRequested(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Screen painting starts at the first visible row and the leftmost visible day, with
            // highlights drawn.
            PaintGrid(e.Graphics, ClientRectangle, firstVisibleRow, leftmostVisible, true);
        }

        /// <summary>
        /// The grid from firstRow and the day firstAbsoluteDay (counted from today) on.
        /// </summary>
        private void PaintGrid(Graphics g, Rectangle dest, int firstRow, int firstAbsoluteDay, bool highlightColumns)
        {
            g.FillRectangle(Brushes.White, dest);
            // Stripes use ForeColor on rows with an even absolute index, so a row keeps its shade
            // as the view scrolls.
            using (Brush stripe = new SolidBrush(ForeColor))
                for (int row = firstRow; row < bars.Count; row++)
                    if (row % 2 == 0)
                        g.FillRectangle(stripe, dest.Left, dest.Top + (row - firstRow) * RowHeight, dest.Width, RowHeight);
            using (Brush weekend = new SolidBrush(Color.FromArgb(60, Color.Gray)))
            using (Brush today = new SolidBrush(Color.FromArgb(120, zeroColumnColor)))
            using (Brush highlight = new SolidBrush(Color.FromArgb(80, SystemColors.Highlight)))
            using (Pen line = new Pen(Color.Gainsboro))
            {
                // Columns are drawn while their left edge lies inside the width, so a partly
                // visible last column is still filled.
                for (int column = 0; column * columnWidth < dest.Width; column++)
                {
                    int day = firstAbsoluteDay + column;
                    int x = dest.Left + column * columnWidth;
                    // The double modulo keeps the weekday in 0..6 even for days before
                    // firstSunday. For example, day -3 with firstSunday 0 gives (-3 % 7 + 7) % 7 =
                    // 4. Weekday 0 is the Sunday and 6 is the day before the next Sunday, and both
                    // are shaded.
                    int weekday = ((day - firstSunday) % 7 + 7) % 7;
                    if (weekday == 0 || weekday == 6)
                        g.FillRectangle(weekend, x, dest.Top, columnWidth, dest.Height);
                    // Day 0 is today and is tinted over any weekend shade. The highlight is drawn
                    // after it and lies on top.
                    if (day == 0)
                        g.FillRectangle(today, x, dest.Top, columnWidth, dest.Height);
                    if (highlightColumns && (day == highlightFirst || day == highlightLast))
                        g.FillRectangle(highlight, x, dest.Top, columnWidth, dest.Height);
                    g.DrawLine(line, x, dest.Top, x, dest.Bottom);
                }
            }
        }

        internal void PaintToGraphics(Graphics g, Rectangle dest, int firstRow, int firstAbsoluteDay, bool highlightColumns, bool showResources, bool showNotes)
        {
            // The caller's clip is saved and restored, so drawing stays inside dest without
            // leaving the caller's Graphics changed.
            Region clip = g.Clip;
            g.SetClip(dest);
            PaintGrid(g, dest, firstRow, firstAbsoluteDay, highlightColumns);
            for (int i = firstRow; i < bars.Count; i++)
            {
                GanttBar bar = bars[i];
                // Bar edges are relative to leftmostVisible, so adding it gives the absolute day.
                // For example, LeftEdge 2, leftmostVisible 5 and firstAbsoluteDay 4 place the bar
                // (2 + 5 - 4) * 40 = 120 pixels right of dest.Left. The width counts both edge
                // days, so edges 2 to 4 give 3 columns.
                Rectangle rect = new Rectangle(dest.Left + (bar.LeftEdge + leftmostVisible - firstAbsoluteDay) * columnWidth,
                    dest.Top + (i - firstRow) * RowHeight + BarMargin, (bar.RightEdge - bar.LeftEdge + 1) * columnWidth, RowHeight - 2 * BarMargin);
                bar.PaintToGraphics(g, rect, showResources, showNotes);
            }
            g.Clip = clip;
        }
    }
}
