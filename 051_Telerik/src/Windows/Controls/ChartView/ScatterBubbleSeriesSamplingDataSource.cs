/*
 * Adds a bubble size aggregate, an average by default, to the X and Y aggregates of the scatter
 * sampling source. The base yields its functions first and the bubble function comes last. When a
 * sampled point is built, the base creates it through the overridden CreateDataPoint, which is why
 * the cast to ScatterBubbleDataPoint holds. The result is then read back under the same name the
 * function was given, so the name string and the lookup must match.
 */
using System;
using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    class ScatterBubbleSeriesSamplingDataSource : ScatterSeriesSamplingDataSource
    {
        DataPointBinding bubbleSizeBinding;

        internal ScatterBubbleSeriesSamplingDataSource(ChartDataSource dataSource, ScatterBubbleSeries series)
            : base(dataSource, series)
        {
            // Averages each group by default; callers may assign another aggregate.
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
                    // Changing the binding rebuilds the sampled data only when items are present.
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

            // With no bubble size binding the function is left out, so sampling has no bubble
            // result.
            if (this.BubbleSizeBinding != null)
            {
                this.BubbleSizeAggregateFunction.FunctionName = "BubbleSizeAggregateFunction";
                this.BubbleSizeAggregateFunction.SetDataPointBinding(this.BubbleSizeBinding);
                yield return this.BubbleSizeAggregateFunction;
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            ScatterBubbleDataPoint point = (ScatterBubbleDataPoint)base.CreateDataPointFromSampling(samplingResults);

            // This entry is null when no binding was set; BubbleSize then keeps the point's
            // default.
            AggregateResult bubbleSizeResult = samplingResults["BubbleSizeAggregateFunction"];
            if (bubbleSizeResult != null && bubbleSizeResult.Value != null)
            {
                point.BubbleSize = Convert.ToDouble(bubbleSizeResult.Value);
            }

            return point;
        }

        protected override ScatterDataPoint CreateDataPoint()
        {
            return new ScatterBubbleDataPoint();
        }
    }
}
