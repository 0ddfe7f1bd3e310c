/*
 * Sampling data source for categorical range series: on top of the aggregates of its categorical
 * base, it reduces each sampled group to a high and a low, the maximum over HighBinding and the
 * minimum over LowBinding by default, and writes them into the RangeDataPoint the base builds. For
 * group highs 5, 9, 7 and lows 3, 1, 4 the sampled point spans 1 to 9.
 */
using System;
using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    internal class RangeSeriesSamplingDataSource : CategoricalSeriesSamplingDataSourceBase
    {
        private DataPointBinding lowBinding;
        private DataPointBinding highBinding;

        public RangeSeriesSamplingDataSource(ChartDataSource dataSource, ChartSeries series)
            : base(dataSource, series)
        {
            this.HighAggregateFunction = new ChartMaxFunction();
            this.LowAggregateFunction = new ChartMinFunction();
        }

        public ChartAggregateFunction LowAggregateFunction { get; set; }

        public ChartAggregateFunction HighAggregateFunction { get; set; }

        public DataPointBinding LowBinding
        {
            get
            {
                return this.lowBinding;
            }
            set
            {
                if (this.lowBinding == value)
                {
                    return;
                }

                // As with HighBinding, an equal value returns early and a changed one triggers
                // Rebind only when an ItemsSource is attached.
                this.lowBinding = value;
                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }

        public DataPointBinding HighBinding
        {
            get
            {
                return this.highBinding;
            }
            set
            {
                if (this.highBinding == value)
                {
                    return;
                }

                this.highBinding = value;
                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            // The base class's functions come first so the base can still fill its part of the
            // point; the high and low functions follow only when their bindings are set.
            foreach (AggregateFunction function in base.CreateAggregateFunctions())
            {
                yield return function;
            }

            if (this.HighBinding != null)
            {
                // These names are the keys looked up in CreateDataPointFromSampling, so they must
                // match there.
                this.HighAggregateFunction.FunctionName = "HighAggregateFunction";
                this.HighAggregateFunction.SetDataPointBinding(this.HighBinding);
                yield return this.HighAggregateFunction;
            }

            if (this.LowBinding != null)
            {
                this.LowAggregateFunction.FunctionName = "LowAggregateFunction";
                this.LowAggregateFunction.SetDataPointBinding(this.LowBinding);
                yield return this.LowAggregateFunction;
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            // The base creates its point through CreateDataPoint, which here returns a
            // RangeDataPoint, so the cast yields that point with the base values already set.
            RangeDataPoint newPoint = base.CreateDataPointFromSampling(samplingResults) as RangeDataPoint;

            AggregateResult highResult = samplingResults["HighAggregateFunction"];
            if (highResult != null && highResult.Value != null)
            {
                newPoint.High = Convert.ToDouble(highResult.Value);
            }

            AggregateResult lowResult = samplingResults["LowAggregateFunction"];
            if (lowResult != null && lowResult.Value != null)
            {
                newPoint.Low = Convert.ToDouble(lowResult.Value);
            }

            return newPoint;
        }

        /// <summary>
        /// The base's sampling calls this factory, which is what makes the cast in
        /// CreateDataPointFromSampling produce a RangeDataPoint.
        /// </summary>
        protected override CategoricalDataPointBase CreateDataPoint()
        {
            return new RangeDataPoint();
        }
    }
}
