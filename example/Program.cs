/*
 * Exercises the library from a console. It lays out five ellipses in a centred wrap panel 100 wide
 * and prints each child's slot, then converts a colour string. It writes a text file to isolated
 * storage and reads it back, and it replaces the LastRun setting with the current time.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using ELREBEX.Framework.Controls;
using ELREBEX.Framework.Persistance;
using ELREBEX.Framework.ValueConverters;

namespace ELREBEX.Framework.Example
{
    /// <summary>
    /// Uses the library as an app would, on the stand-in of the phone's framework.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var panel = new AlignableWrapPanel { HorizontalContentAlignment = HorizontalAlignment.Center };
            foreach (double width in new double[] { 60, 30, 50, 120, 40 })
            {
                panel.Children.Add(new Ellipse { Width = width, Height = 20 });
            }

            panel.Measure(new Size(100, double.PositiveInfinity));
            // The panel is arranged at the width of 100 it was measured at and at the height it
            // measured, so the slots printed below come from that layout.
            panel.Arrange(new Rect(0, 0, 100, panel.DesiredSize.Height));
            Console.WriteLine("Wrap panel 100 wide, centred: {0} x {1}", panel.DesiredSize.Width, panel.DesiredSize.Height);
            for (int i = 0; i < panel.Children.Count; i++)
            {
                // Children holds UIElements while GetLayoutSlot takes a FrameworkElement, hence
                // the cast; the slot is the rect the panel passed to that child's Arrange.
                Rect slot = LayoutInformation.GetLayoutSlot((FrameworkElement)panel.Children[i]);
                Console.WriteLine("  child {0}: x={1} y={2} width={3}", i, slot.X, slot.Y, slot.Width);
            }

            object color = new ArgbString2ColorConverter().Convert("#3366CC", null, null, null);
            Console.WriteLine("\"#3366CC\" converts to {0}", color);

            IsolatedStorageHelper.SaveFile("example/notes/hello.txt", Encoding.UTF8.GetBytes("Hello from isolated storage"));
            Console.WriteLine("Read back: {0}", IsolatedStorageHelper.ReadStringFromFile("example/notes/hello.txt"));

            string lastRun;
            // The setting is read before it is saved, so the value printed is the one left by the
            // previous run.
            IsolatedStorageHelper.ReadApplicaitonSetting("LastRun", out lastRun);
            Console.WriteLine("Previous run saved: {0}", lastRun ?? "(none)");
            string now = DateTime.Now.ToString("u");
            IsolatedStorageHelper.SaveApplicaitonSetting("LastRun", now);
            Console.WriteLine("This run saved: {0}", now);
        }
    }
}
