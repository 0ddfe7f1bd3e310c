using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadarLineSeries of the WebAii Polar chart.
    /// </summary>
    public class RadarLineSeries : ContinuousSeriesBase
    {
        /// <summary>
        /// Gets the RadarLineSeries z index.
        /// </summary>
        /// <value>The radar line series  z index.</value>
        public int ZIndex
        {
            get
            {
                // This is the Panel.ZIndex attached property of the series element, which orders
                // it against sibling series.
                return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the Path PolarPoints of the Radar Line series.
        /// </summary>
        /// <value>The path polar points.</value>
        public IList<ShapePoint<Path>> PathPolarPoints
        {
            get
            {
                // Each read searches the visual tree again and wraps every Path found under the
                // series.
                return Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
            }
        }

        /// <summary>
        /// Gets the PolarPoints of the Radar Line series.
        /// </summary>
        /// <value>The ellipse polar points.</value>
        public IList<ShapePoint<Ellipse>> EllipsePolarPoints
        {
            get
            {
                // Each read searches again and wraps every Ellipse found under the series.
                return Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
            }
        }

        /// <summary>
        /// Gets the count of the Path Polar Points of a RadarLineSeries.
        /// </summary>
        /// <value>The path polar points count.</value>
        public int PathPolarPointsCount
        {
            get
            {
                // This is the full Path count, with nothing subtracted.
                return PathPolarPoints.Count;
            }
        }

        /// <summary>
        /// Gets the count of the Ellipse Polar Points of a RadarLineSeries.
        /// </summary>
        /// <value>The ellipse polar points count.</value>
        public int EllipsePolarPointsCount
        {
            get
            {
                // The count is one less than the ellipses found. For example, 4 ellipses give 3,
                // and none give -1.
                return EllipsePolarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the RadarLineSeries XAML Tag.
        /// </summary>
        /// <value>The XAML tag.</value>
        public override string XamlTag
        {
            get
            {
                // This tag must match the element tag used to bind the wrapper to radar line
                // series.
                return "radarlineseries";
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
