using System.Windows;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Turns the document's single-precision geometry into WPF geometry and back.
    /// </summary>
    public static class PrimitivesExtensions
    {
        public static PointF ToPointF(this Point point)
        {
            return new PointF((float)point.X, (float)point.Y);
        }

        public static Point ToPoint(this PointF point)
        {
            return new Point(point.X, point.Y);
        }

        /// <summary>
        /// The point at whole device-independent pixels (halves away from zero).
        /// </summary>
        public static PointF Round(this PointF point)
        {
            return new PointF((float)System.Math.Round(point.X, System.MidpointRounding.AwayFromZero), (float)System.Math.Round(point.Y, System.MidpointRounding.AwayFromZero));
        }

        public static SizeF ToSizeF(this Size size)
        {
            return new SizeF((float)size.Width, (float)size.Height);
        }

        public static Size ToSize(this SizeF size)
        {
            return new Size(System.Math.Max(0, size.Width), System.Math.Max(0, size.Height));
        }

        public static RectangleF ToRectangleF(this Rect rect)
        {
            return rect.IsEmpty ? RectangleF.Empty : new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        }

        public static Rect ToRect(this RectangleF rect)
        {
            return new Rect(rect.X, rect.Y, System.Math.Max(0, rect.Width), System.Math.Max(0, rect.Height));
        }

        public static Thickness ToThickness(this Padding padding)
        {
            return new Thickness(padding.Left, padding.Top, padding.Right, padding.Bottom);
        }

        public static Padding ToPadding(this Thickness thickness)
        {
            return new Padding((int)thickness.Left, (int)thickness.Top, (int)thickness.Right, (int)thickness.Bottom);
        }
    }
}
