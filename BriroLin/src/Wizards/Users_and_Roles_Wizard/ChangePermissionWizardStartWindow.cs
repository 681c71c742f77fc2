/*
 * A fixed-size dialog with three radio buttons that picks how the roles wizard changes roles. Next
 * closes it with DialogResult.OK, and the caller then reads ChangeType.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Wizards.Users_and_Roles_Wizard
{
    /// <summary>
    /// How the roles wizard changes roles: set them exactly, add rights to them, or limit them to
    /// the rights chosen.
    /// </summary>
    public class ChangePermissionWizardStartWindow : Form
    {
        /// <summary>
        /// The "Limit" radio button maps to RemovePermissions, and "Set" maps to SetPermission.
        /// </summary>
        public enum ChangeTypeOption { SetPermission, AddPermission, RemovePermissions }

        public ChangePermissionWizardStartWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        /// <summary>
        /// Add is checked first, then Limit, and anything else gives SetPermission. So Set is also
        /// the answer if no button is checked, though setOption starts checked and the three
        /// buttons share one container, which makes them exclusive.
        /// </summary>
        public ChangeTypeOption ChangeType
        {
            get
            {
                if (addOption.Checked)
                    return ChangeTypeOption.AddPermission;
                if (limitOption.Checked)
                    return ChangeTypeOption.RemovePermissions;
                return ChangeTypeOption.SetPermission;
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.setOption = new System.Windows.Forms.RadioButton();
            this.addOption = new System.Windows.Forms.RadioButton();
            this.limitOption = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // setOption
            // 
            this.setOption.AutoSize = true;
            this.setOption.Checked = true;
            this.setOption.Location = new System.Drawing.Point(12, 12);
            this.setOption.Name = "setOption";
            this.setOption.TabIndex = 0;
            this.setOption.TabStop = true;
            this.setOption.Text = "Set: give the users exactly the roles chosen";
            // 
            // addOption
            // 
            this.addOption.AutoSize = true;
            this.addOption.Location = new System.Drawing.Point(12, 36);
            this.addOption.Name = "addOption";
            this.addOption.TabIndex = 1;
            this.addOption.Text = "Add: add the rights chosen to the users' roles";
            // 
            // limitOption
            // 
            this.limitOption.AutoSize = true;
            this.limitOption.Location = new System.Drawing.Point(12, 60);
            this.limitOption.Name = "limitOption";
            this.limitOption.TabIndex = 2;
            this.limitOption.Text = "Limit: keep only the rights chosen in the users' roles";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(216, 92);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "Next >>";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(297, 92);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // ChangePermissionWizardStartWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(384, 127);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.limitOption);
            this.Controls.Add(this.addOption);
            this.Controls.Add(this.setOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ChangePermissionWizardStartWindow";
            this.Text = "Change Roles";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton setOption;
        private System.Windows.Forms.RadioButton addOption;
        private System.Windows.Forms.RadioButton limitOption;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
