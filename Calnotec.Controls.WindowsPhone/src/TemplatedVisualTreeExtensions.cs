/*
 * Breadth-first searches of the visual tree below an element for elements of a given type, walking
 * the children returned by GetVisualChildren and keeping only FrameworkElements. With
 * applyTemplates set, each Control met gets ApplyTemplate before its children are read, so parts
 * created by templates are searched too. The starting element itself is never returned.
 */
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Calnotec.Common.Extensions;

namespace Calnotec.Controls
{
    public static class TemplatedVisualTreeExtensions
    {
        /// <summary>
        /// Returns the match nearest by depth, the first found on the shallowest level, or null
        /// when there is none.
        /// </summary>
        public static T GetFirstLogicalChildByType<T>(this FrameworkElement parent, bool applyTemplates)
            where T : FrameworkElement
        {
            var queue = new Queue<FrameworkElement>();
            queue.Enqueue(parent);

            while (queue.Count > 0)
            {
                var item = queue.Dequeue();

                // Only if its a real control though, there are other derivded types of element.
                var control = item as Control;
                if (applyTemplates && control != null)
                {
                    control.ApplyTemplate();
                }

                // The parent is queued so its template gets applied, but this check skips it, so a
                // parent of type T is not returned.
                if (item is T && item != parent)
                {
                    return (T) item;
                }

                foreach (var subItem in item.GetVisualChildren().OfType<FrameworkElement>())
                {
                    queue.Enqueue(subItem);
                }
            }

            return null;
        }

        /// <summary>
        /// An iterator: nothing, not even the parent's ApplyTemplate, runs until the result is
        /// enumerated, and matches come out in breadth-first order.
        /// </summary>
        public static IEnumerable<T> GetLogicalChildrenByType<T>(this FrameworkElement parent, bool applyTemplates)
            where T : FrameworkElement
        {
            if (applyTemplates && parent is Control)
            {
                ((Control) parent).ApplyTemplate();
            }

            // Seeding the queue with the children rather than the parent keeps the parent out of
            // the results.
            var queue = new Queue<FrameworkElement>(parent.GetVisualChildren().OfType<FrameworkElement>());

            while (queue.Count > 0)
            {
                var item = queue.Dequeue();

                // Only if its a real control though, there are other derivded types of element.
                if (applyTemplates && item is Control)
                {
                    ((Control) item).ApplyTemplate();
                }

                if (item is T)
                {
                    // A match's own children are still queued, so matches nested inside matches
                    // are yielded too.
                    yield return (T) item;
                }

                foreach (var subItem in item.GetVisualChildren().OfType<FrameworkElement>())
                {
                    queue.Enqueue(subItem);
                }
            }
        }
    }
}
