// Stand-in of the Windows Runtime (not on these machines): the layout members of elements. Nothing is
// measured or arranged here: Measure and Arrange call the overrides and keep what they return, and no
// layout pass ever runs by itself, so SizeChanged and LayoutUpdated are not raised by the host.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml
{
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public sealed partial class SizeChangedEventArgs : RoutedEventArgs
    {
        internal SizeChangedEventArgs(Size previousSize, Size newSize)
        {
            PreviousSize = previousSize;
            NewSize = newSize;
        }

        public Size PreviousSize { get; private set; }

        public Size NewSize { get; private set; }
    }

    public partial class UIElement
    {
        public Size DesiredSize { get; private set; }

        public Size RenderSize
        {
            get
            {
                var element = this as FrameworkElement;
                return element == null ? new Size() : new Size(element.ActualWidth, element.ActualHeight);
            }
        }

        public void Measure(Size availableSize)
        {
            var element = this as FrameworkElement;
            DesiredSize = element == null ? new Size() : element.MeasureOverride(availableSize);
        }

        public void Arrange(Rect finalRect)
        {
            var element = this as FrameworkElement;
            if (element != null)
            {
                element.ArrangeOverride(new Size(finalRect.Width, finalRect.Height));
            }
        }
    }

    public partial class FrameworkElement
    {
        public event SizeChangedEventHandler SizeChanged;

        public event EventHandler<object> LayoutUpdated;

        protected internal virtual Size MeasureOverride(Size availableSize)
        {
            return new Size();
        }

        protected internal virtual Size ArrangeOverride(Size finalSize)
        {
            return finalSize;
        }
    }
}
