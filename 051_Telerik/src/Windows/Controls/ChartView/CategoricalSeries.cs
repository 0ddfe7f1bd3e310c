using System.Windows;
using Telerik.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Markup;


namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a base class for all categorical series styled by a palette.
    /// </summary>
    public abstract class CategoricalSeries : CategoricalSeriesBase
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the ValueBinding dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueBindingProperty =
           DependencyProperty.Register("ValueBinding", typeof(DataPointBinding), typeof(CategoricalSeries),
           new PropertyMetadata(null, OnValueBindingChanged));
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets an object implementing IValueBinding which determines
        /// how the data point values will be extracted from the data source.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding ValueBinding
        {
            get
            {
                return this.GetValue(ValueBindingProperty) as DataPointBinding;
            }
            set
            {
                this.SetValue(ValueBindingProperty, value);
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// InitDataBinding and OnValueBindingChanged cast the data source to the type created here.
        /// </summary>
        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new CategoricalSeriesDataSource();
        }

        /// <summary>
        /// ValueBinding is set first. The base call then adds CategoryBinding before the shared
        /// setup runs.
        /// </summary>
        internal override void InitDataBinding()
        {
            CategoricalSeriesDataSource categoricalSeriesDataSource = (CategoricalSeriesDataSource)this.dataSource;

            categoricalSeriesDataSource.ValueBinding = this.ValueBinding;

            base.InitDataBinding();
        }

        /// <summary>
        /// The sampling source receives both bindings and both aggregate functions once, at
        /// creation. Later binding changes reach it only through the property-changed callbacks.
        /// </summary>
        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            return new CategoricalSeriesSamplingDataSource(chartDataSource, this)
            {
                CategoryBinding = this.CategoryBinding,
                ValueBinding = this.ValueBinding,
                CategoryAggregateFunction = this.GetCategoryAggregateFunction(),
                ValueAggregateFunction = this.GetValueAggregateFunction()
            };
        }

        /// <summary>
        /// Gets an instance of a ChartAggregateFunction to be used to aggregate values in the current
        /// viewport. Implementers should override this method to return a proper function they work with.
        /// </summary>
        protected virtual ChartAggregateFunction GetValueAggregateFunction()
        {
            // By default the values in an aggregated group are averaged.
            return new ChartAverageFunction();
        }
        #endregion

        /// <summary>
        /// This mirrors CombineModeProperty, and the getter returns it instead of calling GetValue.
        /// Only OnCombineModePropertyChanged writes it, so a value that never passes through the
        /// dependency property never shows here.
        /// </summary>
        private Telerik.Charting.ChartSeriesCombineMode combineModeCache;

        #region Public Properties
        /// <summary>
        /// Identifies the CombineMode dependency property.
        /// </summary>
        public static readonly DependencyProperty CombineModeProperty =
           DependencyProperty.Register("CombineMode", typeof(Telerik.Charting.ChartSeriesCombineMode), typeof(CategoricalSeries),
           new PropertyMetadata(Telerik.Charting.ChartSeriesCombineMode.None, OnCombineModePropertyChanged));

        /// <summary>
        /// Gets or sets a value that determines how series of the same type will be combined: None, stack together or over each other.
        /// </summary>
        public ChartSeriesCombineMode CombineMode
        {
            get { return this.combineModeCache; }
            set { this.SetValue(CategoricalSeries.CombineModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the key by which the series behaves when CombineMode = Stack.
        /// The default value is null so all series are stacked together. 
        /// Use different keys to stack manually.        
        /// </summary>
        public object StackGroupKey
        {
            // This is not a dependency property and is stored only on the model. The model must be
            // a CategoricalSeriesModel.
            get { return ((this.Model as CategoricalSeriesModel).StackGroupKey); }
            set { (this.Model as CategoricalSeriesModel).StackGroupKey = value; }
        }

        /// <summary>
        /// Returns a collection of data points for this series.
        /// </summary>
        public DataPointCollection<CategoricalDataPoint> DataPoints
        {
            get { return (this.Model as CategoricalSeriesModel).DataPoints; }
        }
        #endregion

        private static void OnValueBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var categoricalSeries = d as CategoricalSeries;
            // As with CategoryBinding, before the template is applied only the property holds the
            // new value.
            if ((categoricalSeries).IsTemplateApplied)
            {
                (categoricalSeries.dataSource as CategoricalSeriesDataSource).ValueBinding = e.NewValue as DataPointBinding;

                if (categoricalSeries.samplingDataSource != null)
                {
                    (categoricalSeries.samplingDataSource as CategoricalSeriesSamplingDataSource).ValueBinding = e.NewValue as DataPointBinding;
                }
            }
        }

        private static void OnCombineModePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            CategoricalSeries series = target as CategoricalSeries;

            // The cache must be written first, because the next line reads CombineMode, which
            // returns the cache.
            series.combineModeCache = (Telerik.Charting.ChartSeriesCombineMode)args.NewValue;
            ((series.Model as CategoricalSeriesModel)).CombineMode = series.CombineMode;
        }
    }
}
