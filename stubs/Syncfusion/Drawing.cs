// Stand-in for Syncfusion.Drawing: a solid or gradient brush description.
using System.Drawing;

namespace Syncfusion.Drawing
{
    /// <summary>Direction of a gradient.</summary>
    public enum GradientStyle { None, Vertical, Horizontal }

    /// <summary>Describes how a cell background is filled.</summary>
    public class BrushInfo
    {
        public BrushInfo(Color color) : this(GradientStyle.None, color, color) { }

        public BrushInfo(GradientStyle style, Color color, Color backColor)
        {
            Style = style;
            ForeColor = color;
            BackColor = backColor;
        }

        public GradientStyle Style { get; private set; }
        public Color ForeColor { get; private set; }
        public Color BackColor { get; private set; }
    }
}
