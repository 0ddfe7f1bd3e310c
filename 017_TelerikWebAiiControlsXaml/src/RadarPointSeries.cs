/*
 * Wraps a radar point series for test automation. It exposes its markers by shape type: Path,
 * Ellipse, Rectangle and Polygon elements beneath the series are each wrapped in a ShapePoint, in
 * lists built fresh on every read. Each count property takes the size of its list and subtracts
 * one, and the z-index is read from the Canvas.ZIndex attached property.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Derives from Control rather than ContinuousSeriesBase, so no Paths member is available here.
    /// VerifyExists appears among its tested commands.
    /// </summary>
    [ControlDomainMetaData("Polar Chart", "RadarPointSeries",  "/Library/Microsoft/Presentation/SilverlightControls/RadPolarChart/radpolarchart_point_series.png", "RadPolarChart RadarPointSeries")]
    [ControlTestedCommands(TestedCommands.VerifyProperty,
                           TestedCommands.VerifyText,
                           TestedCommands.VerifyExists,
                           TestedCommands.Click)]
    public class RadarPointSeries : Control
    {
        /// <summary>
        /// Represents the RadarPointSeries class representing a RadarPointSeries from the RadPolarChart control.
        /// </summary>
        public RadarPointSeries()
            : base()
        { }

        /// <summary>
        /// Gets the collection of all PathRadarPoints in the Series.
        /// </summary>
        [ControlPublicMember("Gets the collection of all PathRadarPoints in the Series.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all PathRadarPoints in the Series.")]
        public IList<ShapePoint<Path>> PathRadarPoints
        {
            get
            {
                
                    // Wraps every Path beneath the series in a ShapePoint<Path>, building a new
                    // list on each read.
                    return base.Find.AllByType<Path>().Select(path => new ShapePoint<Path>(path)).ToList();
               
            }
        }

        /// <summary>
        /// Gets the collection of all EllipseRadarPoints in the Series.
        /// </summary>
        [ControlPublicMember("Gets the collection of all EllipseRadarPoints in the Series.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all EllipseRadarPoints in the Series.")]
        public IList<ShapePoint<Ellipse>> EllipseRadarPoints
        {
            get
            {
               
                    // Wraps every Ellipse beneath the series in a ShapePoint<Ellipse>.
                    return base.Find.AllByType<Ellipse>().Select(ellipse => new ShapePoint<Ellipse>(ellipse)).ToList();
                
            }
        }
        /// <summary>
        /// Gets the collection of all RectangleRadarPoints in the Series.
        /// </summary>
        [ControlPublicMember("Gets the collection of all RectangleRadarPoints in the Series.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all RectangleRadarPoints in the Series.")]
        public IList<ShapePoint<Rectangle>> RectangleRadarPoints
        {
            get
            {
                
                    // Wraps every Rectangle beneath the series in a ShapePoint<Rectangle>.
                    return base.Find.AllByType<Rectangle>().Select(rectangle => new ShapePoint<Rectangle>(rectangle)).ToList();
                
            }
        }

        /// <summary>
        /// Gets the collection of all TriangleRadarPoints in the Series.
        /// </summary>
        [ControlPublicMember("Gets the collection of all TriangleRadarPoints in the Series.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all TriangleRadarPoints in the Series.")]
        public IList<ShapePoint<Polygon>> TriangleRadarPoints
        {
            get
            {
                
                    // Takes every Polygon beneath the series, whatever its vertex count, and wraps
                    // each in a ShapePoint<Polygon>.
                    return base.Find.AllByType<Polygon>().Select(triangle => new ShapePoint<Polygon>(triangle)).ToList();
                
            }
        }

        /// <summary>
        /// Gets the number of all PathRadarPoints in the PolarPointSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all PathRadarPoints in the PolarPointSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all PolarPoints in the PolarPointSeries.",
            PerCommand = true)]
        public int PathRadarPointsCount
        {
            get
            {
                // The Path total minus one. Four paths give 3, and none give -1.
                return this.PathRadarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the number of all EllipseRadarPoints in the PolarPointSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all EllipseRadarPoints in the PolarPointSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all EllipumseRadarPointssePoints in the PolarPointSeries.",
            PerCommand = true)]
        public int EllipseRadarPointsCount
        {
            get
            {
                // The Ellipse total minus one, so a series with a single ellipse reports 0.
                return this.EllipseRadarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the number of all RectangleRadarPoints in the PolarPointSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all RectangleRadarPoints in the PolarPointSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all RectangleRadarPoints in the PolarPointSeries.",
            PerCommand = true)]
        public int RectangleRadarPointsCount
        {
            get
            {
                // The Rectangle total minus one. With no rectangles the result is -1.
                return this.RectangleRadarPoints.Count - 1;
            }
        }

        /// <summary>
        /// Gets the number of all TriangleRadarPoints in the PolarPointSeries.
        /// </summary>
        [ControlPublicMember("Gets the number of all TriangleRadarPoints in the PolarPointSeries.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the number of all TriangleRadarPoints in the PolarPointSeries.",
            PerCommand = true)]
        public int TriangleRadarPointsCount
        {
            get
            {
                // The Polygon total minus one, computed from a new search on each read.
                return this.TriangleRadarPoints.Count - 1;
            }
        }
        [ControlFriendlyPropertyName("Canvas.ZIndex")]
        public int ZIndex
        {
            get
            {
                // Reads the Canvas.ZIndex attached property at the time of the call.
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }
        public override string XamlTag
        {
            // The tag that identifies this wrapper as a radar point series.
            get { return "radarpointseries"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            // Does nothing beyond the base call. Every value in this class is read from the tree
            // on demand.
            base.AssignReference(reference);
        }
    } 
}
