/*
 * An integer pixel position used while rasterizing colored triangles. Two points are equal when
 * both x and y match.
 */
namespace Telerik.Windows.Controls.ChartView
{
    internal struct IntPoint
    {
        internal int x;
        internal int y;
    
        /// <summary>
        /// This equality is what PixelInTriangleFinder uses to detect triangles whose vertices
        /// coincide.
        /// </summary>
        public static bool operator ==(IntPoint point1, IntPoint point2)
        {
            return point1.x == point2.x && point1.y == point2.y;
        }
    
        public static bool operator !=(IntPoint point1, IntPoint point2)
        {
            return !(point1 == point2);
        }
    
        public override bool Equals(object obj)
        {
            return obj is IntPoint && this == (IntPoint)obj;
        }
    
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
