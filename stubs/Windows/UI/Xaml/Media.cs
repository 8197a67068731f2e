// Stand-in of the Windows Runtime (not on these machines): brushes, transforms and projections as values.
namespace Windows.UI.Xaml.Media
{
    public partial class Brush : DependencyObject
    {
    }

    public partial class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        /// <summary>
        /// A plain property here, unlike WinRT's dependency property.
        /// </summary>
        public Color Color { get; set; }
    }

    public partial class Transform : DependencyObject
    {
    }

    public partial class CompositeTransform : Transform
    {
        public double TranslateX { get; set; }

        public double TranslateY { get; set; }
    }

    public partial class Projection : DependencyObject
    {
    }

    public partial class PlaneProjection : Projection
    {
        public double RotationX { get; set; }
    }
}
