using System;
using System.Linq;
using MiddleManager;
using MiddleManagerDll;

namespace MiddleManagerWrapper {

    public partial class ManagerWrapper {

        /// <summary>
        /// The group as the server has it now, when the user may change its members; otherwise
        /// the change is refused as one that could not be made.
        /// </summary>
        GroupRecord GroupToChange(string groupName) {
            GroupRecord group = Native.Call(s => s.GetGroup(Native.UserName, Native.PasswordHash, groupName));
            if (group == null || !group.Members.Exists(m => m.Email == UserName && m.Status == GroupMember.Status.Active && m.CanChangeUsers))
                throw NativeManager.CommunicationError("You may not change the members of the group " + groupName + ".");
            return group;
        }

        /// <summary>
        /// Stores the group. It must keep an active member who may change users.
        /// </summary>
        void SaveGroupMembers(GroupRecord group) {
            if (!group.Members.Exists(m => m.Status == GroupMember.Status.Active && m.CanChangeUsers))
                throw NativeManager.CommunicationError("The group " + group.Name + " must keep a member who can change users.");
            try {
                Native.SaveGroup(group);
            }
            catch (UnauthorizedAccessException ex) {
                throw NativeManager.CommunicationError(ex.Message);
            }
        }

        /// <summary>
        /// Invites the user, who joins the group at the next sign-in.
        /// </summary>
        public void InviteToGroup(string groupName, string email) {
            GroupRecord group = GroupToChange(groupName);
            if (group.Members.Exists(m => m.Email == email))
                throw NativeManager.CommunicationError(email + " is already in the group or invited to it.");
            group.Members.Add(new MemberRecord { Email = email, Status = GroupMember.Status.Inactive, InvitationStatus = GroupMember.InvitationStatus.Invited });
            SaveGroupMembers(group);
        }

        /// <summary>
        /// Takes a member, or an invitation, off the group.
        /// </summary>
        public void RemoveUserFromGroup(string email, string groupName) {
            GroupRecord group = GroupToChange(groupName);
            group.Members.RemoveAll(m => m.Email == email);
            SaveGroupMembers(group);
        }

        /// <summary>
        /// Sends the members' privileges as edited.
        /// </summary>
        public void UpdateGroupMembers(string groupName, UserGroupWrapper edited) {
            GroupRecord group = GroupToChange(groupName);
            foreach (MemberRecord member in edited.Record.Members) {
                int index = group.Members.FindIndex(m => m.Email == member.Email);
                if (index >= 0)
                    group.Members[index] = Module1.Copy(member);
            }
            SaveGroupMembers(group);
        }

        /// <summary>
        /// The groups of the signed-in user, as the server has them now.
        /// </summary>
        public string[] FetchGroups(string user, out string primaryGroupName) {
            Native.Login();
            primaryGroupName = PrimaryGroup;
            return Native.Account.Groups.ToArray();
        }

        public void ChangePrimaryGroup(string user, string groupName) {
            Native.Call(s => s.SetPrimaryGroup(Native.UserName, Native.PasswordHash, groupName));
            Native.Login();
        }
    }
}
