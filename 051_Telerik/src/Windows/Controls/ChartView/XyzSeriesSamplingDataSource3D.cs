/*
 * Samples items into XYZ points by aggregating, per group, each coordinate that has a binding,
 * using averages by default. CreateAggregateFunctions attaches each non-null binding to its
 * function under a fixed name, and CreateDataPointFromSampling reads the results back by those
 * same names. Time-unit sampling is off because CreateDateTimeGroupDescriptor returns null, which
 * leaves threshold sampling as the mode that produces points. Changing a binding resamples through
 * OnBindingChanged.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using Telerik.Charting;
    using Telerik.Windows.Data;

    internal class XyzSeriesSamplingDataSource3D : ChartSeriesSamplingDataSource
    {
        DataPointBinding xValueBinding;
        DataPointBinding yValueBinding;
        DataPointBinding zValueBinding;

        internal XyzSeriesSamplingDataSource3D(ChartDataSource dataSource, ISeries series)
            : base(dataSource, series)
        {
            // Every coordinate starts with an average. A function assigned to these properties
            // later is renamed and rebound the next time the functions are created.
            this.XValueAggregateFunction = new ChartAverageFunction();
            this.YValueAggregateFunction = new ChartAverageFunction();
            this.ZValueAggregateFunction = new ChartAverageFunction();
        }

        internal ChartAggregateFunction XValueAggregateFunction { get; set; }

        internal ChartAggregateFunction YValueAggregateFunction { get; set; }

        internal ChartAggregateFunction ZValueAggregateFunction { get; set; }

        internal DataPointBinding XValueBinding
        {
            get
            {
                return this.xValueBinding;
            }
            set
            {                
                if (this.xValueBinding == value)
                {
                    return;
                }

                this.xValueBinding = value;
                this.OnBindingChanged();
            }
        }

        internal DataPointBinding YValueBinding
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
                this.OnBindingChanged();
            }
        }

        internal DataPointBinding ZValueBinding
        {
            get
            {
                return this.zValueBinding;
            }
            set
            {
                if (this.zValueBinding == value)
                {
                    return;
                }

                this.zValueBinding = value;
                this.OnBindingChanged();
            }
        }

        /// <summary>
        /// This is a lazy iterator, so names and bindings are applied only when
        /// TryPopulateAggregateFunctions enumerates it. The same function instances are reused on
        /// every sampling pass. With no bindings set, it yields nothing, no grouping is added, and
        /// the series ends up empty.
        /// </summary>
        internal override IEnumerable<AggregateFunction> CreateAggregateFunctions()
        {
            if (this.xValueBinding != null)
            {
                // The name is the key that CreateDataPointFromSampling reads the result under, so
                // both strings must stay identical. The same holds for the Y and Z names.
                this.XValueAggregateFunction.FunctionName = "XValueAggregateFunction";
                this.XValueAggregateFunction.SetDataPointBinding(this.xValueBinding);
                yield return this.XValueAggregateFunction;
            }

            if (this.yValueBinding != null)
            {
                this.YValueAggregateFunction.FunctionName = "YValueAggregateFunction";
                this.YValueAggregateFunction.SetDataPointBinding(this.yValueBinding);
                yield return this.YValueAggregateFunction;
            }
            
            if (this.zValueBinding != null)
            {
                this.ZValueAggregateFunction.FunctionName = "ZValueAggregateFunction";
                this.ZValueAggregateFunction.SetDataPointBinding(this.zValueBinding);
                yield return this.ZValueAggregateFunction;
            }
        }
        
        internal override IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults)
        {
            var dataPoint = this.CreateDataPoint();
        
            // A coordinate whose result or result value is null keeps the new point's default
            // value.
            var xValueAggregateResult = samplingResults["XValueAggregateFunction"];
            if (xValueAggregateResult != null && xValueAggregateResult.Value != null)
            {
                dataPoint.XValue = xValueAggregateResult.Value;
            }
        
            var yValueAggregateResult = samplingResults["YValueAggregateFunction"];
            if (yValueAggregateResult != null && yValueAggregateResult.Value != null)
            {
                dataPoint.YValue = yValueAggregateResult.Value;
            }
        
            var zValueAggregateResult = samplingResults["ZValueAggregateFunction"];
            if (zValueAggregateResult != null && zValueAggregateResult.Value != null)
            {
                dataPoint.ZValue = zValueAggregateResult.Value;
            }
        
            return dataPoint;
        }

        /// <summary>
        /// Returning null makes SampleDateTimeData add nothing, so the SamplingByTimeUnit mode
        /// yields an empty series.
        /// </summary>
        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            return null;
        }

        /// <summary>
        /// Subclasses override this to change the point type, as the surface variant does.
        /// </summary>
        internal virtual XyzDataPoint3D CreateDataPoint()
        {
            return new XyzDataPoint3D();
        }
    }
}
