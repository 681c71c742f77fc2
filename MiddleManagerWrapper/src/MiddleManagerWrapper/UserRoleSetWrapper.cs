using MiddleManagerDll;
using System;
using System.Collections.Generic;
using MiddleManager;
namespace MiddleManagerWrapper {
    ///Wrapper class for the unmanaged UserRoleSet object.
    public  class UserRoleSetWrapper:IDisposable  {
        private unsafe UserRoleSet* roleSet;
        bool isDeleted;

        public unsafe UserRoleSetWrapper(){
            roleSet = Module1.NewHandle<UserRoleSet>(new List<KeyValuePair<string, RoleRecord>>());
        }

        unsafe List<KeyValuePair<string, RoleRecord>> Roles { get { return Module1.Get<List<KeyValuePair<string, RoleRecord>>>(roleSet); } }

        /// <summary>
        /// Adds a copy of role under key (a user name or "Group" and an assignee group's Guid).
        /// </summary>
        public void AddRole(string key, UserRoleWrapper role){
            Roles.Add(new KeyValuePair<string, RoleRecord>(key, Module1.Copy(role.Record)));
        }

        /// <summary>
        /// A new role with every right that a role of the set gives.
        /// </summary>
        public UserRoleWrapper GetEffectiveRole(){
            RoleRecord effective = new RoleRecord();
            foreach (KeyValuePair<string, RoleRecord> role in Roles){
                effective = NativeManager.Merge(effective, role.Value);
            }
            return new UserRoleWrapper(effective);
        }

        //Called explicitly
        void DisposeImpl(){
            // Delete first, then set the flag, so a second Dispose() finds isDeleted true and
            // never frees roleSet again.
            DisposeMImpl();
            isDeleted = true;
        }
        /// <summary>
        /// A null roleSet is skipped, so disposing a wrapper with no native object makes no native
        /// call.
        /// </summary>
        unsafe void DisposeMImpl(){
            if (isDeleted==false){
                if(roleSet!=null){
                    Module1.DeleteUserRoleSet(roleSet,1u);
                }               
            }
        }
        protected virtual void Dispose(bool disposingExplicit){
            if (disposingExplicit) {
                //Among other things, ensure that the CLI wrapper doesn't try to delete the UserRoleSet a second time
                DisposeImpl();
            }
            else {
                // This path frees roleSet but leaves isDeleted false.
                DisposeMImpl();
            }
        }
        public void Dispose() {            
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
