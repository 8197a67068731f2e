/*
 * Walks the XAML visual tree below an element: direct children, then a lazy breadth-first walk
 * that the typed lookups filter. Each member is an iterator, so the tree is read only when
 * enumerated, as it stands then.
 */
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Calnotec.Common.Extensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Yields only direct children, in VisualTreeHelper index order. A leaf yields nothing.
        /// </summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(this DependencyObject element)
        {
            var count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                yield return VisualTreeHelper.GetChild(element, i);
            }
        }

        /// <summary>
        /// Every element below this one, breadth first.
        /// </summary>
        public static IEnumerable<DependencyObject> GetDescendants(this DependencyObject element)
        {
            // Seeding the queue with the children means the element itself is never yielded.
            var queue = new Queue<DependencyObject>(element.GetVisualChildren());
            while (queue.Count > 0)
            {
                var child = queue.Dequeue();
                yield return child;
                // A child's children are queued only after the child is yielded, so a caller that
                // stops early never reads deeper levels.
                foreach (var grandChild in child.GetVisualChildren())
                {
                    queue.Enqueue(grandChild);
                }
            }
        }

        public static IEnumerable<T> GetDescendantsOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.GetDescendants().OfType<T>();
        }

        /// <summary>
        /// Returns the shallowest match, or null when none exists.
        /// </summary>
        public static T GetFirstDescendantOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.GetDescendantsOfType<T>().FirstOrDefault();
        }
    }
}
