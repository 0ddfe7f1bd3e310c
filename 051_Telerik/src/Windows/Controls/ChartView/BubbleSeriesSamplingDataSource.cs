using System;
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
            get
            {
                return this.bubbleSizeBinding;
            }
            set
            {
                if (this.bubbleSizeBinding == value)
                {
                    return;
                }

                this.bubbleSizeBinding = value;
                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            foreach (AggregateFunction function in base.CreateAggregateFunctions())
            {
                yield return function;
            }

            if (this.BubbleSizeBinding != null)
            {
                this.BubbleSizeAggregateFunction.FunctionName = "BubbleSizeAggregateFunction";
                this.BubbleSizeAggregateFunction.SetDataPointBinding(this.BubbleSizeBinding);
                yield return this.BubbleSizeAggregateFunction;
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            BubbleDataPoint point = (BubbleDataPoint)base.CreateDataPointFromSampling(samplingResults);

            AggregateResult bubbleSizeResult = samplingResults["BubbleSizeAggregateFunction"];
            if (bubbleSizeResult != null && bubbleSizeResult.Value != null)
            {
                point.BubbleSize = Convert.ToDouble(bubbleSizeResult.Value);
            }

            return point;
        }

        protected override CategoricalDataPointBase CreateDataPoint()
        {
            return new BubbleDataPoint();
        }
    }
}
