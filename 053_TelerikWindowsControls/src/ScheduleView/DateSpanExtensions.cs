/*
 * Compares, measures, shifts and checks IDateSpan values, treating Start as inclusive and End as
 * exclusive except where noted.
 */
using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    public static class DateSpanExtensions
    {
        /// <summary>
        /// Inclusive at both ends, so a span contains an identical span.
        /// </summary>
        public static bool Contains(this IDateSpan source, IDateSpan other)
        {
            return source.Start <= other.Start && source.End >= other.End;
        }

        /// <summary>
        /// A date exactly equal to End is outside the span.
        /// </summary>
        public static bool Contains(this IDateSpan source, DateTime date)
        {
            return source.Start <= date && date < source.End;
        }

        public static TimeSpan Duration(this IDateSpan dateSpan)
        {
            return dateSpan.End - dateSpan.Start;
        }

        public static DateSpan Translate(this IDateSpan dateSpan, TimeSpan span)
        {
            return new DateSpan(dateSpan.Start + span, dateSpan.End + span);
        }

        /// <summary>
        /// Intersection is half-open: [9:00,10:00) and [10:00,11:00) only touch, and both tests
        /// fail because 10:00 &lt; 10:00 is false. A null on either side returns false.
        /// </summary>
        public static bool IntersectsWith(this IDateSpan source, IDateSpan other)
        {
            if (source == null || other == null)
            {
                return false;
            }
            return (
                    other.Start <= source.Start && 
                    source.Start < other.End
                ) || (
                    source.Start <= other.Start && 
                    other.Start < source.End
                );
        }

        /// <summary>
        /// Rejects spans whose Start is DateTime.MinValue, whose End is DateTime.MaxValue, or whose
        /// End precedes Start; a zero-length span passes.
        /// </summary>
        public static bool Validate(this IDateSpan dateSpan)
        {
            return dateSpan.Start != DateTime.MinValue && dateSpan.End != DateTime.MaxValue && dateSpan.Start <= dateSpan.End;
        }
    }
}
