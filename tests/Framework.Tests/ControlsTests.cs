/*
 * Lays out ellipses 10 high in an AlignableWrapPanel measured at width 100 and checks its desired
 * size and each child's slot. The cases cover each alignment, a child wider than the panel, and no
 * children at all. The last test walks a two-level visual tree through Descendents and Ancestors.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using ELREBEX.Framework.Controls;
using Xunit;

namespace ELREBEX.Framework.Tests
{
    public class ControlsTests
    {
        private static AlignableWrapPanel Layout(HorizontalAlignment alignment, params double[] widths)
        {
            var panel = new AlignableWrapPanel { HorizontalContentAlignment = alignment };
            foreach (double width in widths)
            {
                panel.Children.Add(new Ellipse { Width = width, Height = 10 });
            }

            // The infinite height lets lines stack without limit; the arrange height of 100 is
            // fixed, whatever height was measured.
            panel.Measure(new Size(100, double.PositiveInfinity));
            panel.Arrange(new Rect(0, 0, 100, 100));
            return panel;
        }

        private static Rect Slot(AlignableWrapPanel panel, int index)
        {
            return LayoutInformation.GetLayoutSlot((FrameworkElement)panel.Children[index]);
        }

        [Theory]
        [InlineData(HorizontalAlignment.Left, 0, 0)]
        [InlineData(HorizontalAlignment.Center, 10, 30)]
        [InlineData(HorizontalAlignment.Right, 20, 60)]
        public void WrapPanelFlowsChildrenIntoAlignedLines(HorizontalAlignment alignment, double firstLineX, double secondLineX)
        {
            // Three children 40 wide in 100: two fit on the first line (80) and the third wraps.
            // Center puts the lines at (100-80)/2 = 10 and (100-40)/2 = 30; Right puts them at 20
            // and 60.
            AlignableWrapPanel panel = Layout(alignment, 40, 40, 40);

            Assert.Equal(new Size(80, 20), panel.DesiredSize);
            Assert.Equal(new Rect(firstLineX, 0, 40, 10), Slot(panel, 0));
            Assert.Equal(new Rect(firstLineX + 40, 0, 40, 10), Slot(panel, 1));
            Assert.Equal(new Rect(secondLineX, 10, 40, 10), Slot(panel, 2));
        }

        [Fact]
        public void WrapPanelGivesAnOversizedChildALineOfItsOwn()
        {
            // 50 + 150 exceeds 100, so the 150 child starts a line of its own; 60 + 60 = 120 also
            // exceeds 100, so each 60 gets its own line: four lines, 40 high, 150 wide as the
            // widest.
            AlignableWrapPanel panel = Layout(HorizontalAlignment.Left, 50, 150, 60, 60);

            Assert.Equal(new Size(150, 40), panel.DesiredSize);
            Assert.Equal(new Rect(0, 0, 50, 10), Slot(panel, 0));
            Assert.Equal(new Rect(0, 10, 150, 10), Slot(panel, 1));
            Assert.Equal(new Rect(0, 20, 60, 10), Slot(panel, 2));
            Assert.Equal(new Rect(0, 30, 60, 10), Slot(panel, 3));
        }

        [Fact]
        public void WrapPanelWithoutChildrenMeasuresZero()
        {
            Assert.Equal(new Size(0, 0), Layout(HorizontalAlignment.Left).DesiredSize);
        }

        [Fact]
        public void DescendentsAndAncestorsWalkTheVisualTree()
        {
            var root = new AlignableWrapPanel();
            var inner = new AlignableWrapPanel();
            var first = new Ellipse();
            var second = new Ellipse();
            var last = new Ellipse();
            inner.Children.Add(first);
            inner.Children.Add(second);
            root.Children.Add(inner);
            root.Children.Add(last);

            // Descendents(0) expects only direct children; with no argument it expects a
            // depth-first walk, each panel before its children; Ancestors runs from the nearest
            // parent outwards.
            Assert.Equal(new DependencyObject[] { inner, last }, root.Descendents(0).ToArray());
            Assert.Equal(new DependencyObject[] { inner, first, second, last }, root.Descendents().ToArray());
            Assert.Equal(new DependencyObject[] { inner, root }, second.Ancestors().ToArray());
        }
    }
}
