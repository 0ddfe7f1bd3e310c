using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadarPointSeries of the WebAii Polar chart.
    /// </summary>
    public class RadarPointSeries : Control
    {
        /// <summary>
        /// Gets the RadarPointSeries Path RadarPoints.
        /// </summary>
        /// <value>The path radar points.</value>
        public IList<ShapePoint<Path>> PathRadarPoints
        {
            get
            {
                // Each read searches the visual tree again and wraps every Path found.
                return Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
            }
        }

        /// <summary>
        /// Gets the RadarPointSeries Ellipse RadarPoints.
        /// </summary>
        /// <value>The ellipse radar points.</value>
        public IList<ShapePoint<Ellipse>> EllipseRadarPoints
        {
            get
            {
                // Each read searches again and wraps every Ellipse found.
                return Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
            }
        }

        /// <summary>
        /// Gets the RadarPointSeries Rectangle RadarPoints.
        /// </summary>
        /// <value>The rectangle radar points.</value>
        public IList<ShapePoint<Rectangle>> RectangleRadarPoints
        {
            get
            {
                // Each read searches again and wraps every Rectangle found.
                return Find.AllByType<Rectangle>().Select(rectangle => new ShapePoint<Rectangle>(rectangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the RadarPointSeries Triangle RadarPoints.
        /// </summary>
        /// <value>The triangle radar points.</value>
        public IList<ShapePoint<Polygon>> TriangleRadarPoints
        {
            get
            {
                // Every Polygon is treated as a triangle point, so other polygons under the series
                // are included too.
                return Find.AllByType<Polygon>().Select(triangle => new ShapePoint<Polygon>(triangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the count of the RadarPointSeries Path RadarPoints.
        /// </summary>
        /// <value>The path radar points count.</value>
        public int PathRadarPointsCount
        {
            get
            {
                // Unlike the polar and radar line series, the Path count here is also one less
                // than the paths found. For example, 3 paths give 2, and none give -1.
                return PathRadarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the count of the RadarPointSeries Ellipse RadarPoints.
        /// </summary>
        /// <value>The ellipse radar points count.</value>
        public int EllipseRadarPointsCount
        {
            get
            {
                // The count is one less than the ellipses found. For example, 5 ellipses give 4,
                // and none give -1.
                return EllipseRadarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the count of the RadarPointSeries Rectangle RadarPoints.
        /// </summary>
        /// <value>The rectangle radar points count.</value>
        public int RectangleRadarPointsCount
        {
            get
            {
                // The count is one less than the rectangles found. For example, 2 rectangles give
                // 1, and none give -1.
                return RectangleRadarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the count of the RadarPointSeries Triangle RadarPoints.
        /// </summary>
        /// <value>The triangle radar points count.</value>
        public int TriangleRadarPointsCount
        {
            get
            {
                // The count is one less than the polygons found. For example, 8 polygons give 7,
                // and none give -1.
                return TriangleRadarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the RadarPointSeries z index.
        /// </summary>
        /// <value>The radar point series z index.</value>
        public int ZIndex
        {
            get
            {
                // This is the Panel.ZIndex attached property of the series element, which gives
                // its stacking order.
                return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the RadarPointSeries XAML Tag.
        /// </summary>
        /// <value>The XAML tag.</value>
        public override string XamlTag
        {
            get
            {
                // This tag must match the element tag used to bind the wrapper to radar point
                // series.
                return "radarpointseries";
            }
        }

        /// <summary>
        /// Assigns control reference.
        /// </summary>
        /// <param name="reference">The AutomationReference.</param>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
