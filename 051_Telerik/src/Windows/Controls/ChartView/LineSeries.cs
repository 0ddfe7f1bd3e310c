/*
 * Draws a categorical series as a line, with a LineRenderer producing the geometry. It also keeps
 * a legacy RenderMode switch. When RenderMode changes and no explicit RenderOptions is set, the
 * change handler replaces the internal render options with XAML or bitmap options and reports the
 * swap through OnRenderOptionsChanged. The legend marker takes its colour from the line's stroke
 * brush, and the automation peer depends on the global automation mode.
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
    public class LineSeries : CategoricalStrokedSeries
    {
        /// <summary>
        /// Defaults to Full, which OnRenderModeChanged maps to XamlRenderOptions; any other mode
        /// maps to BitmapRenderOptions.
        /// </summary>
        public static readonly DependencyProperty RenderModeProperty = DependencyProperty.Register("RenderMode", typeof(SeriesRenderMode), typeof(LineSeries), new PropertyMetadata(SeriesRenderMode.Full, OnRenderModePropertyChanged));

        internal override void UpdateLegendBrushes()
        {
            // Passes the stroke brush as both fill and stroke, so the legend marker is a solid
            // swatch of the line colour.
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.strokeShape.Stroke, this.strokeShape.Stroke);
        }
        static LineSeries()
        {
            // Makes the default template lookup use the LineSeries key rather than the base type's
            // key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LineSeries), new FrameworkPropertyMetadata(typeof(LineSeries)));
        }

        public LineSeries()
        {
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
		internal override string Family
		{
			get
			{
				return "Line";
			}
		}
		
		internal override StrokedSeriesRenderer CreateRenderer()
		{
			return new LineRenderer();
		}
				protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Disabled yields no peer at all, Basic falls back to the base peer, and every other
			// mode gets a LineSeriesAutomationPeer.
			switch (AutomationManager.AutomationMode)
			{
				case AutomationMode.Disabled:
					return null;
				case AutomationMode.Basic:
					return base.OnCreateAutomationPeer();
				default:
					{
						return new LineSeriesAutomationPeer(this);
					}
			}
		}		private static void OnRenderModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            LineSeries series = sender as LineSeries;
            series.OnRenderModeChanged();
        }

        private void OnRenderModeChanged()
        {
            // An explicitly assigned RenderOptions takes precedence, so RenderMode has no effect
            // while RenderOptions is non-null.
            if (this.RenderOptions != null)
            {
                return;
            }

            // The previous options are captured before replacement so OnRenderOptionsChanged
            // receives both values; for example, switching Full to Bitmap reports the old
            // XamlRenderOptions alongside the new BitmapRenderOptions.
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
        }	}
}
