/*
 * Maps a logical operator to a checked state for two-way binding. And shows as checked, and any
 * other operator shows as unchecked.
 */
using System;
using System.Windows.Data;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.Data.DataFilter
{
    public class LogicalOperatorToCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing requires value to be a boxed FilterCompositionLogicalOperator.
            return (FilterCompositionLogicalOperator)value == FilterCompositionLogicalOperator.And;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unchecked value always writes back Or, whichever operator it came from.
            return (bool)value ? FilterCompositionLogicalOperator.And : FilterCompositionLogicalOperator.Or;
        }
    }
}
