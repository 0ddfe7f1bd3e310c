using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls.WriteableBitmapExtensions;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A shape of the bitmap render target: it draws itself into the target's bitmap.
    /// </summary>
    internal interface IBitmapShape
    {
        void Draw(BitmapContext context);
    }

    /// <summary>
    /// A dictionary whose keys are told apart by reference, not by equality.
    /// </summary>
    internal class ReferenceDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TKey : class
    {
        public ReferenceDictionary()
            : base(ReferenceComparer.Instance)
        {
        }

        private class ReferenceComparer : IEqualityComparer<TKey>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(TKey x, TKey y)
            {
                return object.ReferenceEquals(x, y);
            }

            public int GetHashCode(TKey obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }

    partial class BitmapRenderTarget
    {
        /// <summary>
        /// The pixel value (premultiplied ARGB) of a solid brush with its opacity, kept for each brush; 0, which
        /// draws nothing, for no brush or a brush that is not solid.
        /// </summary>
        internal int GetColorFromBrush(Brush brush)
        {
            SolidColorBrush solidBrush = brush as SolidColorBrush;
            if (solidBrush == null)
            {
                return 0;
            }

            int color;
            if (!this.colorCache.TryGetValue(solidBrush, out color))
            {
                color = WriteableBitmapExtensions.WriteableBitmapDrawing.ConvertColor(solidBrush.Color, solidBrush.Opacity);
                this.colorCache.Add(solidBrush, color);
            }

            return color;
        }
    }
}

namespace Telerik.Windows.Controls.WriteableBitmapExtensions
{
    /// <summary>
    /// Makes the bitmaps that the chart draws into.
    /// </summary>
    internal static class BitmapFactory
    {
        /// <summary>
        /// A transparent bitmap of the size, 96 dpi, premultiplied BGRA pixels.
        /// </summary>
        internal static WriteableBitmap New(int pixelWidth, int pixelHeight)
        {
            return new WriteableBitmap(pixelWidth, pixelHeight, 96, 96, PixelFormats.Pbgra32, null);
        }
    }

    /// <summary>
    /// The pixels of a locked bitmap while it is drawn into; contexts of the same bitmap share them, and the last one
    /// disposed writes them back and unlocks the bitmap.
    /// </summary>
    internal struct BitmapContext : IDisposable
    {
        private static readonly Dictionary<WriteableBitmap, Buffer> Buffers = new Dictionary<WriteableBitmap, Buffer>();

        private readonly WriteableBitmap bitmap;

        internal BitmapContext(WriteableBitmap bitmap)
        {
            this.bitmap = bitmap;

            Buffer buffer;
            if (!Buffers.TryGetValue(bitmap, out buffer))
            {
                bitmap.Lock();
                buffer = new Buffer(bitmap.PixelWidth, bitmap.PixelHeight);
                Marshal.Copy(bitmap.BackBuffer, buffer.Pixels, 0, buffer.Pixels.Length);
                Buffers.Add(bitmap, buffer);
            }

            buffer.Users++;
        }

        public WriteableBitmap WriteableBitmap
        {
            get
            {
                return this.bitmap;
            }
        }

        internal int Width
        {
            get { return Buffers[this.bitmap].Width; }
        }

        internal int Height
        {
            get { return Buffers[this.bitmap].Height; }
        }

        internal int[] Pixels
        {
            get { return Buffers[this.bitmap].Pixels; }
        }

        /// <summary>
        /// Makes every pixel transparent.
        /// </summary>
        public void Clear()
        {
            Array.Clear(this.Pixels, 0, this.Pixels.Length);
        }

        public void Dispose()
        {
            Buffer buffer = Buffers[this.bitmap];
            if (--buffer.Users > 0)
            {
                return;
            }

            Buffers.Remove(this.bitmap);
            Marshal.Copy(buffer.Pixels, 0, this.bitmap.BackBuffer, buffer.Pixels.Length);
            this.bitmap.AddDirtyRect(new Int32Rect(0, 0, buffer.Width, buffer.Height));
            this.bitmap.Unlock();
        }

        private class Buffer
        {
            internal readonly int Width;
            internal readonly int Height;
            internal readonly int[] Pixels;
            internal int Users;

            internal Buffer(int width, int height)
            {
                this.Width = width;
                this.Height = height;
                this.Pixels = new int[width * height];
            }
        }
    }

    /// <summary>
    /// Draws lines, rectangles, polygons and ellipses of one colour (premultiplied ARGB) into a bitmap; what falls
    /// outside the bitmap is left out.
    /// </summary>
    internal static class WriteableBitmapDrawing
    {
        internal static BitmapContext GetBitmapContext(this WriteableBitmap bitmap)
        {
            return new BitmapContext(bitmap);
        }

        /// <summary>
        /// The pixel value of the colour at the opacity: alpha and the premultiplied red, green and blue.
        /// </summary>
        internal static int ConvertColor(Color color, double opacity)
        {
            int a = (int)(color.A * opacity);
            int r = color.R * a / 255;
            int g = color.G * a / 255;
            int b = color.B * a / 255;
            return (a << 24) | (r << 16) | (g << 8) | b;
        }

        /// <summary>
        /// A line between the two points, both ends included.
        /// </summary>
        internal static void DrawLine(this WriteableBitmap bitmap, int x1, int y1, int x2, int y2, int color)
        {
            using (BitmapContext context = bitmap.GetBitmapContext())
            {
                DrawLine(context, x1, y1, x2, y2, color);
            }
        }

        /// <summary>
        /// Lines through the points, given as x and y pairs.
        /// </summary>
        internal static void DrawPolyline(this WriteableBitmap bitmap, int[] points, int color)
        {
            using (BitmapContext context = bitmap.GetBitmapContext())
            {
                for (int i = 2; i + 1 < points.Length; i += 2)
                {
                    DrawLine(context, points[i - 2], points[i - 1], points[i], points[i + 1], color);
                }
            }
        }

        /// <summary>
        /// The outline of the rectangle between the two corners.
        /// </summary>
        internal static void DrawRectangle(this WriteableBitmap bitmap, int x1, int y1, int x2, int y2, int color)
        {
            bitmap.DrawPolyline(new[] { x1, y1, x2, y1, x2, y2, x1, y2, x1, y1 }, color);
        }

        /// <summary>
        /// The rectangle from the first corner up to (not including) the second.
        /// </summary>
        internal static void FillRectangle(this WriteableBitmap bitmap, int x1, int y1, int x2, int y2, int color)
        {
            using (BitmapContext context = bitmap.GetBitmapContext())
            {
                for (int y = Math.Min(y1, y2); y < Math.Max(y1, y2); y++)
                {
                    FillSpan(context, Math.Min(x1, x2), Math.Max(x1, x2) - 1, y, color);
                }
            }
        }

        /// <summary>
        /// The inside of the polygon through the points (x and y pairs), by the even-odd rule, row by row.
        /// </summary>
        internal static void FillPolygon(this WriteableBitmap bitmap, int[] points, int color)
        {
            int count = points.Length / 2;
            if (count < 3)
            {
                return;
            }

            using (BitmapContext context = bitmap.GetBitmapContext())
            {
                int minY = int.MaxValue;
                int maxY = int.MinValue;
                for (int i = 0; i < count; i++)
                {
                    minY = Math.Min(minY, points[2 * i + 1]);
                    maxY = Math.Max(maxY, points[2 * i + 1]);
                }

                List<int> crossings = new List<int>();
                for (int y = Math.Max(0, minY); y <= Math.Min(context.Height - 1, maxY); y++)
                {
                    crossings.Clear();
                    for (int i = 0; i < count; i++)
                    {
                        int j = (i + 1) % count;
                        int xi = points[2 * i], yi = points[2 * i + 1];
                        int xj = points[2 * j], yj = points[2 * j + 1];
                        if ((yi <= y && yj > y) || (yj <= y && yi > y))
                        {
                            crossings.Add(xi + (int)Math.Round((double)(y - yi) * (xj - xi) / (yj - yi)));
                        }
                    }

                    crossings.Sort();
                    for (int k = 0; k + 1 < crossings.Count; k += 2)
                    {
                        FillSpan(context, crossings[k], crossings[k + 1], y, color);
                    }
                }
            }
        }

        /// <summary>
        /// The outline of the ellipse around the centre with the two radii.
        /// </summary>
        internal static void DrawEllipseCentered(this WriteableBitmap bitmap, int xc, int yc, int xr, int yr, int color)
        {
            using (BitmapContext context = bitmap.GetBitmapContext())
            {
                int previousHalfWidth = HalfWidth(xr, yr, -yr);
                for (int dy = -yr; dy <= yr; dy++)
                {
                    int halfWidth = HalfWidth(xr, yr, dy);
                    int nextHalfWidth = dy < yr ? HalfWidth(xr, yr, dy + 1) : halfWidth;
                    int outer = Math.Max(halfWidth, Math.Max(previousHalfWidth, nextHalfWidth));
                    FillSpan(context, xc - outer, xc - halfWidth, yc + dy, color);
                    FillSpan(context, xc + halfWidth, xc + outer, yc + dy, color);
                    previousHalfWidth = halfWidth;
                }
            }
        }

        /// <summary>
        /// The ellipse around the centre with the two radii, filled.
        /// </summary>
        internal static void FillEllipseCentered(this WriteableBitmap bitmap, int xc, int yc, int xr, int yr, int color)
        {
            using (BitmapContext context = bitmap.GetBitmapContext())
            {
                for (int dy = -yr; dy <= yr; dy++)
                {
                    int halfWidth = HalfWidth(xr, yr, dy);
                    FillSpan(context, xc - halfWidth, xc + halfWidth, yc + dy, color);
                }
            }
        }

        private static int HalfWidth(int xr, int yr, int dy)
        {
            if (yr == 0)
            {
                return xr;
            }

            double ratio = (double)dy / yr;
            return (int)Math.Round(xr * Math.Sqrt(Math.Max(0, 1 - ratio * ratio)));
        }

        private static void DrawLine(BitmapContext context, int x1, int y1, int x2, int y2, int color)
        {
            int dx = Math.Abs(x2 - x1);
            int dy = -Math.Abs(y2 - y1);
            int stepX = x1 < x2 ? 1 : -1;
            int stepY = y1 < y2 ? 1 : -1;
            int error = dx + dy;
            while (true)
            {
                SetPixel(context, x1, y1, color);
                if (x1 == x2 && y1 == y2)
                {
                    return;
                }

                int doubled = 2 * error;
                if (doubled >= dy)
                {
                    error += dy;
                    x1 += stepX;
                }

                if (doubled <= dx)
                {
                    error += dx;
                    y1 += stepY;
                }
            }
        }

        private static void FillSpan(BitmapContext context, int x1, int x2, int y, int color)
        {
            if (y < 0 || y >= context.Height)
            {
                return;
            }

            int start = Math.Max(0, x1);
            int end = Math.Min(context.Width - 1, x2);
            int[] pixels = context.Pixels;
            for (int x = start; x <= end; x++)
            {
                pixels[y * context.Width + x] = color;
            }
        }

        private static void SetPixel(BitmapContext context, int x, int y, int color)
        {
            if (x >= 0 && y >= 0 && x < context.Width && y < context.Height)
            {
                context.Pixels[y * context.Width + x] = color;
            }
        }
    }
}
