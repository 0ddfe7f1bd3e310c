using System;
using System.Drawing;
namespace ArtOfTest.Common
{
    /// <summary>
    /// States a histogram of a PixelMap.  It is a reduction in terms
    /// of memory used in the <see cref="PixelMap"/>.
    /// </summary>
    public class Histogram
    {
        /// <summary>
        /// Number of brightness levels stored.
        /// </summary>
        private const int histogramSize = 256;
        /// <summary>
        /// object to store pixels.
        /// </summary>
        private double[] graph;

        /// <summary>
        /// Creates an instance of the Histogram class.
        /// </summary>
        internal Histogram()
        {
            graph = new double[histogramSize];
            for (int i = 0; i < histogramSize; ++i)
                graph[i] = 0.0;
        }

        /// <summary>
        /// Creates an instance of the Histogram class.
        /// </summary>
        /// <param name="graph">double[] of values</param>
        public Histogram(double[] graph)
            : this()
        {
            // The passed array replaces the zeroed one without copying or length checks; a shorter
            // array makes Compare throw IndexOutOfRangeException.
            this.graph = graph;
        }

        /// <summary>
        /// Creates an instance of the Histogram class from a PixelMap.
        /// </summary>
        /// <param name="map">A PixelMap</param>
        /// <returns>An instance of the Histogram class</returns>
        public static Histogram FromPixelMap(PixelMap map)
        {
            Histogram histogram = new Histogram();
            // Each pixel adds 1/(W*H), so the bins sum to 1. Example: a 10x10 map adds 0.01 per
            // pixel. An empty map makes this infinity but no bin is touched.
            double val = 1.0 / (map.Width * map.Height);
            for (int i = 0; i < map.Height; ++i)
            {
                for (int j = 0; j < map.Width; ++j)
                {
                    // Brightness 0.0 to 1.0 maps to bins 0 to 255; 1.0 gives exactly 255, so the
                    // index never exceeds the array.
                    histogram.graph[(byte)(map[i, j].GetBrightness() * 255)] += val;
                }
            }
            return histogram;
        }

        /// <summary>
        /// Creates an instance of Histogram from a Bitmap
        /// </summary>
        /// <param name="bitmap">The Bitmap</param>
        /// <returns>An instance of Histogram</returns>
        public static Histogram FromBitmap(Bitmap bitmap)
        {
            PixelMap map = PixelMap.FromBitmap(bitmap);
            return Histogram.FromPixelMap(map);
        }

        /// <summary>
        /// Comparing the 2 histograms.
        /// </summary>
        /// <param name="histogramToCompare">The other Histogram to compare to</param>
        /// <returns>The sum of the absolute differences</returns>
        public double Compare(Histogram histogramToCompare)
        {
            // Because each histogram sums to 1, the result ranges from 0 (same distribution) to 2
            // (no overlapping bins).
            double val = 0;
            for (int i = 0; i < histogramSize; ++i)
                val += Math.Abs(graph[i] - histogramToCompare.graph[i]);
            return val;
        }
        /// <summary>
        /// The double[] data member
        /// </summary>
        public double[] Data
        {
            get { return graph; }
        }
    }
}
