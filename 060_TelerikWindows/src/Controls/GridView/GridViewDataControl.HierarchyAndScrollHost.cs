/*
 * Handles several jobs of the grid: keyboard moves between rows, inserting a new item (copying
 * foreign keys from the parent row in a child grid), reordering columns and looking them up by
 * display index, expanding and collapsing hierarchy items, and tracking the inner scroll viewer
 * and its viewport width. FindNextRow picks the neighbouring data item and, when no row exists for
 * it yet, scrolls it into view and calls Move again. ShowInsertRowIfNeeded calls CreateNewItem,
 * which calls SetForeignKey. Width changes go from the content presenter's SizeChanged to
 * OnViewportSizeChanged, then to a single deferred OnDelayedViewportWidthChanged. Expand and
 * collapse state goes both to the realized row and to ItemStorage, which IsExpanded reads.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Collections;
    using System.Windows.Threading;
    using System;
    using Telerik.Windows.Data;
    using System.ComponentModel;
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;
    using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
    using GridViewColumnCollection = Telerik.Windows.Controls.GridViewColumnCollection;
    using System.Linq;
    using Telerik.Windows.Input.Touch;
    using System.Collections.Generic;
    using System.Windows.Data;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represents a <see cref="BaseItemsControl"/> specific to GridView. 
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl,
        IWeakEventListener<System.ComponentModel.DataErrorsChangedEventArgs>,
        IWeakEventListener<System.ComponentModel.PropertyChangedEventArgs>
    {
        /// <summary>
        /// Returns the row to move focus to, plus a flag that is true when an async scroll was
        /// started. In that case the returned row is null and Move runs again from the scroll
        /// callback, so the caller should not treat the null as the end of the list.
        /// </summary>
        private Tuple<GridViewRowItem, bool> FindNextRow(GridViewRowItem currentRow, FocusNavigationDirection focusNavigationDirection)
        {
            bool isAsyncInvoked = false;
            object nextItem = null;

            // From the new row the only way is into the data rows, so a new row placed at the
            // bottom has no next row.
            if (currentRow is GridViewNewRow)
            {
                if (this.NewRowPosition == GridViewNewRowPosition.Bottom)
                {
                    return Tuple.Create<GridViewRowItem, bool>(null, isAsyncInvoked);
                }

                // The first item is chosen unless it is the new row's own item, and then the
                // second is chosen. For example, Items [A, B] with currentRow.Item == A gives B,
                // Items [A] gives null, and an empty list gives null.
                nextItem = this.Items.Count > 0 ? currentRow.Item != this.Items[0] ? this.Items[0] : (this.Items.Count > 1 ? this.Items[1] : null) : null;
            }
            else
            {
                // IndexOf gives -1 for an item that is not in Items. With Next that becomes 0, the
                // first item. With Previous it becomes -2, which the range check below rejects.
                int currentIndex = this.Items.IndexOf(currentRow.Item);
                int newIndex = -1;
                if (focusNavigationDirection == FocusNavigationDirection.Previous)
                {
                    newIndex = --currentIndex;
                }
                else
                {
                    newIndex = ++currentIndex;
                }

                // Moving past the first or last item leaves nextItem null, so the method returns
                // (null, false).
                if (newIndex > -1 && newIndex < this.Items.Count)
                {
                    nextItem = this.Items[newIndex];
                }
            }

            if (nextItem == null)
            {
                return Tuple.Create<GridViewRowItem, bool>(null, isAsyncInvoked);
            }

            // GetRowForItem is null when the item has no row, for example when the item is
            // scrolled out of a virtualized panel. Scrolling is then tried only while
            // scrollIntoViewAttempts is below MaxNumberOfScrollIntoViewAttempts.
            GridViewRowItem nextRow = this.GetRowForItem(nextItem);
            if (nextRow == null && this.scrollIntoViewAttempts < MaxNumberOfScrollIntoViewAttempts)
            {
                // The attempt counter is raised only when Items has pinned items, so the cap is
                // reached only in that case.
                if (this.Items.HasPinnedItems)
                {
                    this.scrollIntoViewAttempts++;
                }

                isAsyncInvoked = true;

                // Once the item is scrolled into view, Move is called again with the same
                // direction and a null second argument, so navigation resumes on a row that now
                // exists.
                this.ScrollIntoViewAsync(nextItem, (f) =>
                {
                    this.Move(focusNavigationDirection, null);
                });
            }

            return Tuple.Create<GridViewRowItem, bool>(nextRow, isAsyncInvoked);
        }

        /// <summary>
        /// Starts refreshing the visible rows.
        /// </summary>
        private void RefreshVisualizedRows()
        {
            this.ItemContainerGeneratorInternal.Refresh();
        }

        internal void RaiseCurrentCellChangedEvent(GridViewCell oldCell, GridViewCell newCell)
        {
            GridViewCurrentCellChangedEventArgs args = new GridViewCurrentCellChangedEventArgs(oldCell, newCell);
            args.RoutedEvent = CurrentCellChangedEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Returns the CanGroup result of the first bound column whose data member name equals
        /// columnName. A later column with the same name is never looked at. A null or empty name,
        /// or a name that matches no bound column, gives false.
        /// </summary>
        internal bool CanColumnGroup(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            foreach (GridViewColumn column in this.Columns)
            {
                GridViewBoundColumnBase boundColumn = column as GridViewBoundColumnBase;
                if (boundColumn != null && boundColumn.GetDataMemberName() == columnName)
                {
                    return boundColumn.CanGroup();
                }
            }

            return false;
        }

        /// <summary>
        /// Changes display index of column at <paramref name="oldIndex"/> to <paramref name="newIndex"/> and move its related indexes to match the change.
        /// </summary>
        public void ReorderColumns(int oldIndex, int newIndex)
        {
            // With no columns there is nothing to reorder, and nothing is raised or invalidated.
            if (this.Columns.Count == 0)
            {
                return;
            }

            // Equal indexes are a no-op: no ColumnReordered event, no arrange and no change to the
            // frozen count.
            if (oldIndex != newIndex)
            {
                // When no column sits at oldIndex, no event is raised, but rows are still
                // re-arranged and the frozen count is still adjusted below.
                GridViewColumn column = this.InternalColumns.ColumnFromDisplayIndex(oldIndex);
                if (column != null)
                {
                    column.DisplayIndex = newIndex;

                    GridViewColumnEventArgs args = new GridViewColumnEventArgs(column);
                    this.OnColumnReordered(args);

                    // Merged cells depend on column order, so they are flagged for redrawing when
                    // merging is on.
                    if (this.MergedCellsDirection != MergedCellsDirection.None)
                    {
                        this.RedrawMergedCells = true;
                    }
                }

                this.InvalidateInternalRowsArrange();
                // Runs after DisplayIndex has changed, using the old and new positions to decide
                // whether a column crossed the frozen boundary.
                this.UpdateFrozenColumnsCount(oldIndex, newIndex);
            }
        }

        /// <summary>
        /// Occurs when the column is reordered.
        /// </summary>
        public event EventHandler<Telerik.Windows.Controls.GridViewColumnEventArgs> ColumnReordered;

        /// <summary>
        /// Occurs when the column is reordering.
        /// </summary>
        public event EventHandler<ColumnReorderingEventArgs> ColumnReordering
        {
            add
            {
                this.AddHandler(ColumnReorderingEvent, value);
            }
            remove
            {
                this.RemoveHandler(ColumnReorderingEvent, value);
            }
        }

        /// <summary>
        /// Raises the ReorderColumn event.
        /// </summary>
        /// <param name="e">Event data regarding this event.</param>
        protected internal virtual void OnColumnReordered(GridViewColumnEventArgs e)
        {
            if (this.ColumnReordered != null)
            {
                this.ColumnReordered(this, e);
            }
        }

        /// <summary>
        /// Returns true only when it queued a scroll-then-edit on the dispatcher for the added
        /// item. It returns false in every other case, including when the new row was put straight
        /// into edit here.
        /// </summary>
        internal bool ShowInsertRowIfNeeded()
        {
            if (this.Items.CollectionView == null)
            {
                return false;
            }

            if (this.IsReadOnly || this.NewRow == null)
            {
                return false;
            }

            var newObj = this.CreateNewItem();
            if (newObj != null)
            {
                // When the new row is hidden, a fixed-size source or a failed add moves the new
                // row to the top. IsNewRowVisible is then read again below, so if that change
                // makes the row visible, the item is edited there.
                if (!this.IsNewRowVisible)
                {
                    if (this.IsSourceCollectionFixedSize || !this.dataAddedSuccessfully)
                    {
                        this.NewRowPosition = GridViewNewRowPosition.Top;
                    }
                    else
                    {
                        // If the new created row is inserted by the end-user
                        // RadGridView will scroll and activate "edit" on it;
                        this.Dispatcher.BeginInvoke(
                                DispatcherPriority.Render, 
                                (Action<object, GridViewColumn, Action<FrameworkElement>, Action>)this.ScrollIntoViewAsync, 
                                newObj, 
                                this.CurrentColumn, 
                                (Action<FrameworkElement>)((f) =>
                                {
                                    GridViewRow row = f as GridViewRow;
                                    if (row != null)
                                    {
                                        row.BeginEdit();
                                        this.insertNewItemIsInProgress = false;
                                    }
                                }),
                                (Action)(() =>
                                {
                                    this.insertNewItemIsInProgress = false;
                                }));
                        return true;
                    }
                }

                if (this.IsNewRowVisible && this.NewRow != null)
                {
                    // The visible new row takes the created item as both Item and DataContext, and
                    // event subscriptions come before BeginEdit so the edit is observed.
                    this.NewRow.Item = newObj;
                    this.NewRow.DataContext = newObj;
                    this.SubscribeForEvents(newObj, this.NewRow);
                    this.NewRow.BeginEdit();
                }
            }

            return false;
        }

        /// <summary>
        /// A handler of the adding event can cancel, which gives null, or can supply the object. A
        /// supplied object goes to Items.AddNew(object), whose bool result becomes
        /// dataAddedSuccessfully. Otherwise Items.AddNew() creates the item, and success means it
        /// is not null.
        /// </summary>
        internal object CreateNewItem()
        {
            GridViewAddingNewEventArgs args = new GridViewAddingNewEventArgs(this);
            this.OnAddingNewDataItem(args);
            if (args.Cancel)
            {
                return null;
            }

            object newObj = args.NewObject;

            // Notifications on Items are suspended before the add only while the new row is
            // visible.
            if (this.IsNewRowVisible)
            {
                this.Items.SuspendNotifications();
            }

            if (newObj == null)
            {
                newObj = this.Items.AddNew();
                this.dataAddedSuccessfully = newObj != null;
            }
            else
            {
                this.dataAddedSuccessfully = this.Items.AddNew(newObj);
            }

            // Foreign keys are set only in a child grid, one with a ParentRow, whose relation is a
            // TableRelation. Each field pair is copied from the parent item, even when
            // AddNew(newObj) reported failure.
            if (newObj != null && this.ParentRow != null && this.TableDefinition.Relation is TableRelation)
            {
                TableRelation tableRelation = (TableRelation)this.TableDefinition.Relation;
                foreach (var item in tableRelation.FieldNames)
                {
                    this.SetForeignKey(newObj, item);
                }
            }

            return newObj;
        }

        /// <summary>
        /// Copies the parent row's value for one relation field into the new child item. A DataRow
        /// is matched by column name first. Any other object, or a DataRow without that column, is
        /// matched by property name through TypeDescriptor. When nothing matches, nothing is set.
        /// </summary>
        private void SetForeignKey(object data, FieldDescriptorNamePair fields)
        {
            object objValue = ObjectDataBinder.GetValue(this.ParentRow.Item, fields.ParentFieldDescriptorName);
            bool isDataRowDataSource = false;

            var dataRow = data as System.Data.DataRow;
            if (dataRow != null)
            {
                foreach (System.Data.DataColumn column in dataRow.Table.Columns)
                {
                    if (column.ColumnName == fields.ChildFieldDescriptorName)
                    {
                        dataRow[column] = objValue;
                        isDataRowDataSource = true;
                        break;
                    }
                }
            }

            if (!isDataRowDataSource)
            {
                foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(data))
                {
                    if (prop.Name == fields.ChildFieldDescriptorName)
                    {
                        prop.SetValue(data, objValue);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the frozen area the same size in columns after a move across its edge. With
        /// FrozenColumnCount 2, moving from 4 to 0 makes it 3, and moving from 1 to 5 makes it 1.
        /// Moves that stay inside or outside the frozen area leave it unchanged.
        /// </summary>
        private void UpdateFrozenColumnsCount(int oldIndex, int newIndex)
        {
            if (newIndex < this.FrozenColumnCount && oldIndex >= this.FrozenColumnCount)
            {
                this.FrozenColumnCount++;
            }

            if (newIndex >= this.FrozenColumnCount && oldIndex < this.FrozenColumnCount)
            {
                this.FrozenColumnCount--;
            }
        }

        private void RefreshInternalScrollHost()
        {
            if (this.InternalScrollHost != null)
            {
                // The three invalidations are queued at ApplicationIdle in the order measure,
                // arrange, scroll info, so they run after pending layout and input work.
                this.Dispatcher.BeginInvoke((Action)InternalScrollHost.InvalidateMeasure, DispatcherPriority.ApplicationIdle);
                this.Dispatcher.BeginInvoke((Action)InternalScrollHost.InvalidateArrange, DispatcherPriority.ApplicationIdle);
                this.Dispatcher.BeginInvoke((Action)InternalScrollHost.InvalidateScrollInfo, DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Expands the hierarchy item specified by the hierarchyItem argument.
        /// </summary>            
        public void ExpandHierarchyItem(object hierarchyItem)
        {
            this.ToggleHierarchyItemExpandState(hierarchyItem, true, false);
        }

        /// <summary>
        /// Expands the hierarchy item specified by the hierarchyItem argument.
        /// </summary>            
        public void ExpandHierarchyItem(object hierarchyItem, bool preserveLocalSettings)
        {
            this.ToggleHierarchyItemExpandState(hierarchyItem, true, preserveLocalSettings);
        }

        /// <summary>
        /// Collapses the hierarchy item specified by the hierarchyItem argument.
        /// </summary>
        public void CollapseHierarchyItem(object hierarchyItem)
        {
            this.ToggleHierarchyItemExpandState(hierarchyItem, false, false);
        }

        /// <summary>
        /// Collapses the hierarchy item specified by the hierarchyItem argument.
        /// </summary>      
        public void CollapseHierarchyItem(object hierarchyItem, bool preserveLocalSettings)
        {
            this.ToggleHierarchyItemExpandState(hierarchyItem, false, preserveLocalSettings);
        }

        /// <summary>
        /// Determines whether the specified hierarchy item is expanded.
        /// </summary>
        public bool IsExpanded(object item)
        {
            // Groups go to the IGroup overload. For data items the value comes from ItemStorage,
            // so an item that was never toggled reads as collapsed.
            IGroup group = item as IGroup;
            if (group != null)
            {
                return this.IsExpanded(group);
            }

            object result = null;
            this.ItemStorage.TryGetValue(item, GridViewRow.IsExpandedProperty, out result);

            if (result == null)
            {
                return false;
            }

            return (bool)result;
        }

        /// <summary>
        /// The row can be null for an item without a realized row. The change goes ahead only when
        /// RaiseRowIsExpandedChanging returns false, so a true return stops it.
        /// </summary>
        internal virtual void ToggleHierarchyItemExpandState(object hierarchyItem, bool newState, bool preserveLocalSettings)
        {
            var row = this.GetRowForItem(hierarchyItem);
            if (!this.RaiseRowIsExpandedChanging(row))
            {
                this.ToggleHierarchyItemExpandStateCore(hierarchyItem, newState, preserveLocalSettings);
            }
        }

        /// <summary>
        /// Without preserveLocalSettings the item is treated as expandable. With it, IsExpandable
        /// comes from the row style or style selector. The state is written to the realized row, if
        /// there is one, and to ItemStorage, so it also holds for items whose rows are not
        /// realized.
        /// </summary>
        internal virtual void ToggleHierarchyItemExpandStateCore(object hierarchyItem, bool newState, bool preserveLocalSettings)
        {
            var row = this.GetRowForItem(hierarchyItem);
            bool? isRowExpandable = preserveLocalSettings ? this.GetRowIsExpandable(hierarchyItem) : true;

            if (row != null)
            {
                isRowExpandable = isRowExpandable.HasValue ? isRowExpandable : row.IsExpandable;
                // Only expandable items get their expanded state changed. A non-expandable item
                // has IsExpandable stored but keeps its previous expanded value.
                if (isRowExpandable.GetValueOrDefault() && isRowExpandable.HasValue)
                {
                    row.SetValue(GridViewRow.IsExpandableProperty, isRowExpandable);
                    row.SetValue(GridViewRow.IsExpandedProperty, newState);
                }
            }

            this.ItemStorage.SetValue(hierarchyItem, GridViewRow.IsExpandableProperty, isRowExpandable);
            if (isRowExpandable.GetValueOrDefault() && isRowExpandable.HasValue)
            {
                this.ItemStorage.SetValue(hierarchyItem, GridViewRow.IsExpandedProperty, newState);
            }
        }

        /// <summary>
        /// RowStyle takes priority over RowStyleSelector, and the selector is called with a null
        /// container. Any case the style cannot resolve gives true.
        /// </summary>
        private bool? GetRowIsExpandable(object item)
        {
            if (this.RowStyle != null)
            {
                return GetRowIsExpandableFromStyle(this.RowStyle, item) ?? true;
            }

            if (this.RowStyleSelector != null)
            {
                var rowStyle = this.RowStyleSelector.SelectStyle(item, null);
                return GetRowIsExpandableFromStyle(rowStyle, item) ?? true;
            }

            return true;
        }

        /// <summary>
        /// Reads the first Setter for IsExpandableProperty in the style. A Binding value is
        /// evaluated against the item through BindingExpressionHelper. Any other value is used only
        /// if it is a bool. A null style, no setter or a non-bool value gives null.
        /// </summary>
        private static bool? GetRowIsExpandableFromStyle(Style style, object item)
        {
            if (style != null)
            {
                Setter isExpandableSetter = style.Setters.OfType<Setter>().Where(x => x.Property == GridViewRow.IsExpandableProperty).FirstOrDefault();
                if (isExpandableSetter != null)
                {
                    Binding binding = isExpandableSetter.Value as Binding;
                    if (binding != null)
                    {
                        return BindingExpressionHelper.GetValue(item, binding) as bool?;
                    }
                    return isExpandableSetter.Value as bool?;
                }
            }
            return null;
        }

        /// <summary>
        /// Expands all hierarchy items, including child hierarchy items.
        /// </summary>
        public void ExpandAllHierarchyItems()
        {
            this.ToggleHierarchyItemsExpandState(true, false);
        }

        /// <summary>
        /// Expands all hierarchy items, including child hierarchy items.
        /// </summary>
        public void ExpandAllHierarchyItems(bool preserveLocalSettings)
        {
            this.ToggleHierarchyItemsExpandState(true, preserveLocalSettings);
        }

        /// <summary>
        /// Collapses all hierarchy items, including child hierarchy items.
        /// </summary>
        public void CollapseAllHierarchyItems()
        {
            this.ToggleHierarchyItemsExpandState(false, false);
        }

        /// <summary>
        /// Collapses all hierarchy items, including child hierarchy items.
        /// </summary>
        public void CollapseAllHierarchyItems(bool preserveLocalSettings)
        {
            this.ToggleHierarchyItemsExpandState(false, preserveLocalSettings);
        }

        internal virtual void ToggleHierarchyItemsExpandState(bool isExpanded, bool preserveLocalSettings)
        {
            // When grouping, the items come from the group leaves instead of Items. Each item goes
            // through ToggleHierarchyItemExpandState, so each raises its own changing check and
            // can be cancelled alone.
            var items = this.IsGrouping ? this.Groups.Leaves() : this.Items as IEnumerable;
            foreach (var item in items)
            {
                this.ToggleHierarchyItemExpandState(item, isExpanded, preserveLocalSettings);
            }
        }

        /// <summary>
        /// Called when the left mouse button is down. In some GridView's descendants we cannot prevent bubbling of the event
        /// to the main GridView, which causes the GridView to focus itself instead the desired element. This method is 
        /// overrriden and made virtual so that these elements can decide whether the GridView can focus itself or not. 
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Touch input is ignored here, so neither focus nor Handled is touched for it.
            if (TouchManager.IsTouchInput(e.StylusDevice, e.Source as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            base.OnMouseLeftButtonDown(e);

            // Focus is taken only when it is not already inside the grid, so a focused cell or
            // editor keeps focus.
            FocusIfNeeded();

            // In a child grid (ParentRow set) the event is marked handled so ordinary handlers
            // further up, such as those of an enclosing grid, skip it.
            if (this.ParentRow != null)
            {
                e.Handled = true;
            }
        }

        private void FocusIfNeeded()
        {
            if (!this.IsKeyboardFocusWithin)
            {
                this.Focus();
            }
        }

        private void OnAnyMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            // Any mouse-up that is not touch input ends a selection drag.
            SelectionDrag.End();

            if (this.ParentRow != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resolved on first use through EnsureInternalScrollControls, and can stay null until the
        /// template parts exist.
        /// </summary>
        internal GridViewScrollViewer InternalScrollHost
        {
            get
            {
                this.EnsureInternalScrollControls();

                return this.internalScrollHost;
            }
        }

        internal ScrollContentPresenter InternalScrollContentPresenter
        {
            get
            {
                this.EnsureInternalScrollControls();

                return this.internalScrollContentPresenter;
            }
        }

        /// <summary>
        /// Finds the presenter and the viewer separately and caches each once found. Both are
        /// looked up above ItemsHost and accepted only when their nearest GridViewDataControl
        /// ancestor is this grid, which skips those of a nested grid. With no ItemsHost the first
        /// tracked row is used instead. SizeChanged is subscribed, and the offset binding set, only
        /// on the call that fills the field.
        /// </summary>
        internal void EnsureInternalScrollControls()
        {
            if (this.internalScrollContentPresenter == null)
            {
                if (this.ItemsHost != null)
                {
                    ScrollContentPresenter currentScrollContentPresenter = this.ItemsHost.ParentOfType<ScrollContentPresenter>();
                    if (currentScrollContentPresenter != null && currentScrollContentPresenter.ParentOfType<GridViewDataControl>() == this)
                    {
                        this.internalScrollContentPresenter = currentScrollContentPresenter;
                    }
                }
                else if (this.rowTrackingRoot != null && this.rowTrackingRoot.Count > 0)
                {
                    var currentRow = this.rowTrackingRoot.First();

                    this.internalScrollContentPresenter = currentRow.ParentOfType<ScrollContentPresenter>();
                }

                if (this.internalScrollContentPresenter != null)
                {
                    this.internalScrollContentPresenter.SizeChanged += this.OnInternalScrollContentPresenterSizeChanged;
                }
            }

            if (this.internalScrollHost == null)
            {
                if (this.ItemsHost != null)
                {
                    GridViewScrollViewer viewer = this.ItemsHost.ParentOfType<GridViewScrollViewer>();
                    if (viewer != null && (viewer.ParentOfType<GridViewDataControl>() == this))
                    {
                        this.internalScrollHost = viewer;
                    }
                }
                else if (this.rowTrackingRoot != null && this.rowTrackingRoot.Count > 0)
                {
                    var currentRow = this.rowTrackingRoot.First();

                    this.internalScrollHost = currentRow.ParentOfType<GridViewScrollViewer>();
                }

                if (this.internalScrollHost != null)
                {
                    // HorizontalScrollOffsetProperty follows the viewer's ContentHorizontalOffset,
                    // so horizontal scrolling reaches cells and headers through the property's
                    // change callback.
                    Binding binding = new Binding("ContentHorizontalOffset");
                    binding.Source = this.internalScrollHost;
                    this.SetBinding(HorizontalScrollOffsetProperty, binding);
                }
            }
        }

        /// <summary>
        /// Runs once per batch of width changes and compares the width before the first change with
        /// the width after the last. For example, 800 to 780 to 760 before dispatch gives a delta
        /// of -40. It returns null to fit DispatcherOperationCallback.
        /// </summary>
        private object OnDelayedViewportWidthChanged(object args)
        {
            if (this.viewportWidthChangeNotificationPending)
            {
                double deltaWidth = this.finalViewportWidth - this.originalViewportWidth;
                if (!DoubleUtil.AreClose(deltaWidth, 0))
                {
                    // A NaN delta comes from a NaN width. Then only tracked rows are compared, and
                    // if their cell counts differ, the row with the fewest cells is notified.
                    if (double.IsNaN(deltaWidth))
                    {
                        GridViewRowItem minRow = null, maxRow = null;
                        foreach (GridViewRowItem row in this.rowTrackingRoot)
                        {
                            minRow = minRow == null || minRow.Cells.Count > row.Cells.Count ? row : minRow;
                            maxRow = maxRow == null || maxRow.Cells.Count < row.Cells.Count ? row : maxRow;
                        }

                        if (maxRow != null && minRow != null && maxRow.Cells.Count != minRow.Cells.Count)
                        {
                            this.NotifyPropertyChanged(minRow, "ViewportWidth", new DependencyPropertyChangedEventArgs(), UpdateTarget.CellsPresenter);
                        }
                    }
                    else
                    {
                        this.NotifyPropertyChanged(this, "ViewportWidth", new DependencyPropertyChangedEventArgs(), UpdateTarget.CellsPresenter | UpdateTarget.ColumnCollection | UpdateTarget.ColumnHeadersPresenter);
                        // Column widths are spread over the viewport width minus
                        // CellsPanelHorizontalOffset, using the signed delta. With a final width
                        // of 760, an offset of 40 and a delta of -40, the columns get 720 and are
                        // told to shrink by 40.
                        double availableWidth = this.finalViewportWidth - this.CellsPanelHorizontalOffset;
                        this.InternalColumns.SetColumnWidthsOnAvailableSpaceChange(deltaWidth, availableWidth);
                        if (this.VirtualizingPanel != null)
                        {
                            this.VirtualizingPanel.InvalidateMeasure();
                        }
                    }
                }

                // Cleared even when the delta is close to zero, so the next change starts a new
                // batch.
                this.viewportWidthChangeNotificationPending = false;
            }

            return null;
        }

        /// <summary>
        /// Sends horizontal offset changes to cells presenters, the column collection and the
        /// headers presenter.
        /// </summary>
        private static void OnNotifyHorizontalOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as GridViewDataControl).NotifyPropertyChanged(d, e, UpdateTarget.CellsPresenter | UpdateTarget.ColumnCollection | UpdateTarget.ColumnHeadersPresenter);
        }
        
        internal double HorizontalScrollOffset
        {
            get
            {
                return (double)this.GetValue(HorizontalScrollOffsetProperty);
            }
        }

        /// <summary>
        /// Skipped while column widths are still being calculated. Only the first change of a batch
        /// records originalViewportWidth and queues the handler at Loaded priority, and later
        /// changes only update finalViewportWidth.
        /// </summary>
        internal void OnViewportSizeChanged(Size oldSize, Size newSize)
        {
            if (!this.InternalColumns.ColumnWidthsCalculationPending)
            {
                double deltaWidth = newSize.Width - oldSize.Width;
                if (!DoubleUtil.AreClose(deltaWidth, 0))
                {
                    this.finalViewportWidth = newSize.Width;
                    if (!this.viewportWidthChangeNotificationPending)
                    {
                        this.originalViewportWidth = oldSize.Width;
                        this.Dispatcher.BeginInvoke(new DispatcherOperationCallback(this.OnDelayedViewportWidthChanged), DispatcherPriority.Loaded, this);
                        this.viewportWidthChangeNotificationPending = true;
                    }
                }
            }

            // Queued on every call, whatever the width delta, so merged cells are redrawn after
            // any viewport size change.
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.Loaded, 
                (Action)(() =>
                {
                    if (this.MergedCellsDirection != MergedCellsDirection.None)
                    {
                        this.RedrawMergedCells = true;
                    }
                }));
        }

        /// <summary>
        /// Occurs when a column's width is changed.
        /// </summary>
        public event EventHandler<ColumnWidthChangedEventArgs> ColumnWidthChanged
        {
            add
            {
                this.AddHandler(GridViewDataControl.ColumnWidthChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(GridViewDataControl.ColumnWidthChangedEvent, value);
            }
        }

        internal void RaiseColumnWidthChanged(GridViewColumn column, Telerik.Windows.Controls.GridViewLength originalLength, Telerik.Windows.Controls.GridViewLength currentLength)
        {
            var args = new ColumnWidthChangedEventArgs(GridViewDataControl.ColumnWidthChangedEvent, column, originalLength, currentLength);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Occurs when a column's width is changing.
        /// </summary>
        public event EventHandler<ColumnWidthChangingEventArgs> ColumnWidthChanging
        {
            add
            {
                this.AddHandler(GridViewDataControl.ColumnWidthChangingEvent, value);
            }
            remove
            {
                this.RemoveHandler(GridViewDataControl.ColumnWidthChangingEvent, value);
            }
        }

        /// <summary>
        /// widthChange is converted to a GridViewLength for the event. The Cancel result is
        /// returned so the caller can drop the resize.
        /// </summary>
        internal bool RaiseColumnWidthChanging(GridViewColumn column, GridViewLength originalLength, double widthChange)
        {
            var args = new ColumnWidthChangingEventArgs(GridViewDataControl.ColumnWidthChangingEvent, column, originalLength, (GridViewLength)widthChange);
            this.RaiseEvent(args);
            return args.Cancel;
        }

        private void OnInternalScrollContentPresenterSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The viewport handling is used here only when the presenter's CanContentScroll is
            // false.
            if (this.internalScrollContentPresenter != null && !this.internalScrollContentPresenter.CanContentScroll)
            {
                this.OnViewportSizeChanged(e.PreviousSize, e.NewSize);
            }

            // Cached desired sizes of the footer, header and new row are reset to an empty size.
            // The header and new row are also invalidated so they measure again at the new size.
            Size empty = new Size();
            if (this.FooterRow != null)
            {
                this.FooterRow.DesiredSizeInternal = empty;
            }

            if (this.HeaderRow != null)
            {
                this.HeaderRow.DesiredSizeInternal = empty;
                this.HeaderRow.InvalidateMeasure();
            }

            if (this.NewRow != null)
            {
                this.NewRow.DesiredSizeInternal = empty;
                this.NewRow.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Walks from displayIndex - 1 down to 0 and returns the first visible column. For example,
        /// with displayIndex 3, columns 2 and 1 hidden and 0 visible, it gives column 0. With
        /// displayIndex 0 it gives null. ColumnFromDisplayIndex throws if displayIndex - 1 is at or
        /// above Columns.Count.
        /// </summary>
        internal GridViewColumn GetPreviousVisibleColumnFromDisplayIndex(int displayIndex)
        {
            for (int i = displayIndex - 1; i >= 0; i--)
            {
                GridViewColumn column = this.ColumnFromDisplayIndex(i);
                if (column != null && column.IsVisible)
                {
                    return column;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the column by using the display index.
        /// </summary>
        public GridViewColumn ColumnFromDisplayIndex(int displayIndex)
        {
            // Out-of-range indexes throw ArgumentOutOfRangeException instead of returning null.
            if (displayIndex < 0 || displayIndex >= this.Columns.Count)
            {
                throw new ArgumentOutOfRangeException("displayIndex", "DataGrid_DisplayIndexOutOfRange");
            }

            return this.InternalColumns.ColumnFromDisplayIndex(displayIndex);
        }

        /// <summary>
        /// Occurs when a column display index is changed.
        /// </summary>
        public event EventHandler<Telerik.Windows.Controls.GridViewColumnEventArgs> ColumnDisplayIndexChanged;

        /// <summary>
        /// Raises the ColumnDisplayIndexChanged event.
        /// </summary>
        protected internal virtual void OnColumnDisplayIndexChanged(GridViewColumnEventArgs e)
        {
            if (this.ColumnDisplayIndexChanged != null)
            {
                this.ColumnDisplayIndexChanged(this, e);
            }

            // Merged headers depend on column order, so they are refreshed after the handlers run.
            if (this.HeaderRow != null)
            {
                this.HeaderRow.RefreshMergedHeaders();
            }
        }

        /// <summary>
        /// Gets display index map - e.g. <see cref="ItemsControl"/> items will be found by <see cref="GridViewColumn"/> display indexes.
        /// </summary>
        internal List<int> DisplayIndexMap
        {
            // The list position is the display index and the value is the column's index in the
            // collection, as ColumnIndexFromDisplayIndex reads it.
            get { return this.InternalColumns.DisplayIndexes; }
        }

        internal void ValidateDisplayIndex(GridViewColumn column, int displayIndex)
        {
            this.InternalColumns.CheckDisplayIndex(column, displayIndex);
        }

        /// <summary>
        /// Gets col<see cref="GridViewColumnCollection"/> index from diplay index.
        /// </summary>
        internal int ColumnIndexFromDisplayIndex(int displayIndex)
        {
            // Returns -1 instead of throwing for an index outside the map.
            if (displayIndex < 0 || displayIndex >= this.DisplayIndexMap.Count)
            {
                return -1;
            }
            return this.DisplayIndexMap[displayIndex];
        }

        internal GridViewHeaderCell HeaderCellFromDisplayIndex(int displayIndex)
        {
            // The column index is only used to check the display index. The cell itself is fetched
            // by display index from the header row's cells panel, and null is returned while the
            // header parts do not exist.
            int columnIndex = this.ColumnIndexFromDisplayIndex(displayIndex);
            if (columnIndex != -1 && this.HeaderRow != null && this.HeaderRow.CellsPresenter != null && this.HeaderRow.CellsPresenter.ItemContainerGenerator != null)
            {
                return (GridViewHeaderCell)this.HeaderRow.CellsPresenter.GridViewCellsPanel.CellFromIndex(displayIndex);
            }

            return null;
        }

        /// <summary>
        /// Gets the <see cref="GridViewColumnCollection"/> associated with this <see cref="GridViewDataControl"/>.
        /// </summary>
        public GridViewColumnCollection Columns
        {
            get
            {
                // Returns the same InternalColumns instance that the rest of the grid uses, so
                // changes made here are seen everywhere.
                return this.InternalColumns;
            }
        }

        /// <summary>
        /// Gets the column groups w<see cref="GridViewColumnGroupCollection"/> associated with this <see cref="GridViewDataControl"/>.
        /// </summary>
        public ObservableCollection<GridViewColumnGroup> ColumnGroups
        {
            // Set only inside the class, so callers can edit the collection's contents but cannot
            // replace it.
            get;
            private set;
        }
    }
}
