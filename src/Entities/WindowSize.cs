using System;
using System.Drawing;
using Syncfusion.Windows.Forms;

namespace FTRestore.Entities
{
    [Serializable]
    public class WindowSize
    {
        public Point? Location { get; set; }
        public Size? Size { get; set; }

        public WindowSize()
        {
            // Null means "not saved yet", so SetToWindow leaves the form where it was.
            Location = null;
            Size = null;
        }

        /// <summary>
        /// Sets the provided MetroForm's position and shape to the values of this WindowSize object
        /// </summary>
        public void SetToWindow(MetroForm window)
        {
            // Each value is applied only when present, so a saved location without a size still
            // restores.
            if (Location != null)
                window.SetDesktopLocation(Location.Value.X, Location.Value.Y);
            if (Size != null)
                window.Size = Size.Value;
        }

        /// <summary>
        /// Returns an instance of WindowSize representing the MetroForm's position and shape
        /// </summary>
        public static WindowSize GetFromWindow(MetroForm window)
        {
            // A minimized form reports an off-screen location, so its restore bounds are saved
            // instead.
            if (window.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                return new WindowSize() { Location = window.RestoreBounds.Location, Size = window.RestoreBounds.Size };
            return new WindowSize() { Location = window.Location, Size = window.Size };
        }
    }
}
