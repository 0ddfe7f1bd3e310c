using System;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// True for a value that is set, false for null.
    /// </summary>
    public class NullToBooleanConverter : IValueConverter
    {
        public static readonly NullToBooleanConverter Instance = new NullToBooleanConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
