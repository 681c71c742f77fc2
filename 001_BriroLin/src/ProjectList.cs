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
        private ManagerWrapper manager = null;
        private Interface owningInterface = null;
        private FilterCriteriaWrapper filterCriteria = null;
        private ReportDefWrapper.InclusionCriterion includeIf = ReportDefWrapper.InclusionCriterion.IncludeAll;
        private ReportDefWrapper.Column[] columns = new ReportDefWrapper.Column[] { ReportDefWrapper.Column.Name, ReportDefWrapper.Column.DueTime, ReportDefWrapper.Column.AssigneesList, ReportDefWrapper.Column.UserGroup };
        private string[] customFieldNames = null;
        private ReportDefWrapper.Column sortColumn = ReportDefWrapper.Column.DueTime;
        private bool showOverdueColor = true;
        private bool showUpdatedColor = true;

        public static readonly Color UpdatedColor = Color.Khaki;
        public static readonly Color OverdueColor = Color.Red;

        public event EventHandler ProjectOpenRequested;

        public ProjectList()
        {
            InitializeComponent();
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
                int index = Array.IndexOf(columns, value);
                ((ListViewSorter)listView.ListViewItemSorter).Column = index < 0 ? 0 : index;
            }
        }

        /// <summary>
        /// Null when no row is selected.
        /// </summary>
        public string SelectedProjectID
        {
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

        public void EndUpdate()
        {
            listView.Sort();
            listView.EndUpdate();
        }

        public bool IdIsDisplayed(string projectId)
        {
            return FindItem(projectId) != null;
        }

        private ListViewItem FindItem(string projectId)
        {
            foreach (ListViewItem item in listView.Items)
                if (((ListItemTag)item.Tag).ID == projectId)
                    return item;
            return null;
        }

        /// <summary>
        /// Whether the inclusion criterion lets the project in: any of its parts will do.
        /// </summary>
        private bool Matches(ProjectWrapper project)
        {
            return (includeIf & ReportDefWrapper.InclusionCriterion.IncludeAll) != 0
                || ((includeIf & ReportDefWrapper.InclusionCriterion.ToDoList) != 0 && manager.IsInToDoList(project))
                || ((includeIf & ReportDefWrapper.InclusionCriterion.WaitingOnOthers) != 0 && manager.IsWaitingOnOthers(project));
        }

        public void AddIfMatchesCriteria(ProjectWrapper project)
        {
            if (Matches(project))
                listView.Items.Add(MakeItem(project));
        }

        /// <summary>
        /// Shows the projects as they are now: rows are refreshed, added or dropped as the
        /// criteria say.
        /// </summary>
        public void NotifyThatProjectWasUpdated(ProjectWrapper[] projects)
        {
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
            string[] texts = new string[columns.Length];
            for (int i = 0; i < columns.Length; i++)
                texts[i] = manager.GetColumnText(project, columns[i]);
            ListViewItem item = new ListViewItem(texts);
            bool isOverdue = !project.IsComplete && project.DueDate < DateTime.Now;
            bool isUpdated = manager.IsUpdated(project);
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
            customFieldNames = nameByFieldId;
            for (int i = 0; i < columns.Length; i++)
                listView.Columns[i].Text = GetColumnName(columns[i], customFieldNames);
        }

        public void SetColumns(ReportDefWrapper.Column[] shownColumns)
        {
            columns = shownColumns;
            listView.Items.Clear();
            listView.Columns.Clear();
            foreach (ReportDefWrapper.Column column in columns)
                listView.Columns.Add(GetColumnName(column, customFieldNames), 120);
            SortColumn = sortColumn;
        }

        public ReportDefWrapper.Column[] GetShownColumns()
        {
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
            return listView.Columns[shownIndex].Width;
        }

        /// <summary>
        /// Fills the list with the projects it lets in, as the server has them now.
        /// </summary>
        public static void FillProjectList(ManagerWrapper manager, ProjectList list)
        {
            Dictionary<string, DateTime> backupProjectTime;
            PopulateLists(manager, new ProjectList[] { list }, out backupProjectTime);
        }

        /// <summary>
        /// Fills several lists from one fetch of the projects; backupProjectTime gives each
        /// project's last change.
        /// </summary>
        public static void PopulateLists(ManagerWrapper manager, ProjectList[] lists, out Dictionary<string, DateTime> backupProjectTime)
        {
            backupProjectTime = new Dictionary<string, DateTime>();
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
            return column.ToString();
        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewSorter sorter = (ListViewSorter)listView.ListViewItemSorter;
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
