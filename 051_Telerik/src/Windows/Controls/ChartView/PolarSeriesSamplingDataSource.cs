/*
 * Sampling data source for polar series: each sampled group of items is reduced to an angle and a
 * value by two aggregates, both averages by default, and the two results fill a new
 * PolarDataPoint. Setting either binding to a different object rebinds the source while items are
 * attached, so the aggregates are rebuilt against the new binding.
 */
using System;
using System.Collections.Generic;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    internal class PolarSeriesSamplingDataSource : ChartSeriesSamplingDataSource
    {
        private DataPointBinding valueBinding;
        private DataPointBinding angleBinding;

        public PolarSeriesSamplingDataSource(ChartDataSource dataSource, ChartSeries series)
            : base(dataSource, series)
        {
            this.ValueAggregateFunction = new ChartAverageFunction();
            this.AngleAggregateFunction = new ChartAverageFunction();
        }

        public ChartAggregateFunction ValueAggregateFunction { get; set; }

        public ChartAggregateFunction AngleAggregateFunction { get; set; }

        public DataPointBinding ValueBinding
        {
            get
            {
                return this.valueBinding;
            }
            set
            {
                // Assigning the same binding again returns here and triggers no rebind.
                if (this.valueBinding == value)
                {
                    return;
                }

                this.valueBinding = value;
                // Without an ItemsSource there is nothing to resample, so the new binding is only
                // stored.
                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }

        public DataPointBinding AngleBinding
        {
            get
            {
                return this.angleBinding;
            }
            set
            {
                if (this.angleBinding == value)
                {
                    return;
                }

                this.angleBinding = value;
                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }

        /// <summary>
        /// Polar series offer no date-time grouping, so date-time sampling throws
        /// NotSupportedException.
        /// </summary>
        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            throw new NotSupportedException("Polar series don't support DateTime sampling!");
        }

        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            // Each function is yielded only when its binding is set, angle first; the FunctionName
            // values are the keys read back in CreateDataPointFromSampling.
            if (this.AngleBinding != null)
            {
                this.AngleAggregateFunction.FunctionName = "AngleAggregateFunction";
                this.AngleAggregateFunction.SetDataPointBinding(this.AngleBinding);
                yield return this.AngleAggregateFunction;
            }
            if (this.ValueBinding != null)
            {
                this.ValueAggregateFunction.FunctionName = "ValueAggregateFunction";
                this.ValueAggregateFunction.SetDataPointBinding(this.ValueBinding);
                yield return this.ValueAggregateFunction;
            }
        }

        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            PolarDataPoint newPoint = new PolarDataPoint();

            // Missing or null results leave Angle or Value at the PolarDataPoint defaults, so with
            // only AngleBinding set the point gets an averaged angle and a default value.
            AggregateResult angleResult = samplingResults["AngleAggregateFunction"];
            if (angleResult != null && angleResult.Value != null)
            {
                newPoint.Angle = Convert.ToDouble(angleResult.Value);
            }

            AggregateResult valueResult = samplingResults["ValueAggregateFunction"];
            if (valueResult != null && valueResult.Value != null)
            {
                newPoint.Value = Convert.ToDouble(valueResult.Value);
            }

            return newPoint;
        }
    }
}
