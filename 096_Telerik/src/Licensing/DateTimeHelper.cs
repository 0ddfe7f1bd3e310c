namespace Telerik.Licensing
{
    using System;
    using System.Globalization;

    internal static class DateTimeHelper
    {
        /// <summary>
        /// Month and day have no leading zeros. The invariant culture keeps the text independent of
        /// the user's locale and calendar.
        /// </summary>
        private const string Format = "yyyy_M_d";

        internal static string ConvertToString(DateTime value)
        {
            var result = value.ToString(Format, CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Accepts only strings in Format, so it reverses ConvertToString.
        /// </summary>
        internal static bool TryConvertToDateTime(string stringValue, out DateTime value)
        {
            var result = DateTime.TryParseExact(stringValue, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);

            return result;
        }
    }
}
