/*
 * A dialog that lists contacts as checkboxes and returns the ids of the ticked ones. The ids list
 * runs parallel to the list box, so index i in one matches index i in the other, both for contacts
 * loaded when Manager is set and for names typed in by hand. Setting Manager replaces both lists,
 * so it has to come before any ticking.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Controls.Shared
{
    /// <summary>
    /// Ticks several users among the contacts, or adds a user name that is not one.
    /// </summary>
    public class MultipleRecipientsWindow : Form
    {
        private ManagerWrapper manager;
        private List<string> ids = new List<string>();

        public MultipleRecipientsWindow()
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
                List<string> names, groups;
                // BuildContactsList fills names and ids in matching order, and ids replaces the
                // field's earlier list.
                Util.BuildContactsList(manager, out names, out ids, out groups);
                usersBox.Items.Clear();
                usersBox.Items.AddRange(names.ToArray());
            }
        }

        public string[] GetSelectedEmails()
        {
            List<string> selected = new List<string>();
            foreach (int index in usersBox.CheckedIndices)
                selected.Add(ids[index]);
            return selected.ToArray();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // A blank or all-space entry does nothing.
            string user = userBox.Text.Trim();
            if (user.Length == 0)
                return;
            // The typed text is checked against ids, not display names; a match is only ticked,
            // and otherwise it is appended to both lists at the same index so GetSelectedEmails
            // returns the typed text.
            if (!ids.Contains(user))
            {
                ids.Add(user);
                usersBox.Items.Add(user);
            }
            usersBox.SetItemChecked(ids.IndexOf(user), true);
            userBox.Text = "";
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.usersBox = new System.Windows.Forms.CheckedListBox();
            this.userBox = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // usersBox
            // 
            this.usersBox.CheckOnClick = true;
            this.usersBox.Location = new System.Drawing.Point(12, 12);
            this.usersBox.Name = "usersBox";
            this.usersBox.Size = new System.Drawing.Size(260, 214);
            this.usersBox.TabIndex = 0;
            // 
            // userBox
            // 
            this.userBox.Location = new System.Drawing.Point(12, 234);
            this.userBox.Name = "userBox";
            this.userBox.Size = new System.Drawing.Size(179, 20);
            this.userBox.TabIndex = 1;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(197, 232);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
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
            // MultipleRecipientsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 301);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.userBox);
            this.Controls.Add(this.usersBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MultipleRecipientsWindow";
            this.Text = "Select Users";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox usersBox;
        private System.Windows.Forms.TextBox userBox;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
