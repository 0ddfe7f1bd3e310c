using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
	/// <summary>
	/// A scatter line series that fills the area between its line and the plot base; the area shape takes its Fill,
	/// else the fill of the palette.
	/// </summary>
	public class ScatterAreaSeries : ScatterLineSeries, IFilledSeries
	{
		public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(ScatterAreaSeries), new PropertyMetadata(null, OnFillChanged));

		internal IPath areaShape;

		static ScatterAreaSeries()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterAreaSeries), new FrameworkPropertyMetadata(typeof(ScatterAreaSeries)));
		}

		bool IFilledSeries.IsFillSetLocally
		{
			get
			{
				return this.IsLocalValueSet(FillProperty);
			}
		}

		public Brush Fill
		{
			get
			{
				return (Brush)this.GetValue(FillProperty);
			}
			set
			{
				this.SetValue(FillProperty, value);
			}
		}

		internal override void ApplyPaletteCore()
		{
			base.ApplyPaletteCore();
			this.ApplyPaletteBrush(this.areaShape, this.Fill, true);
		}

		internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
		{
			base.OnRenderTargetAttached(renderTarget);
			this.areaShape = renderTarget.CreatePath();
			this.areaShape.Fill = this.Fill;
			this.areaShape.Data = ((AreaRenderer)this.strokedRenderer).filledAreaGeometry;
			this.areaShape.ZIndex = DefaultAreaShapeZIndex;
			renderTarget.AddChild(this, this.areaShape);
		}

		internal override void OnRendererUpdated()
		{
			base.OnRendererUpdated();
			this.areaShape.Data = ((AreaRenderer)this.strokedRenderer).filledAreaGeometry;
		}

		internal override StrokedSeriesRenderer CreateRenderer()
		{
			return new AreaRenderer();
		}

		internal override void UpdateLegendBrushes()
		{
			LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.areaShape.Fill, this.strokeShape.Stroke);
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			if (AutomationManager.AutomationMode == AutomationMode.Disabled)
			{
				return null;
			}
			return new ScatterAreaSeriesAutomationPeer(this);
		}

		private static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ScatterAreaSeries series = (ScatterAreaSeries)d;
			series.OnShapeBrushChanged(series.areaShape, (Brush)e.NewValue, true);
		}
	}
}
