/*
 * Shows projects in a sortable details list. Each row holds one text per shown column, plus a
 * ListItemTag carrying the project's ID and status. Rows come from PopulateLists or
 * FillProjectList, which load the projects once from the manager. Those methods keep only the
 * projects that Matches accepts, then sort and dispose the projects. NotifyThatProjectWasUpdated
 * swaps rows in place for changed projects. The columns array drives headings, cell texts,
 * sorting, printing and the Excel export alike, so all of them follow SetColumns. Manager must be
 * set before any rows are added, since Matches and MakeItem call it unchecked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// A list of projects in columns: the projects that the inclusion criterion (and the filter)
    /// lets in, overdue ones in red and updated ones highlighted. Double-click asks to open one.
    /// </summary>
    public class ProjectList : UserControl
    {
        /// <summary>
        /// Used unchecked by Matches, MakeItem and the static fill methods. SetColumns refills only
        /// when it is non-null.
        /// </summary>
        private ManagerWrapper manager = null;
        private Interface owningInterface = null;
        private FilterCriteriaWrapper filterCriteria = null;
        private ReportDefWrapper.InclusionCriterion includeIf = ReportDefWrapper.InclusionCriterion.IncludeAll;
        /// <summary>
        /// listView.Columns[i] and each row's SubItems[i] follow this array by index. The default
        /// shows name, due time, assignees and group.
        /// </summary>
        private ReportDefWrapper.Column[] columns = new ReportDefWrapper.Column[] { ReportDefWrapper.Column.Name, ReportDefWrapper.Column.DueTime, ReportDefWrapper.Column.AssigneesList, ReportDefWrapper.Column.UserGroup };
        private string[] customFieldNames = null;
        /// <summary>
        /// Held as a column kind rather than a position, so SortColumn can map it to the right
        /// index again after the columns change.
        /// </summary>
        private ReportDefWrapper.Column sortColumn = ReportDefWrapper.Column.DueTime;
        private bool showOverdueColor = true;
        private bool showUpdatedColor = true;

        public static readonly Color UpdatedColor = Color.Khaki;
        public static readonly Color OverdueColor = Color.Red;

        /// <summary>
        /// Raised on a double click only when a handler is attached and a row is selected.
        /// </summary>
        public event EventHandler ProjectOpenRequested;

        public ProjectList()
        {
            InitializeComponent();
            // Builds the headings for the default columns. The list is still empty here, so
            // nothing is refilled.
            SetColumns(columns);
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set { manager = value; }
        }

        public Interface OwningInterface
        {
            set { owningInterface = value; }
        }

        /// <summary>
        /// Kept as given: the owner disposes it.
        /// </summary>
        public FilterCriteriaWrapper FilterCriteria
        {
            get { return filterCriteria; }
            set { filterCriteria = value; }
        }

        public ReportDefWrapper.InclusionCriterion IncludeIf
        {
            get { return includeIf; }
            set { includeIf = value; }
        }

        public Color ListColor
        {
            get { return listView.BackColor; }
            set { listView.BackColor = value; }
        }

        public bool MultiSelect
        {
            get { return listView.MultiSelect; }
            set { listView.MultiSelect = value; }
        }

        public bool ShowOverdueColor
        {
            get { return showOverdueColor; }
            set { showOverdueColor = value; }
        }

        public bool ShowUpdatedColor
        {
            get { return showUpdatedColor; }
            set { showUpdatedColor = value; }
        }

        /// <summary>
        /// The column the rows are first sorted by.
        /// </summary>
        public ReportDefWrapper.Column SortColumn
        {
            get { return sortColumn; }
            set
            {
                sortColumn = value;
                // Maps the column kind to its shown position for the sorter. With the default
                // columns, DueTime gives 1; a kind that is not shown falls back to the first
                // column.
                int index = Array.IndexOf(columns, value);
                ((ListViewSorter)listView.ListViewItemSorter).Column = index < 0 ? 0 : index;
            }
        }

        /// <summary>
        /// Null when no row is selected.
        /// </summary>
        public string SelectedProjectID
        {
            // With MultiSelect on, this is only the first selected row's ID.
            get { return listView.SelectedItems.Count == 0 ? null : ((ListItemTag)listView.SelectedItems[0].Tag).ID; }
        }

        public int DisplayedItemCount
        {
            get { return listView.Items.Count; }
        }

        public int OverdueDisplayedItemCount
        {
            get
            {
                // Counts the overdue flag stored when each row was made, whether or not the red
                // color is shown.
                int count = 0;
                foreach (ListViewItem item in listView.Items)
                    if (((ListItemTag)item.Tag).IsOverdue)
                        count++;
                return count;
            }
        }

        public void BeginUpdate()
        {
            listView.BeginUpdate();
        }

        /// <summary>
        /// Sorts before redrawing, so rows added between BeginUpdate and EndUpdate appear in order.
        /// </summary>
        public void EndUpdate()
        {
            listView.Sort();
            listView.EndUpdate();
        }

        public bool IdIsDisplayed(string projectId)
        {
            return FindItem(projectId) != null;
        }

        /// <summary>
        /// Linear search that returns the first row whose tag has this ID, or null.
        /// </summary>
        private ListViewItem FindItem(string projectId)
        {
            foreach (ListViewItem item in listView.Items)
                if (((ListItemTag)item.Tag).ID == projectId)
                    return item;
            return null;
        }

        /// <summary>
        /// Whether the project is let in: by any part of the inclusion criterion (all projects,
        /// the to-do list, the waiting list), and by the filter when there is one.
        /// </summary>
        private bool Matches(ProjectWrapper project)
        {
            bool included = (includeIf & (ReportDefWrapper.InclusionCriterion.IncludeAll | ReportDefWrapper.InclusionCriterion.MatchesFilter)) != 0
                || ((includeIf & ReportDefWrapper.InclusionCriterion.ToDoList) != 0 && manager.IsInToDoList(project))
                || ((includeIf & ReportDefWrapper.InclusionCriterion.WaitingOnOthers) != 0 && manager.IsWaitingOnOthers(project));
            return included && (filterCriteria == null || manager.MatchesFilter(project, filterCriteria));
        }

        public void AddIfMatchesCriteria(ProjectWrapper project)
        {
            // Appends the row unsorted; callers sort through EndUpdate or listView.Sort.
            if (Matches(project))
                listView.Items.Add(MakeItem(project));
        }

        /// <summary>
        /// Shows the projects as they are now: rows are refreshed, added or dropped as the
        /// criteria say.
        /// </summary>
        public void NotifyThatProjectWasUpdated(ProjectWrapper[] projects)
        {
            // Each project's old row is removed and added back only if the project still matches.
            // So a changed project can leave the list, join it, or be redrawn with new texts and
            // colors. The projects are not disposed here, so the caller keeps them.
            Interface.TryInvoke(this, delegate
            {
                listView.BeginUpdate();
                foreach (ProjectWrapper project in projects)
                {
                    ListViewItem item = FindItem(project.ID);
                    if (item != null)
                        listView.Items.Remove(item);
                    AddIfMatchesCriteria(project);
                }
                // Sorted once after all changes rather than once per project.
                listView.Sort();
                listView.EndUpdate();
            });
        }

        public void Clear()
        {
            listView.Items.Clear();
        }

        private ListViewItem MakeItem(ProjectWrapper project)
        {
            // One text per shown column, in the order of columns, so texts[i] lines up with
            // listView.Columns[i].
            string[] texts = new string[columns.Length];
            for (int i = 0; i < columns.Length; i++)
                texts[i] = manager.GetColumnText(project, columns[i]);
            ListViewItem item = new ListViewItem(texts);
            // Compared with local time now. A project that is not complete and was due yesterday
            // is overdue; a complete one never is.
            bool isOverdue = !project.IsComplete && project.DueDate < DateTime.Now;
            bool isUpdated = manager.IsUpdated(project);
            // The flags reflect the moment the row was made. They change only when the row is made
            // again.
            item.Tag = new ListItemTag(project.ID, project.DueDate, project.IsComplete, isUpdated, isOverdue, project.ExtensionRequested);
            if (isOverdue && showOverdueColor)
                item.ForeColor = OverdueColor;
            if (isUpdated && showUpdatedColor)
                item.BackColor = UpdatedColor;
            return item;
        }

        /// <summary>
        /// The names of the custom-field columns by field number; null for plain numbered names.
        /// </summary>
        public void SetCustomFieldNames(string[] nameByFieldId)
        {
            // Kept for the headings that SetColumns and ExportToExcel build later. Only the
            // headings of the shown columns are renamed here.
            customFieldNames = nameByFieldId;
            for (int i = 0; i < columns.Length; i++)
                listView.Columns[i].Text = GetColumnName(columns[i], customFieldNames);
        }

        /// <summary>
        /// A filled list is filled again, so its projects show in the new columns.
        /// </summary>
        public void SetColumns(ReportDefWrapper.Column[] shownColumns)
        {
            // Read before the clear below, which would make the count zero.
            bool filled = listView.Items.Count > 0;
            columns = shownColumns;
            listView.Items.Clear();
            listView.Columns.Clear();
            foreach (ReportDefWrapper.Column column in columns)
                listView.Columns.Add(GetColumnName(column, customFieldNames), 120);
            // Assigning the property to itself reruns its setter, which maps the remembered sort
            // column to its position among the new columns.
            SortColumn = sortColumn;
            if (filled && manager != null)
                FillProjectList(manager, this);
        }

        public ReportDefWrapper.Column[] GetShownColumns()
        {
            // A copy, so callers cannot change the array the list depends on.
            return (ReportDefWrapper.Column[])columns.Clone();
        }

        /// <summary>
        /// A column that is not shown is left alone.
        /// </summary>
        public void SetColumnWidth(int shownIndex, int width)
        {
            if (shownIndex >= 0 && shownIndex < listView.Columns.Count)
                listView.Columns[shownIndex].Width = width;
        }

        public int GetColumnWidth(int shownIndex)
        {
            // Unlike SetColumnWidth, this has no range check, so an index outside the shown
            // columns throws.
            return listView.Columns[shownIndex].Width;
        }

        /// <summary>
        /// Fills the list with the projects it lets in, as the server has them now.
        /// </summary>
        public static void FillProjectList(ManagerWrapper manager, ProjectList list)
        {
            Dictionary<string, DateTime> backupProjectTime;
            // Only the list is wanted here, so the change times are discarded.
            PopulateLists(manager, new ProjectList[] { list }, out backupProjectTime);
        }

        /// <summary>
        /// Fills several lists from one fetch of the projects; backupProjectTime gives each
        /// project's last change.
        /// </summary>
        public static void PopulateLists(ManagerWrapper manager, ProjectList[] lists, out Dictionary<string, DateTime> backupProjectTime)
        {
            backupProjectTime = new Dictionary<string, DateTime>();
            // One load serves every list, and each list applies its own criteria and filter to it.
            ProjectWrapper[] projects = manager.LoadProjects();
            try
            {
                foreach (ProjectList list in lists)
                {
                    list.BeginUpdate();
                    list.Clear();
                    foreach (ProjectWrapper project in projects)
                        list.AddIfMatchesCriteria(project);
                    list.EndUpdate();
                }
                foreach (ProjectWrapper project in projects)
                    backupProjectTime[project.ID] = project.ModifiedTime;
            }
            finally
            {
                // The finally block disposes every loaded project even if filling a list throws.
                // The rows keep only the strings and ListItemTag values that MakeItem copied out.
                foreach (ProjectWrapper project in projects)
                    project.Dispose();
            }
        }

        /// <summary>
        /// The texts of the columns for every project the user has, by project ID.
        /// </summary>
        public static Dictionary<string, string[]> GetColumnText(ManagerWrapper manager, ReportDefWrapper.Column[] columns)
        {
            Dictionary<string, string[]> textById = new Dictionary<string, string[]>();
            // Every project is loaded regardless of any list's criteria. Each one is disposed
            // right after its texts are read.
            foreach (ProjectWrapper project in manager.LoadProjects())
            {
                string[] texts = new string[columns.Length];
                for (int i = 0; i < columns.Length; i++)
                    texts[i] = manager.GetColumnText(project, columns[i]);
                textById[project.ID] = texts;
                project.Dispose();
            }
            return textById;
        }

        /// <summary>
        /// The heading of a column; a custom field takes its name when one is given.
        /// </summary>
        public static string GetColumnName(ReportDefWrapper.Column column, string[] customFieldNames)
        {
            // Columns from CustomField0 onward, for 40 values, count as custom fields. For
            // example, CustomField0 + 4 gives field 4, which is named customFieldNames[4] when
            // that entry exists and is non-empty, and "Field #5" otherwise.
            int field = column - ReportDefWrapper.Column.CustomField0;
            if (field >= 0 && field <= 39)
            {
                if (customFieldNames != null && field < customFieldNames.Length && !string.IsNullOrEmpty(customFieldNames[field]))
                    return customFieldNames[field];
                return "Field #" + (field + 1);
            }
            switch (column)
            {
                case ReportDefWrapper.Column.Name: return "Project";
                case ReportDefWrapper.Column.CreatedTime: return "Created";
                case ReportDefWrapper.Column.ModifiedTime: return "Modified";
                case ReportDefWrapper.Column.DueTime: return "Due";
                case ReportDefWrapper.Column.AssigneesList: return "Assignees";
                case ReportDefWrapper.Column.NeedAcknowledgeList: return "Needs Acknowledge";
                case ReportDefWrapper.Column.ProjectType: return "Project Type";
                case ReportDefWrapper.Column.IsTurnedIn: return "Turned In";
                case ReportDefWrapper.Column.IsComplete: return "Complete";
                case ReportDefWrapper.Column.RequestedExtensionDate: return "Requested Extension";
                case ReportDefWrapper.Column.UserGroup: return "Group";
                case ReportDefWrapper.Column.ParentProject: return "Parent Project";
                case ReportDefWrapper.Column.ChildProjectCount: return "Child Projects";
                case ReportDefWrapper.Column.WaitingOnOthersStatus: return "Waiting On Others";
                case ReportDefWrapper.Column.ToDoListStatus: return "On To-Do List";
                case ReportDefWrapper.Column.ProjectID: return "ID";
            }
            // Any other column is headed by its enum name.
            return column.ToString();
        }

        /// <summary>
        /// The rows as shown, each a text per column.
        /// </summary>
        private List<string[]> ShownRows()
        {
            // Reads the texts as displayed, in the current sort order.
            List<string[]> rows = new List<string[]>();
            foreach (ListViewItem item in listView.Items)
            {
                string[] texts = new string[columns.Length];
                for (int i = 0; i < texts.Length; i++)
                    texts[i] = item.SubItems[i].Text;
                rows.Add(texts);
            }
            return rows;
        }

        /// <summary>
        /// Prints the list under the title and the header, after a preview.
        /// </summary>
        public void Print(string title, string header)
        {
            List<string[]> rows = ShownRows();
            // Shared across PrintPage calls so that each page continues where the last one
            // stopped. BeginPrint resets it, so each print run from the preview starts again at
            // row 0.
            int nextRow = 0;
            using (System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument())
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                document.DocumentName = title;
                document.BeginPrint += delegate { nextRow = 0; };
                document.PrintPage += delegate(object sender, System.Drawing.Printing.PrintPageEventArgs e)
                {
                    Rectangle bounds = e.MarginBounds;
                    float y = bounds.Top;
                    float lineHeight = Font.GetHeight(e.Graphics) + 2;
                    // Every column gets an equal share of the page width. Math.Max keeps the
                    // division valid when there are no columns.
                    float columnWidth = (float)bounds.Width / Math.Max(1, columns.Length);
                    using (Font bold = new Font(Font, FontStyle.Bold))
                    {
                        // The title and header appear on the first page only, and the header gets
                        // a box three lines tall for wrapping.
                        if (nextRow == 0)
                        {
                            e.Graphics.DrawString(title, bold, Brushes.Black, bounds.Left, y);
                            y += lineHeight;
                            e.Graphics.DrawString(header, Font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, lineHeight * 3));
                            y += lineHeight * 3;
                        }
                        // The column headings are repeated at the top of every page.
                        for (int i = 0; i < columns.Length; i++)
                            e.Graphics.DrawString(listView.Columns[i].Text, bold, Brushes.Black, new RectangleF(bounds.Left + i * columnWidth, y, columnWidth, lineHeight));
                    }
                    y += lineHeight;
                    // A row is drawn only if a whole line still fits above the bottom margin.
                    while (nextRow < rows.Count && y + lineHeight <= bounds.Bottom)
                    {
                        for (int i = 0; i < columns.Length; i++)
                            e.Graphics.DrawString(rows[nextRow][i], Font, Brushes.Black, new RectangleF(bounds.Left + i * columnWidth, y, columnWidth, lineHeight));
                        y += lineHeight;
                        nextRow++;
                    }
                    // Asks for another page while rows remain, and the handler runs again from
                    // nextRow.
                    e.HasMorePages = nextRow < rows.Count;
                };
                preview.Document = document;
                preview.ShowDialog(FindForm());
            }
        }

        /// <summary>
        /// Writes the list into a sheet, of a new workbook or of an existing file: the title in
        /// row 1, the header in row 2, the column names in row 3 and the rows below, and shows the
        /// workbook. With re-import data the project IDs are a column too, and the helper sheet
        /// that the import wizard reads describes the columns.
        /// </summary>
        public void ExportToExcel(bool useExistingFile, string sheetName, bool addWorksheet, string fileName, string reportTitle, string header, bool includeReimportData)
        {
            ReportDefWrapper.Column[] exported = columns;
            // With re-import data, the project ID is put first when it is not already a shown
            // column.
            if (includeReimportData && Array.IndexOf(columns, ReportDefWrapper.Column.ProjectID) < 0)
            {
                exported = new ReportDefWrapper.Column[columns.Length + 1];
                exported[0] = ReportDefWrapper.Column.ProjectID;
                columns.CopyTo(exported, 1);
            }
            List<string[]> rows = new List<string[]>();
            foreach (ListViewItem item in listView.Items)
            {
                string[] texts = new string[exported.Length];
                for (int i = 0; i < exported.Length; i++)
                {
                    int shown = Array.IndexOf(columns, exported[i]);
                    // The only exported kind that is not shown is the prepended ID, which comes
                    // from the row's tag. For example, with columns Name and Due, each row becomes
                    // the tag's ID, the Name text and the Due text.
                    texts[i] = shown < 0 ? ((ListItemTag)item.Tag).ID : item.SubItems[shown].Text;
                }
                rows.Add(texts);
            }

            Excel excel = new Excel();
            // If Excel cannot be started, nothing is written.
            if (!excel.StartExcel())
                return;
            // Kept hidden while the cells are filled, and shown at the end.
            excel.SetProperty(excel.ExcelApp, "Visible", false);
            bool loaded = useExistingFile ? excel.OpenFile(fileName) : excel.NewWorkbook();
            if (!loaded)
            {
                // Excel is closed when the workbook cannot be opened or created, so it is not left
                // running hidden.
                excel.Close();
                return;
            }
            if (useExistingFile && addWorksheet)
                excel.AddWorksheet(sheetName);
            object sheet = excel.GetWorksheet(sheetName);
            // Sets the whole used range to an empty string, so old content on an existing sheet
            // does not show through the new rows.
            SetValue(sheet.GetType().InvokeMember("UsedRange", System.Reflection.BindingFlags.GetProperty, null, sheet, null), "");
            SetValue(excel.GetCell(sheet, 1, 1), reportTitle);
            SetValue(excel.GetCell(sheet, 1, 2), header);
            // GetCell takes the column and then the row, both from 1. Headings go on row 3 and the
            // data rows start at row 4.
            for (int i = 0; i < exported.Length; i++)
                SetValue(excel.GetCell(sheet, i + 1, 3), GetColumnName(exported[i], customFieldNames));
            for (int row = 0; row < rows.Count; row++)
                for (int i = 0; i < exported.Length; i++)
                    SetValue(excel.GetCell(sheet, i + 1, row + 4), rows[row][i]);
            if (includeReimportData)
            {
                // The helper sheet is added only when the workbook lacks it; an existing one is
                // reused.
                if (Array.IndexOf(excel.GetWorksheetNames(), BriroLin.Wizards.ImportChangesFromExcelWizardWindow.ReimportSheetName) < 0)
                    excel.AddWorksheet(BriroLin.Wizards.ImportChangesFromExcelWizardWindow.ReimportSheetName);
                BriroLin.Wizards.ImportChangesFromExcelWizardWindow.ExportReimportSheetToExcel(excel, sheetName, exported);
            }
            sheet.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, sheet, null);
            // Excel is left open and visible for the user; it is not closed after a successful
            // export.
            excel.SetProperty(excel.ExcelApp, "Visible", true);
        }

        /// <summary>
        /// A number is written as text, as shown.
        /// </summary>
        private static void SetValue(object range, string text)
        {
            decimal number;
            // Parsed with the current culture. For example, "12.5" becomes "'12.5"; the leading
            // apostrophe makes Excel keep it as text rather than a number.
            if (decimal.TryParse(text, out number))
                text = '\'' + text;
            range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[] { text });
        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewSorter sorter = (ListViewSorter)listView.ListViewItemSorter;
            // Clicking the sorted column flips the direction. Clicking another column makes it the
            // sort column without changing Ascending here.
            if (sorter.Column == e.Column)
            {
                sorter.Ascending = !sorter.Ascending;
            }
            else
            {
                sorter.Column = e.Column;
            }
            listView.Sort();
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            if (ProjectOpenRequested != null && SelectedProjectID != null)
                ProjectOpenRequested(this, EventArgs.Empty);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.ListViewItemSorter = new ListViewSorter(0);
            this.listView.Name = "listView";
            this.listView.TabIndex = 0;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            // 
            // ProjectList
            // 
            this.Controls.Add(this.listView);
            this.Name = "ProjectList";
            this.Size = new System.Drawing.Size(400, 200);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView;
    }
}
