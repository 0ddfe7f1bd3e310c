using System;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

  /// <summary>
  /// Converters a string that is empty to <see langword="null" />.
  /// </summary>
  [ValueConversion(typeof(string), typeof(object))]
  public class StringEmptyToNullConverter : IValueConverter {

    /// <summary>Gets a singleton instance of the <see cref="StringEmptyToNullConverter"></see> class.</summary>
    /// <returns>A singleton instance of the <see cref="StringEmptyToNullConverter"></see> class.</returns>
    public static StringEmptyToNullConverter Instance { get { return instance; } }
    /// <summary>
    /// One shared instance is enough because the converter keeps no state.
    /// </summary>
    private static readonly StringEmptyToNullConverter instance = new StringEmptyToNullConverter();

    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>A converted value.If the method returns <see langword="null" />, the valid null value is used.</returns>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      string text = value as String;

      // Only the empty string becomes null; null, whitespace and non-string values pass through
      // unchanged.
      return ((text != null) && (text == String.Empty)) ? null : value;
    }

    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>A converted value.If the method returns <see langword="null" />, the valid null value is used.</returns>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      // Null from the target goes back as an empty string, so a round trip of empty text returns
      // empty text rather than null.
      if (value == null) return String.Empty;
      else return value;
    }

  }

}
