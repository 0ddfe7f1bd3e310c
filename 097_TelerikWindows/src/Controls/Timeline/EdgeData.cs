/*
 * Turns a timeline item into a sortable start or end edge measured in ticks, so a sweep over
 * sorted edges sees each item open and close; start edges are moved earlier by the minimum gap.
 */
using System;

namespace Telerik.Windows.Controls.Timeline
{
    internal class EdgeData : IComparable, IComparable<EdgeData>
    {
        private int isStart;
        private long ticks;

        public EdgeData(TimelineDataItem timelineDataItem, bool isStart, TimeSpan minimumItemGap)
        {
            this.DataItem = timelineDataItem;
            this.isStart = isStart ? 1 : 0;
            if (isStart)
            {
                //add gap to the start so that it will be handled first
                this.ticks = timelineDataItem.Start.Ticks - minimumItemGap.Ticks;
            }
            else
            {
                // A zero-length item still gets an end one tick after its start, e.g. a start at
                // 500 ticks gives an end at 501, so its end sorts after its start.
                this.ticks = timelineDataItem.Duration == TimeSpan.Zero ? timelineDataItem.Start.Ticks + 1 : timelineDataItem.End.Ticks;
            }
        }

        public TimelineDataItem DataItem
        {
            get;
            set;
        }

        public bool IsStart
        {
            get
            {
                return this.isStart == 1;
            }
        }

        public int CompareTo(object obj)
        {
            if (obj is EdgeData)
            {
                return this.CompareTo((EdgeData)obj);
            }
            else
            {
                throw new ArgumentException();
            }
        }

        public int CompareTo(EdgeData other)
        {
            int result = Math.Sign(this.ticks - other.ticks);
            if (result == 0)
            {
                // At equal ticks a start edge (1) sorts before an end edge (0), because
                // other.isStart - this.isStart is then -1.
                result = other.isStart - this.isStart;
                if (result == 0)
                {
                    result = Math.Sign(this.DataItem.Ticks - other.DataItem.Ticks);
                }
            }

            return result;
        }
    }
}
