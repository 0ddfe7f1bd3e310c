/*
 * Hands out one shared Edge instance for each pair of vertices that EdgesEqualityComparer treats
 * as equal. The dictionary maps each edge to itself, so a lookup with a fresh edge returns the
 * instance stored first.
 */
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    internal class UniqueEdgesSet : IEnumerable<Edge>
    {
        private readonly Dictionary<Edge, Edge> uniqueEdgesSet;

        public UniqueEdgesSet()
        {
            this.uniqueEdgesSet = new Dictionary<Edge, Edge>(new EdgesEqualityComparer());
        }

        public UniqueEdgesSet(IEnumerable<Edge> initialEdges) : this()            
        {
            foreach (var edge in initialEdges)
            {
                // Add throws ArgumentException if two initial edges are equal under the comparer.
                this.uniqueEdgesSet.Add(edge, edge);
            }
        }

        public Edge GetEdge(Vertex a, Vertex b)
        {
            Edge edge = new Edge(a, b);
            //Return the existing edge but not the new one that is created to retain the utility of the collection
            if (this.uniqueEdgesSet.TryGetValue(edge, out var existing))
            {
                edge = existing;
            }
            else
            {
                // Only a pair with no stored match registers the new edge, so later calls for an
                // equal pair get this same object.
                this.uniqueEdgesSet.Add(edge, edge);
            }

            return edge;
        }

        public IEnumerator<Edge> GetEnumerator()
        {
            return this.uniqueEdgesSet.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.uniqueEdgesSet.Keys.GetEnumerator();
        }
    }
}
