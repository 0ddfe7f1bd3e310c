namespace Telerik.Windows.Controls
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Represents a converter that converts a string to a TimeSpan and vice versa.
    /// </summary>
    /// <seealso cref="System.ComponentModel.TypeConverter" />
    public class TimeSpanConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the specified source type to the type of this converter by using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you want to convert from.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings convert; other source types are refused, so ConvertFrom is reached only
            // with strings.
            return sourceType == typeof(string);
        }

        /// <summary>
        /// Converts the given value object to the specified type by using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <returns>An <see cref="T:System.TimeSpan"/> that represents the string that has been converted.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Uses TimeSpan.Parse, which is invariant and constant-format, so the culture argument
            // is ignored; "1.02:03:04" gives one day two hours; malformed text throws
            // FormatException.
            return TimeSpan.Parse((string)value);
        }
    }
}
