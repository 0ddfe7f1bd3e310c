/*
 * Extension helpers that convert between the platform's geometry types and the document model's
 * points, sizes, rectangles and path geometries. They also test rectangle overlap, map document
 * points to view points through the viewer's scroll offsets, and map document font styles to
 * platform font styles.
 */
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Model.Elements.Fonts;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Graphics;
using Windows.Foundation;
using Windows.UI.Text;
using PathGeometry = Microsoft.UI.Xaml.Media.PathGeometry;
using PathFigure = Microsoft.UI.Xaml.Media.PathFigure;
using LineSegment = Microsoft.UI.Xaml.Media.LineSegment;
using ArcSegment = Microsoft.UI.Xaml.Media.ArcSegment;
using BezierSegment = Microsoft.UI.Xaml.Media.BezierSegment;
using QuadraticBezierSegment = Microsoft.UI.Xaml.Media.QuadraticBezierSegment;
using FillRule = Microsoft.UI.Xaml.Media.FillRule;
using SweepDirection = Microsoft.UI.Xaml.Media.SweepDirection;
using FontStyle = Windows.UI.Text.FontStyle;

namespace SynoNia.Xaml.Controls.PdfViewer.Utilities
{
    internal static class UIExtensions
    {
        /// <summary>
        /// Overlap is strict, so rectangles that only share an edge do not intersect. For example,
        /// (0,0,10,10) and (10,0,5,5) fail on 10 &lt; 0 + 10. An empty rectangle on either side
        /// gives false.
        /// </summary>
        public static bool IntersectsWithRect(this Rect rect, Rect other)
        {
            if (rect.IsEmpty || other.IsEmpty)
            {
                return false;
            }

            return other.Y < rect.Y + rect.Height &&
                 rect.Y < other.Y + other.Height &&
                 other.X < rect.X + rect.Width &&
                 rect.X < other.X + other.Width;
        }

        public static Point ToPoint(this Telerik.Documents.Primitives.Point point)
        {
            return new Point(point.X, point.Y);
        }

        /// <summary>
        /// The reverse of the conversion above, into the document model's point type.
        /// </summary>
        public static Telerik.Documents.Primitives.Point ToPoint(this Point point)
        {
            return new Telerik.Documents.Primitives.Point(point.X, point.Y);
        }

        public static Telerik.Documents.Primitives.Size ToSize(this Windows.Foundation.Size size)
        {
            return new Telerik.Documents.Primitives.Size(size.Width, size.Height);
        }

        public static Rect ToRect(this Telerik.Documents.Primitives.Rect rect)
        {
            return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static PathGeometry ToPathGeometry(this Telerik.Windows.Documents.Fixed.Model.Graphics.PathGeometry g)
        {
            PathGeometry pathGeom = new PathGeometry();
            // Only EvenOdd maps to EvenOdd; any other fill rule becomes Nonzero.
            pathGeom.FillRule = g.FillRule == Telerik.Windows.Documents.Fixed.Model.Graphics.FillRule.EvenOdd ? FillRule.EvenOdd : FillRule.Nonzero;
            foreach (Telerik.Windows.Documents.Fixed.Model.Graphics.PathFigure pathFig in g.Figures)
            {
                // Each figure keeps its start point and closed flag, and its segments are
                // converted one by one in order.
                PathFigure pf = new PathFigure() { StartPoint = pathFig.StartPoint.ToPoint(), IsClosed = pathFig.IsClosed };

                foreach (Telerik.Windows.Documents.Fixed.Model.Graphics.PathSegment segment in pathFig.Segments)
                {
                    // Type tests run as line, arc, cubic Bezier, then quadratic Bezier; a segment
                    // of any other type is not added.
                    Telerik.Windows.Documents.Fixed.Model.Graphics.LineSegment lineSeg = segment as Telerik.Windows.Documents.Fixed.Model.Graphics.LineSegment;
                    if (lineSeg != null)
                    {
                        pf.Segments.Add(new LineSegment() { Point = lineSeg.Point.ToPoint() });
                    }
                    else
                    {
                        Telerik.Windows.Documents.Fixed.Model.Graphics.ArcSegment arcSeg = segment as Telerik.Windows.Documents.Fixed.Model.Graphics.ArcSegment;
                        if (arcSeg != null)
                        {
                            // The arc radii become the Size, and the sweep maps Clockwise to
                            // Clockwise and anything else to Counterclockwise.
                            pf.Segments.Add(new ArcSegment()
                            {
                                Point = arcSeg.Point.ToPoint(),
                                RotationAngle = arcSeg.RotationAngle,
                                SweepDirection = arcSeg.SweepDirection == Telerik.Windows.Documents.Fixed.Model.Graphics.SweepDirection.Clockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,
                                IsLargeArc = arcSeg.IsLargeArc,
                                Size = new Size(arcSeg.RadiusX, arcSeg.RadiusY)
                            });
                        }
                        else
                        {
                            Telerik.Windows.Documents.Fixed.Model.Graphics.BezierSegment bezSeg = segment as Telerik.Windows.Documents.Fixed.Model.Graphics.BezierSegment;
                            if (bezSeg != null)
                            {
                                pf.Segments.Add(new BezierSegment()
                                {
                                    Point1 = bezSeg.Point1.ToPoint(),
                                    Point2 = bezSeg.Point2.ToPoint(),
                                    Point3 = bezSeg.Point3.ToPoint()
                                });
                            }
                            else
                            {
                                Telerik.Windows.Documents.Fixed.Model.Graphics.QuadraticBezierSegment quadrBezSeg = segment as Telerik.Windows.Documents.Fixed.Model.Graphics.QuadraticBezierSegment;
                                if (quadrBezSeg != null)
                                {
                                    pf.Segments.Add(new QuadraticBezierSegment()
                                    {
                                        Point1 = quadrBezSeg.Point1.ToPoint(),
                                        Point2 = quadrBezSeg.Point2.ToPoint()
                                    });
                                }
                            }
                        }
                    }
                }
                pathGeom.Figures.Add(pf);
            }
            return pathGeom;
        }

        /// <summary>
        /// Converts to view space first, then lets the presenter find the page under that point and
        /// the location on it; the presenter's result is returned as is.
        /// </summary>
        internal static bool TryGetLocationFromDocumentPoint(this IFixedDocumentPresenter presenter, Point documentPoint, out RadFixedPage page, out Point location)
        {
            Point viewPoint = presenter.GetViewPointFromDocumentPoint(documentPoint);

            return presenter.GetLocationFromViewPoint(viewPoint, out page, out location);
        }

        internal static Point GetViewPointFromDocumentPoint(this IFixedDocumentPresenter presenter, Point documentPoint)
        {
            // Example: document point (100,500) with scroll offsets (0,400) gives view point
            // (100,100).
            return new Point(documentPoint.X - presenter.Owner.HorizontalScrollOffset, documentPoint.Y - presenter.Owner.VerticalScrollOffset);
        }

        public static Point GetScrollOffset(this IFixedDocumentViewer viewer)
        {
            return new Point(viewer.HorizontalScrollOffset, viewer.VerticalScrollOffset);
        }

        public static FontStyle ToFontStyle(this Telerik.Documents.Core.Fonts.FontStyle fontStyle)
        {
            // The style is classified by its string name. The bold test runs before the italic
            // test, so a name passing both takes the first branch, and a name passing neither
            // gives Normal.
            if (FontsHelper.IsBold(fontStyle.ToString()))
            {
                return FontStyle.Oblique;
            }
            else if (FontsHelper.IsItalic(fontStyle.ToString()))
            {
                return FontStyle.Italic;
            }

            return FontStyle.Normal;
        }
    }
}
