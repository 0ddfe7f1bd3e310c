// Stands in for the image size decoders of the document-core library (Telerik.Windows.Documents.Core.Imaging), which read
// the pixel size from the header of each image format; here the imaging decoders of the framework read it.
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Documents.Core.Imaging
{
    /// <summary>
    /// The pixel size of an encoded image, read by the imaging decoders from its bytes.
    /// </summary>
    public static class ImageSizeDecodersManager
    {
        /// <summary>
        /// The width and height in pixels of the first frame; an empty size when there are no bytes or they are no
        /// image the decoders know. The extension is not needed: the decoders recognise the format from the bytes.
        /// </summary>
        public static Size GetSize(byte[] bytes, string extension)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return Size.Empty;
            }

            using (MemoryStream stream = new MemoryStream(bytes))
            {
                try
                {
                    BitmapDecoder decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    BitmapFrame frame = decoder.Frames[0];
                    return new Size(frame.PixelWidth, frame.PixelHeight);
                }
                catch (NotSupportedException)
                {
                    return Size.Empty;
                }
            }
        }
    }
}
