using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Controls.Converters
{
    /// <summary>
    /// Reads a nullable double written as text (in XAML); empty text is no value.
    /// </summary>
    public class StringToDoubleConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            return double.Parse(text, NumberStyles.Float, culture ?? CultureInfo.InvariantCulture);
        }
    }
}
