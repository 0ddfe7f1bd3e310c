using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Sampling source for bubble series: each group's bubble size is the aggregate of its members' sizes (their
    /// average unless the function is replaced), besides its category and value.
    /// </summary>
    internal class BubbleSeriesSamplingDataSource : CategoricalSeriesSamplingDataSource
    {
        private DataPointBinding bubbleSizeBinding;

        public BubbleSeriesSamplingDataSource(ChartDataSource dataSource, ISeries series)
            : base(dataSource, series)
        {
            this.BubbleSizeAggregateFunction = new ChartAverageFunction();
        }

        public ChartAggregateFunction BubbleSizeAggregateFunction { get; set; }

        public DataPointBinding BubbleSizeBinding
        {
            get { return this.bubbleSizeBinding; }
            set { this.SetBinding(ref this.bubbleSizeBinding, value); }
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            foreach (AggregateFunction function in base.CreateAggregateFunctions())
            {
                yield return function;
            }

            if (this.BubbleSizeBinding != null)
            {
                yield return Prepare(this.BubbleSizeAggregateFunction, "BubbleSizeAggregateFunction", this.BubbleSizeBinding);
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            BubbleDataPoint point = (BubbleDataPoint)base.CreateDataPointFromSampling(samplingResults);

            double? value;
            if (TryGetValue(samplingResults, "BubbleSizeAggregateFunction", out value))
            {
                point.BubbleSize = value.Value;
            }

            return point;
        }

        protected override CategoricalDataPointBase CreateDataPoint()
        {
            return new BubbleDataPoint();
        }
    }
}
