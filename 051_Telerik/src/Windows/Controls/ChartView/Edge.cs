/*
 * Immutable segment between two vertices. Start and End keep the order given, while
 * EdgesEqualityComparer treats both orders as the same edge. ToString includes the hash code and
 * both vertices' strings.
 */
namespace Telerik.Windows.Controls.ChartView
{
    internal class Edge
    {
        private readonly Vertex start;
        private readonly Vertex end;

        public Edge(Vertex start, Vertex end)
        {
            this.start = start;
            this.end = end;
        }

        public Vertex Start
        {
            get
            {
                return this.start;
            }
        }

        public Vertex End
        {
            get
            {
                return this.end;
            }
        }

        public override string ToString()
        {
            return string.Format("<E{0} {1}{2}>", this.GetHashCode(), this.Start, this.End);
        }
    }
}
