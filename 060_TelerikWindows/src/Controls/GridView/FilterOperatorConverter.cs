using System;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Implements the <see cref="T:System.Windows.Data.IValueConverter"/> interface. 
    /// Used in the <see cref="GridViewBoundColumnBase"/> class to localize the <see cref="FilterOperator"/> display value.
    /// </summary>
    public class FilterOperatorConverter : IValueConverter
    {
        /// <summary>
        /// Converts the <see cref="FilterOperator" /> to localized string.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FilterOperator filterOperator;

            // Accepts the enum itself or its raw uint value; any other input, including null,
            // shows the IsEqualTo text.
            if (value is FilterOperator)
            {
                filterOperator = (FilterOperator)value;
            }
            else if (value is uint)
            {
                filterOperator = (FilterOperator)((uint)value);
            }
            else
            {
                filterOperator = FilterOperator.IsEqualTo;
            }

            return FilterOperatorConverter.GetLocalizedValue(filterOperator);
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private static string GetLocalizedValue(FilterOperator filterOperator)
        {
            // Key is built from the enum name, for example IsEqualTo gives
            // "GridViewFilterIsEqualTo".
            string key = string.Format("GridViewFilter{0}", filterOperator);
            return LocalizationManager.GetString(key);
        }
    }
}
