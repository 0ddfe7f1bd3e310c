/*
 * Wraps a polar chart for test automation and gives typed access to everything inside it. Series,
 * axes, the grid and annotations are all found by searching the chart's subtree on every read, and
 * nothing is cached. Each count property calls its matching list property and returns its size, so
 * every count runs its own search. Data labels are gathered differently: they are read from the
 * children of the canvas named labelContainer, with one inner list per child container.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;



namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Registers the wrapper under the Polar Chart domain. VerifyProperty is the only tested
    /// command listed.
    /// </summary>
    [ControlDomainMetaData("Polar Chart", "RadPolarChart", "/Library/Microsoft/Presentation/SilverlightControls/RadPolarChart/radpolarchart.32.png", "RadPolarChart Telerik.WebAii.Controls.Xaml.RadPolarChart")]
    [ControlTestedCommands(TestedCommands.VerifyProperty)]
    public class RadPolarChart : Control
    {
        /// <summary>
        /// Represents the RadPolarChart class representing a RadPolarChart control in Silverlight application.
        /// </summary>
        public RadPolarChart()
            : base()
        { }

        /// <summary>
        /// Gets the PolarLineSeries collection of the RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the PolarLineSeries collection of the RadPolarChart.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all PolarLineSeries in the RadPolarChart.")]
        public IList<PolarLineSeries> PolarLineSeries
        {
            get
            {
                // Searches the whole subtree by wrapper type, so series nested at any depth
                // beneath the chart are included. Each read returns a new list.
                return base.Find.AllByType<PolarLineSeries>();
            }
        }

        /// <summary>
        /// Gets the PolarAreaSeries collection of the RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the PolarAreaSeries collection of the RadPolarChart.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all PolarAreaSeries in the RadPolarChart.")]
        public IList<PolarAreaSeries> PolarAreaSeries
        {
            get
            {
                // The same live type search as PolarLineSeries, here for area series.
                return base.Find.AllByType<PolarAreaSeries>();
            }
        }

        /// <summary>
        /// Gets the PolarPointSeries collection of the RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the PolarPointSeries collection of the RadPolarChart.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all PolarPointSeries in the RadPolarChart.")]
        public IList<PolarPointSeries> PolarPointSeries
        {
            get
            {
                // The same live type search, here for point series.
                return base.Find.AllByType<PolarPointSeries>();
            }
        }

        /// <summary>
        /// Gets the RadarAreaSeries collection of the RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the RadarAreaSeries collection of the RadPolarChart.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all RadarAreaSeries in the RadPolarChart.")]
        public IList<RadarAreaSeries> RadarAreaSeries
        {
            get
            {
                // Finds RadarAreaSeries wrappers, whose tag is radarareaseries.
                return base.Find.AllByType<RadarAreaSeries>();
            }
        }

        /// <summary>
        /// Gets the RadarLineSeries collection of the RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the RadarLineSeries collection of the RadPolarChart.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all RadarLineSeries in the RadPolarChart.")]
        public IList<RadarLineSeries> RadarLineSeries
        {
            get
            {
                // Finds RadarLineSeries wrappers, whose tag is radarlineseries.
                return base.Find.AllByType<RadarLineSeries>();
            }
        }

        /// <summary>
        /// Gets the RadarPointSeries collection of the RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the RadarPointSeries collection of the RadPolarChart.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a collection of all RadarPointSeries in the RadPolarChart.")]
        public IList<RadarPointSeries> RadarPointSeries
        {
            get
            {
                // Finds RadarPointSeries wrappers. Their count properties subtract one from each
                // shape total.
                return base.Find.AllByType<RadarPointSeries>();
            }
        }
        /// <summary>
        /// Gets the CategoricalRadialAxis.
        /// </summary>
        [ControlPublicMember("Gets the CategoricalRadialAxis.")]
        [ElementMetaData(Description = "Represents the CategoricalRadialAxis of the RadPolarChart.", PerCommand = true)]
        public CategoricalRadialAxis CategoricalRadialAxis
        {
            // ByType returns one element rather than a list, so a chart with several such axes
            // exposes only one of them here.
            get { return base.Find.ByType<CategoricalRadialAxis>(); }
        }
        /// <summary>
        /// Gets the NumericRadialAxis.
        /// </summary>
        [ControlPublicMember("Gets the NumericRadialAxis.")]
        [ElementMetaData(Description = "Represents the NumericRadialAxis of the RadPolarChart.", PerCommand = true)]
        public NumericRadialAxis NumericRadialAxis
        {
            // Returns a single NumericRadialAxis found by type, searched anew on each read.
            get { return base.Find.ByType<NumericRadialAxis>(); }
        }
        /// <summary>
        /// Gets the PolarAxis.
        /// </summary>
        [ControlPublicMember("Gets the PolarAxis.")]
        [ElementMetaData(Description = "Represents the PolarAxis of the RadPolarChart.", PerCommand = true)]
        public PolarAxis PolarAxis
        {
            // Returns a single PolarAxis found by type, searched anew on each read.
            get { return base.Find.ByType<PolarAxis>(); }
        }
        /// <summary>
        /// Gets the PolarChartGrid.
        /// </summary>
        [ControlPublicMember("Gets the PolarChartGrid.")]
        [ElementMetaData(Description = "Represents the PolarChartGrid of the RadPolarChart.", PerCommand = true)]
        public PolarChartGrid PolarChartGrid
        {
            // Returns a single PolarChartGrid found by type, searched anew on each read.
            get { return base.Find.ByType<PolarChartGrid>(); }
        }

        /// <summary>
        /// Gets the number of all PolarLineSeries in RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the number of all PolarLineSeries in RadPolarChart.")]
        [RangeMetaData(MinValue,MaxValue, Description = "Represents the number of all PolarLineSeries in RadPolarChart.", PerCommand = true)]
        public int PolarLineSeriesCount
        {
            get
            {
                // Calls PolarLineSeries, which runs a new search. Reading the count and then the
                // list therefore performs two searches, and the results can differ if the tree
                // changed between them.
                return this.PolarLineSeries.Count;
            }
        }

        /// <summary>
        /// Gets the number of all PolarAreaSeries in  RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the number of all PolarAreaSeries in  RadPolarChart.")]
        [RangeMetaData(MinValue, MaxValue, Description = "Represents the number of all PolarAreaSeries in  RadPolarChart.", PerCommand = true)]
        public int PolarAreaSeriesCount
        {
            get
            {
                // The size of a fresh PolarAreaSeries search.
                return this.PolarAreaSeries.Count;
            }
        }

        /// <summary>
        /// Gets the number of all PolarPointSeries in  RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the number of all PolarPointSeries in  RadPolarChart.")]
        [RangeMetaData(MinValue, MaxValue, Description = "Represents the number of all PolarPointSeries in  RadPolarChart.", PerCommand = true)]
        public int PolarPointSeriesCount
        {
            get
            {
                // The size of a fresh PolarPointSeries search.
                return this.PolarPointSeries.Count;
            }
        }

        /// <summary>
        /// Gets the number of all RadarAreaSeries in  RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the number of all RadarAreaSeries in  RadPolarChart.")]
        [RangeMetaData(MinValue, MaxValue, Description = "Represents the number of all RadarAreaSeries in  RadPolarChart.", PerCommand = true)]
        public int RadarAreaSeriesCount
        {
            get
            {
                // The size of a fresh RadarAreaSeries search.
                return this.RadarAreaSeries.Count;
            }
        }

        /// <summary>
        /// Gets the number of all RadarLineSeries in  RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the number of all RadarLineSeries in  RadPolarChart.")]
        [RangeMetaData(MinValue, MaxValue, Description = "Represents the number of all RadarLineSeries in  RadPolarChart.", PerCommand = true)]
        public int RadarLineSeriesCount
        {
            get
            {
                // The size of a fresh RadarLineSeries search.
                return this.RadarLineSeries.Count;
            }
        }

        /// <summary>
        /// Gets the number of all RadarPointSeries in  RadPolarChart.
        /// </summary>
        [ControlPublicMember("Gets the number of all RadarPointSeries in  RadPolarChart.")]
        [RangeMetaData(MinValue, MaxValue, Description = "Represents the number of all RadarPointSeries in  RadPolarChart.", PerCommand = true)]
        public int RadarPointSeriesCount
        {
            get
            {
                // The size of a fresh RadarPointSeries search, not adjusted by the minus-one used
                // inside the point series' own counts.
                return this.RadarPointSeries.Count;
            }
        }

        /// <summary>
        /// Gets a collection of all SeriesItemLabels.
        /// </summary>
        public IList<IList<ChartViewSeriesItemLabel>> SeriesItemLabels
        {
            get
            {
                // Produces one inner list per child of labelContainer, skipping the child named
                // renderSurface. Each inner list wraps every child of that container as a
                // TextBlock inside a ChartViewSeriesItemLabel. For children renderSurface, A
                // holding 3 labels and B holding 2, the result is a list of two groups sized 3 and
                // 2, in child order. Each group is an array cast to IList.
                return (from p in this.Find.ByName<Canvas>("labelContainer").Children
                        where p.Name != "renderSurface"
                        select (IList<ChartViewSeriesItemLabel>)p.Children.Select(label => new ChartViewSeriesItemLabel(label.As<TextBlock>())).ToArray()).ToList();
            }
        }

        /// <summary>
        /// Gets the number of all Labels in the Series.
        /// </summary>
        [ControlPublicMember("Gets the number of all Labels in the Series.")]
        [RangeMetaData(MinValue, MaxValue, Description = "Represents the number of all Labels in the Series.", PerCommand = true)]
        public int LabelsCount
        {
            get
            {
                // Counts only the first group from SeriesItemLabels, so groups of 3 and 2 give 3.
                // With no groups, the List indexer throws ArgumentOutOfRangeException.
                return this.SeriesItemLabels[0].Count;
            }
        }

        /// <summary>
        /// Gets a PolarAxisGridLineAnnotation.
        /// </summary>
        [ControlPublicMember("Gets the PolarAxisGridLineAnnotation.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a list of all PolarAxisGridLineAnnotations in the RadCartesianChart.")]
        public IList<PolarAxisGridLineAnnotation> PolarLineAnnotations
        {
            // Live type search for PolarAxisGridLineAnnotation elements anywhere beneath the
            // chart.
            get { return base.Find.AllByType<PolarAxisGridLineAnnotation>(); }
        }

        /// <summary>
        /// Gets the Count of PolarLineAnnotations.
        /// </summary>
        [ControlPublicMember("Gets the Count of PolarLineAnnotations.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the Count of PolarLineAnnotations in the RadCartesianChart.",
            PerCommand = true)]
        public int PolarLineAnnotationsCount
        {
            get
            {
                // The size of a new PolarLineAnnotations search.
                return this.PolarLineAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets a PolarCustomAnnotation.
        /// </summary>
        [ControlPublicMember("Gets a PolarCustomAnnotation.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a list of all PolarCustomAnnotations in the RadCartesianChart.")]
        public IList<PolarCustomAnnotation> PolarCustomAnnotations
        {
            // Live type search for PolarCustomAnnotation elements.
            get { return base.Find.AllByType<PolarCustomAnnotation>(); }
        }

        /// <summary>
        /// Gets the Count of PolarCustomAnnotations.
        /// </summary>
        [ControlPublicMember("Gets the Count of PolarCustomAnnotations.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the Count of PolarCustomAnnotations in the RadCartesianChart.",
            PerCommand = true)]
        public int PolarCustomAnnotationsCount
        {
            get
            {
                // The size of a new PolarCustomAnnotations search.
                return this.PolarCustomAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets a PolarAxisPlotBandAnnotation.
        /// </summary>
        [ControlPublicMember("Gets a PolarAxisPlotBandAnnotation.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a list of all PolarAxisPlotBandAnnotations in the RadCartesianChart.")]
        public IList<PolarAxisPlotBandAnnotation> PolarPlotBandAnnotations
        {
            // Live type search for PolarAxisPlotBandAnnotation elements.
            get { return base.Find.AllByType<PolarAxisPlotBandAnnotation>(); }
        }

        /// <summary>
        /// Gets the Count of PolarPlotBandAnnotations.
        /// </summary>
        [ControlPublicMember("Gets the Count of PolarPlotBandAnnotations.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the Count of PolarPlotBandAnnotations in the RadCartesianChart.",
            PerCommand = true)]
        public int PolarPlotBandAnnotationsCount
        {
            get
            {
                // The size of a new PolarPlotBandAnnotations search.
                return this.PolarPlotBandAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets a RadialAxisGridLineAnnotation.
        /// </summary>
        [ControlPublicMember("Gets the RadialAxisGridLineAnnotation.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a list of all RadialAxisGridLineAnnotations in the RadCartesianChart.")]
        public IList<RadialAxisGridLineAnnotation> RadialLineAnnotations
        {
            // Live type search for RadialAxisGridLineAnnotation elements.
            get { return base.Find.AllByType<RadialAxisGridLineAnnotation>(); }
        }

        /// <summary>
        /// Gets the Count of RadialLineAnnotations.
        /// </summary>
        [ControlPublicMember("Gets the Count of RadialLineAnnotations.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the Count of RadialLineAnnotations in the RadCartesianChart.",
            PerCommand = true)]
        public int RadialLineAnnotationsCount
        {
            get
            {
                // The size of a new RadialLineAnnotations search.
                return this.RadialLineAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets a RadialAxisPlotBandAnnotation.
        /// </summary>
        [ControlPublicMember("Gets a RadialAxisPlotBandAnnotation.")]
        [CollectionMetaData(PerCommand = true, Description = "Represents a list of all RadialAxisPlotBandAnnotations in the RadCartesianChart.")]
        public IList<RadialAxisPlotBandAnnotation> RadialPlotBandAnnotations
        {
            // Live type search for RadialAxisPlotBandAnnotation elements.
            get { return base.Find.AllByType<RadialAxisPlotBandAnnotation>(); }
        }

        /// <summary>
        /// Gets the Count of RadialPlotBandAnnotations.
        /// </summary>
        [ControlPublicMember("Gets the Count of RadialPlotBandAnnotations.")]
        [RangeMetaData(
            MinValue,
            MaxValue,
            Description = "Represents the Count of RadialPlotBandAnnotations in the RadCartesianChart.",
            PerCommand = true)]
        public int RadialPlotBandAnnotationsCount
        {
            get
            {
                // The size of a new RadialPlotBandAnnotations search.
                return this.RadialPlotBandAnnotations.Count;
            }
        }

        public override string XamlTag
        {
            // The tag that identifies this wrapper as the polar chart itself.
            get { return "radpolarchart"; }
        }
        public override void AssignReference(AutomationReference reference)
        {
            // Does nothing beyond the base call. Every value in this class is computed when read
            // rather than captured here.
            base.AssignReference(reference);
        }
    }
}
