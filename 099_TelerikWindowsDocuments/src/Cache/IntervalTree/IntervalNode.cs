/*
 * Builds a centered interval tree over items that expose an interval, so callers can find the
 * items containing a point (Stab) or overlapping a range (Query) without scanning them all. The
 * constructor picks a median endpoint as this node's center, keeps the intervals that cross it,
 * and recursively builds a left node from intervals wholly before it and a right node from
 * intervals wholly after it. Queries test the node's own intervals in sorted order and then
 * descend only into the sides that can still match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telerik.Windows.Documents.Cache.IntervalTree
{
    /// <summary>
    /// Represents a node in an interval tree. The interval tree is used to query quickly the <see cref="AnnotationStartMarkerLayoutBox"/>.
    /// </summary>
    /// <typeparam name="T"> A class that implements <see cref="IIntervalProvider{D}"/>. </typeparam>
    /// <typeparam name="D"> A struct that is comparable only to instances of D. This class is used interchangeably with the D. </typeparam>
    internal class IntervalNode<T, D>
        where T : IIntervalProvider<D>
        where D : struct, IComparable<D>
    {
        /// <summary>
        /// Intervals crossing Center, grouped so that intervals equal as dictionary keys share one
        /// item list.
        /// </summary>
        private readonly Dictionary<Interval<D>, List<T>> intervals;
        /// <summary>
        /// Built lazily from intervals on the first query; intervals is not changed after
        /// construction, so the cached order stays valid.
        /// </summary>
        private List<KeyValuePair<Interval<D>, List<T>>> sortedIntervals;
        /// <summary>
        /// A new Interval spanning every interval kept at this node, used to skip the node's own
        /// list when the target falls outside it; null when the node keeps nothing.
        /// </summary>
        private readonly Interval<D> totalInterval;

        /// <summary>
        /// The center.
        /// </summary>
        public D Center { get; set; }

        /// <summary>
        /// The left interval.
        /// </summary>
        public IntervalNode<T, D> Left { get; set; }

        /// <summary>
        /// The right interval.
        /// </summary>
        public IntervalNode<T, D> Right { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntervalNode{T, D}"/> class.
        /// </summary>
        public IntervalNode()
        {
            this.intervals = new Dictionary<Interval<D>, List<T>>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntervalNode{T, D}"/> class.
        /// </summary>
        /// <param name="intervalDataList"> The list of the interval data. </param>
        public IntervalNode( IEnumerable<T> intervalDataList )
            : this()
        {
            // Gathers every start and end so the center is chosen from actual endpoints; the
            // median endpoint belongs to some interval that therefore stays here, so each child
            // gets fewer items and the recursion ends.
            List<D> set = new List<D>();

            foreach( T intervalData in intervalDataList )
            {
                set.Add( intervalData.Interval.Start );
                set.Add( intervalData.Interval.End );

                // An interval must have Start no later than End, or the left/right split below
                // would misplace it.
                if( intervalData.Interval.Start.CompareTo( intervalData.Interval.End ) > 0 )
                {
                    throw new ArgumentException( "Interval has End that is before the Start." );
                }
            }

            set.Sort();
            // Example: intervals [1,3], [2,8], [6,9] give endpoints 1,2,3,6,8,9; index 6/2 = 3
            // picks center 6. With no input the median is null and Center falls back to
            // default(D).
            D? nullableCenter = this.GetMedian( set );
            this.Center = nullableCenter.GetValueOrDefault();

            List<T> left = new List<T>();
            List<T> right = new List<T>();

            // Tracing the example: [1,3] ends before 6 and goes left; [2,8] and [6,9] touch 6 and
            // stay here, so totalInterval becomes [2,9].
            foreach( T intervalData in intervalDataList )
            {
                if( intervalData.Interval.End.CompareTo( this.Center ) < 0 )
                {
                    left.Add( intervalData );
                }
                else if( intervalData.Interval.Start.CompareTo( this.Center ) > 0 )
                {
                    right.Add( intervalData );
                }
                else
                {
                    List<T> list;

                    if( !this.intervals.TryGetValue( intervalData.Interval, out list ) )
                    {
                        list = new List<T>();
                        this.intervals.Add( intervalData.Interval, list );
                    }

                    list.Add( intervalData );

                    // The first kept interval is copied rather than shared, so widening
                    // totalInterval later does not change that item's interval.
                    if( this.totalInterval == null )
                    {
                        this.totalInterval = new Interval<D>( intervalData.Interval.Start, intervalData.Interval.End );
                    }
                    else
                    {
                        if( this.totalInterval.Start.CompareTo( intervalData.Interval.Start ) > 0 )
                        {
                            this.totalInterval.Start = intervalData.Interval.Start;
                        }

                        if( this.totalInterval.End.CompareTo( intervalData.Interval.End ) < 0 )
                        {
                            this.totalInterval.End = intervalData.Interval.End;
                        }
                    }
                }
            }

            // Children are created only when needed; a null Left or Right means nothing lies on
            // that side.
            if( left.Count > 0 )
            {
                this.Left = new IntervalNode<T, D>( left );
            }

            if( right.Count > 0 )
            {
                this.Right = new IntervalNode<T, D>( right );
            }
        }

        private IEnumerable<KeyValuePair<Interval<D>, List<T>>> GetSortedIntervals()
        {
            if( this.sortedIntervals == null )
            {
                this.sortedIntervals = this.intervals.OrderBy( pair => pair.Key ).ToList();
            }

            return this.sortedIntervals;
        }

        /// <summary>
        /// Returns every item whose interval contains item under the given constraint, gathered
        /// from this node and at most one child.
        /// </summary>
        public List<T> Stab( D item, ContainConstrains constraint )
        {
            List<T> resulting = new List<T>();

            if( this.totalInterval != null && this.totalInterval.Contains( item, constraint ) )
            {
                foreach( KeyValuePair<Interval<D>, List<T>> pair in this.GetSortedIntervals() )
                {
                    if( pair.Key.Contains( item, constraint ) )
                    {
                        resulting.AddRange( pair.Value );
                    }
                    else if( pair.Key.Start.CompareTo( item ) > 0 )
                    {
                        // Stops at the first non-matching interval whose Start is already past
                        // item, so the rest of the sorted list is not tested.
                        break;
                    }
                }
            }

            // When item equals Center neither child is visited: left intervals all end before
            // Center and right ones all start after it.
            if( item.CompareTo( this.Center ) < 0 && this.Left != null )
            {
                resulting.AddRange( this.Left.Stab( item, constraint ) );
            }
            else if( item.CompareTo( this.Center ) > 0 && this.Right != null )
            {
                resulting.AddRange( this.Right.Stab( item, constraint ) );
            }

            return resulting;
        }

        /// <summary>
        /// Returns every item whose interval intersects target; unlike Stab it can descend into
        /// both children when target spans Center.
        /// </summary>
        public List<T> Query( Interval<D> target )
        {
            List<T> resulting = new List<T>();

            if( this.totalInterval != null && this.totalInterval.Intersects( target ) )
            {
                foreach( KeyValuePair<Interval<D>, List<T>> pair in this.GetSortedIntervals() )
                {
                    if( pair.Key.Intersects( target ) )
                    {
                        resulting.AddRange( pair.Value );
                    }
                    else if( pair.Key.Start.CompareTo( target.End ) > 0 )
                    {
                        // Past this point a start lies beyond target.End, so later entries in the
                        // sorted order are skipped.
                        break;
                    }
                }
            }

            if( target.Start.CompareTo( this.Center ) < 0 && this.Left != null )
            {
                resulting.AddRange( this.Left.Query( target ) );
            }

            if( target.End.CompareTo( this.Center ) > 0 && this.Right != null )
            {
                resulting.AddRange( this.Right.Query( target ) );
            }

            return resulting;
        }

        private D? GetMedian( List<D> set )
        {
            if( set.Count > 0 )
            {
                // For an even count this takes the upper of the two middle values: four endpoints
                // give index 2.
                return set[ set.Count / 2 ];
            }

            return null;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.AppendFormat( "{0}: ", this.Center );

            // Lists this node's intervals in dictionary order, not sorted order, and does not
            // include the children.
            foreach( KeyValuePair<Interval<D>, List<T>> element in this.intervals )
            {
                result.AppendFormat( "[{0},{1}]:{{", element.Key.Start, element.Key.End );

                foreach( T inter in element.Value )
                {
                    result.AppendFormat( "({0})", inter );
                }

                result.Append( "} " );
            }

            return result.ToString();
        }
    }
}
