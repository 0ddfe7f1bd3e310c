/*
 * Turns a sequence of 2D points into a flat list of indices, three per triangle, each referring to
 * a position in the input sequence. The mesh is seeded with the context's root triangles, and then
 * each distinct vertex is inserted into the triangle graph. The parent triangles it splits are
 * removed from the mesh, and the child triangles are added. For Delaunay, edges around each
 * inserted vertex are re-checked and flipped before the next vertex is inserted. Finally, each
 * result triangle is emitted with a uniform winding.
 */
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    internal static class TriangulationGenerator
    {
        public static IEnumerable<int> GenerateTriangleIndices(TriangulationAlgorithm algorithm, IEnumerable<Point> points)
        {
            // As an iterator, no work happens until the result is enumerated, and each enumeration
            // rebuilds the whole triangulation.
            var context = new TriangulationContext(algorithm, points);
                
            foreach (var initialRootTriangle in context.InitialRootTriangles)
            {
                // The roots must be in the mesh first, so that the later RemoveTriangle calls on
                // split parents find them.
                context.Mesh.AddTriangle(initialRootTriangle);
            }

            AddVerticesToTriangulation(algorithm, context);

            foreach (var triangle in context.TriangulationResult)
            {
                foreach (var index in GetTriangleIndicesCounterClockwise(context, triangle))
                {
                    yield return index;
                }
            }
        }

        private static void AddVerticesToTriangulation(
            TriangulationAlgorithm algorithm,
            TriangulationContext context)
        {
            foreach (var vertex in context.Vertices)
            {
                // The graph works out which triangles the vertex splits. The mesh is then updated
                // to match, with removals before additions.
                var splitInfo = context.TrianglesGraph.AddInnerVertex(vertex);

                foreach (var parentTriangle in splitInfo.ParentTrianglesToSplit)
                {
                    context.Mesh.RemoveTriangle(parentTriangle);
                }

                foreach (var splitResultChildTriangle in splitInfo.SplitResultChildren)
                {
                    context.Mesh.AddTriangle(splitResultChildTriangle);
                }

                if (algorithm == TriangulationAlgorithm.Delaunay)
                {
                    TriangulationGenerator.FlipNonDelaunayEdges(context, splitInfo);
                }
            }
        }

        private static void FlipNonDelaunayEdges(
            TriangulationContext context,
            TriangleSplitInfo splitInfo)
        {
            Edge edge;
            // The using block clears the flipping context even if flipping throws, so the next
            // vertex can open its own.
            using (context.BeginFlippingContext())
            {
                // Inner edges from the split are marked as checked so they are never queued. Only
                // the outer edges start in the queue.
                foreach (var innerEdge in splitInfo.InnerEdges)
                {
                    context.FlippingContext.MarkEdgeAsDelaunayCheckedEdge(innerEdge);
                }

                foreach (var outerEdge in splitInfo.OuterEdges)
                {
                    context.FlippingContext.EnqueueEdgeToCheck(outerEdge);
                }

                while (context.FlippingContext.TryDequeueNextEdgeToCheck(out edge))
                {
                    // Marking the edge before the flip means later enqueue calls for it are
                    // ignored.
                    context.FlippingContext.MarkEdgeAsDelaunayCheckedEdge(edge);
                    Triangle[] flippingResult;
                    if (context.TrianglesGraph.TryFlipEdge(edge, out flippingResult))
                    {
                        // The old edge and its triangles leave the mesh before the flipped
                        // triangles arrive. Every side of each new triangle is then queued, apart
                        // from edges already checked, so the flip can spread outward.
                        context.Mesh.RemoveEdgeWithRelatedTriangles(edge);

                        foreach (var newTriangle in flippingResult)
                        {
                            context.Mesh.AddTriangle(newTriangle);

                            foreach (var triangleEdge in newTriangle.Sides)
                            {
                                context.FlippingContext.EnqueueEdgeToCheck(triangleEdge);
                            }
                        }
                    }
                }
            }
        }

        private static IEnumerable<int> GetTriangleIndicesCounterClockwise(TriangulationContext context, Triangle triangle)
        {
            // Example: A(0,0), B(1,0), C(0,1) gives +1, so the order is B,C,A. A(0,0), B(0,1),
            // C(1,0) gives −1, so the order is A,C,B. Both emit (1,0),(0,1),(0,0) or a rotation of
            // it, the same cyclic order. A zero result for collinear points takes the else branch.
            double sideSign = Vector.CrossProduct(triangle.B.Position - triangle.A.Position, triangle.C.Position - triangle.A.Position);

            //
            // This algorithm supposes the right-handed coordinate system
            // which means that counter-clockwise is directed downwards.
            //
            if (sideSign < 0)
            {
                // GetPositionIndex returns the first input index of each vertex, so duplicate
                // input points never appear in the output.
                yield return context.GetPositionIndex(triangle.A);
                yield return context.GetPositionIndex(triangle.C);
                yield return context.GetPositionIndex(triangle.B);
            }
            else
            {
                yield return context.GetPositionIndex(triangle.B);
                yield return context.GetPositionIndex(triangle.C);
                yield return context.GetPositionIndex(triangle.A);
            }
        }
    }
}
