/*
 * Turns displayed date text into a DateTime by trying the caller's format first, then three fixed
 * formats in order, then a general parse, all with the current culture. Text that matches none of
 * them yields DateTime.MinValue instead of an exception.
 */
using System;
using System.Globalization;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor
{
    public static class TelerikBlazorDateParser
    {
        internal const string PreferredFormat = "yyyy-MM-dd hh:mm:ss tt";
        internal const string DefaultFormat = "MM/dd/yyyy h:m:s tt";
        internal const string DefaultFormatShort = "MM/dd/yyyy h:m:s";

        public static DateTime Parse(string text, string format)
        {
            DateTime result;

            // A null or whitespace format skips straight to the fixed formats.
            if (!string.IsNullOrWhiteSpace(format))
            {
                if (DateTime.TryParseExact(text, format, null, DateTimeStyles.AllowWhiteSpaces, out result))
                {
                    return result;
                }
            }

            // Example: "2021-03-05 02:30:00 PM" matches here, giving 14:30 on 5 March 2021.
            if (DateTime.TryParseExact(text, PreferredFormat, null, DateTimeStyles.AllowWhiteSpaces, out result))
            {
                return result;
            }

            if (DateTime.TryParseExact(text, DefaultFormat, null, DateTimeStyles.AllowWhiteSpaces, out result))
            {
                return result;
            }

            if (DateTime.TryParseExact(text, DefaultFormatShort, null, DateTimeStyles.AllowWhiteSpaces, out result))
            {
                return result;
            }

            if (DateTime.TryParse(text, out result))
            {
                return result;
            }

            return DateTime.MinValue;
        }
    }
}
