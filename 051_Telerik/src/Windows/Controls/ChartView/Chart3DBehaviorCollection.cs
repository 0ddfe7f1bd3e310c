/*
 * Holds chart behaviours and turns the collection's standard change notifications into
 * CollectionModified events exposed through ITrackableCollection. A private backup list mirrors
 * the contents in order. After a Reset the collection itself is already empty, so only the backup
 * can tell listeners which items were cleared. Each event is raised before the backup is updated,
 * so handlers see the backup as it was before the change.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using Telerik.Charting;
    using Telerik.Windows.Data;

    /// <summary>
    /// Represents a collection of <see cref="Chart3DBehavior"/> instances that can be
    /// created declaratively in XAML.
    /// </summary>
    public class Chart3DBehaviorCollection : DependencyObjectCollection<Chart3DBehavior>, ITrackableCollection
    {
        /// <summary>
        /// This parallel copy of the items is kept at the same indexes by the insert, remove,
        /// replace and clear handlers.
        /// </summary>
        private readonly List<Chart3DBehavior> backup;

        internal Chart3DBehaviorCollection()
        {
            ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += this.OnCollectionChanged;
            this.backup = new List<Chart3DBehavior>();
        }

        /// <summary>
        /// This is the private backing event. Subscribers reach it only through the explicit
        /// ITrackableCollection implementation.
        /// </summary>
        private event EventHandler<CollectionModifiedEventArgs> CollectionModifiedEvent;

        event EventHandler<CollectionModifiedEventArgs> ITrackableCollection.CollectionModified
        {
            add
            {
                this.CollectionModifiedEvent += value;
            }

            remove
            {
                this.CollectionModifiedEvent -= value;
            }
        }

        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the first item of NewItems or OldItems is forwarded. Actions without a case
            // here, such as Move, change neither the events nor the backup.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    this.OnInsertItem(e.NewStartingIndex, e.NewItems[0] as Chart3DBehavior);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    this.OnRemoveItem(e.OldStartingIndex, e.OldItems[0] as Chart3DBehavior);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    this.OnSetItem(e.NewStartingIndex, e.OldItems[0] as Chart3DBehavior, e.NewItems[0] as Chart3DBehavior);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    this.OnClearItems();
                    break;
            }
        }

        private void OnInsertItem(int index, Chart3DBehavior item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Indexes from 0 through Count inclusive pass. Anything else throws before an event is
            // raised or the backup is touched.
            if (index < 0 || index > this.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.InsertItem, null, item, null));
            this.backup.Insert(index, item);
        }

        private void OnRemoveItem(int index, Chart3DBehavior item)
        {
            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.RemoveItem, item, null, null));
            // There is no bounds check here: an index outside the backup makes RemoveAt throw
            // after the event has already been raised.
            this.backup.RemoveAt(index);
        }

        private void OnSetItem(int index, Chart3DBehavior oldItem, Chart3DBehavior newItem)
        {
            if (oldItem == null)
            {
                throw new ArgumentNullException("oldItem");
            }

            if (newItem == null)
            {
                throw new ArgumentNullException("newItem");
            }

            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.ReplaceItem, oldItem, newItem, null));
            // The replacement keeps the item's position, so the backup stays aligned index for
            // index.
            this.backup[index] = newItem;
        }

        private void OnClearItems()
        {
            // The backup list itself is passed as the cleared items and is emptied as soon as the
            // event returns. Handlers must read it during the call rather than keep the reference.
            this.OnCollectionChanged(new CollectionModifiedEventArgs(CollectionModifiedAction.ClearItems, null, null, this.backup));
            this.backup.Clear();
        }

        private void OnCollectionChanged(CollectionModifiedEventArgs args)
        {
            // Copying the delegate to a local first means that a handler unsubscribing between the
            // null check and the call cannot cause a null invocation.
            var eh = this.CollectionModifiedEvent;

            if (eh != null)
            {
                eh(this, args);
            }
        }

        [Conditional("DEBUG")]
        private void TestBehaviorsAreInSync()
        {
        }
    }
}
