/*
 * Turns a bound value into a SolidColorBrush for WPF data binding by parsing the value's text with
 * a BrushConverter, and offers one shared instance created on first use.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Design.UI.ImageEditor
{
  public class BrushToColorConverter : IValueConverter
  {
    private BrushConverter converter;
    private static BrushToColorConverter instance;

    public BrushToColorConverter()
    {
      converter = new BrushConverter();
    }

    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Text such as "Red" or "#FF0000" parses to a brush, and any result that is not a
      // SolidColorBrush comes back as null.
      return converter.ConvertFromString(value.ToString()) as SolidColorBrush;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }

    public static BrushToColorConverter Instance
    {
      get
      {
        // Built on the first read, then the same object is returned.
        if (instance == null)
        {
          instance = new BrushToColorConverter();
        }

        return instance;
      }
    }
  }
}
