/*
 * Recolours known controls with system colours when Windows high contrast mode is on, and leaves
 * them as they are otherwise. SetHighContrastColors is the single entry point: it checks the mode
 * first, then passes the object to a per-type setter chosen by a runtime type test. Each setter
 * casts again and changes nothing on a failed cast. The form, worksheet and serial port setters
 * also walk their direct child controls and restyle text boxes, labels, grids, tab controls or
 * toolbars. A grid gets a fixed dark visual style rather than system colours.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FTRestore.Controls;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace FTRestore.Entities
{
    internal static class Accessibility
    {
        internal static void SetHighContrastColors(object item)
        {
            // Doing nothing outside high contrast leaves every control's designed colours in
            // place, so the method can be called on any object at any time.
            if (!IsHighContrast()) return;

            // The tests are separate ifs, not else-ifs, so an object matching more than one type
            // gets every matching setter applied in this order.
            if (item is Panel) SetPanel(item);
            if (item is RichTextBox) SetRichTextBox(item);
            if (item is MetroForm) SetMetroForm(item);
            if (item is WorksheetControl) SetWorksheetControl(item);
            if (item is SerialPortControl) SetSerialPortControl(item);
        }

        public static bool IsHighContrast()
        {
            // Finds the property by name through reflection; if it is not found, the result is
            // false and high contrast styling is skipped.
            var pi = typeof(SystemInformation).GetProperty("HighContrast");
            return pi != null && (bool)pi.GetValue(null, null);
        }

        private static void SetPanel(object item)
        {
            var panel = item as Panel;
            if (panel != null)
            {
                panel.BackColor = SystemColors.Window;
                panel.ForeColor = SystemColors.WindowText;
            }
        }

        private static void SetRichTextBox(object item)
        {
            var rtb = item as RichTextBox;
            if (rtb != null)
            {
                rtb.BackColor = SystemColors.Window;
                rtb.ForeColor = SystemColors.WindowText;
            }
        }

        private static void SetMetroForm(object item)
        {
            var form = item as MetroForm;
            if (form != null)
            {
                form.BackColor = SystemColors.Window;
                form.BorderColor = SystemColors.ActiveBorder;
                form.CaptionBarColor = SystemColors.ActiveCaption;
                form.CaptionButtonColor = SystemColors.ButtonFace;
                form.CaptionButtonHoverColor = SystemColors.ButtonHighlight;
                form.CaptionForeColor = SystemColors.ActiveCaptionText;
                form.ForeColor = SystemColors.WindowText;
                form.MetroColor = SystemColors.Window;
                // Only the form's direct children are visited, so controls nested inside panels or
                // containers keep their own colours unless they are passed in separately.
                foreach (var control in form.Controls)
                {
                    if (control is System.Windows.Forms.TextBox)
                    {
                        (control as System.Windows.Forms.TextBox).BackColor = SystemColors.Window;
                        (control as System.Windows.Forms.TextBox).ForeColor = SystemColors.WindowText;
                    }
                    if (control is System.Windows.Forms.Label)
                    {
                        (control as System.Windows.Forms.Label).BackColor = SystemColors.Window;
                        (control as System.Windows.Forms.Label).ForeColor = SystemColors.WindowText;
                    }
                    // Grids do not take the system colours; they switch to the built-in
                    // Office2010Black style instead.
                    if (control is GridControl)
                    {
                        (control as GridControl).GridVisualStyles = GridVisualStyles.Office2010Black;
                    }
                    // The active tab is set to the button face colour so it stands out from the
                    // window-coloured tab strip.
                    if (control is TabControlAdv)
                    {
                        (control as TabControlAdv).BackColor = SystemColors.Window;
                        (control as TabControlAdv).ForeColor = SystemColors.WindowText;
                        (control as TabControlAdv).ActiveTabColor = SystemColors.ButtonFace;
                    }
                }
            }
        }

        private static void SetWorksheetControl(object item)
        {
            var control = item as WorksheetControl;
            if (control != null)
            {
                control.BackColor = SystemColors.Window;
                control.ForeColor = SystemColors.WindowText;

                // Only grids among the direct children are restyled; other child controls keep
                // their colours.
                foreach (var subControl in control.Controls)
                {
                    if (subControl is GridControl)
                    {
                        (subControl as GridControl).GridVisualStyles = GridVisualStyles.Office2010Black;
                    }
                }
            }
        }

        private static void SetSerialPortControl(object item)
        {
            var control = item as SerialPortControl;
            if (control != null)
            {
                control.BackColor = SystemColors.Window;
                control.ForeColor = SystemColors.WindowText;

                // Toolbars get the window text colour on the window colour; other children of the
                // serial port control are left alone.
                foreach (var subControl in control.Controls)
                {
                    if (subControl is XPToolBar)
                    {
                        (subControl as XPToolBar).BackColor = SystemColors.Window;
                        (subControl as XPToolBar).ForeColor = SystemColors.WindowText;
                    }
                }
            }
        }
    }
}
