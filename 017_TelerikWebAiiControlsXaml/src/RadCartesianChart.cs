/*
 * Exposes a cartesian chart in the application under test through query properties. They return
 * lists of the series, indicators, axes, annotations and crosshair parts found beneath it, counts
 * taken from those lists, and zoom range values read from and written to the chart itself. Nothing
 * is cached: each getter runs a new search or property read, so results follow the current visual
 * tree, and each Count property repeats the search of the list it counts. Crosshair members all
 * search the canvas named adornerContainer, and item labels come from the canvas named
 * labelContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Win32;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// RadCartesianChart is a class that represents the control RadCartesianChart in the web page.
    ///</summary>
    public class RadCartesianChart : ContentControl
    {
        
        /// <summary>
        /// Creates an instance of this control. Use this when this control represents an html that is dynamacially generated.
        /// Note that you will need to set the FindExpression on this object for WebAii to be able to find it.
        /// </summary>
        public RadCartesianChart() : 
                base()
        {
        }

        /// <summary>
        /// Each series and indicator list below runs a new Find.AllByType search over the elements
        /// beneath this chart when read, so an empty list simply means no element of that type is
        /// present at that moment.
        /// </summary>
        public IList<BarSeries> BarSeries
        {
            get { return Find.AllByType<BarSeries>(); }
        }
        public IList<BoxPlotSeries> BoxPlotSeries
        {
            get { return Find.AllByType<BoxPlotSeries>(); }
        }

        public IList<LineSeries> LineSeries
        {
            get { return Find.AllByType<LineSeries>(); }
        }

        public IList<SplineSeries> SplineSeries
        {
            get { return Find.AllByType<SplineSeries>(); }
        }

        public IList<RangeSplineSeries> RangeSplineSeries
        {
            get { return Find.AllByType<RangeSplineSeries>(); }
        }

        public IList<AreaSeries> AreaSeries
        {
            get { return Find.AllByType<AreaSeries>(); }
        }

        public IList<StepAreaSeries> StepAreaSeries
        {
            get { return Find.AllByType<StepAreaSeries>(); }
        }

        public IList<SplineAreaSeries> SplineAreaSeries
        {
            get { return Find.AllByType<SplineAreaSeries>(); }
        }

        public IList<OhlcSeries> OhlcSeries
        {
            get { return Find.AllByType<OhlcSeries>(); }
        }

        public IList<CandlestickSeries> CandlestickSeries
        {
            get { return Find.AllByType<CandlestickSeries>(); }
        }

        public IList<PointSeries> PointSeries
        {
            get { return Find.AllByType<PointSeries>(); }
        }

        public IList<ScatterPointSeries> ScatterPointSeries
        {
            get { return Find.AllByType<ScatterPointSeries>(); }
        }

        public IList<ScatterAreaSeries> ScatterAreaSeries
        {
            get { return Find.AllByType<ScatterAreaSeries>(); }
        }

        public IList<ScatterLineSeries> ScatterLineSeries
        {
            get { return Find.AllByType<ScatterLineSeries>(); }
        }

        public IList<BubbleSeries> BubbleSeries
        {
            get { return Find.AllByType<BubbleSeries>(); }
        }

        public IList<ScatterBubbleSeries> ScatterBubbleSeries
        {
            get { return Find.AllByType<ScatterBubbleSeries>(); }
        }

        public IList<RangeSeries> RangeSeries
        {
            get { return Find.AllByType<RangeSeries>(); }
        }

        public IList<RangeBarSeries> RangeBarSeries
        {
            get { return Find.AllByType<RangeBarSeries>(); }
        }

        public IList<ScatterSplineSeries> ScatterSplineSeries
        {
            get { return Find.AllByType<ScatterSplineSeries>(); }
        }

        public IList<ScatterSplineAreaSeries> ScatterSplineAreaSeries
        {
            get { return Find.AllByType<ScatterSplineAreaSeries>(); }
        }

        public IList<MovingAverageIndicator> MovingAverageIndicator
        {
            get { return Find.AllByType<MovingAverageIndicator>(); }
        }

        public IList<BollingerBandsIndicator> BollingerBandsIndicator
        {
            get { return Find.AllByType<BollingerBandsIndicator>(); }
        }

        public IList<MacdhIndicator> MacdhIndicator
        {
            get { return Find.AllByType<MacdhIndicator>(); }
        }

        public IList<RaviIndicator> RaviIndicator
        {
            get { return Find.AllByType<RaviIndicator>(); }
        }

        public IList<TrixIndicator> TrixIndicator
        {
            get { return Find.AllByType<TrixIndicator>(); }
        }

        public IList<UltimateOscillatorIndicator> UltimateOscillatorIndicator
        {
            get { return Find.AllByType<UltimateOscillatorIndicator>(); }
        }

        public IList<ExponentialMovingAverageIndicator> ExponentialMovingAverageIndicator
        {
            get { return Find.AllByType<ExponentialMovingAverageIndicator>(); }
        }

        public IList<ModifiedMovingAverageIndicator> ModifiedMovingAverageIndicator
        {
            get { return Find.AllByType<ModifiedMovingAverageIndicator>(); }
        }

        public IList<ModifiedExponentialMovingAverageIndicator> ModifiedExponentialMovingAverageIndicator
        {
            get { return Find.AllByType<ModifiedExponentialMovingAverageIndicator>(); }
        }

        public IList<WeightedMovingAverageIndicator> WeightedMovingAverageIndicator
        {
            get { return Find.AllByType<WeightedMovingAverageIndicator>(); }
        }

        public IList<AdaptiveMovingAverageKaufmanIndicator> AdaptiveMovingAverageKaufmanIndicator
        {
            get { return Find.AllByType<AdaptiveMovingAverageKaufmanIndicator>(); }
        }

        public IList<AverageTrueRangeIndicator> AverageTrueRangeIndicator
        {
            get { return Find.AllByType<AverageTrueRangeIndicator>(); }
        }

        public IList<CommodityChannelIndexIndicator> CommodityChannelIndexIndicator
        {
            get { return Find.AllByType<CommodityChannelIndexIndicator>(); }
        }

        public IList<MacdIndicator> MacdIndicator
        {
            get { return Find.AllByType<MacdIndicator>(); }
        }

        public IList<MomentumIndicator> MomentumIndicator
        {
            get { return Find.AllByType<MomentumIndicator>(); }
        }

        public IList<OscillatorIndicator> OscillatorIndicator
        {
            get { return Find.AllByType<OscillatorIndicator>(); }
        }

        public IList<RateOfChangeIndicator> RateOfChangeIndicator
        {
            get { return Find.AllByType<RateOfChangeIndicator>(); }
        }

        public IList<RelativeMomentumIndexIndicator> RelativeMomentumIndexIndicator
        {
            get { return Find.AllByType<RelativeMomentumIndexIndicator>(); }
        }

        public IList<RelativeStrengthIndexIndicator> RelativeStrengthIndexIndicator
        {
            get { return Find.AllByType<RelativeStrengthIndexIndicator>(); }
        }

        public IList<StochasticFastIndicator> StochasticFastIndicator
        {
            get { return Find.AllByType<StochasticFastIndicator>(); }
        }

        public IList<StochasticSlowIndicator> StochasticSlowIndicator
        {
            get { return Find.AllByType<StochasticSlowIndicator>(); }
        }

        public IList<TrueRangeIndicator> TrueRangeIndicator
        {
            get { return Find.AllByType<TrueRangeIndicator>(); }
        }

        /// <summary>
        /// The categorical and date-time axes use Find.ByType and so return a single element rather
        /// than a list; when a chart holds more than one such axis, only the one that search
        /// returns is reachable here.
        /// </summary>
        public CategoricalAxis CategoricalAxis
        {
            get { return Find.ByType<CategoricalAxis>(); }
        }

        public DateTimeCategoricalAxis DateTimeCategoricalAxis
        {
            get { return Find.ByType<DateTimeCategoricalAxis>(); }
        }

        public DateTimeContinuousAxis DateTimeContinuousAxis
        {
            get { return Find.ByType<DateTimeContinuousAxis>(); }
        }

        /// <summary>
        /// Unlike the single-axis lookups above, linear and logarithmic axes are returned as lists,
        /// so a chart with several of them exposes every match.
        /// </summary>
        public IList<LinearAxis> LinearAxis
        {
            get { return Find.AllByType<LinearAxis>(); }
        }

        public IList<LogarithmicAxis> LogarithmicAxis
        {
            get { return Find.AllByType<LogarithmicAxis>(); }
        }

        public CartesianChartGrid CartesianChartGrid
        {
            get { return Find.ByType<CartesianChartGrid>(); }
        }

        public TrackBallInfoControl TrackBallInfoControl
        {
            get { return Find.ByType<TrackBallInfoControl>(); }
        }

        public IList<CartesianGridLineAnnotation> CartesianGridLineAnnotations
        {
            get { return Find.AllByType<CartesianGridLineAnnotation>(); }
        }

        /// <summary>
        /// Count properties call their list getter, so each read repeats the full search; when
        /// counting and then indexing, read the list once and reuse it to keep the count and the
        /// items consistent.
        /// </summary>
        public int CartesianGridLineAnnotationsCount
        {
            get { return CartesianGridLineAnnotations.Count; }
        }

        public IList<CartesianCustomAnnotation> CartesianCustomAnnotations
        {
            get { return Find.AllByType<CartesianCustomAnnotation>(); }
        }

        public IList<CartesianMarkedZoneAnnotation> CartesianMarkedZoneAnnotations
        {
            get { return Find.AllByType<CartesianMarkedZoneAnnotation>(); }
        }

        public int CartesianCustomAnnotationsCount
        {
            get { return CartesianCustomAnnotations.Count; }
        }

        public IList<CartesianPlotBandAnnotation> CartesianPlotBandAnnotations
        {
            get { return Find.AllByType<CartesianPlotBandAnnotation>(); }
        }

        public int CartesianPlotBandAnnotationsCount
        {
            get { return CartesianPlotBandAnnotations.Count; }
        }

        public int BarSeriesCount
        {
            get { return BarSeries.Count; }
        }

        public int BoxPlotSeriesCont
        {
            get { return BoxPlotSeries.Count; }
        }

        public int LineSeriesCount
        {
            get { return LineSeries.Count; }
        }

        public int SplineSeriesCount
        {
            get { return SplineSeries.Count; }
        }

        public int AreaSeriesCount
        {
            get { return AreaSeries.Count; }
        }

        public int SplineAreaSeriesCount
        {
            get { return SplineAreaSeries.Count; }
        }

        public int OhlcSeriesCount
        {
            get { return OhlcSeries.Count; }
        }

        public int CandlestickSeriesCount
        {
            get { return CandlestickSeries.Count; }
        }

        public int ScatterPointSeriesCount
        {
            get { return ScatterPointSeries.Count; }
        }

        public int ScatterAreaSeriesCount
        {
            get { return ScatterAreaSeries.Count; }
        }

        public int ScatterLineSeriesCount
        {
            get { return ScatterLineSeries.Count; }
        }

        public int BubbleSeriesCount
        {
            get { return BubbleSeries.Count; }
        }

        public int ScatterBubbleSeriesCount
        {
            get { return ScatterBubbleSeries.Count; }
        }

        /// <summary>
        /// Builds one inner list per child of the canvas named labelContainer, skipping the child
        /// named renderSurface, and fills each inner list with every child of that child wrapped as
        /// a label. For example, children renderSurface, A holding three text blocks and B holding
        /// two yield [[3 labels], [2 labels]] in child order. Each inner list is an array, so
        /// adding to or removing from it throws NotSupportedException.
        /// </summary>
        public IList<IList<ChartViewSeriesItemLabel>> SeriesItemLabels
        {
            get
            {
                // Every grandchild is treated as a TextBlock through As<TextBlock>(), so each
                // non-renderSurface child is expected to hold only text blocks.
                return Find.ByName<Canvas>("labelContainer")
                                     .Children
                                     .Where(p => p.Name != "renderSurface")
                                     .Select(p => p.Children.Select(label => new ChartViewSeriesItemLabel(label.As<TextBlock>())).ToArray()).ToList<IList<ChartViewSeriesItemLabel>>();
            }
        }

        /// <summary>
        /// Counts only the first label group, the first non-renderSurface child of labelContainer,
        /// so labels in later groups are not included; when there is no such child, indexing
        /// element 0 of the empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public int LabelsCount
        {
            get { return SeriesItemLabels[0].Count; }
        }

        /// <summary>
        /// Lines gathered from the adorner canvas are wrapped as ChartViewGridlines, one wrapper
        /// per Line element.
        /// </summary>
        public IList<ChartViewGridlines> CrosshairLines
        {
            get { return Helper.FlatFind<Line>(Find.ByName<Canvas>("adornerContainer")).Select(line => new ChartViewGridlines(line)).ToList(); }
        }

        /// <summary>
        /// One wrapper per ContentPresenter gathered from the adorner canvas; CrosshairBorders and
        /// CrosshairTextBlocks gather presenters by the same call, so while the tree is unchanged
        /// their entries correspond to this list by position.
        /// </summary>
        public IList<ChartViewContentPresenter> CrosshairContentPresenters
        {
            get { return Helper.FlatFind<ContentPresenter>(Find.ByName<Canvas>("adornerContainer")).Select(p => new ChartViewContentPresenter(p)).ToList(); }
        }

        public IList<ChartViewCrosshairLabel> CrosshairLabels
        {
            get { return Find.ByName<Canvas>("adornerContainer").Find.AllByType<Label>().Select(label => new ChartViewCrosshairLabel(label)).ToList(); }
        }

        public IList<ChartViewBarItem> CrosshairBorders
        {
            get
            {
                // Each presenter contributes exactly one entry, built from the Border found
                // beneath it, so the result has as many entries as there are presenters: three
                // crosshair presenters give three ChartViewBarItem wrappers.
                var parts = Helper.FlatFind<ContentPresenter>(Find.ByName<Canvas>("adornerContainer"));
                var values = new List<ChartViewBarItem>();
                foreach (var part in parts)
                {
                    var border = part.Find.ByType<Border>();
                    values.Add(new ChartViewBarItem(border));
                }
                return values;
            }
        }

        public IList<ChartViewSeriesItemLabel> CrosshairTextBlocks
        {
            get
            {
                IEnumerable<ContentPresenter> parts = Helper.FlatFind<ContentPresenter>(Find.ByName<Canvas>("adornerContainer"));
                List<ChartViewSeriesItemLabel> values = new List<ChartViewSeriesItemLabel>();
                foreach (ContentPresenter part in parts)
                {
                    // Same walk as CrosshairBorders, but wraps the TextBlock found in each
                    // presenter as a series item label, again one entry per presenter.
                    TextBlock textBlock = part.Find.ByType<TextBlock>();
                    values.Add(new ChartViewSeriesItemLabel(textBlock));
                }
                return values;
            }
        }

        /// <summary>
        /// Declare the XAML tag of the UI control type to find in the web page.
        /// See the "XamlTag" property of the AutomationObject for more details.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radcartesianchart";
            }
        }

        /// <summary>
        /// Adds no behaviour of its own; it only forwards the reference to the base class.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        /// <summary>
        /// Static descriptor naming the chart's HorizontalZoomRangeStart property with type double;
        /// one instance is shared by every RadCartesianChart, and both accessors below use it to
        /// read and write that property on the chart element.
        /// </summary>
        private static AutomationProperty horizontalZoomRangeStartProperty = new AutomationProperty("HorizontalZoomRangeStart", typeof(double));
        public double HorizontalZoomRangeStart
        {
            // The value read is rounded to two decimals with Math.Round's default
            // round-half-to-even rule: 0.1234 reads as 0.12, 0.125 also reads as 0.12, and 0.375
            // reads as 0.38.
            get { return Math.Round((double)GetProperty(horizontalZoomRangeStartProperty), 2); }
            // The setter writes the value unrounded, so writing 0.125 and reading it back returns
            // 0.12; tests that compare against a value they set should compare with the rounded
            // form.
            set { SetProperty(horizontalZoomRangeStartProperty, value); }
        }

        private static AutomationProperty horizontalZoomRangeEndProperty = new AutomationProperty("HorizontalZoomRangeEnd", typeof(double));
        public double HorizontalZoomRangeEnd
        {
            // Same two-decimal rounding as the start value, so a range width computed as End minus
            // Start from these getters can differ by up to 0.01 from the width that was set.
            get { return Math.Round((double)GetProperty(horizontalZoomRangeEndProperty),2); }
            set { SetProperty(horizontalZoomRangeEndProperty, value); }
        }

        /// <summary>
        /// The vertical range properties follow the same pattern as the horizontal ones: a static
        /// descriptor, a getter that rounds to two decimals and a setter that writes the value
        /// unrounded.
        /// </summary>
        private static AutomationProperty verticalZoomRangeStartProperty = new AutomationProperty("VerticalZoomRangeStart", typeof(double));
        public double VerticalZoomRangeStart
        {
            get { return Math.Round((double)GetProperty(verticalZoomRangeStartProperty), 2); }
            set { SetProperty(verticalZoomRangeStartProperty, value); }
        }

        private static AutomationProperty verticalZoomRangeEndProperty = new AutomationProperty("VerticalZoomRangeEnd", typeof(double));
        public double VerticalZoomRangeEnd
        {
            get { return Math.Round((double)GetProperty(verticalZoomRangeEndProperty), 2); }
            set { SetProperty(verticalZoomRangeEndProperty, value); }
        }

        /// <summary>
        /// Zoom is read-only here and is returned without rounding; the value read is unboxed
        /// straight to Size, so the cast throws InvalidCastException if the chart property does not
        /// come back as a Size.
        /// </summary>
        private static AutomationProperty zoomProperty = new AutomationProperty("Zoom", typeof(Size));
        public Size Zoom 
        { 
            get { return (Size)GetProperty(zoomProperty); } 
        }
    }
}
