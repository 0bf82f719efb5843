// Stands in for the Windows Phone framework (Silverlight for Windows Phone): panels and their
// children, and the layout slot that Arrange gives an element.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public abstract class Panel : FrameworkElement
    {
        private readonly UIElementCollection children;

        protected Panel()
        {
            children = new UIElementCollection(this);
        }

        public UIElementCollection Children
        {
            get { return children; }
        }
    }

    /// <summary>
    /// A panel's children; adding one makes the panel its visual parent.
    /// </summary>
    public sealed class UIElementCollection
    {
        private readonly List<UIElement> items = new List<UIElement>();
        private readonly Panel owner;

        internal UIElementCollection(Panel owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public UIElement this[int index]
        {
            get { return items[index]; }
        }

        public void Add(UIElement value)
        {
            value.VisualParent = owner;
            items.Add(value);
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public static class LayoutInformation
    {
        /// <summary>
        /// The rect last given to the element's Arrange.
        /// </summary>
        public static Rect GetLayoutSlot(FrameworkElement element)
        {
            return element.LayoutSlot;
        }
    }
}
