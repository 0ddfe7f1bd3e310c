using System.Drawing;
namespace ArtOfTest.Common
{
    /// <summary>
    /// States a non stright collection of pixels.
    /// </summary>
    public class PixelMap
    {
        /// <summary>
        /// Pixels
        /// </summary>
        private Color[,] _pixels;

        /// <summary>
        /// Creates an instance of the PixelMap class
        /// </summary>
        /// <param name="height">Height specified</param>
        /// <param name="width">Width specified</param>
        internal PixelMap(int height, int width)
        {
            _pixels = new Color[height, width];
        }

        /// <summary>
        /// Creates an instance of the PixelMap class from a Bitmap.
        /// </summary>
        public static PixelMap FromBitmap(Bitmap bitmap)
        {
            PixelMap map = new PixelMap(bitmap.Height, bitmap.Width);
            for (int i = 0; i < bitmap.Height; ++i)
            {
                for (int j = 0; j < bitmap.Width; ++j)
                {
                    // GetPixel takes (x, y), so column j comes first while the map is indexed
                    // [row, column].
                    map[i, j] = bitmap.GetPixel(j, i);
                }
            }
            return map;
        }
        /// <summary>
        /// Creates a PixelMap histogram
        /// </summary>
        /// <returns>A Histogram object</returns>
        public Histogram GetHistogram()
        {
            return Histogram.FromPixelMap(this);
        }

        /// <summary>
        /// Compare the 2 PixelMaps.
        /// </summary>
        /// <param name="map">The other PixelMap, you're comparing to.</param>
        /// <param name="tolerancePercent">The tolerance in percent</param>
        /// <returns>True if the they're identical or simular enough.</returns>
        public bool Compare(PixelMap map, double tolerancePercent)
        {
            // The histogram difference of 0 to 2 is scaled to 0 to 200. Example: moving 5% of
            // pixels to another bin gives 0.1, which becomes 10 and passes a tolerance of 10.
            double val = GetHistogram().Compare(map.GetHistogram()) * 100;
            return val <= tolerancePercent;
        }

		/// <summary>
		/// Compare the two pixelmaps for exact equality
		/// </summary>
		/// <param name="map">the map you're comparing to</param>
    	public bool AreExact(PixelMap map)
    	{
			if (map.Width != this.Width || map.Height != this.Height) return false;
			// Every pixel must match by its ARGB value at the same position.
			for (int i = 0; i < this.Height; ++i)
			{
				for (int j = 0; j < this.Width; ++j)
				{
					if (map[i, j].ToArgb() != this[i, j].ToArgb()) return false;
				}
			}
			return true;
    	}

        /// <summary>
        /// The Color data member.
        /// </summary>
        /// <param name="row">The row to retrieve</param>
        /// <param name="column">The column to retrieve</param>
        /// <returns>Color at [row, column]</returns>
        public Color this[int row, int column]
        {
            get { return _pixels[row, column]; }
            set { _pixels[row, column] = value; }
        }
        /// <summary>
        /// The width of the PixelMap
        /// </summary>
        public int Width
        {
            get { return _pixels.GetLength(1); }
        }

        /// <summary>
        /// The height of the PixelMap
        /// </summary>
        public int Height
        {
            get { return _pixels.GetLength(0); }
        }
    }
}
