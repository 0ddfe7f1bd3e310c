/*
 * Keeps the current triangles together with an index from each side edge to the triangles that use
 * it, which serves the edge lookups of IEdgeTrianglesProvider. Adding registers a triangle under
 * all three of its sides. Removing takes it out of those per-edge sets but leaves the sets in
 * place, so an edge stays known until RemoveEdgeWithRelatedTriangles drops it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ChartView
{
    internal class TriangularMesh : IEdgeTrianglesProvider
    {
        private readonly HashSet<Triangle> triangles;
        private readonly Dictionary<Edge, HashSet<Triangle>> edgeToTriangles;

        public TriangularMesh()
        {
            this.triangles = new HashSet<Triangle>();
            this.edgeToTriangles = new Dictionary<Edge, HashSet<Triangle>>();
        }

        public IEnumerable<Triangle> Triangles
        {
            get { return TriangularMesh.EnumerateSet(this.triangles); }
        }

        public void AddTriangle(Triangle triangle)
        {
            this.triangles.Add(triangle);
            foreach (var side in triangle.Sides)
            {
                AddMapping(this.edgeToTriangles, side, triangle);
            }
        }

        public void RemoveTriangle(Triangle triangle)
        {
            this.triangles.Remove(triangle);
            foreach (var side in triangle.Sides)
            {
                // A side that was never registered makes the indexer throw KeyNotFoundException.
                this.edgeToTriangles[side].Remove(triangle);
            }
        }

        /// <summary>
        /// Enumerates all triangles that share commond side.
        /// </summary>
        public IEnumerable<Triangle> GetTriangles(Edge edge)
        {
            // An unknown edge throws KeyNotFoundException. The result is lazy and reads the live
            // set, so changing that edge's set while enumerating fails.
            return TriangularMesh.EnumerateSet(this.edgeToTriangles[edge]);
        }

        public void RemoveEdgeWithRelatedTriangles(Edge edge)
        {
            // Copied first because RemoveTriangle removes from this same set while it is being
            // walked.
            foreach (var triangle in this.edgeToTriangles[edge].ToArray())
            {
                this.RemoveTriangle(triangle);
            }
            this.edgeToTriangles.Remove(edge);
        }

        private static void AddMapping<T, U>(Dictionary<T, HashSet<U>> mappings, T element, U correspondingElement)
        {
            HashSet<U> correspondings;
            if (!mappings.TryGetValue(element, out correspondings))
            {
                correspondings = new HashSet<U>();
                mappings.Add(element, correspondings);
            }

            correspondings.Add(correspondingElement);
        }

        private static IEnumerable<T> EnumerateSet<T>(HashSet<T> set)
        {
            foreach (var item in set ?? Enumerable.Empty<T>())
            {
                yield return item;
            }
        }
    }
}
