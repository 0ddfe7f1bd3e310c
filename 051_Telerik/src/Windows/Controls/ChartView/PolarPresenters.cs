using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The value axis of a polar chart: the values run from the center outwards.
    /// </summary>
    public class PolarAxis : Axis
    {
        internal AxisType type;

        internal override AxisModel CreateModel()
        {
            return new PolarAxisModel();
        }
    }

    /// <summary>
    /// The angle axis of a polar chart, round the circle.
    /// </summary>
    public abstract class RadialAxis : Axis
    {
        internal AxisType type;
    }

    /// <summary>
    /// A radial axis of angles in degrees.
    /// </summary>
    public class NumericRadialAxis : RadialAxis
    {
        /// <summary>
        /// The degrees between two ticks.
        /// </summary>
        public double MajorStep
        {
            get { return ((NumericRadialAxisModel)this.model).MajorStep; }
            set { ((NumericRadialAxisModel)this.model).MajorStep = value; }
        }

        internal override AxisModel CreateModel()
        {
            return new NumericRadialAxisModel();
        }
    }

    /// <summary>
    /// The model of a polar chart's grid.
    /// </summary>
    internal class PolarChartGridModel : ChartElement
    {
    }

    /// <summary>
    /// The grid of a polar chart's plot area.
    /// </summary>
    public class PolarChartGrid : ChartElementPresenter
    {
        private readonly PolarChartGridModel model = new PolarChartGridModel();

        internal override ChartElement Element
        {
            get
            {
                return this.model;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new PolarChartGridAutomationPeer(this);
        }
    }

    /// <summary>
    /// Base of the series of a polar chart, plotted against the chart's polar and radial axes; a mark (an ellipse) at
    /// each point unless a series draws otherwise.
    /// </summary>
    public abstract class PolarSeries : PointTemplateSeries
    {
        internal override string Family
        {
            get { return "Point"; }
        }

        internal override bool SupportsDefaultVisuals
        {
            get { return true; }
        }

        internal override RadSize DefaultVisualSize
        {
            get { return new RadSize(10, 10); }
        }

        internal override IShape CreateDefaultDataPointVisual()
        {
            return this.sharedRenderTarget.CreateEllipse();
        }

        /// <summary>
        /// The chart changed one of its axes: the series is laid out again against it.
        /// </summary>
        internal void ChartAxisChanged(Axis oldAxis, Axis newAxis)
        {
            this.Invalidate();
        }
    }

    /// <summary>
    /// A polar series of marks: each point's value (its distance from the center) at its angle.
    /// </summary>
    public class PolarPointSeries : PolarSeries
    {
        public static readonly DependencyProperty ValueBindingProperty =
            DependencyProperty.Register("ValueBinding", typeof(DataPointBinding), typeof(PolarPointSeries), new PropertyMetadata(null, OnBindingChanged));

        public static readonly DependencyProperty AngleBindingProperty =
            DependencyProperty.Register("AngleBinding", typeof(DataPointBinding), typeof(PolarPointSeries), new PropertyMetadata(null, OnBindingChanged));

        private readonly PolarSeriesModel model = new PolarSeriesModel();

        public DataPointBinding ValueBinding
        {
            get { return (DataPointBinding)this.GetValue(ValueBindingProperty); }
            set { this.SetValue(ValueBindingProperty, value); }
        }

        public DataPointBinding AngleBinding
        {
            get { return (DataPointBinding)this.GetValue(AngleBindingProperty); }
            set { this.SetValue(AngleBindingProperty, value); }
        }

        public DataPointCollection<PolarDataPoint> DataPoints
        {
            get { return this.model.DataPoints; }
        }

        internal override ChartSeriesModel Model
        {
            get { return this.model; }
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new PolarSeriesDataSource();
        }

        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            return new PolarSeriesSamplingDataSource(chartDataSource, this)
            {
                ValueBinding = this.ValueBinding,
                AngleBinding = this.AngleBinding
            };
        }

        internal override void InitDataBinding()
        {
            PolarSeriesDataSource source = (PolarSeriesDataSource)this.dataSource;
            source.ValueBinding = this.ValueBinding;
            source.AngleBinding = this.AngleBinding;
            base.InitDataBinding();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new PolarPointSeriesAutomationPeer(this);
        }

        private static void OnBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PolarPointSeries series = (PolarPointSeries)d;
            if (!series.IsTemplateApplied)
            {
                return;
            }

            PolarSeriesDataSource source = (PolarSeriesDataSource)series.dataSource;
            PolarSeriesSamplingDataSource sampling = series.samplingDataSource as PolarSeriesSamplingDataSource;
            if (e.Property == ValueBindingProperty)
            {
                source.ValueBinding = (DataPointBinding)e.NewValue;
                if (sampling != null)
                {
                    sampling.ValueBinding = (DataPointBinding)e.NewValue;
                }
            }
            else
            {
                source.AngleBinding = (DataPointBinding)e.NewValue;
                if (sampling != null)
                {
                    sampling.AngleBinding = (DataPointBinding)e.NewValue;
                }
            }
        }
    }

    /// <summary>
    /// A radar series of marks: each point's value on the spoke of its category.
    /// </summary>
    public class RadarPointSeries : PolarSeries
    {
        public static readonly DependencyProperty ValueBindingProperty =
            DependencyProperty.Register("ValueBinding", typeof(DataPointBinding), typeof(RadarPointSeries), new PropertyMetadata(null, OnBindingChanged));

        public static readonly DependencyProperty CategoryBindingProperty =
            DependencyProperty.Register("CategoryBinding", typeof(DataPointBinding), typeof(RadarPointSeries), new PropertyMetadata(null, OnBindingChanged));

        private readonly RadarSeriesModel model = new RadarSeriesModel();

        public DataPointBinding ValueBinding
        {
            get { return (DataPointBinding)this.GetValue(ValueBindingProperty); }
            set { this.SetValue(ValueBindingProperty, value); }
        }

        public DataPointBinding CategoryBinding
        {
            get { return (DataPointBinding)this.GetValue(CategoryBindingProperty); }
            set { this.SetValue(CategoryBindingProperty, value); }
        }

        public DataPointCollection<CategoricalDataPoint> DataPoints
        {
            get { return this.model.DataPoints; }
        }

        internal override ChartSeriesModel Model
        {
            get { return this.model; }
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new CategoricalSeriesDataSource();
        }

        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            return new CategoricalSeriesSamplingDataSource(chartDataSource, this)
            {
                CategoryBinding = this.CategoryBinding,
                ValueBinding = this.ValueBinding
            };
        }

        internal override void InitDataBinding()
        {
            CategoricalSeriesDataSource source = (CategoricalSeriesDataSource)this.dataSource;
            source.CategoryBinding = this.CategoryBinding;
            source.ValueBinding = this.ValueBinding;
            base.InitDataBinding();
        }

        private static void OnBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadarPointSeries series = (RadarPointSeries)d;
            if (!series.IsTemplateApplied)
            {
                return;
            }

            CategoricalSeriesDataSource source = (CategoricalSeriesDataSource)series.dataSource;
            CategoricalSeriesSamplingDataSource sampling = series.samplingDataSource as CategoricalSeriesSamplingDataSource;
            if (e.Property == ValueBindingProperty)
            {
                source.ValueBinding = (DataPointBinding)e.NewValue;
                if (sampling != null)
                {
                    sampling.ValueBinding = (DataPointBinding)e.NewValue;
                }
            }
            else
            {
                source.CategoryBinding = (DataPointBinding)e.NewValue;
                if (sampling != null)
                {
                    sampling.CategoryBinding = (DataPointBinding)e.NewValue;
                }
            }
        }
    }

    /// <summary>
    /// A radar series drawn as a line round its spokes, closed back to the first point.
    /// </summary>
    public class RadarLineSeries : RadarPointSeries
    {
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(RadarLineSeries), new PropertyMetadata(null, OnStrokeChanged));

        internal RadialLineRenderer radialRenderer;
        internal IPath strokeShape;

        public RadarLineSeries()
        {
            this.radialRenderer = this.CreateRenderer();
            this.radialRenderer.model = this.Model;
        }

        public Brush Stroke
        {
            get { return (Brush)this.GetValue(StrokeProperty); }
            set { this.SetValue(StrokeProperty, value); }
        }

        internal override string Family
        {
            get { return "Line"; }
        }

        internal override bool SupportsDefaultVisuals
        {
            get { return this.defaultVisualStyleCache != null || this.defaultVisualStyleSelectorCache != null; }
        }

        internal virtual RadialLineRenderer CreateRenderer()
        {
            return new RadialLineRenderer { isClosed = true };
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            base.UpdateUICore(context);
            this.radialRenderer.Update();
            this.strokeShape.Data = this.radialRenderer.strokeShapeGeometry;
        }

        internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
            base.OnRenderTargetAttached(renderTarget);
            this.strokeShape = renderTarget.CreatePath();
            this.strokeShape.Stroke = this.Stroke;
            this.strokeShape.Data = this.radialRenderer.strokeShapeGeometry;
            renderTarget.AddChild(this, this.strokeShape);
        }

        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();
            this.ApplyPaletteBrush(this.strokeShape, this.Stroke, false);
        }

        internal override void UpdateLegendBrushes()
        {
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.strokeShape.Stroke, this.strokeShape.Stroke);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new RadarLineSeriesAutomationPeer(this);
        }

        private static void OnStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadarLineSeries series = (RadarLineSeries)d;
            series.OnShapeBrushChanged(series.strokeShape, (Brush)e.NewValue, false);
        }
    }

    /// <summary>
    /// A radar series drawn as the area its line encloses.
    /// </summary>
    public class RadarAreaSeries : RadarLineSeries, IFilledSeries
    {
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(RadarAreaSeries), new PropertyMetadata(null, OnFillChanged));

        bool IFilledSeries.IsFillSetLocally
        {
            get { return this.IsLocalValueSet(FillProperty); }
        }

        public Brush Fill
        {
            get { return (Brush)this.GetValue(FillProperty); }
            set { this.SetValue(FillProperty, value); }
        }

        internal override string Family
        {
            get { return "Area"; }
        }

        internal override RadialLineRenderer CreateRenderer()
        {
            return new RadialAreaRenderer();
        }

        internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
            base.OnRenderTargetAttached(renderTarget);
            this.strokeShape.Fill = this.Fill;
        }

        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();
            this.ApplyPaletteBrush(this.strokeShape, this.Fill, true);
        }

        internal override void UpdateLegendBrushes()
        {
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.strokeShape.Fill, this.strokeShape.Stroke);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new RadarAreaSeriesAutomationPeer(this);
        }

        private static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadarAreaSeries series = (RadarAreaSeries)d;
            series.OnShapeBrushChanged(series.strokeShape, (Brush)e.NewValue, true);
        }
    }

    /// <summary>
    /// The model of a grid line annotation of a polar chart.
    /// </summary>
    internal class RadialAxisGridLineAnnotationModel : ChartAnnotationModel
    {
    }

    /// <summary>
    /// A line from the center of a polar chart out along the spoke of a value of its radial axis (an angle or a
    /// category).
    /// </summary>
    public class RadialAxisGridLineAnnotation : PolarChartAnnotation
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(RadialAxisGridLineAnnotation), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(RadialAxisGridLineAnnotation), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(RadialAxisGridLineAnnotation), new PropertyMetadata(1d, OnPropertyChanged));

        public static readonly DependencyProperty DashArrayProperty =
            DependencyProperty.Register("DashArray", typeof(DoubleCollection), typeof(RadialAxisGridLineAnnotation), new PropertyMetadata(null, OnPropertyChanged));

        private readonly RadialAxisGridLineAnnotationModel model = new RadialAxisGridLineAnnotationModel();

        public object Value
        {
            get { return this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)this.GetValue(StrokeProperty); }
            set { this.SetValue(StrokeProperty, value); }
        }

        public double StrokeThickness
        {
            get { return (double)this.GetValue(StrokeThicknessProperty); }
            set { this.SetValue(StrokeThicknessProperty, value); }
        }

        public DoubleCollection DashArray
        {
            get { return (DoubleCollection)this.GetValue(DashArrayProperty); }
            set { this.SetValue(DashArrayProperty, value); }
        }

        internal override ChartAnnotationModel Model
        {
            get { return this.model; }
        }

        internal override void ChartAxisChanged(Axis oldAxis, Axis newAxis)
        {
            this.Invalidate();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadialAxisGridLineAnnotationAutomationPeer(this);
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadialAxisGridLineAnnotation)d).Invalidate();
        }
    }
}
