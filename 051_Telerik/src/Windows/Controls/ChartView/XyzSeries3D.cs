/*
 * Forms the base for 3D chart series whose points carry X, Y and Z values, linking dependency
 * properties to a data source and to a renderer. The three value bindings are copied into the
 * XyzSeriesDataSource3D and the sampling source when those are set up. Later changes are pushed to
 * both once the template is applied. Material and geometry properties go straight to the
 * XyzSeries3DRenderer that each subclass supplies through CreateSeriesRenderer, followed by
 * ScheduleUpdateUI. UpdateUI then hands the model's data points, the material to use and a
 * visibility flag to that renderer, which also supplies per-point visuals.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Telerik.Charting;
using System.Windows.Media.Media3D;
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Describes the outline of a particular set of XYZ data: bar series, scatter series, etc..
    /// </summary>
    /// <remarks>To enable fast sampling operations, the series XValueBinding, YValueBinding, and ZValueBinding must be of type Int32, otherwise sampling won't be enabled.
    /// </remarks>
    public abstract class XyzSeries3D : CartesianSeries3D
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="XValueBinding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty XValueBindingProperty = DependencyProperty.Register("XValueBinding", typeof(DataPointBinding), typeof(XyzSeries3D), new PropertyMetadata(null, OnXValueBindingChanged));

        /// <summary>
        /// Identifies the <see cref="YValueBinding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YValueBindingProperty = DependencyProperty.Register("YValueBinding", typeof(DataPointBinding), typeof(XyzSeries3D), new PropertyMetadata(null, OnYValueBindingChanged));

        /// <summary>
        /// Identifies the <see cref="ZValueBinding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ZValueBindingProperty = DependencyProperty.Register("ZValueBinding", typeof(DataPointBinding), typeof(XyzSeries3D), new PropertyMetadata(null, OnZValueBindingChanged));

        /// <summary>
        /// Identifies the <see cref="DefaultVisualMaterial"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultVisualMaterialProperty = DependencyProperty.Register("DefaultVisualMaterial", typeof(Material), typeof(XyzSeries3D), new PropertyMetadata(DefaultVisualMaterialChanged));

        /// <summary>
        /// Identifies the <see cref="DefaultVisualMaterialSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultVisualMaterialSelectorProperty = DependencyProperty.Register("DefaultVisualMaterialSelector", typeof(MaterialSelector), typeof(XyzSeries3D), new PropertyMetadata(DefaultVisualMaterialSelectorChanged));

        /// <summary>
        /// Identifies the <see cref="DefaultVisualGeometry"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultVisualGeometryProperty = DependencyProperty.Register("DefaultVisualGeometry", typeof(Geometry3D), typeof(XyzSeries3D), new PropertyMetadata(DefaultVisualGeometryChanged));

        /// <summary>
        /// Identifies the <see cref="DefaultVisualGeometrySelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultVisualGeometrySelectorProperty = DependencyProperty.Register("DefaultVisualGeometrySelector", typeof(Geometry3DSelector), typeof(XyzSeries3D), new PropertyMetadata(DefaultVisualGeometrySelectorChanged));
        #endregion
        
        #region Fields
        /// <summary>
        /// The constructor creates it once, and nothing here replaces it. Every rendering call,
        /// surface change and visual lookup in this class is forwarded to it.
        /// </summary>
        private XyzSeries3DRenderer xyzSeriesRenderer;
        #endregion

        #region Initialization
        /// <summary>
        /// Each subclass returns its renderer here, and BarSeries3D returns a BarRenderer3D. The
        /// call comes from this class's constructor, so an override runs before the derived
        /// constructor body and must not depend on anything that body sets.
        /// </summary>
        internal abstract XyzSeries3DRenderer CreateSeriesRenderer();
        /// <summary>
        /// Initializes a new instance of the XyzSeries3D class.
        /// </summary>
        protected XyzSeries3D()
        {
            this.xyzSeriesRenderer = this.CreateSeriesRenderer();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the binding of the X value.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding XValueBinding
        {
            get
            {
                return (DataPointBinding)this.GetValue(XValueBindingProperty);
            }
            set
            {
                this.SetValue(XValueBindingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the binding of the Y value.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding YValueBinding
        {
            get
            {
                return (DataPointBinding)this.GetValue(YValueBindingProperty);
            }
            set
            {
                this.SetValue(YValueBindingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the binding of the Z value.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding ZValueBinding
        {
            get
            {
                return (DataPointBinding)this.GetValue(ZValueBindingProperty);
            }
            set
            {
                this.SetValue(ZValueBindingProperty, value);
            }
        }

        /// <summary>
        ///  Gets or sets the default visual material for the data points of this series. The default visual has size of 0.
        /// </summary>
        public Material DefaultVisualMaterial
        {
            get
            {
                return (Material)this.GetValue(DefaultVisualMaterialProperty);
            }
            set
            {
                this.SetValue(DefaultVisualMaterialProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the MaterialSelector used to select the material for each individual data point. 
        /// The default visual has size of 0.
        /// </summary>
        public MaterialSelector DefaultVisualMaterialSelector
        {
            get
            {
                return (MaterialSelector)GetValue(DefaultVisualMaterialSelectorProperty);
            }
            set
            {
                this.SetValue(DefaultVisualMaterialSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the default visual geometry
        /// </summary>
        public Geometry3D DefaultVisualGeometry
        {
            get
            {
                return (Geometry3D)this.GetValue(DefaultVisualGeometryProperty);
            }
            set
            {
                this.SetValue(DefaultVisualGeometryProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Geometry3DSelector used to select the geometry for each individual data point.
        /// </summary>
        public Geometry3DSelector DefaultVisualGeometrySelector
        {
            get
            {
                return (Geometry3DSelector)GetValue(DefaultVisualGeometrySelectorProperty);
            }
            set
            {
                this.SetValue(DefaultVisualGeometrySelectorProperty, value);
            }
        }

        /// <summary>
        /// Reads and writes go straight to the renderer's generator, and the series keeps no copy
        /// of its own.
        /// </summary>
        internal DataPointVisual3DGenerator VisualsGenerator
        {
            get
            {
                return this.xyzSeriesRenderer.VisualsGenerator;
            }
            set
            {
                this.xyzSeriesRenderer.VisualsGenerator = value;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Base handling comes first, then the renderer is told about the same old and new
        /// canvases.
        /// </summary>
        internal override void OnRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            base.OnRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            this.xyzSeriesRenderer.OnRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
        }

        /// <summary>
        /// Same order as OnRenderSurfaceChanged, but for the chart's render surface rather than the
        /// series' own.
        /// </summary>
        internal override void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            base.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            this.xyzSeriesRenderer.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
        }

        /// <summary>
        /// Redraws through the renderer on each update. The material is reassigned every time,
        /// using DefaultVisualMaterial when it is set and otherwise the chart's material for this
        /// series. A null DefaultVisualMaterial therefore falls back to the chart's material.
        /// </summary>
        internal override void UpdateUI(ChartUpdateContext3D context)
        {
            ISeriesModel model = this.model;
            // Hidden and Collapsed both count as not visible, and the points are still passed to
            // the renderer with the flag false.
            bool isSeriesVisible = this.Visibility == Visibility.Visible;
            this.xyzSeriesRenderer.Material = this.DefaultVisualMaterial ?? this.chart.GetMaterial(this);
            this.xyzSeriesRenderer.Render(context, model.DataPoints, isSeriesVisible);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Asks the renderer for the ModelVisual3D it uses for the given point.
        /// </summary>
        internal ModelVisual3D GetDataPointVisual(DataPoint3D dataPoint)
        {
            return this.xyzSeriesRenderer.GetDataPointVisual(dataPoint);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// A change made while IsTemplateApplied is false is not pushed anywhere, and
        /// InitDataBinding and CreateSamplingDataSourceInstance read XValueBinding when they run.
        /// Once the template is applied, the new binding goes to the regular data source and also
        /// to the sampling source when one exists. The as cast turns a cleared value into null.
        /// </summary>
        private static void OnXValueBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            XyzSeries3D series = (XyzSeries3D)target;
            if (series.IsTemplateApplied)
            {
                ((XyzSeriesDataSource3D)series.dataSource).XValueBinding = args.NewValue as DataPointBinding;
                // The sampling source may be null, and then only the regular data source receives
                // the binding.
                if (series.samplingDataSource != null)
                {
                    ((XyzSeriesSamplingDataSource3D)series.samplingDataSource).XValueBinding = args.NewValue as DataPointBinding;
                }
            }
        }

        /// <summary>
        /// Same rules as OnXValueBindingChanged, applied to the Y binding.
        /// </summary>
        private static void OnYValueBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            XyzSeries3D series = (XyzSeries3D)target;
            if (series.IsTemplateApplied)
            {
                ((XyzSeriesDataSource3D)series.dataSource).YValueBinding = args.NewValue as DataPointBinding;
                if (series.samplingDataSource != null)
                {
                    ((XyzSeriesSamplingDataSource3D)series.samplingDataSource).YValueBinding = args.NewValue as DataPointBinding;
                }
            }
        }

        /// <summary>
        /// Same rules as OnXValueBindingChanged, applied to the Z binding.
        /// </summary>
        private static void OnZValueBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            XyzSeries3D series = (XyzSeries3D)target;
            if (series.IsTemplateApplied)
            {
                ((XyzSeriesDataSource3D)series.dataSource).ZValueBinding = args.NewValue as DataPointBinding;
                if (series.samplingDataSource != null)
                {
                    ((XyzSeriesSamplingDataSource3D)series.samplingDataSource).ZValueBinding = args.NewValue as DataPointBinding;
                }
            }
        }

        /// <summary>
        /// Sets the renderer's material at once and schedules a UI update to redraw. UpdateUI
        /// reassigns the material anyway and falls back to the chart's material when the new value
        /// is null.
        /// </summary>
        private static void DefaultVisualMaterialChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            XyzSeries3D series = target as XyzSeries3D;
            series.xyzSeriesRenderer.Material = (Material)args.NewValue;
            series.ScheduleUpdateUI();
        }

        /// <summary>
        /// The selector is handed to the renderer, and a UI update is scheduled so the change shows
        /// on the next render. UpdateUI does not reassign the selector, unlike the material, so
        /// this handler is its only path to the renderer in this class.
        /// </summary>
        private static void DefaultVisualMaterialSelectorChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            XyzSeries3D series = target as XyzSeries3D;
            series.xyzSeriesRenderer.MaterialSelector = (MaterialSelector)args.NewValue;
            series.ScheduleUpdateUI();
        }

        /// <summary>
        /// Same pattern for the default geometry: it is stored on the renderer, then
        /// ScheduleUpdateUI is called. Nothing else in this class sets it.
        /// </summary>
        private static void DefaultVisualGeometryChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            XyzSeries3D series = target as XyzSeries3D;
            series.xyzSeriesRenderer.DefaultVisualGeometry = (Geometry3D)args.NewValue;
            series.ScheduleUpdateUI();
        }

        /// <summary>
        /// Same pattern for the geometry selector, which is stored on the renderer before the UI
        /// update is scheduled.
        /// </summary>
        private static void DefaultVisualGeometrySelectorChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            XyzSeries3D series = target as XyzSeries3D;
            series.xyzSeriesRenderer.DefaultVisualGeometrySelector = (Geometry3DSelector)args.NewValue;
            series.ScheduleUpdateUI();
        }

        #endregion

        #region Data Binding Methods
        /// <summary>
        /// Must return an XyzSeriesDataSource3D, because InitDataBinding and the binding-change
        /// handlers cast dataSource to that type.
        /// </summary>
        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new XyzSeriesDataSource3D();
        }

        /// <summary>
        /// Base setup runs first, and the cast below needs dataSource to be an
        /// XyzSeriesDataSource3D. Copying all three current bindings here can also pick up values
        /// whose change handlers ran while IsTemplateApplied was false and so did nothing.
        /// </summary>
        internal override void InitDataBinding()
        {
            base.InitDataBinding();

            XyzSeriesDataSource3D xyzDataSource = (XyzSeriesDataSource3D)this.dataSource;
            xyzDataSource.XValueBinding = this.XValueBinding;
            xyzDataSource.YValueBinding = this.YValueBinding;
            xyzDataSource.ZValueBinding = this.ZValueBinding;
        }

        /// <summary>
        /// Builds the sampling source through the virtual factory so subclasses can substitute
        /// their own type, then copies the current three bindings into it. Later changes reach it
        /// through the binding-change handlers, which cast samplingDataSource to
        /// XyzSeriesSamplingDataSource3D.
        /// </summary>
        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            XyzSeriesSamplingDataSource3D samplingDataSource = this.CreateXyzSeriesSamplingDataSource3D(chartDataSource);
            samplingDataSource.XValueBinding = this.XValueBinding;
            samplingDataSource.YValueBinding = this.YValueBinding;
            samplingDataSource.ZValueBinding = this.ZValueBinding;
            return samplingDataSource;
        }

        /// <summary>
        /// Default factory, built from the given chart data source and this series. An override
        /// must return an XyzSeriesSamplingDataSource3D or a subtype of it.
        /// </summary>
        internal virtual XyzSeriesSamplingDataSource3D CreateXyzSeriesSamplingDataSource3D(ChartDataSource chartDataSource)
        {
            return new XyzSeriesSamplingDataSource3D(chartDataSource, this);
        }

        #endregion
    }
}
