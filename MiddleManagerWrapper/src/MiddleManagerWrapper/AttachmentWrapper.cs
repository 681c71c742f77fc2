/*
 * Wraps one native attachment handle for managed callers. The constructor makes the handle from an
 * AttachmentRecord, and the simple properties read that record back through Record. The time,
 * data, save and cache calls pass the pointer returned by AttachmentPtr_get to native functions.
 * Dispose or the finalizer hands the handle to AttachmentPtr_delete, and isDeleted keeps a second
 * Dispose from deleting it again.
 */
using MiddleManagerDll;
using System;
using MiddleManager;

namespace MiddleManagerWrapper
{
    public unsafe class AttachmentWrapper : IDisposable {
        private bool isDeleted = false;
        /// <summary>
        /// Null until the constructor sets it; while it is null, finalizeResource deletes nothing.
        /// </summary>
        public unsafe boost.AttachmentPtr *WrappedAttachment = null;

        internal unsafe AttachmentWrapper(AttachmentRecord attachment) { WrappedAttachment = Module1.NewHandle<boost.AttachmentPtr>(attachment); }

        /// <summary>
        /// Fetched anew on every access, so each of the simple properties below makes its own Get
        /// call.
        /// </summary>
        internal unsafe AttachmentRecord Record { get { return Module1.Get<AttachmentRecord>(WrappedAttachment); } }

        public string ID { get { return Record.ID; } }
        public string FileName { get { return Record.FileName; } }
        public string AttachedBy { get { return Record.AttachedBy; } }
        /// <summary>
        /// In bytes.
        /// </summary>
        public long Size { get { return Record.Size; } }
        public bool IsHidden { get { return Record.IsHidden; } }

        /// <summary>
        /// Values cross to the native side through DateTimeToJD when set and come back through
        /// DateTimeFromJD when read.
        /// </summary>
        public DateTime CreatedTime { get { return Module1.DateTimeFromJD(Module1.pidal_Attachment_get_CreatedTime(Module1.AttachmentPtr_get(WrappedAttachment))); } set { Module1.pidal_Attachment_set_CreatedTime(Module1.AttachmentPtr_get(WrappedAttachment), Module1.DateTimeToJD(value)); } }

        public unsafe byte[] GetDataBytesCopy() {
            byte[] returnValue = null;
            sbyte* origValue = Module1.pidal_Attachment_GetDataBytesCopy(Module1.AttachmentPtr_get(WrappedAttachment));
            // The array length comes from GetDataSize, not from the copied buffer; a size of 0
            // gives an empty array and the loop does not run.
            returnValue = new byte[Module1.pidal_Attachment_GetDataSize(Module1.AttachmentPtr_get(WrappedAttachment))];
            for (int index = 0; index < returnValue.Length; ++index) {
                returnValue[index] = (Byte)origValue[index];
            }
            return returnValue;
        }
        public unsafe void Save() { Module1.pidal_Attachment_Save(Module1.AttachmentPtr_get(WrappedAttachment)); }

        public unsafe void LoadData() { Module1.pidal_Attachment_LoadData(Module1.AttachmentPtr_get(WrappedAttachment)); }

        public unsafe void UncacheData() { Module1.pidal_Attachment_UncacheData(Module1.AttachmentPtr_get(WrappedAttachment)); }

        ~AttachmentWrapper() {
            finalizeResource();
        }

        private unsafe void deleteResources() {
            if(!isDeleted) {
                finalizeResource();
            }
            
            // Set only after the delete, so later Dispose calls skip it.
            isDeleted = true;
        }

        private unsafe void finalizeResource() {
            if(!isDeleted) {
                if(WrappedAttachment != null) {
                    Module1.AttachmentPtr_delete(WrappedAttachment, 1u);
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
