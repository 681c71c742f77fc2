/*
 * Exposes a native Note handle, built from a NoteRecord, as read-only managed properties. The text
 * properties read through Record, which fetches the NoteRecord from the handle on each access.
 * Times and flags come from Module1 getters on the pointer, and time values pass through
 * ConvertDateDataToTime. Explicit disposal deletes the handle once and sets isDeleted, so later
 * Dispose calls skip the deletion.
 */
using MiddleManagerDll;
using System;
using MiddleManager;
namespace MiddleManagerWrapper {
    ///Wrapper class for the unmanaged Note object.
    public unsafe class NoteWrapper:IDisposable  {
        bool isDeleted;
        public unsafe Note* WrappedNote;

        internal unsafe NoteWrapper(NoteRecord note){
            WrappedNote = Module1.NewHandle<Note>(note);
        }

        /// <summary>
        /// Fetched anew on every access, so reading ID, Author, Title and Text makes four separate
        /// lookups.
        /// </summary>
        unsafe NoteRecord Record { get { return Module1.Get<NoteRecord>(WrappedNote); } }

        /// <summary>
        /// The note's identifier, by which it is flagged.
        /// </summary>
        public string ID { get { return Record.ID; } }
        public string Author { get { return Record.Author; } }
        public string Title { get { return Record.Title; } }
        public string Text { get { return Record.Text; } }
        public unsafe DateTime Timestamp {
            get{
                return Module1.ConvertDateDataToTime(Module1.GetDateTime(WrappedNote));
            }
        }
        public unsafe DateTime ServerReceivedTimestamp {
            get{
                return Module1.ConvertDateDataToTime(Module1.GetServerReceivedDateTime(WrappedNote));
            }
        }
        public unsafe bool IsNotification {
            get{
                return Module1.GetIsNotification(WrappedNote);
            }
        }
        public unsafe bool IsStale {
            get{
                return Module1.GetIsStale(WrappedNote);
            }
        }
        public unsafe int FlagNumber {
            get{
                return Module1.GetFlagNumber(WrappedNote);
            }
        }
        //Called explicitly
        void DisposeImpl(){
            DisposeMImpl();
            // Set after the delete so that a second Dispose call finds the flag and skips
            // DeleteNote.
            isDeleted = true;
        }
        unsafe void DisposeMImpl(){
            if (isDeleted==false){
                // A null handle has nothing to delete.
                if(WrappedNote!=null){
                    Module1.DeleteNote(WrappedNote,1u);
                }               
            }
        }
        protected virtual void Dispose(bool disposingExplicit){
            if (disposingExplicit) {
                //Among other things, ensure that the CLI wrapper doesn't try to delete the Note a second time
                DisposeImpl();
            }
            else {
                // This path deletes the handle but leaves isDeleted false.
                DisposeMImpl();
            }
        }
        public void Dispose() {            
            Dispose(true);
            // The handle is already released, so the runtime need not finalize this object.
            GC.SuppressFinalize(this);
        }

    }
}
