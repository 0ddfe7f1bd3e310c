/*
 * Wraps a radar area series for test automation. Its fill colour, point shapes and z-index are all
 * read from the visual tree at the moment they are asked for. The area colour comes from the Fill
 * of the first entry in the base class's Paths, and the string form passes that colour through
 * Helper. Point lists wrap every Path or Ellipse found beneath the series in a ShapePoint, and the
 * counts return the sizes of those lists, subtracting one for ellipses.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Unlike RadarPointSeries, this class derives from ContinuousSeriesBase, which supplies Paths.
    /// </summary>
    [ControlDomainMetaData("Polar Chart", "RadarAreaSeries", "/Library/Microsoft/Presentation/SilverlightControls/RadPolarChart/radpolarchart_area_series.png", "RadPolarChart RadarAreaSeries")]
    [ControlTestedCommands(TestedCommands.VerifyProperty,
                           TestedCommands.VerifyText,
                           TestedCommands.Click,
                           TestedCommands.MouseMove,
                           TestedCommands.MouseHover)]
    public class RadarAreaSeries : ContinuousSeriesBase
    {
        /// <summary>
        /// Represents the RadarAreaSeries class representing a RadarAreaSeries from the RadPolarChart control.
        /// </summary>
        public RadarAreaSeries()
            : base()
        { }
        /// <summary>
        /// Overwritten on every read of RadarAreaColor, so it only holds the last value read.
        /// Nothing else in this class reads it.
        /// </summary>
        private Color radarAreaColor;
        /// <summary>
        /// Gets the RadarAreaColor value.
        /// </summary>
        [ControlPublicMember("Gets the RadarAreaColor value.")]
        [RangeMetaData(MinValue, MaxValue, PerCommand = true,
                       Description = "Represents the RadarAreaColor of the RadarAreaSeries.")]
        public Color RadarAreaColor
        {
            get
            {
                // Reads the Fill of Paths[0]. A brush that is not a SolidColorBrush gives null
                // through the as-cast.
                radarAreaColor = ((this.Paths[0].Fill) as SolidColorBrush)?.Color;
                return radarAreaColor;

            }
        }

        /// <summary>
        /// Gets the color value of the RadarAreaSeries
        /// </summary>
        public string RadarAreaSeriesColorValue
        {
            get
            {
                // Calls the RadarAreaColor getter, so the colour is read from the tree again
                // before Helper formats it.
                return Helper.GetColorRGBPatternValue(RadarAreaColor);
            }
        }

        /// <summary>
        /// Gets the collection of all PolarPoints in the Series.
        /// </summary>
        [ControlPublicMember("Gets the collection of all PolarPoints in the Series.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all PolarPoints in the Series.")]
        public IList<ShapePoint<Path>> PathPolarPoints
        {
            get
            {
                
                    // Wraps each Path found beneath the series in a ShapePoint<Path>, building a
                    // new list on every read.
                    return base.Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
                
            }
        }

        /// <summary>
        /// Gets the collection of all EllipsePoints in the Series.
        /// </summary>
        [ControlPublicMember("Gets the collection of all EllipsePoints in the Series.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all EllipsePoints in the Series.")]
        public IList<ShapePoint<Ellipse>> EllipsePolarPoints
        {
            get
            {
                
                    // Wraps each Ellipse beneath the series in a ShapePoint<Ellipse>, building a
                    // new list on every read.
                    return base.Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
               
            }
        }

        [ControlFriendlyPropertyName("Canvas.ZIndex")]
        public int ZIndex
        {
            get
            {
                // Reads the Canvas.ZIndex attached property on each access. The attribute exposes
                // it under the name Canvas.ZIndex.
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        /// <summary>
        /// Gets the number of all PolarPoints in the PolarAreaSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all PolarPoints in the PolarAreaSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all PolarPoints in the PolarAreaSeries.",
            PerCommand = true)]
        public int PathPolarPointsCount
        {
            get
            {
                // Returns the full Path total with no adjustment.
                return this.PathPolarPoints.Count;
            }
        }

        /// <summary>
        /// Gets the number of all EllipsePoints in the PolarAreaSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all EllipsePoints in the PolarAreaSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all EllipsePoints in the PolarAreaSeries.",
            PerCommand = true)]
        public int EllipsePolarPointsCount
        {
            get
            {
                // Reports one fewer than the number of Ellipse elements found. Five ellipses give
                // 4, and none give -1.
                return this.EllipsePolarPoints.Count - 1;
            }
        }

        public override string XamlTag
        {
            // The tag that identifies this wrapper as a radar area series.
            get { return "radarareaseries"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
