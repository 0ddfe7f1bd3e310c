/*
 * Converts between a 0-255 integer alpha and a 0-1 opacity for WPF bindings.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace ArtOfTest.WebAii.Design
{
    [ValueConversion(typeof(Int32), typeof(Double))]
    class TransparencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Divides by 255 and rounds to two places, e.g. 128 gives 0.50.
            return System.Math.Round(System.Convert.ToDouble(value) / System.Convert.ToDouble(255), 2);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            decimal d = System.Convert.ToDecimal(value);
            // Scales back by 255; 0.5 gives 127.5, which ToInt32 rounds to even, 128.
            return System.Convert.ToInt32(255 * d);
        }
    }

}
