using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadPolarChart of WebAii Polar chart.
    /// </summary>
    public class RadPolarChart : Control
    {
        #region Properties

        /// <summary>
        /// Gets the PolarLineSeries collection.
        /// </summary>
        /// <value>The polar line series.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<PolarLineSeries> PolarLineSeries
        {
            get
            {
                // This searches all descendants of the chart, so it finds the series wherever it
                // sits in the template. Each read runs a new search.
                return base.Find.AllByType<PolarLineSeries>();
            }
        }

        /// <summary>
        /// Gets the PolarAreaSeries collection.
        /// </summary>
        /// <value>The polar area series.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<PolarAreaSeries> PolarAreaSeries
        {
            get
            {
                // Each read runs a new descendant search for area series, so the list is not
                // cached.
                return base.Find.AllByType<PolarAreaSeries>();
            }
        }

        /// <summary>
        /// Gets the PolarPointSeries collection.
        /// </summary>
        /// <value>The polar point series.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<PolarPointSeries> PolarPointSeries
        {
            get
            {
                // This finds every PolarPointSeries under the chart on each read.
                return base.Find.AllByType<PolarPointSeries>();
            }
        }

        /// <summary>
        /// Gets the RadarAreaSeries collection.
        /// </summary>
        /// <value>The radar area series.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<RadarAreaSeries> RadarAreaSeries
        {
            get
            {
                // This finds every RadarAreaSeries under the chart on each read.
                return base.Find.AllByType<RadarAreaSeries>();
            }
        }

        /// <summary>
        /// Gets the RadarLineSeries collection.
        /// </summary>
        /// <value>The radar line series.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<RadarLineSeries> RadarLineSeries
        {
            get
            {
                // This finds every RadarLineSeries under the chart on each read.
                return base.Find.AllByType<RadarLineSeries>();
            }
        }

        /// <summary>
        /// Gets the RadarPointSeries collection.
        /// </summary>
        /// <value>The radar point series.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<RadarPointSeries> RadarPointSeries
        {
            get
            {
                // This finds every RadarPointSeries under the chart on each read.
                return base.Find.AllByType<RadarPointSeries>();
            }
        }

        /// <summary>
        /// Gets the CategoricalRadialAxis Instance.
        /// </summary>
        /// <value>The categorical radial axis.</value>
        public CategoricalRadialAxis CategoricalRadialAxis
        {
            get
            {
                // ByType returns the first matching axis only. If the chart holds more than one,
                // the rest are not reachable through this property.
                return base.Find.ByType<CategoricalRadialAxis>();
            }
        }
        
        /// <summary>
        /// Gets the NumericRadialAxis Instance.
        /// </summary>
        /// <value>The numeric radial axis.</value>
        public NumericRadialAxis NumericRadialAxis
        {
            get
            {
                // This returns the first NumericRadialAxis the search finds, not all of them.
                return base.Find.ByType<NumericRadialAxis>();
            }
        }

        /// <summary>
        /// Gets the PolarAxis Instance.
        /// </summary>
        /// <value>The polar axis.</value>
        public PolarAxis PolarAxis
        {
            get
            {
                // This returns the first PolarAxis the search finds.
                return base.Find.ByType<PolarAxis>();
            }
        }

        /// <summary>
        /// Gets the PolarChartGrid Instance.
        /// </summary>
        /// <value>The polar chart grid.</value>
        public PolarChartGrid PolarChartGrid
        {
            get
            {
                // This returns the first PolarChartGrid the search finds.
                return base.Find.ByType<PolarChartGrid>();
            }
        }

        /// <summary>
        /// Gets the count of the PolarLines of a RadPolarChart.
        /// </summary>
        /// <value>The polar line series count.</value>
        public int PolarLineSeriesCount
        {
            get
            {
                // The count comes from a fresh search on each read, so it changes as series are
                // added or removed.
                return PolarLineSeries.Count;
            }
        }

        /// <summary>
        /// Gets the count of the PolarAreas of a RadPolarChart.
        /// </summary>
        /// <value>The polar area series count.</value>
        public int PolarAreaSeriesCount
        {
            get
            {
                // This is the full number of area series found, with nothing subtracted.
                return PolarAreaSeries.Count;
            }
        }

        /// <summary>
        /// Gets the count of the PolarPoints of a RadPolarChart.
        /// </summary>
        /// <value>The polar point series count.</value>
        public int PolarPointSeriesCount
        {
            get
            {
                // This counts series, not points, so it is the number of PolarPointSeries elements
                // found.
                return this.PolarPointSeries.Count;
            }
        }

        /// <summary>
        /// Gets the count of the RadarAreas of a RadPolarChart.
        /// </summary>
        /// <value>The radar area series count.</value>
        public int RadarAreaSeriesCount
        {
            get
            {
                // This counts RadarAreaSeries elements found under the chart.
                return this.RadarAreaSeries.Count;
            }
        }

        /// <summary>
        /// Gets the count of the RadarLines of a RadPolarChart.
        /// </summary>
        /// <value>The radar line series count.</value>
        public int RadarLineSeriesCount
        {
            get
            {
                // This counts RadarLineSeries elements found under the chart.
                return this.RadarLineSeries.Count;
            }
        }

        /// <summary>
        /// Gets the count of the RadarPoints of a RadPolarChart.
        /// </summary>
        /// <value>The radar point series count.</value>
        public int RadarPointSeriesCount
        {
            get
            {
                // This counts RadarPointSeries elements, not the points inside them.
                return this.RadarPointSeries.Count;
            }
        }

        /// <summary>
        /// Gets the collection of series labels (<see cref="ChartViewSeriesItemLabel"/>).
        /// </summary>
        /// <value>The series item labels.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<IList<ChartViewSeriesItemLabel>> SeriesItemLabels
        {
            get
            {
                // The labels come from the canvas named "labelContainer", which must exist. Its
                // "renderSurface" child is skipped, and each other child becomes one series' group
                // of labels. Every grandchild is read as a TextBlock.
                return Find.ByName<Canvas>("labelContainer")
                    .Children.Where(p => p.Name != "renderSurface")
                    .Select(p => p.Children.Select(label => new ChartViewSeriesItemLabel(label.As<TextBlock>())).ToArray())
                    .ToList<IList<ChartViewSeriesItemLabel>>();
            }
        }

        /// <summary>
        /// Gets the count of the labels of a RadPolarChart.
        /// </summary>
        /// <value>The labels count.</value>
        public int LabelsCount
        {
            get
            {
                // Only the first series' labels are counted. With no label groups, indexing fails
                // instead of returning zero.
                return SeriesItemLabels[0].Count;
            }
        }

        /// <summary>
        /// Gets the collection of Annotation labels.
        /// </summary>
        /// <value>The polar line annotations.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<PolarAxisGridLineAnnotation> PolarLineAnnotations
        {
            get
            {
                // This returns every polar axis grid line annotation under the chart, found on
                // each read.
                return Find.AllByType<PolarAxisGridLineAnnotation>();
            }
        }

        /// <summary>
        /// Gets the count of the PolarLineAnnotations in a RadPolarChart.
        /// </summary>
        /// <value>The polar line annotations count.</value>
        public int PolarLineAnnotationsCount
        {
            get
            {
                // This is the number of polar grid line annotations found, with nothing
                // subtracted.
                return PolarLineAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets the collection of PolarCustomAnnotations of a RadPolarChart.
        /// </summary>
        /// <value>The polar custom annotations.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<PolarCustomAnnotation> PolarCustomAnnotations
        {
            get
            {
                // This returns every PolarCustomAnnotation under the chart.
                return Find.AllByType<PolarCustomAnnotation>();
            }
        }

        /// <summary>
        /// Gets the count of the PolarCustomAnnotations in a RadPolarChart.
        /// </summary>
        /// <value>The polar custom annotations count.</value>
        public int PolarCustomAnnotationsCount
        {
            get
            {
                // This counts the custom annotations found on this read.
                return PolarCustomAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets the collection of PolarPlotBandAnnotations of a RadPolarChart.
        /// </summary>
        /// <value>The polar plot band annotations.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<PolarAxisPlotBandAnnotation> PolarPlotBandAnnotations
        {
            get
            {
                // This returns every polar axis plot band annotation under the chart.
                return Find.AllByType<PolarAxisPlotBandAnnotation>();
            }
        }

        /// <summary>
        /// Gets the count of the PolarPlotBands in a RadPolarChart.
        /// </summary>
        /// <value>The polar plot band annotations count.</value>
        public int PolarPlotBandAnnotationsCount
        {
            get
            {
                // This counts the polar plot bands found on this read.
                return PolarPlotBandAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets the collection of RadialLineAnnotations of a RadPolarChart.
        /// </summary>
        /// <value>The radial line annotations.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<RadialAxisGridLineAnnotation> RadialLineAnnotations
        {
            get
            {
                // This returns every radial axis grid line annotation under the chart.
                return Find.AllByType<RadialAxisGridLineAnnotation>();
            }
        }

        /// <summary>
        /// Gets the count of the RadialLineAnnotations in a RadPolarChart.
        /// </summary>
        /// <value>The radial line annotations count.</value>
        public int RadialLineAnnotationsCount
        {
            get
            {
                // This counts the radial grid line annotations found on this read.
                return RadialLineAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets the collection of RadialPlotBandAnnotations of a RadPolarChart.
        /// </summary>
        /// <value>The radial plot band annotations.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<RadialAxisPlotBandAnnotation> RadialPlotBandAnnotations
        {
            get
            {
                // This returns every radial axis plot band annotation under the chart.
                return Find.AllByType<RadialAxisPlotBandAnnotation>();
            }
        }

        /// <summary>
        /// Gets the count of the RadialPlotBands in a RadPolarChart.
        /// </summary>
        /// <value>The radial plot band annotations count.</value>
        public int RadialPlotBandAnnotationsCount
        {
            get
            {
                // This counts the radial plot bands found on this read.
                return RadialPlotBandAnnotations.Count;
            }
        }

        /// <summary>
        /// Gets the RadPolarChart XAML Tag.
        /// </summary>
        /// <value>The XAML tag.</value>
        public override string XamlTag
        {
            get
            {
                // This tag must match the element tag used to bind the wrapper to the polar chart.
                return "radpolarchart";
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
        #endregion

    }  
}
