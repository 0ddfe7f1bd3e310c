/*
 * Holds the shared state for one triangulation run. Input points are deduplicated, and each
 * distinct point becomes a Vertex that remembers the index of its first occurrence. The
 * constructor builds the root triangles for the chosen algorithm. SimpleRadial builds a fan over
 * the convex hull, SimpleParallel builds a zigzag strip over the hull, and Delaunay uses one large
 * bounding triangle. The mesh and the triangle graph are then created from those roots.
 * TriangulationGenerator adds triangles to the mesh, splits and flips through the graph, and opens
 * a FlippingEdgesContext through BeginFlippingContext, one at a time. TriangulationResult leaves
 * out Delaunay triangles that touch the artificial bounding vertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    internal class TriangulationContext
    {
        /// <summary>
        /// Maps each distinct vertex to the input index of the first point equal to it. Later
        /// duplicates get no entry of their own.
        /// </summary>
        private readonly Dictionary<Vertex, int> vertexToPositionIndex;
        private readonly TriangularMesh mesh;
        private readonly TrianglesGraph trianglesGraph;
        private readonly TriangulationAlgorithm algorithm;
        private readonly Triangle[] initialRootTriangles;
        /// <summary>
        /// Non-null only between BeginFlippingContext and the disposal of the object it returns.
        /// </summary>
        private FlippingEdgesContext flippingContext;

        public TriangulationContext(TriangulationAlgorithm algorithm, IEnumerable<Point> points)
        {
            this.vertexToPositionIndex = new Dictionary<Vertex, int>();

            // Points that this comparer (constructed with 4) treats as equal are kept only once.
            var existingPositions = new HashSet<Point>(new PointEqualityComparer(4));
            int positionIndex = 0;

            this.algorithm = algorithm;

            foreach (var position in points)
            {
                // For example, with input p0, p1, p0, vertices are created for indices 0 and 1
                // only. The counter still advances on the duplicate, so stored indices keep
                // matching positions in the input sequence.
                if (existingPositions.Add(position))
                {
                    this.vertexToPositionIndex.Add(new Vertex(position), positionIndex);
                }

                positionIndex++;
            }

            Triangle initialRootTriangle;
            switch (this.algorithm)
            {
                case TriangulationAlgorithm.SimpleRadial:
                    // ToArray evaluates the iterator once. This ensures the mesh, filled by the
                    // generator from InitialRootTriangles, and the graph hold the same Triangle
                    // instances; re-enumerating the iterator would create new ones.
                    this.initialRootTriangles = this.CalculateConvexHullInitialRootRadialTriangles().ToArray();
                    break;
                case TriangulationAlgorithm.SimpleParallel:
                    this.initialRootTriangles = this.CalculateConvexHullInitialRootParallelTriangles().ToArray();
                    break;
                case TriangulationAlgorithm.Delaunay:
                    initialRootTriangle = this.CreateInitialBoundingTriangle();
                    this.initialRootTriangles = new[] { initialRootTriangle };
                    break;
                default:
                    // Any other enum value is rejected here, before the mesh or graph exist.
                    throw new NotSupportedException(string.Format("Not supported algorithm type: {0}", algorithm));
            }

            // The mesh starts empty; TriangulationGenerator adds the root triangles to it before
            // inserting vertices.
            this.mesh = new TriangularMesh();
            this.trianglesGraph = new TrianglesGraph(
                this.initialRootTriangles,
                this.mesh);
        }

        public IEnumerable<Triangle> TriangulationResult
        {
            get
            {
                if (this.algorithm == TriangulationAlgorithm.Delaunay)
                {
                    // The bounding triangle's three vertices are not input points, so any mesh
                    // triangle using one of them is dropped. GetPositionIndex would also throw for
                    // such vertices.
                    var filter = new HashSet<Vertex>(this.initialRootTriangles.First().Vertices);
                    foreach (var childTriangle in this.mesh.Triangles)
                    {
                        bool containsPseudoVertex = filter.Contains(childTriangle.A) || filter.Contains(childTriangle.B) || filter.Contains(childTriangle.C);
                        if (!containsPseudoVertex)
                        {
                            yield return childTriangle;
                        }
                    }
                }
                else
                {
                    // Hull-based roots use only real input vertices, so every mesh triangle is
                    // part of the result.
                    foreach (var triangle in this.mesh.Triangles)
                    {
                        yield return triangle;
                    }
                }
            }
        }

        public IEnumerable<Triangle> InitialRootTriangles
        {
            get
            {
                return this.initialRootTriangles;
            }
        }

        public IEnumerable<Vertex> Vertices
        {
            get
            {
                return this.vertexToPositionIndex.Keys;
            }
        }

        public TriangularMesh Mesh
        {
            get
            {
                return this.mesh;
            }
        }

        public TrianglesGraph TrianglesGraph
        {
            get
            {
                return this.trianglesGraph;
            }
        }

        public IDelaunayFlippingContext FlippingContext
        {
            get
            {
                return this.flippingContext;
            }
        }

        public int GetPositionIndex(Vertex vertex)
        {
            // The Dictionary indexer throws KeyNotFoundException for a vertex not built from the
            // input points, such as a bounding-triangle vertex.
            return this.vertexToPositionIndex[vertex];
        }

        public IDisposable BeginFlippingContext()
        {
            // Only one flipping context may be open at a time; a nested call throws.
            if (this.flippingContext != null)
            {
                throw new InvalidOperationException("Flipping context is already created!");
            }

            this.flippingContext = new FlippingEdgesContext();
            // Disposing clears the field so the next vertex insertion can open a fresh context
            // with empty edge sets.
            return new DisposableAction(() =>
            {
                this.flippingContext = null;
            });
        }

        private IEnumerable<Triangle> CalculateConvexHullInitialRootRadialTriangles()
        {
            var convexHull = ConvexHullGenerator.GenerateGrahamConvexHull(this.Vertices);

            var emptyEdgesDictionary = new UniqueEdgesSet();

            // Fans out from the first hull point. A hull h0..h4 gives (h0,h1,h2), (h0,h2,h3) and
            // (h0,h3,h4). A hull with fewer than three points yields no triangles.
            for (int i = 2; i < convexHull.Count; i++)
            {
                yield return new Triangle(convexHull[0], convexHull[i - 1], convexHull[i], emptyEdgesDictionary);
            }
        }

        private IEnumerable<Triangle> CalculateConvexHullInitialRootParallelTriangles()
        {
            var convexHull = ConvexHullGenerator.GenerateGrahamConvexHull(this.Vertices);

            var emptyEdgesDictionary = new UniqueEdgesSet();

            // Alternates between the two ends of the hull. For 5 hull points: i=0 gives
            // (h0,h1,h2); i=1 gives (h0,h4,h2); i=2 gives (h4,h2,h3); at i=3, d equals c and the
            // loop stops. For 4 points, i=2 stops because d equals b, leaving (h0,h1,h2) and
            // (h0,h3,h2).
            for (int i = 0; i < convexHull.Count * 2; i++)
            {
                int a = i / 2;
                int b = a == 0 ? 0 : convexHull.Count - a;
                int c = (i & 1) == 0 ? a + 1 : convexHull.Count - a - 1;
                int d = a + 2;

                // The strip ends once d runs past the hull or meets index b or c, which would give
                // a degenerate triangle.
                if (d >= convexHull.Count || d == b || d == c)
                {
                    yield break;
                }

                yield return new Triangle(convexHull[b], convexHull[c], convexHull[d], emptyEdgesDictionary);
            }
        }

        private Triangle CreateInitialBoundingTriangle()
        {
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;

            foreach (var vertex in this.Vertices)
            {
                minX = Math.Min(minX, vertex.Position.X);
                minY = Math.Min(minY, vertex.Position.Y);

                maxX = Math.Max(maxX, vertex.Position.X);
                maxY = Math.Max(maxY, vertex.Position.Y);
            }

            double dX = maxX - minX;
            double dY = maxY - minY;
            Point center = new Point((minX + maxX) / 2, (minY + maxY) / 2);

            // The radius equals the bounding-box diagonal, so the box's half-diagonal is radius/2.
            // The vertices (±√3·r, −r) and (0, 2r) form an equilateral triangle whose inscribed
            // circle has radius r, so it encloses the whole box. For a 4×3 box, r = 5, and the
            // vertices sit 10 units from the center.
            double radius = Math.Sqrt(dX * dX + dY * dY);
            double sqrt3OverTwo = Math.Sqrt(3d) * radius;
            Point p1 = center + new Vector(-sqrt3OverTwo, -radius);
            Point p2 = center + new Vector(sqrt3OverTwo, -radius);
            Point p3 = center + new Vector(0d, 2 * radius);

            // The bounding triangle gets its own edge set rather than one shared with other roots.
            return new Triangle(new Vertex(p1), new Vertex(p2), new Vertex(p3), new UniqueEdgesSet());
        }

        /// <summary>
        /// Tracks edge-flipping work for one inserted vertex. The queue holds edges still to test,
        /// and the set holds edges already tested. An edge can be enqueued several times before it
        /// is checked, so duplicates are filtered both when enqueuing and when dequeuing.
        /// </summary>
        private class FlippingEdgesContext : IDelaunayFlippingContext
        {
            private readonly HashSet<Edge> delaunayCheckedEdges;
            private readonly Queue<Edge> edgesToCheck;

            public FlippingEdgesContext()
            {
                this.delaunayCheckedEdges = new HashSet<Edge>();
                this.edgesToCheck = new Queue<Edge>();
            }

            public void MarkEdgeAsDelaunayCheckedEdge(Edge edge)
            {
                this.delaunayCheckedEdges.Add(edge);
            }

            public void EnqueueEdgeToCheck(Edge edge)
            {
                if (!this.delaunayCheckedEdges.Contains(edge))
                {
                    this.edgesToCheck.Enqueue(edge);
                }
            }

            public bool TryDequeueNextEdgeToCheck(out Edge edge)
            {
                // Queue entries for edges that were marked checked after being enqueued are
                // dropped here.
                while (this.edgesToCheck.Count > 0)
                {
                    edge = this.edgesToCheck.Dequeue();
                    if (!this.delaunayCheckedEdges.Contains(edge))
                    {
                        return true;
                    }
                }

                edge = null;
                return false;
            }
        }

        private sealed class DisposableAction : IDisposable
        {
            private readonly Action action;

            public DisposableAction(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                // Runs the action on every call, so disposing twice runs it twice.
                this.action();
            }
        }
    }
}
