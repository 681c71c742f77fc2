/*
 * Read-only event data naming a note and a flag number. The constructor fixes both, and handlers
 * cannot change them because neither property has a setter.
 */
using System;

namespace BriroLin.Projects
{
    public class NoteFlagRequestedEventArgs : EventArgs
    {
        private Note note;
        private int flagNumber;

        public Note Note
        {
            get
            {
                return note;
            }
        }

        public int FlagNumber
        {
            get
            {
                return flagNumber;
            }
        }

        public NoteFlagRequestedEventArgs(Note note, int flagNumber)
        {
            this.note = note;
            this.flagNumber = flagNumber;
        }
    }
}
