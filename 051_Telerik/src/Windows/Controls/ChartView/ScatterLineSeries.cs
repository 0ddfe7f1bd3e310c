/*
 * Adds a connecting line to a scatter point series. A stroked renderer, chosen by the overridable
 * CreateRenderer, builds the line geometry from the series model. When a render target is
 * attached, a path shape is created, seeded with the current Stroke, StrokeThickness,
 * StrokeShapeStyle and DashArray, and given the renderer's geometry. Each UI update refreshes the
 * renderer and reassigns its geometry to the path. The property change callbacks forward new
 * values to the path but do nothing before it exists, so values set earlier reach it only through
 * the attach step.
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
	
	public class ScatterLineSeries : ScatterPointSeries, IStrokedSeries
	{
		public static readonly DependencyProperty StrokeProperty;
		public static readonly DependencyProperty StrokeThicknessProperty;
		public static readonly DependencyProperty StrokeShapeStyleProperty;
		public static readonly DependencyProperty DashArrayProperty;
		/// <summary>
		/// Produces strokeShapeGeometry, which OnRenderTargetAttached and OnRendererUpdated copy
		/// into strokeShape.
		/// </summary>
		internal StrokedSeriesRenderer strokedRenderer;
		/// <summary>
		/// Null until a render target is attached. UpdateLegendBrushes, ApplyPaletteCore and
		/// OnRendererUpdated dereference it without a check, so they assume attachment has already
		/// happened.
		/// </summary>
		internal IPath strokeShape;
		internal override void UpdateLegendBrushes()
		{
			// The line's stroke brush serves as both the fill and the stroke of the legend marker.
			LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.strokeShape.Stroke, this.strokeShape.Stroke);
		}
		static ScatterLineSeries()
		{
			ScatterLineSeries.StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(ScatterLineSeries), new PropertyMetadata(null, new PropertyChangedCallback(ScatterLineSeries.OnStrokeChanged)));
			ScatterLineSeries.StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ScatterLineSeries), new PropertyMetadata(0.0, new PropertyChangedCallback(ScatterLineSeries.OnStrokeThicknessChanged)));
			ScatterLineSeries.StrokeShapeStyleProperty = DependencyProperty.Register("StrokeShapeStyle", typeof(Style), typeof(ScatterLineSeries), new PropertyMetadata(new PropertyChangedCallback(ScatterLineSeries.OnStrokeShapeStylePropertyChanged)));
			ScatterLineSeries.DashArrayProperty = DependencyProperty.Register("DashArray", typeof(DoubleCollection), typeof(ScatterLineSeries), new PropertyMetadata(null, new PropertyChangedCallback(ScatterLineSeries.OnDashArrayChanged)));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterLineSeries), new FrameworkPropertyMetadata(typeof(ScatterLineSeries)));
		}
		
		public ScatterLineSeries()
		{
			// CreateRenderer is virtual, so a derived override runs here before the derived
			// constructor's body; overrides must not depend on derived instance state. Model is
			// already available because the base constructor creates it first.
			this.strokedRenderer = this.CreateRenderer();
			this.strokedRenderer.model = this.Model;
		}
		
		bool IStrokedSeries.IsStrokeSetLocally
		{
			get
			{
				return this.IsLocalValueSet(ScatterLineSeries.StrokeProperty);
			}
		}
		
		public Brush Stroke
		{
			get
			{
				return base.GetValue(ScatterLineSeries.StrokeProperty) as Brush;
			}
			set
			{
				base.SetValue(ScatterLineSeries.StrokeProperty, value);
			}
		}
		
		public double StrokeThickness
		{
			get
			{
				return (double)base.GetValue(ScatterLineSeries.StrokeThicknessProperty);
			}
			set
			{
				base.SetValue(ScatterLineSeries.StrokeThicknessProperty, value);
			}
		}
		
		public Style StrokeShapeStyle
		{
			get
			{
				return (Style)base.GetValue(ScatterLineSeries.StrokeShapeStyleProperty);
			}
			set
			{
				base.SetValue(ScatterLineSeries.StrokeShapeStyleProperty, value);
			}
		}
		
		public DoubleCollection DashArray
		{
			get
			{
				return base.GetValue(ScatterLineSeries.DashArrayProperty) as DoubleCollection;
			}
			set
			{
				base.SetValue(ScatterLineSeries.DashArrayProperty, value);
			}
		}
		
		internal override string Family
		{
			get
			{
				return "Line";
			}
		}
		
		internal override bool SupportsDefaultVisuals
		{
			get
			{
				// Default point visuals are supported only when a default visual style or a style
				// selector has been cached.
				return this.defaultVisualStyleCache != null || this.defaultVisualStyleSelectorCache != null;
			}
		}
		internal override IShape CreateDefaultDataPointVisual()
		{
			if (base.UseShapeBatching)
			{
				return this.sharedRenderTarget.CreateEllipseBatch();
			}
			return this.sharedRenderTarget.CreateEllipse();
		}
		internal override void UpdateUICore(ChartLayoutContext context)
		{
			base.UpdateUICore(context);
			this.strokedRenderer.Update();
			this.OnRendererUpdated();
		}
		internal override double GetDistanceToPoint(global::System.Windows.Point dataPointLocation, global::System.Windows.Point tapLocation)
		{
			// Falls back to a vertical plot direction when the model carries no value.
			AxisPlotDirection typedValue = this.Model.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical);
			// With a vertical plot direction only the horizontal distance counts. For example, a
			// point at (13, 0) and a tap at (10, 50) give 3.
			if (typedValue == AxisPlotDirection.Vertical)
			{
				return Math.Abs(tapLocation.X - dataPointLocation.X);
			}
			return Math.Abs(tapLocation.Y - dataPointLocation.Y);
		}
		internal override void ApplyPaletteCore()
		{
			base.ApplyPaletteCore();
			// A non-null Stroke takes precedence over the palette, leaving the path's brush as set
			// by the Stroke callback or the attach step.
			if (this.Stroke != null)
			{
				return;
			}
			PaletteEntry? paletteEntry = this.GetPaletteEntry(base.GetPalette());
			if (paletteEntry != null)
			{
				this.strokeShape.Stroke = paletteEntry.Value.Stroke;
				return;
			}
			if (this.Stroke != null)
			{
				this.strokeShape.Stroke = this.Stroke;
				return;
			}
			// With no Stroke and no palette entry, the path's stroke is cleared so it falls back
			// to its default or styled value.
			this.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
		}
		internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
		{
			base.OnRenderTargetAttached(renderTarget);
			this.strokeShape = renderTarget.CreatePath();
			this.strokeShape.Stroke = this.Stroke;
			this.strokeShape.UpdateStrokeDashArray(this.DashArray);
			// Zero is treated as unset, so the path keeps its default or styled thickness; the
			// change callback likewise clears the value for zero.
			if (this.StrokeThickness != 0.0)
			{
				this.strokeShape.StrokeThickness = this.StrokeThickness;
			}
			this.strokeShape.Style = this.StrokeShapeStyle;
			this.strokeShape.Data = this.strokedRenderer.strokeShapeGeometry;
			renderTarget.AddChild(this, this.strokeShape);
		}
		internal virtual void OnRendererUpdated()
		{
			this.strokeShape.Data = this.strokedRenderer.strokeShapeGeometry;
		}
		internal virtual StrokedSeriesRenderer CreateRenderer()
		{
			return new LineRenderer();
		}
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Disabled mode exposes no peer, Embedded mode uses the base series' peer, and every
			// other mode gets a peer specific to this series.
			switch (AutomationManager.AutomationMode)
			{
			case AutomationMode.Disabled:
				return null;
			case AutomationMode.Embedded:
				return base.OnCreateAutomationPeer();
			}
			return new ScatterLineSeriesAutomationPeer(this);
		}
		private static void OnStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ScatterLineSeries scatterLineSeries = d as ScatterLineSeries;
			if (scatterLineSeries.strokeShape == null)
			{
				return;
			}
			Brush brush = (Brush)e.NewValue;
			if (brush != null)
			{
				scatterLineSeries.strokeShape.Stroke = brush;
			}
			else
			{
				scatterLineSeries.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
			}
			// Re-running the palette lets the palette stroke return after a local Stroke is
			// cleared.
			if (scatterLineSeries.isPaletteApplied)
			{
				scatterLineSeries.UpdatePalette(true);
			}
		}
		private static void OnStrokeThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ScatterLineSeries scatterLineSeries = d as ScatterLineSeries;
			if (scatterLineSeries.strokeShape == null)
			{
				return;
			}
			double thickness = (double)e.NewValue;
			if (thickness != 0.0)
			{
				scatterLineSeries.strokeShape.StrokeThickness = thickness;
				return;
			}
			scatterLineSeries.strokeShape.ClearValue(ShapePropertyKeys.StrokeThicknessPropertyKey);
		}
		private static void OnStrokeShapeStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
		{
			ScatterLineSeries scatterLineSeries = target as ScatterLineSeries;
			if (scatterLineSeries.strokeShape == null)
			{
				return;
			}
			scatterLineSeries.strokeShape.Style = (Style)args.NewValue;
			// Invalidates the palette after the style changes, so palette brushes are evaluated
			// again.
			scatterLineSeries.InvalidatePalette();
		}
		private static void OnDashArrayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ScatterLineSeries scatterLineSeries = d as ScatterLineSeries;
			if (scatterLineSeries.strokeShape == null)
			{
				return;
			}
			scatterLineSeries.strokeShape.UpdateStrokeDashArray(e.NewValue as DoubleCollection);
		}
	}
}
