// Stand-in of the Windows Runtime (not on these machines): brushes, transforms and projections as values.
namespace Windows.UI.Xaml.Media
{
    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class Transform : DependencyObject
    {
    }

    public class CompositeTransform : Transform
    {
        public double TranslateX { get; set; }

        public double TranslateY { get; set; }
    }

    public class Projection : DependencyObject
    {
    }

    public class PlaneProjection : Projection
    {
        public double RotationX { get; set; }
    }
}
