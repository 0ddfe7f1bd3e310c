/*
 * Compares doubles with a tolerance that grows with their magnitude, so values that differ only by
 * rounding count as equal; the greater-than and less-than helpers are built on AreClose.
 */
using System;

namespace Telerik.Windows.Controls
{
    internal static class DoubleUtil
    {
        // Fields
        internal const double EPSILON = 0.000001;

        // Methods
        public static bool AreClose(double value1, double value2)
        {
            // Exact equality returns first, which also covers two equal infinities, whose
            // difference below would be NaN and fail both comparisons.
            if (value1 == value2)
            {
                return true;
            }
            // Example: 1.0 and 1.000005 give tolerance (2.000005 + 10) * 1e-6, about 1.2e-5, which
            // exceeds the 5e-6 difference, so they are close; the +10 keeps the tolerance from
            // shrinking to nothing near zero.
            double tolerance = ((Math.Abs(value1) + Math.Abs(value2)) + 10.0) * EPSILON;
            double difference = value1 - value2;
            return ((-tolerance < difference) && (tolerance > difference));
        }

        public static bool GreaterThan(double value1, double value2)
        {
            return ((value1 > value2) && !AreClose(value1, value2));
        }

        public static bool GreaterThanOrClose(double value1, double value2)
        {
            return ((value1 > value2) || AreClose(value1, value2));
        }

        public static bool IsZero(double value)
        {
            return (Math.Abs(value) < 10.0 * EPSILON);
        }

        public static bool LessThan(double value1, double value2)
        {
            return ((value1 < value2) && !AreClose(value1, value2));
        }

        public static bool LessThanOrClose(double value1, double value2)
        {
            return ((value1 < value2) || AreClose(value1, value2));
        }
    }
}
