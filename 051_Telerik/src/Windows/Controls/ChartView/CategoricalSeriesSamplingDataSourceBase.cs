using System;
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
            get { return this.categoryBinding; }
            set { this.SetBinding(ref this.categoryBinding, value); }
        }

        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            return this.CategoryBinding == null ? null : this.CategoryBinding.CreateDateTimeGroupDescriptor();
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            if (this.CategoryBinding != null)
            {
                yield return Prepare(this.CategoryAggregateFunction, "CategoryAggregateFunction", this.CategoryBinding);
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

        /// <summary>
        /// The function, named and bound to take the binding's values of a group's members.
        /// </summary>
        protected static ChartAggregateFunction Prepare(ChartAggregateFunction function, string name, DataPointBinding binding)
        {
            function.FunctionName = name;
            function.SetDataPointBinding(binding);
            return function;
        }

        /// <summary>
        /// The result of the function of the name as a number; false where the group has none.
        /// </summary>
        protected static bool TryGetValue(AggregateResultCollection samplingResults, string name, out double? value)
        {
            AggregateResult result = samplingResults[name];
            value = result != null && result.Value != null ? Convert.ToDouble(result.Value) : (double?)null;
            return value.HasValue;
        }

        protected void SetBinding(ref DataPointBinding field, DataPointBinding value)
        {
            if (field != value)
            {
                field = value;
                this.OnBindingChanged();
            }
        }
    }
}
