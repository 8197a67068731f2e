// Stand-in of the Windows Runtime (not on these machines): shapes, as elements that hold their brushes.
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Shapes
{
    public partial class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
    }

    public sealed partial class Rectangle : Shape
    {
    }

    public sealed partial class Ellipse : Shape
    {
    }
}
