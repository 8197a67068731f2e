/*
 * Extends ListBox with helpers that scroll the ScrollViewer found in its template and with a ToTop
 * event. OnApplyTemplate has to run first because it captures that ScrollViewer and hooks its
 * ViewChanged and SizeChanged events. Both handlers raise ToTop whenever the vertical offset is
 * exactly zero.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Controls.Primitives;
using Calnotec.Common.Extensions;

namespace Calnotec.Controls
{
    public class ListBoxExt : ListBox
    {
        /// <summary>
        /// Raised after every view or size change that leaves the list at offset zero, so one visit
        /// to the top can raise it several times.
        /// </summary>
        public event EventHandler ToTop;

        protected virtual void OnToTop()
        {
            ToTop?.Invoke(this, EventArgs.Empty);
        }

        public void ScrollToTop()
        {
            this.ScrollViewer.ScrollToVerticalOffset(0);
        }

        public double ViewportHeight => ScrollViewer.ViewportHeight;

        public void ScrollToBottom()
        {
            var scrollViewer = this.GetFirstDescendantOfType<ScrollViewer>();

            // The viewer is measured at its rendered size before ScrollableHeight is read as the
            // target offset. Passing false for disableAnimation allows the jump to animate.
            scrollViewer.Measure(scrollViewer.RenderSize);

            scrollViewer.ChangeView(0, scrollViewer.ScrollableHeight,
              scrollViewer.ZoomFactor, false);
        }

        public ScrollViewer ScrollViewer { get; private set; }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // ScrollViewer stays null until this runs, and every member that uses it depends on
            // that.
            this.ScrollViewer = this.GetFirstDescendantOfType<ScrollViewer>();
            this.ScrollViewer.ViewChanged += scrollViewer_ViewChanged;
            this.ScrollViewer.SizeChanged += this.scrollViewer_SizeChanged;
        }

        public void ChangeView(double horizontalOffset, double verticalOffset)
        {
            // The third argument resets the zoom factor to 1 with each call.
            this.ScrollViewer.ChangeView(horizontalOffset, verticalOffset, 1);
        }

        public double VerticalOffset => this.ScrollViewer.VerticalOffset;

        public void ScrollToVerticalOffset(double offset)
        {
            this.ScrollViewer.ScrollToVerticalOffset(offset);
        }
        private void scrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // An exact comparison, so an offset such as 0.001 does not count as the top.
            if (this.ScrollViewer.VerticalOffset.Equals(0.0))
            {
                this.OnToTop();
            }
        }
        private void scrollViewer_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            if (this.ScrollViewer.VerticalOffset.Equals(0.0))
            {
                this.OnToTop();
                return;
            }
        }
    }
}
