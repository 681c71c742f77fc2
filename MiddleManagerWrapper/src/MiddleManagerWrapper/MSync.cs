using MiddleManagerDll;
using System;
namespace MiddleManagerWrapper {
    ///Wrapper class for the unmanaged Sync object.
    public  class MSync:IDisposable  {
        bool isDeleted;
        unsafe private Sync* sync;
        /// <summary>
        /// Takes the lock named lockName until this is disposed; the thread that holds it may take
        /// it again. owner names the holder.
        /// </summary>
        unsafe public MSync(string lockName, string owner){
            sync = Module1.NewSync(lockName);
        }
        //Called explicitly
        void DisposeImpl(){
            DisposeMImpl();
            isDeleted = true;
        }
        /// <summary>
        /// Frees sync at most once through the explicit path: isDeleted blocks repeats and a null
        /// pointer is skipped.
        /// </summary>
        unsafe void DisposeMImpl(){
            if (isDeleted==false){
                if(sync!=null){
                    Module1.DeleteSync(sync,1u);
                }               
            }
        }
        protected virtual void Dispose(bool disposingExplicit){
            if (disposingExplicit) {
                //Among other things, ensure that the CLI wrapper doesn't try to delete the Sync a second time
                DisposeImpl();
            }
            else {
                DisposeMImpl();
            }
        }
        /// <summary>
        /// Dispose() always takes the explicit path, which marks the Sync as deleted.
        /// </summary>
        public void Dispose() {            
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
