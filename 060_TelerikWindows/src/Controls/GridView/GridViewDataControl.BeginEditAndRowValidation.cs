/*
 * Puts the grid's cells into edit mode and validates a row when its edit ends. The public
 * BeginEdit overloads pick an item and a column, then either start editing directly or scroll the
 * row into view asynchronously and start editing in a callback. The cell-level BeginEdit raises
 * the cancellable BeginningEdit event, saves the routed input args and a snapshot of the row's old
 * values, and switches the cell to edit mode. That snapshot, currentlyEditedRowOldValues, is taken
 * once per row edit and is later handed to RowValidating. Row validation runs cell validation,
 * RowValidating, invalid-column checks, optional data-annotation checks and RowValidated, then
 * either marks the row and its cells invalid or restores their tooltips.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections;
using System.Windows.Threading;
using System.Windows.Input;
using Telerik.Windows.Data;
using System.ComponentModel;
using Telerik.Windows.Automation.Peers;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.Data;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        #region Editing

        /// <summary>
        /// Returns the current column if it can edit the item, otherwise the first column that is
        /// visible and can edit it, or null. The item comes from Items.CurrentItem when Items
        /// exists, else from the control's CurrentItem. Example: the current column is read-only,
        /// column A is hidden and column B is visible and editable, so B is returned.
        /// </summary>
        internal GridViewColumn GetFirstEditableColumn()
        {
            GridViewColumn columnToEdit = null;
            object item = this.Items != null ? this.Items.CurrentItem : this.CurrentItem;

            if (this.CurrentColumn != null && this.CurrentColumn.CanEdit(item))
            {
                columnToEdit = this.CurrentColumn;
            }
            else
            {
                var columns = this.Columns.Cast<GridViewColumn>();
                // With no columns at all, the result stays null.
                if (columns.Count() > 0)
                {
                    columnToEdit = columns.Cast<GridViewColumn>().FirstOrDefault(c => c.CanEdit(item) && c.IsVisible);
                }
            }

            return columnToEdit;
        }

        /// <summary>
        /// Event raised right before BeginEdit() is called.
        /// </summary>
        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparingCellForEdit
        {
            // Handlers are stored in a private delegate field and are invoked by
            // RaisePreparingCellForEdit.
            add
            {
                this.preparingCellForEditEvent += value;
            }
            remove
            {
                this.preparingCellForEditEvent -= value;
            }
        }

        /// <summary>
        ///  Event raised when a cell/row enter edit mode.
        /// </summary>
        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparedCellForEdit
        {
            // Handlers are stored in a private delegate field and are invoked by
            // RaisePreparedCellForEdit.
            add
            {
                this.preparedCellForEditEvent += value;
            }
            remove
            {
                this.preparedCellForEditEvent -= value;
            }
        }

        internal void RaisePreparedCellForEdit(GridViewPreparingCellForEditEventArgs preparingCellForEditEventArgs)
        {
            // With no subscribers nothing is raised.
            if (this.preparedCellForEditEvent != null)
            {
                this.preparedCellForEditEvent(this, preparingCellForEditEventArgs);
            }
        }

        internal GridViewPreparingCellForEditEventArgs RaisePreparingCellForEdit(FrameworkElement editingElement)
        {
            // The args carry the routed input that editingEventArgs holds, which the cell-level
            // BeginEdit stores before it switches the cell, so handlers can see what started the
            // edit.
            var preparingCellForEditEventArgs = new GridViewPreparingCellForEditEventArgs(this.CurrentColumn, this.RowInEditMode, editingElement, this.editingEventArgs);
            if (this.preparingCellForEditEvent != null)
            {
                this.preparingCellForEditEvent(this, preparingCellForEditEventArgs);
            }

            // The args are returned even with no subscribers, so the caller can read any changes a
            // handler made.
            return preparingCellForEditEventArgs;
        }

        /// <summary>
        /// Force enter edit mode for the <see cref="CurrentCell"/> (if there is one).
        /// </summary>
        public bool BeginEdit()
        {
            GridViewEditTriggers editTriggers = GetAllTriggers();
            // The private overload goes ahead only when these triggers are not None.
            return this.BeginEdit(editTriggers);
        }

        /// <summary>
        /// Force enter edit mode for the <see cref="CurrentCell"/> (if there is one).
        /// </summary>
        public bool BeginEdit(RoutedEventArgs editEventArgs)
        {
            // A current merged cell that is not yet editing is switched to edit mode and no longer
            // marked current; false is returned because no regular cell entered edit mode.
            if (this.CurrentMergedCell != null && !this.CurrentMergedCell.IsInEditMode)
            {
                this.CurrentMergedCell.IsCurrent = false;
                this.CurrentMergedCell.IsInEditMode = true;
                return false;
            }

            if (this.CurrentCell != null)
            {
                var result = this.BeginEdit(this.CurrentCell, editEventArgs);
                // After a regular cell edit attempt, the current merged cell info, if any, is also
                // flagged as editing, whatever the result was.
                if (this.CurrentMergedCellInfo != null)
                {
                    this.CurrentMergedCellInfo.IsCurrent = false;
                    this.CurrentMergedCellInfo.IsInEditMode = true;
                }
                return result;
            }

            return false;
        }

        /// <summary>
        /// The item is taken, in order of priority, from CurrentCellInfo, then CurrentItem, then
        /// SelectedItem. The returned IsInEditMode can still be false right after the call, because
        /// for ordinary rows editing starts only after asynchronous scrolling.
        /// </summary>
        private bool BeginEdit(GridViewEditTriggers editTrigger)
        {
            object item = null;

            if (this.CurrentCellInfo != null)
            {
                item = this.CurrentCellInfo.Item;
            }
            else if (this.CurrentItem != null)
            {
                item = this.CurrentItem;
            }
            else if (this.SelectedItem != null)
            {
                item = this.SelectedItem;
            }

            if (editTrigger != GridViewEditTriggers.None)
            {
                this.BeginEdit(item);
                return this.IsInEditMode;
            }
            return false;
        }

        private void BeginEdit(object item)
        {
            // A null item means nothing happens.
            if (item != null)
            {
                var columnToEdit = this.GetFirstEditableColumn();
                bool isInEditMode = this.CurrentCell != null ? this.CurrentCell.IsInEditMode : this.IsInEditMode;
                // Editing is already active when the current cell, or, with no current cell, the
                // control itself, reports edit mode, and then no new edit is started.
                if (!isInEditMode)
                {
                    if (columnToEdit != null)
                    {
                        var gvnRow = this.RowInEditMode as GridViewNewRow;
                        // A new row that is already editing is realized, so it can move editing to
                        // the chosen column at once.
                        if (gvnRow != null && gvnRow.IsInEditMode)
                        {
                            gvnRow.BeginEditByColumn(columnToEdit);
                        }
                        else
                        {
                            // Other rows may not have a container yet, so editing starts in this
                            // callback once ScrollIntoViewAsync has brought the row into view;
                            // containers that are not GridViewRow are ignored.
                            Action<FrameworkElement> beginEditDelegate = (f) =>
                                {
                                    var dataRow = f as GridViewRow;
                                    if (dataRow != null)
                                    {
                                        dataRow.BeginEditByColumn(columnToEdit);
                                    }
                                };

                            this.ScrollIntoViewAsync(item, columnToEdit, beginEditDelegate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the routed args of the input that started the current edit; the cell-level
        /// BeginEdit sets it and RaisePreparingCellForEdit reads it.
        /// </summary>
        internal RoutedEventArgs EditingEventArgs 
        { 
            get
            {
                return this.editingEventArgs;
            }
            set
            {
                if (this.editingEventArgs != value)
                {
                    this.editingEventArgs = value;
                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload with no routed input, so the F2 check there cannot
        /// refuse the edit.
        /// </summary>
        internal virtual bool BeginEdit(GridViewCell gridViewCell)
        {
            return this.BeginEdit(gridViewCell, null);
        }

        internal bool BeginEdit(GridViewCell gridViewCell, RoutedEventArgs editEventArgs)
        {
            // Null, already editing or disabled cells are refused without touching CurrentCellInfo
            // or FocusableControls.
            if (gridViewCell == null || gridViewCell.IsInEditMode || !gridViewCell.IsEnabled)
            {
                return false;
            }

            // The tooltip cache is prepared before editing so the cell's original tooltip can
            // later be restored by RestoreOriginalToolTip.
            if (gridViewCell.ToolTipCache == null)
            {
                gridViewCell.PrepareCellToolTip();
            }

            var dataControl = gridViewCell.ParentDataControl;

            // The cell is made current first; editing continues only if it still matches
            // CurrentCellInfo after that assignment.
            CurrentCellInfo = new GridViewCellInfo(gridViewCell);

            if (gridViewCell != null && GridViewCell.AreCellsTheSame(gridViewCell, CurrentCellInfo))
            {
                KeyEventArgs keyEventArgs = editEventArgs as KeyEventArgs;
                // An F2 key press is refused when the cell's effective edit triggers do not
                // include F2.
                if (keyEventArgs != null && keyEventArgs.Key == Key.F2 && !gridViewCell.GetEffectiveEditTriggers().IsGridViewEditTriggerSet(GridViewEditTriggers.F2))
                {
                    return false;
                }

                // A column that cannot edit the cell's data item leaves the cell current and
                // focused but not editing, so the method returns false.
                if (gridViewCell.Column != null && gridViewCell.Column.CanEdit(gridViewCell.DataContext))
                {
                    GridViewBeginningEditRoutedEventArgs beginningEditArgs = new GridViewBeginningEditRoutedEventArgs(gridViewCell, gridViewCell.ParentRow, BeginningEditEvent);

                    if (dataControl != null)
                    {
                        dataControl.RaiseEvent(beginningEditArgs);
                    }

                    // A handler that sets Cancel stops editing before any old values or input args
                    // are saved.
                    if (beginningEditArgs.Cancel)
                    {
                        return false;
                    }

                    if (dataControl != null && gridViewCell.ParentRow != null)
                    {
                        GridViewRow parentRow = gridViewCell.ParentRow as GridViewRow;
                        // The snapshot is taken only while the field is null, so moving between
                        // cells of the same row keeps the values from before the first cell edit.
                        // RowValidating later receives these as the old values.
                        if (parentRow != null && this.currentlyEditedRowOldValues == null)
                        {
                            this.currentlyEditedRowOldValues = GenerateValuesDictionary(parentRow.DataContext, dataControl.Columns);
                        }

                        // Caches the row's tooltip before editing unless it is an error tooltip.
                        PersistRowToolTip(parentRow);
                    }

                    // Stored before the switch so the PreparingCellForEdit args built during the
                    // switch carry the triggering input.
                    this.editingEventArgs = editEventArgs;
                    SwitchCellToEditMode(gridViewCell);

                    // A cell that was invalid is flagged as changed, then reset to valid for the
                    // new edit session.
                    if (!gridViewCell.IsValid)
                    {
                        gridViewCell.CellValueIsChanged = true;
                    }
                    gridViewCell.IsValid = true;
                }
                else
                {
                    gridViewCell.IsCurrent = true;
                    gridViewCell.SetFocus();
                }

                this.SuggestCommandRequery();
            }

            // FocusableControls is cleared after every attempt that gets past the first checks,
            // whether or not editing started.
            this.FocusableControls = null;
            if (gridViewCell == null)
            {
                return false;
            }

            return gridViewCell.IsInEditMode;
        }

        /// <summary>
        /// Generates dictionary with the property path and its values.
        /// </summary>
        /// <param name="dataContext">Data item</param>
        /// <returns>Dictionary with property path as key and data item value as value</returns>
        internal static Dictionary<string, object> GenerateValuesDictionary(object dataContext, IEnumerable<GridViewColumn> columns)
        {
            var result = new Dictionary<string, object>();

            foreach (var column in columns)
            {
                var boundColumn = column as GridViewBoundColumnBase;
                if (boundColumn != null)
                {
                    if (boundColumn.ItemPropertyInfo != null)
                    {
                        if (!result.ContainsKey(boundColumn.ItemPropertyInfo.Name))
                        {
                            result.Add(boundColumn.ItemPropertyInfo.Name, boundColumn.ItemPropertyInfo.GetValue(dataContext));
                        }
                    }
                    else
                    {
                        var itemValue = boundColumn.GetValueForItem(dataContext);

                        if (boundColumn.DataMemberBinding != null)
                        {
                            var bindingPath = boundColumn.DataMemberBinding.Path;
                            if (bindingPath != null)
                            {
                                if (!result.ContainsKey(bindingPath.Path))
                                {
                                    result.Add(bindingPath.Path, itemValue);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Called when a Commit is issued through Keyboard or a programmatic call to one of the CommitEdit methods.
        /// </summary>
        /// <param name="gridViewRow">Parent row of commiting cell.</param>
        /// <returns>True if commit is successful, false otherwise.</returns>
        public virtual bool CommitRowEdit(GridViewRow gridViewRow)
        {
            if (gridViewRow == null)
            {
                return false;
            }

            if (this.CurrentCell != null)
            {
                return this.CommitCellEdit(this.CurrentCell, true);
            }

            if (gridViewRow.Cells.Count == 0)
            {
                return true;
            }

            foreach (GridViewCell cell in gridViewRow.Cells)
            {
                if (cell.IsInEditMode)
                {
                    return this.CommitCellEdit(cell, true);
                }
            }

            return false;
        }

        /// <summary>
        /// Commit current edit operation.
        /// </summary>
        private bool CommitCurrentEdit(GridViewRow gridViewRow)
        {
            var gridViewDataControl = gridViewRow.GridViewDataControl;
            object item;
            GridViewEditOperationType editOperationType;
            DataErrorEventArgs dataErrorEventArgs;
            try
            {
                // The item is read before the commit calls and is the one passed to the edit-ended
                // event.
                item = gridViewRow.Item;
                editOperationType = GridViewEditOperationType.Edit;

                if (this.Items.IsAddingNew)
                {
                    this.Items.CommitNew();
                    editOperationType = GridViewEditOperationType.Insert;
                }

                if (this.Items.IsEditingItem)
                {
                    this.Items.CommitEdit();
                }

                if (gridViewRow is GridViewNewRow)
                {
                    editOperationType = GridViewEditOperationType.Insert;
                    RefreshNewRowContent(gridViewRow);
                }

                RaiseRowEditEndedEventAndUpdateGridState(gridViewRow, item, GridViewEditAction.Commit, editOperationType, gridViewDataControl);

                foreach (GridViewBoundColumnBase column in this.Columns.OfType<GridViewBoundColumnBase>())
                {
                    column.ClearOldItemReference();
                }

                return true;
            }
            catch (Exception ex)
            {
                if (gridViewDataControl != null)
                {
                    dataErrorEventArgs = new DataErrorEventArgs(DataErrorEvent, ex, gridViewRow);
                    dataErrorEventArgs = gridViewDataControl.RaiseDataErrorEvent(dataErrorEventArgs);

                    return !dataErrorEventArgs.KeepRowInEditMode;
                }

                return false;
            }
        }

        /// <summary>
        /// Looks up the realized container for the new row's data item and forces it to re-read the
        /// item so the committed values show; nothing happens if no such container exists.
        /// </summary>
        private static void RefreshNewRowContent(GridViewRow gridViewRow)
        {
            var gridViewDataControl = gridViewRow.GridViewDataControl;
            if (gridViewDataControl != null)
            {
                GridViewRow row = gridViewDataControl.ItemContainerGenerator.ContainerFromItem(gridViewRow.DataContext) as GridViewRow;
                if (row != null)
                {
                    row.ForceDataItemUpdate();
                }
            }
        }

        /// <summary>
        /// Returns true only when RowValidating passes, no column has an invalid cell, and no
        /// result is left unhandled after RowValidated. Returning false either marks the row
        /// invalid and focuses a cell, or reopens editing on the first invalid column.
        /// </summary>
        private bool PerformRowValidation(GridViewRow gridViewRow)
        {
            GridViewRowValidatingEventArgs validatingEventRowArgs = this.RaiseRowValidatingEvent(gridViewRow);
            // Previous error state and the row tooltip are reset before this run;
            // PersistRowToolTip runs before the tooltip is cleared so a tooltip that is not an
            // error tooltip is kept in ToolTipCache.
            gridViewRow.IsRowValid = validatingEventRowArgs.IsValid;
            gridViewRow.DataErrors = null;
            PersistRowToolTip(gridViewRow);
            ToolTipService.SetToolTip(gridViewRow, null);
            gridViewRow.HasInvalidCells = false;

            if (!gridViewRow.IsRowValid)
            {
                // When a handler set Handled, the row is reported invalid but is not marked or
                // focused here.
                if (!validatingEventRowArgs.Handled)
                {
                    SetInvalidStateToRow(gridViewRow, validatingEventRowArgs.ValidationResults, GridViewValidationMode.InEditMode);
                }
                return false;
            }

            var errorColumn = gridViewRow.GetFirstInvalidColumn(GridViewValidationMode.InEditMode);
            if (errorColumn != null)
            {
                // Moving CurrentCellInfo to the invalid column makes BeginEdit pick that column
                // and reopen editing on it.
                this.CurrentCellInfo = new GridViewCellInfo(gridViewRow.DataContext, errorColumn);
                this.BeginEdit();
                gridViewRow.HasInvalidCells = true;
                return false;
            }

            GridViewRowValidatedEventArgs validatedEventRowArgs = new GridViewRowValidatedEventArgs(RowValidatedEvent, gridViewRow);
            validatedEventRowArgs.ValidationResults.AddRange(validatingEventRowArgs.ValidationResults);

            // Data annotations are checked only when the row is valid and its control validates on
            // data errors in InEditMode with a validation type that includes DataAnnotations;
            // IsRowValid then follows whether any result came back.
            if (gridViewRow.IsValid && gridViewRow.GridViewDataControl != null && gridViewRow.GridViewDataControl.ValidatesOnDataErrors.IsGridViewValidationModeSet(GridViewValidationMode.InEditMode) && gridViewRow.GridViewDataControl.ValidationType.IsGridViewValidationTypeSet(GridViewValidationType.DataAnnotations))
            {
                var validations = PerformDataAnnotationValidationForItem(gridViewRow.DataContext).ToList();
                if (validations != null)
                {
                    gridViewRow.DataErrors = validations.Select(vr => vr.ErrorMessage);
                    gridViewRow.IsRowValid = validations.Count == 0;
                    validatedEventRowArgs.ValidationResults.AddRange(validations);
                }
            }

            if (gridViewRow.GridViewDataControl != null)
            {
                // Handlers of RowValidated can add results or set Handled before the row's state
                // is decided below.
                gridViewRow.GridViewDataControl.RaiseEvent(validatedEventRowArgs);
            }

            if (validatedEventRowArgs.ValidationResults != null && validatedEventRowArgs.ValidationResults.Count > 0 && !validatedEventRowArgs.Handled)
            {
                SetInvalidStateToRow(gridViewRow, validatedEventRowArgs.ValidationResults, GridViewValidationMode.InEditMode);
                return false;
            }
            else
            {
                // A single result without a message gives empty tooltip text, which takes
                // SetInvalidRowToolTip's branch that restores the original tooltips and clears
                // UserErrors.
                SetInvalidRowToolTip(gridViewRow, new List<GridViewCellValidationResult> { new GridViewCellValidationResult() }); 
            }

            return true;
        }

        /// <summary>
        /// A tooltip that contains any of the row's Errors is treated as an error tooltip: it is
        /// not cached and all cell tooltips are cleared. Any other tooltip is cached in
        /// ToolTipCache so it can be restored after validation.
        /// </summary>
        private static void PersistRowToolTip(GridViewRow gridViewRow)
        {
            var rowToolTip = ToolTipService.GetToolTip(gridViewRow);
            if (rowToolTip != null)
            {
                if (gridViewRow.Errors != null && gridViewRow.Errors.Cast<string>().Any(error => rowToolTip.ToString().IndexOf(error) != -1))
                {
                    foreach (GridViewCell cell in gridViewRow.Cells.OfType<GridViewCell>())
                    {
                        ToolTipService.SetToolTip(cell, null);
                    }
                    return;
                }

                gridViewRow.ToolTipCache = rowToolTip;
            }
        }

        /// <summary>
        /// The tooltip and cell errors are applied before a cell is chosen for focus.
        /// </summary>
        private static void SetInvalidStateToRow(GridViewRow gridViewRow, IList<GridViewCellValidationResult> validationResults, GridViewValidationMode validationMode)
        {
            SetInvalidRowToolTip(gridViewRow, validationResults);
            FocusInvalidCellByValidationResult(gridViewRow, validationResults, validationMode);
        }

        /// <summary>
        /// Focuses the cell of the first result whose property maps to a cell whose column's
        /// effective validation mode includes this mode. Failing that, if the control validates on
        /// data errors in this mode, it uses the current column's cell when that column can edit
        /// the item, else the first cell with an editable column.
        /// </summary>
        private static void FocusInvalidCellByValidationResult(GridViewRow gridViewRow, IEnumerable<GridViewCellValidationResult> validationResults, GridViewValidationMode validationMode)
        {
            foreach (GridViewCellValidationResult gridViewCellValidationResult in validationResults)
            {
                GridViewCell errorCell = gridViewRow.GetCellFromPropertyName(gridViewCellValidationResult.PropertyName);
                if (errorCell != null && errorCell.DataColumn != null && errorCell.DataColumn.GetEffectiveValidationMode().IsGridViewValidationModeSet(validationMode))
                {
                    FocusInvalidCell(errorCell, gridViewRow);
                    return;
                }
            }

            if (gridViewRow.GridViewDataControl != null)
            {
                if (gridViewRow.GridViewDataControl.ValidatesOnDataErrors.IsGridViewValidationModeSet(validationMode))
                {
                    GridViewCell errorCell = null;
                    if (gridViewRow.GridViewDataControl != null && gridViewRow.GridViewDataControl.CurrentColumn != null && gridViewRow.GridViewDataControl.CurrentColumn.CanEdit(gridViewRow.DataContext))
                    {
                        errorCell = gridViewRow.Cells.OfType<GridViewCell>().Where(c => c.Column == gridViewRow.GridViewDataControl.CurrentColumn).FirstOrDefault();
                    }

                    if (errorCell == null)
                    {
                        errorCell = gridViewRow.Cells.OfType<GridViewCell>().Where(c => c.DataColumn != null && c.DataColumn.CanEdit(gridViewRow.DataContext)).FirstOrDefault();
                    }

                    if (errorCell != null)
                    {
                        FocusInvalidCell(errorCell, gridViewRow);
                    }
                }
            }
        }

        private static void FocusInvalidCell(GridViewCell errorCell, GridViewRow gridViewRow)
        {
            if (errorCell != null && gridViewRow != null)
            {
                // BeginEdit is queued at Render priority so it runs after the current processing,
                // while HasInvalidCells is set at once.
                gridViewRow.Dispatcher.BeginInvoke(new Action(errorCell.BeginEdit), DispatcherPriority.Render);
                gridViewRow.HasInvalidCells = true; 
            }
        }

        /// <summary>
        /// A lazy iterator, so validation runs, and runs again, each time the results are
        /// enumerated; a null item yields nothing. All properties are validated and results with no
        /// member names are dropped.
        /// </summary>
        internal static IEnumerable<GridViewCellValidationResult> PerformDataAnnotationValidationForItem(object dataItem)
        {
            if(dataItem == null)
            {
                yield break;
            }

            var context = new ValidationContext(dataItem, null, null);
            var result = new List<System.ComponentModel.DataAnnotations.ValidationResult>();

            Validator.TryValidateObject(dataItem, context, result, true);

            if (result != null && result.Any())
            {
                result.RemoveAll(vr => vr.MemberNames == null || !vr.MemberNames.Any());
                if (result.Count > 0)
                {
                    var propertyInfos = TypeDescriptor.GetProperties(dataItem);
                    var propertyNames = propertyInfos.Cast<PropertyDescriptor>().Select(pi => pi.Name);

                    foreach (var validationResult in result)
                    {
                        string memberName = null;
                        // The name is the first segment of a dotted path, and the loop stops at
                        // the first name that matches a property of the item; if none matches, the
                        // last member's segment is kept. Example: ["Address.City"] gives
                        // "Address".
                        foreach (var memberPath in validationResult.MemberNames)
                        {
                            memberName = memberPath.Contains(".") ? memberPath.Split('.').First() : memberPath;

                            if (propertyNames.Contains(memberName))
                            {
                                break;
                            }
                        }

                        yield return new GridViewCellValidationResult
                        {
                            ErrorLevel = ErrorLevel.Error,
                            ErrorMessage = validationResult.ErrorMessage,
                            PropertyName = memberName
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Collects messages from data annotations, skipped when the item's type is assignable from
        /// DataRowView or the validation type lacks DataAnnotations. Data-error messages for an
        /// empty property name are always appended, even for a null item.
        /// </summary>
        internal static IEnumerable<string> GetAllDataErrorsForItem(object dataItem, GridViewValidationType gridViewValidationType)
        {
            var result = new List<string>();
            if (dataItem != null && !dataItem.GetType().IsAssignableFrom(typeof(System.Data.DataRowView)) && gridViewValidationType.IsGridViewValidationTypeSet(GridViewValidationType.DataAnnotations))
            {
                var dataAnnotationErrors = PerformDataAnnotationValidationForItem(dataItem);
                if (dataAnnotationErrors != null)
                {
                    result.AddRange(dataAnnotationErrors.Select(vr => vr.ErrorMessage));
                }
            }

            result.AddRange(GridViewBoundColumnBase.GetDataErrorValidationErrors(dataItem, string.Empty, gridViewValidationType));

            return result;
        }

        /// <summary>
        /// Messages are joined with new lines. Example: "A is required" and "B is too long" become
        /// a two-line row tooltip.
        /// </summary>
        private static void SetInvalidRowToolTip(GridViewRow gridViewRow, IEnumerable<GridViewCellValidationResult> validationResults)
        {
            string toolTip = string.Join(Environment.NewLine, validationResults.Select(r => r.ErrorMessage).ToArray());
            if (!string.IsNullOrEmpty(toolTip))
            {
                ToolTipService.SetToolTip(gridViewRow, toolTip);
                gridViewRow.UserErrors = validationResults.Select(r => r.ErrorMessage);

                Func<GridViewBoundColumnBase, string, bool> dataMemberNameContains = (c, pn) => c.GetDataMemberName().Equals(pn);

                foreach (var vr in validationResults)
                {
                    if (!string.IsNullOrEmpty(vr.PropertyName))
                    {
                        var errorCell = gridViewRow.Cells.OfType<GridViewCell>().Where(c => c.DataColumn != null).FirstOrDefault(c => dataMemberNameContains(c.DataColumn, vr.PropertyName));
                        if (errorCell != null)
                        {
                            errorCell.IsValid = false;
                            var errors = errorCell.Errors != null ? errorCell.Errors.OfType<string>().ToList() : new List<string>();
                            errors.Add(vr.ErrorMessage);
                            errorCell.Errors = errors.Distinct();
                        }
                    }
                }
            }
            else
            {
                // Empty text restores the cached row tooltip and every cell's original tooltip and
                // clears UserErrors.
                ToolTipService.SetToolTip(gridViewRow, gridViewRow.ToolTipCache);
                foreach (GridViewCell cell in gridViewRow.Cells.OfType<GridViewCell>())
                {
                    cell.RestoreOriginalToolTip();
                }
                
                gridViewRow.UserErrors = null;
            }
        }

        /// <summary>
        /// Runs validation for each editing cell that has not yet passed and records on its editor
        /// presenter whether the content is valid. If any such cell fails, IsValid is set to false
        /// and RowValidating is not raised; otherwise the row raises it. The args carry the saved
        /// old-values snapshot and an Insert operation type while Items is adding new.
        /// </summary>
        private GridViewRowValidatingEventArgs RaiseRowValidatingEvent(GridViewRow gridViewRow)
        {
            bool allCellsValid = false;
            foreach (GridViewCell cell in gridViewRow.Cells)
            {
                if (cell.IsInEditMode)
                {
                    if (!cell.ValidationPassed)
                    {
                        if (!PerformCellValidation(cell))
                        {
                            cell.EditorPresenter.IsContentValid = false;
                            // The flag records that at least one edited cell failed validation,
                            // and the loop moves on to the remaining cells.
                            allCellsValid = true;
                            continue;
                        }
                        cell.EditorPresenter.IsContentValid = true;
                    }
                }
            }

            GridViewEditOperationType gridViewEditOperationType = GridViewEditOperationType.Edit;
            if (this.Items.IsAddingNew)
            {
                gridViewEditOperationType = GridViewEditOperationType.Insert;
            }
            GridViewRowValidatingEventArgs validatingEventRowArgs = new GridViewRowValidatingEventArgs(gridViewRow, this.currentlyEditedRowOldValues, RowValidatingEvent);
            validatingEventRowArgs.EditOperationType = gridViewEditOperationType;
            if (allCellsValid)
            {
                validatingEventRowArgs.IsValid = false;
            }
            else
            {
                gridViewRow.RaiseRowRelatedEditingEvent(validatingEventRowArgs);
            }
            return validatingEventRowArgs;
        }
        #endregion
    }
}
