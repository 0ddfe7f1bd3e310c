/*
 * Handles selection, touch input and sorting for the grid data control. SelectionUnit switches
 * between row and cell selection: it clears the store that does not match the new unit and
 * rebuilds or resets the selected-index holder, while changing and changed events let handlers
 * veto or observe selection changes. InitializeTouch registers handlers with TouchManager, and
 * OnTouchDown sets two flags for each touch that the later tap, swipe and swipe-finished handlers
 * read, so touch-down has to run first in each gesture. Taps are routed to the cell under the
 * point, or else to the row, and swipes scroll ItemsScrollViewer. Sorting commits any edit, raises
 * Sorting, rewrites SortDescriptors with notifications suspended and then hands the Sorted event
 * to ExecuteAsyncAction.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Controls.GridView.Selection;
    using Telerik.Windows.Data;
    using Telerik.Windows.DragDrop;
    using Telerik.Windows.Input.Touch;
    using TouchEventArgs = System.Windows.Input.TouchEventArgs;

    public partial class GridViewDataControl
    {
        #region Selection

        /// <summary>
        /// Occurs before <see cref="RadGridView"/>'s SelectedCells change.
        /// </summary>
        public event EventHandler<GridViewSelectedCellsChangingEventArgs> SelectedCellsChanging
        {
            // The event is backed by a private delegate field rather than a routed event, so
            // OnSelectedCellsChanging invokes its subscribers directly.
            add { this.selectedCellsChangingEvent += value; }
            remove { this.selectedCellsChangingEvent -= value; }
        }

        /// <summary>
        /// Occurs before the user's input changes the selected items; a handler that sets Cancel keeps the selection.
        /// </summary>
        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

        /// <summary>
        /// Returns true when nothing is subscribed. Otherwise it raises SelectionChanging with
        /// fresh args and returns false only if a handler set Cancel, so false means a handler
        /// vetoed the change.
        /// </summary>
        internal bool RaiseSelectionChanging()
        {
            var handler = this.SelectionChanging;
            if (handler == null)
            {
                return true;
            }

            var args = new SelectionChangingEventArgs();
            handler(this, args);
            return !args.Cancel;
        }

        /// <summary>
        /// Gets or sets <see cref="RadGridView" /> selection unit.
        /// </summary>
        public GridViewSelectionUnit SelectionUnit
        {
            get
            {
                return (GridViewSelectionUnit)this.GetValue(SelectionUnitProperty);
            }
            set
            {
                this.SetValue(SelectionUnitProperty, value);
            }
        }

        /// <summary>
        /// Callback for SelectionUnitProperty. The combination check runs before anything is
        /// cleared. Switching to FullRow clears cell selection, and switching to any other unit
        /// clears item selection and the cached selected indices, so only the store that matches
        /// the new unit keeps entries. The index holder is then rebuilt or reset, and cells and
        /// rows are notified so their visuals follow the new unit.
        /// </summary>
        static void OnSelectionUnitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var owner = d as GridViewDataControl;
            owner.ValidateCanUserSelectColumnsAndSelectionCombinations();
            GridViewSelectionUnit newValue = (GridViewSelectionUnit)e.NewValue;
            if (newValue == GridViewSelectionUnit.FullRow)
            {
                owner.CellSelection.UnselectAll();
            }
            else
            {
                owner.ItemSelection.UnselectAll();

                // Clear indices cache
                if (owner.SelectedIndicesHolder != null)
                {
                    owner.SelectedIndicesHolder.ClearSelectedIndices();
                }
            }

            if (owner.ShouldInitializeSelectedIndexHolder())
            {
                owner.InitializeSelectedIndexHolder();
            }
            else
            {
                owner.ResetSelectedIndexHolder();
            }

            owner.NotifyPropertyChanged(d, SelectionUnitPropertyName, e, UpdateTarget.Cells | UpdateTarget.Rows);
        }
        #region Cells

        /// <summary>
        /// The changed delegate is invoked only when subscribed, but command requery and the
        /// SelectedCells property notification always run, so bound commands and bindings refresh
        /// even with no event subscribers.
        /// </summary>
        internal virtual void OnSelectedCellsChanged(CellInfoCollection selectedCells, CellInfoCollection unselectedCells)
        {
            if (this.selectedCellsChangedEvent != null)
            {
                var eventArgs = new GridViewSelectedCellsChangedEventArgs(selectedCells, unselectedCells);
                this.selectedCellsChangedEvent(this, eventArgs);
            }

            this.SuggestCommandRequery();
            this.OnPropertyChanged("SelectedCells");
        }

        /// <summary>
        /// Only FullRow gives row-level cues. Every other unit gives cell-level cues, and
        /// ShouldCellDisplayVisualCues is the exact negation, so exactly one of the two is true.
        /// </summary>
        internal bool ShouldRowDisplayVisualCues()
        {
            if (this.SelectionUnit == GridViewSelectionUnit.FullRow)
            {
                return true;
            }

            return false;
        }

        internal bool ShouldCellDisplayVisualCues()
        {
            return !this.ShouldRowDisplayVisualCues();
        }

        /// <summary>
        /// The same args instance is passed to the handlers, so a Cancel set by any of them is
        /// visible to RequestCellSelectionChange afterwards.
        /// </summary>
        protected virtual void OnSelectedCellsChanging(GridViewSelectedCellsChangingEventArgs args)
        {
            if (this.selectedCellsChangingEvent != null)
            {
                this.selectedCellsChangingEvent(this, args);
            }
        }

        /// <summary>
        /// Wraps the pending change in changing-event args that carry its IsCancelable flag, raises
        /// them, and returns true unless a handler set Cancel.
        /// </summary>
        internal bool RequestCellSelectionChange(SelectedCellsChange selectionChange)
        {
            var e = new GridViewSelectedCellsChangingEventArgs(selectionChange.SelectedCells, selectionChange.UnselectedCells, selectionChange.IsCancelable);
            this.OnSelectedCellsChanging(e);

            return !e.Cancel;
        }

        /// <summary>
        /// Sets anchor for item selection.
        /// </summary>
        public void SetSelectionAnchor(object anchorItem)
        {
            // An item that is not in Items throws an ArgumentException naming the parameter,
            // before any anchor changes.
            if (!this.Items.Contains(anchorItem))
            {
                throw new ArgumentException("Supplied item does not belong to this GridViewDataControl", "anchorItem");
            }

            // With columns, the anchor is expressed as a cell on the first column and routed
            // through the cell overload, which also validates it. With no columns, only the item
            // anchor is set.
            if (this.HasColumns)
            {
                GridViewCellInfo anchorInfo = new GridViewCellInfo(anchorItem, this.Columns[0], this);
                this.SetSelectionAnchor(anchorInfo);
            }
            else
            {
                this.Selection.SetAnchorItem(anchorItem);
            }
        }

        /// <summary>
        /// Sets anchor cell and row for cell selection.
        /// </summary>
        /// <param name="anchorInfo">GridViewCellInfo for the anchor.</param>
        public void SetSelectionAnchor(Telerik.Windows.Controls.GridViewCellInfo anchorInfo)
        {
            // Invalid cell info throws before the selection anchor is touched.
            if (!anchorInfo.IsValidForDataControl(this))
            {
                throw new ArgumentException("Supplied GridViewCellInfo is not valid for this GridViewDataControl", "anchorInfo");
            }

            this.Selection.SetAnchor(anchorInfo);
        }

        /// <summary>
        /// Gets the anchor row for row selection.
        /// </summary>
        /// <returns>The selection anchor data item.</returns>
        public object GetSelectionAnchorItem()
        {
            // Reads the item store's anchor, while GetSelectionAnchorCell reads the cell store's
            // anchor, so each getter reflects its own store.
            return this.Selection.ItemSelection.SelectionAnchor;
        }

        /// <summary>
        /// Gets the anchor cell for cell selection.
        /// </summary>
        /// <returns>The selection anchor cell.</returns>
        public GridViewCellInfo GetSelectionAnchorCell()
        {
            return this.Selection.CellSelection.Anchor;
        }
        #endregion
        /// <summary>
        /// Turning selection off ends any selection drag in progress. On a RadGridView, the
        /// column-selection button is visible only when the new value and CanUserSelectColumns are
        /// both true, and any other combination collapses it.
        /// </summary>
        protected override void OnCanUserSelectChanged(bool oldValue, bool newValue)
        {
            if (!newValue && this.SelectionDrag != null)
            {
                this.SelectionDrag.End();
            }

            var grid = this as RadGridView;
            if (grid != null)
            {
                if (newValue && grid.CanUserSelectColumns)
                {
                    grid.ColumnsSelectionButtonVisibility = Visibility.Visible;
                }
                else
                {
                    grid.ColumnsSelectionButtonVisibility = Visibility.Collapsed;
                }
            }
        }

        internal SelectionDrag GetSelectionDrag()
        {
            return this.SelectionDrag;
        }

        /// <summary>
        /// In Cell unit, SelectedItem is forced back to null, so no row-level selected item
        /// persists. Otherwise, when the Control key is up, multiple selection is off and the item
        /// is cleared, the cells of the previous item are unselected. For a non-null new item, the
        /// indices cache is brought up to date.
        /// </summary>
        protected override void OnSelectedItemChanged(object oldItem, object newItem)
        {
            if (this.SelectionUnit == GridViewSelectionUnit.Cell)
            {
                this.SelectedItem = null;
            }
            else if (!KeyboardModifiers.IsControlDown && !this.CanSelectMultipleItems)
            {
                if (newItem == null)
                {
                    // Matches only cells whose Item is the previous item by reference, and cells
                    // with a null Item are never matched.
                    var unselectedCells = this.CellSelection.SelectedCells.Where(x => x.Item != null && x.Item == oldItem);

                    foreach (var cell in unselectedCells)
                    {
                        this.CellSelection.Unselect(cell);
                    }
                }
            }

            int index;
            if (newItem != null && this.SelectedIndicesHolder != null)
            {
                this.SelectedIndicesHolder.UpdateIndicesIfNecessary(newItem, out index);
            }
        }

        /// <summary>
        /// The setter assigns only when the reference differs. The value may be null, which is why
        /// readers check it before use.
        /// </summary>
        internal Telerik.Windows.Controls.GridView.Selection.SelectedIndicesHolder SelectedIndicesHolder
        {
            get
            {
                return this.selectedIndicesHolder;
            }
            set
            {
                if (this.selectedIndicesHolder != value)
                {
                    this.selectedIndicesHolder = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// CleanUpTouch runs first, so calling this again does not register each of the eight
        /// handlers a second time.
        /// </summary>
        private void InitializeTouch()
        {
            this.CleanUpTouch();
            TouchManager.AddTouchDownEventHandler(this, this.OnTouchDown, false);
            TouchManager.AddTapEventHandler(this, this.OnTap, false);
            TouchManager.AddSwipeStartedEventHandler(this, this.OnSwipeStarted, false);
            TouchManager.AddSwipeEventHandler(this, this.OnSwipe, false);
            TouchManager.AddSwipeFinishedEventHandler(this, this.OnSwipeFinished, false);
            TouchManager.AddSwipeInertiaStartedEventHandler(this, this.OnSwipeInertiaStarted, false);
            TouchManager.AddSwipeInertiaEventHandler(this, this.OnSwipeInertia, false);
            TouchManager.AddSwipeInertiaFinishedEventHandler(this, this.OnSwipeInertiaFinished, false);
        }

        /// <summary>
        /// Runs at the start of each touch and resets both flags, so no state carries over from a
        /// previous gesture.
        /// </summary>
        private void OnTouchDown(object sender, TouchEventArgs e)
        {
            this.shouldDisableSwipeAndTap = false;
            this.disableExpandingGroupAfterSwipe = false;

            FrameworkElement element = e.OriginalSource as FrameworkElement;
            if (element != null)
            {
                // A touch inside a Popup other than the one hosting this grid disables tap and
                // swipe for the gesture and skips the remaining checks. When the grid is not in a
                // popup at all, any popup counts as foreign.
                Popup popup = element.ParentOfType<Popup>();
                Popup parentPopup;
                if (popup != null)
                {
                    parentPopup = this.ParentOfType<Popup>();
                    if (parentPopup == null || !parentPopup.Equals(popup))
                    {
                        this.shouldDisableSwipeAndTap = true;
                        return;
                    }
                }

                // While grouping, a touch on a toggle button inside a group row or group header
                // row sets the flag that makes OnSwipeFinished swallow the next mouse up, so
                // ending a swipe there does not toggle the group.
                if (this.IsGrouping)
                {
                    if (element.ParentOfType<GridViewGroupRow>() != null || element.ParentOfType<GroupHeaderRow>() != null)
                    {
                        if (element.ParentOfType<ToggleButton>() != null)
                        {
                            this.disableExpandingGroupAfterSwipe = true;
                        }
                    }
                }

                // A cell whose editor presenter shows a RadComboBox or a standard ComboBox
                // disables tap and swipe, and other editors keep normal handling.
                var cell = element.ParentOfType<GridViewCell>();
                if (cell != null && cell.Content != null)
                {
                    var editorPresenter = cell.Content as GridViewEditorPresenter;
                    if (editorPresenter != null && editorPresenter.Content != null)
                    {
                        if (editorPresenter.Content is RadComboBox || editorPresenter.Content is System.Windows.Controls.ComboBox)
                        {
                            this.shouldDisableSwipeAndTap = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes each handler that InitializeTouch adds, using the same method references.
        /// </summary>
        private void CleanUpTouch()
        {
            TouchManager.RemoveTouchDownEventHandler(this, this.OnTouchDown);
            TouchManager.RemoveTapEventHandler(this, this.OnTap);
            TouchManager.RemoveSwipeStartedEventHandler(this, this.OnSwipeStarted);
            TouchManager.RemoveSwipeEventHandler(this, this.OnSwipe);
            TouchManager.RemoveSwipeFinishedEventHandler(this, this.OnSwipeFinished);
            TouchManager.RemoveSwipeInertiaStartedEventHandler(this, this.OnSwipeInertiaStarted);
            TouchManager.RemoveSwipeInertiaEventHandler(this, this.OnSwipeInertia);
            TouchManager.RemoveSwipeInertiaFinishedEventHandler(this, this.OnSwipeInertiaFinished);
        }

        /// <summary>
        /// A tap is replayed as a tap-down and then a tap-up at the same point in this control's
        /// coordinates. TapCount is passed through so the target can tell single taps from repeated
        /// ones.
        /// </summary>
        private void OnTap(object sender, TapEventArgs e)
        {
            if (this.shouldDisableSwipeAndTap)
            {
                return;
            }

            Point position = e.GetTouchPoint(this).Position;
            this.HandleRowTapDown(position, e.TapCount);
            this.HandleRowTapUp(position);
            e.Handled = true;
        }

        /// <summary>
        /// Swipe start, inertia start and inertia finish only mark the event handled.
        /// </summary>
        private void OnSwipeStarted(object sender, TouchEventArgs args)
        {
            args.Handled = true;
        }

        /// <summary>
        /// The offsets move opposite to the finger. For example, with HorizontalOffset 100 and
        /// HorizontalChange 30, the viewer scrolls to 70. Nothing scrolls during a drag-drop
        /// operation or without a scroll viewer, but the event is still marked handled.
        /// </summary>
        private void OnSwipe(object sender, SwipeEventArgs e)
        {
            if (this.shouldDisableSwipeAndTap)
            {
                return;
            }

            if (this.ItemsScrollViewer != null && !DragDropManager.IsDragInProgress)
            {
                this.ItemsScrollViewer.ScrollToHorizontalOffset(this.ItemsScrollViewer.HorizontalOffset - e.HorizontalChange);
                this.ItemsScrollViewer.ScrollToVerticalOffset(this.ItemsScrollViewer.VerticalOffset - e.VerticalChange);
            }

            e.Handled = true;
        }


        /// <summary>
        /// The one-shot mouse-up handler is attached only when the touch began on a group toggle
        /// button.
        /// </summary>
        private void OnSwipeFinished(object sender, TouchEventArgs args)
        {
            if (this.disableExpandingGroupAfterSwipe)
            {
                this.PreviewMouseUp += this.OnPreviewMouseUp;
            }

            args.Handled = true;
        }

        /// <summary>
        /// Detaches itself before handling, so each attachment swallows exactly one PreviewMouseUp.
        /// </summary>
        private void OnPreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.PreviewMouseUp -= this.OnPreviewMouseUp;
            e.Handled = true;
        }

        private void OnSwipeInertiaStarted(object sender, RadRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Uses the same offset arithmetic as OnSwipe, so momentum keeps scrolling in the swipe
        /// direction, and the touch-down flag suppresses it in the same way.
        /// </summary>
        private void OnSwipeInertia(object sender, SwipeInertiaEventArgs e)
        {
            if (this.shouldDisableSwipeAndTap)
            {
                return;
            }

            if (this.ItemsScrollViewer != null && !DragDropManager.IsDragInProgress)
            {
                this.ItemsScrollViewer.ScrollToHorizontalOffset(this.ItemsScrollViewer.HorizontalOffset - e.HorizontalChange);
                this.ItemsScrollViewer.ScrollToVerticalOffset(this.ItemsScrollViewer.VerticalOffset - e.VerticalChange);
            }

            e.Handled = true;
        }

        private void OnSwipeInertiaFinished(object sender, RadRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Hit-tests the point and prefers the first cell there if it is enabled. Only when there
        /// is no cell, or the cell is disabled, does it fall back to the first enabled row item,
        /// and the early return keeps the row from also receiving the tap. HandleRowTapUp uses the
        /// same lookup order.
        /// </summary>
        private void HandleRowTapDown(Point position, int taps)
        {
            GridViewCellBase cell = this.GetElementsInHostCoordinates<GridViewCellBase>(position).FirstOrDefault();
            if (cell != null && cell.IsEnabled)
            {
                cell.OnTapDown(position, taps);
                return;
            }

            GridViewRowItem row = this.GetElementsInHostCoordinates<GridViewRowItem>(position).FirstOrDefault();
            if (row != null && row.IsEnabled)
            {
                row.OnTapDown(position, taps);
            }
        }

        private void HandleRowTapUp(Point position)
        {
            GridViewCellBase cell = this.GetElementsInHostCoordinates<GridViewCellBase>(position).FirstOrDefault();
            if (cell != null && cell.IsEnabled)
            {
                cell.OnTapUp(position);
                return;
            }

            GridViewRowItem row = this.GetElementsInHostCoordinates<GridViewRowItem>(position).FirstOrDefault();
            if (row != null && row.IsEnabled)
            {
                row.OnTapUp(position);
            }
        }

        #region Sorting

        /// <summary>
        ///  Occurs when the user clicks on a column to alter the sorting state, and after
        ///  the sorting has been done.
        /// </summary>
        public event EventHandler<GridViewSortedEventArgs> Sorted
        {
            // Sorted and Sorting are routed events registered through AddHandler, unlike the
            // selection events, which are plain delegates.
            add { this.AddHandler(SortedEvent, value); }
            remove { this.RemoveHandler(SortedEvent, value); }
        }

        /// <summary>
        /// Occurs when the user clicks on a column to alter the sorting state, but before
        /// the sorting has been performed.
        /// </summary>
        public event EventHandler<GridViewSortingEventArgs> Sorting
        {
            add { this.AddHandler(SortingEvent, value); }
            remove { this.RemoveHandler(SortingEvent, value); }
        }

        /// <summary>
        /// The args are built immediately, but raising the event is handed to ExecuteAsyncAction
        /// rather than done inline.
        /// </summary>
        internal void RaiseSortedEvent(GridViewColumn sortColumn)
        {
            var args = new GridViewSortedEventArgs(sortColumn) { RoutedEvent = SortedEvent };
            this.ExecuteAsyncAction(() => this.RaiseEvent(args));
        }

        /// <summary>
        /// Stamps the args with SortingEvent before raising. Handlers set Cancel on this same
        /// instance, which Sort then checks.
        /// </summary>
        internal virtual void OnSorting(GridViewSortingEventArgs e)
        {
            e.RoutedEvent = SortingEvent;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Nothing happens if the current edit cannot be committed. A cancelled Sorting event skips
        /// the descriptor rewrite, but UpdateColumnSortStatesOnSort runs either way, so column
        /// states are always updated from the args.
        /// </summary>
        internal void Sort(GridViewColumn column, bool appendToExisting)
        {
            if (!this.CommitEdit())
            {
                return;
            }

            CursorManager.PerformTimeConsumingOperation(this, () =>
            {
                var sortingArgs = GridViewSortingEventArgs.FromColumn(column, appendToExisting);
                this.OnSorting(sortingArgs);

                if (!sortingArgs.Cancel)
                {
                    this.PerformSorting(sortingArgs);
                }

                this.UpdateColumnSortStatesOnSort(sortingArgs);
            });
        }

        /// <summary>
        /// Notifications are suspended around the whole rewrite. Multi-column sorting removes only
        /// this column's existing descriptor and appends the new one, while single sorting clears
        /// everything. For example, with Name then Age sorted, clicking Age in multi-column mode
        /// gives Name then Age's new state, and single mode leaves only Age. A null descriptor adds
        /// nothing, so the column ends unsorted.
        /// </summary>
        internal void PerformSorting(GridViewSortingEventArgs sortingArgs)
        {
            this.SortDescriptors.SuspendNotifications();

            if (sortingArgs.IsMultipleColumnSorting)
            {
                ISortDescriptor existingSortDescriptor = this.FindExistingSortDescriptor(sortingArgs.Column);
                // The descriptor found may come from the items source rather than SortDescriptors.
                // When Remove returns false, a ColumnSortDescriptor for this column is removed
                // instead, or failing that, the first SortDescriptor whose Member equals the
                // column's EffectiveSortMemberPath.
                if (existingSortDescriptor != null && !this.SortDescriptors.Remove(existingSortDescriptor))
                {
                    var columnSortDescriptors = this.SortDescriptors.OfType<ColumnSortDescriptor>().Where(sd => sd.Column == sortingArgs.Column).ToList();
                    ColumnSortDescriptor toRemove = columnSortDescriptors.Count > 0
                                                        ? columnSortDescriptors[0]
                                                        : null;
                    if (toRemove != null)
                    {
                        this.SortDescriptors.Remove(toRemove);
                    }
                    else
                    {
                        this.SortDescriptors.Remove(this.SortDescriptors.OfType<SortDescriptor>().Where(sd => sd.Member == sortingArgs.Column.EffectiveSortMemberPath).FirstOrDefault());
                    }
                }
            }
            else
            {
                this.SortDescriptors.Clear();
            }

            ColumnSortDescriptor sortDescriptor = sortingArgs.NewSortingState.CreateSortDescriptor();

            if (sortDescriptor != null)
            {
                sortDescriptor.Column = sortingArgs.Column;
                this.SortDescriptors.Add(sortDescriptor);
            }

            this.SortDescriptors.ResumeNotifications();

            if (sortingArgs != null && sortingArgs.Column != null)
            {
                // Tracked as member and state, with None reported as Remove, for example
                // "Name.Ascending" or "Name.Remove".
                string newSort = sortingArgs.NewSortingState == SortingState.None ? "Remove" : sortingArgs.NewSortingState.ToString();

                TraceMonitor.TrackAtomicFeature(this, "Sorted", String.Format("{0}.{1}",
                    sortingArgs.Column.EffectiveSortMemberPath, newSort));
            }

            this.RaiseSortedEvent(sortingArgs.Column);
        }

        /// <summary>
        /// When the grid works directly with its source, an IQueryableCollectionView is searched
        /// first for a ColumnSortDescriptor for this column, then for a SortDescriptor matching the
        /// member path. Next, a sortable ICollectionView is searched for a SortDescription with a
        /// matching PropertyName, which is converted through AsSortDescriptor. Otherwise, or if
        /// nothing matches, only the ColumnSortDescriptors in SortDescriptors are searched, and
        /// null means none was found.
        /// </summary>
        private ISortDescriptor FindExistingSortDescriptor(GridViewColumn column)
        {
            if (DataItemCollection.ShouldWorkDirectlyWithSource(this.ItemsSource))
            {
                var queryableCollection = this.ItemsSource as IQueryableCollectionView;
                if (queryableCollection != null)
                {
                    var sortDescriptor = queryableCollection.SortDescriptors.OfType<ColumnSortDescriptor>().Where(sd => sd.Column == column).FirstOrDefault();
                    if (sortDescriptor != null)
                    {
                        return sortDescriptor;
                    }

                    var simpleSortDescriptor = queryableCollection.SortDescriptors.OfType<SortDescriptor>().Where(sd => sd.Member == column.EffectiveSortMemberPath).FirstOrDefault();
                    if (simpleSortDescriptor != null)
                    {
                        return simpleSortDescriptor;
                    }
                }

                var directSource = this.ItemsSource as ICollectionView;
                if (directSource != null && directSource.CanSort)
                {
                    foreach (var sortDescriptor in directSource.SortDescriptions)
                    {
                        if (sortDescriptor.PropertyName == column.EffectiveSortMemberPath)
                        {
                            return sortDescriptor.AsSortDescriptor();
                        }
                    }
                }
            }

            return this.SortDescriptors
                .OfType<ColumnSortDescriptor>()
                .Where(sd => sd.Column == column)
                .FirstOrDefault();
        }
        #endregion
    }
}
