/*
 * Lays out children left to right in equal-width slots, each as tall as the panel. Measuring
 * offers every child the full available size, and arranging splits the final width by Columns,
 * moving the x offset one slot per child.
 */
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Calnotec.Controls
{
    public class GridHeaderPanel : Panel
    {
        public static readonly DependencyProperty ColumnsProperty =
    DependencyProperty.Register("Columns", typeof(int), typeof(GridHeaderPanel), new PropertyMetadata(1));

        
        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }
       

        protected override Size ArrangeOverride(Size finalSize)
        {
            double offset = 0;
            // With a width of 300 and Columns at 3, each slot is 100 wide, so a fourth child would
            // start at x 300, past the right edge.
            double elWidth = finalSize.Width / Columns;
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(new Point(offset, 0), new Size(elWidth , finalSize.Height)));
                offset += elWidth;
            }
            return finalSize;


        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
                child.Measure(availableSize);
            return availableSize;
        }
    }
}
