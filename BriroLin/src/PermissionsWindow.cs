/*
 * Lets the user pick people or assignee groups and edit the role of each. SetUsers loads users and
 * roles, and GetUsers hands them back as new wrappers. Three lists are kept in step by index:
 * users (IDs), roles, and the rows of usersList. Selecting rows shows their roles in
 * permissionsControl. Ticking boxes there writes back into every selected role. Set Manager before
 * SetUsers, so that display names and the signed-in user's own row can be resolved. OK closes the
 * dialog only after the role rules and the own-rights warning are passed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BriroLin.Projects;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// Chooses users (or assignee groups) and the role of each. The roles are copied in and out.
    /// </summary>
    public class PermissionsWindow : Form
    {
        /// <summary>
        /// May be null. AddUser then shows raw IDs, and SetUsers cannot find the signed-in user, so
        /// no own-rights warning is armed.
        /// </summary>
        private ManagerWrapper manager;
        /// <summary>
        /// users[i], roles[i] and usersList.Items[i] always describe the same person, so every add
        /// and remove in this class touches all three at the same index.
        /// </summary>
        private List<string> users = new List<string>();
        private List<UserRoleWrapper> roles = new List<UserRoleWrapper>();
        /// <summary>
        /// The IDs given to SetUsers. removeButton_Click refuses to take these off when
        /// AllowRemoveExistingUsers is false.
        /// </summary>
        private List<string> existingUsers = new List<string>();
        /// <summary>
        /// Set by SetUsers from the role the signed-in user had on arrival. okButton_Click compares
        /// it with the role they have at the end.
        /// </summary>
        private bool hadOwnPermissionToChangeRoles = false;
        /// <summary>
        /// Parallel to userBox.Items: the ID at index i belongs to the name shown at item i.
        /// Contacts come first, then "Group" plus the Guid for each assignee group. With two
        /// contacts and one group, index 2 holds "Group" followed by that group's Guid.
        /// </summary>
        private List<string> contactIds = new List<string>();
        /// <summary>
        /// Set while the boxes show the selected users' roles, so that showing them changes none.
        /// </summary>
        private bool loading = false;

        private bool userAuthorizedToChange = true;
        private bool allowRemoveExistingUsers = true;
        private bool requireRequiredRoles = true;
        private bool warnIfRemovingOwnPermissionToChangeRoles = true;
        private bool settingExactPermissionsMode = true;

        /// <summary>
        /// Built once per window as a field initializer, so it exists before the constructor hands
        /// it to permissionsControl. addButton_Click copies its "Worker" entry for each new user in
        /// exact mode.
        /// </summary>
        private Dictionary<string, UserRoleWrapper> savedRoles = SavedRoles();

        public PermissionsWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            permissionsControl.SetSavedRoles(savedRoles);
        }

        /// <summary>
        /// The roles offered by name: a worker, an evaluator who runs the project, and a reader.
        /// </summary>
        private static Dictionary<string, UserRoleWrapper> SavedRoles()
        {
            UserRoleWrapper worker = new UserRoleWrapper();
            // Chained assignment: every property named in the chain is set to true. Any property
            // not named keeps the default of a new UserRoleWrapper.
            worker.IsWorker = worker.CanTurnIn = worker.CanAddNotes = worker.CanAttachFiles = worker.CanOpenAttachments = true;
            worker.CanUpdateChecklist = worker.CanUpdateGanttChart = worker.CanUpdateFields = true;
            worker.AcknowledgesUpdates = worker.ReceivesOverdueAlerts = true;
            UserRoleWrapper evaluator = new UserRoleWrapper();
            evaluator.CanEvaluate = evaluator.CanChangeRoles = evaluator.CanChangeDueDate = evaluator.CanChangeTitle = true;
            evaluator.CanChangeProjectType = evaluator.CanUpgradeProject = evaluator.CanAddNotes = evaluator.CanAttachFiles = true;
            evaluator.CanOpenAttachments = evaluator.CanUpdateChecklist = evaluator.CanUpdateGanttChart = evaluator.CanUpdateFields = true;
            evaluator.AcknowledgesTurnIn = evaluator.AcknowledgesCompletion = evaluator.AcknowledgesUpdates = true;
            UserRoleWrapper reader = new UserRoleWrapper();
            reader.CanOpenAttachments = true;
            // addButton_Click looks roles up by these keys. Renaming "Worker" here means changing
            // that lookup as well.
            Dictionary<string, UserRoleWrapper> saved = new Dictionary<string, UserRoleWrapper>();
            saved.Add("Worker", worker);
            saved.Add("Evaluator", evaluator);
            saved.Add("Reader", reader);
            return saved;
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                List<string> names, groups;
                // The out parameter replaces contactIds with the contact IDs matching names. The
                // group IDs appended below then follow in the same order that the group names are
                // added to userBox.
                Util.BuildContactsList(manager, out names, out contactIds, out groups);
                userBox.Items.Clear();
                userBox.Items.AddRange(names.ToArray());
                foreach (AssigneeGroupWrapper group in Util.GetAllAssigneeGroups(manager))
                {
                    contactIds.Add("Group" + group.Guid);
                    userBox.Items.Add(group.Name);
                    // Only the group's Guid and Name strings are kept, so each group wrapper is
                    // disposed as soon as they are read.
                    group.Dispose();
                }
            }
        }

        /// <summary>
        /// Without it the roles are only shown.
        /// </summary>
        public bool UserAuthorizedToChange
        {
            get { return userAuthorizedToChange; }
            set
            {
                userAuthorizedToChange = value;
                // Turning this off disables adding, removing and OK. ShowSelectedRoles then keeps
                // the permission boxes disabled, so roles are only shown.
                userBox.Enabled = addButton.Enabled = removeButton.Enabled = okButton.Enabled = value;
                ShowSelectedRoles();
            }
        }

        /// <summary>
        /// Whether users given to SetUsers may be taken off.
        /// </summary>
        public bool AllowRemoveExistingUsers
        {
            get { return allowRemoveExistingUsers; }
            set { allowRemoveExistingUsers = value; }
        }

        /// <summary>
        /// Whether OK needs someone who can evaluate and someone who can change roles.
        /// </summary>
        public bool RequireRequiredRoles
        {
            get { return requireRequiredRoles; }
            set { requireRequiredRoles = value; }
        }

        public bool WarnIfRemovingOwnPermissionToChangeRoles
        {
            get { return warnIfRemovingOwnPermissionToChangeRoles; }
            set { warnIfRemovingOwnPermissionToChangeRoles = value; }
        }

        /// <summary>
        /// On, the roles chosen are the users' roles; off, they are rights to add to or limit
        /// the roles that each project gives.
        /// </summary>
        public bool SettingExactPermissionsMode
        {
            get { return settingExactPermissionsMode; }
            set
            {
                settingExactPermissionsMode = value;
                hintLabel.Text = value ? "Each user gets the role shown." : "The rights ticked are applied to each project's roles.";
            }
        }

        /// <summary>
        /// The roles array must be at least as long as emails, because it is read at the same
        /// index. Each role is wrapped in a new UserRoleWrapper built from the caller's one. The
        /// caller keeps its own wrappers, and this window disposes only the ones it made.
        /// </summary>
        public void SetUsers(string[] emails, UserRoleWrapper[] roles)
        {
            // Disposes the wrappers held from any earlier call before the new ones are added.
            ClearUsers();
            for (int i = 0; i < emails.Length; i++)
                AddUser(emails[i], new UserRoleWrapper(roles[i]));
            existingUsers = new List<string>(emails);
            // -1 when there is no manager, or when the signed-in user's name is not among the IDs.
            int own = manager == null ? -1 : users.IndexOf(manager.UserName);
            // For example, with IDs {a, me} where "me" is the manager's UserName and
            // roles[1].CanChangeRoles is true, own is 1 and the flag becomes true.
            hadOwnPermissionToChangeRoles = own >= 0 && this.roles[own].CanChangeRoles;
        }

        /// <summary>
        /// New roles that the caller owns.
        /// </summary>
        public void GetUsers(out string[] emails, out UserRoleWrapper[] roles)
        {
            // Both arrays follow the current order of the users list, so emails[i] goes with
            // roles[i].
            emails = users.ToArray();
            roles = new UserRoleWrapper[users.Count];
            for (int i = 0; i < roles.Length; i++)
                roles[i] = new UserRoleWrapper(this.roles[i]);
        }

        private void AddUser(string user, UserRoleWrapper role)
        {
            users.Add(user);
            roles.Add(role);
            // GetContactName returning "" (or having no manager) makes the row show the raw ID
            // instead.
            string name = manager == null ? "" : manager.GetContactName(user);
            usersList.Items.Add(name == "" ? user : name);
        }

        private void ClearUsers()
        {
            // The wrappers are disposed before the list is cleared, because clearing would drop
            // the only references to them.
            foreach (UserRoleWrapper role in roles)
                role.Dispose();
            users.Clear();
            roles.Clear();
            usersList.Items.Clear();
        }

        private void ShowSelectedRoles()
        {
            // Built in the order of SelectedIndices. With no selection the control receives an
            // empty array.
            List<UserRoleWrapper> selected = new List<UserRoleWrapper>();
            foreach (int index in usersList.SelectedIndices)
                selected.Add(roles[index]);
            // The flag is set only around ShowRoles. If RoleChanged fires meanwhile,
            // permissionsControl_RoleChanged returns at once.
            loading = true;
            permissionsControl.ShowRoles(selected.ToArray());
            loading = false;
            // The boxes are editable only when changes are authorized and at least one row is
            // selected.
            permissionsControl.SetPermissionsEnabled(userAuthorizedToChange && selected.Count > 0);
        }

        private void usersList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedRoles();
        }

        /// <summary>
        /// Each box that is ticked or clear applies to every selected user; a mixed one leaves
        /// them as they are.
        /// </summary>
        private void permissionsControl_RoleChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            // With no rows selected the loop body never runs and no role changes.
            foreach (int index in usersList.SelectedIndices)
            {
                UserRoleWrapper role = roles[index];
                // Each lambda captures this iteration's role, so the setter writes to that user
                // only.
                Apply(permissionsControl.ReceivesAlertsWhenUpdated, v => role.AcknowledgesUpdates = v);
                Apply(permissionsControl.ReceivesAlertsWhenTurnedIn, v => role.AcknowledgesTurnIn = v);
                Apply(permissionsControl.ReceivesAlertsWhenMarkedComplete, v => role.AcknowledgesCompletion = v);
                Apply(permissionsControl.ReceivesAlertsWhenOverdue, v => role.ReceivesOverdueAlerts = v);
                Apply(permissionsControl.StaysOnToDoList, v => role.IsWorker = v);
                Apply(permissionsControl.AddsNotes, v => role.CanAddNotes = v);
                Apply(permissionsControl.CanChangeCustomFields, v => role.CanUpdateFields = v);
                Apply(permissionsControl.ModifiesGanttChart, v => role.CanUpdateGanttChart = v);
                Apply(permissionsControl.AttachesFiles, v => role.CanAttachFiles = v);
                Apply(permissionsControl.OpensAttachments, v => role.CanOpenAttachments = v);
                Apply(permissionsControl.CanTurnIn, v => role.CanTurnIn = v);
                Apply(permissionsControl.ChangesRoles, v => role.CanChangeRoles = v);
                Apply(permissionsControl.CanEvaluate, v => role.CanEvaluate = v);
                Apply(permissionsControl.CanChangeDueDate, v => role.CanChangeDueDate = v);
                Apply(permissionsControl.CanUpgradeProject, v => role.CanUpgradeProject = v);
                Apply(permissionsControl.CanChangeProjectType, v => role.CanChangeProjectType = v);
                Apply(permissionsControl.CanChangeProjectTitle, v => role.CanChangeTitle = v);
                Apply(permissionsControl.ModifiesChecklist, v => role.CanUpdateChecklist = v);
            }
        }

        private static void Apply(UserPermissionsControl.Selection selection, Action<bool> set)
        {
            // Yes sets true and No sets false. Any other selection calls nothing, so a mixed box
            // leaves every selected user's value as it was.
            if (selection == UserPermissionsControl.Selection.Yes)
                set(true);
            else if (selection == UserPermissionsControl.Selection.No)
                set(false);
        }

        /// <summary>
        /// Adds the contact chosen, or the user name typed, as a worker; with no rights where the
        /// rights ticked are applied to the projects' roles.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are dropped, and blank input does nothing.
            string user = userBox.Text.Trim();
            if (user.Length == 0)
                return;
            // Only text equal to an item's text maps to that item's ID from contactIds. Any other
            // text is added as the ID itself.
            int contact = userBox.Items.IndexOf(user);
            if (contact >= 0)
                user = contactIds[contact];
            // A user already in the list is not added twice but is still selected below. In exact
            // mode the new role is a copy of the Worker role; otherwise it is a blank
            // UserRoleWrapper.
            if (!users.Contains(user))
                AddUser(user, settingExactPermissionsMode ? new UserRoleWrapper(savedRoles["Worker"]) : new UserRoleWrapper());
            usersList.ClearSelected();
            // Setting SelectedIndex raises SelectedIndexChanged, so the new or existing user's
            // role is shown at once.
            usersList.SelectedIndex = users.IndexOf(user);
            userBox.Text = "";
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Walks the selected indices from the last one back, so each removal shifts only rows
            // that are already done.
            for (int i = usersList.SelectedIndices.Count - 1; i >= 0; i--)
            {
                int index = usersList.SelectedIndices[i];
                // Stops at the first protected user. Rows after it in the list have already been
                // removed by then. For example, with rows 1 and 3 selected and row 1 protected,
                // row 3 goes and row 1 stays.
                if (!allowRemoveExistingUsers && existingUsers.Contains(users[index]))
                {
                    MessageBox.Show(this, "A user who is already on the project can't be removed here.", "Can't remove user", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The wrapper is disposed, and then the same index is removed from all three
                // parallel lists.
                roles[index].Dispose();
                users.RemoveAt(index);
                roles.RemoveAt(index);
                usersList.Items.RemoveAt(index);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Checked over every user, not just the selected ones. An empty list fails when the
            // rule is on.
            if (requireRequiredRoles && (!roles.Exists(r => r.CanEvaluate) || !roles.Exists(r => r.CanChangeRoles)))
            {
                MessageBox.Show(this, "At least one user must be able to evaluate the project and one must be able to change roles.", "Roles needed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Armed only when the signed-in user could change roles on arrival. That also means
            // manager was non-null in SetUsers.
            if (warnIfRemovingOwnPermissionToChangeRoles && hadOwnPermissionToChangeRoles)
            {
                int own = users.IndexOf(manager.UserName);
                // Warns both when the user's own row was removed (own is -1) and when its
                // CanChangeRoles was cleared.
                if (own < 0 || !roles[own].CanChangeRoles)
                {
                    if (MessageBox.Show(this, "You are about to remove your own ability to change roles.  Continue?", "Remove your own rights?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        return;
                }
            }
            // okButton has no DialogResult of its own, so this assignment is what closes the modal
            // dialog with OK. The early returns above keep it open.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the role wrappers that the window made, but only on an explicit dispose.
            if (disposing)
                ClearUsers();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.usersList = new System.Windows.Forms.ListBox();
            this.userBox = new System.Windows.Forms.ComboBox();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.hintLabel = new System.Windows.Forms.Label();
            this.permissionsControl = new BriroLin.Projects.UserPermissionsControl();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // usersList
            // 
            this.usersList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.usersList.Location = new System.Drawing.Point(12, 12);
            this.usersList.Name = "usersList";
            this.usersList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.usersList.Size = new System.Drawing.Size(200, 407);
            this.usersList.TabIndex = 0;
            this.usersList.SelectedIndexChanged += new System.EventHandler(this.usersList_SelectedIndexChanged);
            // 
            // userBox
            // 
            this.userBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.userBox.Location = new System.Drawing.Point(12, 440);
            this.userBox.Name = "userBox";
            this.userBox.Size = new System.Drawing.Size(200, 21);
            this.userBox.TabIndex = 1;
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addButton.Location = new System.Drawing.Point(12, 467);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(97, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeButton.Location = new System.Drawing.Point(115, 467);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(97, 23);
            this.removeButton.TabIndex = 3;
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // hintLabel
            // 
            this.hintLabel.Location = new System.Drawing.Point(224, 12);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(285, 18);
            this.hintLabel.Text = "Each user gets the role shown.";
            // 
            // permissionsControl
            // 
            this.permissionsControl.Location = new System.Drawing.Point(224, 34);
            this.permissionsControl.Name = "permissionsControl";
            this.permissionsControl.TabIndex = 4;
            this.permissionsControl.RoleChanged += new System.EventHandler(this.permissionsControl_RoleChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(353, 495);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(434, 495);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            // 
            // PermissionsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(521, 530);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.permissionsControl);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.userBox);
            this.Controls.Add(this.usersList);
            this.Name = "PermissionsWindow";
            this.Text = "Recipients and Roles";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox usersList;
        private System.Windows.Forms.ComboBox userBox;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Label hintLabel;
        private BriroLin.Projects.UserPermissionsControl permissionsControl;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
