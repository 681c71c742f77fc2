using MiddleManagerDll;
using System;
using MiddleManager;

namespace MiddleManagerWrapper
{
    public unsafe class UserGroupWrapper : IDisposable {

        private bool isDeleted = false;
        public unsafe UserGroup *WrappedGroup;

        ~UserGroupWrapper() {
            finalizeResource();
        }

        /// <summary>
        /// The wrapper takes ownership of group. Disposing or finalizing deletes it, so it must not
        /// be wrapped twice or deleted elsewhere.
        /// </summary>
        public unsafe UserGroupWrapper(UserGroup *group) { isDeleted = false; WrappedGroup = group; }

        internal GroupRecord Record { get { return Module1.Get<GroupRecord>(WrappedGroup); } }

        /// <summary>
        /// Whether the user is a member of the group whose membership is active.
        /// </summary>
        public bool MemberIsActive(string user) {
            return Record.Members.Exists(m => m.Email == user && m.Status == GroupMember.Status.Active);
        }

        public int MemberCount {
            get { return Record.Members.Count; }
        }

        /// <summary>
        /// A live view of the member: changing it changes this group, which UpdateGroupMembers
        /// sends. It lives as long as the group.
        /// </summary>
        public GroupMemberWrapper GetMember(int index) {
            GroupRecord group = Record;
            if (group.MemberHandles == null)
                group.MemberHandles = new System.Collections.Generic.List<IntPtr>();
            GroupMember* member = Module1.NewHandle<GroupMember>(group.Members[index]);
            group.MemberHandles.Add((IntPtr)member);
            return new GroupMemberWrapper(member);
        }

        /// <summary>
        /// The member with that user name; null when there is none.
        /// </summary>
        public GroupMemberWrapper GetMember(string user) {
            int index = GetMemberIndex(user);
            return index < 0 ? null : GetMember(index);
        }

        /// <summary>
        /// -1 when nobody with that e-mail is in the group.
        /// </summary>
        public int GetMemberIndex(string email) {
            return Record.Members.FindIndex(m => m.Email == email);
        }

        private void deleteResources() {
            if(!isDeleted) {
                finalizeResource();
            }
            
            isDeleted = true;
        }

        private unsafe void finalizeResource() {
            if(!isDeleted) {
                if(WrappedGroup != null) {
                    Module1.UserGroup_delete(WrappedGroup, 1u);
                }
            }
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                deleteResources();
            } else {
                finalizeResource();
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
