/*
 * Exposes a native group member, held as a raw pointer, to managed code. Status and
 * InvitationStatus translate between this class's own enums and the native GroupMember enums
 * through Module1 getter and setter calls, so every read and write goes straight to the native
 * object. The email and permission properties go through Record, which calls Module1.Get for the
 * pointer on every access. The constructor stores the pointer as given and nothing here checks it,
 * so it must stay valid for as long as the wrapper is used.
 */
using MiddleManagerDll;
namespace MiddleManagerWrapper
{
    public class GroupMemberWrapper
    {
        /// <summary>
        /// Public and mutable: assigning another pointer retargets every property below to a
        /// different native member. Nothing in this class allocates or frees what it points to.
        /// </summary>
        unsafe public GroupMember* WrappedMember;

        public enum MemberInvitationStatus
        {
            Invited,
            NotInvited,
            Accepted,
            Rejected
        }

        public enum MemberStatus
        {
            Active,
            Inactive
        }

        unsafe public MemberStatus Status
        {
            get
            {
                MemberStatus status;
                // Any native status other than Active or Inactive is reported as Inactive instead
                // of throwing.
                switch (Module1.GetMemberStatus(WrappedMember))
                {
                    case GroupMember.Status.Active:
                        status = MemberStatus.Active;
                        break;
                    case GroupMember.Status.Inactive:
                        status = MemberStatus.Inactive;
                        break;
                    default:
                        status = MemberStatus.Inactive;
                        break;
                }
                return status;
            }

            set
            {
                // A value outside the two named members, which a cast can produce, matches no case
                // and leaves the native status unchanged.
                switch (value)
                {
                    case MemberStatus.Active:
                        Module1.SetMemberStatus(WrappedMember, GroupMember.Status.Active);
                        break;
                    case MemberStatus.Inactive:
                        Module1.SetMemberStatus(WrappedMember, GroupMember.Status.Inactive);
                        break;
                }
            }
        }

        unsafe public MemberInvitationStatus InvitationStatus
        {
            get
            {
                MemberInvitationStatus status;
                // An unrecognised native invitation status falls back to NotInvited.
                switch (Module1.GetMemberInvitationStatus(WrappedMember))
                {
                    case GroupMember.InvitationStatus.Invited:
                        status = MemberInvitationStatus.Invited;
                        break;
                    case GroupMember.InvitationStatus.NotInvited:
                        status = MemberInvitationStatus.NotInvited;
                        break;
                    case GroupMember.InvitationStatus.Accepted:
                        status = MemberInvitationStatus.Accepted;
                        break;
                    case GroupMember.InvitationStatus.Rejected:
                        status = MemberInvitationStatus.Rejected;
                        break;
                    default:
                        status = MemberInvitationStatus.NotInvited;
                        break;
                }
                return status;
            }

            set
            {
                // As with Status, a value that matches no case makes no native call.
                switch (value)
                {
                    case MemberInvitationStatus.Invited:
                        Module1.SetMemberInvitationStatus(WrappedMember, GroupMember.InvitationStatus.Invited);
                        break;
                    case MemberInvitationStatus.NotInvited:
                        Module1.SetMemberInvitationStatus(WrappedMember, GroupMember.InvitationStatus.NotInvited);
                        break;
                    case MemberInvitationStatus.Accepted:
                        Module1.SetMemberInvitationStatus(WrappedMember, GroupMember.InvitationStatus.Accepted);
                        break;
                    case MemberInvitationStatus.Rejected:
                        Module1.SetMemberInvitationStatus(WrappedMember, GroupMember.InvitationStatus.Rejected);
                        break;
                }
            }
        }

        unsafe public GroupMemberWrapper(GroupMember* member)
        {
            WrappedMember = member;
        }

        /// <summary>
        /// Private. Each access calls Module1.Get again, and the wrapper keeps no copy of the
        /// record between calls.
        /// </summary>
        unsafe MiddleManager.MemberRecord Record
        {
            get { return Module1.Get<MiddleManager.MemberRecord>(WrappedMember); }
        }

        /// <summary>
        /// Email is read-only. Each permission flag passes its get and set through a fresh Record
        /// access.
        /// </summary>
        public string Email { get { return Record.Email; } }
        public bool CanChangeUsers { get { return Record.CanChangeUsers; } set { Record.CanChangeUsers = value; } }
        public bool CanChangeContacts { get { return Record.CanChangeContacts; } set { Record.CanChangeContacts = value; } }
        public bool CanChangePreferences { get { return Record.CanChangePreferences; } set { Record.CanChangePreferences = value; } }
        public bool CanChangeResources { get { return Record.CanChangeResources; } set { Record.CanChangeResources = value; } }
        public bool CanUpdateProjectTemplate { get { return Record.CanUpdateProjectTemplate; } set { Record.CanUpdateProjectTemplate = value; } }
        public bool CanChangeReports { get { return Record.CanChangeReports; } set { Record.CanChangeReports = value; } }
        public bool CanChangeAssigneeGroups { get { return Record.CanChangeAssigneeGroups; } set { Record.CanChangeAssigneeGroups = value; } }
    }
}
