using System;

namespace Telerik.Windows.Documents.Cache.IntervalTree
{
    /// <summary>
    /// Which ends of an interval count as inside it when an item is looked up.
    /// </summary>
    internal enum ContainConstrains
    {
        None,
        IncludeStart,
        IncludeEnd,
        IncludeStartAndEnd
    }

    /// <summary>
    /// How a stab query matches: strictly inside a range, or on its start or end too.
    /// </summary>
    internal enum StabMode
    {
        Contains,
        ContainsStartAndEnd
    }

    /// <summary>
    /// Gives the interval an item covers.
    /// </summary>
    internal interface IIntervalProvider<D>
        where D : struct, IComparable<D>
    {
        Interval<D> Interval { get; }
    }

    /// <summary>
    /// A closed range from Start to End; intervals order by start, then by end.
    /// </summary>
    internal class Interval<D> : IComparable<Interval<D>>
        where D : struct, IComparable<D>
    {
        public Interval(D start, D end)
        {
            this.Start = start;
            this.End = end;
        }

        public D Start { get; set; }

        public D End { get; set; }

        public bool Contains(D item, ContainConstrains constraint)
        {
            int fromStart = item.CompareTo(this.Start);
            int fromEnd = item.CompareTo(this.End);
            bool afterStart = fromStart > 0 || (fromStart == 0 && (constraint == ContainConstrains.IncludeStart || constraint == ContainConstrains.IncludeStartAndEnd));
            bool beforeEnd = fromEnd < 0 || (fromEnd == 0 && (constraint == ContainConstrains.IncludeEnd || constraint == ContainConstrains.IncludeStartAndEnd));
            return afterStart && beforeEnd;
        }

        public bool Intersects(Interval<D> other)
        {
            return this.Start.CompareTo(other.End) <= 0 && other.Start.CompareTo(this.End) <= 0;
        }

        public int CompareTo(Interval<D> other)
        {
            int result = this.Start.CompareTo(other.Start);
            return result != 0 ? result : this.End.CompareTo(other.End);
        }

        public override bool Equals(object obj)
        {
            Interval<D> other = obj as Interval<D>;
            return other != null && this.Start.CompareTo(other.Start) == 0 && this.End.CompareTo(other.End) == 0;
        }

        public override int GetHashCode()
        {
            return this.Start.GetHashCode() * 397 ^ this.End.GetHashCode();
        }
    }

    /// <summary>
    /// A centered interval tree over the intervals of its items, built once.
    /// </summary>
    internal class IntervalTree<T, D>
        where T : IIntervalProvider<D>
        where D : struct, IComparable<D>
    {
        private readonly IntervalNode<T, D> root;

        public IntervalTree()
        {
            this.root = new IntervalNode<T, D>();
        }

        public IntervalTree(System.Collections.Generic.IEnumerable<T> items)
        {
            this.root = new IntervalNode<T, D>(items);
        }

        /// <summary>
        /// The items whose interval contains the item (with its ends too for ContainsStartAndEnd).
        /// </summary>
        public System.Collections.Generic.List<T> Get(D item, StabMode mode)
        {
            return this.root.Stab(item, mode == StabMode.ContainsStartAndEnd ? ContainConstrains.IncludeStartAndEnd : ContainConstrains.None);
        }

        /// <summary>
        /// The items whose interval intersects the range from start to end.
        /// </summary>
        public System.Collections.Generic.List<T> Get(D start, D end)
        {
            return this.root.Query(new Interval<D>(start, end));
        }
    }
}
