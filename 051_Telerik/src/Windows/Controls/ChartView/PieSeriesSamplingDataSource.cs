/*
 * Sampling data source for pie series: each sampled group of items is reduced to one value by an
 * aggregate over ValueBinding, an average unless ValueSamplingFunction is replaced, and that
 * result becomes the Value of a new PieDataPoint.
 */
using System;
using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    internal class PieSeriesSamplingDataSource : SingleValuePointSamplingDataSource
    {
        public PieSeriesSamplingDataSource(ChartDataSource dataSource, ChartSeries series)
            : base(dataSource, series)
        {
            this.ValueSamplingFunction = new ChartAverageFunction();
        }

        public ChartAggregateFunction ValueSamplingFunction { get; set; }

        /// <summary>
        /// Pie series offer no date-time grouping, so date-time sampling always throws
        /// NotSupportedException.
        /// </summary>
        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            throw new NotSupportedException("Pie doesn't support DateTime sampling!");
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            if (this.ValueBinding != null)
            {
                // This name is the key CreateDataPointFromSampling uses to read the result back,
                // so the two strings must match; with no ValueBinding nothing is yielded.
                this.ValueSamplingFunction.FunctionName = "ValueAggregateFunction";
                this.ValueSamplingFunction.SetDataPointBinding(this.ValueBinding);
                yield return this.ValueSamplingFunction;
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            PieDataPoint newPoint = new PieDataPoint();

            AggregateResult valueResult = samplingResults["ValueAggregateFunction"];
            // A null result or a null value leaves the point's Value at its default.
            if (valueResult != null && valueResult.Value != null)
            {
                newPoint.Value = Convert.ToDouble(valueResult.Value);
            }

            return newPoint;
        }
    }
}
