/*
 * Builds a Gantt chart as a WinForms user control out of a row bar for names, a column bar for
 * date headers, a field that draws the bars, a date bar showing each row's dates, and two scroll
 * bars. Setting ChartData loads every item from the wrapper into these controls through
 * AddLineToControls. Edits raised by the field and row bar are handled here; they write back into
 * chartData when one is set, then set ChangesMade and raise ChartAltered. The horizontal scroll
 * value is a day offset from today that drives the header's FirstDate and the field's
 * LeftmostVisible. The vertical scroll value is the first visible row index, shared by all three
 * row-holding controls, and the insert, remove and swap paths update those three controls together
 * so their row indexes stay aligned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Gantt
{
    /// <summary>
    /// This is the control an application should use.  Use its public interface to
    /// fill the chart with bars and configure the appearance.  DisplayedDayCount
    /// and ColumnWidth are probably the most unusual properties.
    /// </summary>
    public partial class GanttChart : UserControl
    {
        /// <summary>
        /// This event will trigger any time something inside this chart
        /// happens that changes its contents.
        /// 
        /// This doesn't trigger when properties are set like ChartColor or
        /// ColumnWidth because those affect how it looks, not what it contains.
        /// </summary>
        public event EventHandler ChartAltered;

        /// <summary>
        /// This the manager from MiddleManagerWrapper that is used for 
        /// all data stuff.
        /// </summary>
        public ManagerWrapper Manager
        {
            // The manager is stored only on the field; this control keeps no copy of its own.
            get { return field.Manager; }
            set
            {
                field.Manager = value;
            }
        }

        /// <summary>
        /// Latches to true after the first warning, so the message box appears at most once per
        /// control instance; nothing here resets it.
        /// </summary>
        private bool hasBeenWarnedThatChangesWillNotBeSaved = false;
        private bool warnThatChangesWillNotBeSaved = false;
        /// <summary>
        /// Set this to true to warn the user just once if they make a change
        /// to a read-only project.
        /// </summary>
        public bool WarnThatChangesWillNotBeSaved
        {
            get { return warnThatChangesWillNotBeSaved; }
            set { warnThatChangesWillNotBeSaved = value; }
        }
        private bool changesMade = false;
        /// <summary>
        /// Check this property to see if the user made any
        /// changes to the chart since it was created or since
        /// someone set this property to false.
        /// </summary>
        public bool ChangesMade
        {
            get { return changesMade; }
            set {
                changesMade = value; 
                // The warning is shown only when a change is being recorded (true is assigned),
                // warnings are enabled, and none has been shown yet; assigning false never shows
                // it.
                if(changesMade && WarnThatChangesWillNotBeSaved && !hasBeenWarnedThatChangesWillNotBeSaved)
                {
                    hasBeenWarnedThatChangesWillNotBeSaved = true;
                    MessageBox.Show(this, "Your role on this project does not include permission to change the Gantt chart.  It will not be possible to save your changes.", "Changes will not be saved", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }


        /// <summary>
        /// Set this to true to add the name of the primary
        /// group a resource belongs to to the name on Gantt charts.
        /// </summary>
        public bool ShowPrimaryGroupNameOnResources
        {
            get { return field.ShowPrimaryGroupNameOnResources; }
            set { field.ShowPrimaryGroupNameOnResources = value; }
        }

        /// <summary>
        /// Backing data for the chart, which may be null; with no data set, adds and removes change
        /// only the display, and bar edits and renames are not recorded.
        /// </summary>
        private GanttChartWrapper chartData;
        public GanttChartWrapper ChartData
        {
            get { return chartData; }
            set
            {
                chartData = value;

                // Must run after the field assignment above, because it reads the new chartData to
                // widen the horizontal range.
                AdjustHorizontalScrollRange();
                    
                //Display the new chart data.
                ClearDisplay();
                if(chartData != null)
                {
                    //calculate where the next item to display is.
                    int itemToScrollTo = -1;
                    // The first item always sets the candidate directly, so this starting value
                    // only matters if the data has no items.
                    int distanceToItemToScrollTo = int.MaxValue;
                    for(int i = 0; i < chartData.ItemCount; i++)
                    {
                        string name;
                        DateTime start, end;
                        string label;

                        //read the item from the data
                        MiddleManagerWrapper.GanttChartWrapper.ConfirmedState confirmedState;
                        chartData.GetItem(i, out name, out start, out end, out label, out confirmedState);

                        string[] attachedResources, attachedResourceAlternateNames;
                        chartData.GetAttachedResources(i, out attachedResources, out attachedResourceAlternateNames);

                        //put the item in the gantt chart
                        AddLineToControls(rowBar.Rows, name, start, end, label, confirmedState, attachedResources, attachedResourceAlternateNames);

                        //calculate if this is the next item to scroll to                        
                        if(itemToScrollTo == -1)
                        {
                            itemToScrollTo = i;
                            // Example: today is the 10th and the item runs from the 1st to the
                            // 5th, so daysToStart is 9, daysToEnd is 5 and the distance is 5. This
                            // branch measures endpoints even when the first item spans today.
                            int daysToStart = Math.Abs((int)(DateTime.UtcNow.Date - start).TotalDays);
                            int daysToEnd = Math.Abs((int)(DateTime.UtcNow.Date - end).TotalDays);
                            distanceToItemToScrollTo = Math.Min(daysToEnd, daysToStart);
                        }
                        else if((start <= DateTime.UtcNow.Date) && (end >= DateTime.UtcNow.Date))
                        {
                            int distance = 0;
                            if(distanceToItemToScrollTo > distance)
                            {
                                distanceToItemToScrollTo = distance;
                                itemToScrollTo = i;
                            }
                        }
                        else
                        {
                            int daysToStart = Math.Abs((int)(DateTime.UtcNow.Date - start).TotalDays);
                            int daysToEnd = Math.Abs((int)(DateTime.UtcNow.Date - end).TotalDays);
                            int distance = Math.Min(daysToEnd, daysToStart);
                            if(distanceToItemToScrollTo > distance)
                            {
                                distanceToItemToScrollTo = distance;
                                itemToScrollTo = i;
                            }
                        }
                    }//end for loop

                    //it's helpful to start a few rows above this item, not on it,
                    //so there's padding at the top of the chart.
                    if(itemToScrollTo != -1)
                    {
                        // Example: the nearest item is row 10, so the value becomes 6 and four
                        // rows show above it; rows 0 to 3 give 0, and anything past Maximum is
                        // clamped to Maximum.
                        if(itemToScrollTo < 4)
                        {
                            verticalScroll.Value = 0;
                        }
                        else if(itemToScrollTo - 4 > verticalScroll.Maximum)
                        {
                            verticalScroll.Value = verticalScroll.Maximum;
                        }
                        else
                        {
                            verticalScroll.Value = itemToScrollTo - 4;
                        }
                    }
                }//end if there is chartData

                // Loading never counts as a user change, and assigning false cannot show the
                // read-only warning.
                ChangesMade = false;
                field.Invalidate();
            }//end set
        }//end public GanttChartWrapper ChartData

        /// <summary>
        /// The number of rows held by the row bar, which is also the range of indexes GetLine
        /// accepts.
        /// </summary>
        public int Rows
        {
            get { return rowBar.Rows; }
        }

        /// <summary>
        /// The date of the leftmost visible column; it moves whenever the horizontal scroll value
        /// changes.
        /// </summary>
        public DateTime FirstDate
        {
            get { return columnBar.FirstDate; }
        }

        /// <summary>
        /// The color used to draw the bars and headers of the chart.
        /// </summary>
        public Color ChartColor
        {
            // The getter reads the field's color only; the setter pushes the same color to all
            // four drawing controls so they match.
            get { return field.ForeColor; }
            set
            {
                field.ForeColor = value;
                rowBar.ForeColor = value;
                dateBar.ForeColor = value;
                columnBar.ForeColor = value;
            }
        }

        public int DisplayedDayCount
        {
            // Integer division of pixels by column width; for example, a 600 pixel field with 40
            // pixel columns shows 15 days. A ColumnWidth of zero would throw
            // DivideByZeroException.
            get { return field.Width / field.ColumnWidth; }
        }

        /// <summary>
        /// This property sets how wide the days/bars shown in the chart are.
        /// </summary>
        public int ColumnWidth
        {
            get { return columnBar.ColumnWidth; }
            set
            {
                // The flag is saved and restored around the width change so that this purely
                // visual setting leaves ChangesMade as it was. Restoring true goes through the
                // setter and can still show the one-time warning.
                bool oldChangesMade = ChangesMade;
                // The header and the field get the same width so header columns line up with bar
                // columns.
                columnBar.ColumnWidth = field.ColumnWidth = value;
                ChangesMade = oldChangesMade;
            }
        }
        #region constructors
        public GanttChart()
        {
            // Builds the child controls; every step below depends on them existing.
            InitializeComponent();

            //build the data the scrolling depends on
            int verticalScrollRange = rowBar.Rows - rowBar.VisibleRowCount;
            // The range is the number of rows that do not fit. For example, 12 rows with 10
            // visible gives a Maximum of 2, while fewer rows than fit gives 0. Because LargeChange
            // is 1, the value can reach Maximum itself.
            if(verticalScrollRange < 0)
            {
                verticalScroll.Maximum = 0;
            }
            else
            {
                verticalScroll.Maximum = verticalScrollRange;
            }

            //configure the scroll bars
            verticalScroll.SizeChanged += new EventHandler(verticalScroll_SizeChanged);
            verticalScroll.ValueChanged += new EventHandler(verticalScroll_ValueChanged);

            // The value is a day offset from today, so -4 starts the view four days back. The
            // ValueChanged handler is attached only afterward, so the header date and the field
            // offset are set by hand to match.
            horizontalScroll.Value = -4;
            columnBar.FirstDate = DateTime.Now.AddDays(-4).Date;
            field.LeftmostVisible = -4;
            horizontalScroll.ValueChanged += new EventHandler(horizontalScroll_ValueChanged);

            //add a function to talk between the row adjuster and the days adjuster
            field.BarChanged += new EventHandler<GanttBarChangedEventArgs>(field_BarChanged);
            field.BarDrag += new EventHandler<GanttBarChangedEventArgs>(field_BarDrag);
            field.BarDragEnded += new EventHandler<GanttBarChangedEventArgs>(field_BarDragEnded);
            field.ScrollRequested += new EventHandler<GanttFieldScrollRequestedEventArgs>(field_ScrollRequested);

            //figure out what day column the first Sunday leftmost visible shows.
            switch(columnBar.FirstDate.DayOfWeek)
            {
                // FirstSunday is the day offset of the first Sunday at or after the leftmost
                // column. For example, a Monday FirstDate with LeftmostVisible -4 gives -4 + 6 =
                // 2. It is computed only here, from the initial offset.
                case DayOfWeek.Sunday:
                    field.FirstSunday = field.LeftmostVisible;
                    break;
                case DayOfWeek.Monday:
                    field.FirstSunday = field.LeftmostVisible + 6;
                    break;
                case DayOfWeek.Tuesday:
                    field.FirstSunday = field.LeftmostVisible + 5;
                    break;
                case DayOfWeek.Wednesday:
                    field.FirstSunday = field.LeftmostVisible + 4;
                    break;
                case DayOfWeek.Thursday:
                    field.FirstSunday = field.LeftmostVisible + 3;
                    break;
                case DayOfWeek.Friday:
                    field.FirstSunday = field.LeftmostVisible + 2;
                    break;
                case DayOfWeek.Saturday:
                    field.FirstSunday = field.LeftmostVisible + 1;
                    break;
                default:
                    // DayOfWeek has seven named values, so this branch is reached only by an
                    // out-of-range cast value.
                    throw new Exception("There are 8 days this week.  I don't know how to deal with that.");
            }

            //add events to remove and rename rows
            rowBar.RemoveRowRequested += new EventHandler<RowEventArgs>(rowBar_RemoveRowRequested);
            rowBar.RowRenamed += new EventHandler<RenameRowEventArgs>(rowBar_RowRenamed);
            // Swaps go through SwapRows so the name, date, bar and data rows all move together.
            rowBar.SwapRowsRequested += delegate(object sender, SwapRowEventArgs e) { SwapRows(e.Row1, e.Row2); };

            // Each wheel notch event moves the vertical scroll by a single row; see
            // GanttChart_MouseWheel.
            this.MouseWheel += new MouseEventHandler(GanttChart_MouseWheel);

            //add events to scroll to rows
            rowBar.ScrollToRowRequested += new EventHandler<RowEventArgs>(rowBar_ScrollToRowRequested);
            // The date bar shares the row bar's handler, so clicking either one scrolls to that
            // row's start date.
            dateBar.ScrollToRowRequested += new EventHandler<RowEventArgs>(rowBar_ScrollToRowRequested);
        }//end constructor

        #endregion constructors

        /// <summary>
        /// Scrolls the gantt chart to show a specific date.  Clamps to the
        /// range the horizontal scrollbar supports.
        /// </summary>
        /// <param name="date"></param>
        public void ScrollToDate(DateTime date)
        {
            // The offset is the whole number of days between the date and today's local date, with
            // the cast truncating toward zero. For example, a date 10 days ahead gives 10, and one
            // 500 days ahead is clamped to Maximum. Setting Value fires
            // horizontalScroll_ValueChanged, which moves the header and the field.
            horizontalScroll.Value = Math.Max(Math.Min(horizontalScroll.Maximum, (int)(date - DateTime.Now.Date).TotalDays), horizontalScroll.Minimum);
        }

        private void rowBar_ScrollToRowRequested(object sender, RowEventArgs e)
        {
            string name;
            DateTime start;
            DateTime end;
            string label;
            MiddleManagerWrapper.GanttChartWrapper.ConfirmedState confirmedState;
            // Reads the item from chartData rather than from the controls, so it needs chartData
            // set and row indexes matching. The stored start is converted with ToLocalTime and cut
            // to a date before scrolling.
            chartData.GetItem(e.Row, out name, out start, out end, out label, out confirmedState);
            ScrollToDate(start.ToLocalTime().Date);
        }
    
        /// <summary>
        /// Each request moves exactly one day. The bounds checks matter because a ScrollBar throws
        /// ArgumentOutOfRangeException for a Value outside Minimum to Maximum.
        /// </summary>
        void field_ScrollRequested(object sender, GanttFieldScrollRequestedEventArgs e)
        {
            if(e.Direction == GanttFieldScrollRequestedEventArgs.Directions.Left)
            {
                if(horizontalScroll.Value > horizontalScroll.Minimum)
                {
                    horizontalScroll.Value = horizontalScroll.Value - 1;
                }
            }
            if(e.Direction == GanttFieldScrollRequestedEventArgs.Directions.Right)
            {
                if(horizontalScroll.Value < horizontalScroll.Maximum)
                {
                    horizontalScroll.Value = horizontalScroll.Value + 1;
                }
            }
        }

        void GanttChart_MouseWheel(object sender, MouseEventArgs e)
        {
            // A negative Delta, which is wheel toward the user, moves down one row; a positive
            // Delta moves up. Both are bounded so Value stays in range.
            if(e.Delta < 0)
            {
                if(verticalScroll.Value < verticalScroll.Maximum)
                {
                    verticalScroll.Value += 1;
                }
            }
            if(e.Delta > 0)
            {
                if(verticalScroll.Value > verticalScroll.Minimum)
                {
                    verticalScroll.Value -= 1;
                }
            }
            Console.WriteLine("Mousewheel" + new Random().Next(10));
        }

        //clears the highlighted columns.  I could get lazy and make GanttRowBar do this
        //to let the method take care of itself, but each row will eventually do its own
        //highlights and I believe in always laying out a complete process for these things.
        void field_BarDragEnded(object sender, GanttBarChangedEventArgs e)
        {
            // Both the header and the field keep their own highlights, so both must be cleared.
            columnBar.ClearHighlightedColumns();
            field.ClearHighlightedColumns();
        }

        void field_BarDrag(object sender, GanttBarChangedEventArgs e)
        {
            DateTime start, end;
            string name, label;
            string[] attachedResources, attachedResourceAlternateNames;
            GanttChartWrapper.ConfirmedState isConfirmed;
            // The bar's current dates, rebuilt from the controls, give the header its highlight
            // range.
            GetLine(e.Index, out name, out start, out end, out label, out attachedResources, out attachedResourceAlternateNames, out isConfirmed);
            
            columnBar.SetHighlightedColumns(start, end);
            
            int firstColumn;
            int lastColumn;
            field.GetBar(e.Index, out firstColumn, out lastColumn, out label, out attachedResources, out attachedResourceAlternateNames, out isConfirmed);
            // The field's bar columns are shifted by LeftmostVisible before highlighting. For
            // example, columns 3 to 5 with LeftmostVisible -4 highlight -1 to 1.
            field.SetHighlightedColumns(firstColumn + field.LeftmostVisible, lastColumn + field.LeftmostVisible);
            
            // Widening during the drag keeps a bar dragged past the current range edge reachable
            // by scrolling.
            AdjustHorizontalScrollRange();
        }

        /// <summary>
        /// Covers all rows over the dates actually used by bars.
        /// </summary>
        internal Size GetPrintedSize()
        {
            DateTime firstDate;
            DateTime lastDate;
            GetUsedDateRange(out firstDate, out lastDate);
            return GetPrintedSize(0, Rows - 1, firstDate, lastDate);
        }

        internal Size GetPrintedSize(int firstRow, int lastRow, DateTime firstCol, DateTime lastCol)
        {
            Size fieldSize = GetPrintedFieldSize(firstRow, lastRow, firstCol, lastCol);
            // Adds the row bar and date bar widths on either side of the field and the header
            // height on top.
            return new Size(fieldSize.Width + rowBar.Width + dateBar.Width,
                fieldSize.Height + columnBar.Height);
        }

        internal Size GetPrintedFieldSize()
        {
            DateTime firstDate;
            DateTime lastDate;
            GetUsedDateRange(out firstDate, out lastDate);
            return GetPrintedFieldSize(0, Rows - 1, firstDate, lastDate);
        }

        internal Size GetPrintedFieldSize(int firstRow, int lastRow, DateTime firstCol, DateTime lastCol)
        {
            // Day indexes are taken relative to FirstDate and rounded up, and both ends are
            // inclusive. For example, lastCol nine days after firstCol gives 10 columns, which at
            // 40 pixels is 400 wide; rows 0 to 4 at height 30 give 150. With no rows, lastRow is
            // -1 and the height is 0.
            int fromDayIndex = (int)Math.Ceiling((firstCol - FirstDate).TotalDays);
            int toDayIndex = (int)Math.Ceiling((lastCol - FirstDate).TotalDays);

            int width = ((toDayIndex - fromDayIndex + 1) * columnBar.ColumnWidth);
            int height = (lastRow - firstRow + 1) * rowBar.RowHeight;

            return new Size(width, height);
        }

        public void GetUsedDateRange(out DateTime firstDate, out DateTime lastDate)
        {
            // Starting from the extremes means any row narrows the range.
            firstDate = DateTime.MaxValue;
            lastDate = DateTime.MinValue;

            for(int i = 0; i < Rows; i++)
            {
                string name, label;
                DateTime start, end;
                string[] attachedResources, attachedResourceAlternateNames;
                GanttChartWrapper.ConfirmedState isConfirmed;

                GetLine(i, out name, out start, out end, out label, out attachedResources, out attachedResourceAlternateNames, out isConfirmed);

                if(start < firstDate)
                {
                    firstDate = start;
                }
                if(end > lastDate)
                {
                    lastDate = end;
                }
            }

            // With no rows, lastDate is still MinValue, so both ends fall back to today's local
            // date.
            if(firstDate == DateTime.MinValue || lastDate == DateTime.MinValue)
            {
                firstDate = lastDate = DateTime.Now.Date;
            }
        }

        /// <summary>
        /// Lays out the row bar on the left, the header on top, the field, then the date bar on the
        /// right, and finally a border. The column count is inclusive of both dates.
        /// </summary>
        public void PaintToGraphics(Graphics g, Point dest, int firstRow, int lastRow, DateTime firstColumn, DateTime lastColumn, bool showResources, bool showNotes)
        {
            //find the size the screen should be
            int height = (lastRow - firstRow + 1) * rowBar.RowHeight;
            int width;
            width = (((int)(lastColumn - firstColumn).TotalDays) + 1) * columnBar.ColumnWidth;

            //draw the row bar
            rowBar.PaintToGraphics(g, new Rectangle(dest.X, dest.Y + columnBar.Height, rowBar.Width, height), firstRow);

            //draw the column bar
            columnBar.PaintToGraphics(g, new Rectangle(dest.X + rowBar.Width, dest.Y, width, columnBar.Height), firstColumn, false);
            
            //draw the field
            int fromDayIndex = (int)(firstColumn - DateTime.Now.Date).TotalDays;
            field.PaintToGraphics(g, new Rectangle(dest.X + rowBar.Width, dest.Y + columnBar.Height, width, height), firstRow, fromDayIndex, false, showResources, showNotes);

            //draw the day bar
            dateBar.PaintToGraphics(g, new Rectangle(dest.X + rowBar.Width + width, dest.Y + columnBar.Height, dateBar.Width, height), firstRow);

            //give it a border
            Rectangle border = new Rectangle(dest.X + 1, dest.Y, rowBar.Width + width + dateBar.Width - 2, columnBar.Height + height - 1);
            // The border is inset by one pixel on the left and trimmed on the right and bottom so
            // the outline stays inside the painted area.
            g.DrawRectangle(SystemPens.ControlDark, border);
        }
        public void PaintToGraphics(Graphics g, Point dest)
        {
            DateTime firstDate;
            DateTime lastDate;
            GetUsedDateRange(out firstDate, out lastDate);
            int lastRow = 0;
            // With no rows, lastRow stays 0, so one empty row height is still painted.
            if(Rows != 0)
            {
                lastRow = Rows - 1;
            }
            PaintToGraphics(g, dest, 0, lastRow, firstDate, lastDate, true, true);
        }

        #region Adding and working with lines
        /// <summary>
        /// Checks run in order: empty, then forbidden characters, then duplicates among the current
        /// rows. The first failure returns false, and a message appears only when
        /// tellUserIfNotValid is true. Name comparison is exact and case-sensitive, and a null name
        /// would throw at Contains.
        /// </summary>
        public bool IsRowNameValid(string rowName, bool tellUserIfNotValid)
        {
            //make sure the name isn't empty
            if(rowName == "")
            {
                if(tellUserIfNotValid)
                {
                    MessageBox.Show("Enter a name for this item.", "Missing name.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }

            if(rowName.Contains(";") ||
                rowName.Contains("+") ||
                rowName.Contains("-") ||
                rowName.Contains("=") ||
                rowName.Contains(":"))
            {
                if(tellUserIfNotValid)
                {
                    MessageBox.Show("Item names can not contain any of the following: ;:+-=", "Invalid name.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }

            //make sure the name isn't a duplicate
            for(int i = 0; i < Rows; i++)
            {
                string name, label;
                DateTime start, end;
                string[] attachedResources, attachedResourceAlternateNames;
                GanttChartWrapper.ConfirmedState isConfirmed;

                GetLine(i, out name, out start, out end, out label, out attachedResources, out attachedResourceAlternateNames, out isConfirmed);

                if(rowName == name)
                {
                    if(tellUserIfNotValid)
                    {
                        MessageBox.Show("A line with that name already exists.  Please choose a unique name.", "Name exists", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }

            return true;
        }

        #region handlers to delete rows
        private void rowBar_RemoveRowRequested(object sender, RowEventArgs e)
        {
            // The same index is removed from every row holder so indexes stay aligned; chartData
            // is skipped when it is null.
            rowBar.RemoveLine(e.Row);
            field.RemoveBar(e.Row);
            if(chartData != null)
                chartData.RemoveItem(e.Row);
            dateBar.RemoveLine(e.Row);
            ChangesMade = true;
            if(ChartAltered != null)
            {
                // Listeners receive this control as the sender and null event args.
                ChartAltered(this, null);
            }
        }
        #endregion

        private void rowBar_RowRenamed(object sender, RenameRowEventArgs e)
        {
            // With no chartData, a rename neither sets ChangesMade nor raises ChartAltered.
            if(chartData != null)
            {
                chartData.RenameItem(e.Row, e.NewName);
                ChangesMade = true;
                if(ChartAltered != null)
                {
                    ChartAltered(this, null);
                }
            }
        }

        private void field_BarChanged(object sender, GanttBarChangedEventArgs e)
        {
            if(chartData != null)
            {
                DateTime start, end;
                string name, label;
                string[] attachedResources, attachedResourceAlternateNames;
                GanttChartWrapper.ConfirmedState isConfirmed;

                // The whole current state of the row is read back from the controls, so resources
                // and confirmation are saved along with the dates.
                GetLine(e.Index, out name, out start, out end, out label, out attachedResources, out attachedResourceAlternateNames, out isConfirmed);

                // Keeps only the calendar day and restamps it as midnight UTC; for example, the
                // 5th at any local time becomes the 5th at 00:00 UTC.
                DateTime startUtc = new DateTime(start.Year, start.Month, start.Day,
                    0, 0, 0, 0, DateTimeKind.Utc);
                DateTime endUtc = new DateTime(end.Year, end.Month, end.Day,
                    0, 0, 0, 0, DateTimeKind.Utc);

                chartData.SetItem(e.Index, startUtc, endUtc, label);
                chartData.SetAttachedResources(e.Index, attachedResources, attachedResourceAlternateNames);
                chartData.SetConfirmedState(e.Index, isConfirmed);

                // The date bar shows one MM/dd date for a single-day bar and a range otherwise;
                // rows added through AddLineToControls use MM/dd/yy instead.
                if(start.Date != end.Date)
                {
                    dateBar.SetRowName(e.Index, start.ToString("MM/dd") + "-" + end.ToString("MM/dd"));
                }
                else
                {
                    dateBar.SetRowName(e.Index, start.ToString("MM/dd"));
                }

                ChangesMade = true;
                if(ChartAltered != null)
                {
                    ChartAltered(this, null);
                }

                AdjustHorizontalScrollRange();
            }
        }

        private void AdjustHorizontalScrollRange()
        {
            // The window begins 45 days either side of today in UTC and grows to 45 days beyond
            // every item's start and end.
            DateTime earliestDateVisibleAnywhere = DateTime.UtcNow.Date.AddDays(-45);
            DateTime latestDateVisibleAnywhere = DateTime.UtcNow.Date.AddDays(45);
            //figure out the earliest and latest dates, also make sure there are at least 45 days
            //before and after the existing chart, because the chart data is in UTC, and we're showing
            //some bits of it in local time and some bits in UTC this time
            if(chartData != null)
            {
                for(int i = 0; i < chartData.ItemCount; i++)
                {
                    string name;
                    DateTime start;
                    DateTime end;
                    string label;
                    GanttChartWrapper.ConfirmedState isConfirmed;
                    chartData.GetItem(i, out name, out start, out end, out label, out isConfirmed);

                    if(start.AddDays(-45) < earliestDateVisibleAnywhere)
                    {
                        earliestDateVisibleAnywhere = start.AddDays(-45);
                    }
                    if(end.AddDays(45) > latestDateVisibleAnywhere)
                    {
                        latestDateVisibleAnywhere = end.AddDays(45);
                    }
                }//end for
            }//end if there is chartData

            // The range only ever widens, because each bound is combined with its existing value,
            // so the designer's -365 to 365 acts as a floor. For example, an item ending 400 days
            // out raises Maximum to 445, while one ending 100 days out leaves it at 365.
            horizontalScroll.Minimum = Math.Min(horizontalScroll.Minimum, -(int)(DateTime.UtcNow.Date - earliestDateVisibleAnywhere).TotalDays);
            horizontalScroll.Maximum = Math.Max(horizontalScroll.Maximum, (int)(latestDateVisibleAnywhere - DateTime.UtcNow.Date).TotalDays);
        }

        public void ClearDisplay()
        {
            // Clears only the three row holders; chartData and the scroll bars are left as they
            // are.
            field.Clear();
            rowBar.Clear();
            dateBar.Clear();
        }

        public void AddLine(string name, DateTime left, DateTime right, string label, string[] attachedResources, string[] attachedResourceAlternateNames, GanttChartWrapper.ConfirmedState confirmedState)
        {
            if(chartData != null)
            {
                // The new item's index is taken as the last one, so this relies on AddItem
                // appending to the end.
                chartData.AddItem(name, left, right);
                int itemIndex = chartData.ItemCount - 1;
                chartData.SetLabel(itemIndex, label);
                chartData.SetAttachedResources(itemIndex, attachedResources, attachedResourceAlternateNames);
                chartData.SetConfirmedState(itemIndex, confirmedState);
            }

            //update the display
            AddLineToControls(rowBar.Rows, name, left, right, label, confirmedState, attachedResources, attachedResourceAlternateNames);
            
            ChangesMade = true;
            if(ChartAltered != null)
            {
                ChartAltered(this, null);
            }
        }

        private void AddLineToControls(int insertAt, string name, DateTime left, DateTime right, string label, GanttChartWrapper.ConfirmedState isConfirmed, string[] attachedResources, string[] attachedResourceAlternateNames)
        {
            // Null resource arrays become empty arrays so the field always receives arrays.
            if(attachedResources == null)
            {
                attachedResources = new string[0];
            }
            if(attachedResourceAlternateNames == null)
            {
                attachedResourceAlternateNames = new string[0];
            }

            // Bar columns are whole days from the header's FirstDate. For example, with FirstDate
            // on the 10th, a bar from the 12th to the 15th is stored as columns 2 to 5.
            field.InsertBar(insertAt, (int)(left.Date - columnBar.FirstDate).TotalDays, (int)(right.Date - columnBar.FirstDate).TotalDays, label, isConfirmed, attachedResources, attachedResourceAlternateNames);
            rowBar.InsertLine(insertAt, name);
            if(left.Date != right.Date)
            {
                dateBar.InsertLine(insertAt, left.ToString("MM/dd/yy") + "-" + right.ToString("MM/dd/yy"));
            }
            else
            {
                dateBar.InsertLine(insertAt, left.ToString("MM/dd/yy"));
            }
            //figure out which rows should/should not be visible and
            //update the verticalScroll property.
            int verticalScrollRange = rowBar.Rows - rowBar.VisibleRowCount;
            //if a small set is loaded, set the scroll to 0
            if(verticalScrollRange < 0)
            {
                verticalScroll.Maximum = 0;
            }
            else
            {
                verticalScroll.Maximum = verticalScrollRange;
            }

            // A newly added item may lie outside the current horizontal range, so the range is
            // widened here.
            AdjustHorizontalScrollRange();
        }

        public void GetLine(int index, out string name, out DateTime left, out DateTime right, out string label, out string[] attachedResources, out string[] attachedResourceAlternateNames, out GanttChartWrapper.ConfirmedState isConfirmed)
        {
            name = rowBar.GetLine(index);
            int relativeLeft, relativeRight;
            field.GetBar(index, out relativeLeft, out relativeRight, out label, out attachedResources, out attachedResourceAlternateNames, out isConfirmed);
            // Reverses the insertion by adding the stored columns back to FirstDate; any time of
            // day from the original dates is gone.
            left = columnBar.FirstDate.AddDays(relativeLeft);
            right = columnBar.FirstDate.AddDays(relativeRight);
        }
        #endregion

        #region event handlers
        protected override void OnSizeChanged(EventArgs e)
        {
            // The vertical range is recomputed after every resize using the row bar's current
            // VisibleRowCount.
            base.OnSizeChanged(e);

            //figure out which rows should/should not be visible and
            //update the verticalScroll property.
            int verticalScrollRange = rowBar.Rows - rowBar.VisibleRowCount;
            //if a small set is loaded, set the scroll to 0
            if(verticalScrollRange < 0)
            {
                verticalScroll.Maximum = 0;
            }
            else
            {
                verticalScroll.Maximum = verticalScrollRange;
            }
        }

        private void horizontalScroll_ValueChanged(object sender, EventArgs e)
        {
            // The header date comes from today's local date plus the offset, and the field
            // receives the same offset, with its layout suspended while it is updated.
            columnBar.FirstDate = DateTime.Now.AddDays(horizontalScroll.Value).Date;
            field.SuspendLayout();
            field.LeftmostVisible = horizontalScroll.Value;
            field.ResumeLayout();
        }

        private void verticalScroll_SizeChanged(object sender, EventArgs e)
        {
            //figure out which rows should/should not be visible and
            //update the verticalScroll property.
            int verticalScrollRange = rowBar.Rows - rowBar.VisibleRowCount;
            //if a small set is loaded, set the scroll to 0
            if(verticalScrollRange < 0)
            {
                verticalScroll.Maximum = 0;
            }
            else
            {
                verticalScroll.Maximum = verticalScrollRange;
            }
        }

        private void verticalScroll_ValueChanged(object sender, EventArgs e)
        {
            // All three row holders share one first-row index so names, bars and dates stay on the
            // same lines.
            rowBar.FirstVisibleRow = verticalScroll.Value;
            dateBar.FirstVisibleRow = verticalScroll.Value;
            field.FirstVisibleRow = verticalScroll.Value;
        }

        #endregion event handlers

        internal void SwapRows(int row1, int row2)
        {
            // The same swap is applied to all four row holders; unlike the other edit paths, this
            // one expects chartData to be set.
            rowBar.SwapRows(row1, row2);
            dateBar.SwapRows(row1, row2);
            field.SwapRows(row1, row2);
            chartData.SwapRows(row1, row2);
            ChangesMade = true;
            if(ChartAltered != null)
            {
                ChartAltered(this, null);
            }
        }
    }//end class definition
}//end namespace
