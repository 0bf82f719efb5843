using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace ELREBEX.Framework.Controls
{
    /// <summary>
    /// A wrap panel with content alignment.
    /// </summary>
    public class AlignableWrapPanel : Panel
    {
        #region Dependency property declaration.
        public static readonly DependencyProperty HorizontalContentAlignmentProperty = DependencyProperty.Register("HorizontalContentAlignment", typeof(HorizontalAlignment), typeof(AlignableWrapPanel), new PropertyMetadata(HorizontalAlignment.Left));
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the horizontal content alignment.
        /// </summary>
        /// <value>The content alignment.</value>
        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }
        #endregion
        #region Method overriding
        /// <summary>
        /// Measures the override.
        /// </summary>
        /// <param name="constraint">The constraint.</param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            Size currentLineSize = new Size();
            Size panelSize = new Size();

            UIElementCollection elements = Children;

            for (int i = 0; i < elements.Count; i++)
            {
                UIElement element = elements[i];
                element.Measure(constraint);

                Size desiredSize = element.DesiredSize;

                // A line wraps as soon as adding the next child would exceed the available width;
                // infinite width therefore keeps everything on one line.
                if (currentLineSize.Width + desiredSize.Width > constraint.Width)
                {
                    //need to switch to another line
                    panelSize.Width = Math.Max(currentLineSize.Width, panelSize.Width);
                    panelSize.Height += currentLineSize.Height;

                    currentLineSize = desiredSize;

                    // A child wider than the constraint takes a line of its own, and the following
                    // child starts a fresh empty line.
                    if (desiredSize.Width > constraint.Width) //the element is wider then the constraint - give it a separate line				
                    {
                        panelSize.Width = Math.Max(desiredSize.Width, panelSize.Width);
                        panelSize.Height += desiredSize.Height;
                        currentLineSize = new Size();
                    }
                }
                else //continue to accumulate a line				
                {
                    currentLineSize.Width += desiredSize.Width;
                    currentLineSize.Height = Math.Max(desiredSize.Height, currentLineSize.Height);
                }
            }

            // the last line size, if any should be added				
            panelSize.Width = Math.Max(currentLineSize.Width, panelSize.Width);
            // Adds the last unfinished line; with no children the panel measures as zero size.
            panelSize.Height += currentLineSize.Height;

            return panelSize;
        }

        /// <summary>
        /// Arranges the override.
        /// </summary>
        /// <param name="arrangeBounds">The arrange bounds.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            int firstInLine = 0;
            Size currentLineSize = new Size();
            double accumulatedHeight = 0;
            UIElementCollection elements = Children;

            for (int i = 0; i < elements.Count; i++)
            {
                Size desiredSize = elements[i].DesiredSize;

                // This wrapping logic must mirror MeasureOverride, otherwise arranged lines would
                // not match the measured height.
                if (currentLineSize.Width + desiredSize.Width > arrangeBounds.Width) //need to switch to another line
                {
                    // Arranges the children from firstInLine up to, but not including, i with the
                    // line just completed.
                    ArrangeLine(accumulatedHeight, currentLineSize, arrangeBounds.Width, firstInLine, i);

                    accumulatedHeight += currentLineSize.Height;
                    currentLineSize = desiredSize;

                    if (desiredSize.Width > arrangeBounds.Width) // the element is wider then the constraint - give it a separate line		
                    {
                        // The oversized child alone makes this line; the exclusive end is i+1.
                        ArrangeLine(accumulatedHeight, desiredSize, arrangeBounds.Width, i, i + 1);
                        accumulatedHeight += desiredSize.Height;
                        currentLineSize = new Size();
                    }

                    // Marks where the next line begins: the child that forced the wrap, or the one
                    // after an oversized child.
                    firstInLine = desiredSize.Width > arrangeBounds.Width ? i + 1 : i;
                }
                else //continue to accumulate a line
                {
                    currentLineSize.Width += desiredSize.Width;
                    currentLineSize.Height = Math.Max(desiredSize.Height, currentLineSize.Height);
                }
            }

            // After an oversized child is last, firstInLine equals the count, so no empty line is
            // arranged.
            if (firstInLine < elements.Count)
            {
                //arrange the leftover line
                ArrangeLine(accumulatedHeight, currentLineSize, arrangeBounds.Width, firstInLine, elements.Count);
            }

            return arrangeBounds;
        }
        #endregion
        #region Helper methods

        /// <summary>
        /// Arranges the line.
        /// </summary>
        /// <param name="y">The y.</param>
        /// <param name="lineSize">Size of the line.</param>
        /// <param name="boundsWidth">Width of the bounds.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        private void ArrangeLine(double y, Size lineSize, double boundsWidth, int start, int end)
        {
            double x = 0;

            if (HorizontalContentAlignment == HorizontalAlignment.Center)
            {
                // Centre offset is half the spare width; for an oversized line it becomes negative
                // and the line overflows both sides equally.
                x = (boundsWidth - lineSize.Width) / 2;
            }
            else if (HorizontalContentAlignment == HorizontalAlignment.Right)
            {
                x = boundsWidth - lineSize.Width;
            }

            UIElementCollection elements = Children;

            for (int i = start; i < end; i++)
            {
                UIElement element = elements[i];
                // Every child gets the full line height, so shorter children are stretched or
                // aligned within it by their own vertical alignment.
                element.Arrange(new Rect(x, y, element.DesiredSize.Width, lineSize.Height));

                x += element.DesiredSize.Width;
            }
        }

        #endregion
    }
}
