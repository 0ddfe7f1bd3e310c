using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Converts boolean values into Input Mode values.
    /// </summary>
    public class BoolToInputModeConverter : IValueConverter
    {
        /// <summary>
        /// Converts a bool value into an InputMode value.
        /// </summary>
        /// <returns>The InputMode given as parameter when the value is true, InputMode.DateTimePicker otherwise.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any true value returns the InputMode passed as the parameter, and every other value
            // returns DateTimePicker. A null parameter also returns DateTimePicker.
            return (parameter != null && value is bool && (bool)value) ? (InputMode)parameter : InputMode.DateTimePicker;
        }

        /// <summary>
        /// Converts an InputMode value back into a bool value.
        /// </summary>
        /// <returns>true if the value is InputMode.DateTimePicker, false otherwise</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only DateTimePicker maps back to true; any other value or type gives false.
            return value is InputMode && (InputMode)value == InputMode.DateTimePicker;
        }
    }
}
