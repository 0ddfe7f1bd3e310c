/*
 * Keeps each column's sorting state and sort index in step with the control's sort descriptors,
 * runs the cell and row commit and validation sequence, routes mouse and touch input to editing or
 * current-cell changes, and tracks whether keyboard focus is inside the control. A sort request
 * rebuilds column states from the descriptors, clears the other columns and applies the requested
 * state, and every sorting path ends by recomputing sort indexes. A commit validates the cell by
 * raising CellValidating, pushing the editor value and raising CellValidated, then ends the cell
 * edit and, when the row is being left, validates and commits the row. The ContainsFocus flag is
 * shared by the mouse, tap and focus handlers and gates the lost-focus walk, which also runs for
 * every parent grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Base class for all controls that represent their data in rows and need columns such as GridView and 
    /// TreeListView. Encapsulates common stuff such as columns and sorting.
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, Telerik.Windows.Data.IWeakEventListener<DataErrorsChangedEventArgs>, Telerik.Windows.Data.IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Sets the SortingState of each bound column without custom sorting from the first
        /// matching descriptor. Columns with no matching descriptor get None, and the sort indexes
        /// are recomputed at the end.
        /// </summary>
        private void UpdateDataColumnSortStatesOnRefresh()
        {
            var boundColumns = this.Columns.OfType<GridViewBoundColumnBase>().Where(c => !c.IsCustomSortingEnabled);

            foreach (var column in boundColumns)
            {
                // Concat puts descriptors that reference the column object ahead of member-name
                // descriptors, so FirstOrDefault prefers a ColumnSortDescriptor when both exist.
                // Any direction other than Ascending maps to Descending below.
                ISortDescriptor sort = this.SortDescriptors.OfType<ColumnSortDescriptor>().Where(sd => sd.Column == column).Cast<ISortDescriptor>().Concat(this.SortDescriptors.OfType<SortDescriptor>().Where(sd => sd.Member == column.GetDataMemberName())).FirstOrDefault();
                if (sort != null)
                {
                    column.SortingState = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
                }
                else
                {
                    column.SortingState = SortingState.None;
                }
            }

            this.UpdateColumnSortIndexes();
        }

        /// <summary>
        /// Does the same for sortable non-bound columns without custom sorting. These are matched
        /// only by a ColumnSortDescriptor that references the column, since no member-name lookup
        /// is done for them.
        /// </summary>
        private void UpdateGridViewColumnSortStatesOnRefresh()
        {
            var gridViewColumns = this.Columns.OfType<GridViewColumn>().Where(c => !c.IsCustomSortingEnabled && !(c is GridViewBoundColumnBase) && c.CanSort());

            foreach (var column in gridViewColumns)
            {
                ISortDescriptor sort = this.SortDescriptors.OfType<ColumnSortDescriptor>().Where(sd => sd.Column == column).Cast<ISortDescriptor>().FirstOrDefault();

                if (sort != null)
                {
                    column.SortingState = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
                }
                else
                {
                    column.SortingState = SortingState.None;
                }
            }

            this.UpdateColumnSortIndexes();
        }

        private void UpdateColumnSortStatesOnRefresh(GridViewSortingEventArgs sortingArgs)
        {
            // Every column except the one being sorted is set to None, whatever descriptors it
            // still has. The sorted column keeps its state, so the caller can assign the new one
            // afterwards.
            var columnsToClear = this.Columns.OfType<GridViewColumn>().Where(c => c != sortingArgs.Column);

            foreach (var column in columnsToClear)
            {
                column.SortingState = SortingState.None;
            }

            this.UpdateColumnSortIndexes();
        }

        /// <summary>
        /// Runs before a sort is applied. For a multi-column sort, the other columns keep their
        /// current states and only the target column's state and the indexes change.
        /// </summary>
        private void UpdateColumnSortStatesOnSort(GridViewSortingEventArgs sortingArgs)
        {
            // This event is called before the sorting starts. If cancel == true,
            // the sorting will not start. We should not update the columns, because the szorting is canceled.
            if (!sortingArgs.Cancel && !sortingArgs.IsMultipleColumnSorting)
            {
                // The states are rebuilt from the current descriptors first, then every other column
                // is cleared. The sorted column's new state is applied last so it is not overwritten.
                this.UpdateDataColumnSortStatesOnRefresh();
                this.UpdateColumnSortStatesOnRefresh(sortingArgs);
            }

            // We should change the column Sorting State when sort is cancelled but 
            // custom new Sorting State is set
            if (!sortingArgs.Cancel || sortingArgs.IsCustomNewSortingStateSet)
            {
                sortingArgs.Column.SortingState = sortingArgs.NewSortingState;
            }

            // The indexes are read from the descriptor list, not from SortingState, so this
            // reflects whatever descriptors exist at this moment.
            this.UpdateColumnSortIndexes();
        }

        /// <summary>
        /// A column's SortingIndex is its position in the ColumnSortDescriptor list. Indexes are
        /// shown only when there are two or more such descriptors and ShowColumnSortIndexes is on;
        /// otherwise every column gets -1. Example: with descriptors for A then B, A gets 0, B gets
        /// 1 and all others get -1. With a single descriptor, even that column gets -1. Member-only
        /// SortDescriptor entries are never counted.
        /// </summary>
        private void UpdateColumnSortIndexes()
        {
            var listOfSortDescriptors = this.SortDescriptors.OfType<ColumnSortDescriptor>().ToList();

            if (listOfSortDescriptors.Count > 1 && this.ShowColumnSortIndexes)
            {
                foreach (var column in this.Columns)
                {
                    var index = listOfSortDescriptors.SingleOrDefault(c => c.Column == column);
                    if (index != null)
                    {
                        column.SortingIndex = listOfSortDescriptors.IndexOf(index);
                    }
                    else
                    {
                        column.SortingIndex = -1;
                    }
                }
            }
            else
            {
                foreach (var column in this.Columns)
                {
                    column.SortingIndex = -1;
                }
            }
        }

        /// <summary>
        /// A property, which indicates whether should the sort indexes be explicitly shown to the user.
        /// </summary>
        public bool ShowColumnSortIndexes
        {
            get
            {
                return this.showColumnSortIndexes;
            }
            set
            {
                // The indexes are recomputed only on a real change, so assigning the same value
                // does no work.
                if (this.showColumnSortIndexes != value)
                {
                    this.showColumnSortIndexes = value;
                    this.UpdateColumnSortIndexes();
                }
            }
        }

        /// <summary>
        /// Gets the row that is in edit mode.
        /// </summary>
        public GridViewRow RowInEditMode
        {
            get
            {
                return this.rowInEditMode;
            }
            // A non-null row puts its item into edit on the Items collection, unless a new item is
            // being added. Assigning null only clears the field and makes no collection call.
            internal set
            {
                rowInEditMode = value;
                if (rowInEditMode != null)
                {
                    object item = rowInEditMode.Item;
                    if (!Items.IsAddingNew)
                    {
                        Items.EditItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to respect the IEditableObject.
        /// </summary>
        public bool ShouldRespectIEditableObject
        {
            get
            {
                return (bool)this.GetValue(ShouldRespectIEditableObjectProperty);
            }
            set
            {
                this.SetValue(ShouldRespectIEditableObjectProperty, value);
            }
        }

        /// <summary>
        /// Pushes the new value to the collection view when one exists. If there is no view yet,
        /// the value is not applied here.
        /// </summary>
        static void OnShouldRespectIEditableObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl control = d as GridViewDataControl;

            if (control != null && control.Items.CollectionView != null)
            {
                control.Items.CollectionView.ShouldRespectIEditableObject = (bool)e.NewValue;
            }
        }

        /// <summary>
        /// Returns true when there is nothing to commit: a null cell, or the control (or a detached
        /// cell) not in edit mode. Returns false if the cell refuses to commit. Otherwise it
        /// validates the cell unless validation already passed, ends the cell edit and, when
        /// isLeavingRow is true, ends the row edit. On success it clears FocusableControls and
        /// flags merged cells for redraw. On failure it returns focus to the editor and marks the
        /// presenter invalid when the cell reports no errors.
        /// </summary>
        internal virtual bool CommitCellEdit(GridViewCell currentCell, bool isLeavingRow)
        {
            bool contentIsValid = true;
            if (currentCell == null)
            {
                return true;
            }

            if (!currentCell.CanCommitEdit())
            {
                return false;
            }

            bool isInEditMode = CalculateIsInEditMode(currentCell);

            if (!isInEditMode)
            {
                return true;
            }

            //// Check for validation before setting IsInEditMode to false.
            if (!currentCell.ValidationPassed && currentCell.IsInEditMode)
            {
                contentIsValid = PerformCellValidation(currentCell);
            }

            if (contentIsValid)
            {
                // Clears the passed flag so the next commit validates the cell again instead of
                // reusing this result.
                currentCell.ValidationPassed = false;
                if (currentCell.IsInEditMode)
                {
                    contentIsValid = PerformCellEditEnded(currentCell);
                }

                if (contentIsValid)
                {
                    if (isLeavingRow)
                    {
                        contentIsValid = contentIsValid && PerformRowEditEnded(currentCell);
                    }
                }
                // FocusableControls is cleared only when cell validation succeeds, even if the
                // later cell or row end step fails.
                this.FocusableControls = null;
            }
            else
            {
                // return the focus to the faulty cell
                ReturnFocusToInvalidCell(currentCell);
                if (!currentCell.HasErrors())
                {
                    currentCell.EditorPresenter.IsContentValid = false;
                }
            }

            if (contentIsValid)
                this.RedrawMergedCells = true;

            return contentIsValid;
        }

        /// <summary>
        /// Prefers the owning control's edit flag. The cell's own flag is used only when the cell
        /// has no parent control.
        /// </summary>
        private static bool CalculateIsInEditMode(GridViewCell currentCell)
        {
            GridViewDataControl currentDataControl = currentCell.ParentDataControl;
            if (currentDataControl != null)
            {
                return currentDataControl.IsInEditMode;
            }

            return currentCell.IsInEditMode;
        }

        /// <summary>
        /// Raises CellEditEnded with Commit and resets the change flag only when the cell is valid.
        /// An invalid cell instead marks its row as having invalid cells and pulls focus back to
        /// its editor.
        /// </summary>
        private static bool PerformCellEditEnded(GridViewCell currentCell)
        {
            bool isValid = currentCell.IsValid;
            if (isValid)
            {
                currentCell.RaiseCellEditEndedEvent(GridViewEditAction.Commit);
                currentCell.CellValueIsChanged = false;
            }
            else
            {
                SetIsContentValidToRow(currentCell.ParentRow as GridViewRow, false);
                ReturnFocusToInvalidCell(currentCell);
            }

            return isValid;
        }

        /// <summary>
        /// Validates the row and, if it is valid, leaves edit mode and commits; the commit result
        /// becomes the return value. If this fails while the control's mode includes InEditMode and
        /// row validation passed, focus goes back to an editable cell, or the row is committed
        /// anyway when that cell's column does not validate in edit mode. If row validation itself
        /// failed, false is returned without moving focus. When the control's mode lacks
        /// InEditMode, the row is always committed and reported valid.
        /// </summary>
        private bool PerformRowEditEnded(GridViewCell currentCell)
        {
            bool isValid = true;
            GridViewRow currentRow = currentCell.ParentRow as GridViewRow;
            if (currentRow != null)
            {
                // Keeps the row validation result from before the commit, so the later branch can
                // tell a row validation failure from a commit failure.
                bool isValidCached = PerformRowValidation(currentRow);

                isValid = currentRow.IsValid;
                if (isValid)
                {
                    currentRow.SetOutOfEditMode();
                    isValid = this.CommitCurrentEdit(currentRow);
                }

                GridViewCell cellToFocus = currentCell;
                if (!isValid)
                {
                    if (this.ValidatesOnDataErrors.IsGridViewValidationModeSet(GridViewValidationMode.InEditMode))
                    {
                        if (isValidCached)
                        {
                            // If the current cell's column cannot edit this item, the first cell
                            // in the row whose column can edit it is chosen, falling back to the
                            // current cell.
                            if (!currentCell.Column.CanEdit(currentCell.DataContext) && currentRow.Cells.Count > 0)
                            {
                                cellToFocus = currentRow.Cells.OfType<GridViewCell>().FirstOrDefault(c => c.Column.CanEdit(currentCell.DataContext)) ?? currentCell;
                            }

                            //// if the cell has DataColumn defined, check for possible ValidationRules or ValidationMode set to the column.

                            bool allowFocus = true;

                            if (cellToFocus.DataColumn != null && !cellToFocus.DataColumn.GetEffectiveValidationMode().IsGridViewValidationModeSet(GridViewValidationMode.InEditMode))
                            {
                                allowFocus = false;
                                ////If ValidationMode for the GridViewDataColumn is not set or is different from sender.ValidatesOnDataErrors 
                                //// or there are no ValidationRules set for the source property of the column, the IEditableObject will not return errors
                                //// so just EndEdit and IsValid will be true.

                                currentRow.SetOutOfEditMode();
                                this.CommitCurrentEdit(currentRow);

                                isValid = true;
                            }

                            // BeginEdit is skipped for a cell already in edit mode, so its editor
                            // is not re-entered.
                            if (allowFocus && !cellToFocus.IsInEditMode)
                            {
                                cellToFocus.SetFocus();
                                BeginEdit(cellToFocus);
                            }
                        }
                    }
                    else
                    {
                        currentRow.SetOutOfEditMode();
                        this.CommitCurrentEdit(currentRow);
                        isValid = true;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// HasInvalidCells is stored as the inverse of isValid; a null row is ignored.
        /// </summary>
        internal static void SetIsContentValidToRow(GridViewRow parentRow, bool isValid)
        {
            if (parentRow != null)
            {
                parentRow.HasInvalidCells = !isValid;
            }
        }

        /// <summary>
        /// Compares the currently focused element with the cell's editor content. When they differ,
        /// a Focus call is queued on the cell's dispatcher, so it runs later, outside the current
        /// call. If the editor content is not a UIElement, nothing is focused.
        /// </summary>
        internal static void ReturnFocusToInvalidCell(GridViewCell cell)
        {
            UIElement elementToFocus = cell.EditorPresenter.Content as UIElement;
            object focusedElement = FocusManagerHelper.GetFocusedElement(cell);
            if (focusedElement != elementToFocus)
            {
                //// Focus is lost from the invalid cell. Make it focused again.
                cell.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (elementToFocus != null)
                            {
                                elementToFocus.Focus();
                            }
                        }));
            }
        }

        internal bool IsTabNavigation { get; set; }

        /// <summary>
        /// Cells not in edit mode count as valid without raising any events.
        /// </summary>
        internal static bool PerformCellValidation(GridViewCell cell)
        {
            if (!cell.IsInEditMode)
            {
                return true;
            }

            return ValidateCell(cell);
        }

        /// <summary>
        /// Validates in two stages. First it raises CellValidating and copies the handler's verdict
        /// and message onto the editor presenter and the cell; an invalid result returns at once,
        /// without CellValidated. A valid result pushes the editor value to the source when needed,
        /// then, if the column validates in edit mode, treats any data errors as invalid. Last,
        /// CellValidated is raised and the states are updated unless a handler marked it handled.
        /// </summary>
        private static bool ValidateCell(GridViewCell cell)
        {
            GridViewCellValidatingEventArgs validatingArgs = GridViewDataControl.RaiseCellValidatingEvent(cell);

            bool valid = validatingArgs.IsValid;
            cell.EditorPresenter.IsContentValid = valid;
            cell.EditorPresenter.ErrorMessage = valid ? null : validatingArgs.ErrorMessage;
            cell.EditorPresenter.ChangeVisualState();
            cell.IsValid = valid;

            IList<string> errors = null;
            if (valid)
            {
                // if the cell has no column or has EditTemplate (rely only on events also) 
                // or cell column has no ValidationRules present (both System and Custom) then the DataContext property cannot be set
                // and in this case the EndOfEdit needs to be forced here
                var forcePush = false;
                if (cell.Column != null && cell.Column.CellEditTemplate != null)
                {
                    forcePush = true;
                }

                var newValueFromEditor = GetNewValueFromCellEditor(cell);
                // The |= keeps a change recorded earlier. Example: OldValue 5 and editor value 7
                // set the flag and force a push. A later call with an editor value of 5 still
                // pushes, because the flag stays set.
                cell.CellValueIsChanged |= !Object.Equals(cell.OldValue, newValueFromEditor);

                if (!forcePush && cell.CellValueIsChanged)
                {
                    forcePush = true;
                }

                if (forcePush)
                {
                    // The push returns the errors reported while updating the source, which are
                    // reused below instead of being queried again.
                    errors = cell.UpdateSourceWithEditorValue();
                }
            }
            else
            {
                // If we get to here, the ErrorMessage must be set at this point
                return valid;
            }

            var results = new GridViewCellValidationResult();
            if (cell.DataColumn != null && cell.DataColumn.GetEffectiveValidationMode().IsGridViewValidationModeSet(GridViewValidationMode.InEditMode))
            {
                if (errors == null)
                {
                    errors = cell.GetDataErrors();
                }

                if (errors != null && errors.Count > 0)
                {
                    // Multiple errors become one message with one error per line, for example "A"
                    // and "B" become "A", a newline, then "B".
                    string error = String.Join(Environment.NewLine, errors.Select(r => r).ToArray());

                    results.ErrorMessage = error;
                    results.PropertyName = cell.DataColumn.GetDataMemberName();

                    // The presenter message is replaced only when HasErrors returns false for the
                    // cell.
                    if (!cell.HasErrors())
                    {
                        cell.EditorPresenter.ErrorMessage = error;
                    }

                    valid = false;
                }
            }

            GridViewCellValidatedEventArgs validatedArgs = new GridViewCellValidatedEventArgs(GridViewDataControl.CellValidatedEvent, results, cell, cell.EditorPresenter.Content);
            if (cell.ParentDataControl != null)
            {
                cell.ParentDataControl.RaiseEvent(validatedArgs);
            }

            // A handler that marks CellValidated as handled takes over: the cell errors, the row
            // flag and the tooltips are then left unchanged.
            if (!validatedArgs.Handled)
            {
                GridViewDataControl.UpdateCellAndRowValidationStates(valid, cell, results);
            }

            return valid;
        }

        /// <summary>
        /// On success it clears the cell errors. When the control validates in edit mode, it
        /// recomputes the row's invalid flag from every cell in the row, and once the row is valid
        /// it restores each cell's original tooltip. On failure it stores the message on the cell
        /// and shows it as the cell's tooltip.
        /// </summary>
        private static void UpdateCellAndRowValidationStates(bool contentIsValid, GridViewCell cell, GridViewCellValidationResult validationResult)
        {
            var row = cell.ParentRow as GridViewRow;

            if (contentIsValid)
            {
                cell.Errors = null;

                if (cell.ParentDataControl != null && row != null && cell.ParentDataControl.ValidatesOnDataErrors.IsGridViewValidationModeSet(GridViewValidationMode.InEditMode))
                {
                    row.HasInvalidCells = row.Cells.OfType<GridViewCell>().Any(c => !c.IsValid);
                }

                if (row != null && row.IsValid)
                {
                    foreach (GridViewCell visibleCell in row.Cells.OfType<GridViewCell>())
                    {
                        visibleCell.RestoreOriginalToolTip();
                    }
                }
            }
            else
            {
                cell.CellErrorMessage = validationResult.ErrorMessage;
                System.Windows.Controls.ToolTipService.SetToolTip(cell, validationResult.ErrorMessage);
            }
        }

        /// <summary>
        /// The args carry the old value, the new editor value and the editing element. They are
        /// raised on the parent control only when the cell has one, and a handler's invalid verdict
        /// moves focus to the cell.
        /// </summary>
        private static GridViewCellValidatingEventArgs RaiseCellValidatingEvent(GridViewCell cell)
        {
            object val = GetNewValueFromCellEditor(cell);

            GridViewCellValidatingEventArgs args = new GridViewCellValidatingEventArgs(cell, cell.ParentRow, GridViewDataControl.CellValidatingEvent, cell.OldValue, val);
            args.EditingElement = cell.GetEditingElement();
            if (cell.ParentDataControl != null)
            {
                cell.ParentDataControl.RaiseEvent(args);
            }

            if (!args.IsValid)
            {
                cell.SetFocus();
            }

            return args;
        }

        /// <summary>
        /// Returns null for a cell not in edit mode. Otherwise it tries the converting read first
        /// and falls back to the editor's raw new value when conversion fails.
        /// </summary>
        private static object GetNewValueFromCellEditor(GridViewCell cell)
        {
            object val = null;

            if (cell.IsInEditMode && !cell.TryConvertValueFromEditor(out val))
            {
                val = cell.GetNewValueFromEditor();
            }

            return val;
        }

        /// <summary>
        /// A missing target cell or a missing current cell counts as leaving the row, so callers
        /// also run the row commit in those cases.
        /// </summary>
        private bool LeavingRow(GridViewCellBase cell)
        {
            if (cell == null || this.CurrentCell == null)
                return true;

            if (!GridViewRow.AreRowsTheSame(cell.ParentRow, this.CurrentCell.ParentRow))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The chained assignments keep the cell info and the visual cell in agreement. With
        /// CellClick the merged cell enters edit mode and becomes the current merged cell info, but
        /// is not marked current. With CurrentCellClick on an already current cell it enters edit
        /// mode, and the flag is set for the next current-cell change. Otherwise the flag is set
        /// and the cell becomes current only if TrySetCurrentMergedCell succeeds.
        /// </summary>
        internal static void OnMergedCellMouseDown(GridViewMergedCell cell)
        {
            GridViewEditTriggers triggers = cell.ParentDataControl.EditTriggers;

            if (triggers.IsGridViewEditTriggerSet(GridViewEditTriggers.CellClick))
            {
                cell.CellInfo.IsInEditMode = cell.IsInEditMode = true;
                cell.ParentDataControl.CurrentMergedCellInfo = cell.CellInfo;
                cell.CellInfo.IsCurrent = cell.IsCurrent = false;
            }
            else
            {
                bool isCurrentFire = cell.IsCurrent && triggers.IsGridViewEditTriggerSet(GridViewEditTriggers.CurrentCellClick);

                if (isCurrentFire)
                {
                    cell.CellInfo.IsInEditMode = cell.IsInEditMode = true;
                    cell.ParentDataControl.ShouldSetCurrentMergedCellOnCurrentCellChanged = true;
                    cell.CellInfo.IsCurrent = cell.IsCurrent = false;
                }
                else
                {
                    cell.ParentDataControl.ShouldSetCurrentMergedCellOnCurrentCellChanged = true;
                    if (cell.ParentDataControl.TrySetCurrentMergedCell(cell.CellInfo))
                    {
                        cell.CellInfo.IsCurrent = cell.IsCurrent = true;
                        cell.ParentDataControl.CurrentMergedCellInfo = cell.CellInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Checks in order: the CellClick trigger, a click inside the row being edited, and
        /// CurrentCellClick on the current cell; each begins editing and marks the event handled.
        /// If none apply, the cell becomes current only when the control is not editing, so a click
        /// on another row during an edit changes nothing here.
        /// </summary>
        internal void OnCellMouseDown(GridViewCell cell, MouseButtonEventArgs args)
        {
            this.ContainsFocus = true;
            GridViewEditTriggers triggers = cell.GetEffectiveEditTriggers();

            if (triggers.IsGridViewEditTriggerSet(GridViewEditTriggers.CellClick))
            {
                BeginEdit(cell, args);
                GridViewDataControl.SetArgsAsHandled(args);
                return;
            }
            
            if (this.CurrentCell != null && !this.LeavingRow(cell) && this.IsInEditMode)
            {
                this.BeginEdit(cell, args);
                GridViewDataControl.SetArgsAsHandled(args);
                return;
            }

            bool isCurrentFire = cell.IsCurrent && triggers.IsGridViewEditTriggerSet(GridViewEditTriggers.CurrentCellClick);

            if (isCurrentFire)
            {
                this.BeginEdit(cell, args);
                GridViewDataControl.SetArgsAsHandled(args);
                return;
            }

            if (!this.IsInEditMode)
            {
                cell.IsCurrent = true;
            }
        }

        /// <summary>
        /// Follows the same decision order as a mouse click, for touch input, without event args to
        /// mark handled.
        /// </summary>
        internal void OnTapDown(GridViewCell cell, Point position, int tapCount)
        {
            this.ContainsFocus = true;

            GridViewEditTriggers triggers = cell.GetEffectiveEditTriggers();

            if (triggers.IsGridViewEditTriggerSet(GridViewEditTriggers.CellClick))
            {
                this.BeginEdit(cell);
                return;
            }

            if (this.CurrentCell != null && !this.LeavingRow(cell) && this.IsInEditMode)
            {
                this.BeginEdit(cell);
                return;
            }

            bool isCurrentFire = cell.IsCurrent && triggers.IsGridViewEditTriggerSet(GridViewEditTriggers.CurrentCellClick);

            if (isCurrentFire)
            {
                this.BeginEdit(cell);
                return;
            }

            if (!this.IsInEditMode)
            {
                cell.IsCurrent = true;
            }
        }

        private static void SetArgsAsHandled(MouseButtonEventArgs args)
        {
            if (args != null)
            {
                args.Handled = true;
            }
        }

        /// <summary>
        /// The row commit runs only when the target cell is in a different row from the current
        /// cell. The result is also kept in the contentIsValid field.
        /// </summary>
        internal bool CanCellBecomeCurrent(GridViewCell cell)
        {
            this.contentIsValid = this.CommitCellEdit(this.CurrentCell, this.LeavingRow(cell));
           
            return this.contentIsValid;
        }

        /// <summary>
        /// On entering edit mode the cell becomes current, and OldValue is captured from the item's
        /// property when the column exposes one, else from the cell's value. ValidateCell later
        /// compares OldValue with the editor value to detect a change. The parent row is cast
        /// directly and marked as editing. Both entering and leaving refresh the visual state and
        /// swap the editor.
        /// </summary>
        internal void OnCellEditModeChanged(GridViewCell cell, bool newIsInEditMode)
        {
            if (newIsInEditMode)
            {
                this.CurrentCellInfo = new GridViewCellInfo(cell);

                if (cell.DataColumn != null && cell.DataColumn.ItemPropertyInfo != null)
                {
                    cell.OldValue = cell.DataColumn.ItemPropertyInfo.GetValue(cell.DataContext);
                }
                else
                {
                    cell.OldValue = cell.Value;
                }

                ((GridViewRow)cell.ParentRow).IsInEditMode = true;
            }

            cell.ChangeVisualState(false);
            cell.ToggleEditor();
        }

        internal bool ContainsFocus
        {
            get
            {
                return this.containsFocus;
            }
            set
            {
                // Selected rows are redrawn only when the flag actually changes, since their
                // visual state depends on it.
                if (this.containsFocus != value)
                {
                    this.containsFocus = value;
                    this.ChangeVisualStatesOffAllSelectedRows();
                }
            }
        }

        private void ChangeVisualStatesOffAllSelectedRows()
        {
            foreach (GridViewRow row in this.ChildrenOfType<GridViewRow>().Where(r => r.IsSelected))
            {
                row.ChangeVisualState(false);
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            HandleLostFocus();
            
            base.OnLostFocus(e);
        }

        internal void HandleLostFocus()
        {
            HandleLostFocus(null);    
        }

        /// <summary>
        /// Does nothing unless the control believes it has focus. It walks up from the focused
        /// element, using the visual parent and falling back to FrameworkElement.Parent when none
        /// is found or GetParent throws. If the walk reaches this control, focus is still within it
        /// and nothing is done. If the walk ends without meeting it, including when nothing is
        /// focused, PerformLostFocus runs. The same element is then checked against each ancestor
        /// grid from GetParents.
        /// </summary>
        internal void HandleLostFocus(DependencyObject focusedDependencyObject)
        {
            if (this.ContainsFocus)
            {
                bool isFocusInside = true;

                if (focusedDependencyObject == null)
                {
                    focusedDependencyObject = FocusManagerHelper.GetFocusedElement(this) as DependencyObject;
                }

                var current = focusedDependencyObject;

                while (current != null)
                {
                    if (current == this)
                    {
                        isFocusInside = false;
                        break;
                    }

                    DependencyObject parent = null;

                    try
                    {
                        parent = VisualTreeHelper.GetParent(current);
                    }
                    catch (InvalidOperationException)
                    {
                    }

                    // if this is some sort of custom element in the VisualTree, use its Parent property to go up the visual tree
                    if (parent == null)
                    {
                        var fW = current as FrameworkElement;
                        if (fW != null)
                        {
                            parent = fW.Parent;
                        }
                    }

                    current = parent;
                }

                if (isFocusInside)
                {
                    this.PerformLostFocus();
                }

                // Go through all parent grids in case focus moved from a grid nested inside another grid.
                var parentTreeItems = this.GetParents().OfType<GridViewDataControl>().ToList();
                foreach(var parentTreeItem in parentTreeItems)
                {
                    parentTreeItem.HandleLostFocus(focusedDependencyObject);
                }

                
            }
        }

        /// <summary>
        /// A pending edit is handed to the current cell before the flag is cleared, so the cell can
        /// act while the grid still counts as focused.
        /// </summary>
        private void PerformLostFocus()
        {
            if (this.HasPendingEdit && this.CurrentCell != null)
            {
                this.CurrentCell.HandlePendingEditOnLostFocus();
            }

            this.ContainsFocus = false;
        }

        /// <summary>
        /// A TabNavigation value of Once on this control means focus is entering an edit template.
        /// On first gaining focus, when not grouping, a missing current cell is replaced by the
        /// first enabled cell of the first row; an existing one is focused only in the Once case.
        /// When the control already has focus, only the Once case moves focus to the current cell.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            bool isIntoEditTemplate = (KeyboardNavigationMode)this.GetValue(KeyboardNavigation.TabNavigationProperty) == KeyboardNavigationMode.Once;

            if (this.ContainsFocus == false)
            {
                this.ContainsFocus = true;

                if (this.IsGrouping == false)
                {
                    if (this.CurrentCell == null)
                    {
                        this.SetCurrentCellAndFocus();
                    }
                    else if (isIntoEditTemplate)
                    {
                        this.CurrentCell.Focus();
                    }
                }
            }
            else if (this.CurrentCell != null)
            {
                if (isIntoEditTemplate)
                {
                    this.CurrentCell.Focus();
                }
            }

            base.OnGotFocus(e);
        }

        private void SetCurrentCellAndFocus()
        {
            this.MakeFirstCellCurrent();

            // The control itself is focused only when focus is not already inside it, so a focused
            // inner element keeps focus.
            if (!GridViewCell.FocusIsInElement(this))
            {
                this.Focus();
            }
        }

        /// <summary>
        /// The flag is cleared before the edit ends. ActionOnLostFocus then decides between
        /// committing, cancelling the whole row, or leaving the edit open.
        /// </summary>
        internal void PerformLostFocusAction()
        {
            this.ContainsFocus = false;
            this.EndEditAccordingToLostFocusAction();
        }

        private void EndEditAccordingToLostFocusAction()
        {
            switch (this.ActionOnLostFocus)
            {
                case ActionOnLostFocus.CommitEdit:
                    this.CommitEdit();
                    break;
                case ActionOnLostFocus.CancelEdit:
                    this.CancelEdit(GridViewEditingUnit.Row);
                    break;
                case ActionOnLostFocus.None:
                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing when there are no items or when no row container is returned for index 0.
        /// </summary>
        private void MakeFirstCellCurrent()
        {
            if (this.Items.Count > 0)
            {
                GridViewRow row = this.GetRowFromIndex(0);

                if (row != null)
                {
                    row.MakeFirstEnabledCellCurrent();
                }
            }
        }

        /// <summary>
        /// IsCurrent is read again after assigning it, so edit mode is entered only if the cell
        /// actually became current.
        /// </summary>
        internal static void SwitchCellToEditMode(GridViewCell cell)
        {
            if (!cell.IsCurrent)
            {
                cell.IsCurrent = true;
            }

            if (cell.IsCurrent)
            {
                cell.IsInEditMode = true;
            }
        }

        /// <summary>
        /// Returns the union of None, CellClick, CurrentCellClick, F2 and TextInput.
        /// </summary>
        internal static GridViewEditTriggers GetAllTriggers()
        {
            GridViewEditTriggers triggers =
                GridViewEditTriggers.None |
                GridViewEditTriggers.CellClick |
                GridViewEditTriggers.CurrentCellClick |
                GridViewEditTriggers.F2 |
                GridViewEditTriggers.TextInput;

            return triggers;
        }
    }
}
