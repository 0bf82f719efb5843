/*
 * Extension methods that walk the WPF visual tree from a given element, either down through its
 * children or up through its parents. The downward walk is lazy and depth-first: each child is
 * yielded before its own descendants.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ELREBEX.Framework.Controls
{
    public static class DependencyObjectEx
    {
        /// <summary>
        /// The depth argument counts the extra levels below the direct children. Depth 0 yields
        /// only the children, and depth 1 also yields the grandchildren. Each recursive call lowers
        /// it by one until it reaches 0.
        /// </summary>
        public static IEnumerable<DependencyObject> Descendents(this DependencyObject root, int depth)
        {
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(root, i);
                yield return child;
                if (depth > 0)
                {
                    foreach (var descendent in Descendents(child, depth - 1))
                        yield return descendent;
                }
            }
        }
        public static IEnumerable<DependencyObject> Descendents(this DependencyObject root)
        {
            // Passing int.MaxValue means the depth limit is never reached in practice, so the
            // whole subtree is enumerated.
            return Descendents(root, int.MaxValue);
        }

        /// <summary>
        /// The root itself is not yielded. The walk starts at its parent and stops when
        /// VisualTreeHelper.GetParent returns null.
        /// </summary>
        public static IEnumerable<DependencyObject> Ancestors(this DependencyObject root)
        {
            var current = VisualTreeHelper.GetParent(root);
            while (current != null)
            {
                yield return current;
                current = VisualTreeHelper.GetParent(current);
            }
        }
    }
}
