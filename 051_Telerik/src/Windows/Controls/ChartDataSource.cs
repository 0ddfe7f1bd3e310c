/*
 * Shares one ItemsSource and a set of sampling settings among the chart series registered with it.
 * Each dependency property's change callback copies the new value into a private cache field, and
 * the CLR getters return that field. The callback then passes the change to every registered
 * series: a new items source is assigned to each series' sampling data source, while sampling
 * changes and collection change notifications make each one rebind. Series must be added through
 * Register to receive these updates, and Unregister detaches the items source from them again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Provides a data source for Telerik RadChart.
    /// </summary>
    [TelerikToolboxCategory("Data Visualization")]
    public class ChartDataSource : FrameworkElement, IEnumerable<DataPoint>
    {
        /// <summary>
        /// Series that receive this source's ItemsSource and are rebound when the sampling settings
        /// or the collection change; filled and emptied only by Register and Unregister.
        /// </summary>
        internal readonly List<ISeries> RegisteredSeries;

        public ChartDataSource()
        {
            this.RegisteredSeries = new List<ISeries>();
        }

        /// <summary>
        /// Mirrors of the dependency property values, written only by the change callbacks; the
        /// threshold and interval start at the same 1000 and 1 as their property metadata defaults,
        /// so the getters agree with the properties before any value is set.
        /// </summary>
        private IEnumerable itemsSourceCache;
        private SamplingTimeUnit samplingUnitCache;
        private int samplingThresholdCache = 1000;
        private int samplingUnitIntervalCache = 1;

        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable),
            typeof(ChartDataSource),
            new PropertyMetadata(OnItemsSourceChanged));

        /// <summary>
        /// Identifies the SamplingThreshold dependency property.
        /// </summary>
        public static readonly DependencyProperty SamplingThresholdProperty =
           DependencyProperty.Register("SamplingThreshold", typeof(int), typeof(ChartDataSource), new PropertyMetadata(1000, OnSamplingThresholdChanged));

        /// <summary>
        /// Identifies the SamplingUnit dependency property.
        /// </summary>
        public static readonly DependencyProperty SamplingUnitProperty =
            DependencyProperty.Register("SamplingUnit", typeof(SamplingTimeUnit), typeof(ChartDataSource), new PropertyMetadata(SamplingTimeUnit.NONE, OnSamplingUnitPropertyChanged));

        /// <summary>
        /// Identifies the SamplingUnitInterval dependency property.
        /// </summary>
        public static readonly DependencyProperty SamplingUnitIntervalProperty = DependencyProperty.Register("SamplingUnitInterval", typeof(int), typeof(ChartDataSource), new PropertyMetadata(1, OnSamplingUnitIntervalPropertyChanged));

        /// <summary>
        /// Gets or sets the ItemsSource property.
        /// </summary>
        public IEnumerable ItemsSource
        {
            // Reads the cache rather than GetValue, so it reports what OnItemsSourceChanged last
            // stored.
            get
            {
                return this.itemsSourceCache;
            }
            set
            {
                this.SetValue(ChartDataSource.ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SamplingThreshold property.
        /// </summary>
        public int SamplingThreshold
        {
            get
            {
                return this.samplingThresholdCache;
            }
            set
            {
                this.SetValue(ChartDataSource.SamplingThresholdProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SamplingUnit property.
        /// </summary>
        public SamplingTimeUnit SamplingUnit
        {
            get
            {
                return this.samplingUnitCache;
            }
            set
            {
                this.SetValue(ChartDataSource.SamplingUnitProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SamplingUnitInterval property.
        /// </summary>
        public int SamplingUnitInterval
        {
            get
            {
                return this.samplingUnitIntervalCache;
            }
            set
            {
                this.SetValue(ChartDataSource.SamplingUnitIntervalProperty, value);
            }
        }

        /// <summary>
        /// Time-unit sampling wins whenever a unit is set: a SamplingUnit of Day gives
        /// SamplingByTimeUnit, and only NONE falls back to threshold sampling.
        /// </summary>
        internal SamplingMode SamplingMode
        {
            get
            {
                return this.SamplingUnit != SamplingTimeUnit.NONE ? SamplingMode.SamplingByTimeUnit : SamplingMode.SamplingByThreshold;
            }
        }

        /// <summary>
        /// Returns an IEnumerator&lt;DataPoint&gt; to support RadChart backwards-compatibility.
        /// </summary>
        public IEnumerator<DataPoint> GetEnumerator()
        {
            // Yields no points, so enumerating this source is always empty.
            yield break;
        }

        /// <summary>
        /// Returns an IEnumerator&lt;DataPoint&gt; to support RadChart backwards-compatibility.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Hands over the current ItemsSource first, so a series registered after the source was
        /// set starts with it instead of waiting for the next change.
        /// </summary>
        internal void Register(ISeries series)
        {
            series.SamplingDataSource.ItemsSource = this.ItemsSource;
            this.RegisteredSeries.Add(series);
        }

        /// <summary>
        /// Clears the series' items source after removing it from the list, so the series no longer
        /// holds this source's collection.
        /// </summary>
        internal void Unregister(ISeries series)
        {
            this.RegisteredSeries.Remove(series);
            if (series.SamplingDataSource != null)
            {
                series.SamplingDataSource.ItemsSource = null;
            }
        }

        static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartDataSource dataSource = d as ChartDataSource;
            IEnumerable newItemsSource = (IEnumerable)e.NewValue;
            // The cache is updated before the series loop, so each series and the ItemsSource
            // getter see the same new value.
            dataSource.itemsSourceCache = newItemsSource;
            // Moving the handler from the old collection to the new one means only the current
            // collection can trigger RebindSeries; a source that does not implement
            // INotifyCollectionChanged raises no rebinds.
            if (e.OldValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= dataSource.OnCollectionChanged;
            }

            if (e.NewValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)e.NewValue).CollectionChanged += dataSource.OnCollectionChanged;
            }

            // Registered series get the new source directly here, not through RebindSeries.
            foreach (var series in dataSource.RegisteredSeries)
            {
                series.SamplingDataSource.ItemsSource = newItemsSource;
            }
        }

        /// <summary>
        /// Each sampling callback stores the new value in its cache and then rebinds every
        /// registered series so that they sample again with it.
        /// </summary>
        static void OnSamplingThresholdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataSource = d as ChartDataSource;
            dataSource.samplingThresholdCache = (int)e.NewValue;
            dataSource.RebindSeries();
        }

        static void OnSamplingUnitPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataSource = d as ChartDataSource;
            dataSource.samplingUnitCache = (SamplingTimeUnit)e.NewValue;
            dataSource.RebindSeries();
        }

        static void OnSamplingUnitIntervalPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataSource = d as ChartDataSource;
            dataSource.samplingUnitIntervalCache = (int)e.NewValue;
            dataSource.RebindSeries();
        }

        void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.RebindSeries();
        }

        /// <summary>
        /// Asks each registered series' sampling data source to rebind; this runs for sampling
        /// changes and for every collection change notification.
        /// </summary>
        void RebindSeries()
        {
            foreach (var series in this.RegisteredSeries)
            {
                series.SamplingDataSource.Rebind();
            }
        }
    }
}
