/*
 * Handles keyboard movement between grid cells. Move takes a direction and a key event and asks
 * FindNextCellByNavigationDirection for a target: paging, arrow, Home/End or Tab. Tab uses
 * FindNextVisibleCell or FindNextEditableCell, both built on FindNextCell. When a target exists,
 * Move makes it the current cell, scrolls to it, focuses it and then runs pending commands. When
 * there is no target, Move commits editing (possibly starting an insert in a bottom new row) and
 * moves focus out of the grid. HandleUp/Down/Left/RightKey adjust a row or display index by ref,
 * account for merged cells, apply the KeyboardNavigationMode at the edges, and return true when
 * navigation should stop. The methods share CurrentCellInfo, CurrentColumn, the current merged
 * cell and PendingCommands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Data;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Manages GridView.
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Runs one navigation step. A nested grid first tells its parent grid to skip the same
        /// key, then inner Tab handling gets the first chance, then the target cell is computed and
        /// applied. If no target is found, editing is finished and focus leaves the grid.
        /// </summary>
        private void Move(FocusNavigationDirection navigationDirection, KeyEventArgs keyArgs)
        {
            GridViewDataControl parentGrid = this.ParentOfType<GridViewDataControl>();
            if (parentGrid != null)
            {
                // The parent grid's flag is reset further down, and only when focus is allowed to
                // leave this grid.
                parentGrid.ShouldSkipKeyDownEvent = true;
            }

            // Navigation that the inner Tab handling consumes still runs the queued commands
            // before Move returns.
            if (this.HandleInnerTabNavigation(navigationDirection, keyArgs))
            {
                this.ExecutePendingCommand();

                return;
            }

            // Ensures a current column exists before the next cell is computed.
            this.EnsureCurrentColumn();

            // The tuple holds the target as item index plus column, the cell info found by Tab
            // navigation, and the row flag. The tuple itself is null when Tab stops inside the
            // grid, and the null-conditional reads then leave nextCell null.
            var nextCellAndWillLeaveCurrentRow = this.FindNextCellByNavigationDirection(navigationDirection, keyArgs);

            var nextCell = nextCellAndWillLeaveCurrentRow?.Item1;
            GridViewCellInfo firstReadOnlyCellInNextRow = nextCellAndWillLeaveCurrentRow?.Item2;
            var nextMoveWillLeaveCurrentRow = nextCellAndWillLeaveCurrentRow?.Item3 ?? false;

            if (nextCell != null)
            {
                var currentRow = this.CurrentCell?.ParentRow as GridViewRow;
                object nextItem = null;

                // An index outside Items can come from the item being added, because IndexOf does
                // not find it there; CurrentAddItem is used for it. Otherwise nextItem stays null.
                if (nextCell.ItemIndex >= 0 && nextCell.ItemIndex < this.Items.Count)
                {
                    nextItem = this.Items[nextCell.ItemIndex];
                }
                else if (this.Items.IsAddingNew)
                {
                    nextItem = this.Items.CurrentAddItem;
                }

                // Only the Tab path fills this value, so other directions build the cell info from
                // the resolved item and the target column.
                if (firstReadOnlyCellInNextRow == null)
                {
                    firstReadOnlyCellInNextRow = new GridViewCellInfo(nextItem, nextCell.Column);
                }

                // Edit mode is read before CurrentCellInfo is assigned, and this earlier value
                // decides below whether the scroll target is the item itself or Items at the
                // target index.
                bool isInEditMode = this.IsInEditMode;
                this.CurrentCellInfo = firstReadOnlyCellInNextRow;
                // Comparing after the assignment shows whether the new current cell actually took
                // hold. If it did not, the else branch only keeps the still-current cell's column
                // visible.
                bool equalsCurrentCell = firstReadOnlyCellInNextRow.Equals(this.CurrentCellInfo);

                if (equalsCurrentCell)
                {
                    // The flag is set for Tab to a cell of the same item, for
                    // Left/Right/First/Last, and for Home/End when the target index is the current
                    // row's index. In these cases the cell is focused directly in an existing row,
                    // with no item scrolling.
                    if (nextMoveWillLeaveCurrentRow)
                    {
                        this.ScrollColumnIntoView(firstReadOnlyCellInNextRow.Column);

                        // An item being added is shown in NewRow rather than in a regular row, so
                        // its cell is searched there.
                        if (this.Items.IsAddingNew && this.Items.CurrentAddItem == firstReadOnlyCellInNextRow.Item && this.IsNewRowVisible)
                        {
                            MakeNextCellFocusedAndCurrent(nextCell, this.NewRow);
                        }
                        else
                        {
                            MakeNextCellFocusedAndCurrent(nextCell, currentRow);
                        }

                        MarkKeyEventAsHandled(keyArgs);
                        this.ExecutePendingCommand(true);

                        return;
                    }

                    // With group descriptors, the item is scrolled into view by reference; without
                    // them, it is scrolled by index. Either way, focusing the cell and running
                    // pending commands happen in the callbacks.
                    if (this.GroupDescriptors != null && this.GroupDescriptors.Count > 0)
                    {
                        this.ScrollIntoViewAsync(
                            isInEditMode ? nextItem : this.Items[nextCell.ItemIndex],
                            nextCell.Column,
                            this.NextCellFocusedAction(nextCell),
                            this.ExecutePendingCommandAction());
                    }
                    else
                    {
                        // In edit mode, the index is looked up from the item, with a fallback to
                        // the target index.
                        int nextRowIndex = this.CalculateNextItemIndex(nextCell, nextItem, isInEditMode);

                        this.ScrollIndexIntoViewAsync(
                            nextRowIndex,
                            nextCell.Column,
                            this.NextCellFocusedAction(nextCell),
                            this.ExecutePendingCommandAction());
                    }
                }
                else
                {
                    // The current cell did not change, so only its column is scrolled into view
                    // and the queued commands are run.
                    this.ScrollColumnIntoView(this.CurrentCellInfo.Column);
                    this.ExecutePendingCommand();
                }

                MarkKeyEventAsHandled(keyArgs);
                return;
            }

            // No target cell means the grid edge was reached. A bottom new row is committed first,
            // and any remaining edit is committed only if that succeeded.
            bool canFinishEditing = true;
            canFinishEditing = this.HandleNewRowAtBottomCase();

            if (this.IsInEditMode)
            {
                if (canFinishEditing)
                {
                    canFinishEditing = this.CommitEdit();
                }
            }

            this.ExecutePendingCommand();
            // Focus may leave the grid only when editing could finish. The key event is marked
            // with a flag that tells whether finishing failed.
            this.IsTabNavigation = canFinishEditing;
            MarkKeyEventAsHandled(keyArgs, !canFinishEditing);

            if (this.IsTabNavigation && parentGrid != null)
            {
                parentGrid.ShouldSkipKeyDownEvent = false;
            }

            if (this.IsTabNavigation)
            {
                // Only Next maps to Next; every other direction that reaches this point moves
                // focus as Previous.
                this.MoveFocus(new TraversalRequest(navigationDirection == FocusNavigationDirection.Next ? System.Windows.Input.FocusNavigationDirection.Next : System.Windows.Input.FocusNavigationDirection.Previous));
            }
        }

        /// <summary>
        /// Outside edit mode, the target's index is used as is. In edit mode, the item's current
        /// position in Items is used, and the target index is the fallback when IndexOf returns -1
        /// (a null item or the add item).
        /// </summary>
        private int CalculateNextItemIndex(NavigationCellInfo nextCell, object nextItem, bool isInEditMode)
        {
            if (!isInEditMode)
            {
                return nextCell.ItemIndex;
            }

            int nextRowIndex = this.Items.IndexOf(nextItem);
            if (nextRowIndex < 0 && nextCell != null)
            {
                nextRowIndex = nextCell.ItemIndex;
            }

            return nextRowIndex;
        }

        /// <summary>
        /// Applies only when the current cell is in a GridViewNewRow placed at the Bottom. It
        /// commits that row. On success it picks the first visible, writable bound column that
        /// stops in edit mode, queues and runs BeginInsert, and returns false only when the commit
        /// fails.
        /// </summary>
        private bool HandleNewRowAtBottomCase()
        {
            bool canFinishEditing = true;

            bool isCurrentCellNewRow = this.CurrentCell != null && this.CurrentCell.ParentRow is GridViewNewRow && this.NewRowPosition == GridViewNewRowPosition.Bottom;
            if (isCurrentCellNewRow)
            {
                canFinishEditing = this.CommitEdit();

                if (canFinishEditing)
                {
                    this.ExecutePendingCommand();

                    // First() requires at least one bound column that matches all three
                    // conditions.
                    this.CurrentColumn = this.Columns.OfType<GridViewBoundColumnBase>().Where(c =>
                                                                                              !c.IsReadOnly &&
                                                                                              c.TabStopMode.IsGridViewTabStopSet(GridViewTabStop.StopInEditMode) &&
                                                                                              c.IsVisible).First();

                    this.PendingCommands.Add(RadGridViewCommands.BeginInsert);
                    this.ExecutePendingCommand();

                    // Queued at Render priority, this scrolls to index Items.Count, one past the
                    // last item, which is where the bottom new row sits. It runs after the current
                    // call has finished.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        this.VirtualizingPanel.BringIndexIntoView(this.Items.Count);
                    }));
                }
            }

            return canFinishEditing;
        }

        /// <summary>
        /// Does nothing when a current column is already set. Otherwise it uses the column of a
        /// valid CurrentCellInfo, or else the first column, which is null when there are no
        /// columns.
        /// </summary>
        private void EnsureCurrentColumn()
        {
            if (this.CurrentColumn == null)
            {
                if (this.CurrentCellInfo != null && this.CurrentCellInfo.IsValid)
                {
                    this.CurrentColumn = this.CurrentCellInfo.Column;
                }
                else
                {
                    this.CurrentColumn = this.Columns.OfType<GridViewColumn>().FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Maps a direction to a target cell and returns the three-part tuple that Move reads. It
        /// returns null only for Tab when no cell was found and the search reported leaving the
        /// row; in that case the grid keeps focus first.
        /// </summary>
        private Tuple<NavigationCellInfo, GridViewCellInfo, bool> FindNextCellByNavigationDirection(FocusNavigationDirection navigationDirection, KeyEventArgs keyArgs)
        {
            NavigationCellInfo nextCell = null;
            GridViewCellInfo firstReadOnlyCellInNextRow = null;
            bool nextMoveWillLeaveCurrentRow = false;

            switch (navigationDirection)
            {
                // Paging and Top/Bottom delegate to OnPageUpOrDownKeyDown, and only when a valid
                // current cell exists; otherwise the target stays null.
                case FocusNavigationDirection.Top:
                case FocusNavigationDirection.Bottom:
                case FocusNavigationDirection.PageDown:
                case FocusNavigationDirection.PageUp:
                    nextMoveWillLeaveCurrentRow = false;
                    if (this.CurrentCellInfo != null && this.CurrentCellInfo.IsValid)
                    {
                        nextCell = this.OnPageUpOrDownKeyDown(this.CurrentCellInfo, navigationDirection);
                    }
                    break;
                case FocusNavigationDirection.Next:
                case FocusNavigationDirection.Previous:
                    // Tab needs a realized current cell. In edit mode it visits editable cells
                    // only; otherwise it visits visible tab stops.
                    if (this.CurrentCell != null)
                    {
                        nextMoveWillLeaveCurrentRow = true;

                        GridViewCell nextGridViewCell = null;
                        Tuple<GridViewCell, bool> nextCellResults;
                        if (this.IsInEditMode)
                        {
                            nextCellResults = this.FindNextEditableCell(navigationDirection);
                            nextGridViewCell = nextCellResults.Item1;
                        }
                        else
                        {
                            nextCellResults = this.FindNextVisibleCell(navigationDirection);
                            nextGridViewCell = nextCellResults.Item1;
                        }

                        if (nextGridViewCell == null && nextCellResults.Item2)
                        {
                            this.PreserveFocus();
                            return null;
                        }

                        firstReadOnlyCellInNextRow = nextGridViewCell != null ? new GridViewCellInfo(nextGridViewCell) : null;
                        // For Tab, the flag is true when the found cell belongs to the same item
                        // as the current cell.
                        nextMoveWillLeaveCurrentRow = firstReadOnlyCellInNextRow != null ? firstReadOnlyCellInNextRow.Item == this.CurrentCellInfo.Item : false;

                        if (firstReadOnlyCellInNextRow != null)
                        {
                            // IndexOf gives -1 for an item not in Items, such as the add item, and
                            // Move resolves that case through CurrentAddItem.
                            nextCell = new NavigationCellInfo()
                            {
                                ItemIndex = this.Items.IndexOf(firstReadOnlyCellInNextRow.Item),
                                Column = firstReadOnlyCellInNextRow.Column
                            };
                        }
                    }
                    break;
                case FocusNavigationDirection.First:
                case FocusNavigationDirection.Last:
                case FocusNavigationDirection.Left:
                case FocusNavigationDirection.Right:
                case FocusNavigationDirection.Up:
                case FocusNavigationDirection.Down:
                    nextMoveWillLeaveCurrentRow = true;
                    // The arrow keys go to OnArrowKeyDown. Up and Down then clear the flag, while
                    // Left, Right, First and Last keep it set.
                    nextCell = this.OnArrowKeyDown(this.CurrentCellInfo, navigationDirection, keyArgs);
                    if (navigationDirection == FocusNavigationDirection.Down || navigationDirection == FocusNavigationDirection.Up)
                    {
                        nextMoveWillLeaveCurrentRow = false;
                    }
                    break;
                case FocusNavigationDirection.Home:
                case FocusNavigationDirection.End:
                    // Home targets row 0 and End targets the last row; both require columns and
                    // items. For example, with 10 items End targets row 9, and if the current item
                    // is at index 9 the flag becomes true.
                    if (this.CurrentCellInfo.IsValid && this.InternalColumns.Count > 0 && this.Items.Count > 0)
                    {
                        nextMoveWillLeaveCurrentRow = false;
                        bool isHomeButtonPressed = navigationDirection == FocusNavigationDirection.Home;
                        int nextRowIndex = isHomeButtonPressed ? 0 : this.Items.Count - 1;

                        if (nextRowIndex == this.Items.IndexOf(this.CurrentCellInfo.Item))
                        {
                            nextMoveWillLeaveCurrentRow = true;
                        }

                        // Home aims at the first column after the frozen ones. For example, with
                        // first visible index 0 and 2 frozen columns it targets display index 2.
                        // When that index is beyond the column count, it uses the last visible
                        // column, as End always does.
                        int firstDisplayIndex = this.InternalColumns.FirstVisibleDisplayIndex + this.FrozenColumnCount;
                        bool isFrozenScrolling = isHomeButtonPressed && firstDisplayIndex < this.InternalColumns.Count;
                        GridViewColumn column = this.ColumnFromDisplayIndex(isFrozenScrolling ? firstDisplayIndex : this.InternalColumns.LastVisibleDisplayIndex);
                        nextCell = new NavigationCellInfo() { ItemIndex = nextRowIndex, Column = column };
                    }
                    break;
            }

            return new Tuple<NavigationCellInfo, GridViewCellInfo, bool>(nextCell, firstReadOnlyCellInNextRow, nextMoveWillLeaveCurrentRow);
        }

        private Action ExecutePendingCommandAction()
        {
            return () => this.ExecutePendingCommand();
        }

        /// <summary>
        /// The callback receives the realized container. Anything that is not a GridViewRow becomes
        /// null, and MakeNextCellFocusedAndCurrent then does nothing.
        /// </summary>
        private Action<FrameworkElement> NextCellFocusedAction(NavigationCellInfo nextCell)
        {
            return f =>
            {
                MakeNextCellFocusedAndCurrent(nextCell, f as GridViewRow);
                this.ExecutePendingCommand(true);
            };
        }

        /// <summary>
        /// Finds the cell of the target column in the given row, focuses it, and then marks it
        /// current. Nothing happens when the row is null or has no such cell.
        /// </summary>
        private static void MakeNextCellFocusedAndCurrent(NavigationCellInfo nextCell, GridViewRow row)
        {
            if (row == null)
            {
                return;
            }

            GridViewCell nextCellToFocus = null;

            if (row.Cells.Count > 0)
            {
                nextCellToFocus = row.Cells.FirstOrDefault(c => c.Column == nextCell.Column) as GridViewCell;
            }

            if (nextCellToFocus != null)
            {
                nextCellToFocus.SetFocus();
                nextCellToFocus.IsCurrent = true;
            }
        }

        /// <summary>
        /// The wheel delta is passed to the items scroll viewer, and the event is handled only when
        /// that viewer reports it handled it. The base handler is not called.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (this.ItemsScrollViewer != null)
            {
                e.Handled = this.ItemsScrollViewer.HandleMouseWheel(e.Delta);
            }
        }

        /// <summary>
        /// Moves focus to the grid itself, but only when focus is already inside it. IsTabStop is
        /// switched on only for the Focus call and restored afterwards, so the grid's own setting
        /// is unchanged.
        /// </summary>
        internal void PreserveFocus()
        {
            if (this.IsKeyboardFocusWithin || this.ContainsFocus)
            {
                bool isTemporarlyAutomaticallySet = false;
                if (!this.IsTabStop)
                {
                    isTemporarlyAutomaticallySet = true;
                    this.IsTabStop = true;
                }

                this.Focus();

                if (isTemporarlyAutomaticallySet)
                {
                    this.IsTabStop = false;
                }
            }
        }

        /// <summary>
        /// For Next and Previous, returns true when the current column is the last or first of the
        /// visible columns, counted in Columns order; in edit mode only editable columns count. For
        /// example, with visible columns A, B, C and C current, Next gives index 2 == 3 - 1, so
        /// true. Up and Down return true; Left, Right, First, Last and other directions return
        /// false.
        /// </summary>
        internal bool GetIfNextMoveWillLeaveCurrentRow(FocusNavigationDirection navigationDirection)
        {
            bool nextMoveWillLeaveCurrentRow = false;

            switch (navigationDirection)
            {
                case FocusNavigationDirection.Next:
                case FocusNavigationDirection.Previous:
                    IList<GridViewColumn> columns = null;
                    if (CurrentCell.IsInEditMode)
                    {
                        columns = this.Columns.Cast<GridViewColumn>().Where(c => c.CanEdit(CurrentCell.DataContext) && c.IsVisible).ToList();
                    }
                    else
                    {
                        columns = this.Columns.Cast<GridViewColumn>().Where(c => c.IsVisible).ToList();
                    }

                    nextMoveWillLeaveCurrentRow = navigationDirection == FocusNavigationDirection.Next ? columns.IndexOf(CurrentCell.Column) == columns.Count - 1 : columns.IndexOf(CurrentCell.Column) == 0;
                    break;
                case FocusNavigationDirection.First:
                case FocusNavigationDirection.Last:
                case FocusNavigationDirection.Left:
                case FocusNavigationDirection.Right:
                    nextMoveWillLeaveCurrentRow = false;
                    break;
                case FocusNavigationDirection.Up:
                case FocusNavigationDirection.Down:
                    nextMoveWillLeaveCurrentRow = true;
                    break;
                default:
                    break;
            }

            return nextMoveWillLeaveCurrentRow;
        }

        /// <summary>
        /// Updates nextRowIndex by ref and returns true when navigation ends here. Ctrl goes to the
        /// last row, or 0 when the list is empty. An edge is reached when the index runs past the
        /// end: Cycle wraps to 0, Contained stops, and the default mode moves focus down out of the
        /// grid.
        /// </summary>
        private bool HandleDownKey(ref int nextRowIndex, bool controlModifier, KeyboardNavigationMode keyboardNavigationMode)
        {
            if (controlModifier)
            {
                nextRowIndex = Math.Max(0, this.Items.Count - 1);
            }
            else
            {
                // From a merged cell outside edit mode, the move jumps to the row below the merged
                // block. For example, a merge starting at row 3 with height 2 targets row 5.
                if (CurrentMergedCellInfo != null && !CurrentMergedCellInfo.IsInEditMode)
                {
                    var verticalEnd = CurrentMergedCellInfo.VerticalStart + CurrentMergedCellInfo.Height;
                    var row = this.ItemContainerGenerator.ContainerFromIndex(verticalEnd);
                    var item = this.ItemContainerGenerator.ItemFromContainer(row);
                    var itemIndex = this.Items.IndexOf(item);

                    // The container at the end of the block may not be realized, which makes the
                    // item lookup give -1. The target is then computed from the start row's index
                    // plus Height.
                    if (itemIndex == -1)
                    {
                        verticalEnd = CurrentMergedCellInfo.VerticalStart;
                        row = this.ItemContainerGenerator.ContainerFromIndex(verticalEnd);
                        item = this.ItemContainerGenerator.ItemFromContainer(row);
                        itemIndex = this.Items.IndexOf(item) + CurrentMergedCellInfo.Height;
                    }

                    // A target beyond the last item is not applied, so nextRowIndex keeps its
                    // incoming value.
                    if (itemIndex < this.Items.Count)
                    {
                        nextRowIndex = itemIndex;
                    }
                }
                else
                {
                    nextRowIndex++;
                }

                if (nextRowIndex >= this.Items.Count)
                {
                    if (keyboardNavigationMode == KeyboardNavigationMode.Cycle)
                    {
                        nextRowIndex = 0;
                    }
                    else if (keyboardNavigationMode == KeyboardNavigationMode.Contained)
                    {
                        return true;
                    }
                    else
                    {
                        this.MoveFocus(new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors HandleDownKey going upward. Ctrl goes to row 0, and at the top edge Cycle wraps
        /// to the last row, Contained stops, and the default mode moves focus up out of the grid.
        /// </summary>
        private bool HandleUpKey(ref int nextRowIndex, bool controlModifier, KeyboardNavigationMode keyboardNavigationMode)
        {
            if (controlModifier)
            {
                nextRowIndex = 0;
            }
            else
            {
                // From a merged cell, the move targets the row just above the block; a merge
                // starting at row 3 targets row 2. If that container is not realized, the start
                // row's index minus 1 is used.
                if (CurrentMergedCellInfo != null && !CurrentMergedCellInfo.IsInEditMode)
                {
                    var verticalStart = CurrentMergedCellInfo.VerticalStart - 1;
                    var row = this.ItemContainerGenerator.ContainerFromIndex(verticalStart);
                    var item = this.ItemContainerGenerator.ItemFromContainer(row);
                    var itemIndex = this.Items.IndexOf(item);

                    if (itemIndex == -1)
                    {
                        verticalStart = CurrentMergedCellInfo.VerticalStart;
                        row = this.ItemContainerGenerator.ContainerFromIndex(verticalStart);
                        item = this.ItemContainerGenerator.ItemFromContainer(row);
                        itemIndex = this.Items.IndexOf(item) - 1;
                    }

                    // A value of -1, from a merge starting at the first row, passes this check.
                    // nextRowIndex then becomes -1 and the edge handling below runs.
                    if (itemIndex < this.Items.Count)
                    {
                        nextRowIndex = itemIndex;
                    }

                    if (itemIndex >= 0)
                    {
                        nextRowIndex = itemIndex;
                    }
                }
                else
                {
                    nextRowIndex--;
                }

                if (nextRowIndex < 0)
                {
                    if (keyboardNavigationMode == KeyboardNavigationMode.Cycle)
                    {
                        nextRowIndex = this.Items.Count - 1;
                    }
                    else if (keyboardNavigationMode == KeyboardNavigationMode.Contained)
                    {
                        return true;
                    }
                    else
                    {
                        this.MoveFocus(new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Up));
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates a column display index by ref and returns true when navigation ends here. Ctrl
        /// goes to the last visible column and returns true if the index is already there.
        /// </summary>
        internal bool HandleRightKey(bool controlModifier, ref int nextDisplayIndex, KeyboardNavigationMode keyboardNavigationMode)
        {
            if (controlModifier)
            {
                var endIndex = Math.Max(0, this.InternalColumns.LastVisibleDisplayIndex);

                if (nextDisplayIndex == endIndex)
                {
                    return true;
                }
                else
                {
                    nextDisplayIndex = endIndex;
                }
            }
            else
            {
                // From a merged cell, the move jumps past its span; a merge starting at 1 with
                // width 3 targets display index 4. A span reaching the last column leaves the
                // index unchanged.
                if (CurrentMergedCellInfo != null && !CurrentMergedCellInfo.IsInEditMode)
                {
                    var horizontalEnd = CurrentMergedCellInfo.HorizontalStart + CurrentMergedCellInfo.Width;

                    if (horizontalEnd < this.Columns.Count)
                    {
                        nextDisplayIndex = horizontalEnd;
                    }
                }
                else
                {
                    nextDisplayIndex++;
                }

                int columnsCount = this.Columns.Count;
                // Hidden columns are skipped by walking rightward until a visible one is found or
                // the count is passed.
                while (nextDisplayIndex < columnsCount)
                {
                    GridViewColumn column = this.ColumnFromDisplayIndex(nextDisplayIndex);
                    if (column.IsVisible)
                    {
                        break;
                    }
                    nextDisplayIndex++;
                }

                // Past the last column, Cycle wraps to the first visible column, Contained stops,
                // and the default mode moves focus right out of the grid.
                if (nextDisplayIndex >= this.Columns.Count)
                {
                    if (keyboardNavigationMode == KeyboardNavigationMode.Cycle)
                    {
                        nextDisplayIndex = this.InternalColumns.FirstVisibleDisplayIndex;
                    }
                    else if (keyboardNavigationMode == KeyboardNavigationMode.Contained)
                    {
                        return true;
                    }
                    else
                    {
                        this.MoveFocus(new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Right));
                        return true;
                    }
                }
            }

            return false;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Examining the grid and the presence of merged cells it is unavoidable.")]
        internal bool HandleLeftKey(bool controlModifier, ref int nextDisplayIndex, KeyboardNavigationMode keyboardNavigationMode)
        {
            // Ctrl+Left without Home semantics, so frozen columns are not skipped.
            return this.HandleLeftKey(controlModifier, ref nextDisplayIndex, keyboardNavigationMode, false);
        }

        /// <summary>
        /// Mirrors HandleRightKey going leftward. With Ctrl, Home skips the frozen columns: with
        /// first visible 0 and 2 frozen, Home targets 2 and Ctrl+Left targets 0. It stops when the
        /// index is already there or when that start lies beyond all columns.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Examining the grid and the presence of merged cells it is unavoidable.")]
        internal bool HandleLeftKey(bool controlModifier, ref int nextDisplayIndex, KeyboardNavigationMode keyboardNavigationMode, bool isHomeKeyPressed)
        {
            if (controlModifier)
            {
                int offset = isHomeKeyPressed ? this.FrozenColumnCount : 0;
                int startIndex = this.InternalColumns.FirstVisibleDisplayIndex + offset;

                if (nextDisplayIndex == startIndex || startIndex >= this.InternalColumns.Count)
                {
                    return true;
                }
                else
                {
                    nextDisplayIndex = startIndex;
                }
            }
            else
            {
                // From a merged cell, the move targets the column just left of the span; a span
                // starting at column 0 leaves the index unchanged.
                if (CurrentMergedCellInfo != null && !CurrentMergedCellInfo.IsInEditMode)
                {
                    var horizontalStart = CurrentMergedCellInfo.HorizontalStart - 1;

                    if (horizontalStart >= 0)
                    {
                        nextDisplayIndex = horizontalStart;
                    }
                }
                else
                {
                    nextDisplayIndex--;
                }

                while (nextDisplayIndex >= 0)
                {
                    GridViewColumn column = this.ColumnFromDisplayIndex(nextDisplayIndex);
                    if (column.IsVisible)
                    {
                        break;
                    }
                    nextDisplayIndex--;
                }

                // Before the first column, Cycle wraps to the last visible column, Contained
                // stops, and the default mode moves focus left out of the grid.
                if (nextDisplayIndex < 0)
                {
                    if (keyboardNavigationMode == KeyboardNavigationMode.Cycle)
                    {
                        nextDisplayIndex = this.InternalColumns.LastVisibleDisplayIndex;
                    }
                    else if (keyboardNavigationMode == KeyboardNavigationMode.Contained)
                    {
                        return true;
                    }
                    else
                    {
                        this.MoveFocus(new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Left));
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the cell for an item and a column. The column's position in InternalColumns is
        /// used as the cell index, and the result is null when the row or the column is not found.
        /// </summary>
        internal GridViewCellBase TryFindCell(object item, GridViewColumn column)
        {
            GridViewRow row = this.GetRowForItem(item, false);

            int columnDisplayIndex = this.InternalColumns.IndexOf(column);
            return row == null || columnDisplayIndex < 0 ? null : row.TryGetCell(columnDisplayIndex);
        }

        /// <summary>
        /// Inserts a blank row that you can update with the new data.
        /// </summary>
        /// <returns> If the command was successful or not. </returns>
        public bool BeginInsert()
        {
            // A pending edit must commit before a new row can be inserted.
            if (!this.CommitEdit())
            {
                return false;
            }

            if (!this.CanUserInsertRows || NewRow == null)
            {
                return false;
            }

            if (!this.AutoGenerateColumns || this.Columns.Count != 0)
            {
                var visibleColumnsCount = this.Columns.OfType<GridViewColumn>().Where(c => c.IsVisible).Count();
                if (visibleColumnsCount == 0 && this.RowStyle == null && this.RowStyleSelector == null &&
                    this.RowDetailsStyle == null && this.RowDetailsStyleSelector == null &&
                    this.RowDetailsTemplate == null && this.RowDetailsTemplateSelector == null)
                {
                    return false;
                }
            }

            // Blocks re-entry while an earlier insert is still running.
            if (this.insertNewItemIsInProgress)
            {
                return false;
            }

            this.insertNewItemIsInProgress = this.ShowInsertRowIfNeeded();
            // The result reports whether the items are actually adding a new item, not what
            // ShowInsertRowIfNeeded returned.
            return this.Items.IsAddingNew;
        }

        /// <summary>
        /// Repeats FindNextCell from each found cell, skipping hidden columns and columns without
        /// the StopInViewMode tab stop. The loop ends at a null cell or a cell without a column.
        /// </summary>
        private Tuple<GridViewCell, bool> FindNextVisibleCell(FocusNavigationDirection direction)
        {
            var cell = this.FindNextCell(this.CurrentCell, direction);

            while (cell.Item1 != null && cell.Item1.Column != null &&
                (!cell.Item1.Column.IsVisible || !cell.Item1.Column.TabStopMode.IsGridViewTabStopSet(GridViewTabStop.StopInViewMode)))
            {
                cell = this.FindNextCell(cell.Item1, direction);
            }

            return cell;
        }

        /// <summary>
        /// Same walk as FindNextVisibleCell, but it keeps only cells whose column stops in edit
        /// mode and that can be edited. Each skipped column is scrolled into view before the walk
        /// steps past it.
        /// </summary>
        private Tuple<GridViewCell, bool> FindNextEditableCell(FocusNavigationDirection direction)
        {
            var cell = this.FindNextCell(this.CurrentCell, direction);

            while (cell.Item1 != null && cell.Item1.Column != null && (!cell.Item1.Column.TabStopMode.IsGridViewTabStopSet(GridViewTabStop.StopInEditMode)
                || !IsCellEditable(cell.Item1)))
            {
                this.ScrollColumnIntoView(cell.Item1.Column);
                cell = this.FindNextCell(cell.Item1, direction);
            }

            return cell;
        }

        /// <summary>
        /// A cell can be edited only when it is enabled, its column is visible, and the column
        /// allows editing for the cell's data item.
        /// </summary>
        private static bool IsCellEditable(GridViewCell cell)
        {
            return cell.IsEnabled && cell.Column != null && cell.Column.IsVisible && cell.Column.CanEdit(cell.DataContext);
        }

        /// <summary>
        /// Returns the neighbouring cell in the Tab direction together with the leaving-row flag
        /// from HandleDifferentRowCase. A null cell or parent row gives (null, false). Disabled
        /// cells are skipped by recursing from them.
        /// </summary>
        private Tuple<GridViewCell, bool> FindNextCell(GridViewCell currentCell, FocusNavigationDirection focusNavigationDirection)
        {
            bool leavingRow = false;
            GridViewCell nextCell = null;

            if (currentCell == null)
            {
                return Tuple.Create(nextCell, leavingRow);
            }

            GridViewRowItem parentRow = currentCell.ParentRow;
            if (parentRow == null)
            {
                return Tuple.Create(nextCell, leavingRow);
            }

            int? currentDisplayIndex = null;

            if (currentCell.Column != null)
            {
                currentDisplayIndex = currentCell.Column.DisplayIndex;
            }

            if (currentDisplayIndex.HasValue)
            {
                // Outside edit mode, Tab treats a merged span as one cell. For example, with a
                // span starting at 2 of width 3 and the current index 3, Next starts from 4 and
                // Previous from 2.
                if (!currentCell.IsInEditMode && this.currentMergedCellInfo != null)
                {
                    if (this.currentMergedCellInfo.HorizontalStart <= currentDisplayIndex &&
                        currentDisplayIndex < this.currentMergedCellInfo.HorizontalStart + this.currentMergedCellInfo.Width)
                    {
                        if (focusNavigationDirection == FocusNavigationDirection.Next)
                        {
                            currentDisplayIndex = this.currentMergedCellInfo.HorizontalStart + this.currentMergedCellInfo.Width - 1;
                        }
                        else if (focusNavigationDirection == FocusNavigationDirection.Previous)
                        {
                            currentDisplayIndex = this.currentMergedCellInfo.HorizontalStart;
                        }
                    }
                }

                if (CheckIsLeavingRow(parentRow, currentDisplayIndex.Value, focusNavigationDirection))
                {
                    var result = this.HandleDifferentRowCase(parentRow, focusNavigationDirection);
                    nextCell = result.Item1;
                    leavingRow = result.Item2;
                }
                else
                {
                    nextCell = this.HandleSameRowCase(parentRow, currentDisplayIndex.Value, focusNavigationDirection);
                }
            }

            if (nextCell != null && !nextCell.IsEnabled)
            {
                return this.FindNextCell(nextCell, focusNavigationDirection);
            }

            return Tuple.Create(nextCell, leavingRow);
        }

        /// <summary>
        /// Walks display indexes one step at a time in the Tab direction and reports true when no
        /// visible column remains. For example, with 4 columns, index 3 and Next, the walk steps to
        /// 4, leaves the range, and returns true. It returns false when the row has no grid.
        /// </summary>
        private static bool CheckIsLeavingRow(GridViewRowItem parentRow, int currentCellIndex, FocusNavigationDirection focusNavigationDirection)
        {
            GridViewDataControl dataControl = parentRow.GridViewDataControl;

            if (dataControl == null)
            {
                return false;
            }

            bool shouldLeaveRow = true;
            int offset = 0;

            if (focusNavigationDirection == FocusNavigationDirection.Next)
            {
                offset++;
            }
            else
            {
                offset--;
            }

            currentCellIndex += offset;
            while (currentCellIndex >= 0 && currentCellIndex < dataControl.InternalColumns.Count)
            {
                GridViewColumn column = dataControl.InternalColumns.ColumnFromDisplayIndex(currentCellIndex);
                if (column != null && column.IsVisible)
                {
                    shouldLeaveRow = false;
                    break;
                }
                currentCellIndex += offset;
            }
            return shouldLeaveRow;
        }

        /// <summary>
        /// Moves to another row found by FindNextRow and takes that row's first (Next) or last
        /// (Previous) visible cell. Starting the search at -1 or at Count lets the first step land
        /// on index 0 or Count - 1. Without an item or a next row, it returns a null cell with the
        /// flag.
        /// </summary>
        private Tuple<GridViewCell, bool> HandleDifferentRowCase(GridViewRowItem parentRow, FocusNavigationDirection focusNavigationDirection)
        {
            bool leavingRow = false;

            if (parentRow.Item != null)
            {
                var nextRowTuple = this.FindNextRow(parentRow, focusNavigationDirection);
                var nextRowItem = nextRowTuple.Item1;
                leavingRow = nextRowTuple.Item2;
                if (nextRowItem != null)
                {
                    int index = focusNavigationDirection == FocusNavigationDirection.Next ? -1 : this.InternalColumns.Count;
                    index = this.FindNextVisibleCellIndex(index, focusNavigationDirection);

                    this.ScrollColumnIntoView(this.InternalColumns.ColumnFromDisplayIndex(index));
                    GridViewCell gridViewCell = nextRowItem.TryGetCell(index) as GridViewCell;
                    return Tuple.Create(gridViewCell, leavingRow);
                }
            }

            return Tuple.Create((GridViewCell)null, leavingRow);
        }

        /// <summary>
        /// Returns the next visible cell in the same row, scrolling its column into view. It
        /// returns null when the row has no cells or the computed index is out of range.
        /// </summary>
        private GridViewCell HandleSameRowCase(GridViewRowItem parentRow, int currentCellIndex, FocusNavigationDirection focusNavigationDirection)
        {
            int cellsCount = parentRow.Cells.Count;
            if (cellsCount > 0)
            {
                var index = this.FindNextVisibleCellIndex(currentCellIndex, focusNavigationDirection);
                if (index < 0 || index > this.InternalColumns.Count - 1)
                {
                    return null;
                }

                this.ScrollColumnIntoView(this.InternalColumns.ColumnFromDisplayIndex(index));
                return parentRow.TryGetCell(index) as GridViewCell;
            }

            return null;
        }

        /// <summary>
        /// Steps one index at a time until a column exists at that position and is visible. If none
        /// is found, the index runs out of range: with 4 columns, Next from 3 returns 5 and
        /// Previous from 0 returns -2, which the callers reject.
        /// </summary>
        private int FindNextVisibleCellIndex(int currentCellIndex, FocusNavigationDirection focusNavigationDirection)
        {
            int nextCellIndex = currentCellIndex;
            int step = focusNavigationDirection == FocusNavigationDirection.Next ? 1 : -1;
            while (nextCellIndex >= -1 && nextCellIndex <= this.Columns.Count)
            {
                nextCellIndex += step;
                if (this.InternalColumns.OfType<GridViewColumn>().ElementAtOrDefault(nextCellIndex) != null &&
                    this.IsColumnVisible(nextCellIndex))
                {
                    break;
                }
            }

            return nextCellIndex;
        }

        /// <summary>
        /// A display index with no column counts as not visible.
        /// </summary>
        private bool IsColumnVisible(int displayIndex)
        {
            GridViewColumn column = this.InternalColumns.ColumnFromDisplayIndex(displayIndex);
            if (column == null)
            {
                return false;
            }

            return column.IsVisible;
        }
    }
}
