/*
 * Manages the grid's columns, column sizing, frozen columns and horizontal layout. When the column
 * collection changes, each added column is bound to this grid and its size limits are refreshed.
 * The column caches are cleared, and the change is passed to the header, new, footer and tracked
 * rows. Most property-changed callbacks go through NotifyPropertyChanged, which uses UpdateTarget
 * flags to choose which rows, columns and header row to update. The cells-panel horizontal offset
 * is recomputed once per Loaded-priority dispatcher pass, and it is used for viewport width and
 * for measuring nested grids. Frozen-column changes are reported by comparing the current frozen
 * set with the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView.GridView;
using Telerik.Windows.Data;
using System.ComponentModel;
using Telerik.Windows.Controls.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl,
        IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        #region Columns

        /// <summary>
        /// Column collection that holds display indexes, the average column width and width
        /// calculations. OnColumnsChanged clears these caches and passes the collection to every
        /// row.
        /// </summary>
        internal GridViewColumnCollectionInternal InternalColumns { get; private set; }

        /// <summary>
        /// Shared change callback that sends updates only to column headers.
        /// </summary>
        private static void OnNotifyColumnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)d).NotifyPropertyChanged(d, e, UpdateTarget.ColumnHeaders);
        }

        /// <summary>
        /// The check is skipped until the control is initialized, so properties can be set in any
        /// order at startup. After that, turning on column selection while SelectionMode is Single
        /// or SelectionUnit is FullRow throws.
        /// </summary>
        internal void ValidateCanUserSelectColumnsAndSelectionCombinations()
        {
            if (this.isInitialized && this.EffectiveCanUserSelectColumns && (this.SelectionMode == SelectionMode.Single || this.SelectionUnit == GridViewSelectionUnit.FullRow))
            {
                throw new NotSupportedException("Columns selection is supported only when SelectionMode is Multiple/Extended and SelectionUnit is Cell/Mixed.");
            }
        }

        public GridViewLength ColumnWidth
        {
            get { return (GridViewLength)GetValue(ColumnWidthProperty); }
            set { this.SetValue(ColumnWidthProperty, value); }
        }

        public double MinColumnWidth
        {
            get { return (double)GetValue(MinColumnWidthProperty); }
            set { this.SetValue(MinColumnWidthProperty, value); }
        }

        public double MaxColumnWidth
        {
            get { return (double)GetValue(MaxColumnWidthProperty); }
            set { this.SetValue(MaxColumnWidthProperty, value); }
        }

        /// <summary>
        /// Size-limit changes are forwarded with the Columns target, so each column can work out
        /// its own limits again.
        /// </summary>
        private static void OnColumnSizeConstraintChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)d).NotifyPropertyChanged(d, e, UpdateTarget.Columns);
        }

        /// <summary>
        /// Allows any finite, non-negative width. NaN, negative values and positive infinity are
        /// all rejected as a minimum.
        /// </summary>
        private static bool ValidateMinColumnWidth(object v)
        {
            double value = (double)v;

            return value >= 0 && !DoubleUtil.IsNaN(value) && !Double.IsPositiveInfinity(value);
        }

        /// <summary>
        /// Unlike the minimum, positive infinity is accepted here, so an unbounded maximum is
        /// valid. Negative values and NaN are rejected.
        /// </summary>
        private static bool ValidateMaxColumnWidth(object v)
        {
            double value = (double)v;

            return value >= 0 && !DoubleUtil.IsNaN(value);
        }

        internal virtual void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change in membership can change the average, so it is cleared before any other
            // step.
            this.InternalColumns.InvalidateAverageColumnWidth();
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.UpdateGridViewDataControlReference(e.NewItems, false);
                    this.UpdateSearchPanelReference(e.NewItems, false);
                    this.ValidateContainsPinRowColumn(e.NewItems, e.Action);
                    // This runs after UpdateGridViewDataControlReference, so each new column
                    // already points to this grid when UpdateProperties reads its limits.
                    UpdateColumnSizeConstraints(e.NewItems);
                    this.AddColumnsToSelectedCellsCountForColumnMap(e.NewItems);

                    break;

                // Remove only detaches the column, drops its search panel reference and
                // revalidates the pin-row column. It does no size refresh and no selected-cells
                // bookkeeping.
                case NotifyCollectionChangedAction.Remove:
                    this.UpdateGridViewDataControlReference(e.OldItems, true);
                    this.UpdateSearchPanelReference(e.OldItems, true);
                    this.ValidateContainsPinRowColumn(e.OldItems, e.Action);

                    break;

                // The old items are detached before the new ones are attached. A column that
                // appears in both lists therefore ends up owned by this grid.
                case NotifyCollectionChangedAction.Replace:
                    this.UpdateGridViewDataControlReference(e.OldItems, true);
                    this.UpdateGridViewDataControlReference(e.NewItems, false);
                    this.UpdateSearchPanelReference(e.OldItems, true);
                    this.UpdateSearchPanelReference(e.NewItems, false);
                    UpdateColumnSizeConstraints(e.NewItems);
                    break;
            }
            // FrozenColumnCount is coerced again against the changed column set, but only once
            // display indexes exist.
            if (this.InternalColumns.DisplayIndexesCreated)
            {
                this.CoerceValue(FrozenColumnCountProperty);
            }

            // A Reset carries no item lists, and HasVisibleColumns returns false for null. For
            // that reason Reset is tested on its own so that it still clears the cache.
            bool invalidateCache = HasVisibleColumns(e.OldItems) || HasVisibleColumns(e.NewItems) || e.Action == NotifyCollectionChangedAction.Reset;
            
            if (invalidateCache)
            {
                this.InternalColumns.InvalidateColumn(true);
            }

            // Rows are told about the change after the column cache is cleared, so they see the
            // updated column state.
            this.UpdateColumnsOnRows(e);

            // IsMove returns true for every action except Move. Width calculations are therefore
            // reset for add, remove, replace or reset of visible columns, but a move only clears
            // the column cache.
            if (invalidateCache && IsMove(e))
            {
                this.InternalColumns.InvalidateColumnWidthsCalculation();
            }
        }

        /// <summary>
        /// Returns true for any action other than NotifyCollectionChangedAction.Move.
        /// </summary>
        private static bool IsMove(NotifyCollectionChangedEventArgs e)
        {
            return e.Action != NotifyCollectionChangedAction.Move;
        }

        internal void UpdateGridViewDataControlReference(IList list, bool clear)
        {
            // The list must not be null and must hold only GridViewColumn items. Otherwise the
            // Count access or the cast throws.
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                var column = (GridViewColumn)list[i];
                if (clear)
                {
                    // Only columns owned by this grid are detached. A column that another grid has
                    // already taken keeps its owner.
                    if (column.DataControl == this)
                    {
                        // CurrentColumn is cleared before detaching, so the grid never keeps a
                        // current column it no longer owns.
                        if (column.Equals(this.CurrentColumn))
                        {
                            this.CurrentColumn = null;
                        }
                        column.DataControl = null;
                    }
                }
                else
                {
                    // A column belongs to one grid at a time. It is removed from the other grid's
                    // Columns first, and then this grid takes ownership.
                    if (column.DataControl != null && column.DataControl != this)
                    {
                        column.DataControl.Columns.Remove(column);
                    }
                    column.DataControl = this;
                }
            }
        }

        /// <summary>
        /// Tells each column to reapply its size-related properties. Null lists and non-column
        /// items are not handled.
        /// </summary>
        private static void UpdateColumnSizeConstraints(IList list)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                var column = (GridViewColumn)list[i];
                column.UpdateProperties();
            }
        }

        private static bool HasVisibleColumns(IList columns)
        {
            // A null or empty list counts as having no visible columns.
            if (columns != null && columns.Count > 0)
            {
                foreach (GridViewColumn column in columns)
                {
                    if (column.IsVisible)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The header, new and footer rows are notified first and are skipped when absent. Each
        /// tracked item row is notified after them.
        /// </summary>
        private void UpdateColumnsOnRows(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (this.HeaderRow != null)
            {
                this.HeaderRow.OnColumnsChanged(this.InternalColumns, e);
            }

            if (this.NewRow != null)
            {
                this.NewRow.OnColumnsChanged(this.InternalColumns, e);
            }

            if (this.FooterRow != null)
            {
                this.FooterRow.OnColumnsChanged(this.InternalColumns, e);
            }

            foreach (GridViewRowItem item in this.rowTrackingRoot)
            {
                item.OnColumnsChanged(this.InternalColumns, e);
            }
        }

        #endregion

        #region EnableLostFocusSelectedState

        public bool EnableLostFocusSelectedState
        {
            get
            {
                return (bool)GetValue(EnableLostFocusSelectedStateProperty);
            }
            set
            {
                SetValue(EnableLostFocusSelectedStateProperty, value);
            }
        }

        private static void OnEnableLostFocusSelectedStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast means a sender that is not a grid is ignored. Otherwise the visual
            // states of all selected rows are refreshed to reflect the new lost-focus setting.
            GridViewDataControl dataControl = d as GridViewDataControl;
            if (dataControl != null)
            {
                dataControl.ChangeVisualStatesOffAllSelectedRows();
            }
        }

        #endregion

        #region EnableRowVirtualization

        public bool EnableRowVirtualization
        {
            get { return (bool)GetValue(EnableRowVirtualizationProperty); }
            set { SetValue(EnableRowVirtualizationProperty, value); }
        }

        private static void OnEnableRowVirtualizationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl)d;
            bool isVirtualizing = (bool)e.NewValue;

            // The flag is copied onto the panel's attached property on the grid itself and
            // coerced. Group rows and internal parts are then updated to match.
            GridViewVirtualizingPanel.SetIsVirtualizing(d, isVirtualizing);
            d.CoerceValue(GridViewVirtualizingPanel.IsVirtualizingProperty);

            dataControl.InvalidateGroupRows(isVirtualizing);

            dataControl.InvalidateInternalParts(false);            
        }

        private void InvalidateGroupRows(bool value)
        {
            // Only runs while grouping and once ItemsHost exists. Each direct child of the items
            // host gets its own copy of the virtualization flag.
            if (this.IsGrouping && this.ItemsHost != null)
            {
                foreach (UIElement row in this.ItemsHost.Children)
                {
                    GridViewVirtualizingPanel.SetIsVirtualizing(row, value);
                }
            }
        }
        #endregion

        #region EnableColumnGroupsVirtualization

        public bool EnableColumnGroupsVirtualization
        {
            get { return (bool)GetValue(EnableColumnGroupsVirtualizationProperty); }
            set { SetValue(EnableColumnGroupsVirtualizationProperty, value); }
        }

        #endregion

        #region EnableColumnVirtualization

        public bool EnableColumnVirtualization
        {
            get { return (bool)GetValue(EnableColumnVirtualizationProperty); }
            set { SetValue(EnableColumnVirtualizationProperty, value); }
        }

        /// <summary>
        /// Uses the same update targets as a FrozenColumnCount change: cells presenters, the column
        /// collection and the column headers presenter.
        /// </summary>
        private static void OnEnableColumnVirtualizationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)d).NotifyPropertyChanged(d, e, UpdateTarget.CellsPresenter | UpdateTarget.ColumnCollection | UpdateTarget.ColumnHeadersPresenter);
        }

        #endregion

        #region CellsPanelHorizontalOffset

        /// <summary>
        /// Read from a cell or column header through GridViewPropertyUpdater. It is subtracted from
        /// the viewport width in GetViewportWidthForColumns and added to a nested grid's viewport
        /// left edge in MeasureOverride.
        /// </summary>
        public double CellsPanelHorizontalOffset
        {
            get { return (double)GetValue(CellsPanelHorizontalOffsetProperty); }
            private set { this.SetValue(CellsPanelHorizontalOffsetPropertyKey, value); }
        }

        /// <summary>
        /// True from the moment a computation is queued until its callback runs. Extra queue
        /// requests in that time are ignored.
        /// </summary>
        private bool CellsPanelHorizontalOffsetComputationPending { get; set; }

        /// <summary>
        /// However many times this is called before the dispatcher reaches Loaded priority, only
        /// one computation runs.
        /// </summary>
        internal void QueueInvalidateCellsPanelHorizontalOffset()
        {
            if (!this.CellsPanelHorizontalOffsetComputationPending)
            {
                this.Dispatcher.BeginInvoke(new DispatcherOperationCallback(this.InvalidateCellsPanelHorizontalOffset), DispatcherPriority.Loaded, this);
                this.CellsPanelHorizontalOffsetComputationPending = true;
            }
        }

        private object InvalidateCellsPanelHorizontalOffset(object args)
        {
            // If the flag has already been cleared, the queued callback does nothing.
            if (!this.CellsPanelHorizontalOffsetComputationPending)
            {
                return null;
            }

            // If no cell or header exists yet, the offset stays as it was. The flag is still
            // cleared, so a later queue call schedules a new attempt.
            IProvideGridViewColumn columnContainer = this.GetAnyCellOrColumnHeader();

            if (columnContainer != null)
            {
                this.CellsPanelHorizontalOffset = GridViewPropertyUpdater.GetParentCellsPanelHorizontalOffset(columnContainer);

                if (this.HeaderRow != null && this.HeaderRow.CommonHeaderPresenter != null)
                {
                    // Legacy common headers depend on the offset, so they are refreshed after it
                    // changes.
                    this.HeaderRow.CommonHeaderPresenter.RefreshCommonHeadersLegacy();
                }
            }

            this.CellsPanelHorizontalOffsetComputationPending = false;

            return null;
        }

        internal IProvideGridViewColumn GetAnyCellOrColumnHeader()
        {
            // Prefers the first header cell, then the first cell of the first tracked row. Returns
            // null when neither has any cells.
            if (this.HeaderRow != null && this.HeaderRow.Cells.Count > 0)
            {
                return this.HeaderRow.Cells.First();
            }

            if (this.rowTrackingRoot != null && this.rowTrackingRoot.Count > 0)
            {
                GridViewRowItem itemContainer = this.rowTrackingRoot.First();
                if (itemContainer.Cells.Count > 0)
                {
                    return itemContainer.Cells.First();
                }
            }

            return null;
        }
        #endregion

        #region FrozenColumns        

        internal double GetViewportWidthForColumns()
        {
            // Returns 0 without a scroll host. Otherwise it is the viewport width minus the
            // cells-panel offset; for example, a viewport of 800 with an offset of 40 gives 760.
            if (this.InternalScrollHost == null)
            {
                return 0;
            }

            double viewportWidth = 0;
            viewportWidth = this.InternalScrollHost.ViewportWidth;
            
            return viewportWidth - this.CellsPanelHorizontalOffset;
        }

        /// <summary>
        /// Gets the initial viewport width or the latest, if the grid view has scrollViewer.
        /// </summary>
        internal double InitialViewportWidth { get; private set; }

        protected override Size MeasureOverride(Size availableSize)
        {
            // With row virtualization and a finite height, column widths are recalculated on every
            // measure. An infinite available height skips this step.
            if (this.EnableRowVirtualization && !double.IsInfinity(availableSize.Height))
            {
                this.InternalColumns.InvalidateColumnWidthsCalculation();
            }

            MeasureData measureData = MeasureExtensions.FindMeasureData(this);

            // ParentOfType finds an enclosing grid, which is the case when this grid is nested
            // inside another one.
            GridViewDataControl dataControl = this.ParentOfType<GridViewDataControl>();
            if (measureData != null && dataControl != null)
            {
                if (dataControl.InternalScrollHost == null)
                {
                    // When the enclosing grid has no scroll host, the inherited viewport's left
                    // edge is moved right by that grid's offset, and the right and bottom edges
                    // stay the same. For example, a viewport from 0 to 500 with an offset of 30
                    // becomes 30 to 500.
                    measureData = new MeasureData(
                        measureData.AvailableSize,
                        new Rect(
                            new Point(
                                    measureData.Viewport.Left + dataControl.CellsPanelHorizontalOffset, 
                                    measureData.Viewport.Top), 
                                new Point(
                                        measureData.Viewport.Right, 
                                        measureData.Viewport.Bottom)));
                }
                else
                {
                    // When the enclosing grid has its own scroll host, the inherited measure data
                    // is dropped instead.
                    measureData = null;
                }
            }

            GridViewVirtualizingPanel.SetMeasureData(this, measureData);
            // Recorded on every measure, so it holds the latest available width, which may be
            // infinite.
            this.InitialViewportWidth = availableSize.Width;

            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// Gets or sets the frozen columns count.
        /// </summary>
        public int FrozenColumnCount
        {
            get { return (int)this.GetValue(FrozenColumnCountProperty); }
            set { this.SetValue(FrozenColumnCountProperty, value); }
        }

        private static void OnFrozenColumnCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl)d;
            if (dataControl != null)
            {
                dataControl.NotifyPropertyChanged(d, e, UpdateTarget.CellsPresenter | UpdateTarget.ColumnCollection | UpdateTarget.ColumnHeadersPresenter);

                // Merged-cell support is validated against the new frozen count straight away.
                dataControl.ValidateMergedCellsFrozenColumnsSupport();

                // The public event is raised later, at Render priority. Each change queues its own
                // call, but comparing against oldFrozenColumns means each call reports only what
                // changed since the previous one.
                dataControl.Dispatcher.BeginInvoke(new Action(() => dataControl.OnFrozenColumnsChanged()), DispatcherPriority.Render);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="FrozenColumnCount"/> has changed.
        /// </summary>
        public event EventHandler<GridView.FrozenColumnsChangedEventArgs> FrozenColumnsChanged
        {
            add
            {
                this.FrozenColumnsChangedInternal += value;
            }
            remove
            {
                this.FrozenColumnsChangedInternal -= value;
            }
        }

        private void OnFrozenColumnsChanged()
        {
            List<GridViewColumn> currentFrozenColumns = new List<GridViewColumn>();
            // Clamped to the column count, so a FrozenColumnCount of 5 with 3 columns freezes 3
            // columns, taken by display index.
            int frozenColumns = Math.Min(this.FrozenColumnCount, this.Columns.Count);
            for (int i = 0; i < frozenColumns; i++)
            {
                currentFrozenColumns.Add(this.ColumnFromDisplayIndex(i));
            }

            // Both lists are set differences. For example, old [A,B] and current [A,B,C] give
            // newly frozen [C] and unfrozen []. Lowering the count to 1 afterwards gives newly
            // frozen [] and unfrozen [B,C].
            IList<GridViewColumn> newFrozenColumns = currentFrozenColumns.Except(this.oldFrozenColumns).ToList();
            IList<GridViewColumn> nonFrozenColumns = this.oldFrozenColumns.Except(currentFrozenColumns).ToList();

            var args = new GridView.FrozenColumnsChangedEventArgs(newFrozenColumns, nonFrozenColumns, currentFrozenColumns);
            // The old list can be cleared safely because both difference lists were already copied
            // with ToList. The current list becomes the new baseline and is the same instance
            // passed in the event args.
            this.oldFrozenColumns.Clear();
            this.oldFrozenColumns = currentFrozenColumns;

            if (this.FrozenColumnsChangedInternal != null)
            {
                this.FrozenColumnsChangedInternal(this, args);
            }
        }

        private static bool ValidateFrozenColumnCount(object value)
        {
            int count = (int)value;
            // Only negative counts are rejected. There is no upper bound here;
            // OnFrozenColumnsChanged clamps the count to the number of columns.
            return count >= 0;
        }

        /// <summary>
        /// Gets the offset of non-frozen columns viewport horizontal scroll from its initial state (not scrolled).
        /// </summary>
        public double NonFrozenColumnsViewportHorizontalOffset
        {
            get
            {
                return (double)this.GetValue(NonFrozenColumnsViewportHorizontalOffsetProperty);
            }
            internal set
            {
                this.SetValue(NonFrozenColumnsViewportHorizontalOffsetPropertyKey, value);
            }
        }
        #endregion

        #region CellsPanel ActualWidth

        internal double CellsPanelActualWidth
        {
            get { return (double)this.GetValue(CellsPanelActualWidthProperty); }
            set { this.SetValue(CellsPanelActualWidthProperty, value); }
        }

        private static void CellsPanelActualWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;

            // AreClose applies a tolerance, so tiny floating-point differences in width do not
            // trigger header presenter updates.
            if (!DoubleUtil.AreClose(oldValue, newValue))
            {
                ((GridViewDataControl)d).NotifyPropertyChanged(d, e, UpdateTarget.ColumnHeadersPresenter);
            }
        }

        #endregion

        #region Public properties

        internal Style CellStyle
        {
            get { return (Style)this.GetValue(CellStyleProperty); }
            set { this.SetValue(CellStyleProperty, value); }
        }

        internal Style ColumnHeaderStyle
        {
            get { return (Style)this.GetValue(ColumnHeaderStyleProperty); }
            set { this.SetValue(ColumnHeaderStyleProperty, value); }
        }

        internal Style RowHeaderStyle
        {
            get { return (Style)this.GetValue(RowHeaderStyleProperty); }
            set { this.SetValue(RowHeaderStyleProperty, value); }
        }

        internal DataTemplate RowHeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(RowHeaderTemplateProperty); }
            set { this.SetValue(RowHeaderTemplateProperty, value); }
        }

        internal DataTemplateSelector RowHeaderTemplateSelector
        {
            get { return (DataTemplateSelector)this.GetValue(RowHeaderTemplateSelectorProperty); }
            set { this.SetValue(RowHeaderTemplateSelectorProperty, value); }
        }

        private static void OnNotifyColumnAndCellPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)d).NotifyPropertyChanged(d, e, UpdateTarget.Cells | UpdateTarget.Columns);
        }

        private static void OnNotifyColumnAndColumnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)d).NotifyPropertyChanged(d, e, UpdateTarget.Columns | UpdateTarget.ColumnHeaders);
        }

        private static void OnNotifyRowAndRowHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)d).NotifyPropertyChanged(d, e, UpdateTarget.RowHeaders | UpdateTarget.Rows);
        }

        #endregion

        #region Property Notification

        internal void NotifyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
            // Convenience overload that forwards the change with an empty property name.
            this.NotifyPropertyChanged(d, string.Empty, e, target);
        }

        internal virtual void NotifyPropertyChanged(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
            // Updates go to the row subtree, the column collection and the header row. Each one is
            // reached only if the target flags ask for it.
            if (GridViewPropertyUpdater.ShouldUpdateRowSubtree(target))
            {
                if (this.NewRow != null)
                {
                    this.NewRow.NotifyPropertyChanged(d, propertyName, e, target);
                }

                // Recycled rows are included so that reused containers are up to date. Distinct
                // ensures a row that is in both sets is notified only once.
                foreach (GridViewRowItem item in this.rowTrackingRoot.Union(this.recycledTracikingRoot).Distinct())
                {
                    item.NotifyPropertyChanged(d, propertyName, e, target);
                }

                if (this.IsGrouping)
                {
                    // Group rows are reached through the LayoutStrategy rather than through the
                    // tracked rows.
                    this.NotifyChildGroupRows(d, propertyName, e, target);
                }

                if (this.FooterRow != null)
                {
                    this.FooterRow.NotifyPropertyChanged(d, propertyName, e, target);
                }
            }

            if (GridViewPropertyUpdater.ShouldUpdateColumnCollection(target) || GridViewPropertyUpdater.ShouldUpdateColumns(target))
            {
                this.InternalColumns.NotifyPropertyChanged(d, propertyName, e, target);
            }

            if (GridViewPropertyUpdater.ShouldUpdateColumnHeadersPresenter(target) || GridViewPropertyUpdater.ShouldUpdateColumnHeaders(target))
            {
                if (this.HeaderRow != null)
                {
                    this.HeaderRow.NotifyPropertyChanged(d, propertyName, e, target);
                }
            }
        }

        private void NotifyChildGroupRows(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
            this.LayoutStrategy.NotifyChildGroupRows(d, propertyName, e, target);
        }

        private static void OnIsScrollingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region HasHierarchyProperty

        private static void HasHierarchyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            GridViewDataControl dataControl = (GridViewDataControl)sender;

            dataControl.OnHasHierarchyChanged(args);
        }

        internal virtual void OnHasHierarchyChanged(DependencyPropertyChangedEventArgs args)
        {
            // Rows are notified first. Then each header, footer and new row that exists gets the
            // current HasHierarchy value directly.
            NotifyPropertyChanged(this, args, UpdateTarget.Rows);

            if (this.HeaderRow != null)
            {
                this.HeaderRow.HasHierarchy = this.HasHierarchy;
            }

            if (this.FooterRow != null)
            {
                this.FooterRow.HasHierarchy = this.HasHierarchy;
            }

            if (this.NewRow != null)
            {
                this.NewRow.HasHierarchy = this.HasHierarchy;
            }
        }

        #endregion

        public bool HasHierarchy
        {
            get { return (bool)this.GetValue(HasHierarchyProperty); }
            internal set { this.SetValue(HasHierarchyPropertyKey, value); }
        }

        public bool IsScrolling
        {
            get { return (bool)GetValue(IsScrollingProperty); }
            set { this.SetValue(IsScrollingProperty, value); }
        }

        public ScrollUpdateMode ScrollMode
        {
            get { return (ScrollUpdateMode)this.GetValue(ScrollModeProperty); }
            set { this.SetValue(ScrollModeProperty, value); }
        }

        /// <summary>
        /// Occurs when a validation error occurs.
        /// </summary>
        public event EventHandler<DataErrorEventArgs> DataError
        {
            add
            {
                base.AddHandler(DataErrorEvent, value);
            }

            remove
            {
                base.RemoveHandler(DataErrorEvent, value);
            }
        }

        #region Frozen columns preview

        internal FrameworkElement FrozenColumnsPreview
        {
            get
            {
                // The template part is found on first use and cached. If the template has no such
                // part, the result stays null and the lookup is repeated on every access.
                if (this.frozenColumnsPreview == null)
                {
                    this.frozenColumnsPreview = this.GetPreviewIndicator();
                }

                return this.frozenColumnsPreview;
            }
        }

        private FrameworkElement GetPreviewIndicator()
        {
            return this.GetTemplateChild("PART_FrozenColumnsPreview") as FrameworkElement;
        }
        #endregion

        internal virtual GridViewScrollViewer ItemsScrollViewer { get; set; }

        public double VisibleRowsHeight
        {
            get { return (double)this.GetValue(VisibleRowsHeightProperty); }
            set { this.SetValue(VisibleRowsHeightProperty, value); }
        }

        public Brush GroupPanelBackground
        {
            get
            {
                return (Brush)GetValue(GroupPanelBackgroundProperty);
            }
            set
            {
                SetValue(GroupPanelBackgroundProperty, value);
            }
        }

        public Brush GroupPanelForeground
        {
            get
            {
                return (Brush)GetValue(GroupPanelForegroundProperty);
            }
            set
            {
                SetValue(GroupPanelForegroundProperty, value);
            }
        }

        // SearchPanel Properties
        public Brush SearchPanelBackground
        {
            get
            {
                return (Brush)GetValue(SearchPanelBackgroundProperty);
            }
            set
            {
                SetValue(SearchPanelBackgroundProperty, value);
            }
        }

        public Brush SearchPanelForeground
        {
            get
            {
                return (Brush)GetValue(SearchPanelForegroundProperty);
            }
            set
            {
                SetValue(SearchPanelForegroundProperty, value);
            }
        }
        // SearchPanel Properties

        internal double VisibleColumnsWidth
        {
            get 
            {
                // Sum of ActualWidth over the visible columns. OfType skips any item that is not a
                // GridViewColumn, and the result is 0 when no column is visible.
                return this.Columns.OfType<GridViewColumn>().Where(c => c.IsVisible).Sum(c => c.ActualWidth);
            }
        }

        #region DragDrop Support

        internal DragDropController DragDropController
        {
            get
            {
                // Created on first access and bound to this grid, so callers never get null.
                this.EnsureDragDropController();
                return this.dragDropController;
            }
        }

        /// <summary>
        /// Lazy initialization of the drag and drop controller.
        /// </summary>
        private void EnsureDragDropController()
        {
            if (this.dragDropController == null)
            {
                this.dragDropController = new DragDropController(this);
            }
        }

        #endregion

        internal bool RedrawMergedCells { get; set; }

        internal MergedCellInfo CurrentMergedCellInfo
        {
            get
            {
                return this.currentMergedCellInfo;
            }
            set
            {
                // The setter ignores the success result, so a value that fails verification is
                // dropped without any error and the current merged cell stays as it was.
                this.TrySetCurrentMergedCell(value);
            }
        }

        private bool TrySetCurrentMergedCell(MergedCellInfo value)
        {
            // Null is always accepted and clears the current merged cell. A non-null value must
            // pass VerifyCurrentMergedCell, or nothing changes and the method returns false.
            if (value != null && !VerifyCurrentMergedCell(value))
            {
                return false;
            }

            this.currentMergedCellInfo = value;

            // The matching realized merged cell is found by equal CellInfo. CurrentMergedCell
            // becomes null if no merged cell currently shows that info.
            GridViewMergedCell cell = this.MergedCells.FirstOrDefault(c => c.CellInfo.Equals(value));
            this.CurrentMergedCell = cell;

            return true;
        }
    }
}
