/*
 * Computes the convex hull of 2D vertices with a Graham scan. It picks the lowest point, leftmost
 * on ties, as the pivot and sorts the other points by angle from it. It then walks the sorted
 * points, pushing each one and popping the second-to-top entry while the last three points do not
 * make a strict left turn. Points at the pivot's position are dropped, and points collinear within
 * an edge are skipped or popped, so only corner vertices remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ConvexHullGenerator
    {
        /// <summary>
        /// Returns the hull starting at the pivot, in order of increasing angle from the positive X
        /// axis; the pivot is not repeated at the end.
        /// </summary>
        public static List<Vertex> GenerateGrahamConvexHull(IEnumerable<Vertex> points)
        {
            Vertex bottomMostLeftMostPoint = ConvexHullGenerator.FindBottomMostLeftMostPoint(points);
            List<Vertex> sortedPoints = ConvexHullGenerator.GetSortedPoints(points, bottomMostLeftMostPoint);

            // Map each point to the actual convex hull points.
            List<Vertex> convexHullPoints = new List<Vertex>();
            // The pivot is always a hull corner, so it seeds the stack before the scan.
            convexHullPoints.Add(bottomMostLeftMostPoint);
            foreach (Vertex sortedPoint in sortedPoints)
            {
                // Equal angles sort farther-first, so a nearer point on the ray to the newest hull
                // point lies inside an edge and is skipped.
                if (ConvexHullGenerator.IsPointInnerToPreviousConnectionLine(convexHullPoints, sortedPoint))
                {
                    continue;
                }

                convexHullPoints.Add(sortedPoint);
                while (ConvexHullGenerator.ShouldRemovePointFromGrahamConvexHull(convexHullPoints))
                {
                    // The middle of the last three points sits at index Count - 2. The loop
                    // repeats because one removal can expose another non-left turn further back.
                    convexHullPoints.RemoveAt(convexHullPoints.Count - 2);
                }
            }

            return convexHullPoints;
        }

        /// <summary>
        /// Example: pivot (0,0), newest hull point (4,0), candidate (2,0). The cross product is 0
        /// and length squared 4 &lt; 16, so the result is true. With only the pivot on the stack,
        /// the result is false.
        /// </summary>
        private static bool IsPointInnerToPreviousConnectionLine(List<Vertex> convexHullPoints, Vertex nextPoint)
        {
            if (convexHullPoints.Count > 1)
            {
                Vector first = convexHullPoints[convexHullPoints.Count - 1].Position - convexHullPoints[0].Position;
                Vector candidate = nextPoint.Position - convexHullPoints[0].Position;
                const double epsilon = 1E-08d;
                double rotationDirection = Vector.CrossProduct(first, candidate);
                bool sameLine = rotationDirection.IsZero(epsilon) && candidate.LengthSquared < first.LengthSquared;

                return sameLine;
            }

            return false;
        }

        /// <summary>
        /// True when the cross product of (p[n-2] - p[n-3]) and (p[n-1] - p[n-3]) is at most 0
        /// within 1e-8, meaning a right turn or collinear. Example: (0,0), (2,0), (1,1) gives
        /// cross((2,0), (1,1)) = 2 &gt; 0, so nothing is removed.
        /// </summary>
        private static bool ShouldRemovePointFromGrahamConvexHull(List<Vertex> convexHullPoints)
        {
            if (convexHullPoints.Count > 2)
            {
                Vector first = convexHullPoints[convexHullPoints.Count - 2].Position - convexHullPoints[convexHullPoints.Count - 3].Position;
                Vector second = convexHullPoints[convexHullPoints.Count - 1].Position - convexHullPoints[convexHullPoints.Count - 3].Position;
                const double epsilon = 1E-08d;
                double rotationDirection = Vector.CrossProduct(first, second);
                if (rotationDirection.IsLessThanOrEqualTo(0d, epsilon))
                {
                    // Clock-wise rotation or edge case.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sorts by descending cosine of the angle between the pivot-to-point direction and +X, so
        /// points run from 0 toward 180 degrees. For example, (1,0) with cosine 1 precedes (0,1)
        /// with cosine 0, which precedes (-1,1) with cosine about -0.707.
        /// </summary>
        private static List<Vertex> GetSortedPoints(IEnumerable<Vertex> points, Vertex firstPoint)
        {
            Vector horizontal = new Vector(1, 0);
            return points
                .Where(point =>
                {
                    // Removes the pivot and any point at its position, so every remaining
                    // direction has nonzero length before Normalize.
                    bool isEdgeCase = (point.Position - firstPoint.Position).LengthSquared.IsZero(epsilon: 1E-08d);
                    return !isEdgeCase;
                })
                .OrderByDescending(point =>
                {
                    Vector directionToPoint = point.Position - firstPoint.Position;
                    if (directionToPoint.LengthSquared.IsZero(epsilon: 1E-08d))
                    {
                        return double.MaxValue;
                    }
                    else
                    {
                        directionToPoint.Normalize();
                        // Vector.Multiply of two vectors is their dot product; with a unit
                        // direction and (1,0), it equals the direction's X, the cosine of its
                        // angle.
                        return Vector.Multiply(directionToPoint, horizontal);
                    }
                })
                .ThenByDescending(point =>
                {
                    Vector directionToPoint = point.Position - firstPoint.Position;
                    return directionToPoint.LengthSquared;
                })
                .ToList();
        }

        /// <summary>
        /// Single pass for the smallest Y, preferring the smaller X when Y values match within
        /// 1e-8; the MaxValue sentinel lets the first point win. Returns null for an empty
        /// sequence.
        /// </summary>
        private static Vertex FindBottomMostLeftMostPoint(IEnumerable<Vertex> points)
        {
            Point bottomMostLeftMostPoint = new Point(double.MaxValue, double.MaxValue);
            Vertex bottomMostLeftMostData = null;
            foreach (Vertex point in points)
            {
                if (point.Position.Y.IsEqualTo(bottomMostLeftMostPoint.Y, epsilon: 1E-08d) &&
                    point.Position.X < bottomMostLeftMostPoint.X)
                {
                    bottomMostLeftMostPoint = point.Position;
                    bottomMostLeftMostData = point;
                }
                else if (point.Position.Y < bottomMostLeftMostPoint.Y)
                {
                    bottomMostLeftMostPoint = point.Position;
                    bottomMostLeftMostData = point;
                }
            }

            return bottomMostLeftMostData;
        }
    }
}
