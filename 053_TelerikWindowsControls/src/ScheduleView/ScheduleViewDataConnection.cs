/*
 * Gives a ScheduleViewBase owner one interface to its appointment source, whatever shape the
 * source has. Counting, indexing and lookup try an IList first, then a CollectionView, and finally
 * walk a plain IEnumerable. Edits go through IEditableCollectionView when the source implements
 * it, and otherwise through IEditableObject on the item. Weak event listeners pass collection and
 * currency changes back to the owner. Two nesting scope flags mark when the connection itself
 * moves currency or commits, so the events this raises are not treated as user actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Receives events through the weak event managers in ReceiveWeakEvent, which checks that each
    /// sender is still the current source.
    /// </summary>
    internal class ScheduleViewDataConnection : IWeakEventListener
    {
        /// <summary>
        /// Cache of the item type's public instance properties. It is null for primitive item types
        /// or when there is no source, and DataProperties rebuilds it when it is null.
        /// </summary>
        private PropertyInfo[] dataProperties;
        private IEnumerable dataSource;
        private Type dataType;
        private ScheduleViewBase owner;

        /// <summary>
        /// Active while AddNew, EndNew and the MoveCurrentTo methods run. The currency handlers
        /// ignore events raised in that window.
        /// </summary>
        private IScopeFlag expectingCurrentChanged = new NestedScopeFlag { ThrowOnError = true };
        /// <summary>
        /// Active while a collection view commits an edit. OnCollectionViewCurrentChanging checks
        /// it so the commit's own currency movement does not start another commit.
        /// </summary>
        private IScopeFlag committingEdit = new NestedScopeFlag { ThrowOnError = true };

        public ScheduleViewDataConnection(ScheduleViewBase owner)
        {
            this.owner = owner;
        }

        public bool AllowEdit
        {
            get
            {
                // A source that is not an IList, such as a plain enumerable, counts as editable.
                if (this.List == null)
                {
                    return true;
                }

                return !this.List.IsReadOnly;
            }
        }

        public bool CommittingEdit
        {
            get
            {
                return this.committingEdit.IsActive;
            }
        }

        public int Count
        {
            get
            {
                // A plain enumerable is walked in full on every call, and a null source counts as
                // 0.
                IList dataAsList = this.List;

                if (dataAsList != null)
                {
                    return dataAsList.Count;
                }

                CollectionView dataAsView = this.DataSource as CollectionView;

                if (dataAsView != null)
                {
                    return dataAsView.Count;
                }

                return this.dataSource == null ? 0 : this.dataSource.Cast<object>().Count();
            }
        }

        public bool DataIsPrimitive
        {
            get { return ScheduleViewDataConnection.DataTypeIsPrimitive(this.DataType); }
        }

        public PropertyInfo[] DataProperties
        {
            get
            {
                // Built on first read and rebuilt after ClearDataProperties.
                if (this.dataProperties == null)
                {
                    this.UpdateDataProperties();
                }

                return this.dataProperties;
            }
        }

        public IEnumerable DataSource
        {
            get
            {
                return this.dataSource;
            }

            set
            {
                // Clearing dataType makes DataType read it again, then the property cache is
                // rebuilt. DataType comes from the owner's AppointmentsSource, not from the value
                // assigned here.
                this.dataSource = value;
                this.dataType = null;
                this.UpdateDataProperties();
            }
        }

        public Type DataType
        {
            get
            {
                // Cached after the first successful read. While the owner has no source it stays
                // null, and the lookup is tried again on the next call.
                if (this.dataType == null && this.owner.AppointmentsSource != null)
                {
                    this.dataType = this.owner.AppointmentsSource.GetItemType();
                }

                return this.dataType;
            }
        }

        public bool EventsWired
        {
            get;
            private set;
        }

        public ObservableCollection<GroupDescription> GroupDescriptions
        {
            get
            {
                // Grouping information exists only when the source is an ICollectionView;
                // otherwise these members return null, false or -1.
                if (this.CollectionView == null)
                {
                    return null;
                }

                return this.CollectionView.GroupDescriptions;
            }
        }

        public IList List
        {
            get
            {
                return this.DataSource as IList;
            }
        }

        public IAppointment CurrentItem
        {
            get
            {
                return (IAppointment)(this.CollectionView != null ? this.CollectionView.CurrentItem : null);
            }
        }

        public ReadOnlyObservableCollection<object> Groups
        {
            get
            {
                if (this.CollectionView == null)
                {
                    return null;
                }

                return this.CollectionView.Groups;
            }
        }

        public bool HaveGroups
        {
            get
            {
                return this.CollectionView != null && this.CollectionView.Groups != null && this.CollectionView.Groups.Any();
            }
        }

        public int CurrentPosition
        {
            get
            {
                if (this.CollectionView == null)
                {
                    return -1;
                }

                return this.CollectionView.CurrentPosition;
            }
        }

        public IAppointment CurrentAddItem
        {
            get
            {
                // These editing members report null or false when the source is not an
                // IEditableCollectionView.
                return (IAppointment)(this.EditableCollectionView != null ? this.EditableCollectionView.CurrentAddItem : null);
            }
        }

        public IAppointment CurrentEditItem
        {
            get
            {
                return (IAppointment)(this.EditableCollectionView != null ? this.EditableCollectionView.CurrentEditItem : null);
            }
        }

        public bool IsAddingNew
        {
            get
            {
                return this.EditableCollectionView != null && this.EditableCollectionView.IsAddingNew;
            }
        }

        public bool IsEditingItem
        {
            get
            {
                return this.EditableCollectionView != null && this.EditableCollectionView.IsEditingItem;
            }
        }

        public bool CanAddNew
        {
            get
            {
                return this.EditableCollectionView != null && this.EditableCollectionView.CanAddNew;
            }
        }

        public bool CanCancelEdit
        {
            get
            {
                return this.EditableCollectionView != null && this.EditableCollectionView.CanCancelEdit;
            }
        }

        public bool CanRemove
        {
            get
            {
                return this.EditableCollectionView != null && this.EditableCollectionView.CanRemove;
            }
        }

        private ICollectionView CollectionView
        {
            get
            {
                return this.DataSource as ICollectionView;
            }
        }

        private bool IsGrouping
        {
            get
            {
                // Counts as grouping only when the view supports grouping and has at least one
                // group description.
                return this.CollectionView != null && this.CollectionView.CanGroup && this.CollectionView.GroupDescriptions != null && this.CollectionView.GroupDescriptions.Count > 0;
            }
        }

        private IEditableCollectionView EditableCollectionView
        {
            get
            {
                return this.DataSource as IEditableCollectionView;
            }
        }

        public static bool CanEdit(Type type)
        {
            // The type is first passed through TypeHelper.GetNonNullableType. Then enums, string,
            // char, DateTime, bool, decimal and the listed integer and floating-point types are
            // editable; any other type, such as Guid, is not.
            type = TypeHelper.GetNonNullableType(type);
            return type.IsEnum ||
                type == typeof(string) ||
                type == typeof(char) ||
                type == typeof(DateTime) ||
                type == typeof(bool) ||
                type == typeof(byte) ||
                type == typeof(sbyte) ||
                type == typeof(float) ||
                type == typeof(double) ||
                type == typeof(decimal) ||
                type == typeof(short) ||
                type == typeof(int) ||
                type == typeof(long) ||
                type == typeof(ushort) ||
                type == typeof(uint) ||
                type == typeof(ulong);
        }

        public bool BeginEdit(object dataItem)
        {
            // A null item cannot be edited.
            if (dataItem == null)
            {
                return false;
            }

            var collectionView = this.EditableCollectionView;

            if (collectionView != null)
            {
                // Asking again to edit the item already being edited succeeds without calling
                // EditItem a second time. Otherwise the result is whether the view actually
                // entered edit mode.
                if (collectionView.IsEditingItem && dataItem == collectionView.CurrentEditItem)
                {
                    return true;
                }

                collectionView.EditItem(dataItem);

                return collectionView.IsEditingItem;
            }

            // Without an editable view, an IEditableObject item is told to begin editing. Any
            // other item is reported as editable without any tracking.
            IEditableObject editableObject = dataItem as IEditableObject;

            if (editableObject != null)
            {
                editableObject.BeginEdit();
                return true;
            }

            return true;
        }

        public bool CancelEdit(object dataItem)
        {
            var collectionView = this.EditableCollectionView;
            if (collectionView != null)
            {
                // With an editable view, dataItem is ignored and the result follows CanCancelEdit,
                // so a view that cannot cancel returns false and keeps its edit.
                if (collectionView.CanCancelEdit)
                {
                    collectionView.CancelEdit();
                    return true;
                }
                else
                {
                    return false;
                }
            }

            IEditableObject editableObject = dataItem as IEditableObject;

            if (editableObject != null)
            {
                editableObject.CancelEdit();
                
                return true;
            }

            return true;
        }

        public bool CommitEdit(object dataItem)
        {
            var collectionView = this.EditableCollectionView;

            if (collectionView != null)
            {
                // The commit and the column refresh both run inside the committingEdit scope, so
                // currency events raised by the commit are not handled as a user moving away.
                // Columns are refreshed only when the owner is not grouping.
                using (this.committingEdit.BeginScope())
                {
                    collectionView.CommitEdit();
                    if (!this.owner.IsGrouping)
                    {
                        this.owner.UpdateAppointmentColumns();
                    }
                }
                return true;
            }

            // Without an editable view, an IEditableObject item gets EndEdit. The method returns
            // true on every path.
            IEditableObject editableObject = dataItem as IEditableObject;

            if (editableObject != null)
            {
                editableObject.EndEdit();
            }

            return true;
        }

        public object GetDataItem(int index)
        {
            IList list = this.List;

            if (list != null)
            {
                // Indices at or past the end return null instead of throwing.
                if (index >= list.Count)
                {
                    return null;
                }

                return list[index];
            }

            var collectionView = this.DataSource as CollectionView;

            if (collectionView != null)
            {
                if (index >= collectionView.Count)
                {
                    return null;
                }

                return collectionView.GetItemAt(index);
            }

            var enumerable = this.dataSource;

            if (enumerable != null)
            {
                // A plain enumerable is walked from the start. The counter starts at -1 and is
                // incremented before the comparison, so index 0 returns the first item and index 2
                // the third; a shorter sequence returns null.
                IEnumerator enumerator = enumerable.GetEnumerator();

                int counter = -1;
                while (enumerator.MoveNext() && counter < index)
                {
                    counter++;

                    if (counter == index)
                    {
                        return enumerator.Current;
                    }
                }
            }

            return null;
        }

        public bool GetPropertyIsReadOnly(string propertyName)
        {
            if (this.DataType != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    Type declaringType = this.DataType;
                    PropertyInfo pi = null;

                    // Each segment of the path is resolved on the type of the previous property.
                    // Any segment that cannot be found, or a read-only declaring type or property,
                    // makes the whole path read-only.
                    List<string> parts = TypeHelper.SplitPropertyPath(propertyName);
                    for (int i = 0; i < parts.Count; i++)
                    {
                        object[] index;
                        pi = TypeHelper.GetPropertyOrIndexer(declaringType, parts[i], out index);
                        if (pi == null || declaringType.GetIsReadOnly() || pi.GetIsReadOnly())
                        {
                            return true;
                        }

                        declaringType = TypeHelper.GetNonNullableType(pi.PropertyType);
                    }

                    // After the loop, declaringType holds the last property's type, so CanEdit
                    // checks the final value's type. For example, a writable property of type Guid
                    // is still read-only.
                    return (pi == null || !pi.CanWrite || !this.AllowEdit || !ScheduleViewDataConnection.CanEdit(declaringType));
                }

                // An empty property name depends only on whether the item type is read-only and
                // then on AllowEdit. A null DataType falls through to AllowEdit alone.
                if (this.DataType.GetIsReadOnly())
                {
                    return true;
                }
            }

            return !this.AllowEdit;
        }

        public int IndexOf(object dataItem)
        {
            IList list = this.List;

            if (list != null)
            {
                return list.IndexOf(dataItem);
            }

            var collectionView = this.DataSource as CollectionView;

            if (collectionView != null)
            {
                return collectionView.IndexOf(dataItem);
            }

            var enumerable = this.DataSource;

            // The enumerable walk needs a non-null item and compares by Equals, giving the
            // position of the first equal item, counted from 0, or -1.
            if (enumerable != null && dataItem != null)
            {
                int pos = 0;

                foreach (var item in enumerable)
                {
                    if ((dataItem == null && item == null) || dataItem.Equals(item))
                    {
                        return pos;
                    }

                    pos++;
                }
            }

            return -1;
        }

        public IAppointment AddNew()
        {
            if (this.CanAddNew)
            {
                // Adding a new item can move currency. The scope makes the currency handlers
                // ignore that movement. The result is null when the source cannot add.
                using (this.expectingCurrentChanged.BeginScope())
                {
                    return (IAppointment)this.EditableCollectionView.AddNew();
                }
            }
            else
            {
                return null;
            }
        }

        public void CancelNew()
        {
            // Does nothing unless an add is in progress.
            if (this.IsAddingNew)
            {
                this.EndNew(false);
            }
        }

        public void Remove(IAppointment appointment)
        {
            // Silently ignored when the source cannot remove.
            if (this.CanRemove)
            {
                this.EditableCollectionView.Remove(appointment);
            }
        }

        public void CommitNew()
        {
            // Does nothing unless an add is in progress.
            if (this.IsAddingNew)
            {
                this.EndNew(true);
            }
        }

        /// <summary>
        /// Receives events from the centralized event manager.
        /// </summary>
        /// <param name="managerType">The type of the <see cref="T:System.Windows.WeakEventManager"/> calling this method.</param>
        /// <param name="sender">Object that originated the event.</param>
        /// <param name="e">Event data.</param>
        /// <returns>
        /// true if the listener handled the event. It is considered an error by the <see cref="T:System.Windows.WeakEventManager"/> handling in WPF to register a listener for an event that the listener does not handle. Regardless, the method should return false if it receives an event that it does not recognize or handle.
        /// </returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Each event is handled only when its sender is the current collection view or data
            // source. Events from any other sender return false, as the weak event pattern
            // expects.
            if (managerType == typeof(CurrentChangedEventManager))
            {
                if (sender == this.CollectionView)
                {
                    this.OnCollectionViewCurrentChanged(sender, e);

                    return true;
                }
            }
            else if (managerType == typeof(CurrentChangingEventManager))
            {
                if (sender == this.CollectionView)
                {
                    this.OnCollectionViewCurrentChanging(sender, (CurrentChangingEventArgs)e);

                    return true;
                }
            }
            else if (managerType == typeof(CollectionChangedEventManager))
            {
                if (sender == this.DataSource)
                {
                    this.OnNotifyingDataSourceCollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);
                    
                    return true;
                }
            }

            return false;
        }

        internal static ICollectionView CreateView(IEnumerable source)
        {
            ICollectionView filtered = null;
            // A source that can build its own view is asked first. Otherwise the default view from
            // CollectionViewSource is used, which WPF shares for the same source.
            ICollectionViewFactory factory = source as ICollectionViewFactory;

            if (factory != null)
            {
                filtered = factory.CreateView();
            }

            if (filtered == null)
            {
                filtered = CollectionViewSource.GetDefaultView(source);
            }

            return filtered;
        }

        internal static bool DataTypeIsPrimitive(Type dataType)
        {
            // CLR primitives plus string, DateTime and decimal count as primitive, and null does
            // not. Primitive item types get no property cache.
            if (dataType != null)
            {
                Type nonNullable = TypeHelper.GetNonNullableType(dataType);

                return nonNullable.IsPrimitive ||
                    nonNullable == typeof(string) ||
                    nonNullable == typeof(DateTime) ||
                    nonNullable == typeof(decimal);
            }

            return false;
        }

        internal void SetGroupingAndFiltering(IEnumerable<GroupDescription> groupDescriptions)
        {
            if (this.CollectionView != null)
            {
                // DeferRefresh holds off the view's refresh until the using block ends, so
                // clearing and re-adding cause one refresh. Only the group descriptions are
                // replaced.
                using (this.CollectionView.DeferRefresh())
                {
                    this.CollectionView.GroupDescriptions.Clear();
                    this.CollectionView.GroupDescriptions.AddRange(groupDescriptions);
                }
            }
        }

        internal void ClearDataProperties()
        {
            // The next read of DataProperties rebuilds the cache.
            this.dataProperties = null;
        }

        internal void MoveCurrentTo(object item)
        {
            if (this.CollectionView != null)
            {
                using (this.expectingCurrentChanged.BeginScope())
                {
                    // A CollectionViewGroup is replaced with null, so currency is cleared instead
                    // of being placed on a group.
                    this.CollectionView.MoveCurrentTo(item is System.Windows.Data.CollectionViewGroup ? null : item);
                }
            }
        }

        internal void MoveCurrentToPosition(int index)
        {
            if (this.CollectionView != null)
            {
                using (this.expectingCurrentChanged.BeginScope())
                {
                    this.CollectionView.MoveCurrentToPosition(index);
                }
            }
        }

        internal void UnWireEvents()
        {
            // Both methods act on whatever DataSource is set when they are called, so UnWireEvents
            // needs to run before DataSource is replaced in order to reach the old source.
            INotifyCollectionChanged notify = this.DataSource as INotifyCollectionChanged;

            if (notify != null)
            {
                CollectionChangedEventManager.RemoveListener(notify, this);
            }

            if (this.CollectionView != null)
            {
                CurrentChangingEventManager.RemoveListener(this.CollectionView, this);
                CurrentChangedEventManager.RemoveListener(this.CollectionView, this);
            }

            this.EventsWired = false;
        }

        internal void WireEvents()
        {
            INotifyCollectionChanged notify = this.DataSource as INotifyCollectionChanged;

            if (notify != null)
            {
                CollectionChangedEventManager.AddListener(notify, this);
            }

            if (this.CollectionView != null)
            {
                CurrentChangingEventManager.AddListener(this.CollectionView, this);
                CurrentChangedEventManager.AddListener(this.CollectionView, this);
            }

            this.EventsWired = true;
        }

        private void OnCollectionViewCurrentChanged(object sender, EventArgs e)
        {
            // Currency changes the connection started itself are ignored. Others pass the new
            // current item to the owner, or null when it is not an IAppointment.
            if (this.CollectionView != null && !this.expectingCurrentChanged.IsActive)
            {
                this.owner.UpdateStateOnCurrentChanged(this.CollectionView.CurrentItem as IAppointment);
            }
        }

        private void OnCollectionViewCurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            // When currency is about to move away from an item being edited, and neither this
            // connection nor a commit started the move, the owner tries to commit. If that fails,
            // a cancelable move is blocked; otherwise the owner cancels the edit instead.
            if (!this.expectingCurrentChanged.IsActive && !this.CommittingEdit && this.IsEditingItem)
            {
                if (!this.owner.Commit())
                {
                    if (e.IsCancelable)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        this.owner.Cancel();
                    }
                }
            }
        }

        private void OnNotifyingDataSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset has no item lists, so the groups are rebuilt. Other actions update the
            // selection from the old and new items. Columns and navigation buttons are refreshed
            // in every case.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.owner.ResetAppointmentsInGroups();
            }
            else
            {
                this.owner.UpdateSelection(e.OldItems, e.NewItems);
            }

            this.owner.UpdateAppointmentColumns();
            this.owner.UpdateAppointmentNavigationButtonVisibility();
        }

        private void UpdateDataProperties()
        {
            Type dataType = this.DataType;

            // Reflection runs only for a non-null, non-primitive item type that has a source.
            // Anything else clears the cache.
            if (this.DataSource != null && dataType != null && !ScheduleViewDataConnection.DataTypeIsPrimitive(dataType))
            {
                this.dataProperties = dataType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            }
            else
            {
                this.dataProperties = null;
            }
        }

        private void EndNew(bool isCommit)
        {
            // Committing or cancelling the new item can move currency, so both run inside the
            // expectingCurrentChanged scope. A commit refreshes columns only when this
            // connection's view is not grouping.
            using (this.expectingCurrentChanged.BeginScope())
            {
                if (isCommit)
                {
                    this.EditableCollectionView.CommitNew();

                    if (!this.IsGrouping)
                    {
                        this.owner.UpdateAppointmentColumns();
                    }
                }
                else
                {
                    this.EditableCollectionView.CancelNew();
                }
            }
        }
    }
}
