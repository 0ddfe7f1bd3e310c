using System;
using System.Globalization;

namespace ArtOfTest.Common
{
    /// <summary>
    /// This Helper class is to work with GlobalDateFormat for all of the WebAii projects:
    /// for instance Converting Months in different language into English and Visa Versa.
    /// </summary>
    public static class DateTimeFormatHelper
    {
        /// <summary>
        /// Returns Integer value of AbbreviateMonth Name
        /// </summary>
        /// <param name="month">Month Name</param>
        /// <returns>Integer value for that month</returns>
        public static int AbbrMonthToInt(string month)
        {
            DateTimeFormatInfo dateFormat = GetCurrentDateFormat();
            for (int i = 1; i <= 12; ++i)
            {
                // Equals is ordinal and case-sensitive, so "jan" does not match "Jan".
                if (dateFormat.GetAbbreviatedMonthName(i).Equals(month))
                    return i;
            }

            // 0 means no match, including null or names from another culture.
            return 0;
        }

        /// <summary>
        /// Return Month Name based on Integer value
        /// </summary>
        /// <param name="month">Integer value</param>
        /// <returns>Long Month Name</returns>
        public static string IntToMonthName(int month)
        {
            // GetMonthName accepts 1 to 13. For Gregorian, 13 gives an empty string and 14 or more
            // throws ArgumentOutOfRangeException.
            if (month <= 0)
                return string.Empty;

            return GetCurrentDateFormat().GetMonthName(month);
        }

        /// <summary>
        /// Return Abbreviate Month Name based on Integer Value
        /// </summary>
        /// <param name="month">Integer value</param>
        /// <returns>AbbreviateMonthName</returns>
        public static string IntToAbbrMonthName(int month)
        {
            if (month <= 0)
                return string.Empty;

            return GetCurrentDateFormat().GetAbbreviatedMonthName(month);
        }

        private static DateTimeFormatInfo GetCurrentDateFormat()
        {
            Calendar calendar = CultureInfo.CurrentCulture.Calendar;
            if (calendar is GregorianCalendar)
                return CultureInfo.CurrentCulture.DateTimeFormat;

            foreach (Calendar item in CultureInfo.CurrentCulture.OptionalCalendars)
            {
                if (item is GregorianCalendar)
                {
                    // A new CultureInfo gives a writable copy. Setting Calendar on the read-only
                    // current-culture format would throw InvalidOperationException.
                    DateTimeFormatInfo DateTimeFormatInfo = new CultureInfo(CultureInfo.CurrentCulture.Name).DateTimeFormat;
                    DateTimeFormatInfo.Calendar = item;
                    return DateTimeFormatInfo;
                }
            }

            // The invariant culture's own format is read-only, hence the copy before assigning
            // Calendar.
            DateTimeFormatInfo DateTimeFormatInfo2 = new CultureInfo(CultureInfo.InvariantCulture.Name).DateTimeFormat;
            DateTimeFormatInfo2.Calendar = new GregorianCalendar();
            return DateTimeFormatInfo2;
        }
    }
}
