/*
 * Marks a tick at an offset within a date: DateTime is the DateData date plus Offset. ToString
 * prints the hour and minute without padding, so 9:05 shows as 9:5.
 */
using System;

namespace Telerik.Windows.Controls
{
    public class TickData : ITimeRange, ITimePoint
    {
        public TimeSpan Offset { get; set; }

        public DateTime DateTime
        {
            get { return this.DateData.DateTime.Add(this.Offset); }
        }

        public TimeSpan Duration { get; set; }

        public TickType Type { get; set; }

        public DateData DateData { get; set; }

        public override string ToString()
        {
            return this.DateTime.Hour.ToString() + ":" + this.DateTime.Minute.ToString();
        }
    }
}
