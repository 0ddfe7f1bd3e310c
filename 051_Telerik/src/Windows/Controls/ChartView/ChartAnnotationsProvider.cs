/*
 * Generates chart annotations from the items of a source collection and keeps every registered
 * chart in step with it. Each item is given a descriptor, chosen by the selector if one is set and
 * otherwise the first entry of the descriptor collection, and that descriptor builds the
 * annotation. The AnnotationCreated event may then replace or supply the annotation. Created
 * annotations are flagged through a private attached property, so a rebuild removes only flagged
 * annotations and leaves ones added by hand. Changes to the source, its contents, the selector or
 * the descriptors schedule one deferred rebuild of all registered charts through the dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a dynamic provider of <see cref="ChartAnnotation"/>s. Used as a single item for the 
    /// <see cref="RadCartesianChart.Annotations"/> and <see cref="RadPolarChart.Annotations"/> collections.
    /// </summary>
    [ContentProperty("AnnotationDescriptors")]
    public class ChartAnnotationsProvider : InheritanceContextPropagator
    {
        /// <summary>
        /// Identifies the <see cref="Source" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(IEnumerable), typeof(ChartAnnotationsProvider), new PropertyMetadata(OnSourceChanged));

        /// <summary>
        /// Identifies the <see cref="AnnotationDescriptorSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationDescriptorSelectorProperty =
            DependencyProperty.Register("AnnotationDescriptorSelector",
            typeof(ChartAnnotationDescriptorSelector),
            typeof(ChartAnnotationsProvider), new PropertyMetadata(OnAnnotationDescriptorSelectorChanged));

        /// <summary>
        /// Marks annotations created by a provider. The property is static, so the flag is shared
        /// by every provider instance, and removal on a chart takes out flagged annotations
        /// whichever provider added them.
        /// </summary>
        private static readonly DependencyProperty IsDynamicProperty = DependencyProperty.RegisterAttached("IsDynamic", typeof(bool), typeof(ChartAnnotationsProvider), new PropertyMetadata(false));

        /// <summary>
        /// Kept equal to the Source dependency property by OnSourceChanged; the Source getter
        /// returns this field.
        /// </summary>
        private IEnumerable sourceCache;
        /// <summary>
        /// Charts are held through weak references. Update skips null entries and calls CleanUp
        /// afterwards.
        /// </summary>
        private WeakReferenceList<RadChartBase> charts;
        private ChartAnnotationDescriptorCollection descriptors;
        private ChartAnnotationDescriptorSelector descriptorSelectorCache;
        /// <summary>
        /// True from the moment ScheduleUpdate posts Update until Update starts, so repeated change
        /// notifications in one dispatcher turn queue only one rebuild.
        /// </summary>
        private bool isUpdateScheduled;
        /// <summary>
        /// Weak subscription to the current source's CollectionChanged; stays null when the source
        /// does not implement INotifyCollectionChanged.
        /// </summary>
        private WeakEventListener<ChartAnnotationsProvider, object, NotifyCollectionChangedEventArgs> collectionChangedListener;

        /// <summary>
        /// Crreates a new instance of the <see cref="ChartAnnotationsProvider"/> class.
        /// </summary>
        public ChartAnnotationsProvider()
        {
            this.charts = new WeakReferenceList<RadChartBase>();
            this.descriptors = new ChartAnnotationDescriptorCollection();
            // Adding, removing or restyling a descriptor changes which annotations would be
            // produced, so both events schedule a rebuild.
            this.descriptors.CollectionChanged += this.Descriptors_CollectionChanged;
            this.descriptors.DescriptorPropertyChanged += this.Descriptors_DescriptorPropertyChanged;
        }

        /// <summary>
        /// Occurs whenever the <see cref="ChartAnnotationsProvider"/> creates an annotation for a source item.
        /// </summary>
        public event EventHandler<ChartAnnotationCreatedEventArgs> AnnotationCreated;

        /// <summary>
        /// Gets the source collection of context items used to create <see cref="ChartAnnotation"/>s.
        /// </summary>
        public IEnumerable Source
        {
            get
            {
                return this.sourceCache;
            }
            set
            {
                this.SetValue(ChartAnnotationsProvider.SourceProperty, value);
            }
        }

        /// <summary>
        /// Gets the collection of descriptors used to generate annotations from the <see cref="Source"/>.
        /// </summary>
        public ChartAnnotationDescriptorCollection AnnotationDescriptors
        {
            get
            {
                return this.descriptors;
            }
        }

        /// <summary>
        /// Gets the <see cref="AnnotationDescriptorSelector"/>.
        /// </summary>
        public ChartAnnotationDescriptorSelector AnnotationDescriptorSelector
        {
            get
            {
                return this.descriptorSelectorCache;
            }
            set
            {
                this.SetValue(AnnotationDescriptorSelectorProperty, value);
            }
        }

        /// <summary>
        /// Registers the chart and builds its annotations at once, without waiting for a scheduled
        /// update.
        /// </summary>
        internal void AddListener(RadChartBase chart)
        {
            this.charts.Add(chart);
            this.AddAnnotations(chart);
        }

        internal void RemoveListener(RadChartBase chart)
        {
            this.charts.Remove(chart);
            RemoveAnnotations(chart);
        }

        private static void SetIsDynamic(DependencyObject instance, bool value)
        {
            if (instance == null)
            {
                throw new System.ArgumentNullException();
            }

            instance.SetValue(IsDynamicProperty, value);
        }

        private static bool GetIsDynamic(DependencyObject instance)
        {
            if (instance == null)
            {
                throw new System.ArgumentNullException();
            }

            return (bool)instance.GetValue(IsDynamicProperty);
        }

        private static void OnSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var instance = (ChartAnnotationsProvider)target;
            // The cache is set before reattaching because AttachCollectionChanged reads
            // sourceCache to find the collection to observe.
            instance.sourceCache = (IEnumerable)args.NewValue;
            instance.EnsureCollectionChanged();
            instance.ScheduleUpdate();
        }

        private static void OnAnnotationDescriptorSelectorChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var instance = (ChartAnnotationsProvider)target;
            // The selector is only consulted when annotations are next created, so a new selector
            // takes effect at the scheduled rebuild.
            instance.descriptorSelectorCache = (ChartAnnotationDescriptorSelector)args.NewValue;
            instance.ScheduleUpdate();
        }

        private static void RemoveAnnotations(RadChartBase chart)
        {
            // Copies the annotations first so RemoveAnnotation calls do not alter the sequence
            // being enumerated. Annotations never flagged read the default false and stay on the
            // chart.
            List<ChartAnnotation> annotations = new List<ChartAnnotation>(chart.EnumerateAnnotations());
            foreach (var item in annotations)
            {
                bool isDynamic = GetIsDynamic(item);
                if (isDynamic)
                {
                    chart.RemoveAnnotation(item);
                }
            }
        }

        private ChartAnnotation CreateAnnotationInternal(object context)
        {
            return this.CreateAnnotationCore(context);
        }

        private ChartAnnotation CreateAnnotationCore(object context)
        {
            ChartAnnotation annotation = null;
            ChartAnnotationDescriptor descriptor = this.GetDescriptor(context);
            if (descriptor != null)
            {
                annotation = descriptor.CreateAnnotation(context);
            }

            // The event is raised even when no descriptor exists or the descriptor returns null,
            // so a handler can create the annotation itself or swap the one made; whatever
            // args.Annotation holds afterwards is returned.
            ChartAnnotationCreatedEventArgs args = new ChartAnnotationCreatedEventArgs(context, annotation);
            this.RaiseAnnotationCreated(args);
            return args.Annotation;
        }

        private void RaiseAnnotationCreated(ChartAnnotationCreatedEventArgs args)
        {
            EventHandler<ChartAnnotationCreatedEventArgs> handler = this.AnnotationCreated;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private ChartAnnotationDescriptor GetDescriptor(object context)
        {
            ChartAnnotationDescriptor descriptor = null;
            if (this.AnnotationDescriptorSelector != null)
            {
                descriptor = this.AnnotationDescriptorSelector.SelectDescriptor(this, context);
            }

            // A selector that returns null falls back to the first descriptor. For example, with
            // descriptors [A, B] and a selector returning null, A is used; with no descriptors the
            // result is null.
            if (descriptor == null && this.descriptors.Count > 0)
            {
                descriptor = this.descriptors[0];
            }

            return descriptor;
        }

        private void EnsureCollectionChanged()
        {
            // Detaching first stops the previous source from triggering rebuilds once it has been
            // replaced.
            this.DetachCollectionChanged();
            this.AttachCollectionChanged();
        }

        private void DetachCollectionChanged()
        {
            if (this.collectionChangedListener != null) 
            {
                this.collectionChangedListener.Detach();
                this.collectionChangedListener = null;
            }
        }

        private void AttachCollectionChanged()
        {
            INotifyCollectionChanged observable = this.sourceCache as INotifyCollectionChanged;
            if (observable != null)
            {
                // The weak listener keeps the source collection's event subscription from holding
                // the provider alive.
                this.collectionChangedListener = new WeakEventListener<ChartAnnotationsProvider, object, NotifyCollectionChangedEventArgs>(this);
                this.collectionChangedListener.OnEventAction = (instance, source, eventArgs) => instance.Source_CollectionChanged(source, eventArgs);
                // The detach action captures this observable, so it unsubscribes from the
                // collection it was attached to even after sourceCache points elsewhere.
                this.collectionChangedListener.OnDetachAction = (listener) =>
                {
                    observable.CollectionChanged -= listener.OnEvent;
                };

                observable.CollectionChanged += this.collectionChangedListener.OnEvent;
            }
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.ScheduleUpdate();
        }

        private void AddAnnotations(RadChartBase chart)
        {
            if (this.Source == null)
            {
                return;
            }

            // Each item yields at most one annotation, and items for which creation returns null
            // are skipped. For example, five items with two nulls add three annotations.
            foreach (var item in this.Source)
            {
                ChartAnnotation annotation = this.CreateAnnotationInternal(item);
                if (annotation != null)
                {
                    // The flag is set before adding, so a later RemoveAnnotations recognises the
                    // annotation as generated.
                    SetIsDynamic(annotation, true);
                    chart.AddAnnotation(annotation);
                }
            }
        }

        private void Descriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.ScheduleUpdate();
        }

        private void Descriptors_DescriptorPropertyChanged(object sender, EventArgs e)
        {
            this.ScheduleUpdate();
        }

        private void ScheduleUpdate()
        {
            if (this.isUpdateScheduled)
            {
                return;
            }

            this.isUpdateScheduled = true;
            // Update runs later on the dispatcher. For example, a source change followed by two
            // descriptor additions in the same turn post one Update, not three.
            this.Dispatcher.BeginInvoke(new Action(this.Update));
        }

        private void Update()
        {
            // Cleared first so that changes raised during the rebuild schedule a fresh update.
            this.isUpdateScheduled = false;
            foreach (RadChartBase chart in this.charts)
            {
                if (chart != null)
                {
                    // Each update is a full rebuild: all flagged annotations are removed and then
                    // recreated from the current source.
                    RemoveAnnotations(chart);
                    AddAnnotations(chart);
                }
            }

            // Drops list entries whose charts have been collected.
            this.charts.CleanUp<RadChartBase>();
        }
    }
}
