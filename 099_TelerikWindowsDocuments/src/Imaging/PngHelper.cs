/*
 * Writes a bitmap to a stream as a single-frame PNG using PngBitmapEncoder; the RadBitmap overload
 * encodes the bitmap's underlying Bitmap. The data is written at the stream's current position and
 * the stream is not rewound, so callers that read it back reset Position first.
 */
using System.IO;
using Telerik.Windows.Media.Imaging;
using MediaImaging = System.Windows.Media.Imaging;

namespace Telerik.Windows.Documents.Imaging
{
    internal class PngHelper
    {
        public static void Encode(MediaImaging.WriteableBitmap bitmap, Stream targetStream)
        {
            MediaImaging.PngBitmapEncoder encoder = new MediaImaging.PngBitmapEncoder();
            encoder.Frames.Add(MediaImaging.BitmapFrame.Create(bitmap));
            encoder.Save(targetStream);
        }

        public static void Encode(RadBitmap bitmap, Stream targetStream)
        {
            MediaImaging.PngBitmapEncoder encoder = new MediaImaging.PngBitmapEncoder();
            encoder.Frames.Add(MediaImaging.BitmapFrame.Create(bitmap.Bitmap));
            encoder.Save(targetStream);
        }
    }
}
