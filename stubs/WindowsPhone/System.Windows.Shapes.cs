// Stands in for the Windows Phone framework (Silverlight for Windows Phone): shapes, holding the
// stroke that they are given. Nothing is drawn.
using System.Windows.Media;

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement
    {
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public double StrokeDashOffset { get; set; }
        public PenLineCap StrokeDashCap { get; set; }
        public PenLineJoin StrokeLineJoin { get; set; }
        public PenLineCap StrokeStartLineCap { get; set; }
        public PenLineCap StrokeEndLineCap { get; set; }
        public DoubleCollection StrokeDashArray { get; set; }
    }

    public sealed class Path : Shape
    {
    }

    public sealed class Ellipse : Shape
    {
    }
}
