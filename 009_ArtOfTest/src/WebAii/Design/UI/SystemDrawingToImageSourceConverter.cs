/*
 * Converts a GDI+ Bitmap into a WPF BitmapImage by encoding a copy as BMP in memory and decoding
 * it. ConvertBack returns its input unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ArtOfTest.WebAii.Design.UI
{
    public class SystemDrawingToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// A value that is not a Bitmap throws InvalidCastException from this cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a copy of the source Bitmap is disposed during conversion, so the bound object
            // can be used again afterwards.
            return GetBitmapImage((Bitmap)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        private BitmapImage GetBitmapImage(Bitmap bitmap)
        {
            // Works on a copy, so the bound bitmap is never saved to or disposed here.
            Bitmap tempBmp = new Bitmap(bitmap);
            MemoryStream ms = new MemoryStream();
            tempBmp.Save(ms, ImageFormat.Bmp);

            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            // Decode size is set to the source dimensions, so the image keeps its pixel size.
            bi.DecodePixelHeight = tempBmp.Height;
            bi.DecodePixelWidth = tempBmp.Width;
            // Given its own stream built from the bytes, so the temporary stream can be disposed
            // below.
            bi.StreamSource = new MemoryStream(ms.ToArray());
            bi.EndInit();

            tempBmp.Dispose();
            ms.Dispose();

            return bi;
        } 
    }
}
