using System;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// Comparison of layout values that tolerates rounding noise.
    /// </summary>
    internal static class DoubleUtil
    {
        private const double Epsilon = 0.000001;

        /// <summary>
        /// Whether the two values differ by less than a millionth of (the sum of their sizes plus 10).
        /// </summary>
        public static bool AreClose(double value1, double value2)
        {
            if (value1 == value2)
            {
                return true;
            }

            double tolerance = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * Epsilon;
            double delta = value1 - value2;
            return -tolerance < delta && tolerance > delta;
        }
    }
}
