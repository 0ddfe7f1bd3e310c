/*
 * Represents a scatter series that draws a marker for each data point with x and y values. It owns
 * a ScatterSeriesModel whose points back DataPoints and feeds the X and Y value bindings into
 * either a data source or a sampling data source. Its point visuals are ellipses, batched when
 * shape batching is enabled and sized by PointSize. Legend settings are read from a field that the
 * dependency property's change callback keeps in step. The obsolete RenderMode property maps onto
 * render options only while RenderOptions is null.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
namespace Telerik.Windows.Controls.ChartView
{
	
	public class ScatterPointSeries : ScatterSeries
	{
		public static readonly DependencyProperty LegendSettingsProperty;
		/// <summary>
		/// Written only by OnLegendSettingsChanged; both getters read this field instead of calling
		/// GetValue.
		/// </summary>
		private SeriesLegendSettings legendSettingsCache;
		public static readonly DependencyProperty PointSizeProperty;
		public static readonly DependencyProperty RenderModeProperty;
		private ScatterSeriesModel model;
		public SeriesLegendSettings LegendSettings
		{
			get
			{
				return this.legendSettingsCache;
			}
			set
			{
				// Setting through the dependency property lets the change callback update the
				// cache.
				base.SetValue(ScatterPointSeries.LegendSettingsProperty, value);
			}
		}
		internal override ChartLegendSettings LegendSettingsInternal
		{
			get
			{
				return this.legendSettingsCache;
			}
		}
		internal override void UpdateLegendBrushes()
		{
			// The palette's fill and stroke take precedence. Otherwise the brushes come from a
			// representative point visual, and if there is none the legend marker is left
			// unchanged.
			PaletteEntry? paletteEntry = this.GetPaletteEntry(base.GetPalette());
			if (paletteEntry != null)
			{
				LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, paletteEntry.Value.Fill, paletteEntry.Value.Stroke);
				return;
			}
			IShape bestVisualForLegendMarkerBrushes = base.GetBestVisualForLegendMarkerBrushes();
			if (bestVisualForLegendMarkerBrushes != null)
			{
				this.UpdateLegendMarkerFillAndStrokeFromDefaultVisual(bestVisualForLegendMarkerBrushes);
			}
		}
		private static void OnLegendSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Setting the same instance again does not notify the legend logic.
			if (e.OldValue == e.NewValue)
			{
				return;
			}
			ScatterPointSeries scatterPointSeries = d as ScatterPointSeries;
			scatterPointSeries.legendSettingsCache = (e.NewValue as SeriesLegendSettings);
			scatterPointSeries.OnLegendSettingsChanged(e.OldValue as SeriesLegendSettings, scatterPointSeries.legendSettingsCache);
		}
		private void UpdateLegendMarkerFillAndStrokeFromDefaultVisual(IShape visual)
		{
			Brush fill = visual.Fill;
			Brush stroke = visual.Stroke;
			LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, fill, stroke);
		}
		static ScatterPointSeries()
		{
			ScatterPointSeries.LegendSettingsProperty = DependencyProperty.Register("LegendSettings", typeof(SeriesLegendSettings), typeof(ScatterPointSeries), new PropertyMetadata(new PropertyChangedCallback(ScatterPointSeries.OnLegendSettingsChanged)));
			// The default point size is 10 by 10.
			ScatterPointSeries.PointSizeProperty = DependencyProperty.Register("PointSize", typeof(global::System.Windows.Size), typeof(ScatterPointSeries), new PropertyMetadata(new global::System.Windows.Size(10.0, 10.0), new PropertyChangedCallback(ScatterPointSeries.OnPointSizeChanged)));
			ScatterPointSeries.RenderModeProperty = DependencyProperty.Register("RenderMode", typeof(SeriesRenderMode), typeof(ScatterPointSeries), new PropertyMetadata(SeriesRenderMode.Full, new PropertyChangedCallback(ScatterPointSeries.OnRenderModePropertyChanged)));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterPointSeries), new FrameworkPropertyMetadata(typeof(ScatterPointSeries)));
		}
		
		public ScatterPointSeries()
		{
			this.model = new ScatterSeriesModel();
		}
		
		public DataPointCollection<ScatterDataPoint> DataPoints
		{
			get
			{
				return this.model.DataPoints;
			}
		}
		
		public global::System.Windows.Size PointSize
		{
			get
			{
				return (global::System.Windows.Size)base.GetValue(ScatterPointSeries.PointSizeProperty);
			}
			set
			{
				base.SetValue(ScatterPointSeries.PointSizeProperty, value);
			}
		}
		[Obsolete("This property is obsolete and will be removed. Use RenderOptions property instead.")]
		public SeriesRenderMode RenderMode
		{
			get
			{
				return (SeriesRenderMode)base.GetValue(ScatterPointSeries.RenderModeProperty);
			}
			set
			{
				base.SetValue(ScatterPointSeries.RenderModeProperty, value);
			}
		}
		internal override ChartSeriesModel Model
		{
			get
			{
				return this.model;
			}
		}
		internal override string Family
		{
			get
			{
				return "Point";
			}
		}
		internal override RadSize DefaultVisualSize
		{
			get
			{
				global::System.Windows.Size pointSize = this.PointSize;
				// Converts PointSize into the size type the model uses for default point visuals.
				return new RadSize(pointSize.Width, this.PointSize.Height);
			}
		}
		internal override ChartSeriesDataSource CreateDataSourceInstance()
		{
			return new ScatterSeriesDataSource();
		}
		internal override void InitDataBinding()
		{
			ScatterSeriesDataSource scatterSeriesDataSource = this.dataSource as ScatterSeriesDataSource;
			// The bindings are assigned before the base method runs, so base initialization sees
			// them.
			scatterSeriesDataSource.XValueBinding = this.XValueBinding;
			scatterSeriesDataSource.YValueBinding = this.YValueBinding;
			base.InitDataBinding();
		}
		internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
		{
			// The sampling source receives the same X and Y bindings plus the aggregate functions
			// used to combine sampled values.
			return new ScatterSeriesSamplingDataSource(chartDataSource, this)
			{
				XValueBinding = this.XValueBinding,
				YValueBinding = this.YValueBinding,
				XValueAggregateFunction = base.GetXValueAggregateFunction(),
				YValueAggregateFunction = base.GetYValueAggregateFunction()
			};
		}
		internal override IShape CreateDefaultDataPointVisual()
		{
			if (base.UseShapeBatching)
			{
				return this.sharedRenderTarget.CreateEllipseBatch();
			}
			return this.sharedRenderTarget.CreateEllipse();
		}
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			switch (AutomationManager.AutomationMode)
			{
			case AutomationMode.Disabled:
				return null;
			case AutomationMode.Embedded:
				return base.OnCreateAutomationPeer();
			}
			return new ScatterPointSeriesAutomationPeer(this);
		}
		private static void OnPointSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ScatterPointSeries scatterPointSeries = d as ScatterPointSeries;
			scatterPointSeries.InvalidatePointsSize();
		}
		private static void OnRenderModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ScatterPointSeries).OnRenderModeChanged();
		}
		private void OnRenderModeChanged()
		{
			// While RenderOptions is non-null it takes precedence, and RenderMode changes are
			// ignored.
			if (base.RenderOptions != null)
			{
				return;
			}
			ChartRenderOptions oldRenderOptions = this.renderOptions;
			// Full maps to XAML render options; any other mode maps to bitmap render options.
			if (this.RenderMode == SeriesRenderMode.Full)
			{
				this.renderOptions = new XamlRenderOptions();
			}
			else
			{
				this.renderOptions = new BitmapRenderOptions();
			}
			// The previous options are passed along so the base can respond to the switch.
			base.OnRenderOptionsChanged(oldRenderOptions, this.renderOptions);
		}
	}
}
