using System;
using System.Windows.Forms;

namespace BriroLin.Groups
{
partial class ManageGroupWindow
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if(disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	
	/// <summary>
	/// This method is required for Windows Forms designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageGroupWindow));
		this.closeButton = new System.Windows.Forms.Button();
		this.currentMembersBox = new System.Windows.Forms.ListView();
		this.memberHeader = new System.Windows.Forms.ColumnHeader();
		this.currentMembersLabel = new System.Windows.Forms.Label();
		this.groupLabel = new System.Windows.Forms.Label();
		this.groupNameLabel = new System.Windows.Forms.Label();
		this.privsPanel = new System.Windows.Forms.Panel();
		this.updateAssigneeGroups = new System.Windows.Forms.CheckBox();
		this.updateReportsBox = new System.Windows.Forms.CheckBox();
		this.removeUserFromGroupButton = new System.Windows.Forms.Button();
		this.canChangeContactsBox = new System.Windows.Forms.CheckBox();
		this.canChangePreferencesBox = new System.Windows.Forms.CheckBox();
		this.canChangeResourcesBox = new System.Windows.Forms.CheckBox();
		this.canChangeUsersBox = new System.Windows.Forms.CheckBox();
		this.updateProjectTypesBox = new System.Windows.Forms.CheckBox();
		this.outstandingInvitationsBox = new System.Windows.Forms.ListView();
		this.invitedUserHeader = new System.Windows.Forms.ColumnHeader();
		this.outstandingInvitationsLabel = new System.Windows.Forms.Label();
		this.inviteNewMemberButton = new System.Windows.Forms.Button();
		this.cancelInvitationButton = new System.Windows.Forms.Button();
		this.privsPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// closeButton
		// 
		this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.closeButton.Location = new System.Drawing.Point(532, 342);
		this.closeButton.Name = "closeButton";
		this.closeButton.Size = new System.Drawing.Size(75, 23);
		this.closeButton.TabIndex = 0;
		this.closeButton.Text = "Close";
		this.closeButton.UseVisualStyleBackColor = true;
		this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
		// 
		// currentMembersBox
		// 
		this.currentMembersBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)));
		this.currentMembersBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.memberHeader});
		this.currentMembersBox.FullRowSelect = true;
		this.currentMembersBox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.currentMembersBox.HideSelection = false;
		this.currentMembersBox.Location = new System.Drawing.Point(15, 49);
		this.currentMembersBox.MultiSelect = false;
		this.currentMembersBox.Name = "currentMembersBox";
		this.currentMembersBox.Size = new System.Drawing.Size(248, 137);
		this.currentMembersBox.TabIndex = 2;
		this.currentMembersBox.UseCompatibleStateImageBehavior = false;
		this.currentMembersBox.View = System.Windows.Forms.View.Details;
		this.currentMembersBox.SelectedIndexChanged += new System.EventHandler(this.currentMembersBox_SelectedIndexChanged);
		// 
		// memberHeader
		// 
		this.memberHeader.Text = "User";
		// 
		// currentMembersLabel
		// 
		this.currentMembersLabel.AutoSize = true;
		this.currentMembersLabel.Location = new System.Drawing.Point(12, 33);
		this.currentMembersLabel.Name = "currentMembersLabel";
		this.currentMembersLabel.Size = new System.Drawing.Size(87, 13);
		this.currentMembersLabel.TabIndex = 3;
		this.currentMembersLabel.Text = "Current Members";
		// 
		// groupLabel
		// 
		this.groupLabel.AutoSize = true;
		this.groupLabel.Location = new System.Drawing.Point(12, 9);
		this.groupLabel.Name = "groupLabel";
		this.groupLabel.Size = new System.Drawing.Size(39, 13);
		this.groupLabel.TabIndex = 4;
		this.groupLabel.Text = "Group:";
		// 
		// groupNameLabel
		// 
		this.groupNameLabel.AutoSize = true;
		this.groupNameLabel.UseMnemonic = false;
		this.groupNameLabel.Location = new System.Drawing.Point(57, 9);
		this.groupNameLabel.Name = "groupNameLabel";
		this.groupNameLabel.Size = new System.Drawing.Size(16, 13);
		this.groupNameLabel.TabIndex = 5;
		this.groupNameLabel.Text = "...";
		// 
		// privsPanel
		// 
		this.privsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)));
		this.privsPanel.AutoScroll = true;
		this.privsPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.privsPanel.Controls.Add(this.updateAssigneeGroups);
		this.privsPanel.Controls.Add(this.updateReportsBox);
		this.privsPanel.Controls.Add(this.removeUserFromGroupButton);
		this.privsPanel.Controls.Add(this.canChangeContactsBox);
		this.privsPanel.Controls.Add(this.canChangePreferencesBox);
		this.privsPanel.Controls.Add(this.canChangeResourcesBox);
		this.privsPanel.Controls.Add(this.canChangeUsersBox);
		this.privsPanel.Controls.Add(this.updateProjectTypesBox);
		this.privsPanel.Location = new System.Drawing.Point(269, 49);
		this.privsPanel.Name = "privsPanel";
		this.privsPanel.Size = new System.Drawing.Size(338, 287);
		this.privsPanel.TabIndex = 6;
		// 
		// updateAssigneeGroups
		// 
		this.updateAssigneeGroups.AutoSize = true;
		this.updateAssigneeGroups.Location = new System.Drawing.Point(3, 141);
		this.updateAssigneeGroups.Name = "updateAssigneeGroups";
		this.updateAssigneeGroups.Size = new System.Drawing.Size(149, 17);
		this.updateAssigneeGroups.TabIndex = 8;
		this.updateAssigneeGroups.Text = "Can Edit Assignee Groups";
		this.updateAssigneeGroups.UseVisualStyleBackColor = true;
		this.updateAssigneeGroups.CheckedChanged += new System.EventHandler(this.updateAssigneeGroups_CheckedChanged);
		// 
		// updateReportsBox
		// 
		this.updateReportsBox.AutoSize = true;
		this.updateReportsBox.Location = new System.Drawing.Point(3, 118);
		this.updateReportsBox.Name = "updateReportsBox";
		this.updateReportsBox.Size = new System.Drawing.Size(106, 17);
		this.updateReportsBox.TabIndex = 7;
		this.updateReportsBox.Text = "Can Edit Reports";
		this.updateReportsBox.UseVisualStyleBackColor = true;
		this.updateReportsBox.CheckedChanged += new System.EventHandler(this.updateReportsBox_CheckedChanged);
		// 
		// removeUserFromGroupButton
		// 
		this.removeUserFromGroupButton.Location = new System.Drawing.Point(3, 170);
		this.removeUserFromGroupButton.Name = "removeUserFromGroupButton";
		this.removeUserFromGroupButton.Size = new System.Drawing.Size(158, 23);
		this.removeUserFromGroupButton.TabIndex = 6;
		this.removeUserFromGroupButton.Text = "Remove User From Group";
		this.removeUserFromGroupButton.UseVisualStyleBackColor = true;
		this.removeUserFromGroupButton.Click += new System.EventHandler(this.removeUserFromGroupButton_Click);
		// 
		// canChangeContactsBox
		// 
		this.canChangeContactsBox.AutoSize = true;
		this.canChangeContactsBox.Location = new System.Drawing.Point(3, 72);
		this.canChangeContactsBox.Name = "canChangeContactsBox";
		this.canChangeContactsBox.Size = new System.Drawing.Size(111, 17);
		this.canChangeContactsBox.TabIndex = 4;
		this.canChangeContactsBox.Text = "Can Edit Contacts";
		this.canChangeContactsBox.UseVisualStyleBackColor = true;
		this.canChangeContactsBox.CheckedChanged += new System.EventHandler(this.canChangeContactsBox_CheckedChanged);
		// 
		// canChangePreferencesBox
		// 
		this.canChangePreferencesBox.AutoSize = true;
		this.canChangePreferencesBox.Location = new System.Drawing.Point(3, 49);
		this.canChangePreferencesBox.Name = "canChangePreferencesBox";
		this.canChangePreferencesBox.Size = new System.Drawing.Size(158, 17);
		this.canChangePreferencesBox.TabIndex = 3;
		this.canChangePreferencesBox.Text = "Can Edit Group Preferences";
		this.canChangePreferencesBox.UseVisualStyleBackColor = true;
		this.canChangePreferencesBox.CheckedChanged += new System.EventHandler(this.canChangePreferencesBox_CheckedChanged);
		// 
		// canChangeResourcesBox
		// 
		this.canChangeResourcesBox.AutoSize = true;
		this.canChangeResourcesBox.Location = new System.Drawing.Point(3, 26);
		this.canChangeResourcesBox.Name = "canChangeResourcesBox";
		this.canChangeResourcesBox.Size = new System.Drawing.Size(120, 17);
		this.canChangeResourcesBox.TabIndex = 2;
		this.canChangeResourcesBox.Text = "Can Edit Resources";
		this.canChangeResourcesBox.UseVisualStyleBackColor = true;
		this.canChangeResourcesBox.CheckedChanged += new System.EventHandler(this.canChangeResourcesBox_CheckedChanged);
		// 
		// canChangeUsersBox
		// 
		this.canChangeUsersBox.AutoSize = true;
		this.canChangeUsersBox.Location = new System.Drawing.Point(3, 3);
		this.canChangeUsersBox.Name = "canChangeUsersBox";
		this.canChangeUsersBox.Size = new System.Drawing.Size(226, 17);
		this.canChangeUsersBox.TabIndex = 1;
		this.canChangeUsersBox.Text = "Can Change Group Users and Permissions";
		this.canChangeUsersBox.UseVisualStyleBackColor = true;
		this.canChangeUsersBox.CheckedChanged += new System.EventHandler(this.canChangeUsersBox_CheckedChanged);
		// 
		// updateProjectTypesBox
		// 
		this.updateProjectTypesBox.AutoSize = true;
		this.updateProjectTypesBox.Location = new System.Drawing.Point(3, 95);
		this.updateProjectTypesBox.Name = "updateProjectTypesBox";
		this.updateProjectTypesBox.Size = new System.Drawing.Size(134, 17);
		this.updateProjectTypesBox.TabIndex = 5;
		this.updateProjectTypesBox.Text = "Can Edit Project Types";
		this.updateProjectTypesBox.UseVisualStyleBackColor = true;
		this.updateProjectTypesBox.CheckedChanged += new System.EventHandler(this.updateProjectTypesBox_CheckedChanged);
		// 
		// outstandingInvitationsBox
		// 
		this.outstandingInvitationsBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.outstandingInvitationsBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.invitedUserHeader});
		this.outstandingInvitationsBox.FullRowSelect = true;
		this.outstandingInvitationsBox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.outstandingInvitationsBox.Location = new System.Drawing.Point(15, 242);
		this.outstandingInvitationsBox.MultiSelect = false;
		this.outstandingInvitationsBox.Name = "outstandingInvitationsBox";
		this.outstandingInvitationsBox.Size = new System.Drawing.Size(248, 94);
		this.outstandingInvitationsBox.TabIndex = 7;
		this.outstandingInvitationsBox.UseCompatibleStateImageBehavior = false;
		this.outstandingInvitationsBox.View = System.Windows.Forms.View.Details;
		this.outstandingInvitationsBox.SelectedIndexChanged += new System.EventHandler(this.outstandingInvitationsBox_SelectedIndexChanged);
		// 
		// invitedUserHeader
		// 
		this.invitedUserHeader.Text = "User";
		// 
		// outstandingInvitationsLabel
		// 
		this.outstandingInvitationsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.outstandingInvitationsLabel.AutoSize = true;
		this.outstandingInvitationsLabel.Location = new System.Drawing.Point(12, 226);
		this.outstandingInvitationsLabel.Name = "outstandingInvitationsLabel";
		this.outstandingInvitationsLabel.Size = new System.Drawing.Size(115, 13);
		this.outstandingInvitationsLabel.TabIndex = 8;
		this.outstandingInvitationsLabel.Text = "Outstanding Invitations";
		// 
		// inviteNewMemberButton
		// 
		this.inviteNewMemberButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.inviteNewMemberButton.Location = new System.Drawing.Point(134, 192);
		this.inviteNewMemberButton.Name = "inviteNewMemberButton";
		this.inviteNewMemberButton.Size = new System.Drawing.Size(129, 23);
		this.inviteNewMemberButton.TabIndex = 9;
		this.inviteNewMemberButton.Text = "Invite New Member...";
		this.inviteNewMemberButton.UseVisualStyleBackColor = true;
		this.inviteNewMemberButton.Click += new System.EventHandler(this.inviteNewMemberButton_Click);
		// 
		// cancelInvitationButton
		// 
		this.cancelInvitationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.cancelInvitationButton.Location = new System.Drawing.Point(134, 342);
		this.cancelInvitationButton.Name = "cancelInvitationButton";
		this.cancelInvitationButton.Size = new System.Drawing.Size(129, 23);
		this.cancelInvitationButton.TabIndex = 10;
		this.cancelInvitationButton.Text = "Cancel Invitation";
		this.cancelInvitationButton.UseVisualStyleBackColor = true;
		this.cancelInvitationButton.Click += new System.EventHandler(this.cancelInvitationButton_Click);
		// 
		// ManageGroupWindow
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.closeButton;
		this.ClientSize = new System.Drawing.Size(619, 377);
		this.Controls.Add(this.cancelInvitationButton);
		this.Controls.Add(this.inviteNewMemberButton);
		this.Controls.Add(this.outstandingInvitationsLabel);
		this.Controls.Add(this.outstandingInvitationsBox);
		this.Controls.Add(this.privsPanel);
		this.Controls.Add(this.groupNameLabel);
		this.Controls.Add(this.groupLabel);
		this.Controls.Add(this.currentMembersLabel);
		this.Controls.Add(this.currentMembersBox);
		this.Controls.Add(this.closeButton);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ManageGroupWindow";
		this.Text = "Manage Group";
		this.privsPanel.ResumeLayout(false);
		this.privsPanel.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
	
	private System.Windows.Forms.Button closeButton;
	private System.Windows.Forms.ListView currentMembersBox;
	private System.Windows.Forms.Label currentMembersLabel;
	private System.Windows.Forms.Label groupLabel;
	private System.Windows.Forms.Label groupNameLabel;
	private System.Windows.Forms.Panel privsPanel;
	private System.Windows.Forms.ListView outstandingInvitationsBox;
	private System.Windows.Forms.Label outstandingInvitationsLabel;
	private System.Windows.Forms.Button inviteNewMemberButton;
	private System.Windows.Forms.ColumnHeader invitedUserHeader;
	private System.Windows.Forms.ColumnHeader memberHeader;
	private System.Windows.Forms.CheckBox canChangeContactsBox;
	private System.Windows.Forms.CheckBox canChangePreferencesBox;
	private System.Windows.Forms.CheckBox canChangeResourcesBox;
	private System.Windows.Forms.CheckBox canChangeUsersBox;
	private System.Windows.Forms.CheckBox updateProjectTypesBox;
	private System.Windows.Forms.Button removeUserFromGroupButton;
	private System.Windows.Forms.Button cancelInvitationButton;
	private System.Windows.Forms.CheckBox updateReportsBox;
	private System.Windows.Forms.CheckBox updateAssigneeGroups;
}
}
