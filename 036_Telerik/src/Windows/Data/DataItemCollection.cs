using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The items a data control shows: the view over its source, with filtering, sorting, grouping, adding and
    /// editing of items, and items pinned to the top or bottom. The descriptors belong to the
    /// collection and pass on to each view made for a new source.
    /// </summary>
    public partial class DataItemCollection : IList, INotifyCollectionChanged, INotifyPropertyChanged, IEditableCollectionView
    {
        private readonly CompositeFilterDescriptorCollection filterDescriptors = new CompositeFilterDescriptorCollection();
        private readonly SortDescriptorCollection sortDescriptors = new SortDescriptorCollection();
        private readonly GroupDescriptorCollection groupDescriptors = new GroupDescriptorCollection();
        private readonly ObservableCollection<object> pinnedItems = new ObservableCollection<object>();
        private IEnumerable sourceCollection;
        private QueryableCollectionView collectionView;
        private int suspendCount;
        private int deferCount;
        private bool changedWhileSuspended;
        private IEditableObject editedItem;
        private int currentPosition = -1;
        private object currentItem;
        private int pageSize;

        public DataItemCollection()
        {
            this.filterDescriptors.CollectionChanged += (s, e) => this.SyncDescriptors(this.filterDescriptors, this.collectionView != null ? this.collectionView.FilterDescriptors : null);
            this.sortDescriptors.CollectionChanged += (s, e) => this.SyncDescriptors(this.sortDescriptors, this.collectionView != null ? this.collectionView.SortDescriptors : null);
            this.groupDescriptors.CollectionChanged += (s, e) => this.SyncDescriptors(this.groupDescriptors, this.collectionView != null ? this.collectionView.GroupDescriptors : null);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// The current item changed.
        /// </summary>
        public event EventHandler CurrentChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A group was expanded or collapsed, or the groups changed.
        /// </summary>
        public event EventHandler<NotifyGroupCollectionChangedEventArgs> GroupCollectionChanged;

        public QueryableCollectionView CollectionView
        {
            get { return this.collectionView; }
        }

        public IEnumerable SourceCollection
        {
            get { return this.sourceCollection; }
        }

        /// <summary>
        /// Items a page holds when a pager pages this collection (RadDataPager takes it up); 0 puts every item on one page.
        /// </summary>
        public int PageSize
        {
            get { return this.pageSize; }
            set
            {
                if (this.pageSize != value)
                {
                    this.pageSize = value;
                    this.OnPropertyChanged("PageSize");
                }
            }
        }

        public CompositeFilterDescriptorCollection FilterDescriptors
        {
            get { return this.filterDescriptors; }
        }

        public SortDescriptorCollection SortDescriptors
        {
            get { return this.sortDescriptors; }
        }

        public GroupDescriptorCollection GroupDescriptors
        {
            get { return this.groupDescriptors; }
        }

        public int Count
        {
            get { return this.collectionView != null ? this.collectionView.Count : 0; }
        }

        public object this[int index]
        {
            get { return this.collectionView.GetItemAt(index); }
            set { throw new NotSupportedException(); }
        }

        public Type ElementType
        {
            get { return this.collectionView != null ? this.collectionView.ElementType : typeof(object); }
        }

        private Type itemType;

        /// <summary>
        /// The type of the items the collection creates (the element type of its source unless it is set).
        /// </summary>
        public Type ItemType
        {
            get { return this.itemType ?? this.ElementType; }
            set { this.itemType = value; }
        }

        public ReadOnlyCollection<ItemPropertyInfo> ItemProperties
        {
            get
            {
                if (this.collectionView == null)
                {
                    return null;
                }

                return new ReadOnlyCollection<ItemPropertyInfo>(TypeDescriptor.GetProperties(this.ElementType).Cast<PropertyDescriptor>()
                    .Select(p => new ItemPropertyInfo(p.Name, p.PropertyType, p)).ToList());
            }
        }

        public ReadOnlyCollection<object> Groups
        {
            get { return this.collectionView != null ? this.collectionView.Groups : null; }
        }

        public bool IsGrouped
        {
            get { return this.collectionView != null && this.collectionView.IsGrouped; }
        }

        public bool IsAsynchronous
        {
            get { return this.collectionView != null && this.collectionView.IsAsynchronous; }
            set
            {
                if (this.collectionView != null)
                {
                    this.collectionView.IsAsynchronous = value;
                }
            }
        }

        public bool IsLoading
        {
            get { return this.collectionView != null && this.collectionView.IsLoading; }
        }

        /// <summary>
        /// The current item (null before the first and after the last item).
        /// </summary>
        public object CurrentItem
        {
            get { return this.currentPosition >= 0 && this.currentPosition < this.Count ? this[this.currentPosition] : this.currentItem; }
            set { this.MoveCurrentTo(value); }
        }

        public int CurrentPosition
        {
            get { return this.currentPosition; }
        }

        public bool IsCurrentBeforeFirst
        {
            get { return this.currentPosition < 0; }
        }

        public bool IsCurrentAfterLast
        {
            get { return this.currentPosition >= this.Count; }
        }

        public object CurrentAddItem { get; private set; }

        public bool IsAddingNew
        {
            get { return this.CurrentAddItem != null; }
        }

        public object CurrentEditItem { get; private set; }

        public bool IsEditingItem
        {
            get { return this.CurrentEditItem != null; }
        }

        /// <summary>
        /// Items can be added to a source list that is not fixed in size, when the item type
        /// can be made with no arguments.
        /// </summary>
        public bool CanAddNew
        {
            get
            {
                IList list = this.sourceCollection as IList;
                return list != null && !list.IsFixedSize && !list.IsReadOnly && !this.ItemType.IsAbstract && this.ItemType.GetConstructor(Type.EmptyTypes) != null;
            }
        }

        public bool CanRemove
        {
            get
            {
                IList list = this.sourceCollection as IList;
                return list != null && !list.IsFixedSize && !list.IsReadOnly;
            }
        }

        public ObservableCollection<object> PinnedItems
        {
            get { return this.pinnedItems; }
        }

        public bool HasPinnedItems
        {
            get { return this.pinnedItems.Count > 0; }
        }

        public bool ShouldProcessPinnedItems
        {
            get { return this.HasPinnedItems; }
        }

        public ICollectionView PinnedItemsView
        {
            get { return System.Windows.Data.CollectionViewSource.GetDefaultView(this.pinnedItems); }
        }

        /// <summary>
        /// The items that are not pinned, in view order.
        /// </summary>
        public IList NotPinnedItems
        {
            get { return this.Cast<object>().Where(i => !this.pinnedItems.Contains(i)).ToList(); }
        }

        bool IList.IsReadOnly
        {
            get { return true; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// A source that is itself a view is used as it is, with no view made over it.
        /// </summary>
        public static bool ShouldWorkDirectlyWithSource(object source)
        {
            return source is QueryableCollectionView;
        }

        /// <summary>
        /// The collection shows no source any more.
        /// </summary>
        public void ClearItemsSource()
        {
            this.SetItemsSource(null);
        }

        public void SetSource(IEnumerable source)
        {
            this.SetItemsSource(source, null);
        }

        /// <summary>
        /// Makes the view over the new source, with the collection's descriptors.
        /// </summary>
        public void SetItemsSource(IEnumerable source, Type itemType = null)
        {
            if (this.collectionView != null)
            {
                this.collectionView.CollectionChanged -= this.OnViewCollectionChanged;
            }

            this.sourceCollection = source;
            this.collectionView = source == null ? null : (source as QueryableCollectionView ?? new QueryableCollectionView(source, itemType));
            this.CurrentAddItem = null;
            this.CurrentEditItem = null;
            this.currentPosition = -1;
            this.currentItem = null;
            this.pinnedItems.Clear();
            if (this.collectionView != null)
            {
                this.SyncDescriptors(this.filterDescriptors, this.collectionView.FilterDescriptors);
                this.SyncDescriptors(this.sortDescriptors, this.collectionView.SortDescriptors);
                this.SyncDescriptors(this.groupDescriptors, this.collectionView.GroupDescriptors);
                this.collectionView.CollectionChanged += this.OnViewCollectionChanged;
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            this.OnPropertyChanged("ItemProperties");
        }

        public bool IsSourceCollectionFixedSize()
        {
            IList list = this.sourceCollection as IList;
            return list == null || list.IsFixedSize;
        }

        public int IndexOf(object value)
        {
            return this.collectionView != null ? this.collectionView.IndexOf(value) : -1;
        }

        public bool Contains(object value)
        {
            return this.IndexOf(value) >= 0;
        }

        /// <summary>
        /// The position of the item among the items of its own (innermost) group; among all
        /// items when the view is not grouped.
        /// </summary>
        public int GroupIndexOf(object item)
        {
            if (!this.IsGrouped)
            {
                return this.IndexOf(item);
            }

            var group = this.collectionView.RootQCVGGroup.FindLastLevelGroupByItem(item);
            return group != null ? group.IndexOf(item) : -1;
        }

        public IEnumerator GetEnumerator()
        {
            return this.collectionView != null ? this.collectionView.GetEnumerator() : Enumerable.Empty<object>().GetEnumerator();
        }

        /// <summary>
        /// Adds a new item of the item type to the source and keeps it as the item being added.
        /// </summary>
        public object AddNew()
        {
            if (!this.CanAddNew)
            {
                return null;
            }

            object item = Activator.CreateInstance(this.ItemType);
            return this.AddNew(item) ? item : null;
        }

        public bool AddNew(object item)
        {
            IList list = this.sourceCollection as IList;
            if (list == null || list.IsFixedSize || list.IsReadOnly)
            {
                return false;
            }

            this.CurrentAddItem = item;
            list.Add(item);
            this.BeginEditOf(item);
            return true;
        }

        public void CommitNew()
        {
            this.EndEditOf(this.CurrentAddItem);
            this.CurrentAddItem = null;
            this.Refresh();
        }

        /// <summary>
        /// Takes the item being added out of the source again.
        /// </summary>
        public void CancelNew()
        {
            object item = this.CurrentAddItem;
            this.CurrentAddItem = null;
            if (item != null)
            {
                this.CancelEditOf(item);
                ((IList)this.sourceCollection).Remove(item);
            }
        }

        public void EditItem(object item)
        {
            this.CurrentEditItem = item;
            this.BeginEditOf(item);
        }

        public void CommitEdit()
        {
            this.EndEditOf(this.CurrentEditItem);
            this.CurrentEditItem = null;
            this.Refresh();
        }

        public void CancelEdit()
        {
            this.CancelEditOf(this.CurrentEditItem);
            this.CurrentEditItem = null;
        }

        public void Remove(object item)
        {
            this.pinnedItems.Remove(item);
            IList list = this.sourceCollection as IList;
            if (list != null)
            {
                list.Remove(item);
            }
        }

        public void TogglePinnedItemState(object item)
        {
            if (!this.pinnedItems.Remove(item) && item != null)
            {
                this.pinnedItems.Add(item);
            }
        }

        public void ClearPinnedItems()
        {
            this.pinnedItems.Clear();
        }

        /// <summary>
        /// An item of the collection becomes current (anything else leaves it before the first).
        /// </summary>
        public bool MoveCurrentTo(object item)
        {
            int index = this.IndexOf(item);
            this.currentItem = index >= 0 ? null : item;
            return this.MoveCurrentToPosition(index) || (index < 0 && item != null);
        }

        public bool MoveCurrentToPosition(int position)
        {
            int count = this.Count;
            int newPosition = Math.Max(-1, Math.Min(position, count));
            if (newPosition != this.currentPosition)
            {
                this.currentPosition = newPosition;
                var handler = this.CurrentChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }

            return newPosition >= 0 && newPosition < count;
        }

        public bool MoveCurrentToFirst()
        {
            return this.MoveCurrentToPosition(0);
        }

        public bool MoveCurrentToLast()
        {
            return this.MoveCurrentToPosition(this.Count - 1);
        }

        public bool MoveCurrentToNext()
        {
            return this.MoveCurrentToPosition(this.currentPosition + 1);
        }

        public bool MoveCurrentToPrevious()
        {
            return this.MoveCurrentToPosition(this.currentPosition - 1);
        }

        /// <summary>
        /// Holds back the view's refresh until the returned object is disposed.
        /// </summary>
        public IDisposable DeferRefresh()
        {
            this.deferCount++;
            return new DeferHelper(this);
        }

        /// <summary>
        /// Holds back change notifications; when they resume, one reset reports what changed.
        /// </summary>
        public void SuspendNotifications()
        {
            this.suspendCount++;
        }

        public void ResumeNotifications()
        {
            if (this.suspendCount > 0 && --this.suspendCount == 0 && this.changedWhileSuspended)
            {
                this.changedWhileSuspended = false;
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        internal void OnGroupCollectionChanged(NotifyGroupCollectionChangedEventArgs args)
        {
            var handler = this.GroupCollectionChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void Refresh()
        {
            if (this.collectionView != null && this.deferCount == 0)
            {
                this.collectionView.Refresh();
            }
        }

        private void BeginEditOf(object item)
        {
            this.editedItem = this.collectionView != null && this.collectionView.ShouldRespectIEditableObject ? item as IEditableObject : null;
            if (this.editedItem != null)
            {
                this.editedItem.BeginEdit();
            }
        }

        private void EndEditOf(object item)
        {
            if (this.editedItem != null && this.editedItem == item)
            {
                this.editedItem.EndEdit();
                this.editedItem = null;
            }
        }

        private void CancelEditOf(object item)
        {
            if (this.editedItem != null && this.editedItem == item)
            {
                this.editedItem.CancelEdit();
                this.editedItem = null;
            }
        }

        private void SyncDescriptors<T>(IList<T> descriptors, IList<T> viewDescriptors)
        {
            if (viewDescriptors == null || viewDescriptors.SequenceEqual(descriptors))
            {
                return;
            }

            var suspendable = viewDescriptors as RadObservableCollection<T>;
            if (suspendable != null)
            {
                suspendable.SuspendNotifications();
            }

            viewDescriptors.Clear();
            foreach (T descriptor in descriptors)
            {
                viewDescriptors.Add(descriptor);
            }

            if (suspendable != null)
            {
                suspendable.ResumeNotifications();
            }

            var composite = descriptors as CompositeFilterDescriptorCollection;
            if (composite != null)
            {
                ((CompositeFilterDescriptorCollection)(object)viewDescriptors).LogicalOperator = composite.LogicalOperator;
            }
        }

        private void OnViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnCollectionChanged(e);
            this.OnPropertyChanged("Count");
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.suspendCount > 0)
            {
                this.changedWhileSuspended = true;
                return;
            }

            var handler = this.CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            this.Remove(this[index]);
        }

        /// <summary>
        /// The collection shows no placeholder for a new item.
        /// </summary>
        public NewItemPlaceholderPosition NewItemPlaceholderPosition
        {
            get { return NewItemPlaceholderPosition.None; }
            set
            {
                if (value != NewItemPlaceholderPosition.None)
                {
                    throw new NotSupportedException();
                }
            }
        }

        public bool CanCancelEdit
        {
            get { return this.IsEditingItem; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            foreach (object item in this)
            {
                array.SetValue(item, index++);
            }
        }

        private sealed class DeferHelper : IDisposable
        {
            private DataItemCollection owner;

            public DeferHelper(DataItemCollection owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                if (this.owner != null && --this.owner.deferCount == 0)
                {
                    this.owner.Refresh();
                }

                this.owner = null;
            }
        }
    }

    public enum NotifyGroupCollectionChangedAction
    {
        GroupExpanded,
        GroupCollapsed
    }

    /// <summary>
    /// A group of the view was expanded or collapsed.
    /// </summary>
    public partial class NotifyGroupCollectionChangedEventArgs : NotifyCollectionChangedEventArgs
    {
        public NotifyGroupCollectionChangedEventArgs(NotifyGroupCollectionChangedAction action, IGroup affectedGroup)
            : base(NotifyCollectionChangedAction.Reset)
        {
            this.Action = action;
            this.AffectedGroup = affectedGroup;
        }

        public new NotifyGroupCollectionChangedAction Action { get; private set; }

        public IGroup AffectedGroup { get; private set; }
    }
}
