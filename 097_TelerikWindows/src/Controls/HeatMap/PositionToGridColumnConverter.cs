using System;
using System.Windows.Data;

namespace Telerik.Windows.Controls.HeatMap
{   
	using System.Globalization;

	/// <summary>
	/// This converter is used to calculate which grid column a template should be applied to
	/// by converting AxisPanelPosition to a corresponding grid position.
	/// </summary>
    public class PositionToGridColumnConverter : IValueConverter
    {
        /// <summary>
        /// Converts the value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Right goes to grid column 2; every other position goes to column 0, leaving column 1
            // for the map itself.
            var position = (HeatMapRowLabelsPanelPosition)value;
            // The value must be a HeatMapRowLabelsPanelPosition; any other type throws on the
            // unboxing cast.
            return position == HeatMapRowLabelsPanelPosition.Right ? 2 : 0;
        }

        /// <summary>
        /// Converts the value back.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="System.NotImplementedException">This method is not implemented.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding is one way only; converting back throws.
            throw new NotImplementedException();
        }
    }
}
