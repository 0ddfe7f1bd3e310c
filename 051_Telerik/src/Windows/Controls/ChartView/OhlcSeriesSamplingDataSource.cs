using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Sampling source for financial series: each group becomes one OHLC point from the aggregates of its
    /// members' high, low, open and close values.
    /// </summary>
    internal class OhlcSeriesSamplingDataSource : CategoricalSeriesSamplingDataSourceBase
    {
        private DataPointBinding highBinding;
        private DataPointBinding lowBinding;
        private DataPointBinding openBinding;
        private DataPointBinding closeBinding;

        public OhlcSeriesSamplingDataSource(ChartDataSource dataSource, ISeries series)
            : base(dataSource, series)
        {
            this.HighAggregateFunction = new ChartMaxFunction();
            this.LowAggregateFunction = new ChartMinFunction();
            this.OpenAggregateFunction = new MemberFirstFunction();
            this.CloseAggregateFunction = new MemberLastFunction();
        }

        public ChartAggregateFunction HighAggregateFunction { get; set; }

        public ChartAggregateFunction LowAggregateFunction { get; set; }

        public ChartAggregateFunction OpenAggregateFunction { get; set; }

        public ChartAggregateFunction CloseAggregateFunction { get; set; }

        public DataPointBinding HighBinding
        {
            get { return this.highBinding; }
            set { this.SetBinding(ref this.highBinding, value); }
        }

        public DataPointBinding LowBinding
        {
            get { return this.lowBinding; }
            set { this.SetBinding(ref this.lowBinding, value); }
        }

        public DataPointBinding OpenBinding
        {
            get { return this.openBinding; }
            set { this.SetBinding(ref this.openBinding, value); }
        }

        public DataPointBinding CloseBinding
        {
            get { return this.closeBinding; }
            set { this.SetBinding(ref this.closeBinding, value); }
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            foreach (AggregateFunction function in base.CreateAggregateFunctions())
            {
                yield return function;
            }

            if (this.HighBinding != null)
            {
                yield return Prepare(this.HighAggregateFunction, "HighAggregateFunction", this.HighBinding);
            }

            if (this.LowBinding != null)
            {
                yield return Prepare(this.LowAggregateFunction, "LowAggregateFunction", this.LowBinding);
            }

            if (this.OpenBinding != null)
            {
                yield return Prepare(this.OpenAggregateFunction, "OpenAggregateFunction", this.OpenBinding);
            }

            if (this.CloseBinding != null)
            {
                yield return Prepare(this.CloseAggregateFunction, "CloseAggregateFunction", this.CloseBinding);
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            OhlcDataPoint point = (OhlcDataPoint)base.CreateDataPointFromSampling(samplingResults);

            double? value;
            if (TryGetValue(samplingResults, "HighAggregateFunction", out value))
            {
                point.High = value.Value;
            }

            if (TryGetValue(samplingResults, "LowAggregateFunction", out value))
            {
                point.Low = value.Value;
            }

            if (TryGetValue(samplingResults, "OpenAggregateFunction", out value))
            {
                point.Open = value.Value;
            }

            if (TryGetValue(samplingResults, "CloseAggregateFunction", out value))
            {
                point.Close = value.Value;
            }

            return point;
        }

        protected override CategoricalDataPointBase CreateDataPoint()
        {
            return new OhlcDataPoint();
        }
    }
}
