/*
 * Wraps a Cartesian chart for UI automation. Most properties are thin searches of the chart's
 * descendants: series, indicators, axes, annotations, the grid and the track ball panel are found
 * by type, and the count properties repeat those searches on each read. Labels and crosshair parts
 * come from two named canvases, "labelContainer" and "adornerContainer", whose children are
 * wrapped in helper types. Zoom ranges are read and written through automation properties on the
 * live control, with reads rounded to two decimals.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Size = ArtOfTest.WebAii.Controls.Xaml.Wpf.Size;
    using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
    using Canvas = ArtOfTest.WebAii.Controls.Xaml.Wpf.Canvas;
    using ContentPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter;
    using Label = ArtOfTest.WebAii.Controls.Xaml.Wpf.Label;
    using Line = ArtOfTest.WebAii.Controls.Xaml.Wpf.Line;
    using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;

	public class RadCartesianChart : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
		public RadCartesianChart() : base() { }
		
		#region Series Properties
		
		/// <summary>
		/// All series properties follow one shape: a type search over the chart's descendants that
		/// runs on every read and keeps nothing between calls. A series added or removed in the
		/// application therefore shows up on the next read.
		/// </summary>
		public IList<BarSeries> BarSeries
        {
            get
            {
                return this.Find.AllByType<BarSeries>();
            }
        }
		
		public IList<BoxPlotSeries> BoxPlotSeries
        {
            get
            {
                return this.Find.AllByType<BoxPlotSeries>();
            }
        }
		
		public IList<LineSeries> LineSeries
        {
            get
            {
                return this.Find.AllByType<LineSeries>();
            }
        }

        public IList<SplineSeries> SplineSeries
        {
            get
            {
                return this.Find.AllByType<SplineSeries>();
            }
        }
		
		public IList<RangeSplineSeries> RangeSplineSeries
        {
            get
            {
                return this.Find.AllByType<RangeSplineSeries>();
            }
        }

        public IList<AreaSeries> AreaSeries
        {
            get
            {
                return this.Find.AllByType<AreaSeries>();
            }
        }
		
		public IList<StepAreaSeries> StepAreaSeries
        {
            get
            {
                return this.Find.AllByType<StepAreaSeries>();
            }
        }
		
		public IList<SplineAreaSeries> SplineAreaSeries
        {
            get
            {
                return this.Find.AllByType<SplineAreaSeries>();
            }
        }
        
		public IList<OhlcSeries> OhlcSeries
        {
            get
            {
                return this.Find.AllByType<OhlcSeries>();
            }
        }

        public IList<CandlestickSeries> CandlestickSeries
        {
            get
            {
                return this.Find.AllByType<CandlestickSeries>();
            }
        }
		
		public IList<PointSeries> PointSeries
        {
            get
            {
                return this.Find.AllByType<PointSeries>();
            }
        }
		
		public IList<ScatterPointSeries> ScatterPointSeries
        {
            get
            {
                return this.Find.AllByType<ScatterPointSeries>();
            }
        }
		
		public IList<ScatterAreaSeries> ScatterAreaSeries
        {
            get
            {
                return this.Find.AllByType<ScatterAreaSeries>();
            }
        }
		
		public IList<ScatterLineSeries> ScatterLineSeries
        {
            get
            {
                return this.Find.AllByType<ScatterLineSeries>();
            }
        }

        public IList<BubbleSeries> BubbleSeries
        {
            get
            {
                return this.Find.AllByType<BubbleSeries>();
            }
        }
		
		public IList<ScatterBubbleSeries> ScatterBubbleSeries
        {
            get
            {
                return this.Find.AllByType<ScatterBubbleSeries>();
            }
        }
		
		public IList<RangeSeries> RangeSeries
        {
            get
            {
                return this.Find.AllByType<RangeSeries>();
            }
        }
		
		public IList<RangeBarSeries> RangeBarSeries
        {
            get
            {
                return this.Find.AllByType<RangeBarSeries>();
            }
        }

        public IList<ScatterSplineSeries> ScatterSplineSeries
        {
            get
            {
                return this.Find.AllByType<ScatterSplineSeries>();
            }
        }
		
		public IList<ScatterSplineAreaSeries> ScatterSplineAreaSeries
        {
            get
            {
                return this.Find.AllByType<ScatterSplineAreaSeries>();
            }
        }
		
		/// <summary>
		/// Indicators are searched the same way as series and listed by their own wrapper types.
		/// None of them has a count property here.
		/// </summary>
		public IList<MovingAverageIndicator> MovingAverageIndicator
        {
            get
            {
                return this.Find.AllByType<MovingAverageIndicator>();
            }
        }
		
		public IList<BollingerBandsIndicator> BollingerBandsIndicator
        {
            get
            {
                return this.Find.AllByType<BollingerBandsIndicator>();
            }
        }
		
		public IList<MacdhIndicator> MacdhIndicator
        {
            get
            {
                return this.Find.AllByType<MacdhIndicator>();
            }
        }
		
		public IList<RaviIndicator> RaviIndicator
        {
            get
            {
                return this.Find.AllByType<RaviIndicator>();
            }
        }

        public IList<TrixIndicator> TrixIndicator
        {
            get
            {
                return this.Find.AllByType<TrixIndicator>();
            }
        }
		
		public IList<UltimateOscillatorIndicator> UltimateOscillatorIndicator
        {
            get
            {
                return this.Find.AllByType<UltimateOscillatorIndicator>();
            }
        }
		
		public IList<ExponentialMovingAverageIndicator> ExponentialMovingAverageIndicator
        {
            get
            {
                return this.Find.AllByType<ExponentialMovingAverageIndicator>();
            }
        }
		
		public IList<ModifiedMovingAverageIndicator> ModifiedMovingAverageIndicator
        {
            get
            {
                return this.Find.AllByType<ModifiedMovingAverageIndicator>();
            }
        }
		
		public IList<ModifiedExponentialMovingAverageIndicator> ModifiedExponentialMovingAverageIndicator
        {
            get
            {
                return this.Find.AllByType<ModifiedExponentialMovingAverageIndicator>();
            }
        }

        public IList<WeightedMovingAverageIndicator> WeightedMovingAverageIndicator
        {
            get
            {
                return this.Find.AllByType<WeightedMovingAverageIndicator>();
            }
        }
		
		public IList<AdaptiveMovingAverageKaufmanIndicator> AdaptiveMovingAverageKaufmanIndicator
        {
            get
            {
                return this.Find.AllByType<AdaptiveMovingAverageKaufmanIndicator>();
            }
        }
		
		public IList<AverageTrueRangeIndicator> AverageTrueRangeIndicator
        {
            get
            {
                return this.Find.AllByType<AverageTrueRangeIndicator>();
            }
        }
		
		public IList<CommodityChannelIndexIndicator> CommodityChannelIndexIndicator
        {
            get
            {
                return this.Find.AllByType<CommodityChannelIndexIndicator>();
            }
        }
		
		public IList<MacdIndicator> MacdIndicator
        {
            get
            {
                return this.Find.AllByType<MacdIndicator>();
            }
        }
		
		public IList<MomentumIndicator> MomentumIndicator
        {
            get
            {
                return this.Find.AllByType<MomentumIndicator>();
            }
        }

        public IList<OscillatorIndicator> OscillatorIndicator
        {
            get
            {
                return this.Find.AllByType<OscillatorIndicator>();
            }
        }
		
		public IList<RateOfChangeIndicator> RateOfChangeIndicator
        {
            get
            {
                return this.Find.AllByType<RateOfChangeIndicator>();
            }
        }
		
		public IList<RelativeMomentumIndexIndicator> RelativeMomentumIndexIndicator
        {
            get
            {
                return this.Find.AllByType<RelativeMomentumIndexIndicator>();
            }
        }
		
		public IList<RelativeStrengthIndexIndicator> RelativeStrengthIndexIndicator
        {
            get
            {
                return this.Find.AllByType<RelativeStrengthIndexIndicator>();
            }
        }

        public IList<StochasticFastIndicator> StochasticFastIndicator
        {
            get
            {
                return this.Find.AllByType<StochasticFastIndicator>();
            }
        }
		
		public IList<StochasticSlowIndicator> StochasticSlowIndicator
        {
            get
            {
                return this.Find.AllByType<StochasticSlowIndicator>();
            }
        }
		
		public IList<TrueRangeIndicator> TrueRangeIndicator
        {
            get
            {
                return this.Find.AllByType<TrueRangeIndicator>();
            }
        }
		#endregion Series Properties
		
		#region Axis Properties
        /// <summary>
        /// The categorical and date-time axes use a single-result search, so one element is
        /// returned even if several exist. The linear and logarithmic axes below are returned as
        /// full lists.
        /// </summary>
        public CategoricalAxis CategoricalAxis
        {
            get
            {
                return this.Find.ByType<CategoricalAxis>();
            }
        }

        public DateTimeCategoricalAxis DateTimeCategoricalAxis
        {
            get
            {
                return this.Find.ByType<DateTimeCategoricalAxis>();
            }
        }

        public DateTimeContinuousAxis DateTimeContinuousAxis
        {
            get
            {
                return this.Find.ByType<DateTimeContinuousAxis>();
            }
        }

        /// <summary>
        /// A list here, unlike the axes above, so a chart with both a horizontal and a vertical
        /// linear axis gives two entries.
        /// </summary>
        public IList<LinearAxis> LinearAxis
        {
            get
            {
                return this.Find.AllByType<LinearAxis>();
            }
        }

        public IList<LogarithmicAxis> LogarithmicAxis
        {
            get
            {
                return this.Find.AllByType<LogarithmicAxis>();
            }
        }
		
		#endregion Axis Properties
		
		#region Misc Chart Elements Properties
        /// <summary>
        /// Single-result search for the grid. Its lines and strips are then read through
        /// CartesianChartGrid's own list properties.
        /// </summary>
        public CartesianChartGrid CartesianChartGrid
        {
            get
            {
                return this.Find.ByType<CartesianChartGrid>();
            }
        }

		/// <summary>
		/// The track ball panel is found the same way. Its size, canvas position and text lines are
		/// then read through TrackBallInfoControl.
		/// </summary>
		public TrackBallInfoControl TrackBallInfoControl
        {
            get
            {
                return this.Find.ByType<TrackBallInfoControl>();
            }
        }
		
		public IList<CartesianGridLineAnnotation> CartesianGridLineAnnotations
        {
            get
            {
                return this.Find.AllByType<CartesianGridLineAnnotation>();
            }
        }

        /// <summary>
        /// Each annotation count repeats its list search, so reading a list and then its count
        /// costs two searches.
        /// </summary>
        public int CartesianGridLineAnnotationsCount
        {
            get
            {
                return this.CartesianGridLineAnnotations.Count;
            }
        }

		public IList<CartesianCustomAnnotation> CartesianCustomAnnotations
        {
            get
            {
                return this.Find.AllByType<CartesianCustomAnnotation>();
            }
        }
		
		/// <summary>
		/// The fully qualified name takes the marked zone wrapper from
		/// Telerik.WebAii.Controls.Xaml. Unlike the custom, grid line and plot band annotation
		/// lists, it has no count property here.
		/// </summary>
		public IList<Telerik.WebAii.Controls.Xaml.CartesianMarkedZoneAnnotation> CartesianMarkedZoneAnnotations
        {
            get
            {
                return this.Find.AllByType<Telerik.WebAii.Controls.Xaml.CartesianMarkedZoneAnnotation>();
            }
        }

        public int CartesianCustomAnnotationsCount
        {
            get
            {
                return this.CartesianCustomAnnotations.Count;
            }
        }

		public IList<CartesianPlotBandAnnotation> CartesianPlotBandAnnotations
        {
            get
            {
                return this.Find.AllByType<CartesianPlotBandAnnotation>();
            }
        }

        public int CartesianPlotBandAnnotationsCount
        {
            get
            {
                return this.CartesianPlotBandAnnotations.Count;
            }
        }
		#endregion Misc Chart Elements Properties
		
		#region Series Count Properties
		
		/// <summary>
		/// Series counts exist only for some series types. Each one reruns its list search and
		/// returns the length.
		/// </summary>
		public int BarSeriesCount
        {
            get
            {
                return this.BarSeries.Count;
            }
        }
		
		public int BoxPlotSeriesCont
        {
            get
            {
                return this.BoxPlotSeries.Count;
            }
        }
		
		public int LineSeriesCount
        {
            get
            {
                return this.LineSeries.Count;
            }
        }
		
		public int SplineSeriesCount
        {
            get
            {
                return this.SplineSeries.Count;
            }
        }
		
		public int AreaSeriesCount
        {
            get
            {
                return this.AreaSeries.Count;
            }
        }
		
		public int SplineAreaSeriesCount
        {
            get
            {
                return this.SplineAreaSeries.Count;
            }
        }
		
		public int OhlcSeriesCount
        {
            get
            {
                return this.OhlcSeries.Count;
            }
        }
		
		public int CandlestickSeriesCount
        {
            get
            {
                return this.CandlestickSeries.Count;
            }
        }
		
		public int ScatterPointSeriesCount
        {
            get
            {
                return this.ScatterPointSeries.Count;
            }
        }
		
		public int ScatterAreaSeriesCount
        {
            get
            {
                return this.ScatterAreaSeries.Count;
            }
        }
		
		public int ScatterLineSeriesCount
        {
            get
            {
                return this.ScatterLineSeries.Count;
            }
        }
		
		public int BubbleSeriesCount
        {
            get
            {
                return this.BubbleSeries.Count;
            }
        }
		
		public int ScatterBubbleSeriesCount
        {
            get
            {
                return this.ScatterBubbleSeries.Count;
            }
        }
		#endregion Series Count Properties
		
        /// <summary>
        /// Finds the canvas named "labelContainer", skips its child named "renderSurface", and
        /// treats every other child as one group whose own children are the labels, each viewed as
        /// a TextBlock and wrapped. Suppose the children are renderSurface, A holding three labels
        /// and B holding two. The result is then two lists, with three and two entries in child
        /// order. The canvas is expected to exist, since its Children are read directly.
        /// </summary>
        public IList<IList<ChartViewSeriesItemLabel>> SeriesItemLabels
        {
            get
            {
                return this.Find.ByName<Canvas>("labelContainer").Children.Where(p => p.Name != "renderSurface")
                    .Select(p => (IList<ChartViewSeriesItemLabel>)p.Children.Select(label => new ChartViewSeriesItemLabel(label.As<TextBlock>())).ToArray()).ToList();
            }
        }
        
        public int LabelsCount
        {
            get
            {
                // Only the first label group is counted, which gives 3 in the example above. With
                // no groups, indexing the empty list throws ArgumentOutOfRangeException.
                return this.SeriesItemLabels[0].Count;
            }
        }

        /// <summary>
        /// Every crosshair property reads the canvas named "adornerContainer". Lines are collected
        /// with Helper.FlatFind, and each Line is wrapped as ChartViewGridlines, so crosshair lines
        /// and grid lines share one wrapper type.
        /// </summary>
        public IList<ChartViewGridlines> CrosshairLines
        {
            get
            {
                return Helper.FlatFind<Line>(this.Find.ByName<Canvas>("adornerContainer")).Select(line =>
                {
                        return new ChartViewGridlines(line);
                }).ToList();
            }
        }

        public IList<ChartViewContentPresenter> CrosshairContentPresenters
        {
            get
            {
                // Each presenter found under the adorner canvas is wrapped directly, giving one
                // entry per presenter.
                return Helper.FlatFind<ContentPresenter>(this.Find.ByName<Canvas>("adornerContainer")).Select(p =>
                {
                    return new ChartViewContentPresenter(p);
                }).ToList();
            }
        }

        public IList<ChartViewCrosshairLabel> CrosshairLabels
        {
            get
            {
                // Labels use the canvas's own Find.AllByType search instead of Helper.FlatFind, so
                // this list and the other crosshair lists are gathered by different searches.
                return this.Find.ByName<Canvas>("adornerContainer").Find.AllByType<Label>().Select(label =>
                {
                    return new ChartViewCrosshairLabel(label);
                }).ToList();
            }
        }

        public IList<ChartViewBarItem> CrosshairBorders
        {
            get
            {
                // Uses the same presenter search as CrosshairContentPresenters and
                // CrosshairTextBlocks, and adds exactly one entry per presenter in the order that
                // search returns.
                var contentPresenters = Helper.FlatFind<ContentPresenter>(this.Find.ByName<Canvas>("adornerContainer"));

                List<ChartViewBarItem> result = new List<ChartViewBarItem>();
                foreach (var contentPresenter in contentPresenters)
                {
                    // The single-result search picks one Border inside this presenter to wrap as a
                    // bar item. If the presenter holds several borders, only the one returned is
                    // used.
                    Border border = contentPresenter.Find.ByType<Border>();
                    result.Add(new ChartViewBarItem(border));
                }

                return result;
            }
        }

        public IList<ChartViewSeriesItemLabel> CrosshairTextBlocks
        {
            get
            {
                // Same pattern as CrosshairBorders, but with a TextBlock from each presenter. A
                // presenter holding several text blocks still contributes only the one the search
                // returns.
                var contentPresenters = Helper.FlatFind<ContentPresenter>(this.Find.ByName<Canvas>("adornerContainer"));

                List<ChartViewSeriesItemLabel> result = new List<ChartViewSeriesItemLabel>();
                foreach (var contentPresenter in contentPresenters)
                {
                    TextBlock textBlock = contentPresenter.Find.ByType<TextBlock>();
                    result.Add(new ChartViewSeriesItemLabel(textBlock));
                }

                return result;
            }
        }

        /// <summary>
        /// Tag name this wrapper reports to the automation framework for the element type it
        /// represents.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radcartesianchart";
            }
        }
		
		/// <summary>
		/// Only forwards to the base class, so any setup done when the control is bound to its
		/// automation reference comes from there.
		/// </summary>
		public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        /// <summary>
        /// Each descriptor pairs the live control's property name with the .NET type its value is
        /// read as. The zoom descriptor uses the framework's Size type.
        /// </summary>
        private static AutomationProperty horizontalZoomRangeStartProperty = new AutomationProperty("HorizontalZoomRangeStart", typeof(double));

        private static AutomationProperty horizontalZoomRangeEndProperty = new AutomationProperty("HorizontalZoomRangeEnd", typeof(double));

        private static AutomationProperty verticalZoomRangeStartProperty = new AutomationProperty("VerticalZoomRangeStart", typeof(double));

        private static AutomationProperty verticalZoomRangeEndProperty = new AutomationProperty("VerticalZoomRangeEnd", typeof(double));

        private static AutomationProperty zoomProperty = new AutomationProperty("Zoom", typeof(Size));

        public double HorizontalZoomRangeStart
        {
            get
            {
                // Reads the raw double and rounds it to two decimals using the default
                // round-half-to-even rule, so a stored 0.126 reads as 0.13 and 0.125 as 0.12. The
                // setter writes the value unrounded, so a value that is set and then read back can
                // differ in the third decimal.
                return Math.Round((double)GetProperty(RadCartesianChart.horizontalZoomRangeStartProperty), 2);
            }

            set
            {
                this.SetProperty(RadCartesianChart.horizontalZoomRangeStartProperty, value);
            }
        }

        public double HorizontalZoomRangeEnd
        {
            get
            {
                return Math.Round((double)GetProperty(RadCartesianChart.horizontalZoomRangeEndProperty), 2);
            }

            set
            {
                this.SetProperty(RadCartesianChart.horizontalZoomRangeEndProperty, value);
            }
        }

        public double VerticalZoomRangeStart
        {
            get
            {
                return Math.Round((double)GetProperty(RadCartesianChart.verticalZoomRangeStartProperty), 2);
            }

            set
            {
                this.SetProperty(RadCartesianChart.verticalZoomRangeStartProperty, value);
            }
        }

        public double VerticalZoomRangeEnd
        {
            get
            {
                return Math.Round((double)GetProperty(RadCartesianChart.verticalZoomRangeEndProperty), 2);
            }

            set
            {
                this.SetProperty(RadCartesianChart.verticalZoomRangeEndProperty, value);
            }
        }

        public Size Zoom
        {
            get
            {
                // There is no setter, so this wrapper reads zoom but cannot write it. The fetched
                // object must be a boxed Size, or the cast throws InvalidCastException.
                return (Size)GetProperty(RadCartesianChart.zoomProperty);
            }
        }
    }
}
