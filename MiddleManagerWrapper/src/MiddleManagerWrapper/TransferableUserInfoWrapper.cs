using MiddleManagerDll;
using System;
namespace MiddleManagerWrapper {
    ///Wrapper class for the unmanaged TransferableUserInfo object.
    public  unsafe class TransferableUserInfoWrapper:IDisposable  {
        bool isDeleted;

        /// <summary>
        /// Owned by this wrapper: Dispose deletes it, so code that passed it in must not delete it
        /// or use it after Dispose.
        /// </summary>
        unsafe private TransferableUserInfo* WrappedInfo;

        //Create a wrapper based on an existing unmanaged TransferableUserInfo object
        public TransferableUserInfoWrapper(TransferableUserInfo* info) {
            // A null info is accepted; Dispose then makes no native call.
            this.isDeleted = false;
            this.WrappedInfo = info;
        }

        //Called explicitly
        void DisposeImpl(){
            // The flag is set after the delete, so repeated Dispose() calls free WrappedInfo only
            // once.
            DisposeMImpl();
            isDeleted = true;
        }
        unsafe void DisposeMImpl(){
            if (isDeleted==false){
                if(WrappedInfo!=null){
                    Module1.DeleteTransferableUserInfo(WrappedInfo,1u);
                }               
            }
        }
        protected virtual void Dispose(bool disposingExplicit){
            if (disposingExplicit) {
                //Among other things, ensure that the CLI wrapper doesn't try to delete the TransferableUserInfo a second time
                DisposeImpl();
            }
            else {
                DisposeMImpl();
            }
        }
        public void Dispose() {            
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
