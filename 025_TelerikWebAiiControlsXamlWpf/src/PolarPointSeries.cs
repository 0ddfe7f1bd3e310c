using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the PolarPointSeries of the WebAii Polar chart.
    /// </summary>
    public class PolarPointSeries : Control
    {
        /// <summary>
        /// Gets the Path PolarPoints of the Polar Point series.
        /// </summary>
        /// <value>The path polar points.</value>
        public IList<ShapePoint<Path>> PathPolarPoints
        {
            get
            {
                // Each call searches the visual tree again and wraps every Path found, so the list
                // reflects the series as currently rendered. Callers holding an earlier list do
                // not see later changes.
                return base.Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
            }
        }

        /// <summary>
        /// Gets the Ellipse PolarPoints of the Polar Point series.
        /// </summary>
        /// <value>The ellipse polar points.</value>
        public IList<ShapePoint<Ellipse>> EllipsePolarPoints
        {
            get
            {
                // Every Ellipse under the series is wrapped, in the order the find returns them.
                return base.Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
            }
        }

        /// <summary>
        /// Gets the Rectangle PolarPoints of the Polar Point series.
        /// </summary>
        /// <value>The rectangle polar points.</value>
        public IList<ShapePoint<Rectangle>> RectanglePolarPoints
        {
            get
            {
                // Every Rectangle under the series is wrapped, with a new list built on each read.
                return base.Find.AllByType<Rectangle>().Select(rectangle => new ShapePoint<Rectangle>(rectangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the Triangle PolarPoints of the Polar Point series.
        /// </summary>
        /// <value>The triangle polar points.</value>
        public IList<ShapePoint<Polygon>> TrianglePolarPoints
        {
            get
            {
                // Every Polygon is taken as a triangle point. Any other polygon shape under the
                // series is counted here too.
                return base.Find.AllByType<Polygon>().Select(triangle => new ShapePoint<Polygon>(triangle)).ToList();
            }
        }

        /// <summary>
        /// Gets the Path PolarPoints count.
        /// </summary>
        /// <value>The path polar points count.</value>
        public int PathPolarPointsCount
        {
            get
            {
                // This counts every Path with nothing subtracted, unlike the Ellipse, Rectangle
                // and Triangle counts below.
                return PathPolarPoints.Count;
            }
        }

        /// <summary>
        /// Gets the Ellipse PolarPoints count.
        /// </summary>
        /// <value>The ellipse polar points count.</value>
        public int EllipsePolarPointsCount
        {
            get
            {
                // The count is one less than the ellipses found. For example, 5 ellipses give 4,
                // and no ellipses give -1.
                return EllipsePolarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the Rectangle PolarPoints count.
        /// </summary>
        /// <value>The rectangle polar points count.</value>
        public int RectanglePolarPointsCount
        {
            get
            {
                // The count is one less than the rectangles found. For example, 3 rectangles give
                // 2, and none give -1.
                return RectanglePolarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the Triangle PolarPoints count.
        /// </summary>
        /// <value>The triangle polar points count.</value>
        public int TrianglePolarPointsCount
        {
            get
            {
                // The count is one less than the polygons found. For example, 7 polygons give 6,
                // and none give -1.
                return TrianglePolarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the poloar point series  z index.
        /// </summary>
        /// <value>The polar point series z index.</value>
        public int ZIndex
        {
            get
            {
                // This reads the Panel.ZIndex attached property from the series element, so it
                // reports the series' stacking order among its siblings.
                return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the PolarPointSeries XAML Tag.
        /// </summary>
        /// <value>The XAML tag.</value>
        public override string XamlTag
        {
            get
            {
                // This tag must match the tag the automation framework uses to map the live
                // element to this wrapper.
                return "polarpointseries";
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
