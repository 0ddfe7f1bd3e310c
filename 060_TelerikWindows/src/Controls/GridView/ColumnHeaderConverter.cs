using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Implements the <see cref="T:System.Windows.Data.IValueConverter"/> interface. 
    /// Used in <see cref="GridViewColumn"/> to create a default header, if the header is not specified.
    /// </summary>
    public class ColumnHeaderConverter : IValueConverter
    {
        /// <summary>
        /// Converts data.
        /// </summary>
        /// <param name="value">The source data being passed to the target.</param>
        /// <param name="targetType">The <see cref="System.Type"/> of data expected by the target dependency property.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>The value to be passed to the target dependency property.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            GridViewColumn column = value as GridViewColumn;
            if (column != null)
            {
                // Only a header whose exact runtime type is string is used as text; any other
                // header object falls through to the unique name.
                if (column.Header != null && column.Header.GetType() == typeof(string))
                {
                    return column.Header.ToString();
                }
                else if (column.UniqueName != null)
                {
                    return column.UniqueName.ToString();
                }
                else
                {
                    // Last fallback, for example display index 3 gives "GridViewColumn 3".
                    return "GridViewColumn " + column.DisplayIndex.ToString();
                }
            }
            // Non-column values pass through unchanged, including null.
            return value;
        }

        /// <summary>
        /// Converts data back.
        /// </summary>
        /// <param name="value">The target data being passed to the source.</param>
        /// <param name="targetType">The <see cref="System.Type"/> of data expected by the source object.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>The value to be passed to the source object.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
