/*
 * A dialog with two radio buttons that ask what happens to users who were not chosen: leave their
 * roles, or take the second option.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Controls.Users_and_Roles
{
    /// <summary>
    /// What setting roles does to the users who were not chosen: nothing, or give them an empty
    /// role, which takes them off the projects.
    /// </summary>
    public class UnspecifiedUserRoleOptionsWindow : Form
    {
        public UnspecifiedUserRoleOptionsWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        /// <summary>
        /// This is true only when the second option is checked; the first starts checked, so the
        /// default is false.
        /// </summary>
        public bool RemoveUnspecifiedUsers
        {
            get { return removeOption.Checked; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.leaveOption = new System.Windows.Forms.RadioButton();
            this.removeOption = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // leaveOption
            // 
            this.leaveOption.AutoSize = true;
            this.leaveOption.Checked = true;
            this.leaveOption.Location = new System.Drawing.Point(12, 12);
            this.leaveOption.Name = "leaveOption";
            this.leaveOption.TabIndex = 0;
            this.leaveOption.TabStop = true;
            this.leaveOption.Text = "Leave the roles of the other users as they are";
            // 
            // removeOption
            // 
            this.removeOption.AutoSize = true;
            this.removeOption.Location = new System.Drawing.Point(12, 36);
            this.removeOption.Name = "removeOption";
            this.removeOption.TabIndex = 1;
            this.removeOption.Text = "Change all other users to read-only";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(216, 68);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "Next >>";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(297, 68);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // UnspecifiedUserRoleOptionsWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(384, 103);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.removeOption);
            this.Controls.Add(this.leaveOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UnspecifiedUserRoleOptionsWindow";
            this.Text = "Other Users";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton leaveOption;
        private System.Windows.Forms.RadioButton removeOption;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
