namespace Telerik.Windows.Controls.GridView.Selection
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
    using GridViewDataControl = Telerik.Windows.Controls.GridView.GridViewDataControl;

    /// <summary>
    /// Represents the cells selection mechanism for <see cref="GridViewDataControl"/> in cell selection mode.
    /// </summary>
	internal class CellSelectionHandler
	{
        /// <summary>
        /// Below this many cells in a change, the affected containers are updated one by one
        /// instead of walking the row tracking root.
        /// </summary>
        private static int numberOfVisibleCellsThreshhold = 700;

        private GridViewDataControl owner;
        private SelectedCellsChange selectionChange;

        private SelectionMode selectionMode;

        /// <summary>
        /// Keeps only the first selected cell, inside a single batch, so that switching to Single
        /// mode leaves at most one selection.
        /// </summary>
        private void ToggleSingleSelect()
        {
            if (this.SelectedCells.Count <= 1)
            {
                return;
            }

            this.BeginSelection();

            var cellToPreserve = this.SelectedCells[0];

            this.DeselectAll();

            this.Select(cellToPreserve);

            this.EndSelection();
        }

        /// <summary>
        /// The anchor (start point) for the current selection.
        /// </summary>
        public GridViewCellInfo Anchor { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether selection change is in progress or not
        /// </summary>
        internal bool ChangeInProgress { get; private set; }

        /// <summary>
        /// Represents a collection of selected cells.
        /// </summary>
        public CellInfoCollection SelectedCells { get; private set; }

        /// <summary>
        /// Gets the value that indicates whether multiple selection mode is supported
        /// </summary>
        public bool CanMultipleSelect
        {
            get
            {
                return this.owner.SelectionMode != SelectionMode.Single;   
            }
        }

        /// <summary>
        /// Gets the current SelectionMode.
        /// </summary>
        internal SelectionMode SelectionMode
        {
            get
            {
                return this.selectionMode;
            }

            set
            {
                this.selectionMode = value;

                // The reduction is skipped in FullRow unit.
                if (this.selectionMode == SelectionMode.Single && this.owner != null && this.owner.SelectionUnit != GridViewSelectionUnit.FullRow)
                {
                    this.ToggleSingleSelect();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current selection can be cancelled by the user directly.
        /// If set to false, the current selection can be cancelled only by user operations which indirectly trigger
        /// this action.
        /// </summary>
        public bool AllowSelectionCancellation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CellSelectionHandler"/> class.
        /// </summary>
        /// <param name="owner">Instance of the GridViewDataControl which will be the [owner] of the this instance of CellSelectionHandle.</param>
        /// <param name="selectedCellsCollection">The cell selected cells collection.</param>
        internal CellSelectionHandler(GridViewDataControl owner, CellInfoCollection selectedCellsCollection)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            this.selectionChange = new SelectedCellsChange();
            this.owner = owner;
            this.SelectedCells = selectedCellsCollection;
            // From here on, every change to the collection is folded into the pending batch.
            this.SelectedCells.CellsChanged += this.InternalSelectedCells_CellsChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CellSelectionHandler"/> class.
        /// </summary>
        /// <param name="owner">Instance of the GridViewDataControl which will be the [owner] of the this instance of CellSelectionHandle</param>
        public CellSelectionHandler(GridViewDataControl owner)
            : this(owner, new CellInfoCollection(owner))
        {

        }
        /// <summary>
        /// Handle the items cahged event.
        /// </summary>
        /// <param name="args">The argument that holds the event data.
        /// <remarks>For example the removed items(<see cref="NotifyCollectionChangedAction.Remove"/>)</remarks></param>
        public void HandleItemsChanged(NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.SelectedCells.OnItemAdded(args.NewStartingIndex);

                    if (this.owner.EffectiveCanUserSelectColumns)
                    {
                        this.UpdateColumIsSelectedState();
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Only the first removed item is forwarded, so a multi-item Remove passes just
                    // one item.
                    this.SelectedCells.OnItemRemoved(args.OldStartingIndex, args.OldItems[0]);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.SelectedCells.OnItemReplaced(args.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Move:
                    this.SelectedCells.OnItemMoved(args.OldStartingIndex, args.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // In Cell unit the clear raises notifications; in other units it is silent,
                    // with the cache also cleared, because another handler also controls the
                    // selection.
                    if (this.owner.SelectionUnit == GridViewSelectionUnit.Cell)
                    {
                        this.ClearSelectedCells();
                    }
                    else
                    {
                        this.ClearSelectedeCellsNoNotification();
                    }

                    if (this.owner.EffectiveCanUserSelectColumns)
                    {
                        this.ClearSelectedCellsCountForColumn();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handle the columns changed event.
        /// </summary>
        /// <param name="action">The action type.</param>
        /// <param name="oldDisplayIndex">The old display index.</param>
        /// <param name="oldColumn">The old column.</param>
        /// <param name="newDisplayIndex">The new display index.</param>
        public void HandleColumnsChanged(ColumnCollectionChangedAction action, int oldDisplayIndex, GridViewColumn oldColumn, int newDisplayIndex)
        {
            switch (action)
            {
                case ColumnCollectionChangedAction.Add:
                    this.SelectedCells.OnColumnAdded(newDisplayIndex);
                    break;
                case ColumnCollectionChangedAction.Remove:
                    this.SelectedCells.OnColumnRemoved(oldDisplayIndex, oldColumn);
                    break;
                case ColumnCollectionChangedAction.Replace:
                    this.SelectedCells.OnColumnReplaced(oldDisplayIndex, oldColumn);
                    break;
                case ColumnCollectionChangedAction.Move:
                    this.SelectedCells.OnColumnMoved(oldDisplayIndex, newDisplayIndex);
                    break;
                case ColumnCollectionChangedAction.Reset:
                    this.SelectedCells.ClearNoNotifications();
                    break;
                default:
                    break;
            }
        }

        private void InternalSelectedCells_CellsChanged(object sender, NotifyCellInfoCollectionChangedEventArgs e)
        {
            // The per-column counts must be updated before UpdateColumIsSelectedState reads them
            // at the end.
            if (this.owner.EffectiveCanUserSelectColumns || this.owner.ShouldUpdateSelectedCellsCountForColumnMap)
            {
                this.UpdateSelectedCellsCountForColumn(e.AddedCells, e.RemovedCells);
                this.owner.ShouldUpdateSelectedCellsCountForColumnMap = false;
            }

            // A Clear during a batch is committed at once as its own change, and a new batch is
            // then opened so the outer operation can continue.
            if (this.ChangeInProgress && e.ChangeType == CellInfoCollectionChangeType.Clear)
            {
                this.InteruptCurrentChangeAndCommitCriticalChange(e);
            }
            else
            {
                this.UpdatePendingChangesForRemovedCells(e.RemovedCells);
                this.UpdatePendingChangesForAddedCells(e.AddedCells);
            }

            // A change made outside a batch is wrapped in its own batch, so Single mode can be
            // enforced and the change committed.
            if (!this.ChangeInProgress)
            {
                this.BeginSelection();
                this.CoerceSelectedCellsIfNeeded(e);
                this.EndSelection();
            }
	
		    if (this.owner.EffectiveCanUserSelectColumns)
            {
                this.UpdateColumIsSelectedState();
            }
        }

        private void CoerceSelectedCellsIfNeeded(NotifyCellInfoCollectionChangedEventArgs e)
        {
            var isAddOperation = e.AddedCells.Count > 0;
            var multipleCellsSelected = this.SelectedCells.Count > 1;
            var singleSelectionModeIsActive = this.owner.SelectionMode == SelectionMode.Single;
            var shouldCoerceSelectedCells = isAddOperation && multipleCellsSelected && singleSelectionModeIsActive;
            if (shouldCoerceSelectedCells)
            {
                var anchor = this.SelectedCells[0];

                this.DeselectAll();

                this.Select(anchor);
            }
        }

        /// <summary>
        /// EndSelection commits what has built up so far. The clear is then committed by itself,
        /// and a fresh batch is opened because the caller still expects ChangeInProgress to be
        /// true.
        /// </summary>
        private void InteruptCurrentChangeAndCommitCriticalChange(NotifyCellInfoCollectionChangedEventArgs e)
        {
            this.EndSelection();

            this.BeginSelection(e.RemovedCells, e.AddedCells);

            this.EndSelection();

            this.BeginSelection();
        }

        /// <summary>
        /// Clears the selected cells
        /// </summary>
        public void DeselectAll()
        {
            // Count is used as a width or height, so the region covers every row and column.
            int maxRowIndex = this.owner.Items.Count;
            int maxColumnIndex = this.owner.Columns.Count;

            var wholeRegion = new CellRegion(0, 0, maxColumnIndex, maxRowIndex);

            this.Unselect(wholeRegion);
        }

        internal void DeselectUnnecessary(CellRegion selectionRegion)
        {
            int maxRowIndex = this.owner.Items.Count;
            int maxColumnIndex = this.owner.Columns.Count;

            var wholeRegion = new CellRegion(0, 0, maxColumnIndex, maxRowIndex);

            // Unselects everything outside selectionRegion, as up to four bands of the whole grid.
            var remainingRegions = wholeRegion.Remove(selectionRegion);

            foreach (var remainingRegion in remainingRegions)
            {
                this.Unselect(remainingRegion);
            }
        }

        private void UpdatePendingChangesForAddedCells(CellInfoCollection addedCells)
        {
            // The first notification in a batch takes the collection as it is, by reference.
            if (this.selectionChange.SelectedCells == null)
            {
                this.selectionChange.SelectedCells = addedCells;
                return;
            }

            if (addedCells.Count > 0)
            {
                // A cell that is selected again is taken out of the pending unselections, so it is
                // not reported both ways.
                CellInfoCollection.RemoveIntersectingRegions(this.selectionChange.UnselectedCells, addedCells);
                this.selectionChange.SelectedCells.Unite(addedCells);
            }
        }

        private void UpdatePendingChangesForRemovedCells(CellInfoCollection removedCells)
        {
            if (this.selectionChange.UnselectedCells == null)
            {
                this.selectionChange.UnselectedCells = removedCells;
                return;
            }

            if (removedCells.Count > 0)
            {
                CellInfoCollection.RemoveIntersectingRegions(this.selectionChange.SelectedCells, removedCells);
                this.selectionChange.UnselectedCells.Unite(removedCells);
            }
        }

        internal void BeginSelection()
        {
            this.BeginSelection(this.selectionChange.UnselectedCells, this.selectionChange.SelectedCells);
        }

        /// <summary>
        /// A null argument is replaced with an empty collection, so EndSelection always sees both
        /// collections.
        /// </summary>
        internal void BeginSelection(CellInfoCollection pendingCellsToUnselect, CellInfoCollection pendinCellToSelect)
        {
            if (pendingCellsToUnselect == null)
            {
                this.selectionChange.UnselectedCells = new CellInfoCollection(this.owner);
            }
            else
            {
                this.selectionChange.UnselectedCells = pendingCellsToUnselect;
            }

            if (pendinCellToSelect == null)
            {
                this.selectionChange.SelectedCells = new CellInfoCollection(this.owner);
            }
            else
            {
                this.selectionChange.SelectedCells = pendinCellToSelect;
            }

            this.ChangeInProgress = true;
        }

        internal void EndSelection()
        {
            // Without a matching BeginSelection there is nothing to commit, and ChangeInProgress
            // is left as it is.
            if (this.selectionChange.SelectedCells == null || this.selectionChange.UnselectedCells == null)
            {
                return;
            }

            if (this.selectionChange.SelectedCells.Count > 0 || this.selectionChange.UnselectedCells.Count > 0)
            {
                this.EndPendingSelection();
            }
            else
            {
                this.EndEmptySelection();
            }
        }

        private void EndEmptySelection()
        {
            this.ChangeInProgress = false;
            this.CleanUp();
        }

        private void EndPendingSelection()
        {
            var selectionAllowed = this.RequestSelectionChange();

            // Throws when the owner refuses a change marked as non-cancellable. The state is left
            // unchanged and no cleanup runs.
            this.ThrowExceptionNonCancellableSelectionChangeWasNotAllowed(selectionAllowed);

            if (selectionAllowed)
            {
                this.EndAllowedSelection();
            }
            else
            {
                this.EndCancelledSelection();
            }
        }

        private void ThrowExceptionNonCancellableSelectionChangeWasNotAllowed(bool selectionAllowed)
        {
            var selectionChangedCouldNotBeAllowed = !this.AllowSelectionCancellation & !selectionAllowed;

            if (selectionChangedCouldNotBeAllowed)
            {
                throw new InvalidOperationException("Cell selection cannot be cancelled when triggered by change in SelectedItems");
            }
        }

        private void EndAllowedSelection()
        {
            // Unselected cells are applied before selected ones, so a cell in both sets ends up
            // selected.
            this.SetSelectionState(this.selectionChange.UnselectedCells, isSelected: false);
            this.SetSelectionState(this.selectionChange.SelectedCells, isSelected: true);
            this.ChangeInProgress = false;
            this.RaiseSelectionChangedIfNeeded(this.selectionChange.SelectedCells, this.selectionChange.UnselectedCells);
            this.CleanUp();
        }

        private void CleanUp()
        {
            this.selectionChange.Clear();
            // Each batch resets cancellation to allowed; callers that need a non-cancellable
            // change have to set it again.
            this.AllowSelectionCancellation = true;
        }

        private void EndCancelledSelection()
        {
            // Rollback reverses the visual state and restores the collection, without raising
            // notifications.
            this.SetSelectionState(this.selectionChange.UnselectedCells, isSelected: true);
            this.SetSelectionState(this.selectionChange.SelectedCells, isSelected: false);
            this.RestoreSelectedCells(this.selectionChange.SelectedCells, this.selectionChange.UnselectedCells);
            this.ChangeInProgress = false;
            this.CleanUp();
        }

        private void RestoreSelectedCells(CellInfoCollection cellsToSelect, CellInfoCollection cellsToUnselect)
        {
            // Notifications are suspended so the restore is not recorded as a new pending change.
            this.SelectedCells.SuspendNotifications();
            this.SelectedCells.RemoveIntersectingRegions(cellsToSelect);
            this.SelectedCells.Unite(cellsToUnselect);
            if (this.owner.EffectiveCanUserSelectColumns)
            {
                this.UpdateSelectedCellsCountForColumn(cellsToUnselect, cellsToSelect);
                this.UpdateColumIsSelectedState();
            }

            this.SelectedCells.ResumeNotifications();
        }

        private bool RequestSelectionChange()
        {
            this.selectionChange.IsCancelable = this.AllowSelectionCancellation;
            return this.owner.RequestCellSelectionChange(this.selectionChange);
        }

        /// <summary>
        /// Selects all the cells
        /// </summary>
        public void SelectAll()
        {
            // In Single mode, SelectAll, SelectCellRegion, UnselectCellRegion and UnselectAll do
            // nothing.
            if (!this.CanMultipleSelect)
            {
                return;
            }

            this.BeginSelection();

            int maxRowIndex = this.owner.Items.Count;
            int maxColumnIndex = this.owner.Columns.Count;

            var wholeRegion = new CellRegion(0, 0, maxColumnIndex, maxRowIndex);

            // The clear notifies inside a batch, so it is committed separately before the region
            // is selected.
            this.SelectedCells.Clear();
            this.Select(wholeRegion);

            this.EndSelection();
        }

        /// <summary>
        /// Selects the cells in the specified cell region
        /// </summary>
        /// <param name="cellRegion">The cell region of cells to select</param>
        public void SelectCellRegion(CellRegion cellRegion)
        {
            if (!this.CanMultipleSelect)
            {
                return;
            }

            this.BeginSelection();

            this.Select(cellRegion);

            this.EndSelection();
        }

        /// <summary>
        /// Unselects the cells in the specified <paramref name="cellRegion"/>.
        /// </summary>
        /// <param name="cellRegion">The cell region of cells to unselect</param>
        public void UnselectCellRegion(CellRegion cellRegion)
        {
            if (!this.CanMultipleSelect)
            {
                return;
            }

            this.BeginSelection();

            this.Unselect(cellRegion);

            this.EndSelection();
        }

        /// <summary>
        /// Unselect all the cells
        /// </summary>
        public void UnselectAll()
        {
            if (!this.CanMultipleSelect)
            {
                return;
            }

            this.BeginSelection();

            int maxRowIndex = this.owner.Items.Count;
            int maxColumnIndex = this.owner.Columns.Count;

            var wholeRegion = new CellRegion(0, 0, maxColumnIndex, maxRowIndex);

            this.Unselect(wholeRegion);

            this.EndSelection();
        }

        /// <summary>
        /// Clears the selected cells
        /// </summary>
        public void ClearSelectedCells()
        {
            this.SelectedCells.Clear();
        }

        /// <summary>
        /// Clears the selected cells with not notification
        /// This method is used when this seleciton handler operates with 
        /// other SelectionHandler in order to control both selection handlers simultaniously
        /// </summary>
        public void ClearSelectedeCellsNoNotification()
        {
            this.SelectedCells.ClearNoNotifications();
            this.SelectedCells.ClearCache();
        }

        internal void SetSelectionState(CellInfoCollection cellsCollection, bool isSelected)
        {
            if (cellsCollection == null)
            {
                return;
            }

            CellSelectionStateChanger stateChanger = this.GetSelectionStateChanger(cellsCollection);
            if (stateChanger != null)
            {
                stateChanger.UpdateCellSelectionState(cellsCollection, isSelected);
            }
        }

        private CellSelectionStateChanger GetSelectionStateChanger(CellInfoCollection cellsCollection)
        {
            int numberOfTrackedCells = this.owner.GetNumberOfTrackedCells();
            int cellsCollectionCount = cellsCollection.Count;

            // Walking the row tracking root is used only when the change is at least as large as
            // the tracked cell count and also at least the threshold.
            if (cellsCollectionCount >= numberOfTrackedCells && cellsCollectionCount >= CellSelectionHandler.numberOfVisibleCellsThreshhold)
            {
                return new RowTrackingRootSelectionStateChanger(this.owner);
            }
            return new ContainerFromItemCellSelectionStateChanger(this.owner);
        }

        private void RaiseSelectionChangedIfNeeded(CellInfoCollection selectedCells, CellInfoCollection unselectedCells)
        {
            if (selectedCells == null || unselectedCells == null)
            {
                return;
            }

            if (!selectedCells.IsEmpty || !unselectedCells.IsEmpty)
            {
                this.owner.OnSelectedCellsChanged(selectedCells, unselectedCells);
            }
        }

        /// <summary>
        /// Selects the specified cell
        /// </summary>
        /// <param name="cellInfo">The cell to select</param>
		public void Select(GridViewCellInfo cellInfo)
		{
		    this.SelectedCells.Add(cellInfo);
		}

        /// <summary>
        /// Selects the cells in the specified cell region
        /// </summary>
        /// <param name="cellRegion">The region of cells that make the calla region to select</param>
		public void Select(CellRegion cellRegion)
		{
		    this.SelectedCells.AddRegion(cellRegion);
		}

        /// <summary>
        /// Unselects the cells in the specified cell region
        /// </summary>
        /// <param name="cellRegion">The cell region of cell to unselect</param>
		public void Unselect(CellRegion cellRegion)
		{
            this.SelectedCells.RemoveRegion(cellRegion);
		}

        /// <summary>
        /// Unselect the specified cell
        /// </summary>
        /// <param name="cellInfo">The cell to unselect</param>
        public void Unselect(GridViewCellInfo cellInfo)
        {
            this.SelectedCells.Remove(cellInfo);
        }

        /// <summary>
        /// Gets a value indicating whether the cell is selected
        /// </summary>
        /// <param name="cellInfo">The cell for gettign the value for</param>
        /// <returns>True if the cell is selected. False otherwise</returns>
        public bool IsSelected(GridViewCellInfo cellInfo)
        {
            return this.SelectedCells.Contains(cellInfo);
        }

        /// <summary>
        /// Gets a value that indicated whether the specified cellInfo is linearly selected or not.
        /// A cell is considered as linearly selected if a selected region spans 
        /// both its column and its row.
        /// </summary>
        /// <param name="cellInfo">The cellInfo for getting is linear selected or not.</param>
        /// <returns>True if linear selected. False otherwise</returns>
        public bool IsSelectedLinear(GridViewCellInfo cellInfo)
        {
            foreach (CellRegion region in this.SelectedCells.Regions)
            {
                var isLinearSelected = this.IsSelectedLinear(cellInfo, region);
                if (isLinearSelected)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Row indices past the item count are skipped, because regions may extend past the last
        /// row.
        /// </summary>
        private bool IsSelectedLinear(GridViewCellInfo cellInfo, CellRegion region)
        {
            var columnIndex = cellInfo.Column.DisplayIndex;
            var items = this.owner.Items;
            var itemsCount = items.Count;

            if (region.ContainsColumn(columnIndex))
            {
                for (int i = region.Top; i <= region.Bottom; i++)
                {
                    if (i < itemsCount)
                    {
                        var item = items[i];
                        if (item == cellInfo.Item)
                        {
                            return true;
                        }
                    }                    
                }
            }
            return false;
        }

        /// <summary>
        /// Starts a selection change that selects a collection of selected cells when the changes are committed.
        /// </summary>
        /// <returns>CellSelectionChange instance which when committed, cancelled or rolled back causes the change to affect the handler</returns>
        public CellSelectionChange BeginSelectionChange()
        {
            return new CellSelectionChange(this);
        }

        internal CellLocation ConvertToCellLocation(GridViewCellInfo cellInfo)
        {
            var row = owner.Items.IndexOf(cellInfo.Item);
            var column = cellInfo.Column.DisplayIndex;
            // The arguments are passed in row, column order.
            return new CellLocation(row, column);
        }

        private void UpdateSelectedCellsCountForColumn(CellInfoCollection cellsToSelect, CellInfoCollection cellsToUnselect)
        {
            if (cellsToSelect.Count > 0)
            {
                foreach (var cell in cellsToSelect)
                {
                    this.owner.SelectedCellsCountForColumn[cell.Column]++;
                }
            }

            if (cellsToUnselect.Count > 0)
            {
                foreach (var cell in cellsToUnselect)
                {
                    // The counts never go below zero, even when an unselect is reported more than
                    // once.
                    if (this.owner.SelectedCellsCountForColumn[cell.Column] > 0)
                    {
                        this.owner.SelectedCellsCountForColumn[cell.Column]--;    
                    }
                }
            }
        }
    
       internal void UpdateColumIsSelectedState()
        {
            int rowsCount = this.owner.Items.Count;
            foreach (var column in this.owner.Columns)
            {
                // A column is marked selected only when every row has a selected cell in it; a
                // grid with no rows selects no columns.
                if (rowsCount > 0 && this.owner.SelectedCellsCountForColumn[column] == rowsCount)

                {
                    // Selection is suspended so that setting IsSelected here does not start a
                    // column selection of its own.
                    column.ColumnSelectionIsSuspended = true;
                    column.IsSelected = true;
                    column.ColumnSelectionIsSuspended = false;
                }
                else
                {
                    column.ColumnSelectionIsSuspended = true;
                    column.IsSelected = false;
                    column.ColumnSelectionIsSuspended = false;
                }
            }
        }

        private void ClearSelectedCellsCountForColumn()
        {
            if (this.owner.Columns.Count > 0)
            {
                foreach (var column in this.owner.Columns)
                {
                    if (this.owner.SelectedCellsCountForColumn[column] > 0)
                    {
                        this.owner.SelectedCellsCountForColumn[column] = 0;
                        this.UpdateColumIsSelectedState();
                    }
                }
            }
        }
    }
}
