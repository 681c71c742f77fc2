/*
 * A WinForms control that keeps a set of recipients, each an email paired with a role, shows them
 * in a read-only text box, and lets the user edit them in a PermissionsWindow dialog. The
 * recipients come from SetUsers or the Manager setter, or come back from the dialog. Each time,
 * PopulateSelectedEmails rebuilds the display text. The control owns every stored role wrapper and
 * disposes it when it is replaced or when the control is disposed. PopulateSelectedEmails asks
 * Manager for each entry's name, so Manager has to be set before any entries are shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using MiddleManagerWrapper;

namespace BriroLin {
    public class SelectedRecipients : UserControl {
       private ManagerWrapper manager;
       /// <summary>
       /// Keyed by email, so Dictionary.Add throws ArgumentException if the same email is added
       /// twice.
       /// </summary>
       private Dictionary<string, UserRoleWrapper> rolesByUser = new Dictionary<string,UserRoleWrapper>();
        
        public SelectedRecipients() {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if( components != null )
                    components.Dispose();
                // The stored wrappers belong to this control, so they are released together with
                // the designer components.
                foreach (UserRoleWrapper role in rolesByUser.Values) {
                    role.Dispose();
                }

                rolesByUser.Clear();
             }
            base.Dispose( disposing );
        }

      private void InitializeComponent() {
         this.selectRecipientsButton = new System.Windows.Forms.Button();
         this.recipientsBox = new System.Windows.Forms.TextBox();
         this.SuspendLayout();
         // 
         // selectRecipientsButton
         // 
         this.selectRecipientsButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.selectRecipientsButton.Location = new System.Drawing.Point(309, 0);
         this.selectRecipientsButton.Name = "selectRecipientsButton";
         this.selectRecipientsButton.Size = new System.Drawing.Size(110, 23);
         this.selectRecipientsButton.TabIndex = 1;
         this.selectRecipientsButton.Text = "Select Recipients...";
         this.selectRecipientsButton.UseVisualStyleBackColor = true;
         this.selectRecipientsButton.Click += new EventHandler(selectRecipientsButton_Click);
         // 
         // recipientsBox
         // 
         this.recipientsBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.recipientsBox.BackColor = System.Drawing.SystemColors.Window;
         this.recipientsBox.Location = new System.Drawing.Point(0, 1);
         this.recipientsBox.Name = "recipientsBox";
         this.recipientsBox.ReadOnly = true;
         this.recipientsBox.Size = new System.Drawing.Size(287, 20);
         this.recipientsBox.TabIndex = 2;
         this.recipientsBox.TabStop = false;
         this.recipientsBox.KeyPress += new KeyPressEventHandler(recipientsBox_KeyPress);
         // 
         // ContactList
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.selectRecipientsButton);
         this.Controls.Add(this.recipientsBox);
         this.Name = "ContactList";
         this.Size = new System.Drawing.Size(424, 22);
         this.ResumeLayout(false);
         this.PerformLayout();
      }

        /// <summary>
        /// The arrays are read in parallel, so roles must have at least as many items as emails.
        /// Each role is stored as a new UserRoleWrapper built from the caller's object, so the
        /// caller's own wrappers are never disposed here.
        /// </summary>
        public void SetUsers(string[] emails, UserRoleWrapper[] roles) {
            foreach (UserRoleWrapper role in rolesByUser.Values) {
                role.Dispose();
            }
            rolesByUser.Clear();
            for (int n = 0; n < emails.Length; n++) {
                rolesByUser.Add(emails[n], new UserRoleWrapper(roles[n]));
            }
            PopulateSelectedEmails();
        }

        /// <summary>
        /// Returns parallel arrays in the dictionary's key order. Each role is a new wrapper,
        /// separate from the stored ones that this control later disposes.
        /// </summary>
        public void GetUsers(out string[] emails, out UserRoleWrapper[] roles) {
            emails = new string[rolesByUser.Keys.Count];
            rolesByUser.Keys.CopyTo(emails, 0);
            roles = new UserRoleWrapper[rolesByUser.Values.Count];
            for(int n = 0; n < emails.Length; n++) {
                roles[n] = new UserRoleWrapper(rolesByUser[emails[n]]);
            }
        }

        /// <summary>
        /// Any key typed into the read-only box opens the same dialog. The handler ignores its
        /// EventArgs, so null is passed.
        /// </summary>
        void recipientsBox_KeyPress(object sender, KeyPressEventArgs e) {
            selectRecipientsButton_Click(this, null);
        }

        private void selectRecipientsButton_Click(object sender, EventArgs e) {
            using (PermissionsWindow window = new PermissionsWindow()) {
                if (ParentForm != null) {
                    window.Owner = ParentForm;
                }
                window.StartPosition = FormStartPosition.CenterParent;
                window.Manager = Manager;
                window.UserAuthorizedToChange = true;
                window.AllowRemoveExistingUsers = true;
                // The stored wrappers themselves are handed to the window, not copies.
                string[] emails = new string[rolesByUser.Count];
                UserRoleWrapper[] roles = new UserRoleWrapper[rolesByUser.Count];
                int index = 0;
                foreach (string email in rolesByUser.Keys) {
                    emails[index] = email;
                    roles[index] = rolesByUser[email];
                    index++;
                }
                window.SetUsers(emails, roles);

                if (window.ShowDialog() == DialogResult.OK) {
                    // On OK, the old wrappers are disposed and the set is replaced by what the
                    // window returns. On Cancel, nothing changes.
                    foreach (string email in rolesByUser.Keys) {
                        rolesByUser[email].Dispose();
                    }
                    rolesByUser.Clear();
                    string[] newEmails; 
                    UserRoleWrapper[] newRoles;
                    window.GetUsers(out newEmails, out newRoles);
                    for (int n = 0; n < newEmails.Length; n++) {
                        // Wrappers from the window are stored directly and owned by this control
                        // from now on.
                        rolesByUser.Add(newEmails[n], newRoles[n]);
                    }

                    PopulateSelectedEmails();
                    if (RolesChanged != null) {
                        RolesChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Each entry is shown by its contact name, or by its email when that name is an empty
        /// string, joined with "; ". For example, entries a (name "Ann") and b (no name) give "Ann;
        /// b".
        /// </summary>
        private void PopulateSelectedEmails() {
            recipientsBox.Text = string.Empty;
            string[] emails = new string[rolesByUser.Count];
            rolesByUser.Keys.CopyTo(emails, 0);
            for (int n = 0; n < rolesByUser.Count; n++) {
                string email = manager.GetContactName(emails[n]);
                if (email == "") {
                    email = emails[n];
                }
                recipientsBox.Text += email;
                if (n < emails.Length - 1) {
                    recipientsBox.Text += "; ";
                }
            }
        }

      // Required designer variable.
      private System.ComponentModel.Container components = null;
      private Button selectRecipientsButton;
      private TextBox recipientsBox;

      /// <summary>
      /// Raised only after the dialog returns OK, with null EventArgs. SetUsers and the Manager
      /// setter do not raise it.
      /// </summary>
      public event EventHandler RolesChanged;
      
        public ManagerWrapper Manager {
            get {
                return manager;
            }
            set {
                manager = value;
                // Only when the set is empty, the manager's own user name is added with a role
                // that grants every listed permission except the two completion and turn-in
                // acknowledgements. A later SetUsers replaces this entry.
                if (rolesByUser.Count == 0 && manager != null) {
                    UserRoleWrapper role = new UserRoleWrapper();
                    role.AcknowledgesUpdates = true;
                    role.CanAddNotes = true;
                    role.CanAttachFiles = true;
                    role.CanOpenAttachments = true;
                    role.CanTurnIn = true;
                    role.CanUpdateChecklist = true;
                    role.CanUpdateGanttChart = true;
                    role.CanSetWhoHasTheBall = true;
                    role.IsWorker = true;
                    role.ReceivesOverdueAlerts = true;
                    role.CanChangeProjectType = true;
                    role.AcknowledgesCompletion = false;
                    role.AcknowledgesTurnIn = false;
                    role.CanChangeNoteFormat = true;
                    role.CanChangeTitle = true;
                    role.CanUpdateFields = true;
                    role.CanUpdateProtectedFields = true;
                    role.CanEvaluate = true;
                    role.CanChangeDueDate = true;
                    role.CanChangeRoles = true;
                    role.CanUpgradeProject = true;
                    rolesByUser.Add(manager.UserName, role);
                    PopulateSelectedEmails();
                }
            }
        }
    }
}
