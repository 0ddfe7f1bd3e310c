/*
 * Turns the items of an IEnumerable into data points on the owning series' model and keeps them in
 * step with later changes. Assigning ItemsSource runs Rebind, which unbinds the old source,
 * generates one point per new item between BeginUpdate and EndUpdate, and then raises the owner's
 * binding-complete callback. Numbers, double arrays, Size and Point values go to abstract Process
 * methods. Any other non-null item gets a DataPointBindingEntry, which subclasses fill in
 * InitializeBinding and which that item's PropertyChanged refreshes on its own. Collection events
 * become inserts and removals at the event's indices. Owner must be set before ItemsSource,
 * because the update paths read its model.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class ChartSeriesDataSource
    {
        private IEnumerable itemsSource;
        private ISeries owner;
        /// <summary>
        /// Holds one entry per non-null item that is not a number, double array, Size or Point,
        /// kept in source order. Entry indices match DataPoints indices only when every item takes
        /// this path.
        /// </summary>
        private List<DataPointBindingEntry> bindings;

        public ChartSeriesDataSource()
        {
            this.bindings = new List<DataPointBindingEntry>(8);
        }                

        /// <summary>
        /// Owner is not null-checked except in UpdateSelectedPoints, so it must be set before any
        /// rebind or refresh.
        /// </summary>
        public ISeries Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get
            {
                return this.itemsSource;
            }
            set
            {
                // Items are compared by reference, so assigning the same collection instance again
                // does nothing. A Reset event from that source is what rebuilds it in place.
                if (this.itemsSource == value)
                {
                    return;
                }

                IEnumerable oldValue = this.itemsSource;
                this.itemsSource = value;
                // The old value is passed so that its CollectionChanged handler and its item
                // handlers are removed before the new source is bound. The true argument also asks
                // the chart to update its selected points.
                this.Rebind(oldValue, value, true);
            }
        }

        /// <summary>
        /// Returns the live list, so callers see and change the same entries that this class
        /// indexes into.
        /// </summary>
        internal List<DataPointBindingEntry> Bindings
        {
            get
            {
                return this.bindings;
            }
        }

        /// <summary>
        /// Subclasses call this when a value binding changes. It re-runs InitializeBinding for
        /// every entry on the existing points instead of regenerating them, and it does nothing
        /// while no source is set.
        /// </summary>
        internal void OnBindingChanged()
        {
            if (this.ItemsSource != null)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Fills binding.DataPoint from binding.DataItem. It is called when an entry is created and
        /// again each time its index is refreshed.
        /// </summary>
        protected abstract void InitializeBinding(DataPointBindingEntry binding);

        /// <summary>
        /// Creates the point type. GenerateDataPoint calls it once per item, including null items.
        /// </summary>
        protected abstract IDataPoint CreateDataPoint();

        /// <summary>
        /// The Process methods receive the items that GenerateDataPoint recognises by type. Such
        /// items get no binding entry, so later refreshes and property changes never reach them.
        /// </summary>
        protected abstract void ProcessDouble(IDataPoint point, double? value);

        protected abstract void ProcessDoubleArray(IDataPoint point, double[] values);

        protected abstract void ProcessNullableDoubleArray(IDataPoint point, double?[] values);

        protected abstract void ProcessSize(IDataPoint point, Size size);

        protected abstract void ProcessPoint(IDataPoint dataPoint, Point point);

        /// <summary>
        /// Unbind must run before Bind. Unbind clears the bindings and all data points, so running
        /// it second would wipe the new points. When both sources are the same (a Reset event), the
        /// handler is removed and then added again, which leaves exactly one subscription.
        /// </summary>
        protected void Rebind(IEnumerable oldSource, IEnumerable newSource, bool shouldUpdateSelectedPoints = false)
        {
            this.BeginUpdate();
            this.Unbind(oldSource);
            this.Bind(newSource);
            this.EndUpdate();

            if (shouldUpdateSelectedPoints)
            {
                this.UpdateSelectedPoints();
            }
        }

        /// <summary>
        /// Re-initializes binding entries from startIndex to startIndex + count - 1, then raises
        /// the owner's binding-complete callback. For example, Refresh(3, 1) updates only
        /// bindings[3].
        /// </summary>
        protected void Refresh(int startIndex, int count)
        {
            this.RefreshCore(this.itemsSource, startIndex, count);
            this.owner.OnDataBindingComplete();
        }

        protected void Refresh()
        {
            // The count comes from the data points, not from the bindings. RefreshCore clamps it,
            // so with 10 points and 6 entries only entries 0 to 5 are refreshed.
            this.Refresh(0, this.owner.Model.DataPoints.Count);
        }

        protected virtual void BindCore(IEnumerable source)
        {
            foreach (object item in source)
            {
                // Index -1 makes GenerateDataPoint append the entry, which keeps entries in the
                // same order as the points appended next.
                IDataPoint newDataPoint = this.GenerateDataPoint(item, -1);            
                this.owner.Model.DataPoints.Add(newDataPoint);
            }
        }

        protected virtual void RefreshCore(IEnumerable source, int startIndex, int count)
        {
            int endIndex = startIndex + count;
            // Clamps to the entry count. For example, startIndex 4, count 3 and 5 entries give
            // endIndex 5, so only entry 4 is refreshed. A startIndex at or past the end refreshes
            // nothing.
            endIndex = System.Math.Min(this.bindings.Count, endIndex);
            for (int currIndex = startIndex; currIndex < endIndex; currIndex++)
            {
                DataPointBindingEntry binding = this.bindings[currIndex];
                this.InitializeBinding(binding);
            }
        }

        /// <summary>
        /// The type checks run in order and the first match wins. Any item that NumericConverter
        /// accepts is therefore treated as a single number before the array, Size and Point checks
        /// run. Index -1 appends the binding entry; any other index inserts it at that position.
        /// </summary>
        protected IDataPoint GenerateDataPoint(object dataItem, int index)
        {
            IDataPoint dataPoint = this.CreateDataPoint();
            // A null item yields a blank point with no DataItem and no binding entry.
            if (dataItem == null)
            {
                return dataPoint;
            }
            else
            {
                double val;
                if (NumericConverter.TryConvertToDouble(dataItem, out val))
                {
                    this.ProcessDouble(dataPoint, val);
                }
                else if (dataItem is double[])
                {
                    this.ProcessDoubleArray(dataPoint, (double[])dataItem);
                }
                else if (dataItem is double?[])
                {
                    this.ProcessNullableDoubleArray(dataPoint, (double?[])dataItem);
                }
                else if (dataItem is Size)
                {
                    this.ProcessSize(dataPoint, (Size)dataItem);
                }
                else if (dataItem is Point)
                {
                    this.ProcessPoint(dataPoint, (Point)dataItem);
                }
                else
                {
                    // The entry is initialized before it is stored, so the point already carries
                    // its values when it is added to the model.
                    DataPointBindingEntry entry = new DataPointBindingEntry();
                    entry.DataPoint = dataPoint;
                    entry.DataItem = dataItem;
                    this.InitializeBinding(entry);

                    if (index == -1)
                    {
                        bindings.Add(entry);
                    }
                    else
                    {
                        // Inserts at the same index the caller uses for the point. List<T>.Insert
                        // throws if the index is greater than bindings.Count.
                        bindings.Insert(index, entry);
                    }

                    // Subscribes once per generated entry. Unbind and PerformRemove remove the
                    // subscription.
                    this.HookPropertyChanged(dataItem);
                }

                // Every non-null item is recorded on its point, whichever branch handled it.
                // UnbindDataPoints clears this link again.
                dataPoint.DataItem = dataItem;
                return dataPoint;
            }
        }
        
        /// <summary>
        /// The sender is matched to an entry with object.Equals, so an item equal to an earlier one
        /// maps to the first match. Senders with no entry are ignored. The entry is refreshed,
        /// which already raises binding-complete, before the owner is told which property changed.
        /// </summary>
        protected virtual void OnBoundItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            int index = this.FindBindingIndex(sender);
            if (index != -1)
            {
                this.Refresh(index, 1);

                DataPointBindingEntry entry = this.bindings[index];
                this.owner.OnDataItemPropertyChanged(entry, e);
            }
        }      
  
        /// <summary>
        /// Stops listening to the collection, unhooks every bound item, drops the entries, cuts the
        /// point-to-item links, then clears the points. UnbindDataPoints must run before
        /// DataPoints.Clear because it walks those points. A null source skips the unhooking but
        /// still clears entries and points.
        /// </summary>
        protected virtual void Unbind(IEnumerable source)
        {
            INotifyCollectionChanged collectionChanged = source as INotifyCollectionChanged;
            if (collectionChanged != null)
            {
                collectionChanged.CollectionChanged -= this.OnSourceCollectionChanged;
            }

            if (source != null)
            {
                // Unhooks the items the bindings hold, including items already gone from the source.
                foreach (var item in this.bindings.Select(b => b.DataItem))
                {
                    this.UnhookPropertyChanged(item);
                }
            }

            this.bindings.Clear();

            this.UnbindDataPoints(source);

            this.owner.Model.DataPoints.Clear();
        }
        
        /// <summary>
        /// Linear search by object.Equals that returns the first matching entry, or null.
        /// </summary>
        protected DataPointBindingEntry FindBinding(object changedInstance)
        {
            foreach (DataPointBindingEntry entry in this.bindings)
            {
                if (object.Equals(changedInstance, entry.DataItem))
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the same search as FindBinding but returns the position in bindings, or -1. That
        /// position equals the point index only when every item has an entry.
        /// </summary>
        protected int FindBindingIndex(object changedInstance)
        {
            int index = 0;
            foreach (DataPointBindingEntry entry in this.bindings)
            {
                if (object.Equals(changedInstance, entry.DataItem))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Opens the model's point collection for edits. The editing paths in this class call this
        /// first and call EndUpdate afterwards.
        /// </summary>
        private void BeginUpdate()
        {
            this.owner.Model.CanModifyDataPoints = true;
        }

        private void EndUpdate()
        {
            this.owner.Model.CanModifyDataPoints = false;

            // Notifies when the series was bound before or is bound now. Clearing a bound source
            // raises one last callback; going from no source to no source raises none.
            bool wasBound = this.owner.Model.IsDataBound;
            this.owner.Model.IsDataBound = !(this.itemsSource == null);

            if (wasBound || this.owner.Model.IsDataBound)
            {
                this.owner.OnDataBindingComplete();
            }
        }
        
        /// <summary>
        /// A null source leaves the series empty, because Unbind has already cleared it.
        /// </summary>
        private void Bind(IEnumerable source)
        {
            if (source == null)
            {
                return;
            }
            
            INotifyCollectionChanged collectionChanged = source as INotifyCollectionChanged;
            if (collectionChanged != null)
            {
                collectionChanged.CollectionChanged += this.OnSourceCollectionChanged;
            }

            this.BindCore(source);
        }

        private void HookPropertyChanged(object item)
        {
            INotifyPropertyChanged notify = item as INotifyPropertyChanged;
            if (notify != null)
            {
                notify.PropertyChanged += this.OnBoundItemPropertyChanged;
            }
        }

        private void UnhookPropertyChanged(object item)
        {
            INotifyPropertyChanged notify = item as INotifyPropertyChanged;
            if (notify != null)
            {
                notify.PropertyChanged -= this.OnBoundItemPropertyChanged;
            }
        }

        /// <summary>
        /// Each case reads only the first item and starting index of the event, so one event
        /// changes one point. Remove and Replace then ask the chart to update its selected points;
        /// Add and Move do not.
        /// </summary>
        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.HandleItemAdd(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.HandleItemRemove(e);
                    this.UpdateSelectedPoints();
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.HandleItemReplace(e);
                    this.UpdateSelectedPoints(e.NewItems[0] as DataPoint);
                    break;
                case NotifyCollectionChangedAction.Move:
                    this.HandleItemMove(e);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset rebuilds everything from the current source, the same way assigning a
                    // new source does.
                    this.Rebind(this.itemsSource, this.itemsSource, true);
                    break;
            }
        }

        private void HandleItemAdd(NotifyCollectionChangedEventArgs e)
        {
            this.BeginUpdate();

            this.PerformAdd(e.NewItems[0], e.NewStartingIndex);

            this.EndUpdate();
        }

        private void HandleItemRemove(NotifyCollectionChangedEventArgs e)
        {
            this.BeginUpdate();

            this.PerformRemove(e.OldItems[0], e.OldStartingIndex);

            this.EndUpdate();
        }

        private void HandleItemReplace(NotifyCollectionChangedEventArgs e)
        {
            this.BeginUpdate();

            // Replace removes and then inserts at the same position, NewStartingIndex, so the new
            // point takes the old point's place.
            this.PerformRemove(e.OldItems[0], e.NewStartingIndex);
            this.PerformAdd(e.NewItems[0], e.NewStartingIndex);

            this.EndUpdate();
        }

        private void HandleItemMove(NotifyCollectionChangedEventArgs e)
        {
            this.BeginUpdate();

            // Move removes at the old index first, then inserts at the new index into the
            // shortened lists. For a move from 1 to 3 in five items, the item ends at position 3
            // of the final order.
            this.PerformRemove(e.OldItems[0], e.OldStartingIndex);
            this.PerformAdd(e.NewItems[0], e.NewStartingIndex);

            this.EndUpdate();
        }

        private void PerformAdd(object newDataItem, int newItemIndex)
        {
            // The binding entry, if there is one, is inserted at the same index as the point.
            IDataPoint newPoint = this.GenerateDataPoint(newDataItem, newItemIndex);            
            this.owner.Model.DataPoints.Insert(newItemIndex, newPoint);
        }

        private void PerformRemove(object removedDataItem, int removedItemIndex)
        {
            // The item is unhooked first, so the removed item can no longer trigger a refresh of a
            // shifted index.
            this.UnhookPropertyChanged(removedDataItem);

            if (removedItemIndex >= 0 && removedItemIndex < this.bindings.Count)
            {
                DataPointBindingEntry entry = this.bindings[removedItemIndex];
                // The entry is dropped only when the entry at this index holds an equal item.
                // Items that never had an entry (numbers, arrays, Size, Point, null) leave the
                // entry list untouched, while the point at the index is removed in every case.
                if (object.Equals(entry.DataItem, removedDataItem))
                {
                    this.bindings.RemoveAt(removedItemIndex);
                }
            }

            this.owner.Model.DataPoints.RemoveAt(removedItemIndex);
        }

        /// <summary>
        /// Does nothing when there is no owner or the owner has no chart. A null selectedPoint is
        /// passed on unchanged.
        /// </summary>
        private void UpdateSelectedPoints(IDataPoint selectedPoint = null)
        {
            if (this.owner != null && this.owner.Chart != null)
            {
                this.owner.Chart.UpdateSelectedPoints(this.owner, selectedPoint);
            }
        }

        private void UnbindDataPoints(IEnumerable source)
        {
            if (source != null)
            {
                // Clear connection between the item and the datapoint to prevent memory leaks.
                foreach (IDataPoint point in this.owner.Model.DataPoints)
                {
                    point.DataItem = null;
                }
            }
        }
    }
}
