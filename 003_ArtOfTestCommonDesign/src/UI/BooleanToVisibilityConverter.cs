/*
 * Converts a bound boolean into Visible or Collapsed for WPF bindings, and offers a shared
 * instance that is created on first use, so code need not declare the converter as a resource.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace ArtOfTest.Common.Design.UI
{
    public class BooleanToVisibilityConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null source yields null rather than a Visibility; a value that is not a boxed bool
            // throws InvalidCastException on the cast below.
            if (value == null)
            {
                return null;
            }

            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        static BooleanToVisibilityConverter _instance;

        public static BooleanToVisibilityConverter Instance
        {
            get
            {
                // Created on the first read of Instance and reused on every later read.
                if (_instance == null)
                    _instance = new BooleanToVisibilityConverter();
                return _instance;
            }
        }
    }
}
