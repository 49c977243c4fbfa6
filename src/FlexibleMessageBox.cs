/*
 * Forwards each call unchanged to MessageBox.Show and returns the button the user picked, so the
 * rest of the program shows its messages through this one class.
 */
using System.Windows.Forms;

namespace FTRestore
{
    /// <summary>Shows messages to the user and returns the button chosen.</summary>
    public static class FlexibleMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        /// <summary>
        /// Without a default button given, the first button is focused, as MessageBox does when
        /// none is given.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }
}
