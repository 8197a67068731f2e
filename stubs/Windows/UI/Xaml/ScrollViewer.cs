// Stand-in of the Windows Runtime (not on these machines): scrolling. A scroll viewer keeps its offsets
// and zoom as they are asked for and raises ViewChanged once the view has changed; as nothing is laid
// out its extent is 0 and its viewport is its own size, so offsets are only kept from going below 0.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
    public sealed partial class ScrollViewerViewChangedEventArgs
    {
        public ScrollViewerViewChangedEventArgs()
        {
        }

        public bool IsIntermediate { get; internal set; }
    }

    public sealed partial class ScrollViewer : ContentControl
    {
        public ScrollViewer()
        {
            ZoomFactor = MinZoomFactor = 1;
            MaxZoomFactor = 10;
        }

        public event EventHandler<ScrollViewerViewChangedEventArgs> ViewChanged;

        public double HorizontalOffset { get; private set; }

        public double VerticalOffset { get; private set; }

        public float ZoomFactor { get; private set; }

        public float MinZoomFactor { get; set; }

        public float MaxZoomFactor { get; set; }

        public double ViewportHeight
        {
            get { return ActualHeight; }
        }

        /// <summary>The content is not measured, so its extent is 0 and there is nothing to scroll by.</summary>
        public double ScrollableHeight
        {
            get { return 0; }
        }

        public bool ChangeView(double? horizontalOffset, double? verticalOffset, float? zoomFactor)
        {
            return ChangeView(horizontalOffset, verticalOffset, zoomFactor, false);
        }

        public bool ChangeView(double? horizontalOffset, double? verticalOffset, float? zoomFactor, bool disableAnimation)
        {
            var horizontal = Math.Max(0, horizontalOffset ?? HorizontalOffset);
            var vertical = Math.Max(0, verticalOffset ?? VerticalOffset);
            var zoom = Math.Min(MaxZoomFactor, Math.Max(MinZoomFactor, zoomFactor ?? ZoomFactor));
            if (horizontal == HorizontalOffset && vertical == VerticalOffset && zoom == ZoomFactor)
            {
                return true;
            }
            HorizontalOffset = horizontal;
            VerticalOffset = vertical;
            ZoomFactor = zoom;
            var handler = ViewChanged;
            if (handler != null)
            {
                handler(this, new ScrollViewerViewChangedEventArgs());
            }
            return true;
        }

        public void ScrollToVerticalOffset(double offset)
        {
            ChangeView(null, offset, null, true);
        }
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public enum ScrollingIndicatorMode { None, TouchIndicator, MouseIndicator }

    public enum ScrollEventType { SmallDecrement, SmallIncrement, LargeDecrement, LargeIncrement, ThumbPosition, ThumbTrack, First, Last, EndScroll }

    public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

    public sealed partial class ScrollEventArgs : RoutedEventArgs
    {
        public double NewValue { get; internal set; }

        public ScrollEventType ScrollEventType { get; internal set; }
    }

    public partial class RangeBase : Control
    {
        public double Value { get; set; }
    }

    public sealed partial class ScrollBar : RangeBase
    {
        public event ScrollEventHandler Scroll;

        public Orientation Orientation { get; set; }

        public ScrollingIndicatorMode IndicatorMode { get; set; }
    }
}
