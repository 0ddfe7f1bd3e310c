/*
 * Builds a bitmap to show in place of an image that failed to load. CreatePlaceholder draws a
 * white rectangle with a one-pixel dark gray border and copies an embedded icon into its interior.
 * It then encodes the result as PNG and loads that into a BitmapImage. The NoImage property reads
 * the icon from an assembly resource once per thread and caches it in a ThreadStatic field.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using Telerik.Windows.Media.Imaging;

namespace Telerik.Windows.Documents.Imaging
{
    /// <summary>
    /// Helper class that helps creation of a placeholder for an image that failed to load.
    /// </summary>
    public class NoImagePlaceholderGenerator
    {
        // NOTE: RadBitmap is not safe for re-use on multiple threads.
        [ThreadStatic]
        private static RadBitmap noImage;
        /// <summary>
        /// Loaded lazily per thread: the first access on each thread decodes the resource, and
        /// later accesses on that thread return the cached bitmap.
        /// </summary>
        private static RadBitmap NoImage
        {
            get
            {
                if (noImage != null)
                {
                    return noImage;
                }

                BitmapImage placeholderBitmapImage = new BitmapImage();

                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                using (Stream noImageStreamSource = executingAssembly.GetManifestResourceStream("Telerik.Windows.Documents.Images.no-image.png"))
                {
                    placeholderBitmapImage.BeginInit();
                    // OnLoad decodes the whole image during EndInit, so the resource stream can be
                    // disposed when the using block ends.
                    placeholderBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    placeholderBitmapImage.StreamSource = noImageStreamSource;
                    placeholderBitmapImage.EndInit();
                }

                noImage = new RadBitmap(placeholderBitmapImage);
                return noImage;
            }
        }

        /// <summary>
        /// Creates placeholder image with a given height and width.
        /// </summary>
        /// <param name="width">The width of the placeholder image.</param>
        /// <param name="height">The height of the placeholder image.</param>
        public static BitmapImage CreatePlaceholder(int width, int height)
        {
            // Sizes below 10 are raised to 10, so the border and the 2-pixel inset always fit; a
            // request for 0 by 5 gives 10 by 10.
            width = Math.Max(10, width);
            height = Math.Max(10, height);

            // Pixels are stored row by row: the pixel at column x and row y is at index y * width
            // + x.
            int[] noImagePixels = new int[width * height];
            for (int i = 0, arrayLength = width * height; i < arrayLength; ++i)
            {
                noImagePixels[i] = -1; // White
            }

            // Draws the top row (indices 0 to width - 1) and the bottom row.
            for (int i = 0; i < width; ++i)
            {
                noImagePixels[i] = -11184811; // Dark gray
                noImagePixels[(height - 1) * width + i] = -11184811; // Dark gray
            }

            // Draws the left column (index i * width) and the right column (the last index of each
            // row).
            for (int i = 0; i < height; ++i)
            {
                noImagePixels[i * width] = -11184811; // Dark gray
                noImagePixels[i * width + width - 1] = -11184811; // Dark gray
            }

            RadBitmap noImageSource = NoImage;
            int[] noImagePixelsSource = noImageSource.GetPixels();

            // The icon starts 2 pixels in from the top-left corner and is clipped to leave 2
            // pixels at the right and bottom edges. For a 100 by 50 placeholder and a 48 by 48
            // icon, 46 rows of 48 pixels are copied.
            int copyHeight = Math.Min(noImageSource.Height, height - 4);
            int copyWidth = Math.Min(noImageSource.Width, width - 4);

            for (int i = 0; i < copyHeight; ++i)
            {
                // Each icon row starts at i * icon width in the source and at column 2 of row i +
                // 2 in the placeholder.
                Array.Copy(
                    sourceArray: noImagePixelsSource,
                    sourceIndex: i * noImageSource.Width,
                    destinationArray: noImagePixels,
                    destinationIndex: (i + 2) * width + 2,
                    length: copyWidth);
            }

            MemoryStream noImageResizedStream = new MemoryStream();

            RadBitmap noImageResizedRadBitmap = new RadBitmap(width, height, noImagePixels);
            PngHelper.Encode(noImageResizedRadBitmap, noImageResizedStream);
            // The stream is rewound because writing leaves its position at the end of the data,
            // where BitmapImage would read nothing.
            noImageResizedStream.Position = 0;

            BitmapImage placeholderBitmapImage = new BitmapImage();
            placeholderBitmapImage.BeginInit();
            placeholderBitmapImage.StreamSource = noImageResizedStream;
            placeholderBitmapImage.EndInit();

            return placeholderBitmapImage;
        }
    }
}
