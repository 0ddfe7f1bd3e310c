using System.Drawing;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Provides access to individual pixel colors within an image.
    /// </summary>
    public class PixelMap
    {
        Color[,] _pixels;

        /// <summary>
        /// Creates a new pixel map with the specified base color.
        /// </summary>
        /// <param name="height">Height in pixels</param>
        /// <param name="width">width in pixels</param>
        internal PixelMap(int height, int width)
        {
            // Storage is row-major: the first index is the row (y), the second the column (x).
            _pixels = new Color[height, width];
        }

        /// <summary>
        /// Creates a pixelmap from a given bitmap
        /// </summary>
        public static PixelMap FromBitmap(Bitmap bitmap)
        {
            PixelMap pMap = new PixelMap(bitmap.Height, bitmap.Width);

            for (int i = 0; i < bitmap.Height; i++)
            {
                for (int j = 0; j < bitmap.Width; j++)
                {
                    // GetPixel takes (x, y), so the column j goes first; the map itself is indexed
                    // [row, column].
                    pMap[i, j] = bitmap.GetPixel(j,i);
                }
            }

            return pMap;
        }

        /// <summary>
        /// Gets a histogram based on this pixel map.
        /// </summary>
        public Histogram GetHistogram()
        {
            return Histogram.FromPixelMap(this);
        }

        /// <summary>
        /// Compares this pixelmap to another pixel map using the histogram comparison method.
        /// Returns true if tolerance is satisfied.
        /// </summary>
        /// <param name="map">Map to compare to</param>
        /// <param name="tolerancePercent">Any value from 0 to 100(15% means 0.15).</param>
        public bool Compare(PixelMap map, double tolerancePercent)
        {
            // Get both histograms
            Histogram h1 = this.GetHistogram();
            Histogram h2 = map.GetHistogram();

            // Compare
            double distance = h1.Compare(h2);

            // The distance is scaled to a percent before testing; a distance of 0.12 gives 12 and
            // passes a tolerance of 15.
            return (distance*100) <= tolerancePercent;
        }

        /// <summary>
        /// Check if the two pixelmaps are exactly 100% equal without any tolerance.
        /// </summary>
        public bool AreExact(PixelMap map)
        {
            // The size check comes first, so the pixel loop below stays in range.
            if (map.Width != Width || map.Height != Height)
            {
                return false;
            }

            // Every pixel must match by its ARGB value at the same position.
            for (int i = 0; i < Height; ++i)
            {
                for (int j = 0; j < Width; ++j)
                {
                    if (map[i, j].ToArgb() != this[i, j].ToArgb())
                    {
                        return false;
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// Gets/Sets the colors for these pixels.
        /// </summary>
        public Color this[int row, int column]
        {
            set { _pixels[row, column] = value; }
            get { return _pixels[row, column]; }
        }

        /// <summary>
        /// Gets the total Width of this pixel array.
        /// </summary>
        public int Width
        {
            // Dimension 1 is the column count, dimension 0 the row count, matching the [row,
            // column] layout.
            get { return _pixels.GetLength(1); }
        }

        /// <summary>
        /// Gets the total height of this pixel array.
        /// </summary>
        public int Height
        {
            get { return _pixels.GetLength(0); }
        }

    }
}
