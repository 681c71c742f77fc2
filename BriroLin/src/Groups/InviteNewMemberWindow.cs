/*
 * A small modal dialog that asks for one e-mail address. Invite closes it with OK and Cancel
 * closes it with Cancel, and the caller then reads EmailToInvite.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Groups
{
    /// <summary>
    /// Asks for the e-mail (user name) of the one to invite to the group.
    /// </summary>
    public class InviteNewMemberWindow : Form
    {
        public InviteNewMemberWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        public string EmailToInvite
        {
            // Surrounding whitespace is dropped on read, so a box of only spaces gives an empty
            // string. The setter stores the value untrimmed.
            get { return emailBox.Text.Trim(); }
            set { emailBox.Text = value; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.promptLabel = new System.Windows.Forms.Label();
            this.emailBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(12, 9);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(400, 18);
            this.promptLabel.Text = "E-mail (user name) of the new member:";
            // 
            // emailBox
            // 
            this.emailBox.Location = new System.Drawing.Point(12, 30);
            this.emailBox.Name = "emailBox";
            this.emailBox.Size = new System.Drawing.Size(400, 20);
            this.emailBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(256, 60);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "Invite";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(337, 60);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // InviteNewMemberWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(424, 95);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.emailBox);
            this.Controls.Add(this.promptLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "InviteNewMemberWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Invite New Member";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label promptLabel;
        private System.Windows.Forms.TextBox emailBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
