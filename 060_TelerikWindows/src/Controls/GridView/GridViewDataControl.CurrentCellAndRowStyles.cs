/*
 * Partial definition of GridViewDataControl: wrappers for dependency properties, the events the
 * grid raises, and the logic that keeps the current cell consistent with the current item and
 * current column. Current-cell state has three linked parts. CurrentColumn is a dependency
 * property that is coerced so it only holds a column of Columns. currentCellInfo is built lazily
 * from CurrentItem and CurrentColumn. currentCellContainer is resolved lazily from the realized
 * row. Setting CurrentCellInfo first asks any pending edit to commit, then updates merged-cell
 * state, drops the cached container and pushes the column back to CurrentColumn.
 * CurrentColumnChanged and OnCurrentItemChanged rebuild the cell info from their side and undo
 * their own change when that rebuild is refused. The style callbacks reapply a style to the
 * header, footer or new row and then refresh the realized rows.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Collections.Specialized;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;
using System.Windows.Controls.Primitives;
#pragma warning disable 1591

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Routed event: handlers are stored through AddHandler under DeletingEvent, not in a
        /// delegate field, so RaiseEvent with that routed event reaches them.
        /// </summary>
        public event EventHandler<GridViewDeletingEventArgs> Deleting
        {
            add { this.AddHandler(DeletingEvent, value); }
            remove { this.RemoveHandler(DeletingEvent, value); }
        }

        public event EventHandler<GridViewDeletedEventArgs> Deleted
        {
            add { this.AddHandler(DeletedEvent, value); }
            remove { this.RemoveHandler(DeletedEvent, value); }
        }

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;
        /// <summary>
        /// Raises the CLR event synchronously, and only when at least one handler is attached;
        /// derived classes can override this to act around the handlers.
        /// </summary>
        public virtual void OnAddingNewDataItem(GridViewAddingNewEventArgs e)
        {
            if (this.AddingNewDataItem != null)
            {
                this.AddingNewDataItem(this, e);
            }
        }

        public GridViewNewRowPosition NewRowPosition
        {
            get { return (GridViewNewRowPosition)this.GetValue(GridViewDataControl.NewRowPositionProperty); }
            set { this.SetValue(GridViewDataControl.NewRowPositionProperty, value); }
        }

        /// <summary>
        /// True for every position except None, so Top and Bottom both count as showing the new
        /// row.
        /// </summary>
        bool IsNewRowVisible
        {
            get { return this.NewRowPosition != GridViewNewRowPosition.None; }
        }

        public Visibility FrozenColumnsSplitterVisibility
        {
            get { return (Visibility)GetValue(GridViewDataControl.FrozenColumnsSplitterVisibilityProperty); }
            set { this.SetValue(GridViewDataControl.FrozenColumnsSplitterVisibilityProperty, value); }
        }

        private static void OnNewRowPositionChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            GridViewDataControl grid = (GridViewDataControl)target;

            grid.OnNewRowPositionChanged();
        }

        /// <summary>
        /// Validation runs first, so an unsupported combination throws before the scroll viewer or
        /// panel is touched. Only Bottom forces a new measure of the virtualizing panel; other
        /// positions rely on the scroll viewer adding or removing the row.
        /// </summary>
        protected virtual void OnNewRowPositionChanged()
        {
            this.ValidateNewRowPositionAndGroupRenderModeCombination();

            if (this.ItemsScrollViewer != null)
            {
                this.ItemsScrollViewer.AddOrRemoveNewRowIfNeeded();
            }

            if (this.NewRowPosition == GridViewNewRowPosition.Bottom && this.VirtualizingPanel != null)
            {
                this.VirtualizingPanel.InvalidateMeasure();
            }
          
            this.ChangeVisualState(true);
        }

        private void ValidateNewRowPositionAndGroupRenderModeCombination()
        {
            // The check is skipped until isInitialized is set, so NewRowPosition and
            // GroupRenderMode can be assigned in either order while the control loads. After that,
            // Bottom combined with any non-Flat group render mode throws.
            if (isInitialized && this.GroupRenderMode != Telerik.Windows.Controls.GridView.GroupRenderMode.Flat &&
              this.NewRowPosition == GridViewNewRowPosition.Bottom)
            {
                throw new NotSupportedException("NewRowPosition Bottom is supported only when GroupRenderMode is Flat.");
            }
        }

        public bool CanUserResizeRows
        {
            get
            {
                return (bool)this.GetValue(GridViewDataControl.CanUserResizeRowsProperty);
            }
            set
            {
                this.SetValue(GridViewDataControl.CanUserResizeRowsProperty, value);
            }
        }

        /// <summary>
        /// Null passes unchanged. Any other value is kept only when it is one of Columns; a foreign
        /// column, or any column while Columns is null, becomes DependencyProperty.UnsetValue.
        /// </summary>
        private static object CurrentColumnCoerce(DependencyObject d, object baseValue)
        {
            GridViewDataControl grid = (GridViewDataControl)d;
            int i = -1;
            if (baseValue == null)
            {
                return baseValue;
            }

            if (grid.Columns != null)
            {
                i = grid.Columns.IndexOf(baseValue);
            }

            if (i >= 0)
            {
                return baseValue;
            }

            // Returning UnsetValue from a coerce callback makes the property system reject the new
            // value, so CurrentColumn keeps the column it had before.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Rebuilds the current cell info for the new column through the CurrentCellInfo setter.
        /// That setter can refuse the change when a pending edit fails to commit, and in that case
        /// CurrentColumn is set back to the column the cell info still holds. Example: while
        /// editing a cell in column A, setting CurrentColumn to B with a failed commit leaves the
        /// info on A. The second check then assigns A, and that nested callback finds the columns
        /// equal and only raises the notification.
        /// </summary>
        private static void CurrentColumnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl grid = (GridViewDataControl)d;
            GridViewColumn newValue = d.GetValue(e.Property) as GridViewColumn;
            // Drops the cached cell container and resets focus bookkeeping, so the getter resolves
            // the container again from the updated cell info.
            grid.CurrentCell = null;

            if (grid.CurrentCellInfo == null || grid.CurrentCellInfo.Column != newValue)
            {
                // The item comes from CurrentItem, so a column change keeps the current row and
                // only moves across it.
                grid.CurrentCellInfo = new GridViewCellInfo(grid.CurrentItem, newValue);
            }

            if (grid.CurrentCellInfo != null && grid.CurrentCellInfo.Column != newValue)
            {
                grid.CurrentColumn = grid.CurrentCellInfo.Column;
            }

            // Raised in addition to the dependency property change so INotifyPropertyChanged
            // listeners see the new column.
            grid.OnPropertyChanged("CurrentColumn");
        }

        public GridViewColumn CurrentColumn
        {
            get { return (GridViewColumn)GetValue(GridViewDataControl.CurrentColumnProperty); }
            set { SetValue(GridViewDataControl.CurrentColumnProperty, value); }
        }

        public Visibility RowIndicatorVisibility
        {
            get { return (Visibility)GetValue(GridViewDataControl.RowIndicatorVisibilityProperty); }
            set { SetValue(GridViewDataControl.RowIndicatorVisibilityProperty, value); }
        }

        public double RowHeight
        {
            get { return (double)GetValue(GridViewDataControl.RowHeightProperty); }
            set { SetValue(GridViewDataControl.RowHeightProperty, value); }
        }

        public DataTemplate GroupHeaderTemplate
        {
            get { return (DataTemplate)GetValue(GridViewDataControl.GroupHeaderTemplateProperty); }
            set { SetValue(GridViewDataControl.GroupHeaderTemplateProperty, value); }
        }

        public GridViewValidationMode ValidatesOnDataErrors
        {
            get { return (GridViewValidationMode)this.GetValue(GridViewDataControl.ValidatesOnDataErrorsProperty); }
            set { this.SetValue(GridViewDataControl.ValidatesOnDataErrorsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the system should validate row data when row edit is commited
        /// or cell data when cell edit is commited
        /// </summary>
        public GridViewValidationType ValidationType
        {
            get { return (GridViewValidationType)GetValue(GridViewDataControl.ValidationTypeProperty); }
            set { SetValue(GridViewDataControl.ValidationTypeProperty, value); }
        }

        public event EventHandler<RowLoadedEventArgs> RowLoaded;
        internal void OnRowLoaded(RowLoadedEventArgs e)
        {
            if (this.RowLoaded != null)
            {
                this.RowLoaded(this, e);
            }
        }

        public event EventHandler<RowUnloadedEventArgs> RowUnloaded;
        internal void OnRowUnloaded(RowUnloadedEventArgs e)
        {
            if (RowUnloaded != null)
            {
                RowUnloaded(this, e);
            }
        }

        public event EventHandler<CellEventArgs> CellLoaded
        {
            add { this.AddHandler(GridViewDataControl.CellLoadedEvent, value); }
            remove { this.RemoveHandler(GridViewDataControl.CellLoadedEvent, value); }
        }

        public event EventHandler<CellEventArgs> CellUnloaded
        {
            add { this.AddHandler(GridViewDataControl.CellUnloadedEvent, value); }
            remove { this.RemoveHandler(GridViewDataControl.CellUnloadedEvent, value); }
        }

        /// <summary>
        /// Overwrites RoutedEvent on the caller's args before raising, so one CellEventArgs type
        /// serves both the loaded and unloaded routed events.
        /// </summary>
        internal void RaiseCellUnloaded(CellEventArgs args)
        {
            args.RoutedEvent = GridViewDataControl.CellUnloadedEvent;
            this.RaiseEvent(args);
        }

        internal void RaiseCellLoaded(CellEventArgs args)
        {
            args.RoutedEvent = GridViewDataControl.CellLoadedEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Backed by a static field, so one placeholder object is shared by every grid instance.
        /// </summary>
        internal static object NewItemPlaceholder
        {
            get { return newItemPlaceholder; }
        }

        /// <summary>
        /// Acts only on the new value: true adds generated columns and false clears them, whatever
        /// the previous state was.
        /// </summary>
        private static void OnAutoGenerateColumnsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl grid = (GridViewDataControl)dependencyObject;
            bool newValue = (bool)e.NewValue;
            if (newValue)
            {
                grid.AddAutoGeneratedColumns();
            }
            else
            {
                grid.ClearAutoGeneratedColumns();
            }
        }

        public bool AutoGenerateColumns
        {
            get { return (bool)GetValue(GridViewDataControl.AutoGenerateColumnsProperty); }
            set { SetValue(GridViewDataControl.AutoGenerateColumnsProperty, value); }
        }

        public ActionOnLostFocus ActionOnLostFocus
        {
            get { return (ActionOnLostFocus)this.GetValue(ActionOnLostFocusProperty); }
            set { this.SetValue(ActionOnLostFocusProperty, value); }
        }

        /// <summary>
        /// Changing read-only mode asks for a requery, so command availability is reevaluated
        /// against the new value.
        /// </summary>
        private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl) d;
            dataControl.SuggestCommandRequery();
        }


        /// <summary>
        /// Plain CLR property, not a dependency property. Because no dependency property changed, a
        /// default DependencyPropertyChangedEventArgs is passed and the notification is routed with
        /// UpdateTarget.ColumnCollection. Assigning the same Binding instance again does nothing.
        /// </summary>
        public System.Windows.Data.Binding IsReadOnlyBinding
        {
            get
            {
                return this.isReadOnlyBinding;
            }
            set
            {
                if (this.isReadOnlyBinding != value)
                {
                    this.isReadOnlyBinding = value;
                    this.NotifyPropertyChanged(this, "IsReadOnlyBinding", default(DependencyPropertyChangedEventArgs), UpdateTarget.ColumnCollection);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(GridViewDataControl.IsReadOnlyProperty); }
            set { SetValue(GridViewDataControl.IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// The collection-changed handler is attached on the first read that finds a non-null
        /// collection, and the flag stops it from being attached twice. Changes made before that
        /// first read are not observed.
        /// </summary>
        public TableDefinitionCollection ChildTableDefinitions
        {
            get
            {
                TableDefinitionCollection childTables = this.TableDefinition.ChildTableDefinitions;
                if (childTables != null && !this.childTablesCollectionChangedAttached)
                {
                    this.childTablesCollectionChangedAttached = true;
                    childTables.CollectionChanged += this.ChildTables_CollectionChanged;
                }
                return childTables;
            }
        }

        /// <summary>
        /// On any change to the child table definitions, each realized row loses its stored
        /// IsExpanded value and its local IsExpandable value. The container generator is then
        /// refreshed, so the rows are rebuilt against the new hierarchy. Nothing happens while the
        /// generator or the items host is missing.
        /// </summary>
        private void ChildTables_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.ItemContainerGenerator != null && this.ItemsHost != null)
            {
                List<GridViewRow> rows = this.ItemsHost.Children.OfType<GridViewRow>().ToList();
                rows.ForEach(r =>
                {
                    this.ItemStorage.ClearValue(r.Item, GridViewRow.IsExpandedProperty);
                    r.ClearValue(GridViewRow.IsExpandableProperty);
                });
                this.ItemContainerGeneratorInternal.Refresh();
            }
        }

        /// <summary>
        /// Returns early when the indent is unchanged. Otherwise it aligns the header and footer
        /// rows (the new row is not aligned here) and then stores the indent. The ExpanderIndent
        /// setter also shifts NonColumnElementsWidth.
        /// </summary>
        internal void IndentUIToHierarchyExpanders(double indent)
        {
            if (this.ExpanderIndent == indent)
            {
                return;
            }

            if (this.HeaderRow != null)
            {
                this.HeaderRow.AlignToExpanderRows(indent);
            }

            if (this.FooterRow != null)
            {
                this.FooterRow.AlignToExpanderRows(indent);
            }

            this.ExpanderIndent = indent;
        }

        /// <summary>
        /// Keeps the header, footer and new row scrolled together with the data rows; any of the
        /// three may be absent and is then skipped.
        /// </summary>
        internal void UpdateHorizontalOffset(double horizontalOffset)
        {
            if (this.HeaderRow != null)
            {
                this.HeaderRow.SetHorizontalScrollOffset(horizontalOffset);
            }
            if (this.FooterRow != null)
            {
                this.FooterRow.SetHorizontalScrollOffset(horizontalOffset);
            }
            if (this.NewRow != null)
            {
                this.NewRow.SetHorizontalScrollOffset(horizontalOffset);
            }
        }

        /// <summary>
        /// Null means no width is stored; OnGroupCountChanged resets it to null on every group
        /// count change.
        /// </summary>
        internal double? RowIndentationWidth { get; set; }

        internal double? FrozenSplitterWidth { get; set; }

        internal double NonColumnElementsWidth
        {
            get
            {
                return this.nonColumnElementsWidth;
            }
            set
            {
                if (this.nonColumnElementsWidth != value)
                {
                    this.nonColumnElementsWidth = value;
                }
            }
        }

        /// <summary>
        /// Only the three special rows are invalidated here; realized data rows are left alone.
        /// </summary>
        internal void InvalidateInternalRowsArrange()
        {
            if (this.HeaderRow != null)
            {
                this.HeaderRow.InvalidateArrange();
            }
            if (this.FooterRow != null)
            {
                this.FooterRow.InvalidateArrange();
            }
            if (this.NewRow != null)
            {
                this.NewRow.InvalidateArrange();
            }
        }

        /// <summary>
        /// The non-column width moves by the difference between the new and old indent, so the
        /// indent is counted in it exactly once. Example: with indent 16 and NonColumnElementsWidth
        /// 40, setting 24 gives 40 + (24 − 16) = 48. The subtraction must use the old value, so it
        /// runs before the field is overwritten.
        /// </summary>
        internal double ExpanderIndent
        {
            get { return this.expanderIndent; }
            set
            {
                if (this.expanderIndent != value)
                {
                    this.NonColumnElementsWidth += value - this.expanderIndent;
                    this.expanderIndent = value;
                }
            }
        }

        /// <summary>
        /// Leaves GroupCount unchanged when there are no descriptors. Any change to GroupCount
        /// triggers OnGroupCountChanged, which clears RowIndentationWidth.
        /// </summary>
        internal void InitializeGroupCount()
        {
            if (this.GroupDescriptors != null)
            {
                this.GroupCount = this.GroupDescriptors.Count;
            }
        }

        /// <summary>
        /// Only switching the option on does any work: the rows are refreshed and merged-cell
        /// support for frozen columns is validated. Switching it off triggers nothing here.
        /// </summary>
        private static void OnCanUserFreezeColumnsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var source = (GridViewDataControl)d;
                source.RefreshVisualizedRows();
                source.ValidateMergedCellsFrozenColumnsSupport();
            }
        }

        public GridViewEditTriggers EditTriggers
        {
            get { return (GridViewEditTriggers)GetValue(GridViewDataControl.EditTriggersProperty); }
            set { SetValue(GridViewDataControl.EditTriggersProperty, value); }
        }

        /// <summary>
        /// Resolves the cell container lazily from the row realized for the current item, using the
        /// column's DisplayIndex. A found container is cached until the setter clears it. A null
        /// result is not cached, so each read retries while the row is unrealized or the info is
        /// invalid.
        /// </summary>
        public GridViewCell CurrentCell
        {
            get
            {
                if (this.currentCellContainer == null && this.CurrentCellInfo != null && this.CurrentCellInfo.IsValid)
                {
                    var row = this.GetRowForItem(this.CurrentCellInfo.Item, false);
                    if (row != null && this.CurrentCellInfo.Column != null)
                    {
                        this.currentCellContainer = row.TryGetCell(this.CurrentCellInfo.Column.DisplayIndex) as GridViewCell;
                    }
                }

                return this.currentCellContainer;
            }
            // Any change of the current cell container also drops the focus bookkeeping (focusable
            // controls and the row-detail focus flag).
            private set
            {
                this.currentCellContainer = value;
                this.FocusableControls = null;
                this.FocusIsInRowDetail = false;
            }
        }

        public GridViewCellInfo CurrentCellInfo
        {
            // Built on demand from CurrentItem and CurrentColumn when both are set; otherwise the
            // getter can return null.
            get
            {
                if (this.currentCellInfo == null && this.CurrentItem != null && this.CurrentColumn != null)
                {
                    this.currentCellInfo = new GridViewCellInfo(this.CurrentItem, this.CurrentColumn);
                }

                return this.currentCellInfo;
            }
            // A null value skips the commit and merge checks, so it always clears the info and the
            // cached container. A non-null value that equals the current info, or whose pending
            // edit fails to commit, leaves the state untouched and raises no events.
            set
            {
                bool currentCellChanged = true;
                if(value != null)
                {
                    if (!value.Equals(this.currentCellInfo) && this.OnCurrentCellInfoChanging(this.currentCellInfo, value))
                    {
                        // With merging on, the row index (from the generator) and the column
                        // display index select the first merged cell that contains that position.
                        // That merged cell becomes current; only when none contains it does the
                        // flag ask for the merged cell to be set later.
                        if (this.MergedCellsDirection != MergedCellsDirection.DoNotMerge && value.Column != null && value.Item != null)
                        {
                            this.ShouldSetCurrentMergedCellOnCurrentCellChanged = false;

                            var container = this.ItemContainerGenerator.ContainerFromItem(value.Item);
                            var rowIndex = this.ItemContainerGenerator.IndexFromContainer(container);
                            var columnIndex = value.Column.DisplayIndex;

                            var mergedCell = this.MergedCells.Select(c => c.CellInfo).FirstOrDefault(c => c.IntersectWithCell(columnIndex, rowIndex));

                            this.CurrentMergedCellInfo = mergedCell;

                            if (mergedCell == null)
                            {
                                this.ShouldSetCurrentMergedCellOnCurrentCellChanged = true;
                            }
                        }
                        else
                        {
                            this.ShouldSetCurrentMergedCellOnCurrentCellChanged = true;
                        }

                        // Clears IsCurrent on the old container before the info is replaced, while
                        // CurrentCell can still resolve the old cell.
                        if (this.CurrentCell != null)
                        {
                            this.CurrentCell.IsCurrent = false;
                        }
                    }
                    else
                    {
                        currentCellChanged = false;
                        this.ShouldSetCurrentMergedCellOnCurrentCellChanged = true;
                    }
                }
                
                if(currentCellChanged)
                {
                    // Captured before the cache is cleared; the later read of CurrentCell resolves
                    // the container from the new info, giving the event both the old and the new
                    // cell.
                    var previousCurrentCell = CurrentCell;

                    this.currentCellInfo = value;
                    this.CurrentCell = null;

                    // Pushes the column to CurrentColumn and lets the realized row mark its
                    // current cell before the CurrentCellChanged event is raised.
                    this.OnCurrentCellInfoChanged(this.currentCellInfo);
                    RaiseCurrentCellChangedEvent(previousCurrentCell, CurrentCell);

                    this.OnPropertyChanged("CurrentCell");
                }
            }
        }

        /// <summary>
        /// Returns whether the current cell may move. Outside edit mode the move is always allowed.
        /// In edit mode the answer is the result of committing the edited cell. The row edit status
        /// is checked only when the move leaves the item, or when either cell info is null.
        /// Example: moving from column A to B in the same row commits the cell without checking the
        /// row.
        /// </summary>
        private bool OnCurrentCellInfoChanging(GridViewCellInfo oldCell, GridViewCellInfo newCell)
        {
            if (this.IsInEditMode)
            {
                bool checkRowEditStatus = true;
                if (newCell != null && oldCell != null)
                {
                    checkRowEditStatus = newCell.Item != oldCell.Item;
                }

                return this.CommitCellEdit(this.CurrentCell, checkRowEditStatus);
            }

            return true;
        }

        private void OnCurrentCellInfoChanged(GridViewCellInfo currentCell)
        {
            // A null info returns early, so clearing the current cell leaves CurrentColumn as it
            // was.
            if (currentCell == null)
            {
                return;
            }

            // Setting CurrentColumn re-enters CurrentColumnChanged. That callback finds the
            // columns equal and does not rebuild the info, so the recursion stops after one level.
            if (this.CurrentColumn != currentCell.Column)
            {
                this.CurrentColumn = currentCell.Column;
            }

            // The row lookup here passes true where the CurrentCell getter passes false. Nothing
            // is updated when no row is returned.
            if (currentCell.IsValid)
            {
                var row = this.GetRowForItem(currentCell.Item, true);
                if (row != null)
                {
                    row.UpdateCurrentCell();
                }
            }
        }

        /// <summary>
        /// Reading CurrentCellInfo may create the info lazily from CurrentItem and CurrentColumn
        /// before its validity is checked.
        /// </summary>
        internal bool IsCurrentCellInfoValid()
        {
            if (this.CurrentCellInfo == null)
            {
                return false;
            }

            return this.CurrentCellInfo.IsValid;
        }

        /// <summary>
        /// Skipped entirely when ShouldCancelSynchronizationOfCurrentCellWithCurrentItem is true.
        /// Otherwise it rebuilds the cell info for the new item while keeping the current column.
        /// If the CurrentCellInfo setter refuses because an edit cannot commit, the info still
        /// points at the old item, and CurrentItem is set back to that item.
        /// </summary>
        protected override void OnCurrentItemChanged()
        {
            if (this.ShouldCancelSynchronizationOfCurrentCellWithCurrentItem())
            {
                return;
            }

            this.CurrentCell = null;
            // CurrentCell is read after the cache was cleared, so it resolves from the old info.
            // The info is rebuilt when there is none, or when its item differs and that resolved
            // cell is either missing or has a valid parent row.
            if (this.CurrentCellInfo == null || (this.CurrentCellInfo.Item != this.CurrentItem && (this.CurrentCell == null || (this.CurrentCell != null && this.CurrentCell.ParentRowValid))))
            {
                this.CurrentCellInfo = new GridViewCellInfo(this.CurrentItem, this.CurrentColumn);
            }

            if (this.CurrentCellInfo != null && this.CurrentCellInfo.Item != this.CurrentItem)
            {
                this.CurrentItem = this.CurrentCellInfo.Item;
            }
        }

        /// <summary>
        /// True only when all three hold: mixed selection unit, no selected item, and
        /// synchronization with the current item explicitly on.
        /// </summary>
        private bool ShouldCancelSynchronizationOfCurrentCellWithCurrentItem()
        {
            return this.SelectionUnit == GridViewSelectionUnit.Mixed && this.SelectedItem == null && this.IsSynchronizedWithCurrentItem == true;
        }

        public int GroupCount
        {
            get { return (int)this.GetValue(GridViewDataControl.GroupCountProperty); }
            internal set { this.SetValue(GridViewDataControl.GroupCountProperty, value); }
        }

        /// <summary>
        /// Clears the stored indentation width on every group count change.
        /// </summary>
        private static void OnGroupCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var table = d as GridViewDataControl;
            table.RowIndentationWidth = null;
        }

        /// <summary>
        /// Notifies the column headers first, then raises INotifyPropertyChanged for the property.
        /// </summary>
        private static void CanUserReorderColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnNotifyColumnHeaderPropertyChanged(d, e);
            ((GridViewDataControl)d).OnPropertyChanged("CanUserReorderColumns");
        }

        public bool CanUserSortGroups
        {
            get { return (bool)this.GetValue(GridViewDataControl.CanUserSortGroupsProperty); }
            set { this.SetValue(GridViewDataControl.CanUserSortGroupsProperty, value); }
        }

        /// <summary>
        /// Refreshes the culture when needed, then invalidates measure and arrange so
        /// culture-dependent content is laid out again.
        /// </summary>
        private static void OnLanguagePropertyRelayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl dataControl = d as GridViewDataControl;
            dataControl.UpdateCultureInfoIfNeeded();
            dataControl.InvalidateMeasure();
            dataControl.InvalidateArrange();
        }

        public bool IsLocalizationLanguageRespected
        {
            get { return (bool)this.GetValue(GridViewDataControl.IsLocalizationLanguageRespectedProperty); }
            set { this.SetValue(GridViewDataControl.IsLocalizationLanguageRespectedProperty, value); }
        }

        /// <summary>
        /// Re-initializes the culture whenever the option changes, in either direction.
        /// </summary>
        private static void OnIsLocalizationLanguageRespectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl dataControl = d as GridViewDataControl;
            if (dataControl != null)
            {
                dataControl.InitializeCultureInfo();
            }
        }

        /// <summary>
        /// Keeps Items.IsAsynchronous matching DataLoadMode; nothing happens while Items is null.
        /// </summary>
        private static void DataLoadModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl grid = d as GridViewDataControl;
            if (grid != null && grid.Items != null)
            {
                grid.Items.IsAsynchronous = grid.DataLoadMode == DataLoadMode.Asynchronous;
            }
        }

        /// <summary>
        /// The existing header row reapplies its style directly, then the realized rows are
        /// refreshed.
        /// </summary>
        private static void OnHeaderRowStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl grid = d as GridViewDataControl;
            if (grid != null)
            {
                if (grid.HeaderRow != null)
                {
                    grid.HeaderRow.ApplyStyle();
                }

                grid.RefreshVisualizedRows();
            }
        }

        /// <summary>
        /// Same pattern as the header row: the existing footer row reapplies its style, then the
        /// realized rows are refreshed.
        /// </summary>
        private static void OnFooterRowStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl grid = d as GridViewDataControl;
            if (grid != null)
            {
                if (grid.FooterRow != null)
                {
                    grid.FooterRow.ApplyStyle();
                }

                grid.RefreshVisualizedRows();
            }
        }

        public Style HeaderRowStyle
        {
            get { return (Style)this.GetValue(GridViewDataControl.HeaderRowStyleProperty); }
            set { this.SetValue(GridViewDataControl.HeaderRowStyleProperty, value); }
        }

        public Style FooterRowStyle
        {
            get { return (Style)this.GetValue(GridViewDataControl.FooterRowStyleProperty); }
            set { this.SetValue(GridViewDataControl.FooterRowStyleProperty, value); }
        }

        public Style GroupFooterRowStyle
        {
            get { return (Style)this.GetValue(GridViewDataControl.GroupFooterRowStyleProperty); }
            set { this.SetValue(GridViewDataControl.GroupFooterRowStyleProperty, value); }
        }

        public StyleSelector GroupFooterRowStyleSelector
        {
            get
            {
                return (StyleSelector)GetValue(GridViewDataControl.GroupFooterRowStyleSelectorProperty);
            }
            set
            {
                SetValue(GridViewDataControl.GroupFooterRowStyleSelectorProperty, value);
            }
        }

        public StyleSelector MergedCellsStyleSelector
        {
            get
            {
                return (StyleSelector)GetValue(GridViewDataControl.MergedCellsStyleSelectorProperty);
            }
            set
            {
                SetValue(GridViewDataControl.MergedCellsStyleSelectorProperty, value);
            }
        }

        public Style MergedCellsStyle
        {
            get { return (Style)this.GetValue(GridViewDataControl.MergedCellsStyleProperty); }
            set { this.SetValue(GridViewDataControl.MergedCellsStyleProperty, value); }
        }

        /// <summary>
        /// Runs the leak-fix handling before the general appearance update.
        /// </summary>
        internal static void OnRowStylePropertyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FixMemoryLeakOnDataTemplateChanged(d, e);
            AppearancePropertyChanged(d, e);
        }

        public Style RowStyle
        {
            get { return (Style)this.GetValue(GridViewDataControl.RowStyleProperty); }
            set { this.SetValue(GridViewDataControl.RowStyleProperty, value); }
        }

        public StyleSelector RowStyleSelector
        {
            get
            {
                return (StyleSelector)GetValue(GridViewDataControl.RowStyleSelectorProperty);
            }
            set
            {
                SetValue(GridViewDataControl.RowStyleSelectorProperty, value);
            }
        }

        public StyleSelector AlternateRowStyleSelector
        {
            get
            {
                return (StyleSelector)GetValue(GridViewDataControl.AlternateRowStyleSelectorProperty);
            }
            set
            {
                SetValue(GridViewDataControl.AlternateRowStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// Runs the leak-fix handling, then reapplies the style on an existing new row and
        /// refreshes the realized rows.
        /// </summary>
        private static void OnNewRowStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FixMemoryLeakOnDataTemplateChanged(d, e);

            GridViewDataControl grid = d as GridViewDataControl;
            if (grid != null)
            {
                if (grid.NewRow != null)
                {
                    grid.NewRow.ApplyStyle();
                }

                grid.RefreshVisualizedRows();
            }
        }

        public Style NewRowStyle
        {
            get { return (Style)this.GetValue(GridViewDataControl.NewRowStyleProperty); }
            set { this.SetValue(GridViewDataControl.NewRowStyleProperty, value); }
        }

        public Style HierarchyExpandButtonStyle
        {
            get { return (Style)this.GetValue(GridViewDataControl.HierarchyExpandButtonStyleProperty); }
            set { this.SetValue(GridViewDataControl.HierarchyExpandButtonStyleProperty, value); }
        }

        public StyleSelector HierarchyExpandButtonStyleSelector
        {
            get
            {
                return (StyleSelector)GetValue(GridViewDataControl.HierarchyExpandButtonStyleSelectorProperty);
            }
            set
            {
                SetValue(GridViewDataControl.HierarchyExpandButtonStyleSelectorProperty, value);
            }
        }
    }
}
