/*
 * Gathers a title, category and user group, then saves them with the caller's header, filter,
 * columns and widths as a report definition through the manager. Manager must be set first: its
 * setter fills the group list, and Save calls through it. A successful save closes the window with
 * OK and leaves the result in SavedDefinition, while a refused or failed save keeps the window
 * open.
 */
using System;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Reports
{
    /// <summary>
    /// Saves a report as a definition of one of the user's groups: title, category and header,
    /// with the report's filter, columns and widths.
    /// </summary>
    public class FilterPropertiesWindow : Form
    {
        private ManagerWrapper manager;
        private ReportDefWrapper savedDefinition = null;

        public FilterPropertiesWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            // Clears the list before refilling, so a second assignment does not duplicate groups;
            // the value must not be null, because GroupCount is read from it at once.
            set
            {
                manager = value;
                groupBox.Items.Clear();
                for (int i = 0; i < manager.GroupCount; i++)
                    groupBox.Items.Add(manager.GetGroupName(i));
            }
        }

        public Interface OwningInterface { get; set; }

        /// <summary>
        /// Selects among the names Manager listed, so assign Manager before this.
        /// </summary>
        public string UserGroup
        {
            get { return (string)groupBox.SelectedItem; }
            set { groupBox.SelectedItem = value; }
        }

        public string ReportTitle
        {
            // Read trimmed, so a title of only spaces counts as empty on Save.
            get { return titleBox.Text.Trim(); }
            set { titleBox.Text = value; }
        }

        public string Category
        {
            get { return categoryBox.Text.Trim(); }
            set { categoryBox.Text = value; }
        }

        public string ReportHeader { get; set; }

        /// <summary>
        /// The report's filter; the window does not keep or dispose it.
        /// </summary>
        public FilterCriteriaWrapper FilterCriteria { get; set; }

        public ReportDefWrapper.Column[] Columns { get; set; }

        public int[] ColumnWidths { get; set; }

        /// <summary>
        /// The definition saved on OK, which the caller owns.
        /// </summary>
        public ReportDefWrapper SavedDefinition
        {
            get { return savedDefinition; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A missing title or group keeps the window open with a prompt, and nothing is saved.
            if (ReportTitle.Length == 0 || UserGroup == null)
            {
                MessageBox.Show(this, "Please give the report a title and choose a group.", "Save Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                savedDefinition = manager.SaveReportDefinition(UserGroup, ReportTitle, Category, ReportHeader, FilterCriteria, Columns, ColumnWidths);
                // The Save button has no DialogResult of its own, so only this line closes the
                // window, and only after the save has returned.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is MCommunicationException)
            {
                // Only access and communication errors are caught; the window stays open for
                // another try and savedDefinition keeps its previous value, while other exceptions
                // leave this handler.
                MessageBox.Show(this, ex.Message, "Could not save the report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.titleBox = new System.Windows.Forms.TextBox();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.categoryBox = new System.Windows.Forms.TextBox();
            this.groupLabel = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(12, 15);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(70, 18);
            this.titleLabel.Text = "Title:";
            // 
            // titleBox
            // 
            this.titleBox.Location = new System.Drawing.Point(88, 12);
            this.titleBox.Name = "titleBox";
            this.titleBox.Size = new System.Drawing.Size(220, 20);
            this.titleBox.TabIndex = 0;
            // 
            // categoryLabel
            // 
            this.categoryLabel.Location = new System.Drawing.Point(12, 41);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new System.Drawing.Size(70, 18);
            this.categoryLabel.Text = "Category:";
            // 
            // categoryBox
            // 
            this.categoryBox.Location = new System.Drawing.Point(88, 38);
            this.categoryBox.Name = "categoryBox";
            this.categoryBox.Size = new System.Drawing.Size(220, 20);
            this.categoryBox.TabIndex = 1;
            // 
            // groupLabel
            // 
            this.groupLabel.Location = new System.Drawing.Point(12, 67);
            this.groupLabel.Name = "groupLabel";
            this.groupLabel.Size = new System.Drawing.Size(70, 18);
            this.groupLabel.Text = "Group:";
            // 
            // groupBox
            // 
            this.groupBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupBox.Location = new System.Drawing.Point(88, 64);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(220, 21);
            this.groupBox.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(152, 96);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "Save";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(233, 96);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // FilterPropertiesWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(320, 131);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.groupLabel);
            this.Controls.Add(this.categoryBox);
            this.Controls.Add(this.categoryLabel);
            this.Controls.Add(this.titleBox);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FilterPropertiesWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.TextBox titleBox;
        private System.Windows.Forms.Label categoryLabel;
        private System.Windows.Forms.TextBox categoryBox;
        private System.Windows.Forms.Label groupLabel;
        private System.Windows.Forms.ComboBox groupBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
