// Stand-in of the Windows Runtime (not on these machines): Windows.Foundation value types.
namespace Windows.Foundation
{
    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }

    public struct Rect
    {
        /// <summary>
        /// A negative width or height is kept here, where the runtime's Rect throws
        /// ArgumentException.
        /// </summary>
        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Rect(Point point, Size size)
            : this(point.X, point.Y, size.Width, size.Height)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public enum PropertyType { Single }
}
