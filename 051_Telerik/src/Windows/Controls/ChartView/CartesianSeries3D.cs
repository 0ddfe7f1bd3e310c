/*
 * Abstract base for series in the 3D chart: the constructor builds the series model and its own
 * data source through abstract factories that subclasses supply. Binding waits until the template
 * is applied, then takes one of two paths. If ItemsSource is a ChartDataSource, the series
 * registers with it through a sampling source. Any other enumerable goes to the series' own data
 * source. Visibility changes flow into the model, and update requests go to the owning chart only
 * once OnChartChanged has attached one.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;
using System.ComponentModel;

namespace Telerik.Windows.Controls.ChartView {
    /// <summary>
    /// Represents the base class for all series in <see cref="RadCartesianChart3D"/> control.
    /// </summary>
    public abstract class CartesianSeries3D : Control, ISeries, IChart3DPart, IModelOwner3D {
        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(System.Collections.IEnumerable), typeof(CartesianSeries3D),
            new PropertyMetadata((System.Collections.IEnumerable)null, OnItemsSourceChanged));

        /// <summary>
        /// Identifies the <see cref="TooltipTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TooltipTemplateProperty = DependencyProperty.Register("TooltipTemplate",
            typeof(DataTemplate), typeof(CartesianSeries3D), new PropertyMetadata());

        /// <summary>
        /// Created once in the constructor by CreateModel and never replaced, so ISeries.Model and
        /// visibility updates always target the same instance.
        /// </summary>
        internal CartesianSeries3DModel model;
        /// <summary>
        /// The series' own data source, used for plain enumerables; its Owner is cleared while a
        /// shared ChartDataSource is registered and restored on unregistration.
        /// </summary>
        internal ChartSeriesDataSource dataSource;
        internal Canvas renderSurface;
        internal RadCartesianChart3D chart;
        /// <summary>
        /// Set only in OnApplyTemplate; until then ItemsSource changes are stored but not bound.
        /// </summary>
        bool isTemplateApplied;
        /// <summary>
        /// Non-null only between RegisterChartDataSource and UnregisterChartDataSource, or when
        /// assigned through ISeries.SamplingDataSource.
        /// </summary>
        internal ChartSeriesSamplingDataSource samplingDataSource;

        /// <summary>
        /// Called from the base constructor before any subclass constructor body runs, so overrides
        /// must not rely on subclass instance fields.
        /// </summary>
        internal abstract CartesianSeries3DModel CreateModel();

        internal abstract ChartSeriesDataSource CreateDataSourceInstance();

        internal abstract ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource);

        #region IChart3DPart Members

        void IChart3DPart.OnChartChanged(RadCartesianChart3D chart3D) {
            this.OnChartChanged(chart3D);
        }

        void IChart3DPart.OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface) {
            this.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
        }

        #endregion

        #region IModelOwner3D Members

        void IModelOwner3D.ScheduleUpdateUI() {
            this.ScheduleUpdateUI();
        }

        RadSize IModelOwner3D.MeasureLabel(ILabelModel3D labelModel) {
            throw new NotImplementedException();
        }

        #endregion

        #region ISeries Members

        ISeriesModel ISeries.Model {
            get { return this.model; }
        }

        IChart ISeries.Chart {
            get { return null; }
        }

        ChartSeriesSamplingDataSource ISeries.SamplingDataSource {
            get { return this.samplingDataSource; }
            set { this.samplingDataSource = value; }
        }

        /// <summary>
        /// Asks the model to schedule its own update once binding finishes, rather than calling the
        /// chart directly.
        /// </summary>
        void ISeries.OnDataBindingComplete() {
            this.model.ScheduleUpdate();
        }

        void ISeries.OnDataItemPropertyChanged(DataPointBindingEntry entry, PropertyChangedEventArgs e) {
        }
        #endregion

        static CartesianSeries3D() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CartesianSeries3D), new FrameworkPropertyMetadata(typeof(CartesianSeries3D)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CartesianSeries3D"/> class.
        /// </summary>
        protected CartesianSeries3D() {
            // The model is created before the data source, so the data source's owner already has
            // a model when Owner is set below.
            this.model = this.CreateModel();

            this.dataSource = this.CreateDataSourceInstance();
            this.dataSource.Owner = this;
        }

        /// <summary>
        /// Gets or sets the data that is used to generate the child elements of this series.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource {
            get { return this.GetValue(ItemsSourceProperty) as System.Collections.IEnumerable; }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DataTemplate used to display each tooltip for series in the chart.
        /// </summary>
        public DataTemplate TooltipTemplate {
            get { return (DataTemplate)this.GetValue(TooltipTemplateProperty); }
            set { this.SetValue(TooltipTemplateProperty, value); }
        }

        internal bool IsTemplateApplied {
            get {
                return this.isTemplateApplied;
            }
        }

        /// <summary>
        /// Invoked whenever application code or internal processes call ApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            this.isTemplateApplied = true;

            var oldRenderSurface = this.renderSurface;
            // Throws InvalidCastException if the template part exists but is not a Canvas; a
            // missing part leaves renderSurface null.
            this.renderSurface = (Canvas)this.GetTemplateChild("PART_RenderSurface");
            // The virtual hook runs only when the part instance actually differs, so reapplying
            // the same template does not notify subclasses twice.
            if (this.renderSurface != oldRenderSurface) {
                this.OnRenderSurfaceChanged(oldRenderSurface, this.renderSurface);
            }

            // Binding is deferred to this point so that ItemsSource values set before the template
            // loaded are applied exactly once here.
            this.InitDataBinding();
        }

        internal virtual void OnRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface) {
        }

        internal virtual void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface) {
        }

        /// <summary>
        /// Chooses the path by runtime type: a ChartDataSource is registered, anything else is
        /// handed to the own data source; a null ItemsSource binds nothing.
        /// </summary>
        internal virtual void InitDataBinding() {
            if (this.ItemsSource != null) {
                if (this.ChartDataSource != null) {
                    this.RegisterChartDataSource(this.ChartDataSource);
                }
                else {
                    this.dataSource.ItemsSource = this.ItemsSource;
                }
            }
        }

        internal virtual void UpdateUI(ChartUpdateContext3D context) {
        }

        internal virtual void OnChartChanged(RadCartesianChart3D chart3D) {
            this.chart = chart3D;
        }

        internal void ScheduleUpdateUI() {
            if (this.chart != null) {
                this.chart.ScheduleUpdateUI();
            }
        }

        /// <summary>
        /// Called when a property of this object changes.
        /// </summary>
        /// <param name="e">An instance of <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> passed to the event handler that provides the information about the event.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty) {
                this.OnVisibilityChangedInternal();
            }
        }
        static void OnItemsSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianSeries3D series = target as CartesianSeries3D;
            // Before the template is applied, the new value is only stored; InitDataBinding picks
            // it up later from ItemsSource.
            if (series.isTemplateApplied) {
                var oldDataSource = args.OldValue as ChartDataSource;
                if (oldDataSource != null) {
                    series.UnregisterChartDataSource(oldDataSource);
                }

                var newDataSource = args.NewValue as ChartDataSource;
                if (newDataSource != null) {
                    series.RegisterChartDataSource(newDataSource);
                }    
                else {
                    // A null new value also lands here, clearing the own data source's items.
                    series.dataSource.ItemsSource = (IEnumerable)args.NewValue;
                }
            }
        }

        private void OnVisibilityChangedInternal() {
            // Only Collapsed hides the series in the model; Hidden still counts as visible.
            this.model.IsVisible = !(this.Visibility == Visibility.Collapsed);
            this.model.OnVisibilityChanged();
        }

        internal ChartDataSource ChartDataSource {
            get {
                return this.ItemsSource as ChartDataSource;
            }
        }

        /// <summary>
        /// The own data source is detached first, then the sampling source is created before
        /// Register, so the ChartDataSource can use it when it registers this series.
        /// </summary>
        internal virtual void RegisterChartDataSource(ChartDataSource chartDataSource) {
            this.dataSource.Owner = null;
            this.samplingDataSource = this.CreateSamplingDataSourceInstance(chartDataSource);
            chartDataSource.Register(this);
        }

        /// <summary>
        /// Mirrors registration in reverse order: leave the shared source first, drop the sampling
        /// source, then reattach the own data source so plain ItemsSource values bind again.
        /// </summary>
        internal virtual void UnregisterChartDataSource(ChartDataSource chartDataSource) {
            chartDataSource.Unregister(this);
            this.samplingDataSource = null;
            this.dataSource.Owner = this;
        }    
    }    
}
