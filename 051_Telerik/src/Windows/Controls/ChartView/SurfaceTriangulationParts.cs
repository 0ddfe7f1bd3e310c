using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// How the points of a surface are joined into triangles.
    /// </summary>
    public enum TriangulationAlgorithm
    {
        SimpleRadial,
        SimpleParallel,
        Delaunay
    }

    /// <summary>
    /// The kind of a triangle that is filled row by row: with a horizontal base below its apex (Top),
    /// above it (Bottom), or with no horizontal edge (Other, split into a Top and a Bottom).
    /// </summary>
    internal enum TriangleType
    {
        Other,
        Top,
        Bottom
    }

    /// <summary>
    /// The corners of a triangle to fill, named by where they stand.
    /// </summary>
    internal struct TriangleInfo
    {
        internal TriangleType type;
        internal IntPoint top;
        internal IntPoint bottom;
        internal IntPoint left;
        internal IntPoint right;
        internal IntPoint other;
    }

    /// <summary>
    /// The three vertex indexes of a triangle of a mesh.
    /// </summary>
    internal struct TriangleIndexes
    {
        internal int index0;
        internal int index1;
        internal int index2;
    }

    /// <summary>
    /// A pixel and its colour.
    /// </summary>
    internal struct IntPointColorTuple
    {
        internal IntPoint point;
        internal FastColor color;
    }

    /// <summary>
    /// Gives the triangles that share an edge.
    /// </summary>
    internal interface IEdgeTrianglesProvider
    {
        IEnumerable<Triangle> GetTriangles(Edge edge);
    }

    /// <summary>
    /// The edges a Delaunay insertion still has to check for flipping.
    /// </summary>
    internal interface IDelaunayFlippingContext
    {
        void MarkEdgeAsDelaunayCheckedEdge(Edge edge);

        void EnqueueEdgeToCheck(Edge edge);

        bool TryDequeueNextEdgeToCheck(out Edge edge);
    }

    /// <summary>
    /// Comparisons of doubles that take values within the chart's tolerance as equal, and barycentric coordinates.
    /// </summary>
    internal static class RadMathExtensions
    {
        /// <summary>
        /// The tolerance of the chart's layout (that of RadMath.IsZero).
        /// </summary>
        private const double DefaultEpsilon = 1e-10;

        internal static bool IsZero(this double value, double epsilon = DefaultEpsilon)
        {
            return Math.Abs(value) < epsilon;
        }

        internal static bool IsEqualTo(this double value, double other, double epsilon = DefaultEpsilon)
        {
            return (value - other).IsZero(epsilon);
        }

        internal static bool IsLessThan(this double value, double other, double epsilon = DefaultEpsilon)
        {
            return value < other && !value.IsEqualTo(other, epsilon);
        }

        internal static bool IsLessThanOrEqualTo(this double value, double other, double epsilon = DefaultEpsilon)
        {
            return value < other || value.IsEqualTo(other, epsilon);
        }

        internal static bool IsGreaterThanOrEqualTo(this double value, double other, double epsilon = DefaultEpsilon)
        {
            return value > other || value.IsEqualTo(other, epsilon);
        }

        /// <summary>
        /// The weights of a, b and c (X, Y, Z) that give the point; all of them are between 0 and 1
        /// when the point is inside the triangle.
        /// </summary>
        internal static Point3D GetBarycentricCoordinates(this Point point, Point a, Point b, Point c)
        {
            Vector v0 = b - a;
            Vector v1 = c - a;
            Vector v2 = point - a;
            double d00 = v0 * v0;
            double d01 = v0 * v1;
            double d11 = v1 * v1;
            double d20 = v2 * v0;
            double d21 = v2 * v1;
            double denominator = d00 * d11 - d01 * d01;
            double v = (d11 * d20 - d01 * d21) / denominator;
            double w = (d00 * d21 - d01 * d20) / denominator;
            return new Point3D(1 - v - w, v, w);
        }
    }
}
