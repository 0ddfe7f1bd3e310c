using System;
using System.Windows.Data;

namespace Telerik.Windows.Controls.HeatMap
{   
	using System.Globalization;

	/// <summary>
	/// This converter is used to calculate which grid row a template should be applied to
    /// by converting AxisPanelPosition to the corresponding grid position.
	/// </summary>
    public class PositionToGridRowConverter : IValueConverter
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
            // Bottom goes to grid row 2; every other position goes to row 0, leaving row 1 for the
            // map itself.
            var position = (HeatMapColumnLabelsPanelPosition)value;
            // The value must be a HeatMapColumnLabelsPanelPosition; other types throw on the cast.
            return position == HeatMapColumnLabelsPanelPosition.Bottom ? 2 : 0;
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
            // One way only; converting back throws.
            throw new NotImplementedException();
        }
    }
}
