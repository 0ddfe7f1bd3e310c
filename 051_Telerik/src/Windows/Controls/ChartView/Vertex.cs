/*
 * Vertex wraps a fixed position and keeps reference identity, since it overrides neither Equals
 * nor GetHashCode. PointEqualityComparer treats points as equal when both coordinates match after
 * rounding to a set number of decimals, and it hashes the rounded point so equal points share a
 * hash.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class Vertex
    {
        private readonly Point position;

        public Vertex(Point position)
        {
            this.position = position;
        }

        public Point Position
        {
            get { return this.position; }
        }

        public override string ToString()
        {
            // The default object hash code tells apart distinct vertices at the same position.
            return string.Format("<V{0}({1}; {2})>", this.GetHashCode(), this.Position.X, this.Position.Y);
        }
    }

    internal class PointEqualityComparer : IEqualityComparer<Point>
    {
        private readonly int digitsToRound;

        public PointEqualityComparer(int digitsToRound)
        {
            this.digitsToRound = digitsToRound;
        }

        public bool Equals(Point x, Point y)
        {
            Point roundedX = this.Round(x);
            Point roundedY = this.Round(y);

            return roundedX.Equals(roundedY);
        }

        public int GetHashCode(Point point)
        {
            Point rounded = this.Round(point);
            return rounded.GetHashCode();
        }

        /// <summary>
        /// With 2 digits, 1.234 and 1.231 both become 1.23 and compare equal. However, 1.2349 and
        /// 1.2351 round to 1.23 and 1.24 and do not compare equal.
        /// </summary>
        private Point Round(Point point)
        {
            double roundedX = System.Math.Round(point.X, digitsToRound);
            double roundedY = System.Math.Round(point.Y, digitsToRound);
            return new Point(roundedX, roundedY);
        }
    }
}
