/*
 * Splits a row into time slots between its break points and tests whether an item, widened by the
 * minimum gap, falls wholly inside one slot; BreakRow must fill FreeSlots before FitItem reads its
 * length.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.Timeline
{
    internal class RowData : RowDataBase
    {
        public RowData(int rowIndex) 
            : base(rowIndex)
        {
            this.BreakPoints = new List<DateTime>();
            this.IsFree = true;
        }

        /// <summary>
        /// Gets or sets the break points.
        /// </summary>
        /// <value>The break points.</value>
        internal List<DateTime> BreakPoints
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the free slots.
        /// </summary>
        /// <value>The free slots.</value>
        internal RowSlot[] FreeSlots
        {
            get;
            set;
        }

        internal bool IsFree 
        {
            get;
            set;
        }

        internal void BreakRow()
        {
            List<RowSlot> rowSlots = new List<RowSlot>();

            DateTime lastBreakPoint = DateTime.MinValue;

            foreach (var breakPoint in this.BreakPoints)
            {
                rowSlots.Add(new RowSlot(lastBreakPoint, breakPoint));
                lastBreakPoint = breakPoint;
            }

            // The last slot runs to DateTime.MaxValue, so N break points give N+1 slots; e.g.
            // 10:00 and 12:00 give [Min,10:00], [10:00,12:00] and [12:00,Max].
            rowSlots.Add(new RowSlot(lastBreakPoint, DateTime.MaxValue));

            this.FreeSlots = rowSlots.ToArray();
        }

        internal override bool FitItem(TimelineDataItem dataItem, TimeSpan minimumItemGap)
        {
            bool fit = true;

            RowSlot[] freeSlots = this.FreeSlots;
            int size = freeSlots.Length;
            if (size > 0)
            {
                DateTime start = dataItem.Start.AddToExtrema(-minimumItemGap);
                DateTime end = dataItem.End.AddToExtrema(minimumItemGap);

                // Array.BinarySearch calls RowSlot.CompareTo with the DateTime, which is 0 for the
                // slot holding it; the search needs the slots in ascending order, i.e. BreakPoints
                // sorted ascending.
                int n = Array.BinarySearch(freeSlots, start);
                int m = Array.BinarySearch(freeSlots, end);

                // With the slots above and a 5 minute gap, 10:30–11:00 widens to 10:25–11:05, both
                // in slot 1, so it fits; 11:30–12:30 lands in slots 1 and 2 and does not. No slots
                // at all means a fit.
                fit = (n == m && n >= 0);
            }
            return fit;
        }
    }
}
