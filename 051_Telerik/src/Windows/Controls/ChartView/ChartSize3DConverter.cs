/*
 * Parses 3D sizes for properties that use this converter. A single number stands for all three
 * dimensions, and every other input is handed to the platform's Size3DConverter. That converter
 * also answers all conversion checks and does all conversion to other types.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ChartSize3DConverter : TypeConverter
    {
        private static Size3DConverter size3DConverter;
        /// <summary>
        /// Only the space character splits tokens, so text written with commas is not split here.
        /// </summary>
        private static char[] singleNumberSeparators;

        static ChartSize3DConverter()
        {
            singleNumberSeparators = new char[] 
            {
                ' '
            };
            size3DConverter = new Size3DConverter();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return size3DConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return size3DConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = value == null ? null : value.ToString();
            if (str != null)
            {
                // Example: "5" or " 5 " gives one token and becomes Size3D(5, 5, 5), while "5 6 7"
                // gives three tokens and goes to the standard converter. Null input skips this
                // branch.
                string[] paramsVales = str.Split(singleNumberSeparators, StringSplitOptions.RemoveEmptyEntries);
                if (paramsVales.Length == 1 && NumericConverter.TryConvertAndParseToDouble(paramsVales[0], out double number))
                {
                    return new Size3D(number, number, number);
                }
            }

            return size3DConverter.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return size3DConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}
