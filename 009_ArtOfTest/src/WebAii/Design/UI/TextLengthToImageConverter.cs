/*
 * Turns a bound string into a search icon when it is null or empty and into a cancel icon
 * otherwise, for one-way bindings.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Design.UI
{
    [ValueConversion(typeof(string), typeof(ImageSource))]
    public class TextLengthToImageConverter : IValueConverter
    {
        /// <summary>
        /// Both images are loaded from pack resources once per converter instance.
        /// </summary>
        private ImageSource _searchImage = new BitmapImage(new Uri(@"pack://application:,,,/ArtOfTest.WebAii.Design;component/Resources/Base/search_16.png"));
        private ImageSource _cancelImage = new BitmapImage(new Uri(@"pack://application:,,,/ArtOfTest.WebAii.Design;component/Resources/Base/delete_16.png"));

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value also counts as empty, since the as-cast gives null.
            if (String.IsNullOrEmpty(value as String))
            {
                return _searchImage;
            }
            else
            {
                return _cancelImage;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no reverse conversion; null goes back to the source.
            return null;
        }

        #endregion
    }
}
