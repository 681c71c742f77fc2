/*
 * Carries an attachment wrapper and a visibility flag as event data. The constructor sets both,
 * and the read-write properties let a handler read or replace them.
 */
using System;
using System.Windows.Forms;

using MiddleManagerWrapper;

namespace BriroLin
{
    public class AttachmentVisibilityChangedEventArgs : EventArgs
    {
        #region Private Members

        private AttachmentWrapper attachment;
        private bool isVisible;
        
        #endregion

        #region Public Properties
        
        public AttachmentWrapper Attachment
        {
            get { return attachment; }
            set { attachment = value; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        #endregion

        /// <summary>
        /// Stores both arguments exactly as given, so a null attachment is accepted unchanged.
        /// </summary>
        public AttachmentVisibilityChangedEventArgs(AttachmentWrapper attachment, bool isVisible)
        {
            this.attachment = attachment;
            this.isVisible = isVisible;
        }
    }
}
