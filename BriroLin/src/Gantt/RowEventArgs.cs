namespace BriroLin.Gantt
{
    using System;

    /// <summary>
    /// The row of a Gantt chart that an event is about.
    /// </summary>
    internal class RowEventArgs : EventArgs
    {
        private int row;
        public int Row
        {
            get {
                return row;
            }
        }
        public RowEventArgs(int row)
        {
            this.row = row;
        }
    }
}
