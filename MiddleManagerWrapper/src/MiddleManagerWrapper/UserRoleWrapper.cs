/*
 * Represents a role as a set of boolean rights held in a native UserRole handle made from a
 * RoleRecord. Each public right property goes through the private Get and Set helpers to
 * UserRole_get and UserRole_set. MergeWith, Intersect and the copy constructor build new wrappers
 * around new records. Equals and GetHashCode compare the records' Rights sequences, and disposal
 * or finalization hands the handle to UserRole_delete once.
 */
using MiddleManagerDll;
using System;
using MiddleManager;

namespace MiddleManagerWrapper
{
    public unsafe class UserRoleWrapper : IDisposable {
        private bool isDeleted = false;
        /// <summary>
        /// Set by the internal constructor, which every constructor chains to; read by Record, the
        /// rights accessors and the delete path.
        /// </summary>
        public unsafe UserRole *WrappedRole;

        ~UserRoleWrapper() {
            finalizeResource();
        }

        private void deleteResources() {
            if(!isDeleted) {
                finalizeResource();
            }
            
            // Set only after the delete, so repeated Dispose calls do not delete the handle twice.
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
        /// A new role with no rights.
        /// </summary>
        public UserRoleWrapper() : this(new RoleRecord()) { }

        /// <summary>
        /// An independent copy of source.
        /// </summary>
        public UserRoleWrapper(UserRoleWrapper source) : this(Module1.Copy(Module1.Get<RoleRecord>(source.WrappedRole))) { }

        /// <summary>
        /// Both public constructors and the MergeWith and Intersect results end here, so every
        /// wrapper's handle comes from NewHandle applied to a record.
        /// </summary>
        internal UserRoleWrapper(RoleRecord role) { WrappedRole = Module1.NewHandle<UserRole>(role); }

        /// <summary>
        /// Read anew on each access; Equals, GetHashCode, MergeWith and Intersect all work on this
        /// record rather than on the right properties.
        /// </summary>
        internal RoleRecord Record { get { return Module1.Get<RoleRecord>(WrappedRole); } }

        /// <summary>
        /// Every right property below routes through these two helpers, so adding a right needs
        /// only a UserRoleRight value and a one-line property.
        /// </summary>
        bool Get(UserRoleRight right) { return Module1.UserRole_get(WrappedRole, right); }
        void Set(UserRoleRight right, bool value) { Module1.UserRole_set(WrappedRole, right, value); }

        public bool AcknowledgesUpdates { get { return Get(UserRoleRight.AcknowledgesUpdates); } set { Set(UserRoleRight.AcknowledgesUpdates, value); } }
        public bool AcknowledgesTurnIn { get { return Get(UserRoleRight.AcknowledgesTurnIn); } set { Set(UserRoleRight.AcknowledgesTurnIn, value); } }
        public bool AcknowledgesCompletion { get { return Get(UserRoleRight.AcknowledgesCompletion); } set { Set(UserRoleRight.AcknowledgesCompletion, value); } }
        public bool ReceivesOverdueAlerts { get { return Get(UserRoleRight.ReceivesOverdueAlerts); } set { Set(UserRoleRight.ReceivesOverdueAlerts, value); } }
        public bool IsWorker { get { return Get(UserRoleRight.IsWorker); } set { Set(UserRoleRight.IsWorker, value); } }
        public bool CanAddNotes { get { return Get(UserRoleRight.CanAddNotes); } set { Set(UserRoleRight.CanAddNotes, value); } }
        public bool CanAttachFiles { get { return Get(UserRoleRight.CanAttachFiles); } set { Set(UserRoleRight.CanAttachFiles, value); } }
        public bool CanOpenAttachments { get { return Get(UserRoleRight.CanOpenAttachments); } set { Set(UserRoleRight.CanOpenAttachments, value); } }
        public bool CanTurnIn { get { return Get(UserRoleRight.CanTurnIn); } set { Set(UserRoleRight.CanTurnIn, value); } }
        public bool CanUpdateChecklist { get { return Get(UserRoleRight.CanUpdateChecklist); } set { Set(UserRoleRight.CanUpdateChecklist, value); } }
        public bool CanUpdateGanttChart { get { return Get(UserRoleRight.CanUpdateGanttChart); } set { Set(UserRoleRight.CanUpdateGanttChart, value); } }
        public bool CanUpdateFields { get { return Get(UserRoleRight.CanUpdateFields); } set { Set(UserRoleRight.CanUpdateFields, value); } }
        public bool CanChangeTitle { get { return Get(UserRoleRight.CanChangeTitle); } set { Set(UserRoleRight.CanChangeTitle, value); } }
        public bool CanChangeProjectType { get { return Get(UserRoleRight.CanChangeProjectType); } set { Set(UserRoleRight.CanChangeProjectType, value); } }
        public bool CanEvaluate { get { return Get(UserRoleRight.CanEvaluate); } set { Set(UserRoleRight.CanEvaluate, value); } }
        public bool CanChangeDueDate { get { return Get(UserRoleRight.CanChangeDueDate); } set { Set(UserRoleRight.CanChangeDueDate, value); } }
        public bool CanChangeRoles { get { return Get(UserRoleRight.CanChangeRoles); } set { Set(UserRoleRight.CanChangeRoles, value); } }
        public bool CanUpgradeProject { get { return Get(UserRoleRight.CanUpgradeProject); } set { Set(UserRoleRight.CanUpgradeProject, value); } }
        public bool CanSetWhoHasTheBall { get { return Get(UserRoleRight.CanSetWhoHasTheBall); } set { Set(UserRoleRight.CanSetWhoHasTheBall, value); } }
        public bool CanChangeNoteFormat { get { return Get(UserRoleRight.CanChangeNoteFormat); } set { Set(UserRoleRight.CanChangeNoteFormat, value); } }
        public bool CanUpdateProtectedFields { get { return Get(UserRoleRight.CanUpdateProtectedFields); } set { Set(UserRoleRight.CanUpdateProtectedFields, value); } }

        /// <summary>
        /// A new role with every right that either role gives.
        /// </summary>
        public UserRoleWrapper MergeWith(UserRoleWrapper other) { return new UserRoleWrapper(NativeManager.Merge(Record, other.Record)); }

        /// <summary>
        /// A new role with the rights that both roles give.
        /// </summary>
        public UserRoleWrapper Intersect(UserRoleWrapper other) { return new UserRoleWrapper(NativeManager.Intersect(Record, other.Record)); }

        /// <summary>
        /// Roles are equal when they give the same rights.
        /// </summary>
        public override bool Equals(object obj) {
            // Anything that is not a UserRoleWrapper, null included, is unequal.
            UserRoleWrapper other = obj as UserRoleWrapper;
            // Compares the Rights sequences element by element in order, so two roles with the
            // same rights in the same positions are equal even when their handles differ.
            return other != null && System.Linq.Enumerable.SequenceEqual(Record.Rights, other.Record.Rights);
        }

        public override int GetHashCode() {
            // Reads the rights as the bits of a binary number, with the first right highest; for
            // rights true, false, true the hash goes 1, 2, 5. Roles that Equals calls equal have
            // the same sequence and so get the same hash.
            int hash = 0;
            foreach (bool right in Record.Rights) {
                hash = hash * 2 + (right ? 1 : 0);
            }
            return hash;
        }

        /// <summary>
        /// Comes straight from the native role through UserRole_get_IsReadOnly; this wrapper offers
        /// no way to set it.
        /// </summary>
        public bool IsReadOnly { get { return Module1.UserRole_get_IsReadOnly(WrappedRole); } }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                deleteResources();
            } else {
                finalizeResource();
            }
        }
        /// <summary>
        /// Suppressing finalization means the finalizer no longer runs once the handle has been
        /// released here.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
