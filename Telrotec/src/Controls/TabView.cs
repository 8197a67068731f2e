/*
 * A FlipView whose selection handler makes the content presenter of newly selected items visible
 * and collapses the presenter of deselected ones, so only the current page's content is shown. A
 * recursive visual-tree search finds each presenter inside the item's FlipViewItem container.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Telrotec.Controls
{
    public class TabView : FlipView
    {
        private void TabView_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            foreach (var item in e.AddedItems)
            {
                var container = (FlipViewItem)this.ItemContainerGenerator.ContainerFromItem(item);
                var presenter = this.FindVisualChild<ContentPresenter>(container);
                presenter.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }

            foreach (var item in e.RemovedItems)
            {
                var container = (FlipViewItem)this.ItemContainerGenerator.ContainerFromItem(item);
                var presenter = this.FindVisualChild<ContentPresenter>(container);
                presenter.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Searches depth-first in pre-order: each child is tested before its own descendants are
        /// searched. The first match in that order is returned, or null when the subtree holds
        /// none.
        /// </summary>
        private T FindVisualChild<T>(DependencyObject obj)
            where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }

                // Descending into a child that did not match lets the search reach presenters
                // nested at any depth inside the container template.
                var childOfChild = FindVisualChild<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }
    }
}
