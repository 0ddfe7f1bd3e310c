/*
 * Decides whether a tree-list item is the first or last of its siblings, which the tree lines
 * need. The row-based methods use the control's root collection view when the row's parent view is
 * not a HierarchicalChildCollectionView, and otherwise use that child view. They then hand off to
 * the item-based checks. Each item-based check compares the item with the first or last element of
 * the view's SourceCollection. When the owning tree list has any filter or sort descriptors, it
 * instead rebuilds the sibling list with those descriptors applied and compares against that list.
 */
using System;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.TreeListView
{
    internal class DefaultTreeLinesMetricsProvider : ITreeLinesMetricsProvider
    {
        /// <summary>
        /// Held through a WeakReference, so this provider does not by itself keep the owning
        /// control from being collected.
        /// </summary>
        private WeakReference parentTreeListRef;

        /// <summary>
        /// Yields null once the owner has been collected or was never set.
        /// </summary>
        internal RadTreeListView ParentTreeListView
        {
            get
            {
                if (parentTreeListRef != null && parentTreeListRef.IsAlive)
                {
                    return parentTreeListRef.Target as RadTreeListView;
                }

                return null;
            }
        }

        public DefaultTreeLinesMetricsProvider(RadTreeListView owner)
        {
            parentTreeListRef = new WeakReference(owner);
        }

        /// <summary>
        /// Returns false for a null item or an empty view. Example with source [A, B, C] and no
        /// descriptors: C gives true, B gives false. With a filter leaving [A, B], B gives true.
        /// </summary>
        public virtual bool IsLastInHierarchy(object item, HierarchicalChildCollectionView collection)
        {
            if (item != null)
            {
                // This first guess uses the raw source order, not the view's order, and is
                // replaced when descriptors are active.
                var result = collection.Count == 0 ? false : item.Equals(collection.SourceCollection.OfType<object>().Last());

                if (collection != null)
                {
                    // Any filter or sort descriptor on the owner means the raw source order no
                    // longer matches what is shown, so the sibling list is recomputed.
                    if (this.ParentTreeListView.FilterDescriptors.Count != 0 || this.ParentTreeListView.SortDescriptors.Count != 0)
                    {
                        // Builds a queryable over the source, typed by ItemType, applies the
                        // owner's filters and then its sorts, and materializes the result as a
                        // list.
                        var filteredItemsList = ((QueryableFactory.CreateQueryable(collection.SourceCollection, collection.ItemType)).Where(this.ParentTreeListView.FilterDescriptors)
                           .Sort(this.ParentTreeListView.SortDescriptors)).OfType<object>().ToList();
                        if (filteredItemsList != null && filteredItemsList.Count() > 0 && filteredItemsList.Contains(item))
                        {
                            result = filteredItemsList.Last().Equals(item);
                        }
                        else
                        {
                            // An item missing from the filtered list, or an empty filtered list,
                            // is reported as last.
                            result = true;
                        }
                    }
                }

                return result;
            }
            return false;
        }

        /// <summary>
        /// Root-level counterpart of the child check above, with the same descriptor handling and
        /// the same true result for items that the filter removes.
        /// </summary>
        public virtual bool IsLastInRootCollection(object item, HierarchicalCollectionView collection)
        {
            var result = collection.Count == 0 ? false : item.Equals(collection.SourceCollection.OfType<object>().Last());

            if (collection != null)
            {
                if (this.ParentTreeListView.FilterDescriptors.Count != 0 || this.ParentTreeListView.SortDescriptors.Count != 0)
                {
                    var filteredItemsList = ((QueryableFactory.CreateQueryable(collection.SourceCollection, collection.ItemType)).Where(this.ParentTreeListView.FilterDescriptors)
                       .Sort(this.ParentTreeListView.SortDescriptors)).OfType<object>().ToList();
                    if (filteredItemsList != null && filteredItemsList.Count() > 0 && filteredItemsList.Contains(item))
                    {
                        result = filteredItemsList.Last().Equals(item);
                    }
                    else
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Like the last-item checks, but it compares against the first element. An empty view
        /// gives false, and an item that the filter removes gives true.
        /// </summary>
        public bool IsFirstInRootCollection(object item, HierarchicalCollectionView collection)
        {
            var result = collection.Count == 0 ? false : item.Equals(collection.SourceCollection.OfType<object>().FirstOrDefault());

            if (collection != null)
            {
                if (this.ParentTreeListView.FilterDescriptors.Count != 0 || this.ParentTreeListView.SortDescriptors.Count != 0)
                {
                    var filteredItemsList = ((QueryableFactory.CreateQueryable(collection.SourceCollection, collection.ItemType)).Where(this.ParentTreeListView.FilterDescriptors)
                        .Sort(this.ParentTreeListView.SortDescriptors)).OfType<object>().ToList();
                    if (filteredItemsList != null && filteredItemsList.Count() > 0 && filteredItemsList.Contains(item))
                    {
                        result = filteredItemsList.FirstOrDefault().Equals(item);
                    }
                    else
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Child-collection counterpart of IsFirstInRootCollection, returning false for a null
        /// item.
        /// </summary>
        public virtual bool IsFirstInHeararchy(object item, HierarchicalChildCollectionView collection)
        {
            if (item != null)
            {
                var result = collection.Count == 0 ? false : item.Equals(collection.SourceCollection.OfType<object>().FirstOrDefault());

                if (collection != null)
                {
                    if (this.ParentTreeListView.FilterDescriptors.Count != 0 || this.ParentTreeListView.SortDescriptors.Count != 0)
                    {
                        var filteredItemsList = ((QueryableFactory.CreateQueryable(collection.SourceCollection, collection.ItemType)).Where(this.ParentTreeListView.FilterDescriptors)
                          .Sort(this.ParentTreeListView.SortDescriptors)).OfType<object>().ToList();
                        if (filteredItemsList != null && filteredItemsList.Count() > 0 && filteredItemsList.Contains(item))
                        {
                            result = filteredItemsList.FirstOrDefault().Equals(item);
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }

                return result;
            }
            return false;
        }

        /// <summary>
        /// Uses the root collection view when the row has no child parent view. Example: a
        /// top-level row uses Items.CollectionView, while a child row under an item uses its
        /// non-empty child view.
        /// </summary>
        public virtual bool IsLastInHierarchy(TreeListViewRow row)
        {
            object parent = row.ParentItem;
            var collection = row.ParentView as HierarchicalChildCollectionView;
            var realTreeListControl = row.GridViewDataControl as RadTreeListView;
            bool result = false;
            if (collection == null && row != null && realTreeListControl != null)
            {
                var coll = realTreeListControl.Items.CollectionView as HierarchicalCollectionView;
                if (coll != null && coll.Count != 0)
                {
                    result = this.IsLastInRootCollection(row.Item, coll);
                }
            }
            // Checked after the root branch, so a match here replaces any result from the root
            // check.
            if (collection != null && parent != null && (collection).Count != 0)
            {
                result = this.IsLastInHierarchy(row.Item, collection);
            }
            return result;
        }

        /// <summary>
        /// The results are combined with OR. The root check runs only when the row has no child
        /// parent view, and the child check runs only when it has one.
        /// </summary>
        public virtual bool IsFirstInHierarchy(TreeListViewRow row)
        {
            var collection = row.ParentView as HierarchicalChildCollectionView;
            var realTreeListControl = row.GridViewDataControl as RadTreeListView;
            bool result = false;
            if (collection == null && row != null && realTreeListControl != null)
            {
                result = result || this.IsFirstInRootCollection(row.Item, realTreeListControl.Items.CollectionView as HierarchicalCollectionView);
            }
            if (row != null && collection != null)
            {
                result = result || this.IsFirstInHeararchy(row.Item, collection);
            }
            return result;
        }
    }
}
