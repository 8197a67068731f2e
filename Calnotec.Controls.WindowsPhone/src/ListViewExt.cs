/*
 * Extends ListView with helpers that scroll the ScrollViewer found in its template and with a
 * ToTop event raised when the vertical offset is exactly zero. OnApplyTemplate captures that
 * ScrollViewer and hooks its events, so it must run before any other member is used. The
 * SizeChanged handler also searches the viewer once for its vertical scroll bar and switches it to
 * touch-indicator mode.
 */
using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Calnotec.Common.Extensions;

namespace Calnotec.Controls
{
    public class ListViewExt : ListView
    {
        public event EventHandler ToTop;

        protected virtual void OnToTop()
        {
            ToTop?.Invoke(this, EventArgs.Empty);
        }

        public void ScrollToTop()
        {
            this.ScrollViewer.ScrollToVerticalOffset(0);
        }

        public void ScrollToBottom()
        {
            var scrollViewer = this.GetFirstDescendantOfType<ScrollViewer>();

            // The viewer is measured at its rendered size before ScrollableHeight is read as the
            // target, and the scroll may animate.
            scrollViewer.Measure(scrollViewer.RenderSize);

            scrollViewer.ChangeView(0, scrollViewer.ScrollableHeight,
              scrollViewer.ZoomFactor, false);
        }

        public ScrollViewer ScrollViewer { get; private set; }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // ScrollViewer remains null until the template is applied.
            this.ScrollViewer = this.GetFirstDescendantOfType<ScrollViewer>();
            this.ScrollViewer.ViewChanged += scrollViewer_ViewChanged;
            this.ScrollViewer.SizeChanged += this.scrollViewer_SizeChanged;
        }

        public void ChangeView(double horizontalOffset, double verticalOffset)
        {
            // Passing 1 as the zoom factor resets any zoom on each call.
            this.ScrollViewer.ChangeView(horizontalOffset, verticalOffset, 1);
        }

        public double VerticalOffset => this.ScrollViewer.VerticalOffset;

        public void ScrollToVerticalOffset(double offset)
        {
            this.ScrollViewer.ScrollToVerticalOffset(offset);
        }
        private void scrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ScrollViewer.VerticalOffset.Equals(0))
            {
                this.OnToTop();
            }

            // The bar is searched for only while verticalBar is null. Once one is found it is
            // cached, so the indicator mode is set and BarScroll is subscribed only once. If no
            // vertical bar is found, the search repeats on the next size change.
            if (this.verticalBar == null)
            {
                var scrollbars = this.ScrollViewer.GetDescendantsOfType<ScrollBar>().ToList();
                this.verticalBar = scrollbars.FirstOrDefault(x => x.Orientation == Orientation.Vertical);
                if (this.verticalBar != null)
                {
                    this.verticalBar.IndicatorMode = ScrollingIndicatorMode.TouchIndicator;
                    this.verticalBar.Scroll += this.BarScroll;
                }
            }

        }
        private void scrollViewer_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            if (this.ScrollViewer.VerticalOffset.Equals(0))
            {
                this.OnToTop();
                return;
            }
        }

        /// <summary>
        /// Holds the vertical bar once a size change has found it.
        /// </summary>
        private ScrollBar verticalBar;

        private void BarScroll(object sender, ScrollEventArgs e)
        {

        }
    }
}
