/*
 * Prepares, styles and recycles the grid's row containers, tracks the current merged cell, handles
 * column reorder requests and switches the visual states of the header, footer, group panel,
 * search panel and insert row areas. When a row container is prepared for an item, the control
 * records it in a tracking set, restores persisted state, subscribes weakly to the item's change
 * and error notifications, computes alternation, binds hierarchy properties and applies a style.
 * Clearing a container persists its state, drops those subscriptions, raises RowUnloaded and moves
 * it to a recycled set. Subscriptions live in reference-keyed dictionaries shared by the prepare
 * and clear paths, so an item is subscribed once while it has a live container. Static
 * property-changed callbacks forward to virtual instance methods that refresh visual states and
 * dependent parts.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
    using System.Windows.Data;
    using System.Windows.Threading;
    using Telerik.Windows.Data;

    /// <summary>
    /// Define GridViewDataControl
    /// <see cref="GridViewDataControl"/>.
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Syncs a merged cell with the current merged cell info and returns false only when a
        /// current cell change it starts is refused by OnCurrentCellInfoChanging. If the value
        /// overlaps the current info, it copies the IsCurrent and IsInEditMode flags. Otherwise it
        /// marks the value current and uses ShouldSetCurrentMergedCellOnCurrentCellChanged as a
        /// toggle: when set, the flag is cleared and the current cell is moved; when unset, the
        /// flag is only set, so the next call moves it.
        /// </summary>
        private bool VerifyCurrentMergedCell(MergedCellInfo value)
        {
            // An overlapping merged cell inherits the current and edit flags instead of becoming
            // current itself.
            if (currentMergedCellInfo != null && value.IntersectWithCellInfo(currentMergedCellInfo))
            {
                value.IsCurrent = currentMergedCellInfo.IsCurrent;
                value.IsInEditMode = currentMergedCellInfo.IsInEditMode;
            }
            else if (currentMergedCellInfo == null || !value.IntersectWithCellInfo(currentMergedCellInfo))
            {
                value.IsCurrent = true;
                if (this.ShouldSetCurrentMergedCellOnCurrentCellChanged)
                {
                    this.ShouldSetCurrentMergedCellOnCurrentCellChanged = false;

                    // The top-left corner of the merged area becomes the current cell: a cell
                    // spanning display columns 2 to 3 and rows 5 to 7 maps to the item at
                    // generator index 5 and the column whose DisplayIndex is 2.
                    int columnIndex = value.HorizontalStart;
                    int dataIndex = value.VerticalStart;

                    DependencyObject c = this.ItemContainerGenerator.ContainerFromIndex(dataIndex);
                    object dataContext = this.ItemContainerGenerator.ItemFromContainer(c);

                    // FirstOrDefault returns null when no column has that display index, so the
                    // new cell info can carry a null column.
                    GridViewColumn col = this.Columns.AsEnumerable().FirstOrDefault((c2) => c2.DisplayIndex == columnIndex);

                    var cellInfo = new GridViewCellInfo(dataContext, col);
                    // The change is offered first so handlers can cancel it; a refusal returns
                    // false before CurrentCellInfo is touched.
                    if (!this.OnCurrentCellInfoChanging(this.CurrentCellInfo, cellInfo))
                    {
                        return false;
                    }

                    CurrentCellInfo = new GridViewCellInfo(dataContext, col);
                }
                else
                {
                    // Arms the toggle so the following call moves the current cell to this merged
                    // area.
                    this.ShouldSetCurrentMergedCellOnCurrentCellChanged = true;
                }
            }

            return true;
        }

        /// <summary>
        /// <see cref="GridViewDataControl.CurrentMergedCell"/>
        /// Gets or sets the <see cref="GridViewMergedCell"/> that has focus.
        /// </summary>
        public GridViewMergedCell CurrentMergedCell
        {
            get
            {
                return this.currentMergedCell;
            }

            set
            {
                // A different previous merged cell loses its current and edit flags; assigning the
                // same cell again skips this reset and only re-evaluates its flags below.
                if (this.currentMergedCell != null && !this.currentMergedCell.Equals(value))
                {
                    this.currentMergedCell.IsCurrent = false;
                    this.currentMergedCell.IsInEditMode = false;
                }

                if (value != null)
                {
                    // A merged cell shows as current only while its cell info is current and not
                    // being edited; edit mode is shown separately.
                    value.IsCurrent = value.CellInfo.IsCurrent && !value.CellInfo.IsInEditMode;
                    value.IsInEditMode = value.CellInfo.IsInEditMode;
                }

                this.currentMergedCell = value;
            }
        }

        internal IEnumerable<GridViewMergedCell> MergedCells
        {
            get
            {
                // Created lazily, so the getter never returns null even after the setter assigned
                // null.
                if (this.mergedCells == null)
                {
                    this.mergedCells = new List<GridViewMergedCell>();
                }

                return this.mergedCells;
            }

            set
            {
                this.mergedCells = value;
            }
        }

        internal bool ShouldEnterCurrentState { get; set; }

        internal GridViewHeaderRow HeaderRow { get; private set; }

        internal GridViewFooterRow FooterRow { get; private set; }

        internal GridViewNewRow NewRow { get; private set; }

        /// <summary>
        /// Returns the first bound column whose data member name equals the sort description's
        /// property name by ordinal string comparison, or null when none matches.
        /// </summary>
        internal GridViewBoundColumnBase GetSortColumn(SortDescription sortDescription)
        {
            foreach (GridViewColumn column in this.Columns)
            {
                if (column is GridViewBoundColumnBase boundColumn
                    && boundColumn.GetDataMemberName() == sortDescription.PropertyName)
                {
                    return boundColumn;
                }
            }

            return null;
        }

        /// <summary>
        /// Handles the preview reorder request raised by a header cell by moving the column
        /// directly, without raising the cancelable ColumnReordering event. When there are no
        /// columns it returns without marking the event handled.
        /// </summary>
        internal void PreviewColumnsReorderingRequested(object sender, CancelRoutedEventArgs e)
        {
            var args = ((ColumnReorderingEventArgs)e);

            var oldDisplayIndex = args.Column.DisplayIndex;
            var newDisplayIndex = args.NewDisplayIndex;

            if (this.Columns.Count == 0)
            {
                return;
            }

            if (oldDisplayIndex != newDisplayIndex)
            {
                // The column is looked up by its old display index in the internal collection; if
                // none is found, the arrange and frozen column count are still refreshed.
                var column = this.InternalColumns.ColumnFromDisplayIndex(oldDisplayIndex);
                if (column != null)
                {
                    column.DisplayIndex = newDisplayIndex;
                }

                this.InvalidateInternalRowsArrange();
                // Both indexes are passed so the frozen column count can react to a column
                // crossing the frozen boundary.
                this.UpdateFrozenColumnsCount(oldDisplayIndex, newDisplayIndex);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Raises the public ColumnReordering event and reorders only if no handler set Cancel. The
        /// routed request is marked handled either way, so it does not travel further up the tree.
        /// </summary>
        internal void ColumnsReorderingRequested(object sender, RadRoutedEventArgs e)
        {
            ColumnReorderingEventArgs args = this.RaiseColumnReorderingEvent((ColumnReorderingEventArgs)e);

            if (!args.Cancel)
            {
                this.ReorderColumns(args.Column.DisplayIndex, args.NewDisplayIndex);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Builds new arguments because the incoming ones belong to the header cell's routed event;
        /// the copy carries this control's ColumnReorderingEvent, and the caller reads Cancel from
        /// the returned instance.
        /// </summary>
        private ColumnReorderingEventArgs RaiseColumnReorderingEvent(ColumnReorderingEventArgs e)
        {
            var args = new ColumnReorderingEventArgs(e.Column, e.NewDisplayIndex)
            {
                RoutedEvent = ColumnReorderingEvent
            };
            this.RaiseEvent(args);
            return args;
        }

        internal void HideAddNewRow()
        {
            if (this.NewRow != null)
            {
                // Hiding the insert row is done by cancelling its edit.
                this.NewRow.CancelEdit();
            }
        }

        internal void ScheduleHideAddNewRow()
        {
            // Queued on the dispatcher at Normal priority, so it runs after the current work and
            // reads NewRow at that later time.
            this.Dispatcher.BeginInvoke(new Action(this.HideAddNewRow), DispatcherPriority.Normal);
        }

        /// <summary>
        /// Detaches a row from this control; a null row is ignored.
        /// </summary>
        private static void ClearRowReferences(GridViewRowItem row)
        {
            if (row != null)
            {
                row.GridViewDataControl = null;
            }
        }

        /// <summary>
        /// Attaches a row to the given control; a null row is ignored.
        /// </summary>
        private static void SetRowReferences(GridViewRowItem row, GridViewDataControl dataControl)
        {
            if (row != null)
            {
                row.GridViewDataControl = dataControl;
            }
        }

        private void WireUpEvents()
        {
            // Registers handlers for the header cells' reorder events so requests from any header
            // cell inside this control reach it.
            this.AddHandler(GridViewHeaderCell.ColumnsReorderingEvent, new EventHandler<RadRoutedEventArgs>(this.ColumnsReorderingRequested));
            this.AddHandler(GridViewHeaderCell.PreviewColumnsReorderingEvent, new EventHandler<CancelRoutedEventArgs>(this.PreviewColumnsReorderingRequested));
        }

        /// <summary>
        /// Returns null before a template is applied, and also when the template has no group panel
        /// part of that type.
        /// </summary>
        internal GridViewGroupPanel GetGroupPanel()
        {
            if (this.Template == null)
            {
                return null;
            }

            return this.GetTemplateChild("PART_GroupPanel") as GridViewGroupPanel;
        }

        internal GridViewSearchPanel SearchPanel
        {
            get
            {
                return this.searchPanel;
            }

            private set
            {
                // Assigns only on change, so the backing field is written just when the panel
                // reference differs.
                if (value != this.searchPanel)
                {
                    this.searchPanel = value;
                }
            }
        }

        /// <summary>
        /// Returns null before a template is applied, and also when the template has no search
        /// panel part of that type.
        /// </summary>
        internal GridViewSearchPanel GetSearchPanel()
        {
            if (this.Template == null)
            {
                return null;
            }

            return this.GetTemplateChild("PART_SearchPanel") as GridViewSearchPanel;
        }

        /// <summary>
        /// Each of the four state groups is set independently, and each gets exactly one state from
        /// its Boolean property.
        /// </summary>
        internal void ChangeVisualState(bool useTransitions)
        {
            if (this.ShowColumnHeaders)
            {
                GridVisualStates.GoToState(this, useTransitions, "ColumnHeadersVisible");
            }
            else
            {
                GridVisualStates.GoToState(this, useTransitions, "ColumnHeadersCollapsed");
            }

            if (this.ShowColumnFooters)
            {
                GridVisualStates.GoToState(this, useTransitions, "ColumnFootersVisible");
            }
            else
            {
                GridVisualStates.GoToState(this, useTransitions, "ColumnFootersCollapsed");
            }

            if (this.ShowGroupPanel)
            {
                GridVisualStates.GoToState(this, useTransitions, "GroupPanelVisible");
            }
            else
            {
                GridVisualStates.GoToState(this, useTransitions, "GroupPanelCollapsed");
            }

            if (this.IsNewRowVisible)
            {
                GridVisualStates.GoToState(this, useTransitions, "InsertRowVisible");
            }
            else
            {
                GridVisualStates.GoToState(this, useTransitions, "InsertRowCollapsed");
            }
        }

        private static void OnShowColumnHeadersChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)sender).OnShowColumnHeadersChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        private static void OnShowColumnFootersChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)sender).OnShowColumnFootersChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Called when the ShowColumnHeaders property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnShowColumnHeadersChanged(bool oldValue, bool newValue)
        {
            this.ChangeVisualState(true);
            // Common headers are refreshed only once the header row and its presenter exist.
            if (this.HeaderRow != null && this.HeaderRow.CommonHeaderPresenter != null)
            {
                this.HeaderRow.CommonHeaderPresenter.RefreshCommonHeaders();
            }
        }

        /// <summary>
        /// Called when the ShowColumnFooters property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnShowColumnFootersChanged(bool oldValue, bool newValue)
        {
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Goes through OnShowColumnHeadersChanged, whose ChangeVisualState call re-evaluates every
        /// state group, including the group panel, and also refreshes common headers; it then
        /// raises a change notification for ShowGroupPanel.
        /// </summary>
        private static void OnShowGroupPanelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl gridViewDC = (GridViewDataControl)sender;
            gridViewDC.OnShowColumnHeadersChanged((bool)e.OldValue, (bool)e.NewValue);
            OnNotifyColumnHeaderPropertyChanged(sender, e);
            gridViewDC.OnPropertyChanged("ShowGroupPanel");
        }

        /// <summary>
        /// Called when the ShowGroupPanel property changes.
        /// <remarks>This property is not in use anymore</remarks>
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnShowGroupPanelChanged(bool oldValue, bool newValue)
        {
            this.ChangeVisualState(true);
        }

        private static void OnShowSearchPanelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var d = sender as GridViewDataControl;
            var newValue = (bool)e.NewValue;
            d.OnShowSearchPanelChanged((bool)e.OldValue, newValue);
        }

        /// <summary>
        /// Called when the ShowSearchPanel property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnShowSearchPanelChanged(bool oldValue, bool newValue)
        {
            // Order: visual state first, then every bound column gets the current SearchPanel
            // reference, then the visibility event is raised.
            this.ChangeVisualState(true);
            this.UpdateSearchPanelReference(this.InternalColumns, false);

            this.RaiseSearchPanelVisibilityChanged(newValue);
        }

        private void RaiseSearchPanelVisibilityChanged(bool newValue)
        {
            // True maps to Visible and false to Collapsed.
            VisibilityChangedEventArgs e = new VisibilityChangedEventArgs(newValue ? Visibility.Visible : Visibility.Collapsed);
            this.OnSearchPanelVisibilityChanged(e);
        }

        /// <summary>
        /// Raises the SearchPanelVisibilityChanged event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected virtual void OnSearchPanelVisibilityChanged(VisibilityChangedEventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler<VisibilityChangedEventArgs> handler = this.searchPanelVisibilityChangedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Entries that are not bound columns are skipped. With clear set, only columns pointing at
        /// this control's search panel are detached, so columns tied to another panel keep theirs;
        /// without it, every bound column is given this control's panel, even a null one.
        /// </summary>
        internal void UpdateSearchPanelReference(IList list, bool clear)
        {
            var count = list.Count;

            for (int i = 0; i < count; i++)
            {
                var column = list[i] as GridViewBoundColumnBase;
                if (column != null)
                {
                    if (clear)
                    {
                        if (column.SearchPanel == this.SearchPanel)
                        {
                            column.SearchPanel = null;
                        }
                    }
                    else
                    {
                        column.SearchPanel = this.SearchPanel;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the new deferred-search flag to the search panel's text box behavior; nothing
        /// happens while no search panel exists.
        /// </summary>
        private static void OnIsSearchingDeferredChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var d = sender as GridViewDataControl;
            if (d.SearchPanel != null)
            {
                d.SearchPanel.UpdateAttachedTextBoxBehavior((bool)e.NewValue);
            }
        }

        private static void OnScrollModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var gridViewDataControl = sender as GridViewDataControl;
            if (null != gridViewDataControl)
            {
                gridViewDataControl.UpdateScrollViewer();
            }
        }

        /// <summary>
        /// Does nothing until the items scroll viewer exists; deferred scrolling is enabled only
        /// for ScrollUpdateMode.Deferred.
        /// </summary>
        private void UpdateScrollViewer()
        {
            if (this.ItemsScrollViewer != null)
            {
                this.ItemsScrollViewer.IsDeferredScrollingEnabled = (this.ScrollMode == ScrollUpdateMode.Deferred);
            }
        }

        /// <summary>
        /// Creates the item.
        /// </summary>
        /// <returns>The result.</returns>
        protected virtual DependencyObject CreateItem()
        {
            // The default row container; derived controls can override this to supply another
            // container type.
            return new GridViewRow();
        }

        /// <summary>
        /// Tree list views are skipped. The style is assigned only when one is found and differs
        /// from the current one, so a null result leaves any existing style in place.
        /// </summary>
        internal void ApplyMergedCellStyle(GridViewMergedCell cell)
        {
            if (cell == null || this is RadTreeListView)
            {
                return;
            }

            var newCellStyle = CalculateEffectiveMergedCellStyle(cell, this.MergedCellsStyle, this.MergedCellsStyleSelector);
            if (newCellStyle != null && cell.Style != newCellStyle)
            {
                cell.Style = newCellStyle;
            }
        }

        /// <summary>
        /// An explicit style wins over the selector; the selector receives the merged cell's
        /// CellInfo as its item and the cell as its container.
        /// </summary>
        private static Style CalculateEffectiveMergedCellStyle(GridViewMergedCell cell, Style style, StyleSelector styleSelector)
        {
            if (style != null)
            {
                return style;
            }
            else if (styleSelector != null)
            {
                return styleSelector.SelectStyle(cell.CellInfo, cell);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Insert rows are skipped; the expand button style is applied after the row style so it
        /// reflects the row's final state.
        /// </summary>
        internal void ApplyRowStyle(GridViewRow row)
        {
            if (row == null || row is GridViewNewRow)
            {
                return;
            }

            bool temp;
            this.ApplyRowStyle(row, out temp);
            row.ApplyHierarchyExpandButtonStyle();
        }

        /// <summary>
        /// Chooses between three outcomes: apply a computed style, paint an alternating row with
        /// AlternateRowBackground, or clear the style when RowStyleSelector returns null for the
        /// row's data. The out flag reports whether the local IsExpandable value was removed.
        /// </summary>
        internal void ApplyRowStyle(GridViewRow row, out bool isExpandablePropertyCleared)
        {
            isExpandablePropertyCleared = false;
            if (row == null)
            {
                return;
            }

            var style = this.CalculateEffectiveStyle(row);
            if (style != null)
            {
                var setter = style.Setters.OfType<Setter>().Where(
                    s => s.Property == GridViewRow.IsExpandableProperty).FirstOrDefault();
                if (setter != null)
                {
                    // InitializeHierarchyProperties puts a binding on IsExpandable, and a local
                    // value outranks style setters in WPF, so the binding must be cleared for the
                    // style's setter to take effect.
                    row.ClearValue(GridViewRow.IsExpandableProperty);
                    isExpandablePropertyCleared = true;
                }

                row.Style = style;
            }
            else if (row.IsAlternating && this.AlternateRowBackground != null)
            {
                row.Background = this.AlternateRowBackground;
            }
            else if (this.RowStyleSelector != null && this.RowStyleSelector.SelectStyle(row.DataContext, row) == null)
            {
                // Clears a style left from an earlier selection once the selector no longer picks
                // one for this data item.
                row.ClearValue(GridViewRow.StyleProperty);
            }
        }

        /// <summary>
        /// Alternating rows use AlternateRowStyle and AlternateRowStyleSelector; other rows use
        /// RowStyle and RowStyleSelector.
        /// </summary>
        private Style CalculateEffectiveStyle(GridViewRow row)
        {
            if (row.IsAlternating)
            {
                return CalculateEffectiveStyle(row, this.AlternateRowStyle, this.AlternateRowStyleSelector);
            }
            else
            {
                return CalculateEffectiveStyle(row, this.RowStyle, this.RowStyleSelector);
            }
        }

        /// <summary>
        /// An explicit style wins over the selector; the selector receives the row's DataContext as
        /// its item; null when neither is set.
        /// </summary>
        private static Style CalculateEffectiveStyle(GridViewRow row, Style style, StyleSelector styleSelector)
        {
            if (style != null)
            {
                return style;
            }
            else if (styleSelector != null)
            {
                return styleSelector.SelectStyle(row.DataContext, row);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Tests the backing container field, so callers can check for a current cell before
        /// reading CurrentCell.
        /// </summary>
        private bool IsCurrentCellCreated()
        {
            return this.currentCellContainer != null;
        }

        /// <inheritdoc />
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            // Undoes PrepareContainerForItemOverride for a row that is being released or recycled;
            // elements that are not GridViewRow are left untouched.
            var row = element as GridViewRow;
            if (row != null)
            {
                // Moves the row from the set of live rows to the set of recycled rows.
                this.rowTrackingRoot.Remove((GridViewRowItem)row);
                this.recycledTracikingRoot.Add((GridViewRowItem)row);
                // Row state is persisted while the row still holds it, before ClearRow and the
                // IsCurrent and IsSelected resets below.
                this.PersistItemPropeprties(item, row);
                row.ClearDetailsProvider();
                row.ClearHierarchy();
                // Dropping the item's subscriptions here lets a later prepare for the same item
                // subscribe again, because SubscribeForEvents skips items that already have
                // entries.
                this.ClearSubscriptions(item);
                ClearIctdSubscriptions(item);
                // RowUnloaded is raised before ClearRow runs, with the row's GridViewDataControl
                // passed in.
                this.OnRowUnloaded(new RowUnloadedEventArgs(row, row.GridViewDataControl));
                row.ClearRow(this);
                row.ClearIsCurrentProperty(true);
                row.ClearIsSelectedProperty(true);
                // A current cell inside the released row is cleared so CurrentCell does not point
                // into a recycled container.
                if (this.IsCurrentCellCreated() && row.Equals(this.CurrentCell.ParentRow))
                {
                    this.CurrentCell = null;
                }
            }
        }

        /// <summary>
        /// Unsubscribes the item's property-changed and errors-changed tokens and removes their
        /// entries; a null item or an item with no entries changes nothing.
        /// </summary>
        private void ClearSubscriptions(object item)
        {
            if (item != null)
            {
                WeakEvent.WeakEventToken<PropertyChangedEventArgs> inpcSubscription = null;

                if (this.InpcSubscriptions.TryGetValue(item, out inpcSubscription))
                {
                    inpcSubscription.Unsubscribe();
                    this.InpcSubscriptions.Remove(item);
                }

                WeakEvent.WeakEventToken<DataErrorsChangedEventArgs> indeiSubscription = null;
                if (this.IndeiSubscriptions.TryGetValue(item, out indeiSubscription))
                {
                    indeiSubscription.Unsubscribe();
                    this.IndeiSubscriptions.Remove(item);
                }

                this.IndeiSubscriptions.Remove(item);
            }
        }

        /// <summary>
        /// Disposes every property descriptor subscription recorded for the item and removes its
        /// entry.
        /// </summary>
        private void ClearIctdSubscriptions(object item)
        {
            // Subscription to dynamic classes does not work so well so we should skip them
            // (Problem with the default value engine)
            if (item is DynamicClass)
            {
                return;
            }

            if (item != null)
            {
                if (this.PropertyDescriptorValueChangedSubscriptions.ContainsKey(item))
                {
                    var subscriptions = this.PropertyDescriptorValueChangedSubscriptions[item];
                    foreach (var subscription in subscriptions)
                    {
                        subscription.Dispose();
                    }

                    this.PropertyDescriptorValueChangedSubscriptions.Remove(item);
                }
            }
        }

        /// <summary>
        /// Created lazily with an identity comparer, so items that override Equals or GetHashCode
        /// still get one entry per instance.
        /// </summary>
        private Dictionary<object, WeakEvent.WeakEventToken<PropertyChangedEventArgs>> InpcSubscriptions
        {
            get
            {
                if (this.inpcSubscriptions == null)
                {
                    this.inpcSubscriptions = new Dictionary<object, WeakEvent.WeakEventToken<PropertyChangedEventArgs>>(new IdentityEqualityComparer<object>());
                }

                return this.inpcSubscriptions;
            }
        }

        /// <summary>
        /// Created lazily with the same identity comparer as the property-changed subscriptions.
        /// </summary>
        private Dictionary<object, WeakEvent.WeakEventToken<DataErrorsChangedEventArgs>> IndeiSubscriptions
        {
            get
            {
                if (this.indeiSubscriptions == null)
                {
                    this.indeiSubscriptions = new Dictionary<object, WeakEvent.WeakEventToken<DataErrorsChangedEventArgs>>(new IdentityEqualityComparer<object>());
                }

                return this.indeiSubscriptions;
            }
        }

        /// <summary>
        /// Refreshes validation display when an item raises ErrorsChanged. It acts only when a row
        /// for the item is realized and validation runs in view mode.
        /// </summary>
        void IWeakEventListener<DataErrorsChangedEventArgs>.ReceiveWeakEvent(object sender, DataErrorsChangedEventArgs args)
        {
            GridViewRow row = this.GetRowForItem(sender);
            if (row != null && ValidatesOnDataErrors.IsGridViewValidationModeSet(GridViewValidationMode.InViewMode))
            {
                GridViewCell cell;
                // The cell bound to the changed property updates its own valid state first.
                if (row.TryGetCellFromPropertyName(args.PropertyName, out cell))
                {
                    cell.UpdateIsValidState();
                }

                var obj = sender as INotifyDataErrorInfo;
                if (obj != null && this.ValidationType.IsGridViewValidationTypeSet(GridViewValidationType.INotifyDataErrorInfo))
                {
                    // Row validity follows HasErrors; GetErrors with an empty property name asks
                    // for the object-level errors.
                    row.IsRowValid = !obj.HasErrors;
                    var errors = obj.GetErrors(string.Empty);
                    if (errors != null)
                    {
                        List<object> dataRowErrors = new List<object>();
                        // The errors are copied into a new list, so the row holds its own
                        // collection rather than the enumerable returned by the item.
                        dataRowErrors.AddRange(errors.Cast<object>());
                        row.DataErrors = dataRowErrors;
                    }
                    else
                    {
                        // With no object-level errors, every cell re-checks its state and the
                        // row's error list is cleared.
                        foreach (GridViewCell currentCell in row.Cells.OfType<GridViewCell>())
                        {
                            currentCell.UpdateIsValidState();
                        }

                        row.DataErrors = null;
                    }
                }
                else
                {
                    // When the item does not implement INotifyDataErrorInfo or that validation
                    // type is off, the row is reset to valid and every cell re-checks.
                    row.IsRowValid = true;
                    foreach (GridViewCell currentCell in row.Cells.OfType<GridViewCell>())
                    {
                        currentCell.UpdateIsValidState();
                    }

                    row.DataErrors = null;
                }
            }
        }

        /// <summary>
        /// Created lazily with an identity comparer; each entry holds all descriptor subscriptions
        /// made for one item.
        /// </summary>
        private IDictionary<object, IEnumerable<IDisposable>> PropertyDescriptorValueChangedSubscriptions
        {
            get
            {
                if (this.propertyDescriptorValueChangedSubscriptions == null)
                {
                    this.propertyDescriptorValueChangedSubscriptions = new Dictionary<object, IEnumerable<IDisposable>>(new IdentityEqualityComparer<object>());
                }

                return this.propertyDescriptorValueChangedSubscriptions;
            }
        }

        /// <summary>
        /// Handles a property descriptor value change for an item. The work is posted to the
        /// dispatcher, and the row is looked up when it runs, so a row released in between is not
        /// found and the change is skipped.
        /// </summary>
        private void PropertyDescriptorValueChanged(object sender, string propertyName)
        {
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                var row = this.GetRowForItem(sender);
                if (row != null)
                {
                    row.ProcessDataItemPropertyChanged(this, sender, propertyName);
                }
            }));
        }

        /// <inheritdoc />
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // Ensure that the element's theme is determined.
            EnsureInternalScrollControls();
            // The row takes its theme from this control before it is prepared.
            StyleManager.SetThemeFromParent(element, this);

            var row = element as GridViewRow;
            if (row != null)
            {
                // A row not yet tracked is added; if it was not in the recycled set either, the
                // whole recycled set is emptied.
                if (!this.rowTrackingRoot.Contains((GridViewRowItem)row))
                {
                    this.rowTrackingRoot.Add((GridViewRowItem)row);
                    if (!this.recycledTracikingRoot.Remove((GridViewRowItem)row))
                    {
                        this.recycledTracikingRoot.Clear();
                    }
                }

                // Selection and current flags are set before PrepareRow, and
                // RestoreItemPropeprties runs after it, mirroring the persist step done when the
                // container is cleared.
                this.PersistIsSelectedProperty(row, item);
                this.PersistIsCurrentPropertry(row, item);

                row.PrepareRow(item, this);
                this.SubscribeForEvents(item, row);

                this.RestoreItemPropeprties(item, row);

                if (this.AlternationCount > 0)
                {
                    // The alternation position counts the item within its group. With
                    // AlternationCount 2, position 5 gives index 1 and an alternating row, while
                    // position 4 gives index 0 and a normal row; with 3, positions 2, 5 and 8
                    // alternate.
                    int position = this.Items.GroupIndexOf(((FrameworkElement)element).DataContext);
                    int alternationIndex = position % this.AlternationCount;
                    BaseItemsControl.SetAlternationIndex(element, alternationIndex);
                    row.IsAlternating = alternationIndex == this.AlternationCount - 1;
                }

                InitializeDisplayOfVisualCues(row);
                // Hierarchy binding comes before ApplyRowStyle because the style step may clear
                // the IsExpandable binding set here; the reverse order would leave the binding in
                // place over the style's setter.
                this.InitializeHierarchyProperties(row, item);
                this.ApplyRowStyle(row);
                row.UpdateDetailsProvider();
                row.UpdateGridLines();

                row.PropagateRowDetailsStyle();
                row.PopulateHierarchyContent();
            }
        }

        /// <summary>
        /// Subscribes weakly so the items do not keep this control alive; a null item or row is
        /// ignored.
        /// </summary>
        private void SubscribeForEvents(object item, GridViewRow gridViewRow)
        {
            if (item == null || gridViewRow == null)
            {
                return;
            }

            var inpc = item as INotifyPropertyChanged;
            if (inpc != null)
            {
                // One property-changed subscription per item instance, even if several containers
                // prepare the same item.
                if (!this.InpcSubscriptions.ContainsKey(item))
                {
                    var subscription = WeakEvent.Subscribe<INotifyPropertyChanged, PropertyChangedEventArgs>(
                     "PropertyChanged",
                     inpc,
                     this);
                    this.InpcSubscriptions.Add(item, subscription);
                }
            }
            else
            {
                // Items without INotifyPropertyChanged are watched through the property
                // descriptors of the bound columns instead.
                this.AddIctdSubscriptions(item);
            }

            var indeo = item as INotifyDataErrorInfo;
            if (indeo != null && !this.IndeiSubscriptions.ContainsKey(item))
            {
                var subscription = WeakEvent.Subscribe<INotifyDataErrorInfo, DataErrorsChangedEventArgs>(
                       "ErrorsChanged",
                       indeo,
                       this);
                this.IndeiSubscriptions.Add(item, subscription);

                // Initial validity and errors are set only on the first subscription for the item,
                // and only when view-mode validation and INotifyDataErrorInfo validation are both
                // enabled.
                if (this.ValidatesOnDataErrors.IsGridViewValidationModeSet(GridViewValidationMode.InViewMode) &&
                    this.ValidationType.IsGridViewValidationTypeSet(GridViewValidationType.INotifyDataErrorInfo))
                {
                    gridViewRow.IsRowValid = !indeo.HasErrors;
                    // The enumerable from GetErrors is stored as returned here, unlike the
                    // errors-changed handler, which copies it into a list.
                    gridViewRow.DataErrors = indeo.GetErrors(string.Empty);
                }
            }
        }

        /// <summary>
        /// Subscribes to value changes of each distinct property descriptor exposed by the bound
        /// columns, for items that do not raise PropertyChanged; dynamic class items and null are
        /// skipped.
        /// </summary>
        private void AddIctdSubscriptions(object item)
        {
            // Subscription to dynamic classes does not work so well so we should skip them
            // (Problem with the default value engine)
            if (item is DynamicClass)
            {
                return;
            }

            if (item != null)
            {
                // Entries are keyed by the item instance, compared by reference.
                if (!this.PropertyDescriptorValueChangedSubscriptions.ContainsKey(item))
                {
                    // Only bound columns with item property info whose descriptor is a
                    // PropertyDescriptor contribute, and Distinct removes duplicates when several
                    // columns share a descriptor.
                    IEnumerable<PropertyDescriptor> descriptors =
                        this.Columns.OfType<GridViewBoundColumnBase>().Where(i => i.ItemPropertyInfo != null).Select(i => i.ItemPropertyInfo.Descriptor).OfType<PropertyDescriptor>().Distinct();

                    // ToArray runs the deferred Select now, so the subscriptions are made at this
                    // point and the stored array can later be disposed entry by entry. An item
                    // that already has an entry keeps it unchanged.
                    var subscriptions = descriptors.Select(descriptor =>
                         PropertyDescriptorValueChangedWeakEvent.Subscribe(
                            descriptor,
                            item,
                            (d, c) => PropertyDescriptorValueChanged(item, d.Name)))
                         .ToArray();

                    this.PropertyDescriptorValueChangedSubscriptions.Add(item, subscriptions);
                }
            }
        }

        /// <summary>
        /// The binding has no path or source, so it takes the row's DataContext and converts it
        /// with a flag telling whether child table definitions exist; HasHierarchy gets the same
        /// flag.
        /// </summary>
        internal virtual void InitializeHierarchyProperties(GridViewRowItem gridViewRow, object item)
        {
            Binding binding = new Binding();
            binding.Converter = new ChildTableDefinitionsConverter();
            binding.ConverterParameter = this.ChildTableDefinitions.Count > 0;
            gridViewRow.SetBinding(GridViewRow.IsExpandableProperty, binding);

            gridViewRow.HasHierarchy = this.ChildTableDefinitions.Count > 0;
        }

        /// <summary>
        /// Refreshes the row's visual cues; a null row is ignored.
        /// </summary>
        private static void InitializeDisplayOfVisualCues(GridViewRow gridViewRow)
        {
            if (gridViewRow != null)
            {
                gridViewRow.UpdateDisplayOfVisualCues();
            }
        }

        /// <summary>
        /// Gives internal callers access to the protected group item preparation.
        /// </summary>
        internal void PrepareContainerForGroupItemOverrideInternal(DependencyObject element, object item)
        {
            this.PrepareContainerForGroupItemOverride(element, item);
        }
    }
}
