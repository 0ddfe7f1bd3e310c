/*
 * Sampling data source for funnel series that applies a single aggregate function, a
 * ChartAverageFunction by default, to the value binding. Each sample's result is turned into the
 * Value of a new FunnelDataPoint. DateTime sampling is rejected.
 */
using System;
using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    using Charting = global::Telerik.Charting;

    internal class FunnelSeriesSamplingDataSource : SingleValuePointSamplingDataSource
    {
        /// <summary>
        /// Creats new instace of the <see cref="FunnelSeriesSamplingDataSource"/> class.
        /// </summary>
        public FunnelSeriesSamplingDataSource(ChartDataSource dataSource, ChartSeries series)
            :base(dataSource, series)
        {
            // Can be replaced through ValueSamplingFunction, and is only configured when
            // CreateAggregateFunctions runs.
            this.ValueSamplingFunction = new ChartAverageFunction();
        }

        /// <summary>
        /// Gets or sets the ValueSamplingFunction property.
        /// </summary>
        public ChartAggregateFunction ValueSamplingFunction { get; set; }

        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            throw new NotSupportedException("Funnel chart doesn't support DateTime sampling!");
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            // Without a ValueBinding, no aggregate function is yielded.
            if (this.ValueBinding != null)
            {
                // This name is the key that CreateDataPointFromSampling looks up, so both strings
                // must stay identical.
                this.ValueSamplingFunction.FunctionName = "ValueAggregateFunction";
                this.ValueSamplingFunction.SetDataPointBinding(this.ValueBinding);
                yield return this.ValueSamplingFunction;
            }
        }

        internal override Charting.IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            FunnelDataPoint funnelDataPoint = new FunnelDataPoint();

            AggregateResult valueAggregateResult = samplingResults["ValueAggregateFunction"];
            // A null result or null value leaves the point's Value at its default instead of
            // converting.
            if (valueAggregateResult != null && valueAggregateResult.Value != null)
            {
                funnelDataPoint.Value = Convert.ToDouble(valueAggregateResult.Value);
            }

            return funnelDataPoint;
        }
    }
}
