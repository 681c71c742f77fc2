/*
 * Event data holding a single integer index. The constructor sets it, and the read-write Index
 * property exposes it; nothing else is carried.
 */
using System;
using System.Windows.Forms;

using MiddleManagerWrapper;

namespace BriroLin.Gantt
{
    class GanttBarChangedEventArgs : EventArgs
    {
        #region Member Variables

        private int index;

        #endregion Member Variables

        #region Properties

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        #endregion Properties

        public GanttBarChangedEventArgs(int index)
        {
            this.index = index;
        }
    }
}
