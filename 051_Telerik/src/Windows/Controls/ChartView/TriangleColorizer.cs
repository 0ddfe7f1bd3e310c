/*
 * Colors a pixel by blending the three vertex colors of its triangle. Each vertex's weight is the
 * ratio of two signed areas: the area the pixel forms with the opposite edge, over the area the
 * vertex forms with that edge. The weight is 1 at the vertex and 0 on the opposite edge, and the
 * three weights sum to 1.
 */
namespace Telerik.Windows.Controls.ChartView
{
    internal class TriangleColorizer
    {
        internal static FastColor GetColorForPointInTriangle(IntPoint point, IntPointColorTuple tuple0, IntPointColorTuple tuple1, IntPointColorTuple tuple2)
        {
            var proximityCoef0 = ComputeProximityCoef(point, tuple0, tuple1, tuple2);
            // A weight above 0.99 means the pixel is practically on that vertex, so its color is
            // returned without blending.
            if (proximityCoef0 > 0.99)
            {
                return tuple0.color;
            }
    
            var proximityCoef1 = ComputeProximityCoef(point, tuple1, tuple0, tuple2);
            if (proximityCoef1 > 0.99)
            {
                return tuple1.color;
            }
    
            var proximityCoef2 = 1 - proximityCoef0 - proximityCoef1;
            if (proximityCoef2 > 0.99)
            {
                return tuple2.color;
            }
    
            // Rounded pixels can fall just outside the triangle and give a negative weight. Only
            // the first negative weight found is moved onto the other two.
            if (proximityCoef0 < 0)
            {
                ApplyPointOutsideTriangleFix(ref proximityCoef0, ref proximityCoef1, ref proximityCoef2);
            }
            else if (proximityCoef1 < 0)
            {
                ApplyPointOutsideTriangleFix(ref proximityCoef1, ref proximityCoef0, ref proximityCoef2);
            }
            else if (proximityCoef2 < 0)
            {
                ApplyPointOutsideTriangleFix(ref proximityCoef2, ref proximityCoef0, ref proximityCoef1);
            }
    
            return new FastColor
                {
                    a = (byte)(proximityCoef0 * tuple0.color.a + proximityCoef1 * tuple1.color.a + proximityCoef2 * tuple2.color.a),
                    r = (byte)(proximityCoef0 * tuple0.color.r + proximityCoef1 * tuple1.color.r + proximityCoef2 * tuple2.color.r),
                    g = (byte)(proximityCoef0 * tuple0.color.g + proximityCoef1 * tuple1.color.g + proximityCoef2 * tuple2.color.g),
                    b = (byte)(proximityCoef0 * tuple0.color.b + proximityCoef1 * tuple1.color.b + proximityCoef2 * tuple2.color.b)
                };
        }
    
        private static void ApplyPointOutsideTriangleFix(ref double negative, ref double coef1, ref double coef2)
        {
            // Half of the negative amount goes to each of the other weights, so the total stays 1.
            // Example: (-0.1, 0.6, 0.5) becomes (0, 0.55, 0.45).
            coef1 = coef1 + (negative / 2);
            coef2 = coef2 + (negative / 2);
            negative = 0;
        }
    
        private static double ComputeProximityCoef(IntPoint indexes, IntPointColorTuple tuple0, IntPointColorTuple tuple1, IntPointColorTuple tuple2)
        {
            var proximityCoef0 = ComputeDistanceFromPointToLineCoef(indexes.x, indexes.y, tuple1.point.x, tuple1.point.y, tuple2.point.x, tuple2.point.y) /
                ComputeDistanceFromPointToLineCoef(tuple0.point.x, tuple0.point.y, tuple1.point.x, tuple1.point.y, tuple2.point.x, tuple2.point.y);
            return proximityCoef0;
        }
    
        private static double ComputeDistanceFromPointToLineCoef(double pointX, double pointY, double lineStartX, double lineStartY, double lineEndX, double lineEndY)
        {
            if (lineStartX == lineEndX && lineStartY == lineEndY)
            {
                return Telerik.Charting.RadMath.GetPointDistance(pointX, lineStartX, pointY, lineStartY);
            }
    
            // The cross product of the line direction with the vector to the point. Its sign tells
            // the side of the line, and its size is twice the triangle's area, so the ratio in
            // ComputeProximityCoef is a signed area ratio.
            var distanceCoef = (lineEndX - lineStartX) * (lineStartY - pointY) - (lineStartX - pointX) * (lineEndY - lineStartY);
            return distanceCoef;
        }
    }
}
