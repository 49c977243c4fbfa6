using System;

namespace FTRestore
{
    /// <summary>
    /// Used for Copy/Paste
    /// </summary>
    public class ClipboardEventArgs : EventArgs
    {
        public ClipboardEventArgs(Enums.Clipboard state, bool value)
        {
            // Both properties are set only here, so handlers receive a fixed clipboard action and
            // its enabled flag.
            ClipboardState = state;
            Value = value;
        }

        /// <summary>
        /// State (Copy, Paste, etc...)
        /// </summary>
        public Enums.Clipboard ClipboardState { get; private set; }
        /// <summary>
        /// Is enabled?
        /// </summary>
        public bool Value { get; private set; }
    }
}
