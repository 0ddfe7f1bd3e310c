/*
 * Immutable triangle holding three vertices and three sides. Each side is named for the vertex
 * opposite it: SideA joins B and C, SideB joins A and C, and SideC joins A and B. The shorter
 * constructor fetches these sides from the given UniqueEdgesSet. The longer one throws
 * ArgumentNullException if any vertex or side is null.
 */
using System;

namespace Telerik.Windows.Controls.ChartView
{
    internal class Triangle
    {
        private readonly Vertex[] vertices;
        private readonly Edge[] sides;

        public Triangle(Vertex a, Vertex b, Vertex c, UniqueEdgesSet edgesSet)
            : this(a, b, c, edgesSet.GetEdge(b, c), edgesSet.GetEdge(a, c), edgesSet.GetEdge(a, b))
        {
        }

        public Triangle(Vertex a, Vertex b, Vertex c, Edge sideA, Edge sideB, Edge sideC)
        {
            if (a == null || b == null || c == null || sideA == null || sideB == null || sideC == null)
            {
                throw new ArgumentNullException();
            }

            this.vertices = new Vertex[] { a, b, c };
            this.sides = new Edge[] { sideA, sideB, sideC };
        }

        public Vertex A
        {
            get { return this.vertices[0]; }
        }

        public Vertex B
        {
            get { return this.vertices[1]; }
        }

        public Vertex C
        {
            get { return this.vertices[2]; }
        }

        public Edge SideA
        {
            get { return this.sides[0]; }
        }

        public Edge SideB
        {
            get { return this.sides[1]; }
        }

        public Edge SideC
        {
            get { return this.sides[2]; }
        }

        /// <summary>
        /// Returns the backing array itself rather than a copy, ordered SideA, SideB, SideC;
        /// Vertices below behaves the same way with A, B, C.
        /// </summary>
        public Edge[] Sides
        {
            get
            {
                return this.sides;
            }
        }

        public Vertex[] Vertices
        {
            get
            {
                return this.vertices;
            }
        }

        public override string ToString()
        {
            return string.Format("<T{0} {1}{2}{3}>", this.GetHashCode(), this.A, this.B, this.C);
        }
    }
}
