using MiddleManagerDll;
using System;
namespace MiddleManagerWrapper {
    ///Wrapper class for the unmanaged Profiler object.
    public  class ProfilerWrapper:IDisposable  {
        unsafe private Profiler* profiler;
        bool isDeleted;
        //Called explicitly
        void DisposeImpl(){
            DisposeMImpl();
            isDeleted = true;
        }
        /// <summary>
        /// Deletes profiler only if it is not yet deleted and is non-null; this method never sets
        /// isDeleted itself.
        /// </summary>
        unsafe void DisposeMImpl(){
            if (isDeleted==false){
                if(profiler!=null){
                    Module1.DeleteProfiler(profiler,1u);
                }               
            }
        }
        protected virtual void Dispose(bool disposingExplicit){
            if (disposingExplicit) {
                //Among other things, ensure that the CLI wrapper doesn't try to delete the Profiler a second time
                DisposeImpl();
            }
            else {
                DisposeMImpl();
            }
        }
        /// <summary>
        /// Marks the wrapper deleted, so later Dispose() calls leave profiler alone.
        /// </summary>
        public void Dispose() {            
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
