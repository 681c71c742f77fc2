/*
 * Runs a wizard that changes permissions on many projects at once. The Next button sends the user
 * down one of two paths: removing chosen users, or changing roles. Each path collects its input
 * through a chain of modal dialogs, then lets the user pick projects in ChooseFilterWizardWindow
 * and confirm a summary before handing off to a worker method. ChangeRoles and RemoveUsers process
 * the projects on a background thread while a modal WizardProgressWindow shows progress. They then
 * list the outcome for each project in WizardResultsWindow and close this form. The cancel handler
 * and the worker threads share only the workCanceled flag, guarded through MSync, and manager
 * carries every project lookup and Reassign call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using BriroLin.Controls;
using BriroLin.Controls.Shared;
using BriroLin.Controls.Users_and_Roles;
using MiddleManagerWrapper;
using BriroLin.Wizards.Users_and_Roles_Wizard;

namespace BriroLin.Wizards {
    /// <summary>
    /// Entry form of the users-and-roles wizards. Manager must be set before Next is pressed,
    /// because both paths use it without a null check. OwningInterface is only passed on to child
    /// windows.
    /// </summary>
    public class ChooseUsersAndRolesWizardWindow : Form {
        /// <summary>
        /// Set to true by progressWindow_CancelClicked and read by the worker thread before each
        /// project. Nothing in this class sets it back to false.
        /// </summary>
        private Boolean workCanceled = false;
        /// <summary>
        /// Name handed to MSync around every read and write of workCanceled, so the cancel handler
        /// on the UI thread and the worker thread take the same lock.
        /// </summary>
        private String workCanceledLock = "Wizard.Cancel";
        private Interface owningInterface;
        /// <summary>
        /// Supplies the current user name and carries all project reads and Reassign calls. It is
        /// also handed to each child window and used from the worker threads.
        /// </summary>
        private ManagerWrapper manager;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The form's owner <see cref="Interface"/>.
        /// </summary>
        public Interface OwningInterface {
            get { return owningInterface; }
            set { owningInterface = value; }
        }
        /// <summary>
        /// The <see cref="ManagerWrapper"/> used to make changes to the Middle Manager's database.
        /// </summary>
        public ManagerWrapper Manager {
            get { return manager; }
            set { manager = value; }
        }

        /// <summary>
        /// Builds the designer controls first; the icon and banner image are assigned afterwards,
        /// so they replace whatever InitializeComponent set.
        /// </summary>
        public ChooseUsersAndRolesWizardWindow() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Icon = GlobalIcons.WindowIcon;
            // The banner image belongs to this form and is released in Dispose.
            floodlightPicture.Image = Resources.FloodlightDrop;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // The image is detached from the PictureBox before it is disposed, so the box never
            // holds a disposed Image. This step runs whether or not disposing is true.
            if (floodlightPicture.Image != null) {
                Image tempImage = floodlightPicture.Image;
                floodlightPicture.Image = null;
                tempImage.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dispatches on the two radio buttons. If neither is checked, Next does nothing and the
        /// form stays open.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e) {
            if (removeUserOption.Checked) {
                HandleRemoveUser();
            } else if (changeRolesOption.Checked) {
                HandleChangeRoles();
            }
        }

        /// <summary>
        /// Sets the Cancel result explicitly before closing, so a caller using ShowDialog sees
        /// Cancel.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Drives the change-roles path: ask for the change type, optionally seed roles from
        /// NewRoleSourceWindow, edit users and roles in PermissionsWindow, ask how unnamed users
        /// are treated, pick projects, confirm, then call ChangeRoles. Any cancel along the way
        /// returns and leaves this form open. rolesByUser owns the UserRoleWrapper objects
        /// collected here, and the loop at the end disposes them once the project and confirmation
        /// steps are over.
        /// </summary>
        private void HandleChangeRoles() {
            // This form stays hidden while the start window is up. The finally block shows it
            // again on both OK and cancel, including the early return.
            Hide();
            ChangePermissionWizardStartWindow.ChangeTypeOption changeType;
            try {
                using (ChangePermissionWizardStartWindow startWindow = new ChangePermissionWizardStartWindow()) {
                    startWindow.StartPosition = FormStartPosition.CenterParent;
                    if (startWindow.ShowDialog() != DialogResult.OK) {
                        return;
                    }

                    // Captured inside the using block, before startWindow is disposed; the rest of
                    // the method branches on this value.
                    changeType = startWindow.ChangeType;
                }
            } finally {
                Show();
            }

            // Only SetPermission explains that other users may be removed. AddPermission and
            // RemovePermissions share the default message.
            switch (changeType) {
                case ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission:
                    MessageBox.Show(this, "Select the users and roles you wish to change.  (You will decide whether to remove any other users or leave their roles unchanged and select the projects to change roles for in the next step.)", "Select new roles", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                default:
                    MessageBox.Show(this, "Select the users and roles you wish to change.  (Any users you don't select will have their roles unchanged.  You will select the projects to change roles for in the next step.)", "Select new roles", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }

            // Maps each assignee string to the role wanted for it. It starts empty unless
            // SetPermission seeds it from NewRoleSourceWindow.
            Dictionary<String, UserRoleWrapper> rolesByUser = new Dictionary<String, UserRoleWrapper>();
            if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission) {
                using (NewRoleSourceWindow newRoleSourceWindow = new NewRoleSourceWindow()) {
                    newRoleSourceWindow.Manager = manager;
                    newRoleSourceWindow.StartPosition = FormStartPosition.CenterScreen;
                    // Cancelling the role source window abandons this path. On OK, the window's
                    // RolesByUser dictionary replaces the empty one.
                    if (newRoleSourceWindow.ShowDialog() == DialogResult.OK) {
                        rolesByUser = newRoleSourceWindow.RolesByUser;
                    } else {
                        return;
                    }
                }
            }

            // Reopens PermissionsWindow until it returns at least one user or the user cancels.
            // The trailing break is reached only after an OK that returned users.
            while (true) {
                using (PermissionsWindow permissionsWindow = new PermissionsWindow()) {
                    // ParentForm is set only when this form is hosted inside another form;
                    // otherwise the editor has no explicit owner.
                    if (ParentForm != null) {
                        permissionsWindow.Owner = ParentForm;
                    }
                    permissionsWindow.StartPosition = FormStartPosition.CenterParent;

                    permissionsWindow.Manager = manager;

                    // The editor opens with change rights granted, existing users removable and
                    // required roles not enforced. The checks for each project in ChangeRoles are
                    // left to reject results that cannot work.
                    permissionsWindow.UserAuthorizedToChange = true;
                    permissionsWindow.AllowRemoveExistingUsers = true;
                    permissionsWindow.RequireRequiredRoles = false;

                    // Only AddPermission turns off the warning about losing one's own Change Roles
                    // right; SetPermission and RemovePermissions keep it.
                    if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.AddPermission) {
                        permissionsWindow.WarnIfRemovingOwnPermissionToChangeRoles = false;
                    }

                    // Exact-permissions mode keeps the window's default only for SetPermission;
                    // the add and remove modes edit partial changes.
                    if (changeType != ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission) {
                        permissionsWindow.SettingExactPermissionsMode = false;
                    }

                    // The dictionary is flattened into two parallel arrays, where index i in
                    // assignees matches index i in roles, because SetUsers takes that shape.
                    String[] assignees = new String[rolesByUser.Count];
                    UserRoleWrapper[] roles = new UserRoleWrapper[rolesByUser.Count];
                    int i = 0;
                    foreach (String key in rolesByUser.Keys) {
                        assignees[i] = key;
                        roles[i] = rolesByUser[key];
                        i++;
                    }

                    permissionsWindow.SetUsers(assignees, roles);

                    // On OK, the old wrappers are disposed before the dictionary is refilled from
                    // GetUsers, so the dictionary takes ownership of the new roles. Add throws if
                    // GetUsers returns the same assignee twice.
                    if (permissionsWindow.ShowDialog() == DialogResult.OK) {
                        foreach (String key in rolesByUser.Keys) {
                            rolesByUser[key].Dispose();
                        }
                        rolesByUser.Clear();

                        permissionsWindow.GetUsers(out assignees, out roles);
                        for (int j = 0; j < assignees.Length; j++) {
                            rolesByUser.Add(assignees[j], roles[j]);
                        }

                        // An empty result offers OK, which reopens the editor empty because the
                        // dictionary is already cleared, or Cancel, which leaves the wizard.
                        if (rolesByUser.Count == 0) {
                            DialogResult dialogResult = MessageBox.Show(this, "You must select at least one user to change the role for.", "Select a user", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            if (dialogResult == DialogResult.OK) {
                                continue;
                            } else {
                                return;
                            }
                        }
                    } else {
                        return;
                    }
                } // using permissionsWindow
                break;
            } // while

            // Stays false outside SetPermission, so the add and remove modes never touch users
            // they do not name.
            bool makeOthersReadonly = false;
            if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission) {
                using (UnspecifiedUserRoleOptionsWindow unspecifiedUserRoleOptionsWindow = new UnspecifiedUserRoleOptionsWindow()) {
                    unspecifiedUserRoleOptionsWindow.StartPosition = FormStartPosition.CenterScreen;
                    DialogResult result = unspecifiedUserRoleOptionsWindow.ShowDialog();
                    if (result != DialogResult.OK) {
                        return;
                    }
                    // RemoveUnspecifiedUsers is kept as makeOthersReadonly. In ChangeRoles it
                    // gives every unnamed assignee a new default UserRoleWrapper instead of their
                    // current role.
                    makeOthersReadonly = unspecifiedUserRoleOptionsWindow.RemoveUnspecifiedUsers;
                } // using unspecifiedUserRoleOptionsWindow
            }

            // Compares the keys with manager.UserName by exact string equality. If the current
            // user is not named, continuing would give them a default role on every chosen
            // project, so only an explicit Yes goes on.
            if (makeOthersReadonly) {
                bool seenSelfInChanged = false;
                foreach (string emailAndAssignee in rolesByUser.Keys) {
                    if (emailAndAssignee == manager.UserName) {
                        seenSelfInChanged = true;
                        break;
                    }
                }
                if (!seenSelfInChanged) {
                    DialogResult dialogResult = MessageBox.Show(this, "You did not specify a new role for yourself, and you set all unspecified roles to read-only.  Continuing will set your role to read-only for all updated projects selected in the next step.  Are you sure you want to continue?", "Set self to read-only", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (dialogResult != DialogResult.Yes) {
                        return;
                    }
                }
            }

            // Prefixes the filter window's own title, then reads the selected project IDs on OK.
            // Cancelling skips straight to disposing the roles.
            using (ChooseFilterWizardWindow chooseWindow = new ChooseFilterWizardWindow()) {
                chooseWindow.Text = "Change Roles " + chooseWindow.Text;
                chooseWindow.OwningInterface = owningInterface;
                chooseWindow.Manager = manager;
                chooseWindow.StartPosition = FormStartPosition.CenterScreen;
                if (chooseWindow.ShowDialog() == DialogResult.OK) {
                    String[] projectIds = chooseWindow.GetSelectedProjectIds();

                    using (ConfirmChangesWindow confirmWindow = new ConfirmChangesWindow()) {
                        // Builds the confirmation text. For example, SetPermission with keys A and
                        // B, three projects and makeOthersReadonly true gives "Change the role for
                        // A, B on 3 projects.  Change all other users to read-only."
                        string message = "";
                        if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission) {
                            message += "Change the role for ";
                        } else if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.AddPermission) {
                            message += "Add to the permissions/role for ";
                        } else if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.RemovePermissions) {
                            message += "Limit the permissions/role for ";
                        }
                        int i2 = 0;
                        foreach (string assignee in rolesByUser.Keys) {
                            message += assignee;
                            // The separator is left off after the last key by comparing the
                            // running index i2 with Count - 1.
                            if (i2 != rolesByUser.Keys.Count - 1) {
                                message += ", ";
                            }
                            i2++;
                        }
                        // The count is the length of the array returned by the filter window, so
                        // it reads 0 if that array is empty.
                        message += " on " + projectIds.Length + " projects.";

                        if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission) {
                            if (makeOthersReadonly) {
                                message += "  Change all other users to read-only.";
                            } else {
                                message += "  Leave all other existing users unchanged.";
                            }
                        }

                        confirmWindow.Description = message;
                        if (confirmWindow.ShowDialog() == DialogResult.OK) {
                            // ChangeRoles runs the whole batch, shows the results and closes this
                            // form before control returns here.
                            ChangeRoles(projectIds, rolesByUser, changeType, makeOthersReadonly);
                        }
                    } // using confirmWindow
                } // if done name window
            } // using chooseWindow

            // Releases the wrappers that ChangeRoles reused across every project. This runs
            // whether or not projects were chosen or the change was confirmed.
            foreach (string assignee in rolesByUser.Keys) {
                rolesByUser[assignee].Dispose();
            }
        }

        /// <summary>
        /// Applies the collected roles to each project on a worker thread while this thread blocks
        /// in the modal progress window. For each project it builds the full desired assignee list
        /// from the current assignees and the change type. It refuses results that leave no one
        /// able to evaluate or change roles, skips projects with no change, and otherwise calls
        /// manager.Reassign. projectNames and results gain one entry per project processed, in
        /// order, and feed WizardResultsWindow.
        /// </summary>
        private void ChangeRoles(String[] projectIds, Dictionary<string, UserRoleWrapper> rolesByUser, ChangePermissionWizardStartWindow.ChangeTypeOption changeType, bool makeOthersReadonly) {
            using (WizardProgressWindow progressWindow = new WizardProgressWindow()) {
                // The cancel button only raises the flag. The worker stops at the next project
                // boundary, so the project in progress still completes.
                progressWindow.CancelClicked += new EventHandler(this.progressWindow_CancelClicked);
                Thread workingThread;
                List<String> projectNames = new List<String>();
                List<String> results = new List<String>();

                workingThread = new Thread(delegate() {
                    for (int i = 0; i < projectIds.Length; i++) {
                        // Cancellation is checked under the MSync lock before each project.
                        // Breaking here skips the remaining projects, so projectNames and results
                        // can be shorter than projectIds.
                        using (new MSync(workCanceledLock, "ChooseWizardWindow.ReassignProject")) {
                            if (workCanceled) {
                                break;
                            }
                        }
                        // Pausing is a 10 ms polling loop on the worker thread. Because it follows
                        // the cancel check, a cancel clicked during a pause takes effect only
                        // after the current project is processed.
                        while (progressWindow.Paused) {
                            Thread.Sleep(10);
                        }
                        // Percentage of projects done before this one, truncated. For example, i =
                        // 3 of 8 gives 3 * 100 / 8 = 37.5, shown as 37. The first project shows 0,
                        // and 100 is never reached inside the loop.
                        int percentDone = (int)(i * 100.0f / projectIds.Length);
                        using (ProjectWrapper project = manager.GetProjectByID(projectIds[i])) {
                            // A project that cannot be loaded still adds one name and one result,
                            // which keeps both lists in step with the loop index.
                            if (project == null) {
                                progressWindow.SetProgress(percentDone, "Could not load project " + projectIds[i]);
                                projectNames.Add("<Unknown project " + projectIds[i] + ">");
                                results.Add("Failed: Unable to load project");
                            } else {
                                String projectName = manager.GetProjectFullName(project);
                                projectNames.Add(projectName);
                                progressWindow.SetProgress(percentDone, "Updating " + projectName);
                                // Looks up the current user's effective role on this project.
                                // Without Can Change Roles the project is skipped later, though
                                // the desired lists are still built.
                                bool hadPermission = false;
                                using (UserRoleSetWrapper urs = manager.GetEffectiveRole(project, manager.UserName)) {
                                    using (UserRoleWrapper myRole = urs.GetEffectiveRole()) {
                                        if (myRole.CanChangeRoles) {
                                            hadPermission = true;
                                        }
                                    }
                                }
                                // Starts with every current assignee in project order, so the
                                // parallel lists describe the whole assignment and not just the
                                // changed users.
                                List<String> assignees = new List<String>();
                                List<UserRoleWrapper> roles = new List<UserRoleWrapper>();
                                for (int j = 0; j < project.AssigneeCount; j++) {
                                    assignees.Add(project.GetAssignee(j));
                                    // SetPermission replaces roles. A named user gets the shared
                                    // role object; an unnamed user gets a new default role when
                                    // others are made read-only, or else a copy of their current
                                    // role.
                                    if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission) {
                                        if (rolesByUser.ContainsKey(assignees[j])) {
                                            roles.Add(rolesByUser[assignees[j]]);
                                        } else if (makeOthersReadonly) {
                                            roles.Add(new UserRoleWrapper());
                                        } else {
                                            roles.Add(project.GetAssigneeRoleCopy(j));
                                        }
                                    } else if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.AddPermission) {
                                        // AddPermission merges the current role with the requested
                                        // one. The copy is disposed once MergeWith has produced
                                        // its result, and unnamed users keep the copy itself.
                                        UserRoleWrapper roleCopy = project.GetAssigneeRoleCopy(j);
                                        UserRoleWrapper merged;
                                        if (rolesByUser.ContainsKey(assignees[j])) {
                                            merged = roleCopy.MergeWith(rolesByUser[assignees[j]]);
                                            roleCopy.Dispose();
                                        } else {
                                            merged = roleCopy;
                                        }
                                        roles.Add(merged);
                                    } else if (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.RemovePermissions) {
                                        // RemovePermissions keeps only what the current role and
                                        // the requested role share, using Intersect, with the same
                                        // handling of the copy as the merge case.
                                        UserRoleWrapper roleCopy = project.GetAssigneeRoleCopy(j);
                                        UserRoleWrapper intersected;
                                        if (rolesByUser.ContainsKey(assignees[j])) {
                                            intersected = roleCopy.Intersect(rolesByUser[assignees[j]]);
                                            roleCopy.Dispose();
                                        } else {
                                            intersected = roleCopy;
                                        }
                                        roles.Add(intersected);
                                    }
                                }
                                // Named users who are not on the project are appended only for
                                // SetPermission and AddPermission. In RemovePermissions, a key
                                // that is not an assignee of the project is ignored.
                                foreach (string key in rolesByUser.Keys) {
                                    if (!assignees.Contains(key)) {
                                        if ((changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.SetPermission)
                                            || (changeType == ChangePermissionWizardStartWindow.ChangeTypeOption.AddPermission)) {
                                            assignees.Add(key);
                                            roles.Add(rolesByUser[key]);
                                        }
                                    }
                                }

                                // Scans the desired roles. The project must keep at least one user
                                // with Can Evaluate and one with Can Change Roles, or the update
                                // is refused below.
                                bool atLeastOneCanEvaluate = false;
                                bool atLeastOneCanChange = false;
                                for (int j = 0; j < roles.Count; j++) {
                                    if (roles[j].CanEvaluate) {
                                        atLeastOneCanEvaluate = true;
                                    }
                                    if (roles[j].CanChangeRoles) {
                                        atLeastOneCanChange = true;
                                    }
                                }

                                // Detects whether the desired assignment differs. A new assignee
                                // counts as a change at once, and an existing one is compared
                                // through Equals with a fresh copy of their current role.
                                bool anyChange = false;
                                for (int j = 0; j < assignees.Count; j++) {
                                    if (project.GetAssigneeIndex(assignees[j]) != -1) {
                                        using (UserRoleWrapper assigneeRole = project.GetAssigneeRoleCopy(assignees[j])) {
                                            if (!roles[j].Equals(assigneeRole)) {
                                                anyChange = true;
                                                break;
                                            }
                                        }
                                    } else {
                                        anyChange = true;
                                        break;
                                    }
                                }
                                if (!anyChange) {
                                    for (int j = 0; j < project.AssigneeCount; j++) {
                                        if (!assignees.Contains(project.GetAssignee(j))) {
                                            anyChange = true;
                                            break;
                                        }
                                    }
                                }

                                // The checks run in a fixed order, so a project that fails several
                                // reports only the first: permission, then Can Evaluate, then Can
                                // Change Roles, then no change.
                                if (!hadPermission) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Skipped: You do not have permission to change users' permissions and roles on this project.");
                                } else if (!atLeastOneCanEvaluate) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Failed: No remaining user would have Can Evaluate permission.");
                                } else if (!atLeastOneCanChange) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Failed: No remaining user would have Can Change Roles permission.");
                                } else if (!anyChange) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Skipped: Current roles are identical to desired roles.");
                                } else {
                                    // Reassign gets the full assignee list with roles at matching
                                    // indexes. A communication failure is reported as delayed,
                                    // while a request that is too big or any other exception is
                                    // reported as failed; none of them stops the loop.
                                    try {
                                        manager.Reassign(project, assignees.ToArray(), roles.ToArray());
                                        results.Add("Success");
                                    } catch (MRequestTooBigException ex) {
                                        progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Failed");
                                        results.Add("Failed: " + ex.Message);
                                    } catch (MCommunicationException ex) {
                                        progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Action delayed");
                                        results.Add("Delayed (will be updated when server is reachable): " + ex.Message);
                                    } catch (Exception ex) {
                                        progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Failed");
                                        results.Add("Failed: " + ex.Message);
                                    }
                                }
                                // The roles taken from rolesByUser are left alone, because those
                                // objects are shared across projects and disposed by
                                // HandleChangeRoles. All other roles, merged and intersected ones
                                // among them, were created for this project.
                                for (int j = 0; j < roles.Count; j++) {
                                    // The dictionary lookup is tested first, so a user not in
                                    // rolesByUser is disposed without indexing into the
                                    // dictionary.
                                    if (!rolesByUser.ContainsKey(assignees[j]) || !ReferenceEquals(roles[j], rolesByUser[assignees[j]])) {
                                        roles[j].Dispose();
                                    }
                                }
                            } // if project != null
                            // A fixed 100 ms pause follows every project, loaded or not, before
                            // the next cancel check.
                            Thread.Sleep(100);
                        } // using project
                    }
                    // Closing through Invoke runs on the UI thread and ends the modal ShowDialog
                    // below.
                    this.Invoke((MethodInvoker) delegate {
                        progressWindow.Close();
                    });
                });
                workingThread.Start();
                // The worker cannot finish until this thread's message loop handles its Invoke
                // call, and ShowDialog provides that loop.
                if (workingThread.IsAlive) {
                    progressWindow.ShowDialog();
                }
                // Results are shown only after the worker has closed the progress window, so the
                // lists are complete; after a cancel they may hold fewer entries than projectIds.
                using (WizardResultsWindow resultsWindow = new WizardResultsWindow()) {
                    resultsWindow.OwningInterface = owningInterface;
                    resultsWindow.Manager = manager;
                    resultsWindow.SetResults(projectIds, projectNames.ToArray(), results.ToArray());
                    resultsWindow.StartPosition = FormStartPosition.CenterScreen;
                    resultsWindow.ShowDialog();
                }
                // Closes this wizard after the results window, whatever the outcome was.
                Close();
            }
        }

        /// <summary>
        /// Collects the users to remove through MultipleRecipientsWindow, asking again if the
        /// selection includes the current user or is empty. It then picks and confirms projects and
        /// calls RemoveUsers. Cancelling the picker, the filter or the confirmation returns with
        /// this form still open.
        /// </summary>
        private void HandleRemoveUser() {
            MessageBox.Show(this, "Select the user or users from your contact list that you wish to remove.  (The projects to remove these users from will be selected in the next step.)", "Select users", MessageBoxButtons.OK);

            String[] usersToRemove;
            while (true) {
                using (MultipleRecipientsWindow user = new MultipleRecipientsWindow()) {
                    user.Manager = manager;
                    user.StartPosition = FormStartPosition.CenterScreen;
                    user.Text = "Select the user to remove";
                    if (user.ShowDialog() != DialogResult.OK) {
                        return;
                    }
                    usersToRemove = user.GetSelectedEmails();
                    bool removingSelf = false;
                    // An exact string comparison with Manager.UserName decides whether the
                    // self-removal warning appears. Any answer but Yes reopens the picker.
                    for (int i = 0; i < usersToRemove.Length; i++) {
                        if (usersToRemove[i] == Manager.UserName) {
                            removingSelf = true;
                            break;
                        }
                    }
                    if (removingSelf) {
                        DialogResult dialogResult = MessageBox.Show(this, "You have chosen to remove yourself.  You will not be able to undo this change once this wizard is complete.  Are you sure you want to remove yourself from projects?", "Remove yourself?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        if (dialogResult != DialogResult.Yes) {
                            continue;
                        }
                    }
                    // Checked after the self check. An empty selection cannot match the current
                    // user, so only this prompt appears for it; OK reopens the picker and Cancel
                    // leaves.
                    if (usersToRemove.Length == 0) {
                        DialogResult dialogResult = MessageBox.Show(this, "Please select at least one user to remove.", "Select a user", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                        if (dialogResult == DialogResult.Cancel) {
                            return;
                        }
                        continue;
                    }
                }
                break;
            }

            using (ChooseFilterWizardWindow chooseWindow = new ChooseFilterWizardWindow()) {
                chooseWindow.Text = "Remove User " + chooseWindow.Text;
                chooseWindow.OwningInterface = owningInterface;
                chooseWindow.Manager = manager;
                chooseWindow.StartPosition = FormStartPosition.CenterScreen;
                if (chooseWindow.ShowDialog() == DialogResult.OK) {
                    String[] projectIds = chooseWindow.GetSelectedProjectIds();

                    using (ConfirmChangesWindow confirmWindow = new ConfirmChangesWindow()) {
                        // For users A and B and four projects, the text reads "Remove A, B from 4
                        // projects."
                        string message = "Remove ";
                        for (int i = 0; i < usersToRemove.Length; i++) {
                            message += usersToRemove[i];
                            if (i != usersToRemove.Length - 1) {
                                message += ", ";
                            }
                        }
                        message += " from " + projectIds.Length + " projects.";
                        confirmWindow.Description = message;
                        if (confirmWindow.ShowDialog() == DialogResult.OK) {
                            RemoveUsers(usersToRemove, projectIds);
                        }
                    } // using confirmWindow
                } // if done name window
            } // using chooseWindow
        }

        /// <summary>
        /// Follows the same worker pattern as ChangeRoles. Each project keeps its full assignee
        /// list, and every user in usersToRemove gets a new default UserRoleWrapper in place of a
        /// copy of their role. Outcomes go to the same results window, and this form closes
        /// afterwards.
        /// </summary>
        private void RemoveUsers(String[] usersToRemove, String[] projectIds) {
            // Copied into a List so that each assignee can be tested with Contains.
            List<String> toRemove = new List<string>(usersToRemove);

            using (WizardProgressWindow progressWindow = new WizardProgressWindow()) {
                progressWindow.CancelClicked += new EventHandler(this.progressWindow_CancelClicked);
                Thread workingThread;
                List<String> projectNames = new List<String>();
                List<String> results = new List<String>();

                workingThread = new Thread(delegate() {
                    for (int i = 0; i < projectIds.Length; i++) {
                        using (new MSync(workCanceledLock, "ChooseWizardWindow.RemoveUsers")) {
                            if (workCanceled) {
                                break;
                            }
                        }
                        while (progressWindow.Paused) {
                            Thread.Sleep(10);
                        }
                        // Same truncated percentage as in ChangeRoles: projects done before this
                        // one, times 100, divided by the total.
                        int percentDone = (int)(i * 100.0f / projectIds.Length);
                        using (ProjectWrapper project = manager.GetProjectByID(projectIds[i])) {
                            if (project == null) {
                                progressWindow.SetProgress(percentDone, "Could not load project " + projectIds[i]);
                                // Unlike in ChangeRoles, this placeholder name does not include
                                // the project ID.
                                projectNames.Add("<Unknown project>");
                                results.Add("Failed: Unable to load project");
                            } else {
                                String projectName = manager.GetProjectFullName(project);
                                projectNames.Add(projectName);
                                progressWindow.SetProgress(percentDone, "Updating " + projectName);
                                bool hadPermission = false;
                                using (UserRoleSetWrapper urs = manager.GetEffectiveRole(project, manager.UserName)) {
                                    using (UserRoleWrapper myRole = urs.GetEffectiveRole()) {
                                        if (myRole.CanChangeRoles) {
                                            hadPermission = true;
                                        }
                                    }
                                }
                                // Becomes true only if at least one listed user is currently
                                // assigned; otherwise the project is skipped as not affected.
                                bool changedAnyone = false;
                                string[] assignees = new string[project.AssigneeCount];
                                UserRoleWrapper[] roles = new UserRoleWrapper[project.AssigneeCount];
                                for (int j = 0; j < project.AssigneeCount; j++) {
                                    assignees[j] = project.GetAssignee(j);
                                    // Removal is expressed by assigning a new default role while
                                    // the user stays in the list passed to Reassign.
                                    if (toRemove.Contains(assignees[j])) {
                                        roles[j] = new UserRoleWrapper();
                                        changedAnyone = true;
                                    } else {
                                        roles[j] = project.GetAssigneeRoleCopy(j);
                                    }
                                }

                                bool atLeastOneCanEvaluate = false;
                                bool atLeastOneCanChange = false;
                                for (int j = 0; j < roles.Length; j++) {
                                    if (roles[j].CanEvaluate) {
                                        atLeastOneCanEvaluate = true;
                                    }
                                    if (roles[j].CanChangeRoles) {
                                        atLeastOneCanChange = true;
                                    }
                                }

                                // Unlike in ChangeRoles, the not-affected check comes first. A
                                // project that none of the users belong to reports that reason
                                // even when the current user lacks permission.
                                if (!changedAnyone) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Skipped: No user being removed has access to this project.");
                                } else if (!hadPermission) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Skipped: You do not have permission to change users' permissions and roles on this project.");
                                } else if (!atLeastOneCanEvaluate) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Failed: No remaining user would have Can Evaluate permission.");
                                } else if (!atLeastOneCanChange) {
                                    progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Will not update");
                                    results.Add("Failed: No remaining user would have Can Change Roles permission.");
                                } else {
                                    try {
                                        // The arrays go to Reassign as built, with exactly one
                                        // entry per current assignee and no users added.
                                        manager.Reassign(project, assignees, roles);
                                        results.Add("Success");
                                    } catch (MRequestTooBigException ex) {
                                        progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Failed");
                                        results.Add("Failed: " + ex.Message);
                                    } catch (MCommunicationException ex) {
                                        progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Action delayed");
                                        results.Add("Delayed (will be updated when server is reachable): " + ex.Message);
                                    } catch (Exception ex) {
                                        progressWindow.SetProgress(percentDone, "Updating " + projectName + ": Failed");
                                        results.Add("Failed: " + ex.Message);
                                    }
                                }
                                // Every role in this array was created for this project, so all
                                // are disposed, including when the update was skipped or failed.
                                for (int j = 0; j < roles.Length; j++) {
                                    roles[j].Dispose();
                                }
                            } // if project != null
                            Thread.Sleep(100);
                        } // using project
                    }
                    this.Invoke((MethodInvoker) delegate {
                        progressWindow.Close();
                    });
                });
                workingThread.Start();
                if (workingThread.IsAlive) {
                    progressWindow.ShowDialog();
                }
                using (WizardResultsWindow resultsWindow = new WizardResultsWindow()) {
                    resultsWindow.OwningInterface = owningInterface;
                    resultsWindow.Manager = manager;
                    resultsWindow.SetResults(projectIds, projectNames.ToArray(), results.ToArray());
                    resultsWindow.StartPosition = FormStartPosition.CenterScreen;
                    resultsWindow.ShowDialog();
                }
                Close();
            }
        }

        /// <summary>
        /// Runs on the UI thread when the progress window raises CancelClicked. It only sets the
        /// flag under the shared MSync lock and leaves the worker to stop before its next project.
        /// </summary>
        private void progressWindow_CancelClicked(object sender, EventArgs e) {
            using (new MSync(workCanceledLock, "ChooseWizardWindow.progressWindow_CancelClicked")) {
                workCanceled = true;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseUsersAndRolesWizardWindow));
            this.floodlightPicture = new System.Windows.Forms.PictureBox();
            this.changeRolesOption = new System.Windows.Forms.RadioButton();
            this.titleLabel = new System.Windows.Forms.Label();
            this.removeUserOption = new System.Windows.Forms.RadioButton();
            this.nextButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.floodlightPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ((System.ComponentModel.ISupportInitialize)(this.floodlightPicture)).BeginInit();
            this.SuspendLayout();
            //
            // floodlightPicture
            //
            this.floodlightPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.floodlightPicture.Location = new System.Drawing.Point(47, 12);
            this.floodlightPicture.Name = "floodlightPicture";
            this.floodlightPicture.Size = new System.Drawing.Size(65, 62);
            this.floodlightPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.floodlightPicture.TabIndex = 10;
            this.floodlightPicture.TabStop = false;
            //
            // changeRolesOption
            //
            this.changeRolesOption.AutoSize = true;
            this.changeRolesOption.Location = new System.Drawing.Point(121, 183);
            this.changeRolesOption.Name = "changeRolesOption";
            this.changeRolesOption.Size = new System.Drawing.Size(313, 30);
            this.changeRolesOption.TabIndex = 9;
            this.changeRolesOption.TabStop = true;
            this.changeRolesOption.Text = "Change project\'s permission\'s and roles\r\nUse when reassigning who handles whole " +
                "classes of projects";
            this.changeRolesOption.UseVisualStyleBackColor = true;
            //
            // titleLabel
            //
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(118, 24);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(348, 39);
            this.titleLabel.TabIndex = 8;
            this.titleLabel.Text = "User Permission Change Wizards\r\nNote - Only projects on which you have the abilit" +
                "y to change permissions\r\nand roles will be changed.";
            //
            // removeUserOption
            //
            this.removeUserOption.AutoSize = true;
            this.removeUserOption.Location = new System.Drawing.Point(120, 128);
            this.removeUserOption.Name = "removeUserOption";
            this.removeUserOption.Size = new System.Drawing.Size(248, 30);
            this.removeUserOption.TabIndex = 6;
            this.removeUserOption.TabStop = true;
            this.removeUserOption.Text = "Remove a user\r\nUseful when an employee leaves the company.";
            this.removeUserOption.UseVisualStyleBackColor = true;
            //
            // nextButton
            //
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(389, 342);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(75, 23);
            this.nextButton.TabIndex = 12;
            this.nextButton.Text = "Next >>";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(470, 342);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // ChooseUsersAndRolesWizardWindow
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(557, 377);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.floodlightPicture);
            this.Controls.Add(this.changeRolesOption);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.removeUserOption);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChooseUsersAndRolesWizardWindow";
            this.Text = "Users and Roles Wizards";
            ((System.ComponentModel.ISupportInitialize)(this.floodlightPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Designer-created controls. Code reads only the two radio buttons, in nextButton_Click,
        /// and the constructor replaces floodlightPicture's image.
        /// </summary>
        private System.Windows.Forms.PictureBox floodlightPicture;
        private System.Windows.Forms.RadioButton changeRolesOption;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.RadioButton removeUserOption;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
