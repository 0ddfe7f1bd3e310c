using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Sampling source for categorical series: each sampled group becomes one point whose category is the
    /// group's aggregated category (its first member's, unless the function is replaced). Time sampling groups
    /// the items by their category.
    /// </summary>
    internal abstract class CategoricalSeriesSamplingDataSourceBase : ChartSeriesSamplingDataSource
    {
        private DataPointBinding categoryBinding;

        public CategoricalSeriesSamplingDataSourceBase(ChartDataSource dataSource, ISeries series)
            : base(dataSource, series)
        {
            this.CategoryAggregateFunction = new MemberFirstFunction();
        }

        public ChartAggregateFunction CategoryAggregateFunction { get; set; }

        public DataPointBinding CategoryBinding
        {
            get
            {
                return this.categoryBinding;
            }
            set
            {
                if (this.categoryBinding == value)
                {
                    return;
                }

                this.categoryBinding = value;
                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }

        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            return this.CategoryBinding == null ? null : this.CategoryBinding.CreateDateTimeGroupDescriptor();
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            if (this.CategoryBinding != null)
            {
                this.CategoryAggregateFunction.FunctionName = "CategoryAggregateFunction";
                this.CategoryAggregateFunction.SetDataPointBinding(this.CategoryBinding);
                yield return this.CategoryAggregateFunction;
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            CategoricalDataPointBase point = this.CreateDataPoint();

            AggregateResult categoryResult = samplingResults["CategoryAggregateFunction"];
            if (categoryResult != null)
            {
                point.Category = categoryResult.Value;
            }

            return point;
        }

        protected abstract CategoricalDataPointBase CreateDataPoint();
    }
}
