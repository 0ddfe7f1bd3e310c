using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.GridView.Selection;
using Telerik.Windows.Data;
using Telerik.Windows.Input;
using System.Linq;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : BaseItemsControl,
        IScrollingServiceCore, IScrollingInfo, IDataControl,
        IWeakEventListener<DataErrorsChangedEventArgs>,
        IWeakEventListener<PropertyChangedEventArgs>
    {
        #region Details
        internal void UpdateDetailsProvider()
        { 
            // A new row in edit mode takes precedence over the selection. With neither, the
            // template and data context are cleared so the provider keeps no reference to an
            // earlier item. SelectedRow is null whenever the selected item has no realized
            // container, and that also collapses the provider.
            if (this.NewRow != null && this.NewRow.IsInEditMode)
            {
                this.rowDetailsProvider.DataContext = this.NewRow.DataContext;
                this.rowDetailsProvider.Template = this.NewRow.EffectiveDetailsTemplate;
                this.rowDetailsProvider.Visibility = Visibility.Visible;
            }
            else if (this.SelectedRow != null)
            {
                this.rowDetailsProvider.DataContext = this.SelectedRow.DataContext;
                this.rowDetailsProvider.Template = this.SelectedRow.EffectiveDetailsTemplate;
                this.rowDetailsProvider.Visibility = Visibility.Visible;
            }
            else
            {
                this.rowDetailsProvider.DataContext = null;
                this.rowDetailsProvider.Template = null;
                this.rowDetailsProvider.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Invokes the LoadingRowDetails event.
        /// </summary>
        protected virtual void OnLoadingRowDetails(GridViewRowDetailsEventArgs e)
        {
            // Reading the delegate into a local once means the null check and the call see the
            // same value.
            EventHandler<GridViewRowDetailsEventArgs> handler = this.LoadingRowDetails;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Invokes the UnloadingRowDetails event.
        /// </summary>
        protected virtual void OnUnloadingRowDetails(GridViewRowDetailsEventArgs e)
        {
            EventHandler<GridViewRowDetailsEventArgs> handler = this.UnloadingRowDetails;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Invokes the RowDetailsVisibilityChanging event.
        /// </summary>
        protected virtual void OnRowDetailsVisibilityChanging(RowDetailsVisibilityChangingEventArgs e)
        {
            EventHandler<RowDetailsVisibilityChangingEventArgs> handler = this.RowDetailsVisibilityChanging;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Invokes the RowDetailsVisibilityChanged event.
        /// </summary>
        protected virtual void OnRowDetailsVisibilityChanged(GridViewRowDetailsEventArgs e)
        {
            EventHandler<GridViewRowDetailsEventArgs> handler = this.RowDetailsVisibilityChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private static void OnRowDetailsTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl gridViewDataControl = (GridViewDataControl)d;
            FixMemoryLeakOnDataTemplateChanged(d, e);
            // Rows are notified before the provider is refreshed, because UpdateDetailsProvider
            // copies EffectiveDetailsTemplate from a row.
            gridViewDataControl.NotifyPropertyChanged(gridViewDataControl, RowDetailsTemplatePropertyName, e, UpdateTarget.Rows);
            gridViewDataControl.UpdateDetailsProvider();
        }

        private static void OnRowDetailsVisibilityModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl gridViewDataControl = (GridViewDataControl)d;
            if (gridViewDataControl != null)
            {
                // Changing the mode scrolls to the top before the realized rows are refreshed.
                gridViewDataControl.ScrollToTop();
                gridViewDataControl.RefreshVisualizedRows();
            }
            gridViewDataControl.UpdateDetailsProvider();
        }
        private static void OnAreRowDetailsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl gridViewDataControl = (GridViewDataControl)d;
            gridViewDataControl.NotifyPropertyChanged(gridViewDataControl, AreRowDetailsFrozenPropertyName, e, UpdateTarget.Rows);
            gridViewDataControl.UpdateDetailsProvider();
        }
        #endregion

        #region Scrolling

        /// <summary>
        /// Scrolls to specified item into view. Note that item should be already generated (visualized) to be scrolled in view.
        /// </summary>
        /// <param name="dataItem">Any item from the ItemsSource provided.</param>
        public void ScrollIntoView(object dataItem)
        {
            // Checked here because the scroll itself runs later on the dispatcher, and this method
            // returns before any scrolling happens.
            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem");
            }

            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new DispatcherOperationCallback(this.OnScrollIntoView), dataItem);
        }

        /// <summary>
        /// Scrolls to item with the specified index into view. Note that item should be already generated (visualized) to be scrolled in view.
        /// </summary>
        /// <param name="index">The index of an element.</param>
        public void ScrollIndexIntoView(int index)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new DispatcherOperationCallback(this.OnScrollIndexIntoView), index);
        }

        private object OnScrollIndexIntoView(object arg)
        {
            // A plain boxed int comes from ScrollIndexIntoView(int). An object[] comes from the
            // deferred overload that takes a column.
            object[] args = arg as object[];
            if (args != null)
            {
                if (args[0] != null)
                {
                    this.ScrollCellIndexIntoView((int)args[0], (GridViewColumn)args[1]);
                }
                else
                {
                    this.ScrollColumnIntoView((GridViewColumn)args[1]);
                }
            }
            else
            {
                this.ScrollIndexIntoViewAsync((int)arg);
            }
            return null;
        }

        /// <summary>
        /// Scrolls to specified item into view. Note that item should be already generated (visualized) to be scrolled in view.
        /// </summary>
        /// <param name="dataItem">Any item from the ItemsSource provided.</param>
        /// <param name="column">The column to scroll into view.</param>
        public void ScrollIntoView(object dataItem, GridViewColumn column)
        {
            // Without a column this falls back to the row-only overload, which throws when
            // dataItem is also null. A hidden column makes the whole call a no-op, and nothing is
            // deferred.
            if (column == null)
            {
                this.ScrollIntoView(dataItem);
                return;
            }
            if (!column.IsVisible)
            {
                return;
            }

            if (this.ItemContainerGeneratorInternal != null && this.ItemContainerGeneratorInternal.ContainersAreGenerated)
            {
                if (dataItem == null)
                {
                    this.ScrollColumnIntoView(column);
                }
                else
                {
                    this.ScrollCellIntoView(dataItem, column);
                }
            }
            else
            {
                // Packed as [item, column]. OnScrollIntoView reads the slots by position, so this
                // order must stay. A null item here makes the deferred call scroll only the
                // column.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new DispatcherOperationCallback(this.OnScrollIntoView), new object[] { dataItem, column });
            }
        }

        /// <summary>
        /// Scrolls to item with the specified index into view. Note that item should be already generated (visualized) to be scrolled in view.
        /// </summary>
        /// <param name="index">The index of an element.</param>
        /// <param name="column">The column to scroll into view.</param>
        public void ScrollIndexIntoView(int index, GridViewColumn column)
        {
            if (column == null)
            {
                this.ScrollIndexIntoView(index);
                return;
            }
            // A hidden column makes the call a no-op; nothing is queued and no row is scrolled.
            if (!column.IsVisible)
            {
                return;
            }

            if (this.ItemContainerGeneratorInternal != null && this.ItemContainerGeneratorInternal.ContainersAreGenerated)
            {
                this.ScrollCellIndexIntoView(index, column);
            }
            else
            {
                // Packed as [index, column] for OnScrollIndexIntoView, which reads the slots by
                // position.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new DispatcherOperationCallback(this.OnScrollIndexIntoView), new object[] { index, column });
            }
        }

        /// <summary>
        /// Scrolls to specified item into view. Note: This methods does not require the item to be already generated (visualized), 
        /// i.e. the framework will scroll through the items until the item is generated and scroll it into view.
        /// </summary>
        /// <param name="dataItem">Any item from the ItemsSource provided.</param>
        /// <param name="scrollFinishedCallback">A callback fired when the scrolling to the element is complete.</param>
        /// <param name="scrollFailedCallback">A callback fired when the scrolling to the element failed because the item does not exist 
        /// or the GridViewDataControl does not support the scrolling.</param>
        public void ScrollIntoViewAsync(object dataItem, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
        {
            Action scrollRowIntoViewInternalAction = () => this.ScrollRowIntoViewInternal(dataItem, scrollFinishedCallback, scrollFailedCallback);
            // Queued at Render priority, so the scroll starts only after the current call has
            // returned.
            this.Dispatcher.BeginInvoke(scrollRowIntoViewInternalAction, DispatcherPriority.Render);
        }

        /// <summary>
        /// Scrolls to item with the specified index into view. Note: This methods does not require the item to be already generated (visualized), 
        /// i.e. the framework will scroll through the items until the item is generated and scroll it into view.
        /// </summary>
        /// <param name="index">The index of an element.</param>
        /// <param name="scrollFinishedCallback">A callback fired when the scrolling to the element is complete.</param>
        /// <param name="scrollFailedCallback">A callback fired when the scrolling to the element failed because the item does not exist 
        /// or the GridViewDataControl does not support the scrolling.</param>
        public void ScrollIndexIntoViewAsync(int index, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
        {
            Action action;
            // Under grouping, the index is resolved against Items inside the dispatched action, so
            // it uses Items as they are when the action runs. The index must be a valid position
            // in Items at that time. The resolved item then takes a second dispatcher pass through
            // ScrollIntoViewAsync.
            if (this.IsGrouping)
            {
                // take action on the resolved item from the total collection - Items
                action = () => this.ScrollIntoViewAsync(this.Items[index], scrollFinishedCallback, scrollFailedCallback);
            }
            else
            {
                action = () => this.ScrollRowIndexIntoViewInternal(index, scrollFinishedCallback, scrollFailedCallback);
            }

            this.Dispatcher.BeginInvoke(action, DispatcherPriority.Render);
        }

        /// <summary>
        /// Scrolls to item with the specified index into view. Note: This methods does not require the item to be already generated (visualized), 
        /// i.e. the framework will scroll through the items until the item is generated and scroll it into view.
        /// </summary>
        /// <param name="index">The index of an element.</param>
        /// <param name="scrollFinishedCallback">A callback fired when the scrolling to the element is complete.</param>
        public void ScrollIndexIntoViewAsync(int index, Action<FrameworkElement> scrollFinishedCallback)
        {
            this.ScrollIndexIntoViewAsync(index, scrollFinishedCallback, null);
        }

        /// <summary>
        /// Scrolls to specified item into view. Note: This methods does not require the item to be already generated (visualized), 
        /// i.e. the framework will scroll through the items until the item is generated and scroll it into view.
        /// </summary>
        /// <param name="dataItem">Any item from the ItemsSource provided.</param>
        /// <param name="scrollFinishedCallback">A callback fired when the scrolling to the element is complete.</param>
        public void ScrollIntoViewAsync(object dataItem, Action<FrameworkElement> scrollFinishedCallback)
        {
            this.ScrollIntoViewAsync(dataItem, scrollFinishedCallback, null);
        }

        /// <summary>
        /// Scrolls to specified item into view. Note: This methods does not require the item to be already generated (visualized), 
        /// i.e. the framework will scroll through the items until the item is generated and scroll it into view.
        /// </summary>
        /// <param name="dataItem">Any item from the ItemsSource provided.</param>
        /// <param name="column">The column to scroll into view.</param>
        /// <param name="scrollFinishedCallback">A callback fired when the scrolling to the element is complete.</param>
        /// <param name="scrollFailedCallback">A callback fired when the scrolling to the element failed because the item does not exist 
        /// or the GridViewDataControl does not support the scrolling.</param>
        public void ScrollIntoViewAsync(object dataItem, GridViewColumn column, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
        {
            this.ScrollIntoViewAsync(dataItem, this.CallbackAction(column, scrollFinishedCallback), scrollFailedCallback);
        }

        private Action<FrameworkElement> CallbackAction(GridViewColumn column, Action<FrameworkElement> scrollFinishedCallback)
        {
            // The column is brought into view after the row, and then the caller's callback runs
            // with the same element. Either the column or the callback may be null.
            return f =>
            {
                if (column != null)
                {
                    this.ScrollColumnIntoView(column);
                }

                if (scrollFinishedCallback != null)
                {
                    scrollFinishedCallback(f);
                }
            };
        }

        /// <summary>
        /// Scrolls to item with the specified index into view. Note: This methods does not require the item to be already generated (visualized), 
        /// i.e. the framework will scroll through the items until the item is generated and scroll it into view.
        /// </summary>
        /// <param name="index">The index of an element.</param>
        /// <param name="column">The column to scroll into view.</param>
        /// <param name="scrollFinishedCallback">A callback fired when the scrolling to the element is complete.</param>
        /// <param name="scrollFailedCallback">A callback fired when the scrolling to the element failed because the item does not exist 
        /// or the GridViewDataControl does not support the scrolling.</param>
        public void ScrollIndexIntoViewAsync(int index, GridViewColumn column, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
        {
            this.ScrollIndexIntoViewAsync(index, this.CallbackAction(column, scrollFinishedCallback), scrollFailedCallback);            
        }

        /// <summary>
        /// Scrolls to specified item into view. Note: This methods does not require the item to be already generated (visualized), 
        /// i.e. the framework will scroll through the items until the item is generated and scroll it into view.
        /// </summary>
        /// <param name="dataItem">Any item from the ItemsSource provided.</param>
        /// <param name="column">The column to scroll into view.</param>
        /// <param name="scrollFinishedCallback">A callback fired when the scrolling to the element is complete.</param>
        public void ScrollIntoViewAsync(object dataItem, GridViewColumn column, Action<FrameworkElement> scrollFinishedCallback)
        {
            this.ScrollIntoViewAsync(dataItem, column, scrollFinishedCallback, null);
        }

        private object OnScrollIntoView(object arg)
        {
            // The argument is either a single data item from ScrollIntoView(object) or the [item,
            // column] pair from the overload with a column. A null item in the pair means only the
            // column is scrolled.
            object[] args = arg as object[];
            
            if (args != null)
            {
                if (args[0] != null)
                {
                    this.ScrollCellIntoView(args[0], (GridViewColumn)args[1]);
                }
                else
                {
                    this.ScrollColumnIntoView((GridViewColumn)args[1]);
                }
            }
            else
            {
                this.ScrollIntoViewAsync(arg);
            }

            return null;
        }

        /// <summary>
        /// Horizontal scrolling goes through the first tracked row, regardless of which row was
        /// brought into view. With no tracked rows, only a new row placed at the bottom is used.
        /// </summary>
        internal void ScrollColumnIntoView(GridViewColumn column)
        {
            if (this.rowTrackingRoot != null && this.rowTrackingRoot.Count > 0)
            {
                var row = this.rowTrackingRoot.First() as GridViewRow;
                if (row != null)
                {
                    int columnIndex = this.InternalColumns.IndexOf(column);
                    // A column not in InternalColumns gives -1 and is skipped.
                    if (columnIndex > -1)
                    {
                        row.ScrollCellIntoView(columnIndex);
                    }
                }
            }
            else if (column != null && this.NewRowPosition == GridViewNewRowPosition.Bottom && this.NewRow != null && this.NewRow != null)
            {
                int columnIndex = this.InternalColumns.IndexOf(column);
                this.NewRow.ScrollCellIntoView(columnIndex);
            }
        }

        private void ScrollCellIndexIntoView(int index, GridViewColumn column)
        {
            if (!column.IsVisible)
            {
                return;
            }

            // The column index is looked up when the element arrives, so it follows the column
            // order at that moment. An element that is not a GridViewRow gets no horizontal
            // scroll.
            Action<FrameworkElement> scrollFinishedCallBack = broughtIntoViewElement =>
            {
                GridViewRow row = broughtIntoViewElement as GridViewRow;
                if (row != null)
                {
                    int columnIndex = this.InternalColumns.IndexOf(column);
                    row.ScrollCellIntoView(columnIndex);
                }
            };
            this.ScrollIndexIntoViewAsync(index, scrollFinishedCallBack);
        }

        private void ScrollCellIntoViewByIndex(int itemIndex, GridViewColumn column)
        {
            if (!column.IsVisible)
            {
                return;
            }

            Action<FrameworkElement> scrollFinishedCallBack = broughtIntoViewElement =>
            {
                GridViewRow row = broughtIntoViewElement as GridViewRow;
                if (row != null)
                {
                    int columnIndex = this.InternalColumns.IndexOf(column);
                    row.ScrollCellIntoView(columnIndex);
                }
            };
            this.ScrollIndexIntoViewAsync(itemIndex, scrollFinishedCallBack);
        }

        private void ScrollCellIntoView(object item, GridViewColumn column)
        {
            if (!column.IsVisible)
            {
                return;
            }

            Action<FrameworkElement> scrollFinishedCallBack = broughtIntoViewElement =>
            {
                GridViewRow row = broughtIntoViewElement as GridViewRow;
                if (row != null)
                {
                    int columnIndex = this.InternalColumns.IndexOf(column);
                    row.ScrollCellIntoView(columnIndex);
                }
            };
            this.ScrollIntoViewAsync(item, scrollFinishedCallBack);
        }

        private void ScrollIndexIntoViewAsync(int index)
        {
            this.ScrollIndexIntoViewAsync(index, null);
        }

        private void ScrollIntoViewAsync(object dataItem)
        {
            this.ScrollIntoViewAsync(dataItem, null);
        }

        private void ScrollRowIndexIntoViewInternal(int index, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
        {
            this.LayoutStrategy.ScrollRowIndexIntoView(index, scrollFinishedCallback, scrollFailedCallback);
        }

        private void ScrollRowIntoViewInternal(object dataItem, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
        {
            // While Items is loading, the request fails at once instead of waiting. The failure
            // callback is optional.
            if (this.Items.IsLoading)
            {
                if (scrollFailedCallback != null)
                {
                    scrollFailedCallback();
                }
                return;
            }

            this.LayoutStrategy.ScrollRowIntoView(dataItem, scrollFinishedCallback, scrollFailedCallback);
        }
        #endregion

        #region Selection
        /// <summary>
        /// Gets the selected cells.
        /// </summary>
        public IList<GridViewCellInfo> SelectedCells
        {
            get 
            {
                return this.CellSelection.SelectedCells;
            }
        }

        /// <summary>
        /// Occurs when the selected cells change.
        /// </summary>
        public event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged
        {
            add
            {
                this.selectedCellsChangedEvent += value;
            }
            remove
            {
                this.selectedCellsChangedEvent -= value;
            }
        }

        /// <summary>
        /// Gets the selection on which row and cells selection are base on
        /// </summary>
        internal Selection.SelectionDrag SelectionDrag { get; private set; }

        /// <summary>
        /// Gets the selection handler.
        /// </summary>
        internal Selection.CompositeSelectionHandler Selection { get; private set; }

        /// <summary>
        /// Gets the selection dispatcher.
        /// </summary>
        internal Selection.ISelectionDispatcher SelectionDispatcher { get; private set; }
        internal virtual bool IsPerformingDragSelection
        {
            get
            {
                return this.SelectionDrag.IsDragging;
            }
        }
        internal bool CanSelectMultipleItems
        {
            // Both Multiple and Extended count as allowing more than one item.
            get { return this.SelectionMode != System.Windows.Controls.SelectionMode.Single; }
        }

        /// <summary>
        /// Gets the cell selection handler.
        /// </summary>
        internal CellSelectionHandler CellSelection { get; set; }
        private GridViewRow SelectedRow
        {
            get { return this.FindContainerForDataItem(this.SelectedItem) as GridViewRow; }
        }

        internal Telerik.Windows.Controls.RadRowItem FindContainerForDataItem(object item)
        {
            return this.LayoutStrategy.FindContainerForDataItem(item);
        }

        private bool ShouldResetSelectionOnSourceChanged(object oldSource)
        {
            // Only a previous source with an item selection handler asks for a reset, so the first
            // assignment of a source never does.
            return this.ItemSelection != null && oldSource != null;
        }

        /// <summary>
        /// Gets or sets defines what the grid view will do when the left mouse button is pressed over a row.
        /// </summary>
        public Selection.DragAction DragElementAction
        {
            get
            {
                return (Selection.DragAction)this.GetValue(DragElementActionProperty);
            }
            set
            {
                this.SetValue(DragElementActionProperty, value);
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether you can select one item or multiple items.
        /// </summary>
        public System.Windows.Controls.SelectionMode SelectionMode
        {
            get { return (SelectionMode)this.GetValue(SelectionModeProperty); }
            set { this.SetValue(SelectionModeProperty, value); }
        }

        private static void OnSelectionModeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl documentControl = dependencyObject as GridViewDataControl;
            // The combination check runs before the new mode reaches the handlers. The select
            // column header is revalidated last, after the holder matches the new mode.
            documentControl.ValidateCanUserSelectColumnsAndSelectionCombinations();

            SelectionMode selectionMode = (SelectionMode)e.NewValue;
            if (documentControl.ItemSelection != null)
            {
                documentControl.ItemSelection.SelectionMode = selectionMode;
            }

            if (documentControl.CellSelection != null)
            {
                documentControl.CellSelection.SelectionMode = selectionMode;
            }

            // A SelectedIndicesHolder exists only for Extended mode with FullRow unit. Every other
            // combination sets it to null, which SelectAll checks for.
            if (documentControl.ShouldInitializeSelectedIndexHolder())
            {
                documentControl.InitializeSelectedIndexHolder();
            }
            else
            {
                documentControl.ResetSelectedIndexHolder();
            }
            documentControl.ValidateSelectColumn();
        }

        private void ValidateSelectColumn()
        {
            var selectColumn = this.Columns.OfType<GridViewSelectColumn>().FirstOrDefault();
            // A grid without a select column has no header state to update.
            if (selectColumn != null)
            {
                selectColumn.ValidateHeaderState();
            }
        }

        /// <summary>
        /// Determines whether the current combination of SelectionMode and SelectionUnit requires a SelectedIndexHolder.
        /// </summary>
        /// <returns></returns>
        private bool ShouldInitializeSelectedIndexHolder()
        {
            // For example, Extended with FullRow gives true, while Multiple with FullRow or
            // Extended with Cell gives false.
            return (this.SelectionMode == SelectionMode.Extended && this.SelectionUnit == GridViewSelectionUnit.FullRow);
        }

        private void InitializeSelectedIndexHolder()
        {
            this.SelectedIndicesHolder = new SelectedIndicesHolder(this);
        }

        private void ResetSelectedIndexHolder()
        {
            this.SelectedIndicesHolder = null;
        }

        private bool CanPerformSelectionOnItem(GridViewRowItem row)
        {
            // Selection needs a selectable row and CanUserSelect; a null row is rejected.
            return row != null && row.IsSelectable() && this.CanUserSelect;
        }

        private bool CanPerformSelectionOnCell(GridViewCell cell)
        {
            // A cell without a parent row cannot be selected.
            return cell != null && cell.ParentRow != null && this.CanUserSelect;
        }

        private bool CanPerformItemSelectionOnCell(GridViewCell cell)
        {
            // Only the FullRow unit requires the cell's row to be selectable; any other unit
            // accepts the cell here.
            return this.SelectionUnit != GridViewSelectionUnit.FullRow || (this.CanPerformSelectionOnCell(cell) && cell.ParentRow.IsSelectable());
        }

        internal void ExtendSelectionToCurrentUnit()
        {
            if (!this.GetCanPerformSelectionOnCurrentUnit())
            {
                return;
            }

            this.SelectionDispatcher.HandleSelectionForCellInput(this.CurrentCell, Telerik.Windows.Data.Selection.SelectionModificationOptions.ExtendOnly);
        }

        internal void SelectCurrentUnit()
        {
            if (!this.GetCanPerformSelectionOnCurrentUnit())
            {
                return;
            }

            this.SelectionDispatcher.HandleSelectionForCellInput(this.CurrentCell, Telerik.Windows.Data.Selection.SelectionModificationOptions.None);
        }

        private bool GetCanPerformSelectionOnCurrentUnit()
        {
            // A current cell whose row item is no longer in Items is ignored, as is a missing cell
            // or row.
            return !(this.CurrentCell == null || this.CurrentCell.ParentRow == null || !this.Items.Contains(this.CurrentCell.ParentRow.Item));
        }

        internal void HandleMouseDownSelection(GridViewCell cell, bool allowDrag, Point mousePosition)
        {
            if (!this.CanPerformSelectionOnCell(cell) || !this.CanPerformItemSelectionOnCell(cell))
            {
                return;
            }

            // The mouse-up flag must be decided before any clearing below, because
            // ShouldHandleSelectionOnMouseUp reads the IsSelected state of the cell and its row,
            // which UnselectAll can change.
            if (ShouldHandleSelectionOnMouseUp(cell))
            {
                this.handleSelectionOnMouseUp = true;
            }

            if (this.ShouldClearSelection(cell))
            {
                this.UnselectAll();
            }

            // Dragging starts only when the pressed row or cell is not yet selected, and row
            // dragging never starts in Mixed unit. Once a drag is prepared, the press selects at
            // once and the pending mouse-up selection is dropped. A press on an already selected
            // cell or row selects nothing here and waits for the mouse up.
            if (this.ShouldEnableRowSelectionDragging(allowDrag, cell.ParentRow.IsSelected) && this.SelectionUnit != GridViewSelectionUnit.Mixed)
            {
                this.SelectionDrag.PrepareForRowDragging(mousePosition);
                this.SelectionDispatcher.HandleSelectionForCellInput(cell, Telerik.Windows.Data.Selection.SelectionModificationOptions.MinimallyModifyAndExtend);
                this.handleSelectionOnMouseUp = false;
            }
            else if (this.ShouldEnableCellSelectionDragging(allowDrag, cell.IsSelected))
            {
                this.SelectionDrag.PrepareForCellDragging(mousePosition);
                this.SelectionDispatcher.HandleSelectionForCellInput(cell, Telerik.Windows.Data.Selection.SelectionModificationOptions.MinimallyModifyAndExtend);
                this.handleSelectionOnMouseUp = false;
            }
        }

        internal void HandleMouseDownSelection(GridViewRow row, bool allowDrag, Point mousePosition)
        {
            if (!this.CanPerformSelectionOnItem(row))
            {
                return;
            }

            // Here the mouse-up flag is read after any clearing, unlike the cell overload.
            if (this.ShouldClearSelection(row))
            {
                this.UnselectAll();
            }

            if (this.ShouldEnableRowSelectionDragging(allowDrag, row.IsSelected))
            {
                this.SelectionDrag.PrepareForRowDragging(mousePosition);
            }

            // A press on a row that is not selected is applied at once. A press on a selected row
            // is deferred to mouse up.
            if (this.ShouldHandleSelectionOnMouseUp(row))
            {
                this.handleSelectionOnMouseUp = true;
            }
            else
            {
                this.SelectionDispatcher.HandleSelectionForRowInput(row, Telerik.Windows.Data.Selection.SelectionModificationOptions.MinimallyModifyAndExtend);
            }
        }

        /// <summary>
        /// Mixed with Extended and no Ctrl always clears. Mixed with Single clears only when the
        /// pressed row is not yet selected. Every other case clears only when an already selected
        /// row is pressed in Extended mode, with the ExtendedSelect drag action and without Ctrl.
        /// </summary>
        private bool ShouldClearSelection(GridViewRow row)
        {
            if (this.SelectionUnit == GridViewSelectionUnit.Mixed)
            {
                if (this.SelectionMode == SelectionMode.Extended && !KeyboardModifiers.IsControlDown)
                {
                    return true;
                }
                if (this.SelectionMode == SelectionMode.Single)
                {
                    return !row.IsSelected;
                }
            }
            bool isExtended = this.DragElementAction == Telerik.Windows.Controls.GridView.Selection.DragAction.ExtendedSelect && this.SelectionMode == SelectionMode.Extended;
            return (row.IsSelected && isExtended && !KeyboardModifiers.IsControlDown);
        }

        /// <summary>
        /// Unlike the row overload, Mixed with Extended clears here only when the pressed cell is
        /// not selected. A press on a selected cell without Ctrl falls through to the general rule,
        /// where a selected cell or a cell in a selected row counts.
        /// </summary>
        private bool ShouldClearSelection(GridViewCell cell)
        {
            if (this.SelectionUnit == GridViewSelectionUnit.Mixed)
            {
                if (this.SelectionMode == SelectionMode.Extended && !KeyboardModifiers.IsControlDown && !cell.IsSelected)
                {
                    return true;
                }
                if (this.SelectionMode == SelectionMode.Single)
                {
                    return !cell.IsSelected;
                }
            }

            bool isExtended = this.DragElementAction == Telerik.Windows.Controls.GridView.Selection.DragAction.ExtendedSelect && this.SelectionMode == SelectionMode.Extended;
            if ((cell.IsSelected || cell.ParentRow.IsSelected) && isExtended)
            {
                return !KeyboardModifiers.IsControlDown;
            }

            return false;
        }

        internal void HandleMouseUpSelection(GridViewCell cell)
        {
            if (cell == null)
            {
                return;
            }

            if (!ShouldHandleSelectionOnMouseUp(cell))
            {
                return;
            }

            // SelectionUnit is tested as a bit flag.
            if ((this.SelectionUnit & GridViewSelectionUnit.Cell) == GridViewSelectionUnit.Cell)
            {
                if (this.ShouldProcessSelectionOnMouseUp())
                {
                    this.SelectionDispatcher.HandleSelectionForCellInput(cell, Telerik.Windows.Data.Selection.SelectionModificationOptions.MinimallyModifyAndExtend);
                }
            }
            else
            {
                // Without the Cell bit, the release is handled as a row release, and the flag is
                // reset here as well.
                this.HandleMouseUpSelection(cell.ParentRow as GridViewRow);
                this.handleSelectionOnMouseUp = false;
            }
        }

        internal void HandleMouseUpSelection(GridViewRow row)
        {
            if (!this.CanPerformSelectionOnItem(row))
            {
                return;
            }

            if (!this.ShouldHandleSelectionOnMouseUp(row))
            {
                return;
            }

            if (this.ShouldProcessSelectionOnMouseUp() &&
                (this.SelectionUnit & GridViewSelectionUnit.FullRow) == GridViewSelectionUnit.FullRow)
            {
                this.SelectionDispatcher.HandleSelectionForRowInput(row, Telerik.Windows.Data.Selection.SelectionModificationOptions.MinimallyModifyAndExtend);
            }

            // The drag is ended and the flag reset even when no selection was applied, but only
            // once the early returns above have passed.
            this.SelectionDrag.End();
            this.handleSelectionOnMouseUp = false;
        }

        private bool ShouldProcessSelectionOnMouseUp()
        {
            // While a drag is in progress, the deferred mouse-up selection is skipped.
            return this.handleSelectionOnMouseUp && !this.SelectionDrag.IsDragging;
        }

        /// <summary>
        /// In Mixed unit with Multiple mode, selection is never deferred to mouse up. In every case
        /// SelectedItems must be non-empty.
        /// </summary>
        private bool ShouldHandleSelectionOnMouseUp(GridViewRowItem row)
        {
            if (this.SelectionUnit == GridViewSelectionUnit.Mixed)
            {
                return row.IsSelected && this.SelectionMode != SelectionMode.Multiple && this.SelectedItems.Count > 0;
            }

            return row.IsSelected && this.SelectedItems.Count > 0;
        }

        private static bool ShouldHandleSelectionOnMouseUp(GridViewCell cell)
        {
            return cell.IsSelected || cell.ParentRow.IsSelected;
        }

        private bool ShouldEnableRowSelectionDragging(bool allowDrag, bool isActiveRowSelected)
        {
            if (this.SelectionUnit == GridViewSelectionUnit.Mixed)
            {
                return allowDrag && (this.SelectionUnit & GridViewSelectionUnit.FullRow) == GridViewSelectionUnit.FullRow
                                 && !isActiveRowSelected && this.SelectionMode != SelectionMode.Multiple;
            }
            return allowDrag && (this.SelectionUnit & GridViewSelectionUnit.FullRow) == GridViewSelectionUnit.FullRow && !isActiveRowSelected;
        }

        private bool ShouldEnableCellSelectionDragging(bool allowDrag, bool isActiveCellSelected)
        {
            return allowDrag && (this.SelectionUnit & GridViewSelectionUnit.Cell) == GridViewSelectionUnit.Cell && !isActiveCellSelected;
        }

        /// <summary>
        /// Selects all rows and cells.
        /// </summary>
        public void SelectAll()
        {
            // The index holder is present only in Extended mode with FullRow unit, and it is
            // updated before the selection handler runs.
            if (this.SelectedIndicesHolder != null)
            {
                this.SelectedIndicesHolder.SetSelectedIndicesOnSelectAll();
            }

            this.Selection.SelectAll();
        }

        /// <summary>
        /// Unselects all rows and cells.
        /// </summary>
        public void UnselectAll()
        {
            // Cell selection is cleared as a separate step after the items.
            this.Selection.UnselectAll();
            this.Selection.CellSelection.ClearSelectedCells();
        }

        /// <summary>
        /// Select a collection of items. If an item is part of the data control's ItemsSource collection,
        /// a GridViewRow representing the item will be selected, even if it's not visualized at the moment.
        /// Otherwise, an exception will be thrown.
        /// </summary>
        /// <param name="items">The items to select.</param>
        public void Select(System.Collections.IEnumerable items)
        {
            this.Selection.Select(items);
        }

        /// <summary>
        /// Unselect a collection of items. If an item is part of the data control's ItemsSource collection,
        /// a GridViewRow representing the item will be unselected, even if it's not visualized at the moment.
        /// Otherwise, an exception will be thrown.
        /// </summary>
        /// <param name="items">The items to unselect.</param>
        public void Unselect(System.Collections.IEnumerable items)
        {
            this.Selection.Unselect(items);
        }

        internal void SelectAllItems()
        {
            this.Selection.SelectAllItems();
        }

        internal void UnselectAllItems()
        {
            this.Selection.UnselectAllItems();
        }

        /// <summary>
        /// Raises the <see cref="BaseItemsControl.SelectionChanged" /> event, i.e.
        /// calls all subscribers of the event. Also executing of SelectCommand is suggested.
        /// </summary>
        /// <param name="args">The <see cref="Telerik.Windows.Controls.SelectionChangeEventArgs" /> instance containing the event data.</param>
        protected override void RaiseSelectionChangedEvent(SelectionChangeEventArgs args)
        {
            base.RaiseSelectionChangedEvent(args);
            // Deferred to Loaded priority so that SelectedRow, which needs a realized container,
            // is looked up after the work already queued ahead of it on the dispatcher rather than
            // during the selection change itself.
            this.Dispatcher.BeginInvoke(new Action(() =>
                                                   {
                                                       this.UpdateDetailsProvider();
                                                   }), DispatcherPriority.Loaded);

            this.SuggestCommandRequery();
        }

        internal void RaiseIsSelectedChangedAutomationEvent(GridViewRow container, bool isSelected)
        {
            // FromElement returns null until a peer has been created for the control, so no event
            // is raised while no automation peer exists.
            RadGridViewAutomationPeer peer = UIElementAutomationPeer.FromElement(this) as RadGridViewAutomationPeer;
            if (peer == null)
            {
                return;
            }
            // Only items that already have a cached peer raise the event.
            DataItemAutomationPeer dataItemPeer = peer.CachedPeers.FindPeer(container.Item);
            if (dataItemPeer != null)
            {
                dataItemPeer.RaiseAutomationIsSelectedChanged(isSelected);
            }
        }

        /// <summary>
        /// Sets the IsSelected property of the container representing the item 
        /// associated with the specified parameter data item.
        /// </summary>
        /// <param name="item">The item for which to change the state of the IsSelected property.</param>
        /// <param name="isSelected">The state in which to set IsSelected property.</param>
        protected override void SetIsSelected(object item, bool isSelected)
        {
            // Only a realized row is updated; an item without a container is skipped here.
            GridViewRow row = this.GetRowForItem(item, false);
            if (row != null)
            {
                row.IsSelected = isSelected;
            }
        }

        /// <summary>
        /// Sets the IsCurrent property of the container representing the item 
        /// associated with the specified parameter data item.
        /// </summary>
        /// <param name="item">The item for which to change the state of the IsCurrent property.</param>
        /// <param name="isCurrent">The state in which to set IsCurrent property.</param>
        protected override void SetIsCurrent(object item, bool isCurrent)
        {
            GridViewRow row = this.GetRowForItem(item, false);
            if (row != null)
            {
                row.IsCurrent = isCurrent;
            }
        }

        internal void InitializeCellSelectionState(GridViewCell cell)
        {
            if (cell != null)
            { 
                // The local value is cleared before syncing, so an IsSelected value set on this
                // cell earlier does not survive. The state is then recomputed from the current
                // selection.
                cell.ClearValue(GridViewCell.IsSelectedProperty);
                bool isSelected = this.IsCellSelected(cell);
                cell.SyncIsSelected(isSelected);
            }
        }

        private bool IsCellSelected(GridViewCell cell)
        {
            if (cell == null)
            {
                return false;
            }

            // Under FullRow a cell mirrors its row; other units ask the cell selection by cell
            // info.
            if (this.SelectionUnit == GridViewSelectionUnit.FullRow)
            {
                return IsParentRowSelected(cell);
            }

            return this.CellSelection.IsSelectedLinear(cell.GetCellInfo());
        }

        private static bool IsParentRowSelected(GridViewCell cell)
        {
            if (cell == null || cell.ParentRow == null)
            {
                return false;
            }

            return cell.ParentRow.IsSelected;
        }
        #endregion

        #region Current

        internal void InitializeCellCurrentState(GridViewCell cell)
        {
            if (cell != null)
            {
                // The cell info is rebuilt from the cell and compared with the stored current cell
                // info.
                var cellInfo = cell.GetCellInfo();
                var isCurrent = cellInfo == this.currentCellInfo;
                cell.SyncIsCurrent(isCurrent);

                // CurrentCell is switched to this cell only when one is already set. No current
                // cell is created here; it only moves to the cell that now matches the current
                // cell info.
                if (isCurrent && this.CurrentCell != null)
                {
                    this.CurrentCell = cell;
                }
            }
        }

        /// <summary>
        /// Builds the cell info from the given item rather than from the cell's own item.
        /// </summary>
        internal void InitializeCellCurrentState(GridViewCell cell, object item)
        {
            if (cell != null)
            {
                var cellInfo = cell.GetCellInfo(item);
                var isCurrent = cellInfo == this.currentCellInfo;
                cell.SyncIsCurrent(isCurrent);

                if (isCurrent && this.CurrentCell != null)
                {
                    this.CurrentCell = cell;
                }
            }
        }

        #endregion
    }
}
