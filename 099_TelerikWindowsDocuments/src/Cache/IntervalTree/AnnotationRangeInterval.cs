using System;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Cache.IntervalTree
{
    /// <summary>
    /// Represents an annotation interval. Used internally in the <see cref="IntervalNode{T, D}"/>.
    /// </summary>
    internal class AnnotationRangeInterval<T> : IIntervalProvider<HierarchicalIndexStruct>
        where T : AnnotationRangeStart
    {
        private readonly Interval<HierarchicalIndexStruct> interval;
        private readonly T annotationStart;

        /// <summary>
        /// Gets the annotation start.
        /// </summary>
        public T AnnotationStart
        {
            get
            {
                return this.annotationStart;
            }
        }

        /// <summary>
        /// Gets the interval.
        /// </summary>
        public Interval<HierarchicalIndexStruct> Interval
        {
            get
            {
                return this.interval;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationRangeInterval{T}"/> class.
        /// </summary>
        /// <param name="rangeStart">The annotation range start.</param>
        public AnnotationRangeInterval( T rangeStart )
        {
            Guard.ThrowExceptionIfNull( rangeStart, "rangeStart" );

            // The interval runs from the hierarchical index of the start marker's first layout box
            // to that of its End marker's first layout box. IntervalNode throws if the end
            // compares before the start.
            this.interval = new Interval<HierarchicalIndexStruct>(
                new HierarchicalIndexStruct() { Index = HierarchicalIndex.GetHierarchicalIndexByBox( rangeStart.FirstLayoutBox, 0 ) },
                new HierarchicalIndexStruct() { Index = HierarchicalIndex.GetHierarchicalIndexByBox( rangeStart.End.FirstLayoutBox, 0 ) } );
            this.annotationStart = rangeStart;
        }
    }

    /// <summary>
    /// Wraps HierarchicalIndex so it satisfies IntervalNode's struct, IComparable&lt;D&gt;
    /// constraint. Ordering and ToString are taken from Index.
    /// </summary>
    internal struct HierarchicalIndexStruct : IComparable<HierarchicalIndexStruct>
    {
        public HierarchicalIndex Index { get; set; }

        public int CompareTo( HierarchicalIndexStruct other )
        {
            return this.Index.CompareTo( other.Index );
        }

        public override string ToString()
        {
            return this.Index.ToString();
        }
    }
}
