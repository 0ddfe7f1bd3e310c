using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging
{
    /// <summary>
    /// A bitmap whose pixels are read and written as 32-bit premultiplied BGRA integers, one per pixel, row by row.
    /// </summary>
    public class RadBitmap
    {
        private readonly WriteableBitmap bitmap;

        public RadBitmap(int width, int height, int[] pixels)
        {
            this.bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Pbgra32, null);
            this.bitmap.WritePixels(new System.Windows.Int32Rect(0, 0, width, height), pixels, width * 4, 0);
        }

        public RadBitmap(BitmapSource source)
        {
            BitmapSource converted = source.Format == PixelFormats.Pbgra32
                ? source
                : new FormatConvertedBitmap(source, PixelFormats.Pbgra32, null, 0);
            this.bitmap = new WriteableBitmap(converted);
        }

        public int Width
        {
            get { return this.bitmap.PixelWidth; }
        }

        public int Height
        {
            get { return this.bitmap.PixelHeight; }
        }

        public WriteableBitmap Bitmap
        {
            get { return this.bitmap; }
        }

        public int[] GetPixels()
        {
            int[] pixels = new int[this.Width * this.Height];
            this.bitmap.CopyPixels(pixels, this.Width * 4, 0);
            return pixels;
        }
    }
}
