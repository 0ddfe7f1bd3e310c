/*
 * Fills a series with aggregated points instead of one point per item. Setting ItemsSource wraps
 * the source in a QueryableCollectionView and groups it, either by a computed group size
 * (threshold mode) or by time unit. Each group's aggregate results then become one point through
 * the abstract CreateDataPointFromSampling. Subclasses supply the aggregate functions; when they
 * supply none, no grouping is added and the series ends up empty. DataBindSeries clears and
 * refills the model between BeginUpdate and EndUpdate. Rebind, reached through binding changes,
 * clears the grouping and resamples on the existing view, except after a bind that produced no
 * points, when it rebuilds the view.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using Telerik.Charting;
    using Telerik.Windows.Data;

    internal abstract class ChartSeriesSamplingDataSource
    {
        /// <summary>
        /// Holds the sampling settings read on each pass: SamplingMode, SamplingThreshold,
        /// SamplingUnit and SamplingUnitInterval.
        /// </summary>
        internal ChartDataSource dataSource;
        /// <summary>
        /// The series whose model receives the sampled points and whose OnDataBindingComplete is
        /// raised.
        /// </summary>
        internal ISeries series;

        IEnumerable itemsSource;
        /// <summary>
        /// The view that does the grouping and aggregation. It is disposed and replaced on every
        /// Bind, and reused with its groups cleared on Rebind.
        /// </summary>
        QueryableCollectionView internalView;
        /// <summary>
        /// True when the last Bind produced no points. The next Rebind then builds a fresh view
        /// instead of regrouping the old one.
        /// </summary>
        bool initialItemsCountWasZero;

        public ChartSeriesSamplingDataSource(ChartDataSource dataSource, ISeries series)
        {
            this.dataSource = dataSource;
            this.series = series;
        }

        public IEnumerable ItemsSource
        {
            get
            {                
                return this.itemsSource;                
            }
            set
            {
                // Compares by reference, so assigning the same collection again does not resample
                // it.
                if (this.itemsSource == value)
                {
                    return;
                }

                this.itemsSource = value;
                this.Bind();
            }
        }

        internal abstract AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor();

        internal abstract IEnumerable<AggregateFunction> CreateAggregateFunctions();

        internal abstract IDataPoint CreateDataPointFromSampling(AggregateResultCollection samplingResults);

        /// <summary>
        /// Computes the number of items per group. For example, 10,000 items with a threshold of
        /// 3,000 give ceil(3.33) = 4. An input of 500 items gives 1, and 0 items also give 1
        /// through Max.
        /// </summary>
        internal int CalculateThresholdGroupSize(int itemCount)
        {
            int samplingThreshold = this.dataSource.SamplingThreshold;
            int groupSize = System.Math.Max(1, (int)System.Math.Ceiling(itemCount / (double)samplingThreshold));
            return groupSize;
        }

        /// <summary>
        /// Existing descriptors are removed before DoSampling adds new ones. Without this, each
        /// rebind would stack another grouping level onto the view.
        /// </summary>
        internal void Rebind()
        {
            if (this.initialItemsCountWasZero)
            {
                // The flag is reset before Bind, which sets it again from the new result.
                this.initialItemsCountWasZero = false;

                this.Bind();
                return;
            }

            if (this.internalView != null && this.internalView.IsGrouped)
            {
                this.internalView.GroupDescriptors.Clear();
            }

            this.DoSampling();
        }

        internal void OnBindingChanged()
        {
            if (this.ItemsSource != null)
            {
                this.Rebind();
            }
        }

        private void Bind()
        {
            // The previous view is disposed before the new one is built.
            if (this.internalView != null)
            {
                this.internalView.Dispose();
                this.internalView = null;
            }

            if (this.ItemsSource != null)
            {
                IEnumerable itemsSource = this.ItemsSource;

                if (itemsSource is INotifyCollectionChanged)
                {
                    // Only sources that raise collection changes are wrapped in IEnumerableProxy
                    // before the view is built.
                    itemsSource = new IEnumerableProxy(itemsSource);
                }

                this.internalView = new QueryableCollectionView(itemsSource);
                this.DoSampling();
                // Read after sampling. An empty source, or a pass that added no grouping, leaves
                // zero points and sends the next Rebind through a full Bind.
                this.initialItemsCountWasZero = this.series.Model.DataPoints.Count == 0;
            }
            else
            {
                // With no source there is no view, so DataBindSeries only clears the points and
                // EndUpdate marks the series as unbound.
                this.DataBindSeries();
            }
        }

        /// <summary>
        /// SamplingMode values other than these two add no grouping, and DataBindSeries then
        /// empties the series.
        /// </summary>
        private void DoSampling()
        {
            if (this.dataSource.SamplingMode == SamplingMode.SamplingByThreshold)
            {
                this.SampleThresholdData();
            }
            else if (this.dataSource.SamplingMode == SamplingMode.SamplingByTimeUnit)
            {
                this.SampleDateTimeData();
            }

            this.DataBindSeries();
        }

        /// <summary>
        /// Adds every function the subclass supplies and reports whether the descriptor now holds
        /// any.
        /// </summary>
        private bool TryPopulateAggregateFunctions(AggregatedGroupDescriptorBase samplingDescriptor)
        {
            foreach (var aggregateFunction in this.CreateAggregateFunctions())
            {
                samplingDescriptor.AggregateFunctions.Add(aggregateFunction);
            }

            return samplingDescriptor.AggregateFunctions.Count > 0;
        }

        private void SampleThresholdData()
        {
            // Calculate the size of the group in elements based on the size of the collection
            int groupSize = this.CalculateThresholdGroupSize(this.internalView.Count);

            var descriptor = new ChartSamplingGroupDescriptor(groupSize);
            bool hasAggregateFunctions = this.TryPopulateAggregateFunctions(descriptor);

            if (hasAggregateFunctions)
            {
                // The descriptor is added only when it has at least one aggregate function.
                // Otherwise the view stays ungrouped and no points are produced.
                this.internalView.GroupDescriptors.Add(descriptor);
            }
        }

        /// <summary>
        /// A null descriptor from the subclass turns time sampling off, which leaves the series
        /// empty after DataBindSeries.
        /// </summary>
        private void SampleDateTimeData()
        {
            var descriptor = this.CreateDateTimeGroupDescriptor();

            if (descriptor != null)
            {
                (descriptor as IChartDateTimeGroupDescriptor).TimeUnit = this.dataSource.SamplingUnit;
                (descriptor as IChartDateTimeGroupDescriptor).TimeUnitInterval = this.dataSource.SamplingUnitInterval;
                bool hasAggregateFunctions = this.TryPopulateAggregateFunctions(descriptor);
                if (hasAggregateFunctions)
                {
                    // There is no sense to first group by year, no need to sort by year
                    if (this.dataSource.SamplingUnit == SamplingTimeUnit.Year)
                    {
                        this.internalView.GroupDescriptors.Add(descriptor);
                    }
                    else
                    {
                        var innerGroupDescriptor = this.CreateDateTimeGroupDescriptor();
                        (innerGroupDescriptor as IChartDateTimeGroupDescriptor).TimeUnit = SamplingTimeUnit.Year;
                        this.internalView.GroupDescriptors.Add(innerGroupDescriptor);
                        this.internalView.GroupDescriptors.Add(descriptor);
                    }
                }
            }
        }

        private IEnumerator<IDataPoint> EnumerateSampledData()
        {
            if (this.internalView != null && this.internalView.IsGrouped)
            {
                // The last IChartGroupDescriptor supplies the aggregate functions that every group
                // is evaluated with.
                IGroupDescriptor samplingDescriptor = this.internalView.GroupDescriptors
                    .LastOrDefault(
                        groupDescriptor => groupDescriptor is IChartGroupDescriptor);
        
                IEnumerable<AggregateFunction> aggregateFunction = samplingDescriptor.GetAggregateFunctions();
        
                // Each group from the flattened group tree becomes one point whose DataItem is a
                // DataPointSamplingInfo wrapping the results and the group, not a source item. The
                // iterator runs lazily while DataBindSeries enumerates it.
                foreach (AggregateFunctionsGroup aggregateFunctionsGroup in
                    this.internalView.Groups.Cast<IGroup>().Flatten())
                {
                    var result = aggregateFunctionsGroup.GetAggregateResults(aggregateFunction);
                    var newDataPoint = this.CreateDataPointFromSampling(result);
                    var dataPointSamplingInfo = new DataPointSamplingInfo(result, aggregateFunctionsGroup);
                    newDataPoint.DataItem = dataPointSamplingInfo;
        
                    yield return newDataPoint;
                }
            }
        }
        
        /// <summary>
        /// Clears and refills the points within one update window. An ungrouped view, or no view at
        /// all, yields nothing and leaves the series empty.
        /// </summary>
        private void DataBindSeries()
        {
            this.BeginUpdate();
            this.series.Model.DataPoints.Clear();
        
            using (IEnumerator<IDataPoint> sampledData = this.EnumerateSampledData())
            {
                while (sampledData.MoveNext())
                {
                    this.series.Model.DataPoints.Add(sampledData.Current);
                }
            }
        
            this.EndUpdate();
        }

        private void BeginUpdate()
        {
            this.series.Model.CanModifyDataPoints = true;
        }

        private void EndUpdate()
        {
            this.series.Model.CanModifyDataPoints = false;

            // The series is notified when it was bound before or is bound now, so clearing a bound
            // source still raises one callback.
            bool wasBound = this.series.Model.IsDataBound;
            this.series.Model.IsDataBound = !(this.ItemsSource == null);

            if (wasBound || this.series.Model.IsDataBound)
            {
                this.series.OnDataBindingComplete();
            }
        }
    }
}
