/*
 * Holds a native Manager pointer that GetWrappedManager exposes; Dispose runs deleteResources,
 * while a call with disposing false releases nothing here.
 */
using MiddleManagerDll;
using System;

namespace MiddleManagerWrapper {

    public partial class ManagerWrapper : IDisposable {
        private unsafe Manager* manager = null;

        public unsafe Manager *GetWrappedManager() { return manager; }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                deleteResources();
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
