/*
 * Provides the base for categorical series whose points carry a high and a low value. The
 * constructor asks the derived class for its model through CreateModel, and DataPoints and Model
 * both read that model. HighBinding and LowBinding are copied into a RangeSeriesBaseDataSource by
 * InitDataBinding. They are pushed again into that source, and into the sampling source if one
 * exists, whenever they change after the template is applied. Legend settings are kept in a field
 * that the property change callback fills.
 */
using System.ComponentModel;
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a base technical analysis style series based on <see cref="P:Telerik.Windows.Controls.ChartView.RangeSeriesBase.HighBinding" /> and <see cref="P:Telerik.Windows.Controls.ChartView.RangeSeriesBase.LowBinding" />.
    /// </summary>
    public abstract class RangeSeriesBase : CategoricalSeriesBase
    {

        /// <summary>
        /// Identifies the <see cref="LegendSettings" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty LegendSettingsProperty = DependencyProperty.Register("LegendSettings", typeof(SeriesLegendSettings), typeof(RangeSeriesBase), new PropertyMetadata(OnLegendSettingsChanged));
        /// <summary>
        /// Identifies the <see cref="LowBinding" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty LowBindingProperty = DependencyProperty.Register("LowBinding", typeof(DataPointBinding), typeof(RangeSeriesBase), new PropertyMetadata(null, new PropertyChangedCallback(OnLowBindingChanged)));
        /// <summary>
        /// Identifies the <see cref="HighBinding" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighBindingProperty = DependencyProperty.Register("HighBinding", typeof(DataPointBinding), typeof(RangeSeriesBase), new PropertyMetadata(null, new PropertyChangedCallback(OnHighBindingChanged)));

        /// <summary>
        /// Gets or sets the current legend settings for this series.
        /// </summary>
        public SeriesLegendSettings LegendSettings
        {
            get
            {
                // Returns the cached field that OnLegendSettingsChanged fills, not the result of
                // GetValue.
                return this.legendSettingsCache;
            }
            set
            {
                this.SetValue(LegendSettingsProperty, value);
            }
        }

        /// <summary>
        /// The base class reads legend settings through this member, which returns the same cache.
        /// </summary>
        internal override ChartLegendSettings LegendSettingsInternal
        {
            get
            {
                return this.legendSettingsCache;
            }
        }

        private static void OnLegendSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Reassigning the same settings object does nothing.
            if (e.OldValue == e.NewValue)
            {
                return;
            }

            RangeSeriesBase series = d as RangeSeriesBase;
            // The cache is updated before OnLegendSettingsChanged runs, so anything that reads
            // LegendSettingsInternal during that call sees the new settings.
            series.legendSettingsCache = e.NewValue as SeriesLegendSettings;
            series.OnLegendSettingsChanged(e.OldValue as SeriesLegendSettings, series.legendSettingsCache);
        }

        /// <summary>
        /// Each derived series supplies its own model type here.
        /// </summary>
        internal abstract RangeSeriesBaseModel CreateModel();

        /// <summary>
        /// Set only by OnLegendSettingsChanged. It is null until settings are assigned.
        /// </summary>
        private SeriesLegendSettings legendSettingsCache;
        /// <summary>
        /// Assigned once in the constructor from CreateModel. DataPoints and Model both read it.
        /// </summary>
        private RangeSeriesBaseModel model;

        internal RangeSeriesBase()
        {
            // CreateModel is called from this constructor, so a derived override runs before the
            // derived constructor body.
            this.model = this.CreateModel();
        }

        /// <summary>
        /// Gets the data points of the chart series.
        /// </summary>
        public Telerik.Charting.DataPointCollection<RangeDataPoint> DataPoints
        {
            get
            {
                // The points come from whichever model CreateModel returned.
                return this.model.DataPoints;
            }
        }


        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the Area series Low value.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding LowBinding
        {
            get { return (DataPointBinding)this.GetValue(LowBindingProperty); }
            set { this.SetValue(LowBindingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the Area series High value.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding HighBinding
        {
            get { return (DataPointBinding)this.GetValue(HighBindingProperty); }
            set { this.SetValue(HighBindingProperty, value); }
        }

        internal override Telerik.Charting.ChartSeriesModel Model
        {
            get
            {
                // Exposes the model that CreateModel returned to the base class.
                return this.model;
            }
        }

        /// <summary>
        /// Initializes the data binding for this series.
        /// </summary>
        internal override void InitDataBinding()
        {
            // The cast assumes the data source came from CreateDataSourceInstance. High and low
            // bindings are assigned before base.InitDataBinding is called.
            RangeSeriesBaseDataSource dataSource = (RangeSeriesBaseDataSource)this.dataSource;
            dataSource.HighBinding = this.HighBinding;
            dataSource.LowBinding = this.LowBinding;
            base.InitDataBinding();
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            // InitDataBinding and the binding change callbacks expect a data source of this type.
            return new RangeSeriesBaseDataSource();
        }

        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            // The sampling source receives the high, low and category bindings with one aggregate
            // function each. By default, aggregating two points with highs 5 and 8 and lows 1 and
            // 3 gives a high of 8 and a low of 1.
            return new RangeSeriesSamplingDataSource(chartDataSource, this)
            {
                HighBinding = this.HighBinding,
                LowBinding = this.LowBinding,
                CategoryBinding = this.CategoryBinding,
                HighAggregateFunction = this.GetHighAggregateFunction(),
                LowAggregateFunction = this.GetLowAggregateFunction(),
                CategoryAggregateFunction = this.GetCategoryAggregateFunction()
            };
        }

        /// <summary>
        /// Gets the aggregate function used for HighValue sampling.
        /// </summary>
        protected virtual ChartAggregateFunction GetHighAggregateFunction()
        {
            // Override this to change how high values are combined when points are sampled. The
            // default keeps the maximum.
            return new ChartMaxFunction();
        }

        /// <summary>
        /// Gets the aggregate function used for LowValue sampling.
        /// </summary>
        protected virtual ChartAggregateFunction GetLowAggregateFunction()
        {
            // Override this to change how low values are combined when points are sampled. The
            // default keeps the minimum.
            return new ChartMinFunction();
        }

        private static void OnLowBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RangeSeriesBase series = d as RangeSeriesBase;
            // Before the template is applied the new binding is only stored, and InitDataBinding
            // copies the current value later.
            if (series.IsTemplateApplied)
            {
                (series.dataSource as RangeSeriesBaseDataSource).LowBinding = (e.NewValue as DataPointBinding);

                // The sampling source is optional and is updated only when it exists.
                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as RangeSeriesSamplingDataSource).LowBinding = (e.NewValue as DataPointBinding);
                }
            }
        }

        private static void OnHighBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RangeSeriesBase series = d as RangeSeriesBase;
            // Follows the same rule as the low binding: data sources are updated only after the
            // template is applied, and the sampling source only if present.
            if (series.IsTemplateApplied)
            {
                (series.dataSource as RangeSeriesBaseDataSource).HighBinding = (e.NewValue as DataPointBinding);

                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as RangeSeriesSamplingDataSource).HighBinding = (e.NewValue as DataPointBinding);
                }
            }
        }
    }
}
