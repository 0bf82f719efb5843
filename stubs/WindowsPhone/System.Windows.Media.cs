// Stands in for the Windows Phone framework (Silverlight for Windows Phone): colours, brushes,
// projections, transforms and the visual tree. Nothing here is drawn.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        /// <summary>
        /// A panel's children are its visual children; other elements have none.
        /// </summary>
        public static int GetChildrenCount(DependencyObject reference)
        {
            // Only a Panel has visual children here; in Silverlight a Border, a ContentControl or
            // any templated control has them too, so a tree walk stops earlier in this stub.
            Panel panel = reference as Panel;
            return panel == null ? 0 : panel.Children.Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return ((Panel)reference).Children[childIndex];
        }

        public static DependencyObject GetParent(DependencyObject reference)
        {
            UIElement element = reference as UIElement;
            return element == null ? null : element.VisualParent;
        }
    }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        /// <summary>
        /// The "#AARRGGBB" form.
        /// </summary>
        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public static class Colors
    {
        public static Color Black
        {
            get { return Color.FromArgb(0xff, 0, 0, 0); }
        }
    }

    public abstract class Brush : DependencyObject
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public abstract class Projection : DependencyObject
    {
    }

    public sealed class PlaneProjection : Projection
    {
    }

    public abstract class Transform : DependencyObject
    {
    }

    public sealed class TransformGroup : Transform
    {
        private readonly Collection<Transform> children = new Collection<Transform>();

        public Collection<Transform> Children
        {
            get { return children; }
        }
    }

    public sealed class ScaleTransform : Transform
    {
    }

    public sealed class DoubleCollection : Collection<double>
    {
    }

    public enum PenLineCap
    {
        Flat,
        Round
    }

    public enum PenLineJoin
    {
        Miter,
        Round
    }
}
