/*
 * Wraps a double as a percentage that prints with a trailing percent sign and compares by exact
 * value.
 */
namespace SynoNia.Xaml.Controls.PdfViewer
{
    using System;

    public class Percent
    {
        private const int DigitsPrecision = 2;

        public Percent()
            : this(0)
        {
        }

        public Percent(double value)
        {
            this.Value = value;
        }       

        public double Value { get; set; }

        public override string ToString()
        {
            // The number is formatted with the current culture, so 12.5 may print as 12.5% or
            // 12,5%.
            return string.Format("{0}%", this.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Percent percent = obj as Percent;

            if (percent == null)
            {
                return false;
            }

            return this.Value == percent.Value;
        }

        public override int GetHashCode()
        {
            // The hash scales by 10^2 and truncates, so 12.345 gives 1234. Values that are equal
            // under Equals always share this hash.
            return (int)(Value * Math.Pow(10, DigitsPrecision));
        }
    }
}
