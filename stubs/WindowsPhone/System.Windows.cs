// Stands in for the Windows Phone framework (Silverlight for Windows Phone): System.Windows.
// It holds what the library sets so that a caller can read it back; it has no renderer and no
// layout engine beyond Measure and Arrange.
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.Metadata.DefaultValue;
        }

        /// <summary>
        /// There is no type check here; Silverlight's SetValue throws ArgumentException for a value
        /// that is not of the property's type.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }
    }

    public sealed class DependencyProperty
    {
        internal PropertyMetadata Metadata;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty { Metadata = typeMetadata };
        }
    }

    public class PropertyMetadata
    {
        internal readonly object DefaultValue;

        public PropertyMetadata(object defaultValue)
        {
            DefaultValue = defaultValue;
        }
    }

    public abstract class UIElement : DependencyObject
    {
        internal DependencyObject VisualParent;
        internal Rect LayoutSlot;

        public Projection Projection { get; set; }
        public Transform RenderTransform { get; set; }
        public Point RenderTransformOrigin { get; set; }
        public Size DesiredSize { get; private set; }

        public void Measure(Size availableSize)
        {
            DesiredSize = MeasureCore(availableSize);
        }

        public void Arrange(Rect finalRect)
        {
            LayoutSlot = finalRect;
            ArrangeCore(new Size(finalRect.Width, finalRect.Height));
        }

        internal abstract Size MeasureCore(Size availableSize);

        internal abstract void ArrangeCore(Size finalSize);
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>
        /// Unset, these are 0 here; in Silverlight they default to NaN, which means sizing to
        /// content.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }

        protected virtual Size MeasureOverride(Size availableSize)
        {
            return new Size(Width, Height);
        }

        protected virtual Size ArrangeOverride(Size finalSize)
        {
            return finalSize;
        }

        internal override Size MeasureCore(Size availableSize)
        {
            return MeasureOverride(availableSize);
        }

        internal override void ArrangeCore(Size finalSize)
        {
            ArrangeOverride(finalSize);
        }
    }

    public struct Size
    {
        /// <summary>
        /// A negative width or height is kept here; Silverlight's Size and Rect constructors throw
        /// ArgumentException for it.
        /// </summary>
        public Size(double width, double height) : this()
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height) : this()
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Point
    {
        public Point(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    public sealed class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    /// <summary>
    /// The running application; its dispatcher runs what is handed to it at once.
    /// </summary>
    public sealed class Deployment
    {
        private static readonly Deployment current = new Deployment();
        private readonly Dispatcher dispatcher = new Dispatcher();

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher
        {
            get { return dispatcher; }
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// There is no UI thread here, so BeginInvoke runs the action on the caller's thread.
    /// </summary>
    public sealed class Dispatcher
    {
        internal Dispatcher()
        {
        }

        public void BeginInvoke(Action a)
        {
            a();
        }
    }
}
