/*
 * A dialog for managing one group's members through the manager wrapper. Setting both Manager and
 * GroupName, in either order, loads the group into two lists: active members and pending
 * invitations. Selecting a member shows that member's privileges as check boxes. Each check box
 * change is written back to the server right away, and the box reverts if the write fails. The
 * changesMadeByUser flag tells the CheckedChanged handlers apart from the code's own changes, so
 * loading or reverting a box never triggers another save.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Groups {
	///<summary>The window in which the user manages a group's members (addition of members,
	///invitations, privileges, and deletion of members).</summary>
	public partial class ManageGroupWindow : Form {
		/// <summary>
		/// When false, the CheckedChanged handlers skip saving. Code that sets check boxes itself
		/// clears this flag first and restores it afterwards.
		/// </summary>
		private bool changesMadeByUser = true;
		/// <summary>
		/// True only when the signed-in user (manager.UserName) is an active member with
		/// CanChangeUsers. It decides whether the invite button and the privilege controls become
		/// enabled.
		/// </summary>
		private bool canChangeUsers;

		///<summary>Creates a new instance of the group manager window.</summary>
		public ManageGroupWindow() {
			InitializeComponent();
			// Replaces the icon that InitializeComponent loaded from resources.
			Icon = GlobalIcons.WindowIcon;
			// Everything that acts on a selection or needs the user's permissions starts disabled.
			// PopulateMembers and the selection handlers enable these controls later.
			cancelInvitationButton.Enabled = false;
			inviteNewMemberButton.Enabled = false;
			foreach (Control c in privsPanel.Controls) {
				c.Enabled = false;
			}
		}

		#region Public Properties

		///<summary>Gets or sets the groupname to be managed.</summary>
		public string GroupName {
			get { return groupNameLabel.Text; }
			set {
				groupNameLabel.Text = value;
				// Reloads the lists with the new name. Nothing is loaded until Manager is also
				// set.
				PopulateMembers();
			}
		}

		private MiddleManagerWrapper.ManagerWrapper manager;

		///<summary>Gets or sets the Manager object to be used to communicate with the middlemanager server.</summary>
		public MiddleManagerWrapper.ManagerWrapper Manager {
			get { return manager; }
			// Both setters call PopulateMembers, so the second of the two assignments is the one
			// that actually loads data.
			set { manager = value;PopulateMembers(); }
		}
		#endregion

		///<summary>Populates the lists of current memebers and outstanding invitations.</summary>
		private void PopulateMembers() {
			changesMadeByUser = false;
			// "..." is the label's initial text, so this guard skips loading until a real group
			// name has been assigned.
			if (Manager != null && GroupName != "...") {
				// Reset before the scan, so a stale true from an earlier group cannot carry over
				// when the current user is not an authorised member of this one.
				canChangeUsers = false;
				inviteNewMemberButton.Enabled = false;
				currentMembersBox.SelectedIndices.Clear();
				currentMembersBox.Items.Clear();
				outstandingInvitationsBox.SelectedIndices.Clear();
				outstandingInvitationsBox.Items.Clear();
				// Fetches a fresh copy of the group and disposes it once both lists are filled.
				using(MiddleManagerWrapper.UserGroupWrapper usg = manager.GetUserGroup(GroupName)) {
					for (int i = 0;i<usg.MemberCount;i++) {
						MiddleManagerWrapper.GroupMemberWrapper g = usg.GetMember(i);
						// Only Active members are listed. Their permissions are checked only when
						// the email matches the signed-in user name.
						if (g.Status == MiddleManagerWrapper.GroupMemberWrapper.MemberStatus.Active) {
							if (g.Email == manager.UserName && g.CanChangeUsers) {
								canChangeUsers = true;
								inviteNewMemberButton.Enabled = true;
							}
							currentMembersBox.Items.Add(g.Email);
						}
						// A pending invitation is a member who is Invited and still Inactive. A
						// member who matches neither test appears in neither list.
						if (g.InvitationStatus == MiddleManagerWrapper.GroupMemberWrapper.MemberInvitationStatus.Invited &&
						    g.Status == MiddleManagerWrapper.GroupMemberWrapper.MemberStatus.Inactive) {
							outstandingInvitationsBox.Items.Add(g.Email);
						}
					}
				}
				currentMembersBox.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
				outstandingInvitationsBox.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			}
			changesMadeByUser = true;
		}

		///<summary>Opens a dialog box to request the email address of the new group member.</summary>
		private void inviteNewMemberButton_Click(object sender, EventArgs e) {
			string email = "";
			bool retry = true;
			// Loops so a failed invitation reopens the dialog with the address already filled in.
			// Succeeding or cancelling the dialog ends the loop.
			while (retry)
			{
				using (InviteNewMemberWindow inmw = new InviteNewMemberWindow()) {
					inmw.EmailToInvite = email;
					inmw.StartPosition = FormStartPosition.CenterScreen;
					if(inmw.ShowDialog() == DialogResult.OK) {
						// Kept so that the next pass of the loop can prefill the same address
						// after an error.
						email = inmw.EmailToInvite;
						try {
							this.Cursor = Cursors.WaitCursor;
							manager.InviteToGroup(GroupName, inmw.EmailToInvite);
							PopulateMembers();
							retry = false;
						} catch(MiddleManagerWrapper.MCommunicationException ex) {
							MessageBox.Show(this, "The user could not be invited:\n\n" + ex.Message, "Invite error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						} finally {
							this.Cursor = Cursors.Default;
						}
					} else {
						retry = false;
					}
				}
			}
		}

		///<summary>Populates the settings of the selected user in all the privileges fields.</summary>
		private void currentMembersBox_SelectedIndexChanged(object sender, EventArgs e) {
			changesMadeByUser = false;
			// With nothing selected, every privilege control is disabled and unchecked. The flag
			// stays cleared, so unchecking here saves nothing.
			if(currentMembersBox.SelectedIndices.Count == 0) {
				foreach (Control c in privsPanel.Controls) {
					c.Enabled = false;
					CheckBox cb = c as CheckBox;
					if(cb != null) {
						cb.Checked = false;
					}
				}
			} else {
				foreach (Control c in privsPanel.Controls) {
					// Controls become enabled only for a user who may change users. Everyone else
					// still sees the selected member's values, but in disabled controls.
					if(canChangeUsers) {
						c.Enabled = true;
					}
					CheckBox cb = c as CheckBox;
					if(cb != null) {
						cb.Checked = false;
					}
				}
				using(MiddleManagerWrapper.UserGroupWrapper usg = manager.GetUserGroup(GroupName)) {
					// Looks the member up by the email shown in the row. If the lookup returns -1,
					// all boxes stay unchecked.
					int i = usg.GetMemberIndex(currentMembersBox.SelectedItems[0].SubItems[0].Text);
					if(i > -1) {
						MiddleManagerWrapper.GroupMemberWrapper gm = usg.GetMember(i);
						canChangeContactsBox.Checked = gm.CanChangeContacts;
						canChangePreferencesBox.Checked = gm.CanChangePreferences;
						canChangeResourcesBox.Checked = gm.CanChangeResources;
						canChangeUsersBox.Checked = gm.CanChangeUsers;
						updateProjectTypesBox.Checked = gm.CanUpdateProjectTemplate;
						updateReportsBox.Checked = gm.CanChangeReports;
						updateAssigneeGroups.Checked = gm.CanChangeAssigneeGroups;
					}
				}
			}
			changesMadeByUser = true;
		}

		///<summary>Enables the cancel button only when an invitation has been selected.</summary>
		private void outstandingInvitationsBox_SelectedIndexChanged(object sender, EventArgs e) {
			if(outstandingInvitationsBox.SelectedIndices.Count == 0) {
				cancelInvitationButton.Enabled = false;
				return;
			}
			cancelInvitationButton.Enabled = true;
		}

		///<summary>Removes the selected user from this group.</summary>
		private void removeUserFromGroupButton_Click(object sender, EventArgs e) {
			if(MessageBox.Show(this, "Are you sure you want to remove this group member?",
			                   "Are you sure?", MessageBoxButtons.YesNo,
			                   MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
				try {
					this.Cursor = Cursors.WaitCursor;
					manager.RemoveUserFromGroup(currentMembersBox.SelectedItems[0].SubItems[0].Text,
					                            GroupName);
					PopulateMembers();
				} catch (MiddleManagerWrapper.MCommunicationException ex) {
					MessageBox.Show(this, "The change could not be made.  The error was:\n\n" + ex.Message,
					                "Could not remove group member.", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} finally {
					this.Cursor = Cursors.Default;
				}
			}
		}
		
		/// <summary>
		/// Writes all seven check box states onto the selected member of a freshly fetched group,
		/// then sends the whole group to the server. It returns false if the member is no longer
		/// found or the server call fails, and callers use that to undo the change. It needs a
		/// selected row in currentMembersBox.
		/// </summary>
		private bool SaveCurrentSelections() {
			using(MiddleManagerWrapper.UserGroupWrapper usg = manager.GetUserGroup(GroupName)) {
				int i = usg.GetMemberIndex(currentMembersBox.SelectedItems[0].SubItems[0].Text);
				// The member may have been removed since the list was loaded. Nothing is sent in
				// that case.
				if(i == -1) { return false; }
				MiddleManagerWrapper.GroupMemberWrapper gm = usg.GetMember(i);
				gm.CanChangeContacts = canChangeContactsBox.Checked;
				gm.CanChangePreferences = canChangePreferencesBox.Checked;
				gm.CanChangeResources = canChangeResourcesBox.Checked;
				gm.CanChangeUsers = canChangeUsersBox.Checked;
				gm.CanUpdateProjectTemplate = updateProjectTypesBox.Checked;
				gm.CanChangeReports = updateReportsBox.Checked;
				gm.CanChangeAssigneeGroups = updateAssigneeGroups.Checked;
				try {
					this.Cursor = Cursors.WaitCursor;
					manager.UpdateGroupMembers(GroupName, usg);
				} catch (MiddleManagerWrapper.MCommunicationException ex) {
					MessageBox.Show(this, "The change could not be made.  The error was:\n\n" + ex.Message, "Error",
					                MessageBoxButtons.OK, MessageBoxIcon.Error);
					// The error has already been shown to the user. Returning false lets the
					// calling handler put its box back.
					return false;
				} finally {
					this.Cursor = Cursors.Default;
				}
				return true;
			}
		}

		#region CHECK BOXES VALUE CHANGE
		///<summary>Updates the server whenever the status of the canChangeUsers
		///has changed in the interface.</summary>
		private void canChangeUsersBox_CheckedChanged(object sender, EventArgs e) {
			if (changesMadeByUser) {
				// Unchecking this box for your own row asks for confirmation. Answering No or
				// Cancel re-checks it with the flag cleared, so nothing is saved.
				if(!canChangeUsersBox.Checked && manager.UserName == currentMembersBox.SelectedItems[0].SubItems[0].Text) {
					if(MessageBox.Show(this, "This will remove your remove your ability to change permissions.  If you continue you will not be able to undo this change.  Continue?",
					                   "Remove change users permission?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) {
						changesMadeByUser = false;
						canChangeUsersBox.Checked = true;
						changesMadeByUser = true;
						return;
					}
				}
				if(!SaveCurrentSelections()) {
					changesMadeByUser = false;
					// A failed save flips the box back. For example, if a save after unchecking
					// fails, the box becomes checked again. The flag is cleared around the flip so
					// it does not fire a second save.
					canChangeUsersBox.Checked = !canChangeUsersBox.Checked;
					changesMadeByUser = true;
				}
			}
		}
		///<summary>Updates the server whenever the status of the canChangeResources
		///has changed in the interface.</summary>
		private void canChangeResourcesBox_CheckedChanged(object sender, EventArgs e) {
			// Same pattern in each handler below: save only for user-made changes, and revert the
			// box on failure.
			if (changesMadeByUser && !SaveCurrentSelections()) {
				changesMadeByUser = false;
				canChangeResourcesBox.Checked = !canChangeResourcesBox.Checked;
				changesMadeByUser = true;
			}
		}
		///<summary>Updates the server whenever the status of the canChangePreferences
		///has changed in the interface.</summary>
		private void canChangePreferencesBox_CheckedChanged(object sender, EventArgs e) {
			if (changesMadeByUser && !SaveCurrentSelections()) {
				changesMadeByUser = false;
				canChangePreferencesBox.Checked = !canChangePreferencesBox.Checked;
				changesMadeByUser = true;
			}
		}
		///<summary>Updates the server whenever the status of the canChangeContacts
		///has changed in the interface.</summary>
		private void canChangeContactsBox_CheckedChanged(object sender, EventArgs e) {
			if (changesMadeByUser && !SaveCurrentSelections()) {
				changesMadeByUser = false;
				canChangeContactsBox.Checked = !canChangeContactsBox.Checked;
				changesMadeByUser = true;
			}
		}
		///<summary>Updates the server whenever the status of the updateProjectTemplate
		///has changed in the interface.</summary>
		private void updateProjectTypesBox_CheckedChanged(object sender, EventArgs e) {
			if (changesMadeByUser && !SaveCurrentSelections()) {
				changesMadeByUser = false;
				updateProjectTypesBox.Checked = !updateProjectTypesBox.Checked;
				changesMadeByUser = true;
			}
		}
		///<summary>Updates the server whenever the status of the updateAssigneeGroups
		///has changed in the interface.</summary>
		private void updateAssigneeGroups_CheckedChanged(object sender, EventArgs e) {
			if (changesMadeByUser && !SaveCurrentSelections()) {
				changesMadeByUser = false;
				updateAssigneeGroups.Checked = !updateAssigneeGroups.Checked;
				changesMadeByUser = true;
			}
		}
		///<summary>Updates the server whenever the status of the updateReports
		///has changed in the interface.</summary>
		private void updateReportsBox_CheckedChanged(object sender, EventArgs e) {
			if (changesMadeByUser && !SaveCurrentSelections()) {
				changesMadeByUser = false;
				updateReportsBox.Checked = !updateReportsBox.Checked;
				changesMadeByUser = true;
			}
		}
		#endregion

		///<summary>Close the group management window.</summary>
		private void closeButton_Click(object sender, EventArgs e) {
			// Close also serves as the form's CancelButton, so Escape closes the window the same
			// way.
			this.Close();
		}

		///<summary>Cancels the currently selected invitation.</summary>
		private void cancelInvitationButton_Click(object sender, EventArgs e) {
			if(MessageBox.Show(this, "Are you sure you want to remove this users's invitation?",
			                   "Are you sure?", MessageBoxButtons.YesNo,
			                   MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
				try {
					this.Cursor = Cursors.WaitCursor;
					// Invitations are cancelled with the same removal call used for members,
					// passing the invited email. The list is then reloaded so the entry
					// disappears.
					manager.RemoveUserFromGroup(outstandingInvitationsBox.SelectedItems[0].Text,
					                            GroupName);
					PopulateMembers();
				} catch (MiddleManagerWrapper.MCommunicationException ex) {
					MessageBox.Show(this, "The change could not be made.  The error was:\n\n" + ex.Message,
					                "Could not remove invitation.", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} finally {
					this.Cursor = Cursors.Default;
				}
			}
		}
	}
}
