/*
 * Turns sampled groups of items into scatter points. The X and Y bindings each feed an aggregate
 * function, an average by default. Each group's results, looked up by the function names, become
 * one point's XValue and YValue. Date-time grouping is rejected. Changing a binding rebinds only
 * when an ItemsSource is set. CreateDataPoint is virtual, so subclasses can choose the point type
 * that sampling fills.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    class ScatterSeriesSamplingDataSource : ChartSeriesSamplingDataSource
    {
        DataPointBinding xValueBinding;
        DataPointBinding yValueBinding;

        public ScatterSeriesSamplingDataSource(ChartDataSource dataSource, ChartSeries series)
            : base(dataSource, series)
        {
            // With the default average, a group whose X values are 1, 2 and 6 gives the point an
            // XValue of 3.
            this.XValueAggregateFunction = new ChartAverageFunction();
            this.YValueAggregateFunction = new ChartAverageFunction();
        }

        public ChartAggregateFunction XValueAggregateFunction { get; set; }

        public ChartAggregateFunction YValueAggregateFunction { get; set; }

        public DataPointBinding XValueBinding
        {
            get
            {
                return this.xValueBinding;
            }
            set
            {
                // Reassigning the same instance skips the rebind.
                if (this.xValueBinding == value)
                {
                    return;
                }

                this.xValueBinding = value;

                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }

        public DataPointBinding YValueBinding
        {
            get
            {
                return this.yValueBinding;
            }
            set
            {
                if (this.yValueBinding == value)
                {
                    return;
                }
                this.yValueBinding = value;

                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }  

        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            // Sampling by date is refused here, so any date-time grouping path throws.
            throw new NotSupportedException("Scatter series don't support DateTime sampling!");
        }

        /// <summary>
        /// This is an iterator, so the functions are named and bound only when the sequence is
        /// enumerated; a missing binding drops its function entirely.
        /// </summary>
        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        { 
            if (this.XValueBinding != null)
            {
                // This name is the key read back in CreateDataPointFromSampling.
                this.XValueAggregateFunction.FunctionName = "XValueAggregateFunction";
                this.XValueAggregateFunction.SetDataPointBinding(this.XValueBinding);
                yield return this.XValueAggregateFunction;
            }

            if (this.YValueBinding != null)
            {
                this.YValueAggregateFunction.FunctionName = "YValueAggregateFunction";
                this.YValueAggregateFunction.SetDataPointBinding(this.YValueBinding);
                yield return this.YValueAggregateFunction;
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            // The point comes from the virtual factory, so subclass point types are filled in
            // here.
            ScatterDataPoint point = this.CreateDataPoint();

            AggregateResult xResult = samplingResults["XValueAggregateFunction"];
            // A missing or null result leaves XValue at the point's default.
            if (xResult != null && xResult.Value != null)
            {
                point.XValue = Convert.ToDouble(xResult.Value);
            }

            AggregateResult yResult = samplingResults["YValueAggregateFunction"];
            if (yResult != null && yResult.Value != null)
            {
                // Y follows the same rules as X, so a point may end up with only one of its two
                // values set.
                point.YValue = Convert.ToDouble(yResult.Value);
            }

            return point;
        }

        protected virtual ScatterDataPoint CreateDataPoint()
        {
            return new ScatterDataPoint();
        }
    }
}
