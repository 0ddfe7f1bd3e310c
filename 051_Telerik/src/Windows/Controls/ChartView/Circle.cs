/*
 * Immutable circle given by its center and squared radius. Its debug string includes the hash
 * code, so separate instances with equal values can be told apart.
 */
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    internal class Circle
    {
        private readonly Point center;
        /// <summary>
        /// Stored already squared, so callers must pass the square of the radius and not the radius
        /// itself.
        /// </summary>
        private readonly double radiusSquared;

        public Circle(Point center, double radiusSquared)
        {
            this.center = center;
            this.radiusSquared = radiusSquared;
        }

        public Point Center
        {
            get
            {
                return this.center;
            }
        }

        public double RadiusSquared
        {
            get
            {
                return this.radiusSquared;
            }
        }

        public override string ToString()
        {
            return string.Format("<C{0} ({1} {2}) {3}>", this.GetHashCode(), this.Center.X, this.Center.Y, this.RadiusSquared);
        }
    }
}
