/*
 * Lets TypeConverter-based tooling turn a Padding into a comma-separated string of its four sides
 * and parse such a string back, in the order Left, Top, Right, Bottom.
 */
namespace Telerik.Windows.Documents.Layout
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class PaddingConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext typeDescriptorContext, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext typeDescriptorContext, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object source)
        {
            // Splits on commas only: "1,2,3,4" gives Left 1, Top 2, Right 3, Bottom 4, and a
            // string with fewer than four parts makes the indexing throw.
            string[] temp = ((string)source).Split(',');
            return new Padding()
            {
                Left = Convert.ToInt32(temp[0]),
                Top = Convert.ToInt32(temp[1]),
                Right = Convert.ToInt32(temp[2]),
                Bottom = Convert.ToInt32(temp[3])
            };
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Padding padding = (Padding)value;
            // Writes sides in the same order ConvertFrom reads them, so its output parses back to
            // equal values.
            string returnValue = string.Format("{0},{1},{2},{3}", padding.Left, padding.Top, padding.Right, padding.Bottom);
            return returnValue;
        }
    }
}
