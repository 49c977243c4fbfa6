using System;

namespace FTRestore
{
    /// <summary>
    /// Used for exceptions from background worker
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception e)
        {
            // Stored exactly as passed; nothing here rejects a null exception.
            Exception = e;
        }

        /// <summary>
        /// The exception thrown
        /// </summary>
        public Exception Exception { get; private set; }
    }
}
