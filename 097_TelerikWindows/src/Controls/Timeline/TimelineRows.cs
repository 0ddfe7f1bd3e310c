using System;

namespace Telerik.Windows.Controls.TimeBar
{
    /// <summary>
    /// A span of time from StartDate to EndDate.
    /// </summary>
    public interface IPeriodSpan
    {
        DateTime StartDate { get; }

        DateTime EndDate { get; }
    }
}

namespace Telerik.Windows.Controls.Timeline
{
    /// <summary>
    /// An item of a timeline: where it starts and how long it lasts (zero for an instant).
    /// </summary>
    public class TimelineDataItem
    {
        public DateTime Start { get; set; }

        public TimeSpan Duration { get; set; }

        public DateTime End
        {
            get { return this.Start.AddToExtrema(this.Duration); }
        }

        /// <summary>
        /// Whether the item is selected in its timeline.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// The item's length in ticks.
        /// </summary>
        public long Ticks
        {
            get { return this.Duration.Ticks; }
        }
    }

    /// <summary>
    /// A row of a timeline that items are placed on.
    /// </summary>
    internal abstract class RowDataBase
    {
        protected RowDataBase(int rowIndex)
        {
            this.RowIndex = rowIndex;
        }

        internal int RowIndex { get; private set; }

        /// <summary>
        /// Whether the item, kept the gap away from the row's other items, fits on the row.
        /// </summary>
        internal abstract bool FitItem(TimelineDataItem dataItem, TimeSpan minimumItemGap);
    }

    internal static class TimelineDateTimeExtensions
    {
        /// <summary>
        /// The time moved by the span, held at DateTime.MinValue and MaxValue instead of overflowing.
        /// </summary>
        public static DateTime AddToExtrema(this DateTime dateTime, TimeSpan span)
        {
            if (span.Ticks > 0 && DateTime.MaxValue.Ticks - dateTime.Ticks < span.Ticks)
            {
                return DateTime.MaxValue;
            }

            if (span.Ticks < 0 && dateTime.Ticks - DateTime.MinValue.Ticks < -span.Ticks)
            {
                return DateTime.MinValue;
            }

            return dateTime.Add(span);
        }
    }
}
