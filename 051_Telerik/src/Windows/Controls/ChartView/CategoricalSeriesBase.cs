using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;


namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Categorical series are styled by palettes which define the styling per data points.
    /// </summary>    
    public abstract class CategoricalSeriesBase : CartesianSeries
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the CategoryBinding dependency property.
        /// </summary>
        public static readonly DependencyProperty CategoryBindingProperty =
           DependencyProperty.Register("CategoryBinding", typeof(DataPointBinding), typeof(CategoricalSeriesBase),
           new PropertyMetadata(null, OnCategoryBindingChanged));
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets an object implementing IValueBinding which determines
        /// how the categories will be extracted from the data source.
        /// </summary>   
        [System.ComponentModel.TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding CategoryBinding
        {
            get
            {
                return this.GetValue(CategoryBindingProperty) as DataPointBinding;
            }
            set
            {
                this.SetValue(CategoryBindingProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// The category binding is assigned before the base call, so it is already on the data
        /// source when the base setup runs. The cast requires the created data source to be a
        /// CategoricalSeriesDataSourceBase.
        /// </summary>
        internal override void InitDataBinding()
        {
            CategoricalSeriesDataSourceBase categoricalSeriesDataSource = (CategoricalSeriesDataSourceBase)this.dataSource;
            categoricalSeriesDataSource.CategoryBinding = this.CategoryBinding;

            base.InitDataBinding();
        }

        /// <summary>
        /// Gets an instance of a ChartAggregateFunction to be used to aggregate values in the current
        /// viewport. Implementers should override this method to return a proper function they work with.
        /// </summary>
        protected virtual ChartAggregateFunction GetCategoryAggregateFunction()
        {
            // By default each aggregated category group is represented by its first member.
            return new MemberFirstFunction();
        }

        private static void OnCategoryBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var series = (CategoricalSeriesBase)target;

            // Before the template is applied, only the property value changes. InitDataBinding
            // later reads the property and copies it to the data source.
            if (series.IsTemplateApplied)
            {
                ((CategoricalSeriesDataSourceBase)series.dataSource).CategoryBinding = (DataPointBinding)args.NewValue;

                // The sampling source may be null. When it exists, it gets the same binding so
                // both sources extract categories alike.
                if (series.samplingDataSource != null)
                {
                    ((CategoricalSeriesSamplingDataSourceBase)series.samplingDataSource).CategoryBinding = (DataPointBinding)args.NewValue;
                }
            }
        }
    }
}
