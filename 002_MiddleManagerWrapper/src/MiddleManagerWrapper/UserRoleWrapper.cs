using MiddleManagerDll;
using System;

namespace MiddleManagerWrapper
{
    /// <summary>
    /// Owns the native UserRole behind WrappedRole. Dispose deletes it at most once, and null is
    /// skipped.
    /// </summary>
    public unsafe class UserRoleWrapper : IDisposable {
        private bool isDeleted = false;
        public unsafe UserRole *WrappedRole;

        ~UserRoleWrapper() {
            finalizeResource();
        }

        private void deleteResources() {
            if(!isDeleted) {
                finalizeResource();
            }
            
            isDeleted = true;
        }

        private unsafe void finalizeResource() {
            if(!isDeleted) {
                if(WrappedRole != null) {
                    Module1.UserRole_delete(WrappedRole, 1u);
                }
            }
        }

        /// <summary>
        /// This is read directly from the native role on each access. There is no setter here.
        /// </summary>
        public bool IsReadOnly { get { return Module1.UserRole_get_IsReadOnly(WrappedRole); } }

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
