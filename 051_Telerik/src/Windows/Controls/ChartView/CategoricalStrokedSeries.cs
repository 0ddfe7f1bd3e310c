/*
 * Base for categorical series that draw a connecting line. It owns a CategoricalStrokedSeriesModel
 * and a renderer supplied by the subclass through CreateRenderer. Stroke, StrokeThickness,
 * DashArray and StrokeShapeStyle are pushed onto a single IPath that is created when a render
 * target is attached. On each UI update the renderer rebuilds its geometry, and OnRendererUpdated
 * then hands that geometry to the path. Property callbacks do nothing until the path exists, so
 * values set earlier are applied by OnRenderTargetAttached instead.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView.AbstractShapes;

    /// <summary>
    /// Represents a base class for categorical series which has a visible line and can be styled using 
    /// the Fill and Stroke and palettes.
    /// </summary>
    public abstract class CategoricalStrokedSeries : CategoricalSeries, IStrokedSeries
    {
        #region Fields

        /// <summary>
        /// Zero stands for "not set". OnRenderTargetAttached then skips the path's StrokeThickness,
        /// and OnStrokeThicknessChanged clears it, so a zero-width line is never written
        /// explicitly.
        /// </summary>
        internal const double DefaultStrokeThickness = 0;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Identifies the Stroke dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
           DependencyProperty.Register("Stroke", typeof(Brush), typeof(CategoricalStrokedSeries),
           new PropertyMetadata(null, OnStrokeChanged));

        /// <summary>
        /// Identifies the StrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(CategoricalStrokedSeries),
            new PropertyMetadata(DefaultStrokeThickness, OnStrokeThicknessChanged));

        /// <summary>
        /// Identifies the DashArray dependency property.
        /// </summary>
        public static readonly DependencyProperty DashArrayProperty = DependencyProperty.Register("DashArray", typeof(DoubleCollection), typeof(CategoricalStrokedSeries),
           new PropertyMetadata(null, OnDashArrayChanged));

        /// <summary>
        /// Identifies the StrokeShapeStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeShapeStyleProperty = 
            DependencyProperty.Register("StrokeShapeStyle", typeof(Style), typeof(CategoricalStrokedSeries), new PropertyMetadata(OnStrokeShapeStylePropertyChanged));

        /// <summary>
        /// Identifies the LegendSettings dependency property.
        /// </summary>
        public static readonly DependencyProperty LegendSettingsProperty =
            DependencyProperty.Register("LegendSettings", typeof(SeriesLegendSettings), typeof(CategoricalStrokedSeries),
            new PropertyMetadata(OnLegendSettingsChanged));

        #endregion

        #region Fields

        /// <summary>
        /// The series and its renderer share this model; the constructor assigns it to the
        /// renderer.
        /// </summary>
        internal Telerik.Charting.CategoricalStrokedSeriesModel model;
        internal Telerik.Charting.StrokedSeriesRenderer strokedRenderer;
        /// <summary>
        /// Stays null until OnRenderTargetAttached runs. The property-changed callbacks below rely
        /// on that to return early.
        /// </summary>
        internal IPath strokeShape;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoricalStrokedSeries"/> class.
        /// </summary>
        protected CategoricalStrokedSeries()
            : base()
        {
            // The model must exist before the renderer is created, because the next two lines hand
            // it to the renderer. CreateRenderer is abstract and runs inside this base
            // constructor. A subclass such as AreaSeries therefore reads strokedRenderer only
            // after base() returns.
            this.model = new Telerik.Charting.CategoricalStrokedSeriesModel();
            this.strokedRenderer = this.CreateRenderer();
            this.strokedRenderer.model = this.model;
        }

        #endregion

        #region Public Properties

        bool IStrokedSeries.IsStrokeSetLocally
        {
            get
            {
                return this.IsLocalValueSet(StrokeProperty);
            }
        }

        /// <summary>
        /// Gets or sets the Stroke for this CategoricalStrokedSeries.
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
        /// Gets or sets the StrokeThickness for this CategoricalStrokedSeries.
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
        /// Gets or sets the Style that will be applied to the <see cref="IPath"/> that represents the stroke. The Style is a type
        /// of <see cref="Path"/> and keeps the corresponding <see cref="Path"/> properties dependency properties.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the DoubleCollection that will be set to the DashArray of the <see cref="Path"/> that represents the stroke.
        /// </summary>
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

        #endregion

        #region Other Properties

        /// <summary>
        /// Base chart code sees the same model instance through this property that the renderer
        /// works on.
        /// </summary>
        internal override ChartSeriesModel Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// True only while a default visual style or a default visual style selector is cached.
        /// </summary>
        internal override bool SupportsDefaultVisuals
        {
            get
            {
                return this.defaultVisualStyleCache != null || this.defaultVisualStyleSelectorCache != null;
            }
        }

        internal override bool SupportsShapeBatching
        {
            get
            {
                return true;
            }
        }
        #endregion


        /// <summary>
        /// When UseShapeBatching is on, a batched ellipse from the shared render target is
        /// returned; otherwise a standalone ellipse is created.
        /// </summary>
        internal override IShape CreateDefaultDataPointVisual()
        {
            if (this.UseShapeBatching)
            {
                return this.sharedRenderTarget.CreateEllipseBatch();
            }
            else
            {
                return this.sharedRenderTarget.CreateEllipse();
            }
        }

        internal abstract Telerik.Charting.StrokedSeriesRenderer CreateRenderer();

        /// <summary>
        /// The order matters. The base update runs first, then the renderer rebuilds its geometry
        /// from the model, and only then is that geometry handed to the shapes. Overrides of
        /// OnRendererUpdated, such as the area series, hook in at this last step.
        /// </summary>
        internal override void UpdateUICore(ChartLayoutContext context)
        {
            base.UpdateUICore(context);

            this.strokedRenderer.Update();

            this.OnRendererUpdated();
        }

        /// <summary>
        /// An explicit Stroke takes priority, and the early return leaves it on the path. Without
        /// one, the palette entry's stroke is used. If there is no entry, the path's stroke is
        /// cleared so that its style or default can apply.
        /// </summary>
        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();

            if (this.Stroke != null)
            {
                return;
            }

            PaletteEntry? entry = this.GetPaletteEntry(this.GetPalette());

            if (entry.HasValue)
            {
                this.strokeShape.Stroke = entry.Value.Stroke;
            }
            else
            {
                this.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
            }
        }

        /// <summary>
        /// Local values are copied onto the new path: stroke, dash array, a non-zero thickness and
        /// the shape style. The current geometry is also assigned, so the line can be drawn before
        /// the next renderer update.
        /// </summary>
        internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
            base.OnRenderTargetAttached(renderTarget);

            this.strokeShape = renderTarget.CreatePath();
            this.strokeShape.Stroke = this.Stroke;
            this.strokeShape.UpdateStrokeDashArray(this.DashArray);

            if (this.StrokeThickness != 0)
            {
                this.strokeShape.StrokeThickness = this.StrokeThickness;
            }

            this.strokeShape.Style = this.StrokeShapeStyle;
            this.strokeShape.Data = this.strokedRenderer.strokeShapeGeometry;

            renderTarget.AddChild(this, this.strokeShape);
        }

        /// <summary>
        /// Virtual so that subclasses can pass along extra geometry; the area series also refreshes
        /// its filled shape here.
        /// </summary>
        internal virtual void OnRendererUpdated()
        {
            this.strokeShape.Data = this.strokedRenderer.strokeShapeGeometry;
        }

        /// <summary>
        /// Null clears the path's Stroke instead of storing null. If a palette has already been
        /// applied, UpdatePalette(true) re-runs it, so a cleared stroke can be filled from the
        /// palette again.
        /// </summary>
        private static void OnStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CategoricalStrokedSeries series = d as CategoricalStrokedSeries;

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
                series.strokeShape.ClearValue(ShapePropertyKeys.StrokePropertyKey);
            }

            if (series.isPaletteApplied)
            {
                series.UpdatePalette(true);
            }
        }

        /// <summary>
        /// For example, 2.5 is written to the path as 2.5, while 0 clears the path's
        /// StrokeThickness.
        /// </summary>
        private static void OnStrokeThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CategoricalStrokedSeries series = d as CategoricalStrokedSeries;

            if (series.strokeShape == null)
            {
                return;
            }

            double thickness = (double)e.NewValue;

            if (thickness != 0)
            {
                series.strokeShape.StrokeThickness = thickness;
            }
            else
            {
                series.strokeShape.ClearValue(ShapePropertyKeys.StrokeThicknessPropertyKey);
            }
        }

        /// <summary>
        /// Replacing the style invalidates the palette, so palette values are applied again after
        /// the new style takes effect.
        /// </summary>
        private static void OnStrokeShapeStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            CategoricalStrokedSeries series = target as CategoricalStrokedSeries;

            if (series.strokeShape == null)
            {
                return;
            }

            series.strokeShape.Style = (Style)args.NewValue;
            series.InvalidatePalette();
        }

        /// <summary>
        /// The new collection is passed to the path even when it is null.
        /// </summary>
        private static void OnDashArrayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CategoricalStrokedSeries series = d as CategoricalStrokedSeries;

            if (series.strokeShape == null)
            {
                return;
            }

            series.strokeShape.UpdateStrokeDashArray(e.NewValue as DoubleCollection);
        }

        /// <summary>
        /// Mirrors the LegendSettings dependency property for the getters. Only
        /// OnLegendSettingsChanged writes it.
        /// </summary>
        private SeriesLegendSettings legendSettingsCache;

        #region Overrides

        /// <summary>
        /// Specifies the visual properties of the entries shown in the legend control.
        /// </summary>
        public SeriesLegendSettings LegendSettings
        {
            get
            {
                return this.legendSettingsCache;
            }
            set
            {
                this.SetValue(LegendSettingsProperty, value);
            }
        }

        internal override ChartLegendSettings LegendSettingsInternal
        {
            get { return this.legendSettingsCache; }
        }

        /// <summary>
        /// Nothing happens when the same instance is set again. Otherwise the cache is updated
        /// before OnLegendSettingsChanged is called, so LegendSettingsInternal already returns the
        /// new settings during that call.
        /// </summary>
        private static void OnLegendSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue == e.NewValue)
            {
                return;
            }

            CategoricalStrokedSeries series = d as CategoricalStrokedSeries;

            series.legendSettingsCache = e.NewValue as SeriesLegendSettings;

            series.OnLegendSettingsChanged(e.OldValue as SeriesLegendSettings, series.legendSettingsCache);
        }
        #endregion
    }
}
