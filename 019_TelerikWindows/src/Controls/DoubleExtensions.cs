namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Provides essential assets for the using of double values.
    /// </summary>
    internal static class DoubleExtensions
    {
        /// <summary>
        /// Returns a boolean value indicating if the value parameter does not represent an infinity or NaN value.
        /// </summary>
        /// <param name="value">The value referenced.</param>
        /// <returns>
        /// True, if value is a normal double value. False otherwise.
        /// </returns>
        public static bool HasValue(this double value)
        {
            // False for NaN and for both infinities. For example, 12.5 gives true and
            // double.NegativeInfinity gives false.
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }
    }
}
