using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A time interval.
    /// </summary>
    public interface IDateSpan
    {
        DateTime Start { get; }

        DateTime End { get; }
    }

    /// <summary>
    /// A time interval whose ends can be changed.
    /// </summary>
    public class DateSpan : ViewModelBase, IDateSpan
    {
        private DateTime start;
        private DateTime end;

        public DateSpan()
        {
        }

        public DateSpan(DateTime start, DateTime end)
        {
            this.start = start;
            this.end = end;
        }

        public DateSpan(DateTime start, TimeSpan duration)
            : this(start, start + duration)
        {
        }

        public DateSpan(IDateSpan other)
            : this(other.Start, other.End)
        {
        }

        public DateTime Start
        {
            get { return this.start; }
            set
            {
                if (this.start != value)
                {
                    this.start = value;
                    this.OnPropertyChanged("Start");
                }
            }
        }

        public DateTime End
        {
            get { return this.end; }
            set
            {
                if (this.end != value)
                {
                    this.end = value;
                    this.OnPropertyChanged("End");
                }
            }
        }

        public override string ToString()
        {
            return this.Start + " - " + this.End;
        }
    }
}
