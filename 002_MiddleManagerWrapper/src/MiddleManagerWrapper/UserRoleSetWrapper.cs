using System.Runtime.InteropServices;
using MiddleManagerDll;
using System;
namespace MiddleManagerWrapper {
    ///Wrapper class for the unmanaged UserRoleSet object.
    public  class UserRoleSetWrapper:IDisposable  {
        private unsafe UserRoleSet* roleSet;
        bool isDeleted;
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
                    Module1.DeleteUserRoleSet(roleSet,(byte)1);
                }               
            }
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposingExplicit){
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
