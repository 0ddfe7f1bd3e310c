using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a series that visualizes the data points on the chart as a continuous line connecting the points.
    /// </summary>
    public class PolarLineSeries : PolarPointSeries, IStrokedSeries
    {
        /// <summary>
        /// Identifies the <see cref="Stroke"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(PolarLineSeries),
                new PropertyMetadata(null, OnStrokeChanged));

        /// <summary>
        /// Identifies the <see cref="StrokeThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(PolarLineSeries),
                new PropertyMetadata(0d, OnStrokeThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="ShapeStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShapeStyleProperty =
           DependencyProperty.Register("ShapeStyle", typeof(Style), typeof(PolarLineSeries), new PropertyMetadata(OnShapeStylePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="DashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DashArrayProperty =
            DependencyProperty.Register("DashArray", typeof(DoubleCollection), typeof(PolarLineSeries),
                new PropertyMetadata(null, OnDashArrayChanged));

        /// <summary>
        /// Created in the constructor through the virtual CreateRenderer, so a derived series can
        /// supply its own renderer type. AutoSortPoints and IsClosed cast it to RadialLineRenderer,
        /// so any override of CreateRenderer must return that type or a subclass of it.
        /// </summary>
        internal StrokedSeriesRenderer radialRenderer;
        /// <summary>
        /// Stays null until a render target is attached. The property change callbacks check for
        /// null, and the values are copied onto the shape when it is created.
        /// </summary>
        internal IPath strokeShape;

        static PolarLineSeries()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PolarLineSeries), new FrameworkPropertyMetadata(typeof(PolarLineSeries)));
        }

        /// <summary>
        /// Only a local value counts here. A stroke that comes from a style or from the palette
        /// does not.
        /// </summary>
        bool IStrokedSeries.IsStrokeSetLocally
        {
            get
            {
                return this.IsLocalValueSet(StrokeProperty);
            }
        }

        /// <summary>
        /// Gets or sets whether the series will sort the data points into an ascending order according to the Value and Angle properties.
        /// This property is suitable for series that accept data from different sources, whose order of addition to the CLR collection is not predetermined.
        /// </summary>
        public virtual bool AutoSortPoints
        {
            // The value is kept on the renderer instead of in a dependency property, so it cannot
            // be bound or styled.
            get
            {
                return ((radialRenderer as RadialLineRenderer).autoSortPoints);
            }
            set
            {
                (radialRenderer as RadialLineRenderer).autoSortPoints = value;
                // Invalidate so that the next update sorts again, or stops sorting, with the new
                // setting.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this series should be a closed path and form a polygon.
        /// </summary>
        /// <value>Default value is False.</value>
        public virtual bool IsClosed
        {
            get
            {
                return (radialRenderer as RadialLineRenderer).isClosed;
            }
            set
            {
                (radialRenderer as RadialLineRenderer).isClosed = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Brush" /> that paints the stroke of the connecting line.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the thickness of the stroke of the connecting line.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the ShapeStyle
        /// </summary>
        public Style ShapeStyle
        {
            get
            {
                return (Style)this.GetValue(ShapeStyleProperty);
            }
            set
            {
                this.SetValue(ShapeStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a collection of Double values that indicates whether the connecting line is dashed and specifies the pattern of dashes and gaps that's used to outline the connecting line.
        /// </summary>
        /// <value>Default is null.</value>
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
        }

        internal override string Family
        {
            get
            {
                return "Line";
            }
        }

        /// <summary>
        /// CreateRenderer is virtual and runs before any derived constructor body, so an override
        /// must not rely on fields that a derived constructor sets.
        /// </summary>
        public PolarLineSeries()
        {
            this.radialRenderer = this.CreateRenderer();
            this.radialRenderer.model = this.Model;
        }

        internal override bool SupportsDefaultVisuals
        {
            get
            {
                // Default visuals count as supported only when a default visual style or a style
                // selector has been cached.
                return this.defaultVisualStyleCache != null || this.defaultVisualStyleSelectorCache != null;
            }
        }

        internal override void UpdateLegendBrushes()
        {
            // The line has no fill, so the stroke brush is used for both the fill and the stroke
            // of the legend marker.
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.strokeShape.Stroke, this.strokeShape.Stroke);
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            base.UpdateUICore(context);
            // The renderer rebuilds its geometry after the base layout pass. OnRendererUpdated
            // then gives the new geometry to the shape.
            this.radialRenderer.Update();
            this.OnRendererUpdated();
        }

        internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
            base.OnRenderTargetAttached(renderTarget);

            this.strokeShape = renderTarget.CreatePath();

            this.strokeShape.Stroke = this.Stroke;
            this.strokeShape.UpdateStrokeDashArray(this.DashArray);
            // A thickness of 0 is the default and means "not set". Leaving the shape untouched
            // lets ShapeStyle or the shape defaults supply the thickness.
            if (this.StrokeThickness != 0)
            {
                this.strokeShape.StrokeThickness = this.StrokeThickness;
            }

            // Stroke and thickness were set above as local values, and local values win over
            // setters in ShapeStyle.
            this.strokeShape.Style = this.ShapeStyle;
            this.strokeShape.Data = this.radialRenderer.strokeShapeGeometry;

            renderTarget.AddChild(this, this.strokeShape);
        }

        /// <summary>
        /// Runs after every renderer update. It assumes strokeShape already exists, which is true
        /// only once a render target is attached.
        /// </summary>
        internal virtual void OnRendererUpdated()
        {
            this.strokeShape.Data = this.radialRenderer.strokeShapeGeometry;
        }

        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();

            // An explicit Stroke always wins. The palette only supplies a stroke when none has
            // been set.
            if (this.Stroke != null)
            {
                return;
            }

            PaletteEntry? paletteEntry = this.GetPaletteEntry(this.GetPalette());

            if (paletteEntry.HasValue)
            {
                this.strokeShape.Stroke = paletteEntry.Value.Stroke;
            }
            else if (this.Stroke != null)
            {
                this.strokeShape.Stroke = this.Stroke;
            }
            else
            {
                // Clearing the value instead of assigning null lets the style or the shape
                // defaults supply the stroke again.
                this.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
            }
        }

        internal virtual StrokedSeriesRenderer CreateRenderer()
        {
            // Points are sorted by angle by default, so the line follows angular order rather than
            // the order of the source collection.
            return new RadialLineRenderer() { autoSortPoints = true, comparer = AngleComparer.Instance };
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new PolarLineSeriesAutomationPeer(this);
            }
        }

        protected virtual void OnShapeStylePropertyChanged(Style newStyle)
        {
            if (this.strokeShape != null)
            {
                this.strokeShape.Style = newStyle;
            }
        }

        private static void OnStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PolarLineSeries series = d as PolarLineSeries;

            // Before a render target is attached there is no shape to update.
            // OnRenderTargetAttached copies the current value when the shape is created.
            if (series.strokeShape == null)
            {
                return;
            }

            Brush brush = (Brush)e.NewValue;
            if (brush != null)
            {
                series.strokeShape.Stroke = brush;
            }
            else
            {
                // A null brush clears the shape value, so a palette or style stroke can apply
                // again.
                series.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
            }

            // Apply the palette again so that a cleared Stroke falls back to the palette stroke.
            if (series.isPaletteApplied)
            {
                series.UpdatePalette(true);
            }
        }


        private static void OnStrokeThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PolarLineSeries series = d as PolarLineSeries;

            if (series.strokeShape == null)
            {
                return;
            }

            double strokeThickness = (double)e.NewValue;

            // 0 is treated as "not set", the same way as in OnRenderTargetAttached.
            if (strokeThickness != 0)
            {
                series.strokeShape.StrokeThickness = strokeThickness;
            }
            else
            {
                series.strokeShape.ClearValue(ShapePropertyKeys.StrokeThicknessPropertyKey);
            }
        }

        private static void OnShapeStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PolarLineSeries polarArea = target as PolarLineSeries;

            polarArea.OnShapeStylePropertyChanged((Style)args.NewValue);
            // The new style may change the stroke, so the palette has to be re-evaluated.
            polarArea.InvalidatePalette();
        }

        private static void OnDashArrayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PolarLineSeries series = d as PolarLineSeries;

            if (series.strokeShape == null)
            {
                return;
            }

            series.strokeShape.UpdateStrokeDashArray(e.NewValue as DoubleCollection);
        }
    }
}
