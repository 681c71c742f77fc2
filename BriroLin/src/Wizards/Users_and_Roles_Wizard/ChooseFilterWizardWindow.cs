/*
 * Lists every project the manager loads in a checklist and returns the IDs of the ticked ones.
 * Setting Manager fills ids, titles and the list's items together, so index i in each refers to
 * the same project. GetSelectedProjectIds maps checked indices back through ids, and the Tick
 * Title button sets ticks by matching text in titles. Manager must be set before the dialog is
 * shown, or the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Wizards.Users_and_Roles_Wizard
{
    /// <summary>
    /// Chooses the projects a wizard changes: ticked by hand, or all whose title contains a text.
    /// </summary>
    public class ChooseFilterWizardWindow : Form
    {
        private ManagerWrapper manager;
        /// <summary>
        /// Parallel to titles and projectsBox.Items by index.
        /// </summary>
        private List<string> ids = new List<string>();
        private List<string> titles = new List<string>();

        public ChooseFilterWizardWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                // All three lists are cleared together so they stay aligned when Manager is set
                // again.
                ids.Clear();
                titles.Clear();
                projectsBox.Items.Clear();
                foreach (ProjectWrapper project in manager.LoadProjects())
                {
                    ids.Add(project.ID);
                    titles.Add(project.Title);
                    // The list shows the full name, but the tick filter matches only the title.
                    projectsBox.Items.Add(manager.GetProjectFullName(project));
                    // Only the ID and title strings are kept, so each wrapper is disposed as soon
                    // as they are read.
                    project.Dispose();
                }
            }
        }

        public Interface OwningInterface { get; set; }

        public string[] GetSelectedProjectIds()
        {
            List<string> selected = new List<string>();
            foreach (int index in projectsBox.CheckedIndices)
                selected.Add(ids[index]);
            return selected.ToArray();
        }

        /// <summary>
        /// Ticks exactly the projects whose title contains the text, case aside.
        /// </summary>
        private void tickButton_Click(object sender, EventArgs e)
        {
            // Every item is set, so items that don't match lose their tick. An empty text matches
            // every title, since IndexOf of "" is 0. For example, "web" ticks "Website" and
            // unticks "Shop".
            for (int i = 0; i < titles.Count; i++)
                projectsBox.SetItemChecked(i, titles[i].IndexOf(titleBox.Text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.projectsBox = new System.Windows.Forms.CheckedListBox();
            this.titleBox = new System.Windows.Forms.TextBox();
            this.tickButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // projectsBox
            // 
            this.projectsBox.CheckOnClick = true;
            this.projectsBox.Location = new System.Drawing.Point(12, 12);
            this.projectsBox.Name = "projectsBox";
            this.projectsBox.Size = new System.Drawing.Size(260, 214);
            this.projectsBox.TabIndex = 0;
            // 
            // titleBox
            // 
            this.titleBox.Location = new System.Drawing.Point(12, 234);
            this.titleBox.Name = "titleBox";
            this.titleBox.Size = new System.Drawing.Size(179, 20);
            this.titleBox.TabIndex = 1;
            // 
            // tickButton
            // 
            this.tickButton.Location = new System.Drawing.Point(197, 232);
            this.tickButton.Name = "tickButton";
            this.tickButton.Size = new System.Drawing.Size(75, 23);
            this.tickButton.TabIndex = 2;
            this.tickButton.Text = "Tick Title";
            this.tickButton.Click += new System.EventHandler(this.tickButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(116, 266);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 266);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // ChooseFilterWizardWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 301);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.tickButton);
            this.Controls.Add(this.titleBox);
            this.Controls.Add(this.projectsBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ChooseFilterWizardWindow";
            this.Text = "- Choose Projects";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox projectsBox;
        private System.Windows.Forms.TextBox titleBox;
        private System.Windows.Forms.Button tickButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
