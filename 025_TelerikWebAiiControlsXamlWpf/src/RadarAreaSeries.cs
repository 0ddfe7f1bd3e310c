using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadarAreaSeries chart.
    /// </summary>
    public class RadarAreaSeries : ContinuousSeriesBase
    {
        private Color radarAreaColor;

        /// <summary>
        /// Gets the color of the RadarAreaSeries.
        /// </summary>
        /// <value>The radar area color.</value>
        public Color RadarAreaColor
        {
            get
            {
                //// The ((Shape)Paths[0]).Fill returns an Instance of SolidColorBrush so it need to be cast in SolidColorBrush class 
                //// only then the .Color value is read.
                radarAreaColor = (Paths[0].Fill as SolidColorBrush) == null ? null : ((SolidColorBrush)(Paths[0].Fill)).Color;
                return radarAreaColor;
            }
        }

        /// <summary>
        /// Gets the color of the RadarAreaSeries.
        /// </summary>
        /// <value>The Radar Area Series color value.</value>
        public string RadarAreaSeriesColorValue
        {
            get
            {
                // The RGB string is derived from RadarAreaColor, so it has the same first-path and
                // solid-brush requirements.
                return Helper.GetColorRGBPatternValue(RadarAreaColor);
            }
        }

        /// <summary>
        /// Gets the PolarPoints of the Radar Area series.
        /// </summary>
        /// <value>The path polar points.</value>
        public IList<ShapePoint<Path>> PathPolarPoints
        {
            get
            {
                // Each read searches the visual tree again and wraps every Path found.
                return Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
            }
        }

        /// <summary>
        /// Gets the PolarPoints of the Radar Area series.
        /// </summary>
        /// <value>The ellipse polar points.</value>
        public IList<ShapePoint<Ellipse>> EllipsePolarPoints
        {
            get
            {
                // Each read searches again and wraps every Ellipse found under this series.
                return Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
            }
        }

        /// <summary>
        /// Gets the RadarAreaSeries z index.
        /// </summary>
        /// <value>The radar area series z index.</value>
        public int ZIndex
        {
            get
            {
                // This is the Panel.ZIndex attached property of the series element, which gives
                // its stacking order among sibling series.
                return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the count of the Path Polar Points of a RadarAreaSeries.
        /// </summary>
        /// <value>The path polar points count.</value>
        public int PathPolarPointsCount
        {
            get
            {
                // This counts every Path with nothing subtracted, unlike EllipsePolarPointsCount.
                return PathPolarPoints.Count;
            }
        }

        /// <summary>
        /// Gets the count of the Ellipse Polar Points of a RadarAreaSeries.
        /// </summary>
        /// <value>The ellipse polar points count.</value>
        public int EllipsePolarPointsCount
        {
            get
            {
                // The count is one less than the ellipses found. For example, 6 ellipses give 5,
                // and none give -1.
                return EllipsePolarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the RadarAreaSeries XAML Tag.
        /// </summary>
        /// <value>The XAML tag.</value>
        public override string XamlTag
        {
            get
            {
                // This tag must match the element tag so that the framework binds this wrapper to
                // radar area series.
                return "radarareaseries";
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
