using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's panel for a series.
    /// </summary>
    public class ChartPanel : ArtOfTest.WebAii.Silverlight.UI.Panel
    {
        #region Public

        /// <summary>
        /// Gets the list of series.
        /// </summary>
        public IList<ChartSeries> Series
        {
            // Fresh search on each read; results follow the live tree at call time.
            get { return Find.AllByType<ChartSeries>(); }
        }

        /// <summary>
        /// Gets the list of series item label.
        /// </summary>
        public IList<ChartSeriesItemLabel> SeriesItemLabel
        {
            // Searches only inside this panel, unlike ChartArea.SeriesItemLabels, which caches the
            // first LabelsPanel's children.
            get { return Find.AllByType<ChartSeriesItemLabel>(); }
        }

        /// <summary>
        /// Gets the list of areaseries.
        /// </summary>
        public IList<AreaChartSeriesList> AreaSeries
        {
            // Each typed series list is found by its own wrapper type; a series shows up only
            // under the wrapper whose tag matches it.
            get { return Find.AllByType<AreaChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of stacked areaseries.
        /// </summary>
        public IList<StackedAreaChartSeriesList> StackedAreaSeries
        {
            get { return Find.AllByType<StackedAreaChartSeriesList>(); }
        }
        
        /// <summary>
        /// Gets the list of line series.
        /// </summary>
        public IList<LineChartSeriesList> LineSeries
        {
            get { return Find.AllByType<LineChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of range series.
        /// </summary>
        public IList<RangeChartSeriesList> RangeSeries
        {
            get { return Find.AllByType<RangeChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of spline series.
        /// </summary>
        public IList<SplineChartSeriesList> SplineSeries
        {
            get { return Find.AllByType<SplineChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of spline Area series.
        /// </summary>
        public IList<SplineAreaChartSeriesList> SplineAreaSeries
        {
            get { return Find.AllByType<SplineAreaChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of spline range series.
        /// </summary>
        public IList<SplineRangeChartSeriesList> SplineRangeSeries
        {
            get { return Find.AllByType<SplineRangeChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of staked arear 100 series.
        /// </summary>
        public IList<StackedArea100ChartSeriesList> StackedArea100Series
        {
            get { return Find.AllByType<StackedArea100ChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of stacked line series.
        /// </summary>
        public IList<StackedLineChartSeriesList> StackedLineSeries
        {
            get { return Find.AllByType<StackedLineChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of stacked spline series.
        /// </summary>
        public IList<StackedSplineChartSeriesList> StackedSplineSeries
        {
            get { return Find.AllByType<StackedSplineChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of stacked spline area series.
        /// </summary>
        public IList<StackedSplineAreaChartSeriesList> StackedSplineAreaSeries
        {
            get { return Find.AllByType<StackedSplineAreaChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of stacked spline area100 series.
        /// </summary>
        public IList<StackedSplineArea100ChartSeriesList> StackedSplineArea100Series
        {
            get { return Find.AllByType<StackedSplineArea100ChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of stepline series.
        /// </summary>
        public IList<StepLineChartSeriesList> StepLineSeries
        {
            get { return Find.AllByType<StepLineChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of step area series.
        /// </summary>
        public IList<StepAreaChartSeriesList> StepAreaSeries
        {
            get { return Find.AllByType<StepAreaChartSeriesList>(); }
        }

        /// <summary>
        /// Gets the list of pointmarks.
        /// </summary>
        public IList<ChartPointMark> PointMarks
        {
            // Gathers point marks from every series in the panel in one flat list, with no
            // grouping per series.
            get { return Find.AllByType<ChartPointMark>(); }
        }


        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Matched against the element type when ChartArea searches for series panels.
            get { return "chartpanel"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            // Only the base assignment runs; every list is searched on demand.
            base.AssignReference(reference);

        }
        #endregion
    }
}
