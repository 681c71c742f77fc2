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
