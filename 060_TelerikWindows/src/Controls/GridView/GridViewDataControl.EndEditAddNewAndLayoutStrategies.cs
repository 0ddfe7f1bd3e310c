/*
 * Ends row and cell edits on the grid's editable collection view and starts new-item inserts
 * through it. Cancelling runs CancelEdit → CancelCellEdit → CancelRowEdit → PerformCancelRowEdit,
 * then ReturnOldValuesToRow and CancelEditInternal, and finishes in
 * RaiseRowEditEndedEventAndUpdateGridState. That last method raises the row-edit-ended event and
 * then refreshes aggregates, validation, tooltips and the current cell. The old-value snapshot in
 * currentlyEditedRowOldValues is shared state: it is read while values are restored and cleared
 * right after the event is raised. The nested FlatLayoutStrategy stores each group's expanded flag
 * in the owner's ItemStorage, patches the virtualizing panel's index storage when it can, and
 * retries scroll-into-view through the dispatcher up to 100 times.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Threading;
    using Telerik.Windows;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls;
    using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
    using Telerik.Windows.Controls.Primitives;
    using Telerik.Windows.Data;

    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, Telerik.Windows.Data.IWeakEventListener<DataErrorsChangedEventArgs>, Telerik.Windows.Data.IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Shared end-of-edit step for commit and cancel. With a null parentGrid nothing happens,
        /// and no event is raised.
        /// </summary>
        internal static void RaiseRowEditEndedEventAndUpdateGridState(GridViewRow gridViewRow, object newDataItem, GridViewEditAction editAction, GridViewEditOperationType editOperationType, GridViewDataControl parentGrid)
        {
            if (parentGrid != null)
            {
                // The args carry the old-value snapshot, so handlers can still read it. Only
                // string entries of the row's UserErrors are copied, and handlers may add to this
                // list before it is read back below.
                GridViewRowEditEndedEventArgs e = new GridViewRowEditEndedEventArgs(gridViewRow, newDataItem, RowEditEndedEvent, parentGrid.currentlyEditedRowOldValues) {
                    EditAction = editAction,
                    EditOperationType = editOperationType,
                    UserDefinedErrors = (gridViewRow.UserErrors != null) ? gridViewRow.UserErrors.OfType<string>().ToList<string>() : new List<string>()
                };
                parentGrid.RaiseEvent(e);
                // The snapshot is cleared only after the event, so handlers see it and the next
                // edit starts from a fresh one.
                parentGrid.currentlyEditedRowOldValues = null;
                // Aggregates are recomputed after both commits and cancels.
                parentGrid.CalculateAggregates();
                gridViewRow.RowEditFinalize();
                // Validation state is refreshed only on commit. A cancel leaves the row's error
                // state as it was.
                if (editAction == GridViewEditAction.Commit)
                {
                    // Item-level data errors are gathered after commit unless the validation mode
                    // is exactly InEditMode. An item with any such error marks the row invalid.
                    if (parentGrid.ValidatesOnDataErrors != GridViewValidationMode.InEditMode)
                    {
                        IEnumerable<string> allDataErrorsForItem = GetAllDataErrorsForItem(gridViewRow.DataContext, parentGrid.ValidationType);
                        if (allDataErrorsForItem.Count<string>() > 0)
                        {
                            gridViewRow.DataErrors = allDataErrorsForItem;
                            gridViewRow.IsRowValid = false;
                        }
                    }
                    // Errors in the event args, possibly added by handlers, replace the row's
                    // UserErrors. An empty list resets UserErrors to null rather than keeping an
                    // empty collection.
                    if (e.UserDefinedErrors.Count > 0)
                    {
                        gridViewRow.UserErrors = e.UserDefinedErrors;
                        gridViewRow.IsRowValid = false;
                    }
                    else
                    {
                        gridViewRow.UserErrors = null;
                    }
                    // The row becomes valid again only when its combined Errors count is zero. Its
                    // cached tooltip and each cell's original tooltip are then put back. Otherwise
                    // IsRowValid stays false from the steps above.
                    if (Telerik.Windows.Data.EnumerableExtensions.Count(gridViewRow.Errors) == 0)
                    {
                        gridViewRow.IsRowValid = true;
                        ToolTipService.SetToolTip(gridViewRow, gridViewRow.ToolTipCache);
                        foreach (GridViewCell cell in gridViewRow.Cells.OfType<GridViewCell>())
                        {
                            cell.RestoreOriginalToolTip();
                        }
                    }
                }
                // Asks for a command requery so command availability reflects that the edit has
                // ended.
                parentGrid.SuggestCommandRequery();
                // Inserts (reported by CancelEditInternal when a new item was pending) skip the
                // current-cell update. Only plain edits reach it.
                if (e.EditOperationType == GridViewEditOperationType.Edit)
                {
                    UpdateCurrentCellInfoDependingOnTheAction(parentGrid, e);
                }
            }
        }

        /// <summary>
        /// Resets CurrentCellInfo in the current column. On commit it points at the edited item
        /// from the args, and on cancel at the grid's CurrentItem.
        /// </summary>
        private static void UpdateCurrentCellInfoDependingOnTheAction(GridViewDataControl parentGrid, GridViewRowEditEndedEventArgs e)
        {
            if (e.EditAction == GridViewEditAction.Commit)
            {
                parentGrid.CurrentCellInfo = new GridViewCellInfo(e.EditedItem, parentGrid.CurrentColumn);
            }
            else
            {
                parentGrid.CurrentCellInfo = new GridViewCellInfo(parentGrid.CurrentItem, parentGrid.CurrentColumn);
            }
        }

        /// <summary>
        /// Returns true at once when no row is being edited. Without a current cell the whole row
        /// is committed, and otherwise the current cell's commit result is returned.
        /// </summary>
        public bool CommitEdit()
        {
            if (this.RowInEditMode == null)
            {
                return true;
            }
            if (this.CurrentCell == null)
            {
                return this.CommitRowEdit(this.RowInEditMode);
            }
            return this.CommitCellEdit(this.CurrentCell, true);
        }

        /// <summary>
        /// Cancels one cell when it is in edit mode, and otherwise falls back to cancelling its
        /// parent row. FocusableControls is cleared either way, but a null cell does nothing at
        /// all.
        /// </summary>
        internal virtual void CancelCellEdit(GridViewCell cell)
        {
            if (cell != null)
            {
                this.FocusableControls = null;
                if (cell.IsInEditMode)
                {
                    // The cancel event is raised before the value is restored, so handlers run
                    // while the cell still shows the edited value.
                    cell.RaiseCellEditEndedEvent(GridViewEditAction.Cancel);
                    // Only this cell's column is restored from the snapshot. Other edited columns
                    // of the row keep their new values.
                    ReturnOldValuesToRow(new List<GridViewColumn> { cell.DataColumn }, this.currentlyEditedRowOldValues, cell.DataContext);
                    cell.UpdateCellValue();
                    cell.IsInEditMode = false;
                    // With InViewMode set on the column's effective mode, validity is recomputed
                    // from the item's current data errors. Otherwise the cell is simply marked
                    // valid.
                    if ((cell.DataColumn != null) && cell.DataColumn.GetEffectiveValidationMode().IsGridViewValidationModeSet(GridViewValidationMode.InViewMode))
                    {
                        cell.IsValid = cell.GetDataErrors().Count == 0;
                    }
                    else
                    {
                        cell.IsValid = true;
                    }
                    if (cell.IsValid)
                    {
                        cell.RestoreOriginalToolTip();
                    }
                }
                else
                {
                    this.CancelRowEdit(cell.ParentRow as GridViewRow);
                }
            }
        }

        /// <summary>
        /// The public cancel always cancels the whole row, not just the current cell.
        /// </summary>
        public void CancelEdit()
        {
            this.CancelEdit(GridViewEditingUnit.Row);
        }

        /// <summary>
        /// The current cell is cancelled first, then the row for the Row unit. With the Cell unit
        /// the row is still cancelled when the current cell was not in edit mode, because
        /// CancelCellEdit falls back to the row.
        /// </summary>
        internal void CancelEdit(GridViewEditingUnit editingUnit)
        {
            this.CancelCellEdit(this.CurrentCell);
            if (editingUnit == GridViewEditingUnit.Row)
            {
                this.CancelRowEdit(this.RowInEditMode);
            }
        }

        /// <summary>
        /// Does nothing unless the row, its owning grid and that grid's edit mode are all present.
        /// The check uses the row's grid, not this instance.
        /// </summary>
        internal void CancelRowEdit(GridViewRow gridViewRow)
        {
            if (((gridViewRow != null) && (gridViewRow.GridViewDataControl != null)) && gridViewRow.GridViewDataControl.IsInEditMode)
            {
                this.PerformCancelRowEdit(gridViewRow);
            }
        }

        private void PerformCancelRowEdit(GridViewRow gridViewRow)
        {
            // All columns of the row's grid are restored from this grid's snapshot before the row
            // leaves edit mode. This happens before the view's CancelEdit runs.
            ReturnOldValuesToRow(gridViewRow.GridViewDataControl.Columns, this.currentlyEditedRowOldValues, gridViewRow.DataContext);
            gridViewRow.SetOutOfEditMode();
            if (gridViewRow.IsValid)
            {
                ToolTipService.SetToolTip(gridViewRow, gridViewRow.ToolTipCache);
            }
            // The row's grid Items collection serves as the IEditableCollectionView whose pending
            // edit or insert is cancelled.
            CancelEditInternal(gridViewRow, gridViewRow.GridViewDataControl.Items, gridViewRow.GridViewDataControl);
        }

        /// <summary>
        /// Ends a pending edit and a pending insert on the view, then raises the ended event with
        /// no new item and the Cancel action. The operation type is Edit unless a new item was
        /// being added, which makes it Insert.
        /// </summary>
        private static void CancelEditInternal(GridViewRow gridViewRow, IEditableCollectionView editableCollectionView, GridViewDataControl parentGrid)
        {
            GridViewEditOperationType edit = GridViewEditOperationType.Edit;
            if (editableCollectionView.IsEditingItem)
            {
                try
                {
                    // An InvalidOperationException from the view is swallowed. The pending-new
                    // check and the event below still run.
                    editableCollectionView.CancelEdit();
                }
                catch (InvalidOperationException)
                {
                }
            }
            if (editableCollectionView.IsAddingNew)
            {
                // CancelNew discards the item being added, and the Insert type later keeps the
                // current-cell update from running.
                editableCollectionView.CancelNew();
                edit = GridViewEditOperationType.Insert;
            }
            RaiseRowEditEndedEventAndUpdateGridState(gridViewRow, null, GridViewEditAction.Cancel, edit, parentGrid);
        }

        /// <summary>
        /// Writes snapshot values back into the data item for bound columns, keyed by property
        /// name. Columns without ItemPropertyInfo go through ICustomTypeDescriptor lookup by
        /// binding path. A null snapshot does nothing, and any exception stops the loop quietly,
        /// leaving the remaining columns unrestored.
        /// </summary>
        private static void ReturnOldValuesToRow(IList<GridViewColumn> columns, Dictionary<string, object> oldValues, object dataItem)
        {
            if (oldValues != null)
            {
                try
                {
                    foreach (GridViewColumn column in columns)
                    {
                        GridViewBoundColumnBase boundColumn = column as GridViewBoundColumnBase;
                        if (boundColumn != null)
                        {
                            if (boundColumn.ItemPropertyInfo != null)
                            {
                                string name = boundColumn.ItemPropertyInfo.Name;
                                // A property is written only when it has a snapshot entry whose
                                // value differs from the current one. Values that already match
                                // are left untouched.
                                if (oldValues.ContainsKey(name) && !object.Equals(boundColumn.ItemPropertyInfo.GetValue(dataItem), oldValues[name]))
                                {
                                    boundColumn.ItemPropertyInfo.SetValue(dataItem, oldValues[name]);
                                }
                            }
                            else
                            {
                                HanldeICustomTypeDescriptorOldValues(oldValues, dataItem, boundColumn);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Restores a value for items that describe themselves through ICustomTypeDescriptor. The
        /// snapshot key is the binding's Path string, and Find is called with ignoreCase true.
        /// Nothing happens when the binding, the descriptor, the path entry or the property is
        /// missing.
        /// </summary>
        private static void HanldeICustomTypeDescriptorOldValues(Dictionary<string, object> oldValues, object dataItem, GridViewBoundColumnBase dataColumn)
        {
            if (dataColumn.DataMemberBinding != null)
            {
                ICustomTypeDescriptor descriptor = dataItem as ICustomTypeDescriptor;
                if (descriptor != null)
                {
                    string path = dataColumn.DataMemberBinding.Path.Path;
                    if ((path != null) && oldValues.ContainsKey(path))
                    {
                        PropertyDescriptor propertyDescriptor = descriptor.GetProperties().Find(path, true);
                        if ((propertyDescriptor != null) && !object.Equals(propertyDescriptor.GetValue(dataItem), oldValues[path]))
                        {
                            propertyDescriptor.SetValue(dataItem, oldValues[path]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when there is no Items collection, or when the view reports its source as fixed
        /// size.
        /// </summary>
        internal bool IsSourceCollectionFixedSize
        {
            get
            {
                return ((base.Items == null) || base.Items.IsSourceCollectionFixedSize());
            }
        }

        /// <summary>
        /// AddNew sets this to true when the view created the new object itself. It becomes false
        /// when an AddingNewDataItem handler supplied the object.
        /// </summary>
        internal bool ShouldSetPastedValues { get; set; }

        /// <summary>
        /// Raises the adding-new event first, and a cancelled event returns null with nothing
        /// added. A handler-supplied object is added as is, while a null NewObject lets the view
        /// create one. When Items cannot add new, the handler's object (possibly null) is returned
        /// but never added.
        /// </summary>
        internal object AddNew()
        {
            GridViewAddingNewEventArgs e = new GridViewAddingNewEventArgs(this);
            this.OnAddingNewDataItem(e);
            if (e.Cancel)
            {
                return null;
            }
            object newObject = e.NewObject;
            if ((base.Items != null) && base.Items.CanAddNew)
            {
                if (newObject == null)
                {
                    this.ShouldSetPastedValues = true;
                    newObject = base.Items.AddNew();
                }
                else
                {
                    this.ShouldSetPastedValues = false;
                    base.Items.AddNew(newObject);
                }
            }
            return newObject;
        }

        /// <summary>
        /// Adds an already created item. It returns false only when the view throws
        /// InvalidOperationException, and other exceptions propagate.
        /// </summary>
        internal bool AddNew(object newItem)
        {
            try
            {
                base.Items.AddNew(newItem);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the current cell's own parent data control whether it is in edit mode, which need
        /// not be this instance. It is false when there is no current cell.
        /// </summary>
        internal bool HasPendingEdit
        {
            get
            {
                return ((this.CurrentCell != null) && (this.CurrentCell.ParentDataControl != null) && this.CurrentCell.ParentDataControl.IsInEditMode);
            }
        }

        /// <summary>
        /// Explicit interface member that exposes the base CanUserSelect value unchanged.
        /// </summary>
        bool IDataControl.CanUserSelect
        {
            get
            {
                return base.CanUserSelect;
            }
        }

        /// <summary>
        /// Calls the base OnItemsCollectionChanged directly, skipping any override in this class.
        /// </summary>
        private void CallBaseOnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);
        }

        /// <summary>
        /// Ignores the bound value and returns the converter parameter cast to bool. The parameter
        /// must be a boxed bool or the cast throws, and ConvertBack is unsupported, so the binding
        /// works one way only.
        /// </summary>
        internal class ChildTableDefinitionsConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return (bool)parameter;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Layout in which group headers, footers and data rows share one flat row list from
        /// FlatContainerGenerator. Per-group container preparation is not supported, so those
        /// overrides throw NotSupportedException.
        /// </summary>
        private class FlatLayoutStrategy : GridViewDataControl.LayoutStrategyBase
        {
            public FlatLayoutStrategy(GridViewDataControl owner) : base(owner)
            {
            }

            /// <summary>
            /// Null when the owner's generator is not a FlatContainerGenerator.
            /// </summary>
            private FlatContainerGenerator FlatContainerGenerator
            {
                get
                {
                    return (base.ItemContainerGeneratorInternal as FlatContainerGenerator);
                }
            }

            public override void NotifyGroupsForModifiedItems(IEnumerable modifiedItems)
            {
                throw new NotSupportedException();
            }

            public override void PrepareContainerForGroup(DependencyObject element, object item)
            {
                throw new NotSupportedException();
            }

            public override void ClearContainerForGroup(DependencyObject element, object item)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Stores and announces only real changes: a group with no stored state, or with a
            /// different one. For example, expanding [A(stored true), B(no state)] stores and
            /// notifies only B. A null group ends the loop, so groups after it are not processed.
            /// </summary>
            private void ToggleGroupsExpandState(IEnumerable<IGroup> groups, bool expand)
            {
                foreach (IGroup group in groups)
                {
                    if (group == null)
                    {
                        break;
                    }
                    bool? expandStateFromItemStorage = this.GetGroupExpandStateFromItemStorage(group);
                    if (!expandStateFromItemStorage.HasValue || (expandStateFromItemStorage.Value != expand))
                    {
                        this.StoreGroupExpandState(group, expand);
                        base.VirtualizingPanel.OnGroupExpandStateChanged(group, expand);
                    }
                }
            }

            /// <summary>
            /// Expands the group and all its ancestors so that the group becomes reachable. The
            /// state is stored first, so the row count below reflects the expanded state. If the
            /// header row is found, the index storage is patched in place, and otherwise it is
            /// fully rebuilt.
            /// </summary>
            public override void ExpandGroup(IGroup group)
            {
                this.ToggleGroupsExpandState(group.ParentsAndSelf(), true);
                QueryableCollectionViewGroup groupkey = group as QueryableCollectionViewGroup;
                bool rebuildIndexStorage = true;
                if ((groupkey != null) && (base.VirtualizingPanel.IndexStorage != null))
                {
                    int index = this.FlatContainerGenerator.Rows.IndexOf(new GroupRowItem(groupkey, GroupRowType.GroupHeader));
                    if (index > -1)
                    {
                        int rowCount = groupkey.GetRowCount(new Func<IGroup, bool>(this.IsGroupExpanded), base.Owner.ShowGroupFooters, this.FlatContainerGenerator.Rows.GroupToRowCountCache);
                        // Inserts rowCount - 1 entries of RowHeight at the header's index, leaving
                        // the header's own entry in place. If GetRowCount returns 4, three entries
                        // are inserted.
                        base.VirtualizingPanel.IndexStorage.InsertRange(index, base.Owner.RowHeight, rowCount - 1);
                        rebuildIndexStorage = false;
                    }
                }
                if (rebuildIndexStorage)
                {
                    base.VirtualizingPanel.InvalidateIndexStorage();
                }
                base.VirtualizingPanel.InvalidateMeasure();
            }

            /// <summary>
            /// Collapses only this group, not its ancestors or subgroups. When the header is found,
            /// rowCount - 1 entries are removed at its index. Unlike expand, a found header with no
            /// index storage skips the rebuild as well.
            /// </summary>
            public override void CollapseGroup(IGroup group)
            {
                this.ToggleGroupsExpandState(Enumerable.Repeat<IGroup>(group, 1), false);
                QueryableCollectionViewGroup groupkey = group as QueryableCollectionViewGroup;
                bool rebuildIndexStorage = true;
                if (groupkey != null)
                {
                    int index = this.FlatContainerGenerator.Rows.IndexOf(new GroupRowItem(groupkey, GroupRowType.GroupHeader));
                    if (index > -1)
                    {
                        int rowCount = groupkey.GetRowCount(new Func<IGroup, bool>(this.IsGroupExpanded), base.Owner.ShowGroupFooters, this.FlatContainerGenerator.Rows.GroupToRowCountCache);
                        if (base.VirtualizingPanel.IndexStorage != null)
                        {
                            base.VirtualizingPanel.IndexStorage.RemoveRange(index, rowCount - 1);
                        }
                        rebuildIndexStorage = false;
                    }
                }
                if (rebuildIndexStorage)
                {
                    base.VirtualizingPanel.InvalidateIndexStorage();
                }
                base.VirtualizingPanel.InvalidateMeasure();
            }

            /// <summary>
            /// Expands every group at every depth through SelectRecursive. The index storage is
            /// then rebuilt in full instead of being patched per group.
            /// </summary>
            public override void ExpandAllGroups()
            {
                if (base.Groups != null)
                {
                    this.ToggleGroupsExpandState(base.Groups.SelectRecursive<IGroup>(g => g.Subgroups), true);
                    if (base.VirtualizingPanel != null)
                    {
                        base.VirtualizingPanel.InvalidateIndexStorage();
                        base.VirtualizingPanel.InvalidateMeasure();
                    }
                }
            }

            /// <summary>
            /// Mirror of ExpandAllGroups for collapsing: recursive over all groups, followed by a
            /// full index-storage rebuild.
            /// </summary>
            public override void CollapseAllGroups()
            {
                if (base.Groups != null)
                {
                    this.ToggleGroupsExpandState(base.Groups.SelectRecursive<IGroup>(g => g.Subgroups), false);
                    if (base.VirtualizingPanel != null)
                    {
                        base.VirtualizingPanel.InvalidateIndexStorage();
                        base.VirtualizingPanel.InvalidateMeasure();
                    }
                }
            }

            /// <summary>
            /// The expanded flag is keyed by the group's hash code in the owner's ItemStorage, so
            /// the state lives outside any row container. Two groups with equal hash codes share
            /// one flag.
            /// </summary>
            public override void StoreGroupExpandState(IGroup group, bool isExpanded)
            {
                int key = group.GetHashCode();
                base.ItemStorage.SetValue(key, GroupHeaderRow.IsExpandedProperty, isExpanded);
            }

            /// <summary>
            /// Showing or hiding group footers changes the flat row list, so the whole container
            /// generator is recreated.
            /// </summary>
            public override void OnShowGroupFootersChange()
            {
                base.Owner.RecreateItemContainerGenerator();
            }

            /// <summary>
            /// Sets the owner's scrolling flag and feeds the scroll indicator the item at the given
            /// position. Ungrouped data is looked up one position past itemIndex: index 4 shows
            /// Items[5]. A VirtualQueryableCollectionView source is read by enumeration
            /// (ElementAtOrDefault) instead of the indexer.
            /// </summary>
            public override void UpdateScrollIndicator(bool isScrolling, int itemIndex)
            {
                base.Owner.IsScrolling = isScrolling;
                if ((base.Owner.ScrollIndicator != null) && (base.Items != null))
                {
                    if (!base.Items.IsGrouped)
                    {
                        itemIndex++;
                        if ((itemIndex >= 0) && (itemIndex < base.Items.Count))
                        {
                            object dataItem = (base.Owner.ItemsSource is VirtualQueryableCollectionView) ? base.Items.OfType<object>().ElementAtOrDefault<object>(itemIndex) : base.Items[itemIndex];
                            base.Owner.ScrollIndicator.UpdateDataItem(dataItem);
                        }
                    }
                    else
                    {
                        // Grouped data uses itemIndex as is, as a flat row index. Indices past the
                        // last row return without an update, group header rows report their group,
                        // and other rows report the row item.
                        Rows rows = ((FlatContainerGenerator)base.ItemContainerGeneratorInternal).Rows;
                        if ((itemIndex < 0) || (itemIndex > rows.CalculateRowCount() - 1))
                        {
                            return;
                        }
                        IList<object> rowItemsAtRange = rows.GetRowItemsAtRange(itemIndex, itemIndex);
                        foreach (object rowItem in rowItemsAtRange)
                        {
                            GroupRowItem groupRowItem = rowItem as GroupRowItem;
                            if (groupRowItem != null)
                            {
                                base.Owner.ScrollIndicator.UpdateGroupItem(groupRowItem.Group);
                                continue;
                            }
                            base.Owner.ScrollIndicator.UpdateDataItem(rowItem);
                        }
                    }
                }
            }

            /// <summary>
            /// Null means no flag was ever stored for this group. A stored value is unboxed as
            /// bool.
            /// </summary>
            private bool? GetGroupExpandStateFromItemStorage(IGroup group)
            {
                object value;
                int key = group.GetHashCode();
                if (base.ItemStorage.TryGetValue(key, GroupHeaderRow.IsExpandedProperty, out value))
                {
                    return new bool?((bool) value);
                }
                return null;
            }

            /// <summary>
            /// Groups with no stored state follow the owner's AutoExpandGroups setting.
            /// </summary>
            public override bool IsGroupExpanded(IGroup group)
            {
                bool? expandStateFromItemStorage = this.GetGroupExpandStateFromItemStorage(group);
                if (expandStateFromItemStorage.HasValue)
                {
                    return expandStateFromItemStorage.Value;
                }
                return base.AutoExpandGroups;
            }

            /// <summary>
            /// forceGroupExpand is ignored here. Only rows whose containers currently exist are
            /// found, otherwise null.
            /// </summary>
            public override GridViewRow GetRowForItem(object item, bool forceGroupExpand)
            {
                if (item == null)
                {
                    return null;
                }
                IContainerGenerator itemContainerGenerator = base.Owner.ItemContainerGenerator;
                if (itemContainerGenerator != null)
                {
                    return (itemContainerGenerator.ContainerFromItem(item) as GridViewRow);
                }
                return null;
            }

            /// <summary>
            /// Forwards the property change only to group header and footer rows that are current
            /// children of the panel. Rows not realized are not notified.
            /// </summary>
            public override void NotifyChildGroupRows(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
            {
                if (base.VirtualizingPanel != null)
                {
                    foreach (GroupHeaderRow row in base.VirtualizingPanel.Children.OfType<GroupHeaderRow>())
                    {
                        row.NotifyPropertyChanged(d, propertyName, e, target);
                    }
                    foreach (GridViewGroupFooterRow footerRow in base.VirtualizingPanel.Children.OfType<GridViewGroupFooterRow>())
                    {
                        footerRow.NotifyPropertyChanged(d, propertyName, e, target);
                    }
                }
            }

            /// <summary>
            /// Retry loop: while the row is outside the viewport and fewer than 100 attempts have
            /// been made, it asks the panel to bring the index into view, re-arranges and re-queues
            /// itself at Render priority. Once the row is visible or the attempts run out, one
            /// callback is posted and the counter resets. The counter lives on the strategy, so
            /// overlapping scroll requests share it.
            /// </summary>
            public override void ScrollRowIndexIntoView(int index, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
            {
                if (base.Owner != null)
                {
                    if (!IsRowInViewport(index, base.VirtualizingPanel) && (base.BringIntoViewAttempts < 100))
                    {
                        base.BringIntoViewAttempts++;
                        base.VirtualizingPanel.BringIndexIntoView(index);
                        base.VirtualizingPanel.InvalidateArrange();
                        base.Owner.Dispatcher.BeginInvoke(new Action(() => this.ScrollRowIndexIntoView(index, scrollFinishedCallback, scrollFailedCallback)), DispatcherPriority.Render, new object[0]);
                    }
                    else
                    {
                        Action scrollActionTask = null;
                        if (IsRowInViewport(index, base.VirtualizingPanel) && (base.ItemContainerGeneratorInternal != null))
                        {
                            Action finishedAction;
                            if (scrollFinishedCallback == null)
                            {
                                finishedAction = null;
                            }
                            else
                            {
                                // The container is looked up when the callback runs, not when it
                                // is queued.
                                finishedAction = () => scrollFinishedCallback(base.ItemContainerGeneratorInternal.ContainerFromIndex(index) as FrameworkElement);
                            }
                            scrollActionTask = finishedAction;
                        }
                        else
                        {
                            Action failedAction;
                            if (scrollFailedCallback == null)
                            {
                                failedAction = null;
                            }
                            else
                            {
                                failedAction = () => scrollFailedCallback();
                            }
                            scrollActionTask = failedAction;
                        }
                        if (scrollActionTask != null)
                        {
                            base.Owner.Dispatcher.BeginInvoke(scrollActionTask, DispatcherPriority.Render, new object[0]);
                        }
                        base.BringIntoViewAttempts = 0;
                    }
                }
            }

            /// <summary>
            /// OffsetFromIndex is treated as the row's bottom edge, and the height is subtracted to
            /// get its top. With offset 120 and height 20 the top is 100, and a viewport at 90 with
            /// height 50 holds it (90 &lt;= 100 &lt; 140). A row at least as tall as the viewport
            /// counts only when its top equals VerticalOffset exactly.
            /// </summary>
            private static bool IsRowInViewport(int index, GridViewVirtualizingPanel panel)
            {
                if (((panel == null) || (panel.IndexStorage == null)) || (index >= panel.IndexStorage.Count))
                {
                    return false;
                }
                double indexOffset = panel.IndexStorage.OffsetFromIndex(index);
                double indexHeight = panel.IndexStorage.ValueForIndex(index);
                indexOffset -= indexHeight;
                if (indexHeight >= panel.ViewportHeight)
                {
                    return (panel.VerticalOffset == indexOffset);
                }
                bool result = false;
                if ((panel.VerticalOffset <= indexOffset) && ((panel.VerticalOffset + panel.ViewportHeight) > indexOffset))
                {
                    result = true;
                }
                return result;
            }

            /// <summary>
            /// Turns a data item into a flat row index and scrolls to it. With grouping, the item's
            /// last-level group is found from RootQCVGGroup, and any collapsed group on its path is
            /// expanded before this method is re-queued. Without grouping, the index is
            /// Items.IndexOf(dataItem).
            /// </summary>
            public override void ScrollRowIntoView(object dataItem, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
            {
                int index = -1;
                if ((base.Owner.GroupDescriptors != null) && (base.Owner.GroupDescriptors.Count > 0))
                {
                    QueryableCollectionViewGroup group = null;
                    if (((base.Items != null) && (base.Items.CollectionView != null)) && (base.Items.CollectionView.RootQCVGGroup != null))
                    {
                        group = base.Items.CollectionView.RootQCVGGroup.FindLastLevelGroupByItem(dataItem);
                    }
                    // A missing group calls the failure callback at once, unlike the
                    // dispatcher-posted failure used when the index is not found.
                    if (group == null)
                    {
                        if (scrollFailedCallback != null)
                        {
                            scrollFailedCallback();
                        }
                        return;
                    }
                    List<IGroup> groupPath = null;
                    IEnumerable<IGroup> source = group.ParentsAndSelf();
                    if (source != null)
                    {
                        groupPath = source.ToList<IGroup>();
                    }
                    bool hasCollapsedGroupOnPath = false;
                    foreach (IGroup parentGroup in groupPath)
                    {
                        if (!this.IsGroupExpanded(parentGroup))
                        {
                            hasCollapsedGroupOnPath = true;
                            break;
                        }
                    }
                    if (hasCollapsedGroupOnPath)
                    {
                        // ExpandGroup also expands ancestors, so one pass opens the whole path.
                        // The retry waits for the Render pass before recomputing the row index.
                        this.ExpandGroup(group);
                        base.Owner.Dispatcher.BeginInvoke(new Action(() => this.ScrollRowIntoView(dataItem, scrollFinishedCallback, scrollFailedCallback)), DispatcherPriority.Render, new object[0]);
                        return;
                    }
                    if (this.FlatContainerGenerator != null)
                    {
                        // The group path is passed along so that the flat row index can be located
                        // within that branch.
                        index = this.FlatContainerGenerator.Rows.GetRowIndexFromItem(dataItem, groupPath);
                    }
                }
                else
                {
                    index = base.Items.IndexOf(dataItem);
                }
                if (index > -1)
                {
                    this.ScrollRowIndexIntoView(index, scrollFinishedCallback, scrollFailedCallback);
                }
                else if (scrollFailedCallback != null)
                {
                    base.Owner.Dispatcher.BeginInvoke(scrollFailedCallback, DispatcherPriority.Render, new object[0]);
                }
            }

            /// <summary>
            /// Null for a null item or when the item has no realized container.
            /// </summary>
            public override RadRowItem FindContainerForDataItem(object item)
            {
                if (item == null)
                {
                    return null;
                }
                return (base.ItemContainerGeneratorInternal.ContainerFromItem(item) as RadRowItem);
            }
        }

        private partial class NestedLayoutStrategy : GridViewDataControl.LayoutStrategyBase
        {
            /// <summary>
            /// The nested layout strategy only forwards the owner to the shared base.
            /// </summary>
            public NestedLayoutStrategy(GridViewDataControl owner) : base(owner)
            {
            }
        }

        /// <summary>
        /// Common base for layout strategies. It declares the grouping, container and scrolling
        /// operations and exposes the owner's state through pass-through properties. Its only own
        /// state is the bring-into-view attempt counter.
        /// </summary>
        private abstract class LayoutStrategyBase
        {
            private int bringIntoViewAttempts;

            public LayoutStrategyBase(GridViewDataControl owner)
            {
                this.Owner = owner;
            }

            public abstract void ClearContainerForGroup(DependencyObject element, object item);
            public abstract void CollapseAllGroups();
            public abstract void CollapseGroup(IGroup group);
            public abstract void ExpandAllGroups();
            public abstract void ExpandGroup(IGroup group);
            public abstract RadRowItem FindContainerForDataItem(object item);
            public abstract GridViewRow GetRowForItem(object item, bool forceGroupExpand);
            public abstract bool IsGroupExpanded(IGroup group);
            public abstract void NotifyChildGroupRows(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target);
            public abstract void NotifyGroupsForModifiedItems(IEnumerable modifiedItems);
            public abstract void OnShowGroupFootersChange();
            public abstract void PrepareContainerForGroup(DependencyObject element, object item);
            public abstract void ScrollRowIndexIntoView(int index, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback);
            public abstract void ScrollRowIntoView(object dataItem, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback);
            public abstract void StoreGroupExpandState(IGroup group, bool isExpanded);
            public abstract void UpdateScrollIndicator(bool isScrolling, int itemIndex);

            protected bool AutoExpandGroups
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.AutoExpandGroups;
                }
            }

            /// <summary>
            /// Attempt counter for ScrollRowIndexIntoView retries. The flat strategy caps it at 100
            /// and resets it to 0 when the loop ends.
            /// </summary>
            public int BringIntoViewAttempts
            {
                get
                {
                    return this.bringIntoViewAttempts;
                }
                set
                {
                    if (this.bringIntoViewAttempts != value)
                    {
                        this.bringIntoViewAttempts = value;
                    }
                }
            }

            protected bool EnableRowVirtualization
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.EnableRowVirtualization;
                }
            }

            protected IContainerGeneratorInternal ItemContainerGeneratorInternal
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.ItemContainerGeneratorInternal;
                }
            }

            protected Telerik.Windows.Data.DataItemCollection Items
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.Items;
                }
            }

            protected bool IsGrouping
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.IsGrouping;
                }
            }

            /// <summary>
            /// Set once by the constructor, and every pass-through property reads from it.
            /// </summary>
            protected GridViewDataControl Owner { get; private set; }

            protected IEnumerable<IGroup> Groups
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.Groups;
                }
            }

            protected Style GroupRowStyle
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.GroupRowStyle;
                }
            }

            protected StyleSelector GroupRowStyleSelector
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.GroupRowStyleSelector;
                }
            }

            protected ItemAttachedStorage ItemStorage
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.ItemStorage;
                }
            }

            protected GridViewVirtualizingPanel VirtualizingPanel
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.VirtualizingPanel;
                }
            }

            /// <summary>
            /// Forwards to the owner's RestoreItemValue with the same container, property and item.
            /// </summary>
            [DebuggerStepThrough]
            protected void RestoreItemValue(DependencyObject container, DependencyProperty property, object item)
            {
                this.Owner.RestoreItemValue(container, property, item);
            }
        }

    }
}
