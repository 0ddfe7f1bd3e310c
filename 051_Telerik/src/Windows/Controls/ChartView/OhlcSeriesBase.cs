using System.ComponentModel;
using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a technical analysis style series where a symbol drawn with its open and close values on price bargraph with its low and high as extremes.
    /// </summary>
    public abstract class OhlcSeriesBase : CategoricalSeriesBase
    {
        /// <summary>
        /// The getter reads this cache instead of the dependency property, so it only reflects
        /// values that went through OnLegendSettingsChanged.
        /// </summary>
        private SeriesLegendSettings legendSettingsCache;
        private Telerik.Charting.OhlcSeriesModel model;

        /// <summary>
        /// Gets or sets the current legend settings for this series.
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
            get
            {
                return this.legendSettingsCache;
            }
        }

        /// <summary>
        /// Keeps the cache in step with the dependency property and then raises the instance
        /// notification with the old and new settings.
        /// </summary>
        private static void OnLegendSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the same instance again is ignored, so no change notification is raised for
            // it.
            if (e.OldValue == e.NewValue)
            {
                return;
            }

            OhlcSeriesBase series = d as OhlcSeriesBase;
            // A value of another legend settings type becomes null here, because the property is
            // typed as SeriesLegendSettings.
            series.legendSettingsCache = e.NewValue as SeriesLegendSettings;
            series.OnLegendSettingsChanged(e.OldValue as SeriesLegendSettings, series.legendSettingsCache);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OhlcSeriesBase" /> class.
        /// </summary>
        protected OhlcSeriesBase()
        {
            this.model = new OhlcSeriesModel();
        }

        /// <summary>
        /// Gets the data points of the chart series.
        /// </summary>
        public Telerik.Charting.DataPointCollection<OhlcDataPoint> DataPoints
        {
            get
            {
                return this.model.DataPoints;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the High value of the series.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding HighBinding
        {
            get { return (DataPointBinding)this.GetValue(HighBindingProperty); }
            set { this.SetValue(HighBindingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the Low value of the series.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding LowBinding
        {
            get { return (DataPointBinding)this.GetValue(LowBindingProperty); }
            set { this.SetValue(LowBindingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the Open value of the series.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding OpenBinding
        {
            get { return (DataPointBinding)this.GetValue(OpenBindingProperty); }
            set { this.SetValue(OpenBindingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataPointBinding" /> that provides data for the Close value of the series.
        /// </summary>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding CloseBinding
        {
            get { return (DataPointBinding)this.GetValue(CloseBindingProperty); }
            set { this.SetValue(CloseBindingProperty, value); }
        }

        internal override Telerik.Charting.ChartSeriesModel Model
        {
            get
            {
                return this.model;
            }
        }

        internal override string Family
        {
            get
            {
                return "Ohlc";
            }
        }

        internal override bool SupportsDefaultVisuals
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each candle or bar is drawn as its own shape and not in a batch.
        /// </summary>
        internal override bool SupportsShapeBatching
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Initializes the data binding for this series.
        /// </summary>
        internal override void InitDataBinding()
        {
            // Expects the instance from CreateDataSourceInstance; a different type would give null
            // and fail on the next line.
            OhlcSeriesDataSource dataSource = (this.dataSource as OhlcSeriesDataSource);
            dataSource.HighBinding = this.HighBinding;
            dataSource.LowBinding = this.LowBinding;
            dataSource.OpenBinding = this.OpenBinding;
            dataSource.CloseBinding = this.CloseBinding;

            base.InitDataBinding();
        }

        /// <summary>
        /// Each OHLC field thins by its own rule: high takes the max, low the min, open the first
        /// and close the last member of a group. For example, the closes 10, 12, 11 become 11.
        /// </summary>
        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            return new OhlcSeriesSamplingDataSource(chartDataSource, this)
            {
                CategoryBinding = this.CategoryBinding,
                HighBinding = this.HighBinding,
                LowBinding = this.LowBinding,
                OpenBinding = this.OpenBinding,
                CloseBinding = this.CloseBinding,
                CategoryAggregateFunction = this.GetCategoryAggregateFunction(),
                HighAggregateFunction = this.GetHighAggregateFunction(),
                LowAggregateFunction = this.GetLowAggregateFunction(),
                OpenAggregateFunction = this.GetOpenAggregateFunction(),
                CloseAggregateFunction = this.GetCloseAggregateFunction()
            };
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new OhlcSeriesDataSource();
        }

        /// <summary>
        /// Gets the aggregate function used for HighValue sampling.
        /// </summary>
        protected virtual ChartAggregateFunction GetHighAggregateFunction()
        {
            return new ChartMaxFunction();
        }

        /// <summary>
        /// Gets the aggregate function used for LowValue sampling.
        /// </summary>
        protected virtual ChartAggregateFunction GetLowAggregateFunction()
        {
            return new ChartMinFunction();
        }

        /// <summary>
        /// Gets the aggregate function used for OpenValue sampling.
        /// </summary>
        protected virtual ChartAggregateFunction GetOpenAggregateFunction()
        {
            return new MemberFirstFunction();
        }

        /// <summary>
        /// Gets the aggregate function used for CloseValue sampling.
        /// </summary>
        protected virtual ChartAggregateFunction GetCloseAggregateFunction()
        {
            return new MemberLastFunction();
        }

        /// <summary>
        /// Before the template is applied the new binding is only stored; InitDataBinding copies it
        /// across later. After that it goes straight to the live data source and, when sampling is
        /// active, to the sampling source too.
        /// </summary>
        private static void OnHighBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OhlcSeriesBase series = d as OhlcSeriesBase;
            if (series.IsTemplateApplied)
            {
                (series.dataSource as OhlcSeriesDataSource).HighBinding = (e.NewValue as DataPointBinding);

                // The sampling source exists only while sampling is in use, so it may be null.
                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as OhlcSeriesSamplingDataSource).HighBinding = (e.NewValue as DataPointBinding);
                }
            }
        }

        private static void OnLowBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OhlcSeriesBase series = d as OhlcSeriesBase;
            if (series.IsTemplateApplied)
            {
                (series.dataSource as OhlcSeriesDataSource).LowBinding = (e.NewValue as DataPointBinding);

                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as OhlcSeriesSamplingDataSource).LowBinding = (e.NewValue as DataPointBinding);
                }
            }
        }

        private static void OnOpenBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OhlcSeriesBase series = d as OhlcSeriesBase;
            if (series.IsTemplateApplied)
            {
                (series.dataSource as OhlcSeriesDataSource).OpenBinding = (e.NewValue as DataPointBinding);

                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as OhlcSeriesSamplingDataSource).OpenBinding = (e.NewValue as DataPointBinding);
                }
            }
        }

        private static void OnCloseBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OhlcSeriesBase series = d as OhlcSeriesBase;
            if (series.IsTemplateApplied)
            {
                (series.dataSource as OhlcSeriesDataSource).CloseBinding = (e.NewValue as DataPointBinding);

                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as OhlcSeriesSamplingDataSource).CloseBinding = (e.NewValue as DataPointBinding);
                }
            }
        }
        /// <summary>Identifies the <see cref="LegendSettings" /> dependency property.</summary>
        public static readonly DependencyProperty LegendSettingsProperty = DependencyProperty.Register("LegendSettings", typeof(SeriesLegendSettings), typeof(OhlcSeriesBase), new PropertyMetadata(OnLegendSettingsChanged));

        /// <summary>Identifies the <see cref="HighBinding" /> dependency property.</summary>
        public static readonly DependencyProperty HighBindingProperty = DependencyProperty.Register("HighBinding", typeof(DataPointBinding), typeof(OhlcSeriesBase), new PropertyMetadata(null, new PropertyChangedCallback(OnHighBindingChanged)));
        /// <summary>Identifies the <see cref="LowBinding" /> dependency property.</summary>
        public static readonly DependencyProperty LowBindingProperty = DependencyProperty.Register("LowBinding", typeof(DataPointBinding), typeof(OhlcSeriesBase), new PropertyMetadata(null, new PropertyChangedCallback(OnLowBindingChanged)));
        /// <summary>Identifies the <see cref="OpenBinding" /> dependency property.</summary>
        public static readonly DependencyProperty OpenBindingProperty = DependencyProperty.Register("OpenBinding", typeof(DataPointBinding), typeof(OhlcSeriesBase), new PropertyMetadata(null, new PropertyChangedCallback(OnOpenBindingChanged)));
        /// <summary>Identifies the <see cref="CloseBinding" /> dependency property.</summary>
        public static readonly DependencyProperty CloseBindingProperty = DependencyProperty.Register("CloseBinding", typeof(DataPointBinding), typeof(OhlcSeriesBase), new PropertyMetadata(null, new PropertyChangedCallback(OnCloseBindingChanged)));
    }
}
