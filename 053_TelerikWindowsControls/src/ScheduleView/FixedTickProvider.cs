using System;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Ticks of one fixed length, whatever the zoom.
    /// </summary>
    public class FixedTickProvider : ITickProvider
    {
        public FixedTickProvider(DateTimeInterval interval)
        {
            this.Interval = interval;
        }

        public DateTimeInterval Interval { get; private set; }

        public DateTime GetNextStart(TimeSpan pixelLength, DateTime currentStart)
        {
            return this.Interval.AddTo(currentStart);
        }

        public string GetFormatString(IFormatProvider formatInfo, string formatString, DateTime currentStart)
        {
            return string.Format(formatInfo, formatString, currentStart);
        }

        public override bool Equals(object obj)
        {
            var other = obj as FixedTickProvider;
            return other != null && Equals(other.Interval, this.Interval);
        }

        public override int GetHashCode()
        {
            return this.Interval == null ? 0 : this.Interval.GetHashCode();
        }
    }
}
