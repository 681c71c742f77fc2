/*
 * A dialog whose list starts with an entry for no users, followed by one entry for each project
 * the manager loads. The ids list holds null for the first entry and each project's ID for the
 * rest, at the same indices as the items. After a pick, RolesByUser loads the chosen project again
 * by ID and copies its assignees and their roles into a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Controls.Users_and_Roles
{
    /// <summary>
    /// Where the roles to set start from: no users, or the users and roles of one project.
    /// </summary>
    public class NewRoleSourceWindow : Form
    {
        private ManagerWrapper manager;
        private List<string> ids = new List<string>();

        public NewRoleSourceWindow()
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
                ids.Clear();
                sourceBox.Items.Clear();
                // Null at index 0 stands for the no-users entry, which RolesByUser turns into an
                // empty dictionary.
                ids.Add(null);
                sourceBox.Items.Add("Start with no users");
                foreach (ProjectWrapper project in manager.LoadProjects())
                {
                    ids.Add(project.ID);
                    sourceBox.Items.Add("The users and roles of " + manager.GetProjectFullName(project));
                    // Each loaded project is disposed once its ID and name are read, so
                    // RolesByUser has to load it again by ID.
                    project.Dispose();
                }
                // The first entry starts selected, so the default result is an empty dictionary.
                sourceBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// New roles by user that the caller owns.
        /// </summary>
        public Dictionary<string, UserRoleWrapper> RolesByUser
        {
            get
            {
                Dictionary<string, UserRoleWrapper> roles = new Dictionary<string, UserRoleWrapper>();
                string id = sourceBox.SelectedIndex < 0 ? null : ids[sourceBox.SelectedIndex];
                // With no selection or the first entry, project is null; the using statement
                // accepts null, and the loop test stops at once, leaving the dictionary empty.
                using (ProjectWrapper project = id == null ? null : manager.GetProjectByID(id))
                {
                    for (int i = 0; project != null && i < project.AssigneeCount; i++)
                        roles.Add(project.GetAssignee(i), project.GetAssigneeRoleCopy(i));
                }
                return roles;
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.sourceBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // sourceBox
            // 
            this.sourceBox.Location = new System.Drawing.Point(12, 12);
            this.sourceBox.Name = "sourceBox";
            this.sourceBox.Size = new System.Drawing.Size(260, 214);
            this.sourceBox.TabIndex = 0;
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
            // NewRoleSourceWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 301);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.sourceBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewRoleSourceWindow";
            this.Text = "Start From";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox sourceBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
