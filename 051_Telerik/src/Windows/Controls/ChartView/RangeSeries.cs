/*
 * Draws a range series as two paths, a filled area and a stroke, whose geometries come from a
 * RangeRenderer. The constructor creates the renderer through the virtual CreateRenderer and binds
 * it to the model. Attaching a render target creates both paths, styles them from the current
 * property values and gives them the renderer's geometries. Each UI update reruns the renderer and
 * reassigns the geometries through OnRendererUpdated. Change callbacks push new brushes,
 * thickness, styles and dash arrays to the paths once they exist. Palette brushes are applied only
 * where Fill or Stroke is left unset.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{       
	using Charting = global::Telerik.Charting;

	public class RangeSeries : RangeSeriesBase, IStrokedSeries, IFilledSeries
	{
		/// <summary>
		/// A null Fill, the default, lets the palette supply the area brush.
		/// </summary>
		public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(RangeSeries), new PropertyMetadata(null, OnFillChanged));
		public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(RangeSeries), new PropertyMetadata(null, OnStrokeChanged));
		/// <summary>
		/// The default of 0 means the path's own thickness is left untouched; only nonzero values
		/// are pushed to the stroke path.
		/// </summary>
		public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(RangeSeries), new PropertyMetadata(0d, OnStrokeThicknessChanged));		public static readonly DependencyProperty StrokeShapeStyleProperty = DependencyProperty.Register("StrokeShapeStyle", typeof(Style), typeof(RangeSeries), new PropertyMetadata(OnStrokeShapeStylePropertyChanged));
        /// <summary>
        /// A null DashArray, the default, is passed to the stroke path as is.
        /// </summary>
        public static readonly DependencyProperty DashArrayProperty = DependencyProperty.Register("DashArray", typeof(DoubleCollection), typeof(RangeSeries), new PropertyMetadata(null, OnDashArrayChanged));      		public static readonly DependencyProperty AreaShapeStyleProperty = DependencyProperty.Register("AreaShapeStyle", typeof(Style), typeof(RangeSeries), new PropertyMetadata(OnAreaShapeStylePropertyChanged));
		
		/// <summary>
		/// Created in the constructor; holds the stroke mode and the area and stroke geometries
		/// that the paths display.
		/// </summary>
		internal RangeRenderer rangeRenderer;
		/// <summary>
		/// Null until OnRenderTargetAttached runs, which is why the change callbacks check it
		/// before use.
		/// </summary>
		internal IPath areaShape;
		internal IPath strokeShape;
            internal override void UpdateLegendBrushes()
        {
            // Reads the brushes actually on the paths, so the legend reflects either explicit
            // values or palette brushes.
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.areaShape.Fill, this.strokeShape.Stroke);
        }
				
		static RangeSeries()
		{
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RangeSeries), new FrameworkPropertyMetadata(typeof(RangeSeries)));
		}
				
		public RangeSeries()
		{
			// The renderer is created first and then given the model; subclasses pick a different
			// renderer by overriding CreateRenderer.
			this.rangeRenderer = this.CreateRenderer();
			this.rangeRenderer.model = this.Model;
		}

		public Brush Fill
		{
			get
			{
				return this.GetValue(FillProperty) as Brush;										
			}
			set
			{
				this.SetValue(FillProperty, value);
			}
		}

		/// <summary>
		/// True only when Fill holds a local value, not when it comes from a style or the default.
		/// </summary>
		bool IFilledSeries.IsFillSetLocally
		{
			get
			{
				return this.IsLocalValueSet(FillProperty);
			}
		}		bool IStrokedSeries.IsStrokeSetLocally
		{
			get
			{
				return this.IsLocalValueSet(StrokeProperty);
			}
		}
		
		public Brush Stroke
		{
			get
			{
				return this.GetValue(StrokeProperty) as Brush;
			}
			set
			{
				this.SetValue(StrokeProperty, value);
			}
		}

		public double StrokeThickness
		{
			get
			{
				return (double)this.GetValue(StrokeThicknessProperty);
			}
			set
			{
				this.SetValue(StrokeThicknessProperty, value);
			}
		}
		
		public Style StrokeShapeStyle
		{
			get
			{
				return (Style)this.GetValue(StrokeShapeStyleProperty);
			}
			set
			{
				this.SetValue(StrokeShapeStyleProperty, value);
			}
		}
        
		public DoubleCollection DashArray
		{
			get
			{
				return this.GetValue(DashArrayProperty) as DoubleCollection;
			}
			set
			{
				this.SetValue(DashArrayProperty, value);
			}
		}		public RangeSeriesStrokeMode StrokeMode
		{
			get
			{
				// StrokeMode is not a dependency property; its value lives on the renderer.
				return this.rangeRenderer.rangeStrokeMode;
			}
			set
			{
				// Setting the current value again returns without invalidating the series.
				if (this.rangeRenderer.rangeStrokeMode == value)
				{
					return;
				}

				this.rangeRenderer.rangeStrokeMode = value;
				this.Invalidate();
			}
		}
		
		public Style AreaShapeStyle
		{
			get
			{
				return (Style)this.GetValue(AreaShapeStyleProperty);
			}
			set
			{
				this.SetValue(AreaShapeStyleProperty, value);
			}
		}
		
		internal override string Family
		{
			get
			{
				return "Area";
			}
		}

		internal override Charting.RangeSeriesBaseModel CreateModel()
		{
			return new Charting.RangeSeriesBaseModel();
		}
        
		internal override void ApplyPaletteCore()
		{
			// The base palette step runs first; then the same entry, which may be null, is offered
			// to both paths.
			base.ApplyPaletteCore();
			PaletteEntry? paletteEntry = this.GetPaletteEntry(this.GetPalette());
			this.ApplyPaletteToStrokeShape(paletteEntry);
			this.ApplyPaletteToAreaShape(paletteEntry);
		}
		
		internal override void UpdateUICore(ChartLayoutContext context)
		{
			// The base update runs first, then the renderer recomputes its geometries, and finally
			// the paths are pointed at the results.
			base.UpdateUICore(context);
			this.rangeRenderer.Update();
			this.OnRendererUpdated();
		}        
		
		internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
		{
			base.OnRenderTargetAttached(renderTarget);
			this.strokeShape = renderTarget.CreatePath();
			this.strokeShape.Stroke = this.Stroke;
			this.strokeShape.UpdateStrokeDashArray(this.DashArray);

			// A thickness of 0 leaves the path at its default rather than drawing a zero-width
			// stroke.
			if (this.StrokeThickness != 0)
			{
				this.strokeShape.StrokeThickness = this.StrokeThickness;
			}
			this.strokeShape.Style = this.StrokeShapeStyle;
			// This assignment only covers the initial geometry; OnRendererUpdated reassigns it
			// after every renderer update.
			this.strokeShape.Data = this.rangeRenderer.strokeShapeGeometry;

			this.areaShape = renderTarget.CreatePath();
			this.areaShape.Fill = this.Fill;
			this.areaShape.Style = this.AreaShapeStyle;
			this.areaShape.Data = this.rangeRenderer.filledAreaGeometry;
			// A z-index of -20 places the area behind the stroke path and any children with higher
			// z-index.
			this.areaShape.ZIndex = -20;

			// Both paths are registered with the render target under this series as owner.
			renderTarget.AddChild(this, this.strokeShape);
			renderTarget.AddChild(this, this.areaShape);
		}
		
		internal virtual void OnRendererUpdated()
		{
			// Keeps both paths pointed at the renderer's current geometries after each Update.
			this.areaShape.Data = this.rangeRenderer.filledAreaGeometry;
			this.strokeShape.Data = this.rangeRenderer.strokeShapeGeometry;
		}

		internal virtual RangeRenderer CreateRenderer()
		{
			return new RangeRenderer();
		}

		private static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RangeSeries series = d as RangeSeries;
			// Before a render target is attached there is no path; the value is picked up later in
			// OnRenderTargetAttached.
			if (series.areaShape == null)
			{
				return;
			}

			Brush newFill = (Brush)e.NewValue;
			// A null brush clears the local fill on the path instead of setting it to null.
			if (newFill != null)
			{
				series.areaShape.Fill = newFill;
			}
			else
			{
				series.areaShape.ClearValue(ShapePropertyKeys.FillPropertyKey);
			}

			// When a palette is in use it is refreshed, so clearing Fill lets
			// ApplyPaletteToAreaShape supply the palette fill again.
			if (series.isPaletteApplied)
			{
				series.UpdatePalette(true);
			}
		}

		private static void OnStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RangeSeries series = d as RangeSeries;
			if (series.strokeShape == null)
			{
				return;
			}

			// A null brush clears the local stroke on the path; a palette in use is then
			// refreshed.
			Brush newStroke = (Brush)e.NewValue;
			if (newStroke != null)
			{
				series.strokeShape.Stroke = newStroke;
			}
			else
			{
				series.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
			}

			if (series.isPaletteApplied)
			{
				series.UpdatePalette(true);
			}
		}

		private static void OnStrokeThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RangeSeries series = d as RangeSeries;
			if (series.strokeShape == null)
			{
				return;
			}
			double strokeThickness = (double)e.NewValue;
			// 0 clears the path's local thickness, matching the rule used when the path is first
			// created.
			if (strokeThickness != 0)
			{
				series.strokeShape.StrokeThickness = strokeThickness;
			}
			else
			{
				series.strokeShape.ClearValue(ShapePropertyKeys.StrokeThicknessPropertyKey);
			}
		}		private static void OnStrokeShapeStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
		{
			RangeSeries source = target as RangeSeries;
			if (source.strokeShape == null)
			{
				return;
			}
			// The new style replaces the old one, and the palette is invalidated so its brushes
			// are applied again.
			source.strokeShape.Style = args.NewValue as Style;
			source.InvalidatePalette();
		}
		
		private static void OnDashArrayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{			RangeSeries series = d as RangeSeries;			if (series.strokeShape == null)
			{
				return;
            }
            // Does nothing until the stroke path exists; afterwards a null collection is passed on
            // as is.
            series.strokeShape.UpdateStrokeDashArray(e.NewValue as DoubleCollection);
		}		private static void OnAreaShapeStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
		{
			RangeSeries source = target as RangeSeries;
			if (source.areaShape == null)
			{
				return;
			}
			source.areaShape.Style = args.NewValue as Style;
			source.InvalidatePalette();
		}

		private void ApplyPaletteToStrokeShape(PaletteEntry? entry)
		{
			// An explicit Stroke always wins. Otherwise a palette entry supplies the stroke, and
			// with no entry the local stroke is cleared; for example, a null Stroke with an entry
			// gives the path entry.Value.Stroke.
			if (this.Stroke != null)
			{
				return;
			}
			
			if (entry != null)
			{
				this.strokeShape.Stroke = entry.Value.Stroke;
			}
			else if (this.Stroke != null)
			{
				this.strokeShape.Stroke = this.Stroke;
			}
			else
			{
				this.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
			}
		}

		private void ApplyPaletteToAreaShape(PaletteEntry? entry)
		{
			// Same rule as for the stroke: an explicit Fill is never overridden, a palette entry
			// supplies the fill, and otherwise the local fill is cleared.
			if (this.Fill != null) return;
			if (entry != null)
			{
				this.areaShape.Fill = entry.Value.Fill;
			}
			else if (this.Fill != null)
			{
				this.areaShape.Fill = this.Fill;
			}
			else
			{
				this.areaShape.ClearValue(ShapePropertyKeys.FillPropertyKey);
			}
		}
	}
}
