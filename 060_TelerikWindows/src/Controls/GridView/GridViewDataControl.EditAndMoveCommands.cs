/*
 * Wires the grid's routed editing commands (begin, commit, cancel, insert, delete) and its
 * keyboard navigation commands, and also holds the control panel items collection, the search
 * panel visibility event, the constructor and the load and unload handlers. Each Can...Execute
 * handler works out CanExecute from the current cell, current column, item count, edit state or
 * flow direction, then marks the query handled. Each Executed handler casts the sender, calls one
 * instance method and, for editing, passes that method's boolean result to ExecutePendingCommand.
 * All move commands go through ExecuteMoveCommands, which resets scroll-into-view attempts and
 * then calls Move with a FocusNavigationDirection. Control panel items always live in one private
 * collection: the coercion callback refills it instead of replacing it, and its change handler
 * sets or clears each content's DataContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.GridView.Selection;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents a data control that can display data.
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Commit is enabled only while the grid as a whole reports IsInEditMode; CanExecute starts
        /// false so a null sender leaves the command disabled.
        /// </summary>
        private static void CanCommitEditExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var dataControl = (GridViewDataControl)sender;

            if (dataControl != null)
            {
                e.CanExecute = dataControl.IsInEditMode;
            }

            // Marking the query handled stops it from routing further up the element tree once
            // this grid has answered it.
            e.Handled = true;
        }

        /// <summary>
        /// Commits the current cell's edit, then passes the commit's boolean result to
        /// ExecutePendingCommand.
        /// </summary>
        private static void OnCommitCellEditCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                var commit = dataControl.CommitCellEdit(dataControl.CurrentCell, false);
                dataControl.ExecutePendingCommand(commit);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Unlike the commit check above, this one asks the current cell itself whether it is
        /// editing, so it is disabled when there is no current cell even if some other edit is
        /// active.
        /// </summary>
        private static void CanCommitCellEditExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var dataControl = (GridViewDataControl)sender;

            if (dataControl != null && dataControl.CurrentCell != null)
            {
                e.CanExecute = dataControl.CurrentCell.IsInEditMode;
            }

            e.Handled = true;
        }

        /// <summary>
        /// When a merged cell is current but not yet editing, it is switched into edit mode and
        /// marked current first, and then the ordinary BeginEdit runs.
        /// </summary>
        private static void OnBeginEditCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;

            if (dataControl != null)
            {
                if (dataControl.CurrentMergedCell != null && !dataControl.CurrentMergedCell.IsInEditMode)
                {
                    dataControl.CurrentMergedCell.IsInEditMode = true;
                    dataControl.CurrentMergedCell.IsCurrent = true;
                }
                // The parameter is forwarded only when it is RoutedEventArgs; any other parameter
                // type reaches BeginEdit as null.
                var begin = dataControl.BeginEdit(e.Parameter as RoutedEventArgs);
                dataControl.ExecutePendingCommand(begin);
            }

            e.Handled = true;
        }

        private static void CanBeginEditExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var dataControl = (GridViewDataControl)sender;

            if (dataControl != null)
            {
                bool result = EvaluateBeginEditCanExecute(dataControl);
                e.CanExecute = result;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Returns true only when a current cell exists, has a column, is not already editing, and
        /// that column's CanEdit accepts the cell's DataContext. Because result starts true, the
        /// &amp;= gives the same value as plain assignment; any missing piece or an active edit
        /// falls to the else branch and yields false.
        /// </summary>
        private static bool EvaluateBeginEditCanExecute(GridViewDataControl gridViewDataControl)
        {
            bool result = true;

            if (gridViewDataControl.CurrentCell != null && gridViewDataControl.CurrentCell.Column != null && !gridViewDataControl.CurrentCell.IsInEditMode)
            {
                result &= gridViewDataControl.CurrentCell.Column.CanEdit(gridViewDataControl.CurrentCell.DataContext);
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Starts inserting a new row, scrolling first when the new row sits at the bottom so it is
        /// in view before BeginInsert runs.
        /// </summary>
        private static void OnBeginInsertCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                // The callback ignores the element it is given; it only starts the insert once the
                // asynchronous scroll finishes.
                Action<FrameworkElement> goToRowAction = (el) =>
                                                         {
                                                             var begin = dataControl.BeginInsert();
                                                             dataControl.ExecutePendingCommand(begin);
                                                         };

                if (dataControl.NewRowPosition == GridViewNewRowPosition.Bottom)
                {
                    // Items.Count is one past the last item, so with 10 items the grid scrolls to
                    // index 10, where the bottom new row appears.
                    int index = dataControl.Items.Count;

                    // Grouped data jumps the scroll viewer straight to the bottom and begins the
                    // insert at once. When the scroll viewer is null or the data is not grouped,
                    // the asynchronous scroll with the callback is used instead.
                    if (dataControl.ItemsScrollViewer != null && dataControl.Items.IsGrouped)
                    {
                        dataControl.ItemsScrollViewer.ScrollToBottom();
                        bool result = dataControl.BeginInsert();
                        dataControl.ExecutePendingCommand(result);
                    }
                    else
                    {
                        dataControl.ScrollIndexIntoViewAsync(index, goToRowAction);
                    }
                }
                else
                {
                    // For a new row that is not at the bottom, no scrolling is done and the insert
                    // begins immediately.
                    var result = dataControl.BeginInsert();
                    dataControl.ExecutePendingCommand(result);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Insert is enabled only when users may insert rows, the grid is not read-only and no edit
        /// is in progress.
        /// </summary>
        private static void CanBeginInsertExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var dataControl = (GridViewDataControl)sender;

            if (dataControl != null)
            {
                e.CanExecute = dataControl.CanUserInsertRows && !dataControl.IsReadOnly && !dataControl.IsInEditMode;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Cancels only the cell-level edit, then always passes true to ExecutePendingCommand,
        /// because CancelEdit's outcome is not read here.
        /// </summary>
        private static void OnCancelCellEditCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.CancelEdit(GridViewEditingUnit.Cell);
                dataControl.ExecutePendingCommand(true);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Both cancel commands share the grid-wide edit check, so either one is enabled whenever
        /// any edit is active.
        /// </summary>
        private static void CanCancelCellEditExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsGridViewDataControlInEditMode(sender);

            e.Handled = true;
        }

        /// <summary>
        /// Same as cell cancel, but the whole row's edit is cancelled.
        /// </summary>
        private static void OnCancelRowEditCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.CancelEdit(GridViewEditingUnit.Row);
                dataControl.ExecutePendingCommand(true);
            }

            e.Handled = true;
        }

        private static void CanCancelRowEditExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsGridViewDataControlInEditMode(sender);

            e.Handled = true;
        }

        private static bool IsGridViewDataControlInEditMode(object sender)
        {
            var dataControl = (GridViewDataControl)sender;
            return dataControl != null && dataControl.IsInEditMode;
        }

        /// <summary>
        /// A null parameter or KeyEventArgs (the command raised from a key press) deletes the
        /// selected items; any other parameter is treated as the single item to delete.
        /// </summary>
        private static void OnDeleteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                var delete = false;
                if (e.Parameter == null || (e.Parameter != null && e.Parameter is KeyEventArgs))
                {
                    delete = dataControl.TryDeleteSelectedItems();
                }
                else
                {
                    delete = dataControl.TryDeleteItem(e.Parameter);
                }

                dataControl.ExecutePendingCommand(delete);
                // After deleting, focus returns to the grid and CurrentCellInfo is rebuilt from
                // the current item and column, so the current cell again points at a live item.
                dataControl.Focus();
                if (dataControl.CurrentItem != null && dataControl.CurrentColumn != null)
                {
                    dataControl.CurrentCellInfo = new GridViewCellInfo(dataControl.CurrentItem, dataControl.CurrentColumn);
                }

                // Deletion changes which commands apply, so a requery is requested to refresh
                // every CanExecute state.
                dataControl.SuggestCommandRequery();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Whether delete is allowed is decided by GetCanExecuteDelete from the same parameter the
        /// executed handler later receives.
        /// </summary>
        private static void CanDeleteExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var dataControl = (GridViewDataControl)sender;

            if (dataControl != null)
            {
                e.CanExecute = dataControl.GetCanExecuteDelete(e.Parameter);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Every move handler forwards the parameter only when it is KeyEventArgs; otherwise the
        /// move method gets null.
        /// </summary>
        private static void OnMoveLeftCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveLeft(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Ensures there is a current column first, which can change CurrentColumn as a side effect
        /// of a mere query. Left to right, moving left is blocked only at DisplayIndex 0. Right to
        /// left, the visual left is the highest index, so with 5 columns it is blocked at
        /// DisplayIndex 4.
        /// </summary>
        private static void CanMoveLeftExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var dataControl = (GridViewDataControl)sender;

            SetCurrentColumnIfNeeded(dataControl);

            if (dataControl != null && dataControl.CurrentCell != null && dataControl.CurrentCell.Column != null)
            {
                if (dataControl.FlowDirection == FlowDirection.LeftToRight)
                {
                    e.CanExecute = dataControl.CurrentCell.Column.DisplayIndex != 0;
                }
                else
                {
                    e.CanExecute = (dataControl.CurrentCell.Column.DisplayIndex != (dataControl.Columns.Count - 1));
                }
            }

            e.Handled = true;
        }

        private static void OnMoveRightCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveRight(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Mirror of the left check: left to right it is blocked at the last display index
        /// (Columns.Count - 1), right to left at index 0.
        /// </summary>
        private static void CanMoveRightExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var dataControl = (GridViewDataControl)sender;

            SetCurrentColumnIfNeeded(dataControl);

            if (dataControl != null && dataControl.CurrentCell != null && dataControl.CurrentCell.Column != null)
            {
                if (dataControl.FlowDirection == FlowDirection.LeftToRight)
                {
                    e.CanExecute = dataControl.CurrentCell.Column.DisplayIndex != (dataControl.Columns.Count - 1);
                }
                else
                {
                    e.CanExecute = dataControl.CurrentCell.Column.DisplayIndex != 0;
                }
            }

            e.Handled = true;
        }

        private static void OnMoveUpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveUp(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Up is allowed when the current index is above 0; down is allowed unless the index equals
        /// Items.Count - 1. With 3 items, index 2 blocks down. With no current item the index is
        /// -1, so up is off and down is on. In an empty grid both sides are -1, so down is off as
        /// well.
        /// </summary>
        private static bool CanMoveUpDownExecute(object sender, FocusNavigationDirection direction)
        {
            var dataControl = sender as GridViewDataControl;
            if (dataControl != null)
            {
                SetCurrentColumnIfNeeded(dataControl);

                var currentIndex = GetCurrentIndexFromCurrentCellOrItem(dataControl);

                if (direction == FocusNavigationDirection.Up)
                {
                    return currentIndex > 0;
                }

                return currentIndex != dataControl.Items.Count - 1;
            }

            return false;
        }

        private static void CanMoveUpExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanMoveUpDownExecute(sender, FocusNavigationDirection.Up);

            e.Handled = true;
        }

        private static void OnMoveDownCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveDown(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Fills an empty CurrentColumn from a valid CurrentCellInfo, or else from the first
        /// column, leaving it null when there are no columns. It does nothing once CurrentColumn is
        /// set, and it tolerates a null grid because callers run it before their own null check.
        /// </summary>
        private static void SetCurrentColumnIfNeeded(GridViewDataControl dataControl)
        {
            if (dataControl != null && dataControl.CurrentColumn == null)
            {
                if (dataControl.CurrentCellInfo != null && dataControl.CurrentCellInfo.IsValid)
                {
                    dataControl.CurrentColumn = dataControl.CurrentCellInfo.Column;
                }
                else
                {
                    dataControl.CurrentColumn = dataControl.Columns.Count > 0 ? dataControl.Columns[0] : null;
                }
            }
        }

        private static void CanMoveDownExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanMoveUpDownExecute(sender, FocusNavigationDirection.Down);

            e.Handled = true;
        }

        /// <summary>
        /// Prefers the item of a valid CurrentCellInfo. If that cell info is invalid or its item is
        /// not in Items (IndexOf gives -1), it falls back to CurrentItem's index, and it still
        /// returns -1 when neither is found.
        /// </summary>
        private static int GetCurrentIndexFromCurrentCellOrItem(GridViewDataControl grid)
        {
            var currentIndex = -1;

            object item;
            if (grid.CurrentCellInfo != null && TryGetItemFromCell(grid.CurrentCellInfo, out item))
            {
                currentIndex = grid.Items.IndexOf(item);
            }

            if (currentIndex == -1)
            {
                currentIndex = grid.Items.IndexOf(grid.CurrentItem);
            }

            return currentIndex;
        }

        /// <summary>
        /// Only a valid cell info yields its item; otherwise item stays null and false is returned.
        /// </summary>
        private static bool TryGetItemFromCell(GridViewCellInfo cellInfo, out object item)
        {
            item = null;

            if (cellInfo.IsValid)
            {
                item = cellInfo.Item;
                return true;
            }

            return false;
        }

        private static void OnMoveNextCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveNext(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        private static void CanMoveNextExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GetCanMoveNextExecute(sender, e);

            e.Handled = true;
        }

        /// <summary>
        /// Next and Previous are both enabled whenever a current cell exists, after a current
        /// column has been ensured. This helper leaves Handled to its callers.
        /// </summary>
        private static void GetCanMoveNextExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var canMove = false;
            var dataControl = sender as GridViewDataControl;
            SetCurrentColumnIfNeeded(dataControl);

            if (dataControl != null)
            {
                canMove = dataControl.CurrentCell != null;
            }

            e.CanExecute = canMove;
        }

        private static void OnMovePreviousCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MovePrevious(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        private static void CanMovePreviousExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GetCanMoveNextExecute(sender, e);

            e.Handled = true;
        }

        private static void OnMoveFirstCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveFirst(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// First reuses the left check, so it is enabled unless the current column is already the
        /// leftmost one in the current flow direction.
        /// </summary>
        private static void CanMoveFirstExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveLeftExecute(sender, e);

            e.Handled = true;
        }

        private static void OnMoveLastCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveLast(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Last reuses the right check, so it is disabled only at the rightmost column in the
        /// current flow direction.
        /// </summary>
        private static void CanMoveLastExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveRightExecute(sender, e);

            e.Handled = true;
        }

        private static void OnMoveHomeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveHome(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Home is enabled if moving either left or up is possible. Both checks write e.CanExecute,
        /// so each result is saved before the next check overwrites it, and then they are combined
        /// with OR.
        /// </summary>
        private static void CanMoveHomeExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveLeftExecute(sender, e);
            var canMoveLeft = e.CanExecute;
            CanMoveUpExecute(sender, e);
            var canMoveUp = e.CanExecute;

            e.CanExecute = canMoveLeft || canMoveUp;

            e.Handled = true;
        }

        private static void OnMoveEndCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveEnd(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// End follows the same pattern with right and down: enabled when either move is possible.
        /// </summary>
        private static void CanMoveEndExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveRightExecute(sender, e);
            var canMoveRight = e.CanExecute;
            CanMoveDownExecute(sender, e);
            var canMoveDown = e.CanExecute;

            e.CanExecute = canMoveDown || canMoveRight;

            e.Handled = true;
        }

        private static void OnMovePageDownCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MovePageDown(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// PageDown, like Bottom below, is enabled exactly when moving down one row is.
        /// </summary>
        private static void CanMovePageDownExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveDownExecute(sender, e);

            e.Handled = true;
        }

        private static void OnMovePageUpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MovePageUp(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        /// <summary>
        /// PageUp, like Top below, is enabled exactly when moving up one row is.
        /// </summary>
        private static void CanMovePageUpExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveUpExecute(sender, e);

            e.Handled = true;
        }

        private static void OnMoveBottomCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveBottom(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        private static void CanMoveBottomExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveDownExecute(sender, e);

            e.Handled = true;
        }

        private static void OnMoveTopCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataControl = (GridViewDataControl)sender;
            if (dataControl != null)
            {
                dataControl.MoveTop(e.Parameter as KeyEventArgs);
            }

            e.Handled = true;
        }

        private static void CanMoveTopExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanMoveUpExecute(sender, e);

            e.Handled = true;
        }

        /// <summary>
        /// Each Move* method below only maps its key action to a FocusNavigationDirection and goes
        /// through ExecuteMoveCommands.
        /// </summary>
        internal void MoveTop(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Top, args);
        }

        internal void MoveBottom(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Bottom, args);
        }

        internal void MovePageUp(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.PageUp, args);
        }

        internal void MovePageDown(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.PageDown, args);
        }

        internal void MoveEnd(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.End, args);
        }

        internal void MoveHome(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Home, args);
        }

        internal void MoveLast(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Last, args);
        }

        internal void MoveFirst(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.First, args);
        }

        internal void MoveNext(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Next, args);
        }

        internal void MovePrevious(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Previous, args);
        }

        internal void MoveLeft(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Left, args);
        }

        internal void MoveRight(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Right, args);
        }

        internal void MoveUp(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Up, args);
        }

        internal void MoveDown(KeyEventArgs args)
        {
            this.ExecuteMoveCommands(FocusNavigationDirection.Down, args);
        }

        /// <summary>
        /// Scroll-into-view attempts are reset before every move, so each keyboard move starts
        /// after that reset rather than alongside an earlier request.
        /// </summary>
        internal void ExecuteMoveCommands(FocusNavigationDirection direction, KeyEventArgs args)
        {
            this.InvalidateScrollIntoViewAttempts();
            this.Move(direction, args);
        }

        /// <summary>
        /// Virtual so a derived grid can change how a requery is requested; the base version asks
        /// WPF's CommandManager to raise CanExecute queries again.
        /// </summary>
        internal virtual void SuggestCommandRequery()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Gets or sets the collection with control panel items.
        /// </summary>
        public ObservableCollection<IControlPanelItem> ControlPanelItems
        {
            // Backed by a dependency property whose value the constructor sets to the private
            // controlPanelItems instance, and which coercion keeps at that instance.
            get { return (ObservableCollection<IControlPanelItem>)this.GetValue(GridViewDataControl.ControlPanelItemsProperty); }
            set { this.SetValue(GridViewDataControl.ControlPanelItemsProperty, value); }
        }

        /// <summary>
        /// Coercion callback that does not adopt an assigned collection. It copies that
        /// collection's entries into the private controlPanelItems and returns that same instance,
        /// so the property value never changes identity. Only concrete ControlPanelItem entries are
        /// copied (OfType), so other IControlPanelItem implementations are dropped, and each copied
        /// item loads its templates before it is added.
        /// </summary>
        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            GridViewDataControl grid = d as GridViewDataControl;
            ObservableCollection<IControlPanelItem> items = baseValue as ObservableCollection<IControlPanelItem>;

            if (grid != null && grid.controlPanelItems != null)
            {
                // The change handler is detached before Clear, so the reset notification from
                // Clear is not processed.
                if (grid.controlPanelItems.Count != 0)
                {
                    grid.controlPanelItems.CollectionChanged -= new NotifyCollectionChangedEventHandler(grid.OnControlPanelItemsCollectionChanged);
                    grid.controlPanelItems.Clear();
                }

                // The handler is attached before the Add loop, so each Add raises a change and
                // gets its content's DataContext set to the grid. When the constructor assigns the
                // private collection itself, it is still empty, so this path only subscribes the
                // handler and adds nothing.
                if (items != null)
                {
                    grid.controlPanelItems.CollectionChanged += new NotifyCollectionChangedEventHandler(grid.OnControlPanelItemsCollectionChanged);
                    foreach (var item in items.OfType<ControlPanelItem>())
                    {
                        item.LoadTemplates();
                        grid.controlPanelItems.Add(item);
                    }
                }
            }

            return grid.controlPanelItems;
        }

        /// <summary>
        /// Added items have their templates loaded only if neither Content nor ButtonContent is set
        /// yet, and their content gets the grid as DataContext so its bindings resolve against the
        /// grid. Removed items have that DataContext cleared. Added items are matched as concrete
        /// ControlPanelItem, removed ones by the interface.
        /// </summary>
        private void OnControlPanelItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    ControlPanelItem panelItem = item as ControlPanelItem;
                    if (panelItem != null)
                    {
                        if (panelItem.Content == null && panelItem.ButtonContent == null)
                        {
                            panelItem.LoadTemplates();
                        }

                        FrameworkElement content = panelItem.Content as FrameworkElement;
                        if (content != null)
                        {
                            content.DataContext = this;
                        }
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    IControlPanelItem panelItem = item as IControlPanelItem;
                    if (panelItem != null)
                    {
                        FrameworkElement content = panelItem.Content as FrameworkElement;
                        if (content != null)
                        {
                            content.DataContext = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the search panel is shown or hidden.
        /// </summary>
        public event EventHandler<VisibilityChangedEventArgs> SearchPanelVisibilityChanged
        {
            // Lock-free subscribe: it reads the current delegate, combines it with the new
            // handler, and CompareExchange stores the result only if the field is still what was
            // read. If another thread changed the field in between, the loop retries with the
            // fresh value, so concurrent subscriptions are not lost.
            add
            {
                EventHandler<VisibilityChangedEventArgs> handler = this.searchPanelVisibilityChangedEvent;
                EventHandler<VisibilityChangedEventArgs> newHandler;

                do
                {
                    newHandler = handler;
                    EventHandler<VisibilityChangedEventArgs> newHandlerValue =
                        (EventHandler<VisibilityChangedEventArgs>)Delegate.Combine(newHandler, value);
                    handler = Interlocked.CompareExchange(ref this.searchPanelVisibilityChangedEvent, newHandlerValue, newHandler);
                }
                while (handler != newHandler);
            }

            // Same retry loop with Delegate.Remove; removing a handler that is not subscribed
            // leaves the delegate as it was.
            remove
            {
                EventHandler<VisibilityChangedEventArgs> handler = this.searchPanelVisibilityChangedEvent;
                EventHandler<VisibilityChangedEventArgs> newHandler;

                do
                {
                    newHandler = handler;
                    EventHandler<VisibilityChangedEventArgs> newHandlerValue =
                        (EventHandler<VisibilityChangedEventArgs>)Delegate.Remove(newHandler, value);
                    handler = Interlocked.CompareExchange(ref this.searchPanelVisibilityChangedEvent, newHandlerValue, newHandler);
                }
                while (handler != newHandler);
            }
        }

        /// <summary>
        /// The single collection instance that ControlPanelItems always resolves to; it is readonly
        /// so coercion can only refill it, never swap it.
        /// </summary>
        private readonly ObservableCollection<IControlPanelItem> controlPanelItems = new ObservableCollection<IControlPanelItem>();
        private AggregateResultCollection aggregateResults = new AggregateResultCollection();
        private List<Action> initColumnWidthActions = new List<Action>();
        /// <summary>
        /// Hash sets hold each row item at most once, so adding a row that is already present
        /// changes nothing.
        /// </summary>
        private HashSet<GridViewRowItem> rowTrackingRoot = new HashSet<GridViewRowItem>();
        private HashSet<GridViewRowItem> recycledTracikingRoot = new HashSet<GridViewRowItem>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewDataControl"/> class.
        /// </summary>
        public GridViewDataControl()
        {
            this.ShouldSetPastedValues = true;
            this.oldFrozenColumns = new List<GridViewColumn>();
            // Assigning the private collection here runs the coercion callback while the
            // collection is still empty, which is what first attaches the collection change
            // handler.
            this.SetValue(ControlPanelItemsProperty, this.controlPanelItems);
            this.InternalColumns = new GridViewColumnCollectionInternal(this);
            // The column collection is created before its change handler is attached, so columns
            // added later raise OnColumnsChanged.
            this.InternalColumns.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnColumnsChanged);
            this.ShouldSetCurrentMergedCellOnCurrentCellChanged = true;
            this.ColumnGroups = new ObservableCollection<GridViewColumnGroup>();
            // Registered with handledEventsToo set to true, so OnAnyMouseUp also receives
            // left-button releases that child elements have already marked handled.
            this.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnAnyMouseUp), true);
            // The details provider gets the grid's row-details callbacks for loading, unloading,
            // the visibility change (a Func returning bool, called before the change) and the
            // change itself.
            this.rowDetailsProvider = new DetailsProvider(
                null,
                Visibility.Collapsed,
                null,
                false,
                new Action<FrameworkElement>(this.OnLoadingRowDetails),
                new Action<FrameworkElement>(this.OnUnloadingRowDetails),
                new Func<Visibility?, bool>(this.OnRowDetailsVisibilityChanging),
                new Action<FrameworkElement>(this.OnRowDetailsVisibilityChanged));
            this.ItemStorage = new ItemAttachedStorage();
            this.ItemHeightsStorage = new ItemDataCellPresenterHeightStorage();
            this.CellSelection = new CellSelectionHandler(this);
            this.SelectionDispatcher = new CellAndRowSelectionDispatcher(this);
            this.SelectionDrag = new Telerik.Windows.Controls.GridView.Selection.SelectionDrag(this);
            this.CellLocator = new DefaultCellLocator(this);
            this.InitializeCultureInfo();
            this.InitializeGroupCount();
            this.InitializeSelectionMode();
            this.Selection = new CompositeSelectionHandler(this);
            this.GroupDescriptors.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnGroupDescriptorsCollectionChanged);
            this.GroupDescriptors.ItemChanged += new EventHandler<ItemChangedEventArgs<IGroupDescriptor>>(this.GroupDescriptors_ItemChanged);
            this.BindLanguagePropertyRelay();
            // Stylus flicks and press-and-hold are turned off on the grid.
            Stylus.SetIsFlicksEnabled(this, false);
            Stylus.SetIsPressAndHoldEnabled(this, false);
            // Loaded and Unloaded can each fire more than once in WPF, so the work in these
            // handlers runs again on every load and unload.
            this.Loaded += new RoutedEventHandler(this.OnLoaded);
            this.Unloaded += new RoutedEventHandler(this.OnUnloaded);
        }

        /// <summary>
        /// For realized rows whose item does not implement INotifyPropertyChanged,
        /// AddIctdSubscriptions is called; null items are skipped.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.VirtualizingPanel != null)
            {
                foreach (var row in this.VirtualizingPanel.Children.OfType<GridViewRow>())
                {
                    var notifyingItem = row.Item as INotifyPropertyChanged;
                    if (notifyingItem == null && row.Item != null)
                    {
                        this.AddIctdSubscriptions(row.Item);
                    }
                }
            }

            this.AttachPropertyChangedTimerIfNeeded();
            this.InitializeTouch();

            // When columns can be selected, each column marked IsSelected whose selected-cell
            // count differs from Items.Count gets a cell region built from its DisplayIndex, 0, 1
            // and Items.Count selected. For example, a selected column with 40 of 50 cells
            // selected has that region selected again, while one already at 50 is left alone.
            if (this.EffectiveCanUserSelectColumns)
            {
                var selectedColumns = this.Columns.OfType<GridViewColumn>().Where(c => c.IsSelected).ToList();
                if (selectedColumns.Count > 0)
                {
                    foreach (var column in selectedColumns)
                    {
                        if (this.SelectedCellsCountForColumn[column] != this.Items.Count)
                        {
                            var region = new CellRegion(column.DisplayIndex, 0, 1, this.Items.Count);
                            this.Selection.SelectCellRegion(region);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the load-time work: it clears property descriptor value-changed subscriptions,
        /// detaches dispatcher shutdown handling and the property-changed timer, and cleans up
        /// touch support.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.ClearPropertyDescriptorValueChangedSubscriptions();
            this.DetachDispatcherShutdown();
            this.DetachPropertyChangedTimerIfNeeded();
            this.CleanUpTouch();
        }
    }
}
