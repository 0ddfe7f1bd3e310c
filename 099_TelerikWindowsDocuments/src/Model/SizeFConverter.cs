/*
 * Turns a SizeF into "width,height" text and parses it back through the TypeConverter machinery,
 * formatting numbers with the caller's culture.
 */
namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Converts a size that uses floating point values to and from its string form.
    /// </summary>
    public class SizeFConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext typeDescriptorContext, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext typeDescriptorContext, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext,
                                           CultureInfo cultureInfo, object source)
        {
            // Splits on ',' and reads the first two parts. For example, "12.5,3" with an invariant
            // culture gives Width 12.5 and Height 3.
            var value = (string)source;
            var values = value.Split(',');
            return new SizeF
            {
                Width = Convert.ToSingle(values[0], cultureInfo),
                Height = Convert.ToSingle(values[1], cultureInfo)
            };
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            var s = (SizeF)value;
            // Writes the same "width,height" shape that ConvertFrom parses.
            var converted = string.Format(culture, "{0},{1}", s.Width, s.Height);
            return converted;
        }
    }
}
