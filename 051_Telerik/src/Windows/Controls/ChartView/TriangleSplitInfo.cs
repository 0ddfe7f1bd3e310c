/*
 * Immutable record of one triangle split: the parent triangles being replaced, the child triangles
 * that replace them, and the new edges, divided into those inner and those outer to the parents.
 * The sequences are kept as passed, not copied, so a lazy query passed in is re-evaluated on each
 * read. A shared Empty instance holds four empty sequences.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ChartView
{
    internal class TriangleSplitInfo
    {
        private static TriangleSplitInfo empty;
        private readonly IEnumerable<Triangle> parentsToSplit;
        private readonly IEnumerable<Triangle> children;
        private readonly IEnumerable<Edge> innerEdges;
        private readonly IEnumerable<Edge> outerEdges;

        public TriangleSplitInfo(IEnumerable<Triangle> parentsToSplit,
            IEnumerable<Triangle> children,
            IEnumerable<Edge> innerEdges,
            IEnumerable<Edge> outerEdges)
        {
            // References are stored as given, and null arguments are not rejected here.
            this.parentsToSplit = parentsToSplit;
            this.children = children;
            this.innerEdges = innerEdges;
            this.outerEdges = outerEdges;
        }

        public static TriangleSplitInfo Empty
        {
            get
            {
                // Created on first read and returned on every later read.
                if (empty == null)
                {
                    empty = new TriangleSplitInfo(Enumerable.Empty<Triangle>(), Enumerable.Empty<Triangle>(), Enumerable.Empty<Edge>(), Enumerable.Empty<Edge>());
                }

                return empty;
            }
        }

        public IEnumerable<Triangle> ParentTrianglesToSplit
        {
            get
            {
                return this.parentsToSplit;
            }
        }

        public IEnumerable<Triangle> SplitResultChildren
        {
            get
            {
                return this.children;
            }
        }

        /// <summary>
        /// New edges inner to the parents.
        /// </summary>
        public IEnumerable<Edge> InnerEdges
        {
            get
            {
                return this.innerEdges;
            }
        }

        /// <summary>
        /// New edges outer to the parents.
        /// </summary>
        public IEnumerable<Edge> OuterEdges
        {
            get
            {
                return this.outerEdges;
            }
        }
    }
}
