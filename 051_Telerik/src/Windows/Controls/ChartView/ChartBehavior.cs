/*
 * Lets pluggable behaviors hook into a chart and keeps the chart informed as behaviors are added,
 * removed, replaced or cleared. A ChartBehavior is bound to its host through Attach and released
 * through Detach. While attached, it follows the host's adorner canvas through the TemplateChanged
 * event and passes both the old and the new canvas to subclasses. ChartBehaviorCollection listens
 * to its own change notifications and reports each change to the owning chart as a
 * BehaviorCollectionChangedInfo. It also keeps a parallel backup list, so that on a reset the
 * chart can be told which behaviors were removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Data;
using System.Diagnostics;
using System.Collections.Specialized;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Describes a single change. Add fills AddedBehavior, Remove fills RemovedBehavior, Replace
    /// fills both, and Reset leaves both null and lists the removed items in ClearedBehaviors.
    /// </summary>
    internal class BehaviorCollectionChangedInfo
    {
        internal BehaviorCollectionChangedInfo(ChartBehavior added, ChartBehavior removed, NotifyCollectionChangedAction action)
        {
            this.AddedBehavior = added;
            this.RemovedBehavior = removed;
            this.Action = action;
        }

        internal BehaviorCollectionChangedInfo(IEnumerable<ChartBehavior> clearedBehaviors)
            : this(null, null, NotifyCollectionChangedAction.Reset)
        {
            this.ClearedBehaviors = clearedBehaviors;
        }

        public ChartBehavior AddedBehavior { get; private set; }

        public ChartBehavior RemovedBehavior { get; private set; }

        public IEnumerable<ChartBehavior> ClearedBehaviors { get; private set; }

        public NotifyCollectionChangedAction Action { get; private set; }
    }

    /// <summary>
    /// Represents a base class for behaviors of the <see cref="RadChartBase"/> control.
    /// </summary>
    /// 
    public abstract class ChartBehavior: InheritanceContextPropagator
    {
        internal RadChartBase chart;
        internal ChartPlotAreaModel plotArea;
        
        /// <summary>
        /// Gets an instance of the <see cref="RadChartBase"/> control that hosts this <see cref="ChartBehavior"/>.
        /// </summary>
        public RadChartBase Chart
        {
            get
            {
                return this.chart;
            }
        }

        /// <summary>
        /// Gets or sets the Canvas that contains all behaviors' adorners and isn't transformed by zoom.
        /// </summary>
        protected Canvas AdornerContainer
        {
            get;
            set;
        }

        internal void Attach(RadChartBase host)
        {
            // The chart and plotArea fields are set first, so both OnChartTemplateChanged and
            // OnAttached can already use them.
            this.chart = host;

            this.plotArea = host.chartArea.plotArea;

            // When the template is already in place, its TemplateChanged event has already fired.
            // The current canvas is therefore passed here with a null old container, so subclasses
            // still receive it.
            if (this.chart.IsTemplateApplied)
            {
                this.AdornerContainer = this.chart.adornerContainer;
                this.OnChartTemplateChanged(null, this.AdornerContainer);
            }

            this.chart.TemplateChanged += this.ChartTemplateChanged;
            
            this.OnAttached();
        }

        internal void Detach()
        {
            // OnDetached runs before the chart reference is cleared, so overrides can still reach
            // Chart. Afterwards Chart is null, while plotArea and AdornerContainer keep their last
            // values.
            this.OnDetached();

            this.chart.TemplateChanged -= this.ChartTemplateChanged;
            this.chart = null;
        }

        internal void Unload()
        {
            this.OnUnloaded();
        }

        internal virtual void UpdateUICore()
        {
            // Needs an attached behavior; with chart null this call throws NullReferenceException.
            this.chart.ClearDataContextCache();
        }

        /// <summary>
        /// The OnUnloaded method is called when the behavior is unloaded together with its chart.
        /// </summary>
        protected virtual void OnUnloaded()
        {
        }

        /// <summary>
        /// The OnAttached method is called when the behavior is attached to a chart.
        /// </summary>
        protected virtual void OnAttached()
        {

        }

        /// <summary>
        /// The OnDetached method is called when the behavior is detached from its chart.
        /// </summary>
        protected virtual void OnDetached()
        {

        }

        /// <summary>
        /// The OnChartTemplateChanged method is called when the template of the hosting chart is applied or changed.
        /// </summary>
        protected virtual void OnChartTemplateChanged(Canvas oldAdornerContainer, Canvas adornerContainer)
        {}
        
        private void ChartTemplateChanged(object sender, System.EventArgs e)
        {
            // The old canvas is captured before it is overwritten, so subclasses can move their
            // adorners from one canvas to the other.
            Canvas oldAdornerContainer = this.AdornerContainer;
            this.AdornerContainer = this.chart.adornerContainer;
            this.OnChartTemplateChanged(oldAdornerContainer, this.AdornerContainer);
        }
    }

    /// <summary>
    /// Represents a collection of <see cref="ChartBehavior"/> instances.
    /// </summary>
    public class ChartBehaviorCollection : DependencyObjectCollection<ChartBehavior>
    {
        /// <summary>
        /// Mirrors the collection in the same order. It is needed because a Reset notification
        /// carries no old items, so the cleared behaviors can only be read from here.
        /// </summary>
        readonly List<ChartBehavior> backup;
        RadChartBase owner;

        internal ChartBehaviorCollection(RadChartBase owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
            this.owner = owner;

            //If someone tries to alter the collection directly we take the changes
            ((INotifyCollectionChanged)this).CollectionChanged += this.OnCollectionChanged;
            this.backup = new List<ChartBehavior>();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the first item of NewItems or OldItems is forwarded, so a notification carrying
            // several items reports only one. Move has no case, so neither the owner nor the
            // backup sees a reorder.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.OnInsertItem(e.NewStartingIndex, e.NewItems[0] as ChartBehavior);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.OnRemoveItem(e.OldStartingIndex, e.OldItems[0] as ChartBehavior);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.OnSetItem(e.NewStartingIndex, e.OldItems[0] as ChartBehavior, e.NewItems[0] as ChartBehavior);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.OnClearItems();
                    break;
            }
        }

        private void OnInsertItem(int index, ChartBehavior item)
        {
            // The `as` cast in OnCollectionChanged turns any item that is not a ChartBehavior into
            // null, so such an item also throws here, before the owner is notified.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (index < 0 || index > this.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // The owner is notified before backup changes, so during the callback backup still
            // holds the contents as they were before the change.
            this.owner.OnBehaviorsCollectionChanged(new BehaviorCollectionChangedInfo(item, null, NotifyCollectionChangedAction.Add));
            this.backup.Insert(index, item);
        }

        private void OnRemoveItem(int index, ChartBehavior item)
        {
            this.owner.OnBehaviorsCollectionChanged(new BehaviorCollectionChangedInfo(null, item, NotifyCollectionChangedAction.Remove));
            // Nothing is checked here: the index comes straight from the event and must be valid
            // for backup.
            this.backup.RemoveAt(index);
        }

        private void OnSetItem(int index, ChartBehavior oldItem, ChartBehavior newItem)
        {
            if (oldItem == null)
            {
                throw new ArgumentNullException("oldItem");
            }
            if (newItem == null)
            {
                throw new ArgumentNullException("newItem");
            }

            this.owner.OnBehaviorsCollectionChanged(new BehaviorCollectionChangedInfo(newItem, oldItem, NotifyCollectionChangedAction.Replace));
            this.backup[index] = newItem;
        }

        private void OnClearItems()
        {
            // The backup list itself is handed over as ClearedBehaviors and is emptied right
            // afterwards. The owner must therefore enumerate it during this call; any reference
            // kept for later sees an empty list.
            this.owner.OnBehaviorsCollectionChanged(new BehaviorCollectionChangedInfo(this.backup));
            this.backup.Clear();
        }

        [Conditional("DEBUG")]
        private void TestBehaviorsAreInSync()
        {
        }
    }
}
