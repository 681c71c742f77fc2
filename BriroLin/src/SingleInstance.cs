using System;
using System.Threading;

namespace BriroLin
{
    /// <summary>
    /// Holds a named mutex for as long as it lives, so a second copy of the program can tell that
    /// the first one runs.
    /// </summary>
    class SingleInstance : IDisposable
    {
        private Mutex mutex = null;

        /// <summary>
        /// True if no other process holds the name. A backslash (the one in "DOMAIN\user") can't
        /// stand in a mutex name, so it is replaced.
        /// </summary>
        public bool EnsureSingleInstance(string name)
        {
            bool createdNew;
            mutex = new Mutex(true, name.Replace('\\', '_'), out createdNew);
            return createdNew;
        }

        public void Dispose()
        {
            if (mutex != null)
            {
                mutex.Close();
                mutex = null;
            }
        }
    }
}
