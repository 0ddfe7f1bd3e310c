/*
 * A time slot with inclusive bounds that can be compared against a single DateTime, which lets
 * Array.BinarySearch find the slot containing a date.
 */
using System;
using Telerik.Windows.Controls.TimeBar;

namespace Telerik.Windows.Controls.Timeline
{
    internal class RowSlot : IPeriodSpan, IComparable, IComparable<DateTime>
    {
        private readonly DateTime startDate;
        private readonly DateTime endDate;

        public RowSlot(DateTime start, DateTime end)
        {
            this.startDate = start;
            this.endDate = end;
        }

        public DateTime StartDate
        {
            get
            {
                return this.startDate;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this.endDate;
            }
        }

        public TimeSpan Interval
        {
            get
            {
                return this.EndDate - this.StartDate;
            }
        }

        public int CompareTo(object obj)
        {
            if (obj is DateTime)
            {
                return this.CompareTo((DateTime)obj);
            }

            if (obj is RowSlot)
            {
                return this.CompareTo((RowSlot)obj);
            }

            throw new ArgumentException();
        }

        public int CompareTo(DateTime other)
        {
            // Both bounds count as inside, so a date on a shared boundary matches two neighbouring
            // slots, and a search may land on either.
            if (other >= this.StartDate && other <= this.EndDate)
            {
                return 0;
            }
            else if (other < this.StartDate)
            {
                // A date before the slot makes the slot compare greater and a date after it makes
                // it compare less, matching an array sorted by start.
                return 1;
            }

            return -1;
        }

        public int CompareTo(RowSlot other)
        {
            // Slots order only by start date; end dates are ignored.
            return this.StartDate.CompareTo(other.StartDate);
        }
    }
}
