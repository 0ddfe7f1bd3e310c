// Stands in for WPF's System.Windows.Data.IValueConverter (PresentationFramework) in tests under Mono: the design UI's
// converters implement it, so their classes need it to load; the tests call the converters' own methods.

using System.Globalization;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
