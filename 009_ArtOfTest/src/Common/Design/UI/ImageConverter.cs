using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Turns an image's path in the running application (such as "/Resources/Record/16/RecordingLaunchRecorder.png") into
    /// the image (declared in no file of the first commit; written from the IDE packages' ribbon tabs, which give their
    /// menu items' icons through it). An empty path gives no image.
    /// </summary>
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string path = value as string;
            if (string.IsNullOrEmpty(path))
                return null;
            return new BitmapImage(new Uri("pack://application:,,," + path));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
