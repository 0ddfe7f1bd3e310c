using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Describes the series that a <see cref="ChartSeriesProvider"/> makes for an item of its source: of the type its
    /// style targets (else its default type), styled, with the item as data context and, with an items source path,
    /// bound to the item's points.
    /// </summary>
    public class ChartSeriesDescriptor : DependencyObject
    {
        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.Register("Style", typeof(Style), typeof(ChartSeriesDescriptor), new PropertyMetadata(null, OnStylePropertyChanged));

        public static readonly DependencyProperty ItemsSourcePathProperty =
            DependencyProperty.Register("ItemsSourcePath", typeof(string), typeof(ChartSeriesDescriptor), new PropertyMetadata(null, OnItemsSourcePathChanged));

        internal event EventHandler PropertyChanged;

        public Style Style
        {
            get { return (Style)this.GetValue(StyleProperty); }
            set { this.SetValue(StyleProperty, value); }
        }

        /// <summary>
        /// The path, within the item, of the points of the series.
        /// </summary>
        public string ItemsSourcePath
        {
            get { return (string)this.GetValue(ItemsSourcePathProperty); }
            set { this.SetValue(ItemsSourcePathProperty, value); }
        }

        /// <summary>
        /// The type of series made when the style names none.
        /// </summary>
        public virtual Type DefaultType
        {
            get
            {
                return null;
            }
        }

        internal ChartSeries CreateInstance(object context)
        {
            return this.CreateInstanceCore(context);
        }

        protected virtual ChartSeries CreateInstanceCore(object context)
        {
            Type type = this.Style != null && typeof(ChartSeries).IsAssignableFrom(this.Style.TargetType) ? this.Style.TargetType : this.DefaultType;
            if (type == null)
            {
                return null;
            }

            ChartSeries series = (ChartSeries)Activator.CreateInstance(type);
            if (this.Style != null)
            {
                series.Style = this.Style;
            }

            series.DataContext = context;
            if (!string.IsNullOrEmpty(this.ItemsSourcePath))
            {
                series.SetBinding(ChartSeries.ItemsSourceProperty, new Binding(this.ItemsSourcePath));
            }

            return series;
        }

        internal void RaisePropertyChanged(string propertyName)
        {
            EventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private static void OnStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ((ChartSeriesDescriptor)target).RaisePropertyChanged("Style");
        }

        private static void OnItemsSourcePathChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ((ChartSeriesDescriptor)target).RaisePropertyChanged("ItemsSourcePath");
        }
    }

    /// <summary>
    /// Makes a chart's series from the items of a source, one series an item, by its first series descriptor; the
    /// charts that use the provider hear of each change of the source (a reset when the descriptors change).
    /// </summary>
    [ContentProperty("SeriesDescriptors")]
    public class ChartSeriesProvider : InheritanceContextPropagator
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(IEnumerable), typeof(ChartSeriesProvider), new PropertyMetadata(null, OnSourceChanged));

        /// <summary>
        /// The actions that tell a chart to make all its provided series again.
        /// </summary>
        internal static readonly List<CollectionChangedActionTuple> ResetAction = new List<CollectionChangedActionTuple> { CollectionChangedActionTuple.ResetAction };

        private static readonly DependencyProperty IsDynamicSeriesProperty =
            DependencyProperty.RegisterAttached("IsDynamicSeries", typeof(bool), typeof(ChartSeriesProvider), new PropertyMetadata(false));

        private readonly WeakReferenceList<RadChartBase> charts = new WeakReferenceList<RadChartBase>();
        private readonly ObservableCollection<ChartSeriesDescriptor> descriptors = new ObservableCollection<ChartSeriesDescriptor>();
        private readonly Dictionary<ChartSeries, ChartSeriesDescriptor> descriptorAssociations = new Dictionary<ChartSeries, ChartSeriesDescriptor>();
        private WeakEventListener<ChartSeriesProvider, object, NotifyCollectionChangedEventArgs> collectionChangedListener;

        public ChartSeriesProvider()
        {
            this.descriptors.CollectionChanged += this.Descriptors_CollectionChanged;
        }

        public IEnumerable Source
        {
            get { return (IEnumerable)this.GetValue(SourceProperty); }
            set { this.SetValue(SourceProperty, value); }
        }

        public ObservableCollection<ChartSeriesDescriptor> SeriesDescriptors
        {
            get
            {
                return this.descriptors;
            }
        }

        /// <summary>
        /// True for a series that a provider made.
        /// </summary>
        internal static bool GetIsDynamicSeries(ChartSeries series)
        {
            return (bool)series.GetValue(IsDynamicSeriesProperty);
        }

        internal void AddListener(RadChartBase chart)
        {
            this.charts.CleanUp();
            this.charts.Add(chart);
        }

        internal void RemoveListener(RadChartBase chart)
        {
            this.charts.Remove(chart);
        }

        /// <summary>
        /// A series for each item of the source that a descriptor makes one for.
        /// </summary>
        internal IEnumerable<ChartSeries> CreateSeries()
        {
            List<ChartSeries> result = new List<ChartSeries>();
            if (this.Source == null)
            {
                return result;
            }

            foreach (object item in this.Source)
            {
                ChartSeries series = this.CreateSeries(item);
                if (series != null)
                {
                    result.Add(series);
                }
            }

            return result;
        }

        /// <summary>
        /// The series of the item, marked as made by a provider; null without a descriptor that makes one.
        /// </summary>
        internal ChartSeries CreateSeries(object item)
        {
            if (this.descriptors.Count == 0)
            {
                return null;
            }

            ChartSeriesDescriptor descriptor = this.descriptors[0];
            ChartSeries series = descriptor.CreateInstance(item);
            if (series != null)
            {
                series.SetValue(IsDynamicSeriesProperty, true);
                this.descriptorAssociations[series] = descriptor;
            }

            return series;
        }

        /// <summary>
        /// The series left its chart: the provider forgets which descriptor made it.
        /// </summary>
        internal void RemoveDescriptorAssociation(ChartSeries series)
        {
            this.descriptorAssociations.Remove(series);
        }

        private static void OnSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartSeriesProvider provider = (ChartSeriesProvider)target;
            provider.DetachCollectionChanged();
            provider.AttachCollectionChanged(args.NewValue as INotifyCollectionChanged);
            provider.NotifyListeners(ResetAction);
        }

        private void AttachCollectionChanged(INotifyCollectionChanged observable)
        {
            if (observable == null)
            {
                return;
            }

            this.collectionChangedListener = new WeakEventListener<ChartSeriesProvider, object, NotifyCollectionChangedEventArgs>(this);
            this.collectionChangedListener.OnEventAction = (instance, source, eventArgs) => instance.Source_CollectionChanged(eventArgs);
            this.collectionChangedListener.OnDetachAction = (listener) =>
            {
                observable.CollectionChanged -= listener.OnEvent;
            };

            observable.CollectionChanged += this.collectionChangedListener.OnEvent;
        }

        private void DetachCollectionChanged()
        {
            if (this.collectionChangedListener != null)
            {
                this.collectionChangedListener.Detach();
                this.collectionChangedListener = null;
            }
        }

        /// <summary>
        /// Single items added, removed or replaced are told as such; anything else as a reset.
        /// </summary>
        private void Source_CollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            List<CollectionChangedActionTuple> actions;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    actions = new List<CollectionChangedActionTuple> { new CollectionChangedActionTuple(e.Action, -1, e.NewStartingIndex, e.NewItems[0]) };
                    break;
                case NotifyCollectionChangedAction.Remove:
                    actions = new List<CollectionChangedActionTuple> { new CollectionChangedActionTuple(e.Action, e.OldStartingIndex, -1, null) };
                    break;
                case NotifyCollectionChangedAction.Replace:
                    actions = new List<CollectionChangedActionTuple> { new CollectionChangedActionTuple(e.Action, e.OldStartingIndex, e.NewStartingIndex, e.NewItems[0]) };
                    break;
                default:
                    actions = ResetAction;
                    break;
            }

            this.NotifyListeners(actions);
        }

        private void Descriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ChartSeriesDescriptor descriptor in e.OldItems)
                {
                    descriptor.PropertyChanged -= this.Descriptor_PropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (ChartSeriesDescriptor descriptor in e.NewItems)
                {
                    descriptor.PropertyChanged += this.Descriptor_PropertyChanged;
                }
            }

            this.NotifyListeners(ResetAction);
        }

        private void Descriptor_PropertyChanged(object sender, EventArgs e)
        {
            this.NotifyListeners(ResetAction);
        }

        private void NotifyListeners(List<CollectionChangedActionTuple> actions)
        {
            foreach (RadChartBase chart in this.charts)
            {
                if (chart != null)
                {
                    chart.OnSeriesProviderStateChanged(actions);
                }
            }

            this.charts.CleanUp();
        }
    }
}
