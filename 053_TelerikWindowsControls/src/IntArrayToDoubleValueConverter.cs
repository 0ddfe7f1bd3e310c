/*
 * Converts between a list whose first element is a number and a double, for example so a single
 * numeric value can be bound to a list-valued property. Convert parses the first element's text,
 * so [5, 9] gives 5.0, while an empty or non-list value gives null. ConvertBack wraps the rounded
 * value in a one-element int array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class IntArrayToDoubleValueConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IList valueAsCollection = value as IList;
            if (valueAsCollection != null && valueAsCollection.Count > 0)
            {
                // double.Parse without a provider uses the current culture, and it throws if the
                // element's text is not a number.
                return double.Parse(valueAsCollection[0].ToString());
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The unboxing cast requires a boxed double, so an int or string here throws.
                // Math.Round rounds midpoints to even, so 2.5 becomes 2 and 3.5 becomes 4.
                double val = (double)value;
                // Fractional values are rounded to the nearest whole number.
                return new int[] { (int)Math.Round(val) };
            }
            return null;
        }
        #endregion
    }
}
