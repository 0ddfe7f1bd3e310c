/*
 * Converts between DateTime and a fixed universal string format. FormatDate is shared with
 * BuiltInTypeConverter. Local times are converted to UTC, while UTC and unspecified times are
 * written unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Documents.Utils
{
    internal class UniversalDateTimeConverter : TypeConverter
    {
        /// <summary>
        /// The pattern has no fractional seconds, so sub-second parts are dropped when formatting.
        /// 'T' and 'Z' are written as literal characters.
        /// </summary>
        public static readonly string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";

        private static readonly CultureInfo invariantCultureInfo = CultureInfo.InvariantCulture;

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The string must match the pattern exactly under the invariant culture; otherwise
            // ParseExact throws a FormatException.
            return DateTime.ParseExact(value.ToString(), UniversalDateTimeConverter.DATETIME_FORMAT, invariantCultureInfo, DateTimeStyles.AdjustToUniversal);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            DateTime? date = value as DateTime?;
            // Only a DateTime converted to string is accepted; every other combination throws
            // NotSupportedException.
            if (!date.HasValue || destinationType != typeof(string))
            {
                throw new NotSupportedException();
            }

            // The passed culture is ignored, so output from this path does not depend on the
            // current culture.
            return UniversalDateTimeConverter.FormatDate(date.Value, invariantCultureInfo);
        }

        /// <summary>
        /// Writes the date in DATETIME_FORMAT with the given provider. A local time is converted
        /// to UTC before it is written with the 'Z' suffix.
        /// </summary>
        internal static string FormatDate(DateTime date, IFormatProvider provider)
        {
            DateTime dateValue = date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date;
            return dateValue.ToString(UniversalDateTimeConverter.DATETIME_FORMAT, provider);
        }
    }
}
