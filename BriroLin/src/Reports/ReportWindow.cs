/*
 * Window that shows a filtered ProjectList, driven either by a saved report definition or by an ad
 * hoc filter. Assigning ReportDefinition loads the header, a copy of the filter, the custom field
 * names, the columns, the widths and the title; null gives a default column set instead. Outside
 * code pushes project changes in through HandleProject and NotifyThatProjectWasUpdated, and each
 * of these, the filter changes and a one-minute timer rewrite the total and overdue counts. The
 * filter window is modeless and only one exists at a time: its FilterChanged event replaces the
 * list's criteria and reruns UpdateReport. Print, export and save use the definition's title, or
 * "Project List" when there is none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Reports
{
    public class ReportWindow : Form
    {
        /// <summary>
        /// The manager is stored only on the project list; this property reads and writes it there.
        /// </summary>
        public ManagerWrapper Manager
        {
            get
            {
                return projectList.Manager;
            }
            set
            {
                projectList.Manager = value;
            }
        }
        private Interface owningInterface;
        public Interface OwningInterface
        {
            get
            {
                return owningInterface;
            }
            set
            {
                owningInterface = value;
                // The list needs the interface as well, so the setter passes it on.
                projectList.OwningInterface = value;
            }
        }
        public ProjectList ProjectList
        {
            get
            {
                return projectList;
            }
        }
        private ReportDefWrapper reportDefinition;
        internal ReportDefWrapper ReportDefinition
        {
            get
            {
                return reportDefinition;
            }
            set
            {
                reportDefinition = value;
                if (reportDefinition != null)
                {
                    headerBox.Text = reportDefinition.ReportHeader;
                    // A copy is taken so that later filter edits in this window do not change the
                    // saved definition's own criteria.
                    projectList.FilterCriteria = reportDefinition.GetFilterCriteriaCopy();
                    // When the definition names no project definition, the custom field names
                    // already set on the list are left in place.
                    if (projectList.FilterCriteria.ProjectDefinitionName != null)
                    {
                        using (ProjectDefinitionWrapper pdef = Util.GetProjectDefinition(Manager, projectList.FilterCriteria.ProjectDefinitionName, projectList.FilterCriteria.ProjectDefinitionGroup))
                        {
                            if (pdef != null)
                            {
                                int highestFieldNumber = pdef.GetHighestUsedFieldNumber();
                                // Names are indexed by field ID rather than by position. For
                                // example, fields with IDs 1 and 4 give a highest number of 4 and
                                // an array of length 5, and slots 0, 2 and 3 stay null.
                                string[] nameByID = new string[highestFieldNumber + 1];
                                for (int i = 0; i < pdef.CustomFieldCount; i++)
                                {

                                    string name = null;
                                    CustomFieldWrapper.FieldType type = default(CustomFieldWrapper.FieldType);
                                    string[] extraData = null;
                                    int left = 0;
                                    int top = 0;
                                    int id = 0;
                                    pdef.GetCustomField(i, ref name, ref type, ref extraData, ref left, ref top, ref id);
                                    nameByID[id] = name;
                                }
                                projectList.SetCustomFieldNames(nameByID);
                            }
                            else
                            {
                                projectList.SetCustomFieldNames(null);
                            }
                        }
                    }
                    projectList.SetColumns(reportDefinition.GetSelectedColumns());
                    // Widths are applied by index after SetColumns, so width i goes to the i-th
                    // column just set.
                    for (int i=0; i<reportDefinition.GetColumnWidths().Length; i++)
                    {
                        projectList.SetColumnWidth(i, reportDefinition.GetColumnWidths()[i]);
                    }
                    Text = "BriroLin Report - " + reportDefinition.Title;
                }
                else
                {
                    // With no definition, this fixed default column set is shown and there are no
                    // custom field names.
                    projectList.SetColumns(new ReportDefWrapper.Column[] { ReportDefWrapper.Column.UserGroup, ReportDefWrapper.Column.Name, ReportDefWrapper.Column.CreatedTime, ReportDefWrapper.Column.DueTime, ReportDefWrapper.Column.AssigneesList, ReportDefWrapper.Column.NeedAcknowledgeList, ReportDefWrapper.Column.Memo});
                    projectList.SetCustomFieldNames(null);
                    Text = "BriroLin Filtered Projects";
                }
            }
        }

        public void BeginUpdate()
        {
            projectList.BeginUpdate();
        }
        public void EndUpdate()
        {
            projectList.EndUpdate();
        }

        /// <summary>
        /// A project not yet displayed is added only if it matches the filter; one already
        /// displayed is passed on as an update instead.
        /// </summary>
        internal void HandleProject(ProjectWrapper project)
        {
            if (!projectList.IdIsDisplayed(project.ID))
            {
                projectList.AddIfMatchesCriteria(project);
            }
            else
            {
                projectList.NotifyThatProjectWasUpdated(new ProjectWrapper[] { project });
            }
            UpdateTotalProjectsInSelectedList();
        }

        private void projectList_ProjectOpenRequested(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // A null SelectedProjectID means nothing is selected, so the request is ignored.
                if (projectList.SelectedProjectID != null)
                {
                    ProjectWrapper project = null;
                    project = projectList.Manager.GetProjectByID( projectList.SelectedProjectID );
                    if ( project == null ) 
                    {
                        System.Windows.Forms.MessageBox.Show("This project could not be opened.  The file may be in use, inaccessible, or corrupted.", "Could not open project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The early return still runs the finally block, so the wait cursor is
                        // cleared.
                        return;
                    }
                    // The list's ShowUpdatedColor setting is passed on to the opened project
                    // window.
                    owningInterface.OpenViewProjectWindow(project, projectList.ShowUpdatedColor);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        public ReportWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            // The list starts with IncludeAll, which applies until a definition or filter supplies
            // other criteria.
            projectList.IncludeIf = ReportDefWrapper.InclusionCriterion.IncludeAll;
            projectList.ProjectOpenRequested += new EventHandler(projectList_ProjectOpenRequested);
            overdueCountUpdateTimer.Tick += new EventHandler(overdueCountUpdateTimer_Tick);
            // The counts are also refreshed on this timer, so the label changes even when no
            // project event arrives.
            overdueCountUpdateTimer.Interval = 60000; //every minute
            overdueCountUpdateTimer.Start();
        }

        internal void NotifyThatProjectWasUpdated(ProjectWrapper[] project)
        {
            projectList.NotifyThatProjectWasUpdated(project);
            UpdateTotalProjectsInSelectedList();
        }

        private Timer overdueCountUpdateTimer = new Timer();
        private void overdueCountUpdateTimer_Tick(object sender, EventArgs e)
        {
            UpdateTotalProjectsInSelectedList();
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            // Setting AllowIncludeReimportData lets the export window offer the reimport option,
            // and the user's choice is passed to ExportToExcel.
            using (ExportToExcelWindow window = new ExportToExcelWindow())
            {
                window.AllowIncludeReimportData = true;
                if (window.ShowDialog() == DialogResult.OK)
                {
                    //export the window
                    string reportTitle = "Project List";
                    if (reportDefinition != null)
                    {
                        reportTitle = reportDefinition.Title;
                    }
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        projectList.ExportToExcel(window.UseExistingFile, window.ExcelSheetName, window.AddWorksheet, window.ExcelFileName,
                          reportTitle, headerBox.Text, window.IncludeReimportData);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            string reportTitle = "Project List";
            if (reportDefinition != null)
            {
                reportTitle = reportDefinition.Title;
            }
            projectList.Print(reportTitle, headerBox.Text);
        }

        /// <summary>
        /// Only one filter window exists at a time; calling this again just brings the existing one
        /// forward.
        /// </summary>
        internal void ShowChooseFilterWindow()
        {
            if (chooseFilterWindow == null)
            {
                chooseFilterWindow = new ChooseFilterWindow();
                chooseFilterWindow.OwningInterface = OwningInterface;
                chooseFilterWindow.Manager = Manager;
                chooseFilterWindow.StartPosition = FormStartPosition.Manual;
                // The window is placed so its right edge is 150 px past this window's right edge
                // and its top is 20 px lower; e.g. Right=900 and Width=400 give x=650.
                chooseFilterWindow.Location = new Point((this.Right - chooseFilterWindow.Width) + 150, this.Top + 20);
                if (projectList.FilterCriteria != null)
                {
                    chooseFilterWindow.SetFilterCriteria(projectList.FilterCriteria);
                }
                // This window stays disabled until the filter window's Shown event fires, which
                // blocks input here while the new window opens.
                Enabled = false; //disable this window while that window is open
                chooseFilterWindow.Shown += new EventHandler(chooseFilterWindow_Shown);
                chooseFilterWindow.Show();
                chooseFilterWindow.FormClosed += new FormClosedEventHandler(chooseFilterWindow_FormClosed);
                chooseFilterWindow.FilterChanged += new EventHandler(chooseFilterWindow_FilterChanged);
            }
            chooseFilterWindow.Activate();
        }

        private void chooseFilterButton_Click(object sender, EventArgs e)
        {
            ShowChooseFilterWindow();
        }

        private ChooseFilterWindow chooseFilterWindow;

        /// <summary>
        /// The timer is created outside the designer container, so it is disposed here along with
        /// closing the filter window.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (chooseFilterWindow != null)
            {
                chooseFilterWindow.Close();
            }
            overdueCountUpdateTimer.Dispose();
            base.OnClosed(e);
        }

        /// <summary>
        /// The handler unhooks itself so it runs only once per filter window, then re-enables this
        /// window.
        /// </summary>
        void chooseFilterWindow_Shown(object sender, EventArgs e)
        {
            chooseFilterWindow.Activate();
            chooseFilterWindow.Shown -= new EventHandler(chooseFilterWindow_Shown);
            Enabled = true;
        }

        void chooseFilterWindow_FilterChanged(object sender, EventArgs e)
        {
            if (projectList.FilterCriteria != null)
            {
                FilterCriteriaWrapper existing = projectList.FilterCriteria;
                // The list's reference is cleared before the old criteria are disposed, so the
                // list never holds a disposed object.
                projectList.FilterCriteria = null; //ensure there are no dangling references
                existing.Dispose();
            }
            projectList.FilterCriteria = chooseFilterWindow.GetFilterCriteria();
            UpdateReport();
            BringToFront();
        }

        /// <summary>
        /// Expects the filter window to be open and FilterCriteria to be set, since it reads both
        /// without null checks. It reloads the custom field names the same way the ReportDefinition
        /// setter does, then refills the list from the manager and recounts.
        /// </summary>
        public void UpdateReport()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                chooseFilterWindow.Cursor = Cursors.WaitCursor;
                if (projectList.FilterCriteria.ProjectDefinitionName != null)
                {
                    using (ProjectDefinitionWrapper pdef = Util.GetProjectDefinition(Manager, projectList.FilterCriteria.ProjectDefinitionName, projectList.FilterCriteria.ProjectDefinitionGroup))
                    {
                        if (pdef != null)
                        {
                            int highestFieldNumber = pdef.GetHighestUsedFieldNumber();
                            string[] nameByID = new string[highestFieldNumber + 1];
                            for (int i = 0; i < pdef.CustomFieldCount; i++)
                            {

                                string name = null;
                                CustomFieldWrapper.FieldType type = default(CustomFieldWrapper.FieldType);
                                string[] extraData = null;
                                int left = 0;
                                int top = 0;
                                int id = 0;
                                pdef.GetCustomField(i, ref name, ref type, ref extraData, ref left, ref top, ref id);
                                nameByID[id] = name;
                            }
                            projectList.SetCustomFieldNames(nameByID);
                        }
                        else
                        {
                            projectList.SetCustomFieldNames(null);
                        }
                    }
                }
                else
                {
                    projectList.SetCustomFieldNames(null);
                }
                ProjectList.FillProjectList(Manager, projectList);
                UpdateTotalProjectsInSelectedList();
            }
            finally
            {
                chooseFilterWindow.Cursor = Cursors.Default;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clearing the field lets the next ShowChooseFilterWindow build a fresh window. Removing a
        /// newly built delegate works because delegates with the same target and method compare
        /// equal.
        /// </summary>
        void chooseFilterWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            chooseFilterWindow.FormClosed -= new FormClosedEventHandler(chooseFilterWindow_FormClosed);
            chooseFilterWindow.FilterChanged -= new EventHandler(chooseFilterWindow_FilterChanged);
            chooseFilterWindow = null;
        }

        private void chooseColumnsButton_Click(object sender, EventArgs e)
        {
            using (ChooseColumnsWindow window = new ChooseColumnsWindow())
            {
                ProjectList pl = projectList;
                window.SetSelectedColumns(pl.GetShownColumns());
                // Custom field names are offered only when the filter names a project definition.
                // When that definition is found, the names go to both the column chooser and the
                // list; when it is not, only the chooser is cleared.
                if (pl.FilterCriteria != null && pl.FilterCriteria.ProjectDefinitionName != null)
                {
                    using (ProjectDefinitionWrapper pdef = Util.GetProjectDefinition(Manager, pl.FilterCriteria.ProjectDefinitionName, pl.FilterCriteria.ProjectDefinitionGroup))
                    {
                        if (pdef != null)
                        {
                            int highestFieldNumber = pdef.GetHighestUsedFieldNumber();
                            string[] nameByID = new string[highestFieldNumber + 1];
                            for (int i = 0; i < pdef.CustomFieldCount; i++)
                            {

                                string name = null;
                                CustomFieldWrapper.FieldType type = default(CustomFieldWrapper.FieldType);
                                string[] extraData = null;
                                int left = 0;
                                int top = 0;
                                int id = 0;
                                pdef.GetCustomField(i, ref name, ref type, ref extraData, ref left, ref top, ref id);
                                nameByID[id] = name;
                            }
                            window.SetCustomFieldNames(nameByID);
                            pl.SetCustomFieldNames(nameByID);
                        }
                        else
                        {
                            window.SetCustomFieldNames(null);
                        }
                    }
                }
                if (window.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        pl.SetColumns(window.GetSelectedColumns());
                        Dictionary<string, DateTime> backupProjectTime;
                        // After the columns change, the list is repopulated so every row fills the
                        // new columns.
                        ProjectList.PopulateLists(Manager, new ProjectList[] { pl }, out backupProjectTime);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        private void saveReportButton_Click(object sender, EventArgs e)
        {
            using (FilterPropertiesWindow propWindow = new FilterPropertiesWindow())
            {
                propWindow.Manager = Manager;
                propWindow.OwningInterface = owningInterface;
                // An existing definition supplies its group, title and category; otherwise the
                // manager's primary group is proposed.
                if (reportDefinition != null)
                {
                    propWindow.UserGroup = reportDefinition.UserGroup;
                    propWindow.ReportTitle = reportDefinition.Title;
                    propWindow.Category = reportDefinition.ReportCategory;
                }
                else
                {
                    propWindow.UserGroup = Manager.PrimaryGroup;
                }
                propWindow.ReportHeader = headerBox.Text;
                propWindow.FilterCriteria = projectList.FilterCriteria;
                propWindow.Columns = projectList.GetShownColumns();
                // One width is collected for each shown column, in display order, to match
                // Columns.
                int[] widths = new int[projectList.GetShownColumns().Length];
                for (int i=0; i<widths.Length; i++)
                {
                    widths[i] = projectList.GetColumnWidth(i);
                }
                propWindow.ColumnWidths = widths;
                if (propWindow.ShowDialog() == DialogResult.OK)
                {
                    // Assigning through the property runs its setter, which reloads this window
                    // from the saved definition.
                    ReportDefinition = propWindow.SavedDefinition;
                }
            }
        }

        private void UpdateTotalProjectsInSelectedList()
        {
            // The label text is built inside a delegate so that it can run on the UI thread when
            // this is called from another thread.
            MethodInvoker method = delegate {
                int totalShown = projectList.DisplayedItemCount;
                int totalPast = projectList.OverdueDisplayedItemCount;
                int percent;

                // When nothing is shown the percent is set to 0, which avoids dividing by zero.
                if (totalShown == 0) { percent = 0; }
                else { percent = (int)(((float)totalPast / (float)totalShown) * 100F); }

                totalProjectsLabel.Text = "Total projects shown: " + totalShown + "; Overdue: " + totalPast + " (" + percent + "%)";
            };
            if (InvokeRequired)
            {
                Invoke(method);
            }
            else
            {
                method();
            }
            
        }

        #region Visual Studio Designer Generated Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ProjectList projectList;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button chooseFilterButton;
        private System.Windows.Forms.Button chooseColumnsButton;
        private System.Windows.Forms.Button saveReportButton;
        private System.Windows.Forms.TextBox headerBox;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.Label totalProjectsLabel;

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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportWindow));
            this.printButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.chooseFilterButton = new System.Windows.Forms.Button();
            this.chooseColumnsButton = new System.Windows.Forms.Button();
            this.projectList = new BriroLin.ProjectList();
            this.saveReportButton = new System.Windows.Forms.Button();
            this.headerBox = new System.Windows.Forms.TextBox();
            this.headerLabel = new System.Windows.Forms.Label();
            this.totalProjectsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(407, 12);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(75, 23);
            this.printButton.TabIndex = 20;
            this.printButton.Text = "Print";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.Location = new System.Drawing.Point(488, 12);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(91, 23);
            this.exportButton.TabIndex = 21;
            this.exportButton.Text = "Export to Excel";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // chooseFilterButton
            // 
            this.chooseFilterButton.Location = new System.Drawing.Point(12, 12);
            this.chooseFilterButton.Name = "chooseFilterButton";
            this.chooseFilterButton.Size = new System.Drawing.Size(104, 23);
            this.chooseFilterButton.TabIndex = 0;
            this.chooseFilterButton.Text = "Choose Filter...";
            this.chooseFilterButton.UseVisualStyleBackColor = true;
            this.chooseFilterButton.Click += new System.EventHandler(this.chooseFilterButton_Click);
            // 
            // chooseColumnsButton
            // 
            this.chooseColumnsButton.Location = new System.Drawing.Point(122, 12);
            this.chooseColumnsButton.Name = "chooseColumnsButton";
            this.chooseColumnsButton.Size = new System.Drawing.Size(113, 23);
            this.chooseColumnsButton.TabIndex = 1;
            this.chooseColumnsButton.Text = "Choose Columns...";
            this.chooseColumnsButton.UseVisualStyleBackColor = true;
            this.chooseColumnsButton.Click += new System.EventHandler(this.chooseColumnsButton_Click);
            // 
            // projectList
            // 
            this.projectList.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.projectList.ListColor = System.Drawing.Color.White;
            this.projectList.Location = new System.Drawing.Point(12, 67);
            this.projectList.Manager = null;
            this.projectList.MultiSelect = false;
            this.projectList.Name = "projectList";
            this.projectList.ShowOverdueColor = true;
            this.projectList.ShowUpdatedColor = true;
            this.projectList.Size = new System.Drawing.Size(693, 455);
            this.projectList.SortColumn = MiddleManagerWrapper.ReportDefWrapper.Column.UserGroup;
            this.projectList.TabIndex = 1000;
            // 
            // saveReportButton
            // 
            this.saveReportButton.Location = new System.Drawing.Point(241, 12);
            this.saveReportButton.Name = "saveReportButton";
            this.saveReportButton.Size = new System.Drawing.Size(91, 23);
            this.saveReportButton.TabIndex = 2;
            this.saveReportButton.Text = "Save Report...";
            this.saveReportButton.UseVisualStyleBackColor = true;
            this.saveReportButton.Click += new System.EventHandler(this.saveReportButton_Click);
            // 
            // headerBox
            // 
            this.headerBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerBox.Location = new System.Drawing.Point(63, 41);
            this.headerBox.Name = "headerBox";
            this.headerBox.Size = new System.Drawing.Size(642, 20);
            this.headerBox.TabIndex = 1001;
            // 
            // headerLabel
            // 
            this.headerLabel.AutoSize = true;
            this.headerLabel.Location = new System.Drawing.Point(12, 44);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(45, 13);
            this.headerLabel.TabIndex = 1002;
            this.headerLabel.Text = "Header:";
            // 
            // totalProjectsLabel
            // 
            this.totalProjectsLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.totalProjectsLabel.AutoSize = true;
            this.totalProjectsLabel.Location = new System.Drawing.Point(471, 525);
            this.totalProjectsLabel.Name = "totalProjectsLabel";
            this.totalProjectsLabel.Size = new System.Drawing.Size(205, 13);
            this.totalProjectsLabel.TabIndex = 1003;
            this.totalProjectsLabel.Text = "Total projects shown: 0; Overdue: 0 (0%); ";
            this.totalProjectsLabel.UseMnemonic = false;
            // 
            // ReportWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 547);
            this.Controls.Add(this.totalProjectsLabel);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.headerBox);
            this.Controls.Add(this.saveReportButton);
            this.Controls.Add(this.chooseColumnsButton);
            this.Controls.Add(this.chooseFilterButton);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.projectList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportWindow";
            this.Text = "BriroLin Report - ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
