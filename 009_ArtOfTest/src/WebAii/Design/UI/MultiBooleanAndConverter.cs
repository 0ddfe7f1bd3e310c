/*
 * A multi-binding converter that ANDs its inputs: each IConvertible value is converted to bool,
 * and values that are not IConvertible, such as null, are skipped.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI
{
    public class MultiBooleanAndConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty input, or input with no IConvertible values, yields true. A string such as
            // "False" converts to false.
            return values.OfType<IConvertible>().All(System.Convert.ToBoolean);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The converter works only from source to target.
            throw new NotSupportedException();
        }
    }
}
