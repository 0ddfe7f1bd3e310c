/*
 * Wraps a radar line series for test automation, reading all of its data from the visual tree on
 * each access. Every Path and Ellipse beneath the series is wrapped in a ShapePoint. The count
 * properties report the size of those lists, with the ellipse count reduced by one. The z-index
 * comes from the Canvas.ZIndex attached property.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Derives from ContinuousSeriesBase, the same base as RadarAreaSeries.
    /// </summary>
    [ControlDomainMetaData("Polar Chart", "RadarLineSeries", "/Library/Microsoft/Presentation/SilverlightControls/RadPolarChart/radpolarchart_line_series.png", "RadPolarChart RadarLineSeries")]
    [ControlTestedCommands(TestedCommands.VerifyProperty,
                           TestedCommands.VerifyText,
                           TestedCommands.Click,
                           TestedCommands.MouseMove,
                           TestedCommands.MouseHover)]
    public class RadarLineSeries : ContinuousSeriesBase
    {
        /// <summary>
        /// Represents the RadarLineSeries class representing a RadarLineSeries from the RadPolarChart control.
        /// </summary>
        public RadarLineSeries()
            : base()
        { }

        [ControlFriendlyPropertyName("Canvas.ZIndex")]
        public int ZIndex
        {
            get
            {
                // Reads the Canvas.ZIndex attached property afresh on each access.
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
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
               
                    // Builds a new list of ShapePoint<Path> from every Path beneath the series.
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
               
                    // Builds a new list of ShapePoint<Ellipse> from every Ellipse beneath the
                    // series.
                    return base.Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList(); ;
             
            }
        }
        /// <summary>
        /// Gets the number of all PolarPoints in the PolarLineSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all PolarPoints in the PolarLineSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all PolarPoints in the PolarLineSeries.",
            PerCommand = true)]
        public int PathPolarPointsCount
        {
            get
            {
                // The Path total with no adjustment, from a new search.
                return this.PathPolarPoints.Count;
            }
        }
        /// <summary>
        /// Gets the number of all EllipsePoints in the PolarLineSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all EllipsePoints in the PolarLineSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all EllipsePoints in the PolarLineSeries.",
            PerCommand = true)]
        public int EllipsePolarPointsCount
        {
            get
            {
                // One fewer than the number of ellipses found. Three ellipses give 2, and an empty
                // series gives -1.
                return this.EllipsePolarPoints.Count - 1;
            }
        }

        public override string XamlTag
        {
            // The tag that identifies this wrapper as a radar line series.
            get { return "radarlineseries"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
