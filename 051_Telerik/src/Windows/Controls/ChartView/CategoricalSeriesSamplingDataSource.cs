using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Sampling source for categorical series of single values: each group's value is the aggregate of its
    /// members' values (their average unless the function is replaced).
    /// </summary>
    internal class CategoricalSeriesSamplingDataSource : CategoricalSeriesSamplingDataSourceBase
    {
        private DataPointBinding valueBinding;

        public CategoricalSeriesSamplingDataSource(ChartDataSource dataSource, ISeries series)
            : base(dataSource, series)
        {
            this.ValueAggregateFunction = new ChartAverageFunction();
        }

        public ChartAggregateFunction ValueAggregateFunction { get; set; }

        public DataPointBinding ValueBinding
        {
            get { return this.valueBinding; }
            set { this.SetBinding(ref this.valueBinding, value); }
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            foreach (AggregateFunction function in base.CreateAggregateFunctions())
            {
                yield return function;
            }

            if (this.ValueBinding != null)
            {
                yield return Prepare(this.ValueAggregateFunction, "ValueAggregateFunction", this.ValueBinding);
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            CategoricalDataPoint point = (CategoricalDataPoint)base.CreateDataPointFromSampling(samplingResults);

            double? value;
            if (TryGetValue(samplingResults, "ValueAggregateFunction", out value))
            {
                point.Value = value.Value;
            }

            return point;
        }

        protected override CategoricalDataPointBase CreateDataPoint()
        {
            return new CategoricalDataPoint();
        }
    }
}
