/*
 * Draws a categorical series as one ellipse per data point, taken from the shared render target as
 * a batched or individual shape depending on UseShapeBatching. The series owns a PointSeriesModel,
 * created in the constructor and exposed through Model. PointSize sets the default visual size,
 * and changing it invalidates the point sizes. The legacy RenderMode switches between XAML and
 * bitmap render options, but only while RenderOptions is unset. The LegendSettings change callback
 * mirrors the value into a cached field, which both the public getter and the internal legend hook
 * read. Legend brushes come from the palette entry or, failing that, from a representative visual.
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
    public class PointSeries : CategoricalSeries
    {
        /// <summary>
        /// Defaults to Full, which OnRenderModeChanged maps to XamlRenderOptions; other modes map
        /// to BitmapRenderOptions.
        /// </summary>
        public static readonly DependencyProperty RenderModeProperty = DependencyProperty.Register("RenderMode", typeof(SeriesRenderMode), typeof(PointSeries), new PropertyMetadata(SeriesRenderMode.Full, OnRenderModePropertyChanged));
        /// <summary>
        /// Defaults to 10 by 10; each change calls InvalidatePointsSize so the drawn points pick up
        /// the new size.
        /// </summary>
        public static readonly DependencyProperty PointSizeProperty = DependencyProperty.Register("PointSize", typeof(Size), typeof(PointSeries), new PropertyMetadata(new Size(10, 10), OnPointSizeChanged));

        static PointSeries()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PointSeries), new FrameworkPropertyMetadata(typeof(PointSeries)));
        }

        public PointSeries()
        {
            // The model is created here, so Model is non-null for the whole life of the series.
            this.model = new PointSeriesModel();
        }
                [Obsolete("This property is obsolete and will be removed. Use RenderOptions property instead.")]
        public SeriesRenderMode RenderMode
        {
            get
            {
                return (SeriesRenderMode)this.GetValue(RenderModeProperty);
            }
            set
            {
                this.SetValue(RenderModeProperty, value);
            }
        }

		
		public Size PointSize
        {
            get
            {
                return (Size)this.GetValue(PointSizeProperty);
            }
            set
            {
                this.SetValue(PointSizeProperty, value);
            }
        }			
		internal override ChartSeriesModel Model
        {
            get
            {
                return this.model;
            }
        }
		/// <summary>
		/// True means the series builds its own ellipse visuals through
		/// CreateDefaultDataPointVisual.
		/// </summary>
		internal override bool SupportsDefaultVisuals
		{
			get
			{
				return true;
			}
		}
				/// <summary>
				/// Allows the batched ellipse path in CreateDefaultDataPointVisual to be taken.
				/// </summary>
				internal override bool SupportsShapeBatching
		{
			get
			{
				return true;
			}
		}
		
		internal override RadSize DefaultVisualSize
		{
			get
			{
				// Converts the WPF Size into a RadSize; with the default PointSize this yields 10
				// by 10.
				Size size = this.PointSize;
				return new RadSize(size.Width, this.PointSize.Height);
			}
		}		
		internal override string Family
		{
			get
			{
				return "Point";
			}
		}		internal override IShape CreateDefaultDataPointVisual()
		{
			// With batching, ellipses come from the shared target's batch factory; otherwise each
			// point gets its own ellipse.
			if (this.UseShapeBatching)
			{
				return this.sharedRenderTarget.CreateEllipseBatch();
			}
			return this.sharedRenderTarget.CreateEllipse();
        }
				protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Disabled yields no peer, Basic uses the base peer, and any other mode gets a
			// PointSeriesAutomationPeer.
			switch (AutomationManager.AutomationMode)
			{
				case AutomationMode.Disabled:
					return null;
				case AutomationMode.Basic:
					return base.OnCreateAutomationPeer();
				default:
					{
						return new PointSeriesAutomationPeer(this);
					}
			}
		}		private static void OnRenderModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PointSeries series = sender as PointSeries;
            series.OnRenderModeChanged();
        }

        private static void OnPointSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PointSeries pointSeries = d as PointSeries;
            pointSeries.InvalidatePointsSize();
        }

        private void OnRenderModeChanged()
        {
            // An explicitly set RenderOptions wins, so RenderMode changes are ignored while it is
            // non-null.
            if (this.RenderOptions != null)
            {
                return;
            }

            // Kept so OnRenderOptionsChanged gets both the replaced options and the new ones.
            ChartRenderOptions oldValue = this.renderOptions;
            if (this.RenderMode == SeriesRenderMode.Full)
            {
                this.renderOptions = new XamlRenderOptions();
            }
            else
            {
                this.renderOptions = new BitmapRenderOptions();
            }

            this.OnRenderOptionsChanged(oldValue, this.renderOptions);
        }

        /// <summary>
        /// Backing store for Model, assigned once in the constructor.
        /// </summary>
        internal PointSeriesModel model;

		/// <summary>
		/// Has no metadata default, so the property and its cache both start as null.
		/// </summary>
		public static readonly DependencyProperty LegendSettingsProperty = DependencyProperty.Register("LegendSettings", typeof(SeriesLegendSettings), typeof(PointSeries), new PropertyMetadata(OnLegendSettingsChanged));
		/// <summary>
		/// Written only by OnLegendSettingsChanged, so it always holds the last value that reached
		/// the change callback.
		/// </summary>
		private SeriesLegendSettings legendSettingsCache;
		
		public SeriesLegendSettings LegendSettings
		{
			get
			{
				// Reads the cache instead of calling GetValue; after every change callback the two
				// agree.
				return this.legendSettingsCache;
			}
			set
			{
				this.SetValue(LegendSettingsProperty, value);
			}
		}
		
		internal override ChartLegendSettings LegendSettingsInternal
		{
			get
			{
				return this.legendSettingsCache;
			}
		}
		
		private static void OnLegendSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Returns early when the old and new values are the same reference, so listeners are
			// not notified again.
			if (e.OldValue == e.NewValue)
			{
				return;
			}
			PointSeries series = d as PointSeries;
			// The cache is updated before notifying, so code that reads LegendSettingsInternal
			// during the notification already sees the new settings.
			series.legendSettingsCache = e.NewValue as SeriesLegendSettings;
			series.OnLegendSettingsChanged(e.OldValue as SeriesLegendSettings, series.legendSettingsCache);
		}

		internal override void UpdateLegendBrushes()
        {
            // A palette entry supplies the marker's fill and stroke directly.
            PaletteEntry? paletteEntry = this.GetPaletteEntry(this.GetPalette());
            if (paletteEntry != null)
            {
                LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, paletteEntry.Value.Fill, paletteEntry.Value.Stroke);
                return;
            }
			// Without a palette entry, the brushes of a representative visual are used; if none is
			// available the legend stays as it is.
			IShape visual = GetBestVisualForLegendMarkerBrushes();
			
			if (visual != null)
			{
				this.UpdateLegendMarkerFillAndStrokeFromDefaultVisual(visual);
			}
		}
		
		private void UpdateLegendMarkerFillAndStrokeFromDefaultVisual(IShape visual)
		{
			Brush fill = visual.Fill;
			Brush stroke = visual.Stroke;
			LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, fill, stroke);
        }	}
}
