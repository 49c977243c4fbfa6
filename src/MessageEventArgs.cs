using System;
using System.Windows.Forms;

namespace FTRestore
{
    /// <summary>
    /// Used for messages to the user, with the arguments of the message box that shows them.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxIcon icon = MessageBoxIcon.Information, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            Message = message;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
            DefaultButton = defaultButton;
        }

        /// <summary>The message text.</summary>
        public string Message { get; private set; }
        /// <summary>The caption of the message box.</summary>
        public string Caption { get; private set; }
        /// <summary>The buttons of the message box.</summary>
        public MessageBoxButtons Buttons { get; private set; }
        /// <summary>The icon of the message box.</summary>
        public MessageBoxIcon Icon { get; private set; }
        /// <summary>The button selected at first.</summary>
        public MessageBoxDefaultButton DefaultButton { get; private set; }
    }
}
