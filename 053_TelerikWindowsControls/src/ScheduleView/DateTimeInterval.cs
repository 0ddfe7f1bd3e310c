using System;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A length of calendar time: minutes, hours, days, weeks and months, which differ in length from date to date.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Design.DateTimeIntervalConverter))]
    public class DateTimeInterval
    {
        public static readonly DateTimeInterval Zero = new DateTimeInterval(0, 0, 0, 0, 0);

        public DateTimeInterval(int hours, int days)
            : this(0, hours, days, 0, 0)
        {
        }

        public DateTimeInterval(int hours, int days, int months, int weeks)
            : this(0, hours, days, weeks, months)
        {
        }

        public DateTimeInterval(int minutes, int hours, int days, int weeks, int months)
        {
            this.Minutes = minutes;
            this.Hours = hours;
            this.Days = days;
            this.Weeks = weeks;
            this.Months = months;
        }

        public int Minutes { get; private set; }

        public int Hours { get; private set; }

        public int Days { get; private set; }

        public int Weeks { get; private set; }

        public int Months { get; private set; }

        public static DateTimeInterval FromDays(int days)
        {
            return new DateTimeInterval(0, 0, days, 0, 0);
        }

        /// <summary>
        /// Reads the text of <see cref="ToString"/>: numbers with the units min, h, d, w and m, such as "1d 12h".
        /// </summary>
        public static DateTimeInterval Parse(string text)
        {
            int minutes = 0, hours = 0, days = 0, weeks = 0, months = 0;
            foreach (string part in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string digits = new string(part.TakeWhile(c => char.IsDigit(c) || c == '-').ToArray());
                int value = int.Parse(digits, CultureInfo.InvariantCulture);
                switch (part.Substring(digits.Length))
                {
                    case "min": minutes = value; break;
                    case "h": hours = value; break;
                    case "d": days = value; break;
                    case "w": weeks = value; break;
                    case "m": months = value; break;
                    default: throw new FormatException(text);
                }
            }

            return new DateTimeInterval(minutes, hours, days, weeks, months);
        }

        public DateTime AddTo(DateTime date)
        {
            return date.AddMonths(this.Months).AddDays(this.Weeks * 7 + this.Days).AddHours(this.Hours).AddMinutes(this.Minutes);
        }

        public DateTime SubtractFrom(DateTime date)
        {
            return date.AddMinutes(-this.Minutes).AddHours(-this.Hours).AddDays(-(this.Weeks * 7 + this.Days)).AddMonths(-this.Months);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DateTimeInterval;
            return other != null && other.Minutes == this.Minutes && other.Hours == this.Hours && other.Days == this.Days && other.Weeks == this.Weeks && other.Months == this.Months;
        }

        public override int GetHashCode()
        {
            return this.Minutes ^ (this.Hours << 6) ^ (this.Days << 11) ^ (this.Weeks << 16) ^ (this.Months << 21);
        }

        public override string ToString()
        {
            var parts = new[] { Tuple.Create(this.Months, "m"), Tuple.Create(this.Weeks, "w"), Tuple.Create(this.Days, "d"), Tuple.Create(this.Hours, "h"), Tuple.Create(this.Minutes, "min") }
                .Where(p => p.Item1 != 0).Select(p => p.Item1.ToString(CultureInfo.InvariantCulture) + p.Item2).ToArray();
            return parts.Length == 0 ? "0min" : string.Join(" ", parts);
        }
    }
}
