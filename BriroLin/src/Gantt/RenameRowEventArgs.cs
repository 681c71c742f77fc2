/*
 * Holds the row index and the new name for a row-rename event; the constructor sets both, and the
 * properties can change them afterwards.
 */
using System;

namespace BriroLin.Gantt
{
    internal class RenameRowEventArgs : EventArgs
    {
        private int row;
        public int Row
        {
            get { return row; }
            set { row = value; }
        }
        private string newName;
        public string NewName
        {
            get { return newName; }
            set { newName = value; }
        }
        public RenameRowEventArgs(int row, string newName)
        {
            this.row = row;
            this.newName = newName;
        }
    }
}
