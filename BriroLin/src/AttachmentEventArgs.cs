/*
 * Carries an attachment index from the raiser of an event to its handlers; the constructor sets
 * it, and the public setter lets a handler replace it before the raiser reads it back.
 */
using System;

using MiddleManager;

namespace BriroLin
{
    public class AttachmentEventArgs : EventArgs
    {
        #region Variables

        private int attachmentIndex = -1;

        #endregion

        #region Constructor

        public AttachmentEventArgs(int attachmentIndex)
        {
            this.attachmentIndex = attachmentIndex;
        }

        #endregion

        #region Properties

        public int AttachmentIndex
        {
            get
            {
                return attachmentIndex;
            }
            set
            {
                attachmentIndex = value;
            }
        }

        #endregion
    }
}
