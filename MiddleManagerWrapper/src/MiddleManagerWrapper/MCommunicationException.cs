using System;
using MiddleManagerDll;

namespace MiddleManagerWrapper
{
    /// <summary>
    /// Managed wrapper for a native communication error: the server could not be reached, and the
    /// update that failed is kept to be sent later.
    /// </summary>
    public class MCommunicationException : Exception
    {
        /// <summary>
        /// Takes the native error's message and frees it.
        /// </summary>
        unsafe public MCommunicationException(CommunicationException* ex) : base(Module1.Get<string>(ex))
        {
            Module1.DeleteCommunicationException(ex);
        }
    }
}
