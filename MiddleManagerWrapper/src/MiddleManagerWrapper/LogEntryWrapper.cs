/*
 * Gives managed code the two timestamps of a native log entry, converted with DateTimeFromJD, and
 * deletes the entry through LogEntry_delete when it is disposed or finalized.
 */
using MiddleManagerDll;
using System;

namespace MiddleManagerWrapper
{
    public unsafe class LogEntryWrapper : IDisposable {
        private bool isDeleted = false;
        /// <summary>
        /// No constructor sets this, so the creator must assign it; while it stays null, neither
        /// release path calls LogEntry_delete.
        /// </summary>
        public unsafe LogEntry *WrappedEntry;

        public DateTime ClientSentTime { get { return Module1.DateTimeFromJD(Module1.pidal_LogEntry_get_ClientSentTime(WrappedEntry)); } }
        public DateTime ServerReceivedTime { get { return Module1.DateTimeFromJD(Module1.pidal_LogEntry_get_ServerReceivedTime(WrappedEntry)); } }

        ~LogEntryWrapper() {
            finalizeResource();
        }

        private unsafe void deleteResources() {
            if(!isDeleted) {
                finalizeResource();
            }
            
            // Marked after the first delete, so a repeated Dispose does nothing.
            isDeleted = true;
        }

        private unsafe void finalizeResource() {
            if(!isDeleted) {
                if(WrappedEntry != null) {
                    Module1.LogEntry_delete(WrappedEntry, 1u);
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
