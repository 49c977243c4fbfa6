// Stand-in for Syncfusion.Windows.Forms (MetroForm and its options), written on plain Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    /// <summary>Scroll bar looks of the grid.</summary>
    public enum OfficeScrollBars { None, Office2007, Office2010, Metro }

    /// <summary>A form with a coloured caption bar and border.</summary>
    public class MetroForm : Form
    {
        public Color BorderColor { get; set; }
        public Color CaptionBarColor { get; set; }
        public HorizontalAlignment CaptionAlign { get; set; }
        public Font CaptionFont { get; set; }
        public Color CaptionButtonColor { get; set; }
        public Color CaptionButtonHoverColor { get; set; }
        public Color CaptionForeColor { get; set; }
        public bool DropShadow { get; set; }
        public Color MetroColor { get; set; }

        /// <summary>Shows or hides the maximize box of the caption.</summary>
        public bool ShowMaximizeBox { get { return MaximizeBox; } set { MaximizeBox = value; } }

        /// <summary>Shows or hides the minimize box of the caption.</summary>
        public bool ShowMinimizeBox { get { return MinimizeBox; } set { MinimizeBox = value; } }

        /// <summary>A modal form that is disposed also ends its ShowDialog.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Modal) DialogResult = DialogResult.Cancel;
            base.Dispose(disposing);
        }
    }
}
