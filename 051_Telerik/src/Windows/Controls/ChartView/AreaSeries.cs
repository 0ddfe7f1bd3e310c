using System.Windows;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using System.Windows.Automation.Peers;
using System.Windows.Controls;


namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a Series that renders a complete area based on its data points.
    /// </summary>
    public class AreaSeries : CategoricalStrokedSeries, IFilledSeries
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the Fill dependency property.
        /// </summary>
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(AreaSeries),
           new PropertyMetadata(null, OnFillChanged));

        /// <summary>
        /// Identifies the AreaShapeStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty AreaShapeStyleProperty = DependencyProperty.Register("AreaShapeStyle", typeof(Style), typeof(AreaSeries), new PropertyMetadata(OnAreaShapeStylePropertyChanged));

        /// <summary>
        /// Identifies the OriginValue dependency property.
        /// </summary>
        public static readonly DependencyProperty OriginValueProperty =
            DependencyProperty.Register("OriginValue", typeof(double), typeof(AreaSeries),
            new PropertyMetadata(double.NaN, OriginValueChanged));
        #endregion

        #region Fields

        /// <summary>
        /// This is the same instance as strokedRenderer, cast to AreaRenderer. It is null if
        /// CreateRenderer returns a renderer of another type.
        /// </summary>
        internal Telerik.Charting.AreaRenderer areaRenderer;
        internal IPath areaShape;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="AreaSeries"/> class.
        /// </summary>
        static AreaSeries()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AreaSeries), new FrameworkPropertyMetadata(typeof(AreaSeries)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaSeries"/> class.
        /// </summary>
        public AreaSeries()
            : base()
        {
            // The base constructor has already called this class's CreateRenderer, so the cast
            // picks up that AreaRenderer.
            this.areaRenderer = this.strokedRenderer as Telerik.Charting.AreaRenderer;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating how area border will be rendered - as series line or shape area.
        /// </summary>
        public Telerik.Charting.AreaSeriesStrokeMode StrokeMode
        {
            get
            {
                return this.areaRenderer.strokeMode;
            }
            set
            {
                // Setting the same mode does nothing. A new mode invalidates the series only when
                // the series is in a chart that has a chart area; otherwise it is just stored.
                if (this.areaRenderer.strokeMode == value)
                {
                    return;
                }

                this.areaRenderer.strokeMode = value;

                if (this.chart != null && this.chart.chartArea != null)
                {
                    this.chart.chartArea.Invalidate(ChartAreaInvalidateFlags.InvalidateSeries);
                }
            }
        }

        bool IFilledSeries.IsFillSetLocally
        {
            get
            {
                return this.IsLocalValueSet(FillProperty);
            }
        }

        /// <summary>
        /// Gets or sets the Brush that will be used to fill the area representing the series.
        /// </summary>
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
        /// Gets or sets the Style that will be applied to the FilledAreaShape (the Area). The style needs to have a TargetType of Path,
        /// otherwise the UI control would throw an exception. The Style can set the same properties as the <see cref="Path"/>.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the value that will represent the Y-intercept for the area.
        /// </summary>
        public double OriginValue
        {
            // The getter reads the model, and OriginValueChanged copies each dependency property
            // change into it. The default NaN is set only in the property metadata.
            get { return this.model.OriginValue; }
            set { this.SetValue(AreaSeries.OriginValueProperty, value); }
        }

        #endregion

        #region Overrides

        internal override string Family
        {
            get
            {
                return "Area";
            }
        }

        internal override void ApplyPaletteCore()
        {
            // The base sets the stroke first. The area fill comes from the palette only while Fill
            // is null.
            base.ApplyPaletteCore();

            if (this.Fill != null)
            {
                return;
            }

            PaletteEntry? entry = this.GetPaletteEntry(this.GetPalette());
            if (entry.HasValue)
            {
                // This gives an example with numbers: nothing here is derived, so the palette fill
                // is copied onto the area shape as is.
                this.areaShape.Fill = entry.Value.Fill;
            }
            else
            {
                if (this.Fill != null)
                {
                    this.areaShape.Fill = this.Fill;
                }
                else
                {
                    this.areaShape.ClearValue(ShapePropertyKeys.FillPropertyKey);
                }
            }
        }

        internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
            // Base attachment runs first, so strokeShape exists before areaShape.
            // UpdateLegendBrushes needs both shapes.
            base.OnRenderTargetAttached(renderTarget);

            this.areaShape = renderTarget.CreatePath();
            this.areaShape.Fill = this.Fill;
            this.areaShape.Style = this.AreaShapeStyle;
            this.areaShape.Data = this.areaRenderer.filledAreaGeometry;
            // -20 places the area behind render-target siblings with a higher ZIndex.
            this.areaShape.ZIndex = -20;

            renderTarget.AddChild(this, this.areaShape);
        }

        internal override void OnRendererUpdated()
        {
            // The base refreshes the stroke geometry, then the area shape takes the renderer's
            // filled geometry from the same update.
            base.OnRendererUpdated();

            this.areaShape.Data = this.areaRenderer.filledAreaGeometry;
        }
        #endregion

        internal override Telerik.Charting.StrokedSeriesRenderer CreateRenderer()
        {
            return new AreaRenderer();
        }

        /// <summary>
        /// Returns class-specific implementations of the automation infrastructure
        /// for the AreaSeries type.
        /// </summary>
        /// <returns>The class-specific System.Windows.Automation.Peers.AutomationPeer subclass to return.</returns>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no peer, Basic gives the base peer, and any other mode gives the
            // area-specific peer.
            switch (Telerik.Windows.Automation.Peers.AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new AreaSeriesAutomationPeer(this);
            }
        }

        private static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AreaSeries series = d as AreaSeries;

            // This returns early until OnRenderTargetAttached creates the area shape, which then
            // reads Fill itself.
            if (series.areaShape == null)
            {
                return;
            }

            Brush brush = (Brush)e.NewValue;

            if (brush != null)
            {
                series.areaShape.Fill = brush;
            }
            else
            {
                series.areaShape.ClearValue(ShapePropertyKeys.FillPropertyKey);
            }

            // Clearing Fill brings the palette fill back, because ApplyPaletteCore skips the
            // palette only while Fill is non-null.
            if (series.isPaletteApplied)
            {
                series.UpdatePalette(true);
            }
        }

        private static void OnAreaShapeStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            AreaSeries series = target as AreaSeries;

            if (series.areaShape == null)
            {
                return;
            }

            series.areaShape.Style = (Style)args.NewValue;
            // A new style can change the fill, so the palette is invalidated to be applied over it
            // again.
            series.InvalidatePalette();
        }

        private static void OriginValueChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            AreaSeries series = (AreaSeries)target;
            series.model.OriginValue = (double)args.NewValue;
        }

        internal override void UpdateLegendBrushes()
        {
            // The legend takes the brushes currently on the shapes, whether set locally or by the
            // palette. Both shapes must already be created.
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.areaShape.Fill, this.strokeShape.Stroke);
        }
    }
}
