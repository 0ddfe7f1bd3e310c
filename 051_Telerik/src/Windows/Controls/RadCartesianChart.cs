using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Linq;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Represents Telerik WPF chart with cartesian coordinate system. 
	/// </summary>
    [TelerikToolboxCategory("Data Visualization")]
    [System.ComponentModel.LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    public class RadCartesianChart : RadChartBase
	{		

		#region Fields

		internal const int AxisZIndex = 300;

	    private double desiredHorizontalZoomRangeStart = 0;
        private double actualHorizontalZoomRangeStart = 0;
        private double desiredHorizontalZoomRangeEnd = 1;
        private double actualHorizontalZoomRangeEnd = 1;

        private double desiredVerticalZoomRangeStart = 0;
        private double actualVerticalZoomRangeStart = 0;
        private double desiredVerticalZoomRangeEnd = 1;
        private double actualVerticalZoomRangeEnd = 1;

        /// <summary>
        /// Identifies the <see cref="Annotations"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationsProperty;

		//Layers
		private CartesianAxis horizontalAxisCache;
		private CartesianAxis verticalAxisCache;
		private ChartHoverMode hoverModeCache;
		private CartesianChartGrid grid;
		private PresenterCollection<CartesianSeries> series;
		private PresenterCollection<IndicatorBase> indicators; //superposed above series
		private PresenterCollection<CartesianChartAnnotation> annotations; //superposed above indicators
		private ChartSmartLabelsStrategyBase smartLabelsStrategyCache;
		
		#endregion

		#region Constructors
		
		/// <summary>
		/// Constructs an instance of <see cref="RadCartesianChart"/>.
		/// </summary>
		public RadCartesianChart()
		{
			this.series = new PresenterCollection<CartesianSeries>(this);
			this.indicators = new PresenterCollection<IndicatorBase>(this);
			this.annotations = new PresenterCollection<CartesianChartAnnotation>(this);
		}
		
		/// <summary>
		/// Gets a collection of <see cref="CartesianSeries"/>.
		/// </summary>
		public PresenterCollection<CartesianSeries> Series
		{
			get
			{
				return this.series;
			}
		}

		/// <summary>
		/// Gets a collection of <see cref="IndicatorBase"/> 
		/// which are superposed above <see cref="CartesianSeries"/>.
		/// </summary>
		public PresenterCollection<IndicatorBase> Indicators
		{
			get
			{
				return this.indicators;
			}
		}

        /// <summary>
        /// Gets a collection of <see cref="CartesianChartAnnotation"/> which are superposed above <see cref="IndicatorBase"/>.
        /// </summary>
        public PresenterCollection<CartesianChartAnnotation> Annotations
        {
            get
            {
                return this.annotations;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CartesianChartGrid"/> of the chart.
        /// </summary>
        public CartesianChartGrid Grid
        {
            get
            {
                return this.grid;
            }
            set
            {
                // The old grid is detached before the field is replaced, so it no longer takes
                // part in the chart's presenters. Setting null only detaches.
                if (this.grid != null)
                {
                    this.OnPresenterRemoved(this.grid);
                }

                this.grid = value;

                if (this.grid != null)
                {
                    this.OnPresenterAdded(this.grid);
                }
            }
        }

        /// <summary>
        /// Defines the dependency property <see cref="HorizontalAxis"/>.
        /// </summary>
        public static readonly DependencyProperty HorizontalAxisProperty = DependencyProperty.Register("HorizontalAxis", typeof(CartesianAxis), typeof(RadCartesianChart), new PropertyMetadata(OnHorizontalAxisChanged));
        
        /// <summary>
		/// Gets or sets the <see cref="CartesianAxis"/> instance defining the horizontal scale of the chart.
		/// </summary>
		public CartesianAxis HorizontalAxis
		{
			get
			{
				return this.horizontalAxisCache;
			}
			set
			{
				this.SetValue(HorizontalAxisProperty, value);
			}
		}

        /// <summary>
        /// Defines the dependency property <see cref="VerticalAxis"/>.
        /// </summary>
        public static readonly DependencyProperty VerticalAxisProperty = DependencyProperty.Register("VerticalAxis", typeof(CartesianAxis), typeof(RadCartesianChart), new PropertyMetadata(OnVerticalAxisChanged));
        
		/// <summary>
		/// Gets or sets the <see cref="CartesianAxis"/> instance defining the vertical scale of the chart.
		/// </summary>
		public CartesianAxis VerticalAxis
		{
			get
			{
				return this.verticalAxisCache;
			}
			set
			{
				this.SetValue(VerticalAxisProperty, value);
			}
		}

		/// <summary>
		/// Defines the dependency property <see cref="HoverMode"/>.
		/// </summary>
		public static readonly DependencyProperty HoverModeProperty = DependencyProperty.Register("HoverMode", typeof(ChartHoverMode), typeof(RadCartesianChart), new PropertyMetadata(OnHoverModeChanged));
       
		/// <summary>
		/// Gets or sets the <see cref="ChartHoverMode"/> of the <see cref="CartesianSeries"/> when they are hovered with the mouse.
		/// </summary>
		public ChartHoverMode HoverMode
		{
			get
			{
				return hoverModeCache;
			}
			set
			{
				this.SetValue(HoverModeProperty, value);
			}
		}

        /// <summary>
        /// Defines the dependency property <see cref="HorizontalZoomRangeStart"/>.
        /// </summary>
        public static readonly DependencyProperty HorizontalZoomRangeStartProperty = DependencyPropertyExtensions.Register("HorizontalZoomRangeStart", typeof(double), typeof(RadCartesianChart), new PropertyMetadata(0.0, OnHorizontalZoomRangeStartChanged, CoerceHorizontalZoomRangeStart));

        /// <summary>
        /// Gets or sets the start of the visible portion of the chart in horizontal direction in relative coordinates. The values range between 0 and 1 where 0 stands for the minimum of chart's axis and 1 stands for the maximum of chart's axis.
        /// </summary>
        public double HorizontalZoomRangeStart
        {
            // Returns the coerced value, not the desired one, so reading after a write can give a
            // different number than was written.
            get
            {
                return this.actualHorizontalZoomRangeStart;
            }
            set
            {
                this.SetValue(HorizontalZoomRangeStartProperty, value);
            }
        }

        /// <summary>
        /// Defines the dependency property <see cref="HorizontalZoomRangeEnd"/>.
        /// </summary>
        public static readonly DependencyProperty HorizontalZoomRangeEndProperty = DependencyPropertyExtensions.Register("HorizontalZoomRangeEnd", typeof(double), typeof(RadCartesianChart), new PropertyMetadata(1.0, OnHorizontalZoomRangeEndChanged, CoerceHorizontalZoomRangeEnd));

        /// <summary>
        ///  Gets or sets the end of the visible portion of the chart in horizontal direction in relative coordinates. The values range between 0 and 1 where 0 stands for the minimum of chart's axis and 1 stands for the maximum of chart's axis.
        /// </summary>
        public double HorizontalZoomRangeEnd
        {
            get
            {
                return this.actualHorizontalZoomRangeEnd;
            }
            set
            {
                this.SetValue(HorizontalZoomRangeEndProperty, value);
            }
        }

        /// <summary>
        /// Defines the dependency property <see cref="VerticalZoomRangeStart"/>.
        /// </summary>
        public static readonly DependencyProperty VerticalZoomRangeStartProperty = DependencyPropertyExtensions.Register("VerticalZoomRangeStart", typeof(double), typeof(RadCartesianChart), new PropertyMetadata(0.0, OnVerticalZoomRangeStartChanged, CoerceVerticalZoomRangeStart));
        
        /// <summary>
        /// Gets or sets the start of the visible portion of the chart in vertical direction in relative coordinates. The values range between 0 and 1 where 0 stands for the minimum of chart's axis and 1 stands for the maximum of chart's axis.
        /// </summary>
        public double VerticalZoomRangeStart
        {
            get
            {
                return this.actualVerticalZoomRangeStart;
            }
            set
            {
                this.SetValue(VerticalZoomRangeStartProperty, value);
            }
        }

        /// <summary>
        /// Defines the dependency property <see cref="VerticalZoomRangeEnd"/>.
        /// </summary>
        public static readonly DependencyProperty VerticalZoomRangeEndProperty = DependencyPropertyExtensions.Register("VerticalZoomRangeEnd", typeof(double), typeof(RadCartesianChart), new PropertyMetadata(1.0, OnVerticalZoomRangeEndChanged, CoerceVerticalZoomRangeEnd));

        /// <summary>
        /// Gets or sets the end of the visible portion of the chart in vertical direction in relative coordinates. The values range between 0 and 1 where 0 stands for the minimum of chart's axis and 1 stands for the maximum of chart's axis.
        /// </summary>
        public double VerticalZoomRangeEnd
        {
            get
            {
                return this.actualVerticalZoomRangeEnd;
            }
            set
            {
                this.SetValue(VerticalZoomRangeEndProperty, value);
            }
        }
        
        /// <summary>
        /// Gets the area in which the chart is allowed to draw.
        /// </summary>
        public override RadRect PlotAreaClip
        {
            get
            {
                // The plot slot is shifted against the current pan offset, so the clip stays in
                // the panned coordinate space.
                RadRect rect = this.plotAreaLayoutSlot;
                rect.X -= this.panOffsetCache.X;
                rect.Y -= this.panOffsetCache.Y;
                return rect;
            }
        }

		/// <summary>
		/// Gets and sets the <see cref="ChartSmartLabelsStrategyBase"/> which defines the smart labels behavior.
		/// </summary>
		public ChartSmartLabelsStrategyBase SmartLabelsStrategy
		{
			get
			{
				return this.smartLabelsStrategyCache;
			}
			set
			{
				// Reassigning the same strategy is a no-op and does not invalidate. A new strategy
				// moves the listener registration from the old one to the new one.
				if( this.smartLabelsStrategyCache != value )
				{
					if( this.smartLabelsStrategyCache != null )
					{
						this.smartLabelsStrategyCache.RemoveListener(this);
					}
					this.smartLabelsStrategyCache = value;
					if( this.smartLabelsStrategyCache != null )
					{
						this.smartLabelsStrategyCache.AddListener(this);
					}
					this.Invalidate();
				}
			}
		}

		internal override IList SeriesInternal
		{
			get
			{
				return this.series;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Converts the visual position of a point in the coordinate system of the chart to logical data.
		/// </summary>
		/// <param name="coordinates">The visual position of the point.</param>
		/// <returns>The converted logical data.</returns>
		public DataTuple ConvertPointToData(Point coordinates)
		{
			return this.ConvertPointToData(coordinates, this.horizontalAxisCache, this.verticalAxisCache);
		}

		/// <summary>
		/// Converts the visual position of a point in the coordinate system of the chart to logical data when additional axes are used.
		/// </summary>
		/// <param name="coordinates">The visual position of the point.</param>
		/// <param name="horizontalAxis">The horizontal axis.</param>
		/// <param name="verticalAxis">The vertical axis.</param>
		/// <returns>The converted logical data.</returns>
		public DataTuple ConvertPointToData( Point coordinates, CartesianAxis horizontalAxis, CartesianAxis verticalAxis )
		{
			// A null axis argument is passed on as a null model. How that null is resolved is left
			// to the area model.
			Telerik.Charting.AxisModel horizontalAxisModel = null;
			Telerik.Charting.AxisModel verticalAxisModel = null;
			if ( horizontalAxis != null )
			{
				horizontalAxisModel = horizontalAxis.model;
			}
			if ( verticalAxis != null )
			{
				verticalAxisModel = verticalAxis.model;
			}

			var point = new RadPoint( coordinates.X, coordinates.Y );
			// chartArea is always created as a CartesianChartAreaModel by CreateChartAreaModel, so
			// the cast is expected to hold.
			return ( this.chartArea as CartesianChartAreaModel ).ConvertPointToData( point, horizontalAxisModel, verticalAxisModel );
		}

		/// <summary>
		/// Converts logical data to a point in the coordinate system of the chart.
		/// </summary>
		/// <param name="dataTuple">The logical data.</param>
		/// <returns>The visual position of the point in the coordinate system of the chart.</returns>
		public Point ConvertDataToPoint(DataTuple dataTuple)
		{
			return this.ConvertDataToPoint(dataTuple, this.horizontalAxisCache, this.verticalAxisCache);
		}

		/// <summary>
		/// Converts logical data to a point in the coordinate system of the chart when additional axes are used.
		/// </summary>
		/// <param name="dataTuple">The logical data.</param>
		/// <param name="horizontalAxis">The horizontal axis.</param>
		/// <param name="verticalAxis">The vertical axis.</param>
		/// <returns>The visual position of the point in the coordinate system of the chart.</returns>
		public Point ConvertDataToPoint( DataTuple dataTuple, CartesianAxis horizontalAxis, CartesianAxis verticalAxis)
		{
			Telerik.Charting.AxisModel horizontalAxisModel = null;
			Telerik.Charting.AxisModel verticalAxisModel = null;
			if ( horizontalAxis != null )
			{
				horizontalAxisModel = horizontalAxis.model;
			}
			if ( verticalAxis != null )
			{
				verticalAxisModel = verticalAxis.model;
			}

			return (this.chartArea as CartesianChartAreaModel).ConvertDataToPoint(this, dataTuple, horizontalAxisModel, verticalAxisModel);
		}

		/// <summary>
		/// Create the cart area model associated with the chart.
		/// </summary>
		/// <returns>The newly created ChartAreaModel object.</returns>
		internal override ChartAreaModel CreateChartAreaModel()
		{
			return new CartesianChartAreaModel();
		}

		/// <summary>
		/// Gets the <see cref="ChartSmartLabelsStrategyBase"/> which defines the smart labels behavior.
		/// </summary>
		internal override ChartSmartLabelsStrategyBase GetSmartLabelsStrategy()
		{
			return this.smartLabelsStrategyCache;
		}

		internal override void UpdateSeriesOpacity(bool isAtLeastOneSeriesHovered, bool forceUpdate = false)
		{
			// With hover mode None, opacity is left untouched unless the caller forces an update.
			if (this.hoverModeCache == ChartHoverMode.None && forceUpdate == false)
			{
				return;
			}

			foreach (ChartSeries series in this.SeriesInternal)
			{
				series.UpdateOpacity(isAtLeastOneSeriesHovered);
			}
		}

        /// <summary>
        /// Axes come first and are deduplicated through the set, because several series can share
        /// an axis or reuse the chart's own axis. After them come series, indicators, annotations
        /// and then the grid. This follows the layering in which indicators sit above series and
        /// annotations above indicators.
        /// </summary>
        internal override List<PresenterBase> GetAllPresenters()
        {
            var presenters = new List<PresenterBase>();
            var axes = new HashSet<PresenterBase>();
            //axis
            RadChartBase.AddPresenter(horizontalAxisCache, presenters, axes);
            RadChartBase.AddPresenter(verticalAxisCache, presenters, axes);
            foreach (CartesianSeries series in this.series)
            {
                RadChartBase.AddPresenter(series.HorizontalAxis, presenters, axes);
                RadChartBase.AddPresenter(series.VerticalAxis, presenters, axes);
            }
            //plot area
            foreach (CartesianSeries series in this.series)
            {
                presenters.Add(series);
            }
            foreach (IndicatorBase indicator in this.indicators)
            {
                presenters.Add(indicator);
            }
            foreach (CartesianChartAnnotation annotation in this.annotations)
            {
                presenters.Add(annotation);
            }

            if (this.grid != null)
            {                
                presenters.Add(this.grid);
            }
            
            return presenters;
        }

        internal override IEnumerable<ChartAnnotation> EnumerateAnnotations()
        {
            foreach (CartesianChartAnnotation annotation in this.annotations)
            {
                yield return annotation;
            }
        }

        internal override void RemoveAnnotation(ChartAnnotation annotation)
        {
            // Only CartesianChartAnnotation instances are accepted. Any other annotation type
            // throws an InvalidCastException.
            annotations.Remove((CartesianChartAnnotation)annotation);
        }

        internal override void AddAnnotation(ChartAnnotation annotation)
        {
            annotations.Add((CartesianChartAnnotation)annotation);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // With Disabled no peer is exposed, with Basic the base chart peer is used, and any
            // other mode gets the full cartesian peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                case AutomationMode.Full:
                default:
                    return new RadCartesianChartAutomationPeer(this);
            }
        }
        #endregion

        #region Dependency properties invocation methods

        /// <summary>
        /// The getter reads horizontalAxisCache, so the cache has to be updated before the series
        /// and presenters are told about the change.
        /// </summary>
        private static void OnHorizontalAxisChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart chart = target as RadCartesianChart;

            CartesianAxis oldAxis = args.OldValue as CartesianAxis;
            CartesianAxis newAxis = args.NewValue as CartesianAxis;

            chart.horizontalAxisCache = newAxis;
            if (chart.horizontalAxisCache != null)
            {
                // The chart's own horizontal axis is always tagged AxisType.First and the vertical
                // one AxisType.Second, whatever the axis object held before.
                chart.horizontalAxisCache.type = AxisType.First;
            }

            chart.OnAxisChanged(oldAxis, newAxis);
        }

        private static void OnVerticalAxisChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart chart = target as RadCartesianChart;

            CartesianAxis oldAxis = args.OldValue as CartesianAxis;
			CartesianAxis newAxis = args.NewValue as CartesianAxis;

            chart.verticalAxisCache = newAxis;
            if (chart.verticalAxisCache != null)
            {
                chart.verticalAxisCache.type = AxisType.Second;
            }

            chart.OnAxisChanged(oldAxis, newAxis);
        }

		/// <summary>
		/// Setting FadeOtherSeries turns on hit testing for every series so that hovering can be
		/// detected. Switching to another mode does not turn it off again.
		/// </summary>
		private static void OnHoverModeChanged( DependencyObject target, DependencyPropertyChangedEventArgs args )
		{
			RadCartesianChart chart = target as RadCartesianChart;

			chart.hoverModeCache = (ChartHoverMode) args.NewValue;

			if (chart.hoverModeCache == ChartHoverMode.FadeOtherSeries)
			{
				foreach (CartesianSeries series in chart.series)
				{
					series.IsHitTestVisible = true;
				}
			}

			bool isAtLeastOneSeriesHovered = chart.LegendItems.Any(legendItem => legendItem.IsHovered);

			// forceUpdate lets a switch to None still reset the opacity, which UpdateSeriesOpacity
			// would otherwise skip for that mode.
			chart.UpdateSeriesOpacity(isAtLeastOneSeriesHovered, true);
		}

	    /// <summary>
	    /// Both the desired start and the desired end are kept, and the actual pair is always
	    /// recomputed from them together. A window shrunk by an earlier clamp can therefore widen
	    /// again once the limits allow it.
	    /// </summary>
	    private static object CoerceHorizontalZoomRangeStart(DependencyObject target, object value)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        chart.desiredHorizontalZoomRangeStart = (double)value;
	        double oldRangeEnd = chart.actualHorizontalZoomRangeEnd;
	        chart.actualHorizontalZoomRangeStart = chart.desiredHorizontalZoomRangeStart;
	        chart.actualHorizontalZoomRangeEnd = chart.desiredHorizontalZoomRangeEnd;
	        // Horizontal zoom uses the Width of the min and max zoom sizes. Vertical zoom uses the
	        // Height.
	        CoerceZoomRange(ref chart.actualHorizontalZoomRangeStart, ref chart.actualHorizontalZoomRangeEnd, chart.minZoomCache.Width, chart.maxZoomCache.Width);

	        // Clamping the start can move the end as well. The end property is coerced again so
	        // that its stored value matches the actual end. Without this, the
	        // HorizontalZoomRangeEnd getter and the value WPF holds for the property would
	        // disagree.
	        if (oldRangeEnd != chart.actualHorizontalZoomRangeEnd)
	        {
	            chart.CoerceValue(HorizontalZoomRangeEndProperty);
	        }

	        return chart.actualHorizontalZoomRangeStart;
	    }

	    private static void OnHorizontalZoomRangeStartChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        // The axis range is taken from the actual fields set during coercion, not from
	        // args.NewValue, so the start and end passed on are always the same clamped pair.
	        chart.UpdateHorizontalRange((decimal)chart.actualHorizontalZoomRangeStart, (decimal)chart.actualHorizontalZoomRangeEnd);
	    }

	    /// <summary>
	    /// CoerceZoomRange can move the start when the window is pinned against 1, so the start
	    /// property is then coerced again.
	    /// </summary>
	    private static object CoerceHorizontalZoomRangeEnd(DependencyObject target, object value)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        chart.desiredHorizontalZoomRangeEnd = (double)value;
	        double oldRangeStart = chart.actualHorizontalZoomRangeStart;
	        chart.actualHorizontalZoomRangeStart = chart.desiredHorizontalZoomRangeStart;
	        chart.actualHorizontalZoomRangeEnd = chart.desiredHorizontalZoomRangeEnd;
	        CoerceZoomRange(ref chart.actualHorizontalZoomRangeStart, ref chart.actualHorizontalZoomRangeEnd, chart.minZoomCache.Width, chart.maxZoomCache.Width);

	        if (oldRangeStart != chart.actualHorizontalZoomRangeStart)
	        {
	            chart.CoerceValue(HorizontalZoomRangeStartProperty);
	        }

	        return chart.actualHorizontalZoomRangeEnd;
	    }

	    private static void OnHorizontalZoomRangeEndChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        chart.UpdateHorizontalRange((decimal)chart.actualHorizontalZoomRangeStart, (decimal)chart.actualHorizontalZoomRangeEnd);
	    }

	    private static object CoerceVerticalZoomRangeStart(DependencyObject target, object value)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        chart.desiredVerticalZoomRangeStart = (double)value;
	        double oldRangeEnd = chart.actualVerticalZoomRangeEnd;
	        chart.actualVerticalZoomRangeStart = chart.desiredVerticalZoomRangeStart;
	        chart.actualVerticalZoomRangeEnd = chart.desiredVerticalZoomRangeEnd;
	        CoerceZoomRange(ref chart.actualVerticalZoomRangeStart, ref chart.actualVerticalZoomRangeEnd, chart.minZoomCache.Height, chart.maxZoomCache.Height);

	        // This is the vertical counterpart of the horizontal case. A moved end is pushed back
	        // into VerticalZoomRangeEndProperty.
	        if (oldRangeEnd != chart.actualVerticalZoomRangeEnd)
	        {
	            chart.CoerceValue(VerticalZoomRangeEndProperty);
	        }

	        return chart.actualVerticalZoomRangeStart;
	    }

	    private static void OnVerticalZoomRangeStartChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        chart.UpdateVerticalRange((decimal)chart.actualVerticalZoomRangeStart, (decimal)chart.actualVerticalZoomRangeEnd);
	    }

	    private static object CoerceVerticalZoomRangeEnd(DependencyObject target, object value)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        chart.desiredVerticalZoomRangeEnd = (double)value;
	        double oldRangeStart = chart.actualVerticalZoomRangeStart;
	        chart.actualVerticalZoomRangeStart = chart.desiredVerticalZoomRangeStart;
	        chart.actualVerticalZoomRangeEnd = chart.desiredVerticalZoomRangeEnd;
	        CoerceZoomRange(ref chart.actualVerticalZoomRangeStart, ref chart.actualVerticalZoomRangeEnd, chart.minZoomCache.Height, chart.maxZoomCache.Height);

	        if (oldRangeStart != chart.actualVerticalZoomRangeStart)
	        {
	            chart.CoerceValue(VerticalZoomRangeStartProperty);
	        }

	        return chart.actualVerticalZoomRangeEnd;
	    }

	    private static void OnVerticalZoomRangeEndChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
	    {
	        RadCartesianChart chart = (RadCartesianChart)target;

	        chart.UpdateVerticalRange((decimal)chart.actualVerticalZoomRangeStart, (decimal)chart.actualVerticalZoomRangeEnd);
	    }

	    /// <summary>
	    /// Clamps a relative zoom window to [0, 1] and to the zoom limits. A zoom factor z shows
	    /// 1/z of the axis, so minZoom caps the window length and maxZoom sets its floor. Example:
	    /// start 0.9, end 0.95 and maxZoom 5 give a minimum length of 0.2; 0.9 + 0.2 overflows 1,
	    /// so the window becomes [0.8, 1]. A zoom of 0 gives an infinite length and never shortens
	    /// the window.
	    /// </summary>
	    private static void CoerceZoomRange(ref double rangeStart, ref double rangeEnd, double minZoom, double maxZoom)
	    {
	        rangeStart = Math.Max(0, rangeStart);
	        rangeEnd = Math.Min(1, rangeEnd);
	        var maxVisibleRange = 1 / minZoom;
	        // The maximum length is enforced first by pulling the end in, keeping the start where
	        // the caller put it. Example: minZoom 2 and [0.1, 0.9] give [0.1, 0.6].
	        if (maxVisibleRange < rangeEnd - rangeStart)
	        {
	            rangeEnd = rangeStart + maxVisibleRange;
	        }

	        var minVisibleRange = 1 / maxZoom;
	        if (rangeEnd - rangeStart < minVisibleRange)
	        {
	            // When growing to the minimum length would pass 1, the window is pinned to the
	            // right edge instead, which moves the start left of the requested value.
	            if (rangeStart + minVisibleRange > 1)
	            {
	                rangeEnd = 1;
	                rangeStart = 1 - minVisibleRange;
	            }
	            else
	            {
	                rangeEnd = rangeStart + minVisibleRange;
	            }
	        }
	    }

		/// <summary>
		/// Series, indicators and annotations are notified before the old axis is removed as a
		/// presenter and the new one is added. The primary flag is cleared on the old model before
		/// it is removed.
		/// </summary>
		private void OnAxisChanged(CartesianAxis oldAxis, CartesianAxis newAxis)
		{
			foreach (var series in this.series)
			{
				// The collection is typed as CartesianSeries, so this check only skips null
				// entries.
				CartesianSeries cartesianSeries = series as CartesianSeries;

				if (cartesianSeries != null)
				{
					cartesianSeries.ChartAxisChanged(oldAxis, newAxis);
				}
			}

			foreach (var indicator in this.indicators)
			{
				indicator.ChartAxisChanged(oldAxis, newAxis);
			}

			foreach (var annotation in this.annotations)
			{
			    annotation.OnChartAxisChanged();
			}

			if (oldAxis != null)
			{
				oldAxis.model.isPrimary = false;
				this.OnPresenterRemoved(oldAxis);
			}

			if (newAxis != null)
			{
				newAxis.model.isPrimary = true;
				this.OnPresenterAdded(newAxis);
			}
		}

		#endregion
	}
}
