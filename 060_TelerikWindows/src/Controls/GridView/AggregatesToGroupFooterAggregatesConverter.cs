using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// This converter is used for the <see cref="GridViewDataControl.FooterAggregatesTemplate"/> property.
    /// Its responsibility is to provide an <see cref="AggregateResultCollection"/> to the template so that only the
    /// scope for the particular cell is visible.
    /// </summary>
    public class AggregatesToGroupFooterAggregatesConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The footer cell comes in as the converter parameter; the bound value is not used.
            var groupFooterCell = parameter as GridViewFooterCellBase;
            if (groupFooterCell != null &&
                groupFooterCell.Column != null &&
                groupFooterCell.Column.AggregateFunctions != null &&
                groupFooterCell.Column.AggregateFunctions.Count > 0 &&
                groupFooterCell.AggregateResults != null)
            {
                var aggregates = groupFooterCell.AggregateResults;
                // Keeps only results whose FunctionName matches one of this column's functions;
                // two functions sharing a name would both pick up the same results.
                var selectedAggregates = aggregates.Where(f => groupFooterCell.Column.AggregateFunctions.Any(e => e.FunctionName == f.FunctionName)).ToList();

                return new CollectionViewSource { Source = selectedAggregates };
            }

            // An empty view source is returned instead of null, so the template binds to an empty
            // list when the cell, column or results are missing.
            return new CollectionViewSource();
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
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; any binding writing back throws.
            throw new NotImplementedException();
        }
    }
}
