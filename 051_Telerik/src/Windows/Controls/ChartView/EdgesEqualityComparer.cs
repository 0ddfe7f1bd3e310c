/*
 * Compares edges without regard to direction, so A–B equals B–A. The hash XORs both vertex hashes,
 * which does not depend on order and so agrees with Equals.
 */
using System.Collections.Generic;

namespace Telerik.Windows.Controls.ChartView
{
    internal class EdgesEqualityComparer : IEqualityComparer<Edge>
    {
        public bool Equals(Edge x, Edge y)
        {
            return
                x.Start.Equals(y.Start) && x.End.Equals(y.End) ||
                x.Start.Equals(y.End) && x.End.Equals(y.Start);
        }

        public int GetHashCode(Edge edge)
        {
            return edge.Start.GetHashCode() ^ edge.End.GetHashCode();
        }
    }
}
