/*
 * Holds two integer row values as event data; both are set once by the constructor and exposed
 * only through read-only properties.
 */
namespace BriroLin.Gantt
{
    using System;

    internal class SwapRowEventArgs : EventArgs
    {
        private int row1;
        private int row2;
        public int Row1
        {
            get {
                return row1;
            }
        }
        public int Row2
        {
            get {
                return row2;
            }
        }
        public SwapRowEventArgs(int row1, int row2)
        {
            this.row1 = row1;
            this.row2 = row2;
        }
    }
}
