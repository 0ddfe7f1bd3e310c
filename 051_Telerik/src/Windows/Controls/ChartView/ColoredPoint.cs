/*
 * Mutable value type pairing a 3D point with a color; its fields are public and writable, and
 * ToString prints the three coordinates followed by the color.
 */
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal struct ColoredPoint
    {
        public Point3D Point;
        public Color Color;

        public ColoredPoint(Point3D point, Color color)
        {
            this.Point = point;
            this.Color = color;
        }

        public override string ToString()
        {
            return string.Format("<{0} {1} {2} {3}>", this.Point.X, this.Point.Y, this.Point.Z, this.Color);
        }
    }
}
