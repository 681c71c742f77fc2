/*
 * Lists what a wizard did to each project in a two-column view and opens a project when its row is
 * double-clicked. SetResults fills the rows and stores each project's id in the row's Tag. The
 * double-click handler fetches the project by that id through Manager and hands it to
 * OwningInterface.
 */
using System;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Wizards
{
    /// <summary>
    /// What a wizard did to each project; double-click opens one.
    /// </summary>
    public class WizardResultsWindow : Form
    {
        public WizardResultsWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        public Interface OwningInterface { get; set; }

        public ManagerWrapper Manager { get; set; }

        /// <summary>
        /// One row a project name; projectIds may hold more entries than the names.
        /// </summary>
        public void SetResults(string[] projectIds, string[] projectNames, string[] results)
        {
            resultsList.Items.Clear();
            // The loop runs by the names' count, so results needs at least as many entries; any
            // extra ids are ignored.
            for (int i = 0; i < projectNames.Length; i++)
            {
                ListViewItem item = new ListViewItem(new string[] { projectNames[i], results[i] });
                item.Tag = projectIds[i];
                resultsList.Items.Add(item);
            }
        }

        private void resultsList_DoubleClick(object sender, EventArgs e)
        {
            if (resultsList.SelectedItems.Count == 0 || OwningInterface == null)
                return;
            // GetProjectByID gives null when the server can't supply the project, and then nothing
            // opens.
            ProjectWrapper project = Manager.GetProjectByID((string)resultsList.SelectedItems[0].Tag);
            if (project != null)
                OwningInterface.OpenViewProjectWindow(project, true);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.resultsList = new System.Windows.Forms.ListView();
            this.projectColumn = new System.Windows.Forms.ColumnHeader();
            this.resultColumn = new System.Windows.Forms.ColumnHeader();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // resultsList
            // 
            this.resultsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.projectColumn,
            this.resultColumn});
            this.resultsList.FullRowSelect = true;
            this.resultsList.Location = new System.Drawing.Point(12, 12);
            this.resultsList.Name = "resultsList";
            this.resultsList.Size = new System.Drawing.Size(560, 300);
            this.resultsList.TabIndex = 0;
            this.resultsList.View = System.Windows.Forms.View.Details;
            this.resultsList.DoubleClick += new System.EventHandler(this.resultsList_DoubleClick);
            // 
            // projectColumn
            // 
            this.projectColumn.Text = "Project";
            this.projectColumn.Width = 200;
            // 
            // resultColumn
            // 
            this.resultColumn.Text = "Result";
            this.resultColumn.Width = 340;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(497, 320);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "Close";
            // 
            // WizardResultsWindow
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(584, 355);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.resultsList);
            this.Name = "WizardResultsWindow";
            this.Text = "Results";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView resultsList;
        private System.Windows.Forms.ColumnHeader projectColumn;
        private System.Windows.Forms.ColumnHeader resultColumn;
        private System.Windows.Forms.Button closeButton;
    }
}
