/*
 * Rasterizes colors into a Bgra32 byte buffer that covers the rectangle from (minX, minY) up to
 * but not including (maxX, maxY), then wraps the buffer as a BitmapSource. Callers write single
 * pixels with WriteColor, or fill triangles through WriteColorsInTriangle, which gets the covered
 * pixels from PixelInTriangleFinder. CreateBitmapSource is called once all writes are done.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Controls.ChartView
{
    class BitmapPixelWriter
    {
        internal byte[] pixels;
        internal int pixelWidth;
        internal int pixelHeight;
        internal PixelFormat pixelFormat;
        internal int bytesPerRow;

        private int minX;
        private int minY;

        internal BitmapPixelWriter(int minX, int maxX, int minY, int maxY)
        {
            this.minX = minX;
            this.minY = minY;
            this.pixelWidth = maxX - minX;
            this.pixelHeight = maxY - minY;
            this.pixelFormat = PixelFormats.Bgra32;
            // Holds 4, the byte count of one Bgra32 pixel, and every offset and the stride are
            // multiplied by it.
            bytesPerRow = 4;
            pixels = new byte[pixelWidth * pixelHeight * bytesPerRow];
        }

        internal void WriteColor(int x, int y, FastColor color)
        {
            // Coordinates are absolute and must lie inside the rectangle. Example: minX 10, minY
            // 20, width 100 and point (12, 21) give 1*100+2 = 102, times 4 = byte 408, which
            // receives b, then g, r and a.
            int startIndex = (y - minY) * pixelWidth + (x - minX);
            startIndex *= this.bytesPerRow;
            pixels[startIndex] = color.b;
            pixels[startIndex + 1] = color.g;
            pixels[startIndex + 2] = color.r;
            pixels[startIndex + 3] = color.a;
        }

        internal void WriteColorsInTriangle(IntPointColorTuple tuple0, IntPointColorTuple tuple1, IntPointColorTuple tuple2)
        {
            var points = PixelInTriangleFinder.FindPixelsInTriangle(tuple0.point, tuple1.point, tuple2.point);
            // When all three corners share one color, the per-pixel lookup in TriangleColorizer is
            // skipped.
            if (tuple0.color == tuple1.color && tuple0.color == tuple2.color)
            {
                foreach (var point in points)
                {
                    WriteColor(point.x, point.y, tuple0.color);
                }
            }
            else
            {
                foreach (var point in points)
                {
                    var colorForPoint = TriangleColorizer.GetColorForPointInTriangle(point, tuple0, tuple1, tuple2);
                    WriteColor(point.x, point.y, colorForPoint);
                }
            }
        }

        internal BitmapSource CreateBitmapSource()
        {
            int stride = this.pixelWidth * this.bytesPerRow; // Stride = width of picture * bytes per pixel (4).
            var source = BitmapSource.Create(pixelWidth, pixelHeight, 96, 96, this.pixelFormat, null, this.pixels, stride);
            return source;
        }
    }
}
