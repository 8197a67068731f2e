/*
 * Lays children out in equal-width columns side by side, each child taking the panel's full
 * height. MeasureOverride measures every child against the whole available size and derives a
 * desired size from the largest child; ArrangeOverride then splits the final width by Columns and
 * places children left to right in the order of Children.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;

namespace Calnotec.Controls
{
    public class SplitPanel : Panel
    {
        /// <summary>
        /// Number of equal columns the width is split into; default 1.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns",
                                                                                                typeof (int),
                                                                                                typeof (SplitPanel),
                                                                                                new PropertyMetadata(1));

        public int Columns
        {
            get { return (int) GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double x = 0;
            // Example: a final width of 300 with Columns 3 gives 100 per child, placed at x 0, 100
            // and 200; children beyond Columns keep going right, past the panel's width.
            var width = (finalSize.Width/Columns);
            foreach (var child in Children)
            {
                child.Arrange(new Rect(new Point(x, 0), new Size(width, finalSize.Height)));
                x += width;
            }
            // The panel claims the whole final size whatever the number of children.
            return finalSize;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double maxChildHeight = 0d;
            double maxChildWidth = 0d;
            foreach (var child in Children)
            {
                // Each child is measured against the full available size, not a column's width, so
                // its DesiredSize can be wider than the slot it is arranged into.
                child.Measure(availableSize);
                if (maxChildHeight < child.DesiredSize.Height)
                {
                    maxChildHeight = child.DesiredSize.Height;
                }
                if (maxChildWidth < child.DesiredSize.Width)
                {
                    maxChildWidth = child.DesiredSize.Width;
                }
            }
            // With unbounded height, the panel reports its tallest child's height; with unbounded
            // width, Columns columns as wide as its widest child. A bounded size is returned
            // unchanged.
            if (double.IsInfinity(availableSize.Height))
            {
                availableSize.Height = maxChildHeight;
            }
            if (double.IsInfinity(availableSize.Width))
            {
                availableSize.Width = maxChildWidth * Columns;
            }
            return availableSize;
        }
    }
}
