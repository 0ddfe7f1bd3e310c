/*
 * Presents a grid's data items as one flat list of rows, whether or not the data is grouped. When
 * grouped, row lookups go to the root group of the collection view, which takes expansion and
 * footers into account and reuses per-group row counts from a shared cache. Otherwise indexes map
 * straight onto the data item collection. A second cache keeps the index at which each row item
 * was last fetched, and in grouped mode it is the only source for IndexOf. The constructor
 * subscribes to the collection's change events and Dispose detaches them; item changes clear both
 * caches, group collapses drop the affected counts, and events are passed on through the supplied
 * callbacks.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using Telerik.Windows.Data;

    internal sealed class Rows : IDisposable
    {
        private readonly DataItemCollection dataItemCollection;
        private readonly Func<IGroup, bool> isGroupExpandedFunc;
        private readonly Func<bool> isNewRowVisibleFunc;
        private readonly bool showGroupFooters;
        private readonly Action<NotifyGroupCollectionChangedEventArgs> groupCollectionChanged;
        private readonly Action<NotifyCollectionChangedEventArgs> itemsCollectionChanged;
        /// <summary>
        /// Row counts per group, handed to the root group's methods. Entries for a collapsed group
        /// and its ancestors are removed, and the whole cache is cleared on any item change.
        /// </summary>
        private readonly Dictionary<IGroup, int> groupToRowCountCache = new Dictionary<IGroup, int>();
        /// <summary>
        /// Filled only by the indexer, grouped GetRowItemsAtRange and AddToRowItemToIndexCache. An
        /// item fetched at two indexes keeps the last one.
        /// </summary>
        private readonly Dictionary<object, int> rowItemToIndexCache = new Dictionary<object, int>();

        public Rows(DataItemCollection dataItemCollection, Func<IGroup, bool> isGroupExpandedFunc, bool showGroupFooters, Action<NotifyGroupCollectionChangedEventArgs> groupCollectionChanged, Action<NotifyCollectionChangedEventArgs> itemsCollectionChanged, Func<bool> isNewRowVisibleFunc)
        {
            this.dataItemCollection = dataItemCollection;
            // These handlers keep this object reachable from the collection until Dispose removes
            // them.
            this.dataItemCollection.CollectionChanged += this.OnDataItemCollectionCollectionChanged;
            this.dataItemCollection.GroupCollectionChanged += this.OnDataItemCollectionGroupCollectionChanged;
            this.isGroupExpandedFunc = isGroupExpandedFunc;
            this.showGroupFooters = showGroupFooters;
            this.groupCollectionChanged = groupCollectionChanged;
            this.itemsCollectionChanged = itemsCollectionChanged;
            this.isNewRowVisibleFunc = isNewRowVisibleFunc;
        }

        public Dictionary<IGroup, int> GroupToRowCountCache
        {
            get { return this.groupToRowCountCache; }
        }

        public object this[int index]
        {
            get
            {
                var result = (object)null;
                if (this.dataItemCollection.IsGrouped)
                {
                    result = this.dataItemCollection.CollectionView.RootQCVGGroup.GetRowAtIndex(index, this.isGroupExpandedFunc, this.showGroupFooters, this.groupToRowCountCache);
                }
                else
                {
                    result = this.dataItemCollection[index];
                }

                if (result != null)
                {
                    // Recording the index here lets a later grouped IndexOf find this row; null
                    // results are not recorded.
                    this.rowItemToIndexCache[result] = index;
                }

                return result;
            }
        }

        public void Dispose()
        {
            this.dataItemCollection.CollectionChanged -= this.OnDataItemCollectionCollectionChanged;
            this.dataItemCollection.GroupCollectionChanged -= this.OnDataItemCollectionGroupCollectionChanged;

            this.InvalidateGroupToRowCountCache();
            this.InvalidateRowToIndexCache();
        }

        public void InvalidateRowToIndexCache()
        {
            this.rowItemToIndexCache.Clear();
        }

        public void AddToRowItemToIndexCache(object rowItem, int index)
        {
            this.rowItemToIndexCache[rowItem] = index;
        }

        public void InvalidateGroupToRowCountCache()
        {
            this.groupToRowCountCache.Clear();
        }

        public void UpdateGroupToRowCountCache(IGroup group)
        {
            // Removes each group ParentsAndSelf returns, since their counts include this group's
            // rows, and then the root, whose total does too.
            foreach (var parentGroup in group.ParentsAndSelf().ToList())
            {
                this.groupToRowCountCache.Remove(parentGroup);
            }

            this.groupToRowCountCache.Remove(this.dataItemCollection.CollectionView.RootQCVGGroup);
        }

        public int CalculateRowCount()
        {
            // Without a collection view there are no rows.
            if (this.dataItemCollection.CollectionView == null)
            {
                return 0;
            }

            if (this.dataItemCollection.IsGrouped)
            {
                return this.dataItemCollection.CollectionView.RootQCVGGroup.GetRowCount(this.isGroupExpandedFunc, this.showGroupFooters, this.groupToRowCountCache);
            }

            return this.dataItemCollection.Count;
        }

        public int IndexOf(object row)
        {
            if (this.dataItemCollection.IsGrouped)
            {
                int index = -1;

                // A grouped row that has not been fetched since the cache was last cleared is
                // reported as -1 even if it exists.
                if (this.rowItemToIndexCache.TryGetValue(row, out index))
                {
                    return index;
                }

                return -1;
            }

            return this.dataItemCollection.IndexOf(row);
        }

        public int GetRowIndexFromItem(object dataItem, IList<IGroup> parentsAndSelfGroups)
        {
            var result = -1;
            if (this.dataItemCollection.IsGrouped)
            {
                // Computed by walking the given group chain from the root rather than read from
                // the cache, and the result is not recorded.
                result = this.dataItemCollection.CollectionView.RootQCVGGroup.GetRowIndexFromItem(dataItem, parentsAndSelfGroups, this.isGroupExpandedFunc, this.showGroupFooters, this.groupToRowCountCache);
            }
            else
            {
                result = this.dataItemCollection.IndexOf(dataItem);
            }
            return result;
        }

        public IEnumerable<GroupRowItem> GetCurrentGroupRowItems(int startIndex)
        {
            // Empty for ungrouped data or a root without subgroups; otherwise the row index is
            // raised by one and the walk starts at the root.
            if (!this.dataItemCollection.IsGrouped || !this.dataItemCollection.CollectionView.RootQCVGGroup.HasSubgroups)
            {
                return Enumerable.Empty<GroupRowItem>();
            }

            return this.GetCurrentGroupRowItemsRec(++startIndex, this.dataItemCollection.CollectionView.RootQCVGGroup);
        }

        public IEnumerable<GroupRowItem> GetCurrentGroupRowItemsRec(int startIndex, QueryableCollectionViewGroup parentGroup)
        {
            // Walks the subgroups of the root, or of an expanded parent, in order, using up
            // startIndex. An expanded subgroup takes its full row count and a collapsed one a
            // single row.
            if (parentGroup is QueryableCollectionViewGroupRoot || this.isGroupExpandedFunc(parentGroup))
            {
                foreach (QueryableCollectionViewGroup subGroup in parentGroup.Subgroups)
                {
                    if (this.isGroupExpandedFunc(subGroup))
                    {
                        var rowCount = subGroup.GetRowCount(this.isGroupExpandedFunc, this.showGroupFooters, this.groupToRowCountCache);
                        // Example with expanded subgroups A of 4 rows and B of 3 rows, neither
                        // with nested groups. Row 5 becomes 6, A takes 4 leaving 2, and 2 is below
                        // B's 3, so B's header item is yielded.
                        if (startIndex > rowCount)
                        {
                            startIndex -= rowCount;
                            continue;
                        }
                        else if (startIndex < rowCount)
                        {
                            yield return new GroupRowItem(subGroup, GroupRowType.GroupHeader);

                            if (subGroup.HasSubgroups)
                            {
                                foreach (GroupRowItem item in this.GetCurrentGroupRowItemsRec(Math.Max(0, startIndex), subGroup))
                                {
                                    yield return item;
                                }
                            }
                        }

                        // When the remaining count equals the subgroup's row count, nothing is
                        // yielded for it; for example row 3 becomes 4, which equals A's 4 rows,
                        // and the walk ends empty.
                        break;
                    }
                    else if (--startIndex <= 0)
                    {
                        // A collapsed subgroup counts as one header row; the walk stops once the
                        // count reaches zero or below.
                        break;
                    }
                }
            }
        }

        public IList<object> GetRowItemsAtRange(int startIndex, int endIndex)
        {
            IList<object> result = new List<object>();

            if (this.dataItemCollection.CollectionView == null)
            {
                return result;
            }

            if (this.dataItemCollection.IsGrouped)
            {
                // The root group returns endIndex - startIndex + 1 items; for 10 to 14 that is 5
                // rows, cached under indexes 10 through 14.
                result = this.dataItemCollection.CollectionView.RootQCVGGroup.GetRowItemsAtRange(startIndex, endIndex - startIndex + 1, this.isGroupExpandedFunc, this.showGroupFooters, this.groupToRowCountCache);
                foreach (var item in result)
                {
                    // A null item still advances the index, so the items after it keep their
                    // positions.
                    if (item != null)
                    {
                        this.rowItemToIndexCache[item] = startIndex;
                    }
                    
                    ++startIndex;
                }
            }
            else
            {
                // This flat branch does not record indexes in the row cache.
                for (int i = startIndex; i <= endIndex; i++)
                {
                    var item = this.dataItemCollection[i];
                    // The new-item placeholder takes no slot, nor do pinned rows, which are shown
                    // apart from the scrolling rows, so the range grows by one to keep the
                    // requested number of rows, but never past the last item.
                    if (this.ShouldSkipItem(item) || this.IsItemPinned(item))
                    {
                        // When the growth stops at the last item, fewer items than requested are
                        // returned.
                        if (endIndex < this.dataItemCollection.Count - 1)
                        {
                            endIndex++;
                        }
                    }
                    else
                    {
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        internal IList<object> GetNotPinnedRowItemsAtRange(int startIndex, int endIndex)
        {
            IList<object> rowItems = new List<object>();
            var lastNotPinnedRowIndex = this.NotPinnedRows.Count - 1;
            // Clamped to the last not-pinned row: with 3 such rows a request for 0 to 10 covers 0
            // to 2, and with none the loop does not run.
            endIndex = Math.Min(endIndex, lastNotPinnedRowIndex);

            for (var i = startIndex; i <= endIndex; i++)
            {
                var item = this.NotPinnedRows[i];
                // The skipped placeholder is replaced by the next row only while at least one row
                // remains after the end.
                if (this.ShouldSkipItem(item))
                {
                    if (endIndex < lastNotPinnedRowIndex)
                    {
                        endIndex++;
                    }
                }
                else
                {
                    rowItems.Add(item);  
                }
            }

            return rowItems;
        }

        public IList NotPinnedRows
        {
            get
            {
                return this.dataItemCollection.NotPinnedItems;
            }
        }


        public System.ComponentModel.ICollectionView PinnedRows
        {
            get
            {
                return this.dataItemCollection.PinnedItemsView;
            }
        }

        internal System.ComponentModel.ICollectionView GetPinnedRowItems()
        {
            return this.PinnedRows;
        }

        private bool IsItemPinned(object item)
        {
            // Queries the pinned view on each call, once per item in the flat range.
            return this.PinnedRows.Contains(item);
        }
        
        private bool ShouldSkipItem(object item)
        {
            // we need to skip rendering of new item placeholder, until the commit has completed
            if (this.isNewRowVisibleFunc())
            {
                // Only an item equal to the pending add item is skipped, and only while the new
                // row is visible.
                var addItem = this.dataItemCollection.CurrentAddItem;

                if (addItem != null)
                {
                    return object.Equals(item, addItem);
                }
            }

            return false;
        }

        public override string ToString()
        {
            var result = new StringBuilder();
            // Reports only the sizes of the two caches.
            result.AppendLine(string.Format("groupToRowCountCache.Count: {0}", this.groupToRowCountCache.Count));
            result.AppendLine(string.Format("rowToIndexCache.Count: {0}", this.rowItemToIndexCache.Count));
            return result.ToString();
        }

        private void OnDataItemCollectionGroupCollectionChanged(object sender, NotifyGroupCollectionChangedEventArgs e)
        {
            // A collapse changes the row counts of the collapsed group and all its ancestors, so
            // those entries are dropped before the event is passed on.
            if (e.Action == NotifyGroupCollectionChangedAction.GroupCollapsed)
            {
                this.UpdateGroupToRowCountCache(e.AffectedGroup);
            }

            // Every group event is forwarded, after the cache update for collapses.
            this.groupCollectionChanged(e);
        }

        private void OnDataItemCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any item change can move rows, so both caches are cleared before anything else.
            this.InvalidateGroupToRowCountCache();
            this.InvalidateRowToIndexCache();

            // Reset clears the caches but is not passed to the items callback.
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                this.itemsCollectionChanged(e);
            }
        }
    }
}
