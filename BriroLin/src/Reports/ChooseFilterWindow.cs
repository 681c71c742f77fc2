/*
 * A tool window that turns a FilterCriteriaWrapper into control states and back again.
 * SetFilterCriteria fills the controls from criteria, and GetFilterCriteria builds a new object
 * from them. Both rely on fixed index layouts: fieldsBox holds 40 numbered custom fields followed
 * by seven named ones, and the comparison boxes follow the comparisons array. Setting Manager
 * fills projectTypes and projectTypeBox, which SetFilterCriteria needs to select a project type,
 * so Manager must be set first. Apply only raises FilterChanged, and Close shuts the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Reports
{
    /// <summary>
    /// Edits a report's filter: a text searched in the chosen fields, completion, turn-in, due
    /// and created dates, the project type, and whether all or any of the criteria must hold.
    /// Apply passes the filter on and leaves the window open.
    /// </summary>
    public class ChooseFilterWindow : Form
    {
        private ManagerWrapper manager;
        /// <summary>
        /// Each item is {definition name, group name}. The list runs parallel to the projectTypeBox
        /// items, shifted by one because item 0 there is "(any)".
        /// </summary>
        private List<string[]> projectTypes = new List<string[]>();
        /// <summary>
        /// The order matters: index 0 means no date criterion, 1 Equal, 2 LessThanOrEqual and 3
        /// GreaterThanOrEqual, as Comparison and ComparisonIndex map them.
        /// </summary>
        private static readonly string[] comparisons = { "(any)", "on", "on or before", "on or after" };

        public event EventHandler FilterChanged;

        public ChooseFilterWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            foreach (ComboBox box in new ComboBox[] { completeBox, turnedInBox })
            {
                // Index 0 leaves the criterion off, 1 means Yes and 2 means No.
                box.Items.AddRange(new object[] { "(any)", "Yes", "No" });
                box.SelectedIndex = 0;
            }
            foreach (ComboBox box in new ComboBox[] { dueComparisonBox, createdComparisonBox })
            {
                box.Items.AddRange(comparisons);
                box.SelectedIndex = 0;
            }
            // Indexes 0 to 39 are custom fields and 40 to 46 are the named fields, in the order
            // that GetFilterCriteria and SetFilterCriteria use. Index 40, Title, starts ticked.
            for (int i = 0; i < 40; i++)
                fieldsBox.Items.Add("Field #" + (i + 1));
            fieldsBox.Items.AddRange(new object[] { "Title", "Creator", "Users", "Description", "Notes", "Memo", "Top Notes" });
            fieldsBox.SetItemChecked(40, true);
        }

        public Interface OwningInterface { get; set; }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                // The list and the box are rebuilt together so their positions stay in step. Each
                // definition is disposed once its name has been copied.
                projectTypeBox.Items.Clear();
                projectTypeBox.Items.Add("(any)");
                projectTypes.Clear();
                for (int i = 0; i < manager.GroupCount; i++)
                {
                    foreach (ProjectDefinitionWrapper definition in manager.LoadProjectDefinitions(manager.GetGroupName(i)))
                    {
                        projectTypes.Add(new string[] { definition.Name, manager.GetGroupName(i) });
                        projectTypeBox.Items.Add(definition.Name + " (" + manager.GetGroupName(i) + ")");
                        definition.Dispose();
                    }
                }
                projectTypeBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Index 2 gives LessThanOrEqual, 3 gives GreaterThanOrEqual, and anything else gives
        /// Equal, including 0, where the date criterion is off.
        /// </summary>
        private static FilterCriteriaWrapper.ComparisonType Comparison(int index)
        {
            return index == 2 ? FilterCriteriaWrapper.ComparisonType.LessThanOrEqual : index == 3 ? FilterCriteriaWrapper.ComparisonType.GreaterThanOrEqual : FilterCriteriaWrapper.ComparisonType.Equal;
        }

        private static int ComparisonIndex(bool on, FilterCriteriaWrapper.ComparisonType comparison)
        {
            // A date criterion that is off maps to "(any)" whatever comparison it stores.
            if (!on)
                return 0;
            return comparison == FilterCriteriaWrapper.ComparisonType.LessThanOrEqual ? 2 : comparison == FilterCriteriaWrapper.ComparisonType.GreaterThanOrEqual ? 3 : 1;
        }

        /// <summary>
        /// Shows the criteria; the window keeps no reference to them.
        /// </summary>
        public void SetFilterCriteria(FilterCriteriaWrapper criteria)
        {
            searchTextBox.Text = criteria.SearchText;
            for (int i = 0; i < 40; i++)
                fieldsBox.SetItemChecked(i, i < criteria.FilterCustomFieldEntryCount && criteria.GetFilterCustomField(i));
            // Same order as the named items at indexes 40 to 46.
            bool[] fields = { criteria.FilterTitle, criteria.FilterCreator, criteria.FilterUser, criteria.FilterDescription, criteria.FilterNotes, criteria.FilterMemo, criteria.FilterTopNotes };
            for (int i = 0; i < fields.Length; i++)
                fieldsBox.SetItemChecked(40 + i, fields[i]);
            completeBox.SelectedIndex = criteria.FilterIsComplete ? (criteria.IsComplete ? 1 : 2) : 0;
            turnedInBox.SelectedIndex = criteria.FilterIsTurnedIn ? (criteria.IsTurnedIn ? 1 : 2) : 0;
            dueComparisonBox.SelectedIndex = ComparisonIndex(criteria.FilterDueDate, criteria.DueDateComparison);
            // With the criterion off, the picker keeps its current date.
            if (criteria.FilterDueDate)
                dueDatePicker.Value = criteria.DueDate;
            createdComparisonBox.SelectedIndex = ComparisonIndex(criteria.FilterCreatedDate, criteria.CreatedDateComparison);
            if (criteria.FilterCreatedDate)
                createdDatePicker.Value = criteria.CreatedDate;
            // FindIndex gives -1 when no type matches, so the + 1 selects "(any)". A match at
            // index 2 selects item 3.
            int type = projectTypes.FindIndex(t => t[0] == criteria.ProjectDefinitionName && t[1] == criteria.ProjectDefinitionGroup);
            projectTypeBox.SelectedIndex = type + 1;
            allOption.Checked = criteria.ResultsAnd;
            anyOption.Checked = !criteria.ResultsAnd;
        }

        /// <summary>
        /// New criteria from the window, which the caller owns.
        /// </summary>
        public FilterCriteriaWrapper GetFilterCriteria()
        {
            FilterCriteriaWrapper criteria = new FilterCriteriaWrapper();
            criteria.SearchText = searchTextBox.Text;
            for (int i = 0; i < 40; i++)
                criteria.SetFilterCustomField((uint)i, fieldsBox.GetItemChecked(i));
            criteria.FilterTitle = fieldsBox.GetItemChecked(40);
            criteria.FilterCreator = fieldsBox.GetItemChecked(41);
            criteria.FilterUser = fieldsBox.GetItemChecked(42);
            criteria.FilterDescription = fieldsBox.GetItemChecked(43);
            criteria.FilterNotes = fieldsBox.GetItemChecked(44);
            criteria.FilterMemo = fieldsBox.GetItemChecked(45);
            criteria.FilterTopNotes = fieldsBox.GetItemChecked(46);
            criteria.FilterIsComplete = completeBox.SelectedIndex != 0;
            // IsComplete is true only for Yes, and false for both No and "(any)".
            criteria.IsComplete = completeBox.SelectedIndex == 1;
            criteria.FilterIsTurnedIn = turnedInBox.SelectedIndex != 0;
            criteria.IsTurnedIn = turnedInBox.SelectedIndex == 1;
            criteria.FilterDueDate = dueComparisonBox.SelectedIndex != 0;
            criteria.DueDateComparison = Comparison(dueComparisonBox.SelectedIndex);
            // Dates are written even when their criterion is off, with the time of day dropped by
            // Date.
            criteria.DueDate = dueDatePicker.Value.Date;
            criteria.FilterCreatedDate = createdComparisonBox.SelectedIndex != 0;
            criteria.CreatedDateComparison = Comparison(createdComparisonBox.SelectedIndex);
            criteria.CreatedDate = createdDatePicker.Value.Date;
            // With "(any)" selected, the new criteria get no project definition name or group from
            // here. Item k maps to projectTypes[k - 1].
            if (projectTypeBox.SelectedIndex > 0)
            {
                criteria.ProjectDefinitionName = projectTypes[projectTypeBox.SelectedIndex - 1][0];
                criteria.ProjectDefinitionGroup = projectTypes[projectTypeBox.SelectedIndex - 1][1];
            }
            // The two radio buttons share a container, so a ticked anyOption shows up here as
            // ResultsAnd false.
            criteria.ResultsAnd = allOption.Checked;
            return criteria;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // The event carries no criteria; they are built only when GetFilterCriteria is called.
            if (FilterChanged != null)
                FilterChanged(this, EventArgs.Empty);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.searchLabel = new System.Windows.Forms.Label();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.fieldsLabel = new System.Windows.Forms.Label();
            this.fieldsBox = new System.Windows.Forms.CheckedListBox();
            this.completeLabel = new System.Windows.Forms.Label();
            this.completeBox = new System.Windows.Forms.ComboBox();
            this.turnedInLabel = new System.Windows.Forms.Label();
            this.turnedInBox = new System.Windows.Forms.ComboBox();
            this.dueLabel = new System.Windows.Forms.Label();
            this.dueComparisonBox = new System.Windows.Forms.ComboBox();
            this.dueDatePicker = new System.Windows.Forms.DateTimePicker();
            this.createdLabel = new System.Windows.Forms.Label();
            this.createdComparisonBox = new System.Windows.Forms.ComboBox();
            this.createdDatePicker = new System.Windows.Forms.DateTimePicker();
            this.projectTypeLabel = new System.Windows.Forms.Label();
            this.projectTypeBox = new System.Windows.Forms.ComboBox();
            this.allOption = new System.Windows.Forms.RadioButton();
            this.anyOption = new System.Windows.Forms.RadioButton();
            this.applyButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // searchLabel
            // 
            this.searchLabel.Location = new System.Drawing.Point(12, 15);
            this.searchLabel.Name = "searchLabel";
            this.searchLabel.Size = new System.Drawing.Size(90, 18);
            this.searchLabel.Text = "Contains text:";
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(108, 12);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(260, 20);
            this.searchTextBox.TabIndex = 0;
            // 
            // fieldsLabel
            // 
            this.fieldsLabel.Location = new System.Drawing.Point(12, 40);
            this.fieldsLabel.Name = "fieldsLabel";
            this.fieldsLabel.Size = new System.Drawing.Size(90, 18);
            this.fieldsLabel.Text = "In the fields:";
            // 
            // fieldsBox
            // 
            this.fieldsBox.CheckOnClick = true;
            this.fieldsBox.Location = new System.Drawing.Point(108, 40);
            this.fieldsBox.Name = "fieldsBox";
            this.fieldsBox.Size = new System.Drawing.Size(260, 109);
            this.fieldsBox.TabIndex = 1;
            // 
            // completeLabel
            // 
            this.completeLabel.Location = new System.Drawing.Point(12, 161);
            this.completeLabel.Name = "completeLabel";
            this.completeLabel.Size = new System.Drawing.Size(90, 18);
            this.completeLabel.Text = "Complete:";
            // 
            // completeBox
            // 
            this.completeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.completeBox.Location = new System.Drawing.Point(108, 158);
            this.completeBox.Name = "completeBox";
            this.completeBox.Size = new System.Drawing.Size(100, 21);
            this.completeBox.TabIndex = 2;
            // 
            // turnedInLabel
            // 
            this.turnedInLabel.Location = new System.Drawing.Point(12, 188);
            this.turnedInLabel.Name = "turnedInLabel";
            this.turnedInLabel.Size = new System.Drawing.Size(90, 18);
            this.turnedInLabel.Text = "Turned in:";
            // 
            // turnedInBox
            // 
            this.turnedInBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.turnedInBox.Location = new System.Drawing.Point(108, 185);
            this.turnedInBox.Name = "turnedInBox";
            this.turnedInBox.Size = new System.Drawing.Size(100, 21);
            this.turnedInBox.TabIndex = 3;
            // 
            // dueLabel
            // 
            this.dueLabel.Location = new System.Drawing.Point(12, 215);
            this.dueLabel.Name = "dueLabel";
            this.dueLabel.Size = new System.Drawing.Size(90, 18);
            this.dueLabel.Text = "Due:";
            // 
            // dueComparisonBox
            // 
            this.dueComparisonBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dueComparisonBox.Location = new System.Drawing.Point(108, 212);
            this.dueComparisonBox.Name = "dueComparisonBox";
            this.dueComparisonBox.Size = new System.Drawing.Size(100, 21);
            this.dueComparisonBox.TabIndex = 4;
            // 
            // dueDatePicker
            // 
            this.dueDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dueDatePicker.Location = new System.Drawing.Point(214, 212);
            this.dueDatePicker.Name = "dueDatePicker";
            this.dueDatePicker.Size = new System.Drawing.Size(154, 20);
            this.dueDatePicker.TabIndex = 5;
            // 
            // createdLabel
            // 
            this.createdLabel.Location = new System.Drawing.Point(12, 242);
            this.createdLabel.Name = "createdLabel";
            this.createdLabel.Size = new System.Drawing.Size(90, 18);
            this.createdLabel.Text = "Created:";
            // 
            // createdComparisonBox
            // 
            this.createdComparisonBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.createdComparisonBox.Location = new System.Drawing.Point(108, 239);
            this.createdComparisonBox.Name = "createdComparisonBox";
            this.createdComparisonBox.Size = new System.Drawing.Size(100, 21);
            this.createdComparisonBox.TabIndex = 6;
            // 
            // createdDatePicker
            // 
            this.createdDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.createdDatePicker.Location = new System.Drawing.Point(214, 239);
            this.createdDatePicker.Name = "createdDatePicker";
            this.createdDatePicker.Size = new System.Drawing.Size(154, 20);
            this.createdDatePicker.TabIndex = 7;
            // 
            // projectTypeLabel
            // 
            this.projectTypeLabel.Location = new System.Drawing.Point(12, 269);
            this.projectTypeLabel.Name = "projectTypeLabel";
            this.projectTypeLabel.Size = new System.Drawing.Size(90, 18);
            this.projectTypeLabel.Text = "Project type:";
            // 
            // projectTypeBox
            // 
            this.projectTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.projectTypeBox.Location = new System.Drawing.Point(108, 266);
            this.projectTypeBox.Name = "projectTypeBox";
            this.projectTypeBox.Size = new System.Drawing.Size(260, 21);
            this.projectTypeBox.TabIndex = 8;
            // 
            // allOption
            // 
            this.allOption.AutoSize = true;
            this.allOption.Checked = true;
            this.allOption.Location = new System.Drawing.Point(15, 297);
            this.allOption.Name = "allOption";
            this.allOption.TabIndex = 9;
            this.allOption.TabStop = true;
            this.allOption.Text = "All criteria must hold";
            // 
            // anyOption
            // 
            this.anyOption.AutoSize = true;
            this.anyOption.Location = new System.Drawing.Point(200, 297);
            this.anyOption.Name = "anyOption";
            this.anyOption.TabIndex = 10;
            this.anyOption.Text = "Any criterion will do";
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(212, 326);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 11;
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(293, 326);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 12;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // ChooseFilterWindow
            // 
            this.AcceptButton = this.applyButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 361);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.anyOption);
            this.Controls.Add(this.allOption);
            this.Controls.Add(this.projectTypeBox);
            this.Controls.Add(this.projectTypeLabel);
            this.Controls.Add(this.createdDatePicker);
            this.Controls.Add(this.createdComparisonBox);
            this.Controls.Add(this.createdLabel);
            this.Controls.Add(this.dueDatePicker);
            this.Controls.Add(this.dueComparisonBox);
            this.Controls.Add(this.dueLabel);
            this.Controls.Add(this.turnedInBox);
            this.Controls.Add(this.turnedInLabel);
            this.Controls.Add(this.completeBox);
            this.Controls.Add(this.completeLabel);
            this.Controls.Add(this.fieldsBox);
            this.Controls.Add(this.fieldsLabel);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.searchLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChooseFilterWindow";
            this.Text = "Filter";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label searchLabel;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Label fieldsLabel;
        private System.Windows.Forms.CheckedListBox fieldsBox;
        private System.Windows.Forms.Label completeLabel;
        private System.Windows.Forms.ComboBox completeBox;
        private System.Windows.Forms.Label turnedInLabel;
        private System.Windows.Forms.ComboBox turnedInBox;
        private System.Windows.Forms.Label dueLabel;
        private System.Windows.Forms.ComboBox dueComparisonBox;
        private System.Windows.Forms.DateTimePicker dueDatePicker;
        private System.Windows.Forms.Label createdLabel;
        private System.Windows.Forms.ComboBox createdComparisonBox;
        private System.Windows.Forms.DateTimePicker createdDatePicker;
        private System.Windows.Forms.Label projectTypeLabel;
        private System.Windows.Forms.ComboBox projectTypeBox;
        private System.Windows.Forms.RadioButton allOption;
        private System.Windows.Forms.RadioButton anyOption;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button closeButton;
    }
}
