using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;

namespace Calnotec.Controls.Extensions
{
    /// <summary>
    /// Animated scrolling for a <see cref="ScrollViewer" />.
    /// </summary>
    public static class ScrollViewerExtensions
    {
        /// <summary>
        /// Steps the horizontal offset from where it is to <paramref name="offset" /> over
        /// <paramref name="duration" />, easing out, about once a frame.
        /// </summary>
        /// <returns>A task that completes once the offset has been reached.</returns>
        public static async Task ScrollToHorizontalOffsetWithAnimation(this ScrollViewer scrollViewer, double offset, TimeSpan duration)
        {
            var from = scrollViewer.HorizontalOffset;
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed < duration)
            {
                var progress = watch.Elapsed.TotalMilliseconds / duration.TotalMilliseconds;
                var eased = 1 - Math.Pow(1 - progress, 3);
                scrollViewer.ChangeView(from + (offset - from) * eased, null, null, true);
                await Task.Delay(16);
            }
            scrollViewer.ChangeView(offset, null, null, true);
        }
    }
}
