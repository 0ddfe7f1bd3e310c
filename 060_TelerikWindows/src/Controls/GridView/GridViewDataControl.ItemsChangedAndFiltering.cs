/*
 * Manages the grid's rows and item collection. It raises row loaded and activated events and saves
 * per-item row state (details visibility, expansion, pinning, height) in ItemStorage so a row can
 * be given it back. Collection changes are handled here: a Reset clears the current cell and edit,
 * may scroll to top, and either destroys or reuses the virtualizing panel's containers. A Remove
 * or Replace drops stored state for the old items. Panel refreshes are routed onto the dispatcher
 * thread. The rest covers culture tracking, merged-cell validation once initialization ends,
 * filtering events, distinct-value queries, and a layout strategy chosen lazily from
 * GroupRenderMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Data;
using Telerik.Windows.Input;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        internal void RaiseRowLoaded(GridViewRowItem row)
        {
            // A null row or a row whose ShouldRaiseLoaded flag is off raises nothing. Clearing the
            // flag before raising means RowLoaded fires once each time the flag is set.
            if (row == null || !row.ShouldRaiseLoaded)
            {
                return;
            }

            row.ShouldRaiseLoaded = false;

            // Widths of non-column elements are set only while the control is Visible; a hidden
            // grid still raises the event but skips this sizing.
            if (this.Visibility == Visibility.Visible)
            {
                row.SetNonColumnElementsWidth();
            }

            RowLoadedEventArgs eventArgs = new RowLoadedEventArgs(row, this);
            this.OnRowLoaded(eventArgs);
        }

        /// <summary>
        /// Raises RowActivatedEvent as a routed event, with the given source as the event source
        /// rather than this control.
        /// </summary>
        internal void RaiseRowActivated(GridViewRowItem row, object source)
        {
            RowEventArgs eventArgs = new RowEventArgs(GridViewDataControl.RowActivatedEvent, source, row);
            this.RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Copies the row's current values of these dependency properties into ItemStorage, keyed
        /// by the data item. RestoreItemPropeprties reads the same item and property keys back onto
        /// a row. Row handlers are suspended while this runs and resumed at the end.
        /// </summary>
        private void PersistItemPropeprties(object item, GridViewRow gridViewRow)
        {
            BeginRowPersistRestore(gridViewRow);

            this.ItemStorage.StoreValue(gridViewRow, GridViewRow.DetailsVisibilityProperty, item);
            this.ItemStorage.StoreValue(gridViewRow, GridViewRow.IsExpandableProperty, item);
            this.ItemStorage.StoreValue(gridViewRow, GridViewRow.IsExpandedProperty, item);
            this.ItemStorage.StoreValue(gridViewRow, GridViewRow.ErrorsProperty, item);
            this.ItemStorage.StoreValue(gridViewRow, GridViewRow.IsPinnedProperty, item);

            // A NaN Height means the row is auto-sized, so nothing is stored for it. A later
            // restore then finds no height entry and leaves the row's Height as it is.
            if (!double.IsNaN(gridViewRow.Height))
            {
                this.ItemStorage.StoreValue(gridViewRow, GridViewRow.HeightProperty, item);
            }

            EndRowPersistRestore(gridViewRow);
        }

        /// <summary>
        /// Applies stored values for the item back onto the row with handlers suspended, so the
        /// row's own change handlers do not react while the saved values are set. Each property is
        /// set only when ItemStorage holds a value for it.
        /// </summary>
        private void RestoreItemPropeprties(object item, GridViewRow gridViewRow)
        {
            BeginRowPersistRestore(gridViewRow);

            this.RestoreItemValue(gridViewRow, GridViewRow.DetailsVisibilityProperty, item);
            this.RestoreItemValue(gridViewRow, GridViewRow.IsExpandableProperty, item);
            this.RestoreItemValue(gridViewRow, GridViewRow.IsExpandedProperty, item);
            this.RestoreItemValue(gridViewRow, GridViewRow.IsPinnedProperty, item);
            this.RestoreItemValue(gridViewRow, GridViewRow.HeightProperty, item);

            EndRowPersistRestore(gridViewRow);
        }

        private static void BeginRowPersistRestore(GridViewRow row)
        {
            row.SuspendHandlers();
        }

        private static void EndRowPersistRestore(GridViewRow row)
        {
            row.ResumeHandlers();
        }

        /// <summary>
        /// Sets the property only when ItemStorage has an entry for this item and property. If
        /// there is none, the container keeps whatever value it already has rather than being
        /// reset.
        /// </summary>
        private void RestoreItemValue(DependencyObject container, DependencyProperty property, object item)
        {
            object value;
            if (this.ItemStorage.TryGetValue(item, property, out value))
            {
                container.SetValue(property, value);
            }
        }

        /// <summary>
        /// Per-item store of row property values. PersistItemPropeprties writes to it,
        /// RestoreItemValue reads it, and OnItemsChanged clears entries for removed or replaced
        /// items.
        /// </summary>
        internal ItemAttachedStorage ItemStorage
        {
            get;
            private set;
        }

        internal ItemDataCellPresenterHeightStorage ItemHeightsStorage
        {
            get;
            private set;
        }

        internal bool IsScrollingWithThumb { get; set; }

        /// <summary>
        /// Retrieves a <see cref="GridViewRow"/> instance from the logical index.
        /// </summary>
        /// <param name="index">The requested index. Must be positive integer.</param>
        /// <returns>GridViewRow instance from the logical index.</returns>
        internal GridViewRow GetRowFromIndex(int index)
        {
            // Returns null when no container is generated for that index, or when the container
            // there is not a GridViewRow.
            return this.ItemContainerGenerator.ContainerFromIndex(index) as GridViewRow;
        }

        /// <summary>
        /// These internal wrappers let other types in the assembly call the protected container
        /// overrides of this control.
        /// </summary>
        internal void PrepareContainerForItemInternal(DependencyObject element, object item)
        {
            this.PrepareContainerForItemOverride(element, item);
        }

        internal void ClearContainerForGroupOverrideInternal(DependencyObject element, object item)
        {
            this.ClearContainerForGroupOverride(element, item);
        }

        internal void ClearContainerForItemInternal(DependencyObject element, object item)
        {
            this.ClearContainerForItemOverride(element, item);
        }

        internal DependencyObject GetContainerForItemInternal(object item)
        {
            return this.GetContainerForItemOverride(item);
        }

        /// <summary>
        /// Creates the <see cref="GridViewRow"/> instances.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride(object item)
        {
            // Group items from the grouped view get a GridViewGroupRow; every other item, data
            // rows included, gets a plain GridViewRow.
            if (item is IGroup)
            {
                return new GridViewGroupRow();
            }
            else
            {
                return new GridViewRow();
            }
        }

        protected override void OnAlternationCountChanged(int oldAlternationCount, int newAlternationCount)
        {
            // The generator is updated before the visible rows are refreshed, so the refreshed
            // rows read the new alternation count.
            ItemContainerGeneratorInternal.ChangeAlternationCount();
            this.RefreshVisualizedRows();
        }

        internal HashSet<GridViewRowItem> GetRowTrackingRoot()
        {
            // Returns the tracking set itself, not a copy, so callers see live membership and can
            // change it.
            return this.rowTrackingRoot;
        }

        internal int GetNumberOfTrackedRows()
        {
            return this.rowTrackingRoot.Count;
        }

        internal int GetNumberOfTrackedCells()
        {
            // Counts every column for each tracked row; for example 20 tracked rows and 5 columns
            // give 100 tracked cells.
            int rowTrackedCount = this.GetNumberOfTrackedRows();

            return rowTrackedCount * this.Columns.Count;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                // Releasing the left button outside a mouse-up, for example off the control, ends
                // any selection drag before the new position is processed.
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    this.SelectionDrag.End();
                }

                Point pos = e.GetPosition(this);

                this.SelectionDrag.ProcessMouseMove(pos);

                // Once a drag is under way, selection is not applied again on mouse-up, since the
                // drag has already changed it.
                if (this.SelectionDrag.IsDragging)
                {
                    this.handleSelectionOnMouseUp = false;
                }
            }
            catch
            {
                this.SelectionDrag.End();
                this.handleSelectionOnMouseUp = false;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Gets or sets the <see cref="ColumnReorderOptions"/> that will be used in <see cref="RadGridView"/>
        /// </summary>
        public ColumnReorderOptions ReorderColumnsMode
        {
            get { return (ColumnReorderOptions)this.GetValue(GridViewDataControl.ReorderColumnsModeProperty); }
            set { this.SetValue(GridViewDataControl.ReorderColumnsModeProperty, value); }
        }

        internal DataErrorEventArgs RaiseDataErrorEvent(DataErrorEventArgs args)
        {
            // Listeners get the first chance to handle the error. If none sets Handled, the
            // original exception is thrown, so the args are returned only when the error was
            // handled.
            this.RaiseEvent(args);

            if (!args.Handled)
            {
                throw args.Exception;
            }
            return args;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // The scroll-keep decision is made before base processing, while the panel's
            // IndexStorage still reflects the old item count and can be compared with the new one.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.InitializeShouldKeepScrollState();
            }

            base.OnItemsChanged(e);

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // After a reset the current cell may refer to an item that no longer exists. A
                // pending edit is committed if possible and cancelled otherwise, so no edit
                // survives the reset.
                this.CurrentCell = null;

                if (!this.CommitEdit())
                {
                    this.CancelEdit();
                }

                // The view scrolls to the top unless InitializeShouldKeepScrollState found the
                // item count unchanged and no grouping.
                if (this.ItemsScrollViewer != null && this.ShouldKeepScrollState == false)
                {
                    this.ItemsScrollViewer.ScrollToTop();
                    this.ItemsScrollViewer.InvalidateScrollInfo();
                }

                if (this.IsGrouping)
                {
                    this.ClearGroupRows();
                }

                if (this.VirtualizingPanel != null)
                {
                    this.VirtualizingPanel.ClearBringIntoViewContainer();

                    // Grouped or column-generating grids, or a grid not yet loaded, get fresh
                    // containers. Otherwise existing containers are reused and the
                    // recycled-tracking set keeps its entries.
                    if (this.ShouldDestroyContainersOnReset())
                    {
                        this.recycledTracikingRoot.Clear();
                        this.VirtualizingPanel.DestroyContainers();
                    }
                    else
                    {
                        this.VirtualizingPanel.ReuseContainers();
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove ||
                     e.Action == NotifyCollectionChangedAction.Replace)
            {
                // For each removed or replaced item, the stored row state is dropped and every
                // bound column is told to release its reference to that item. Add and Move leave
                // storage untouched.
                foreach (object item in e.OldItems)
                {
                    this.ItemStorage.ClearItem(item);

                    foreach (GridViewBoundColumnBase column in this.Columns.OfType<GridViewBoundColumnBase>())
                    {
                        column.ClearOldItemReference(item);
                    }
                }
            }

            this.ClearBringIntoViewContainerOnCollectionChanged(e);
        }

        /// <summary>
        /// Refreshes the panel right away when called on the dispatcher thread; from any other
        /// thread the refresh is queued with BeginInvoke and runs later on the UI thread.
        /// </summary>
        internal void RefreshVirtualizingPanelDispatch(NotifyGroupCollectionChangedEventArgs args)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.RefreshVirtualizingPanel();
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
               {
                   this.RefreshVirtualizingPanel();
               }));
            }

        }

        /// <summary>
        /// Discards the panel's index storage and requests a new measure, so indexes are rebuilt on
        /// the next layout pass.
        /// </summary>
        private void RefreshVirtualizingPanel()
        {
            if (this.VirtualizingPanel != null)
            {
                this.VirtualizingPanel.InvalidateIndexStorage();

                this.VirtualizingPanel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Same thread routing as RefreshVirtualizingPanelDispatch, but passes the change args so
        /// the refresh can pick between rebuilding and updating.
        /// </summary>
        internal void RefreshVirtualizingPanelOnItemsChangedDispatch(NotifyCollectionChangedEventArgs args)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.RefreshVirtualizingPanel(args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
               {
                   this.RefreshVirtualizingPanel(args);
               }));
            }

        }

        private void RefreshVirtualizingPanel(NotifyCollectionChangedEventArgs args)
        {
            if (this.VirtualizingPanel != null)
            {
                // A Reset makes the existing index mapping unusable, so it is discarded. Add,
                // Remove, Replace and Move update the storage instead. A new measure is requested
                // in both cases.
                if (args.Action == NotifyCollectionChangedAction.Reset)
                {
                    this.VirtualizingPanel.InvalidateIndexStorage();
                }
                else
                {
                    this.VirtualizingPanel.UpdateIndexStorage();
                }

                this.VirtualizingPanel.InvalidateMeasure();
            }
        }

        protected virtual bool ShouldDestroyContainersOnReset()
        {
            return this.IsChangingGroupingState() ||
                   this.IsGrouping ||
                   this.AutoGenerateColumns ||
                   !this.ControlLoaded;
        }

        private bool IsChangingGroupingState()
        {
            // True whenever any group descriptor is present or the grid is currently grouping,
            // whether or not grouping is about to change.
            if (this.GroupDescriptors.Count > 0)
            {
                return true;
            }

            if (this.IsGrouping)
            {
                return true;
            }

            return false;
        }

        internal virtual void InitializeShouldKeepScrollState()
        {
            // If the panel, its index storage or Items is null, ShouldKeepScrollState is left at
            // its previous value.
            if (this.VirtualizingPanel != null && this.VirtualizingPanel.IndexStorage != null && this.Items != null)
            {
                // Scroll is kept only when the count is unchanged and nothing is grouped. For
                // example, an index storage of 100 entries and 100 ungrouped items keep the
                // scroll, while 100 entries against 80 items reset it to the top.
                if (this.VirtualizingPanel.IndexStorage.Count != this.Items.Count || this.IsGrouping || this.Items.IsGrouped)
                {
                    this.ShouldKeepScrollState = false;
                }
                else
                {
                    this.ShouldKeepScrollState = true;
                }
            }
        }

        private void ClearBringIntoViewContainerOnCollectionChanged(NotifyCollectionChangedEventArgs changedArgs)
        {
            if (changedArgs == null || this.VirtualizingPanel == null)
            {
                return;
            }

            // Only Remove and Replace can take away the item the panel was bringing into view, so
            // only they clear that pending container.
            if (changedArgs.Action == NotifyCollectionChangedAction.Remove ||
                changedArgs.Action == NotifyCollectionChangedAction.Replace)
            {
                this.VirtualizingPanel.ClearBringIntoViewContainer();
            }
        }

        internal bool IsNewRowVisibleFunc()
        {
            return this.IsNewRowVisible;
        }

        internal bool IsGroupExpanded(IGroup group)
        {
            return this.LayoutStrategy.IsGroupExpanded(group);
        }

        internal override object GetItemAssotiatedWithContainer(RadRowItem container)
        {
            // A null container yields null instead of throwing; otherwise the container's own Item
            // is returned.
            if (container == null)
            {
                return null;
            }

            return container.Item;
        }

        public GridLinesVisibility GridLinesVisibility
        {
            get { return (GridLinesVisibility)this.GetValue(GridViewDataControl.GridLinesVisibilityProperty); }
            set { this.SetValue(GridViewDataControl.GridLinesVisibilityProperty, value); }
        }

        private static void OnGridLinesVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GridViewDataControl)d;
            // Grid line visibility affects both cell and row visuals, so both targets are
            // notified. The vertical brush below updates cells only, and the horizontal brush
            // updates rows only.
            control.NotifyPropertyChanged(
                control,
                GridLinesVisibilityPropertyName,
                e,
                UpdateTarget.Cells | UpdateTarget.Rows);
        }

        public Brush VerticalGridLinesBrush
        {
            get { return (Brush)this.GetValue(GridViewDataControl.VerticalGridLinesBrushProperty); }
            set { this.SetValue(GridViewDataControl.VerticalGridLinesBrushProperty, value); }
        }

        private static void OnVerticalGridLinesBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GridViewDataControl)d;
            control.NotifyPropertyChanged(control, VerticalGridLinesBrushPropertyName, e, UpdateTarget.Cells);
        }

        public Brush HorizontalGridLinesBrush
        {
            get { return (Brush)this.GetValue(GridViewDataControl.HorizontalGridLinesBrushProperty); }
            set { this.SetValue(GridViewDataControl.HorizontalGridLinesBrushProperty, value); }
        }

        private static void OnHorizontalGridLinesBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GridViewDataControl)d;
            control.NotifyPropertyChanged(control, HorizontalGridLinesBrushPropertyName, e, UpdateTarget.Rows);
        }

        bool IDataControl.IsInEditMode
        {
            get
            {
                return this.IsInEditMode;
            }
        }

        internal CultureInfo GetCultureInfo()
        {
            return cultureInfo;
        }

        private void InitializeCultureInfo()
        {
            // When the localization language is respected, the culture is built from the control's
            // Language tag. If that check fails, cultureInfo keeps its previous value.
            if (this.IsLocalizationLanguageRespected)
            {
                if (this.ReadLocalValue(FrameworkElement.LanguageProperty) != DependencyProperty.UnsetValue ||
                    this.Language != null)
                {
                    cultureInfo = new CultureInfo(this.Language.IetfLanguageTag);
                }
            }
            else
            {
                // Otherwise the current thread culture is used and Language is set to match it, so
                // later comparisons in UpdateCultureInfoIfNeeded see the two as equal.
                cultureInfo = CultureInfo.CurrentCulture;
                this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);
            }
        }

        private void UpdateCultureInfoIfNeeded()
        {
            // Compares culture name and language tag after upper-casing both, so "en-US" and
            // "EN-us" count as equal. Nothing happens while cultureInfo is still null.
            if (cultureInfo != null && cultureInfo.Name.ToUpper(cultureInfo) != this.Language.IetfLanguageTag.ToUpper(cultureInfo))
            {
                this.InitializeCultureInfo();

                // Each bound column with a DataMemberBinding is given a new cloned Binding.
                // Assigning a new instance makes the column rebind under the updated culture.
                IEnumerable<GridViewBoundColumnBase> columns = this.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.DataMemberBinding != null);
                foreach (GridViewBoundColumnBase column in columns)
                {
                    Binding newBinding = column.DataMemberBinding.CloneBindingForCultureInfoUpdate(column.ValidatesOnDataErrors);
                    column.DataMemberBinding = newBinding;
                }
            }
        }

        internal void UpdateSelectionOnColumnsChanged(ColumnCollectionChangedAction action, int oldDisplayIndex, GridViewColumn oldColumn, int newDisplayIndex)
        {
            this.Selection.HandleColumnsChanged(action, oldDisplayIndex, oldColumn, newDisplayIndex);
        }

        internal ICellLocator CellLocator { get; private set; }

        internal void SetCellLocator(ICellLocator cellLocator)
        {
            // TryFindCell calls CellLocator without a null check, so a locator must be set through
            // this method before any cell lookup.
            if (cellLocator == null)
            {
                throw new ArgumentNullException("cellLocator");
            }

            this.CellLocator = cellLocator;
        }

        internal GridViewCell TryFindCell(GridViewCellInfo cellInfo)
        {
            return this.CellLocator.FindCell(cellInfo);
        }

        internal virtual bool ShouldUseBinding()
        {
            // Binding is used exactly when RadControl.HasPermissions returns false.
            return !RadControl.HasPermissions();
        }

        internal virtual bool ShouldHandleCollectionChanged(NotifyCollectionChangedAction action)
        {
            return true;
        }

        internal bool IsInitializedInternal
        {
            get
            {
                return this.isInitialized;
            }
        }

        public override void EndInit()
        {
            base.EndInit();
            // isInitialized is set before the checks because each Validate method does nothing
            // until the control is initialized.
            this.isInitialized = true;

            // Merged cells turn off user column freezing first. As a result, the frozen-columns
            // check that follows can only fail on a FrozenColumnCount above zero.
            if (this.MergedCellsDirection != MergedCellsDirection.None)
            {
                this.CanUserFreezeColumns = false;
            }

            this.ValidateNewRowPositionAndGroupRenderModeCombination();
            this.ValidateMergedCellsDirectionAndGroupRenderModeCombination();
            this.ValidateMergedCellsFrozenColumnsSupport();
            this.ValidatePinnedRowsPositionAndGroupRenderModeCombination();
            this.ValidateCanUserSelectColumnsAndSelectionCombinations();
        }

        public MergedCellsDirection MergedCellsDirection
        {
            get { return (MergedCellsDirection)this.GetValue(GridViewDataControl.MergedCellsDirectionProperty); }
            set { this.SetValue(GridViewDataControl.MergedCellsDirectionProperty, value); }
        }

        /// <summary>
        /// Marks merged cells for redrawing and remeasures the panel only after initialization. The
        /// two checks also throw only after initialization, so changing the direction at runtime
        /// while freezing is enabled or grouping is not Flat throws immediately; freezing is not
        /// turned off here as it is in EndInit.
        /// </summary>
        private static void OnMergedCellDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as GridViewDataControl;
            if (control != null)
            {
                control.RedrawMergedCells = true;

                if (control.isInitialized && control.VirtualizingPanel != null)
                {
                    control.VirtualizingPanel.InvalidateMeasure();
                }

                control.ValidateMergedCellsDirectionAndGroupRenderModeCombination();
                control.ValidateMergedCellsFrozenColumnsSupport();
            }
        }

        private void ValidateMergedCellsDirectionAndGroupRenderModeCombination()
        {
            if (this.isInitialized && this.GroupRenderMode != GroupRenderMode.Flat && this.MergedCellsDirection != MergedCellsDirection.None)
            {
                throw new NotSupportedException("Cell merging is supported only when GroupRenderMode is Flat.");
            }
        }

        private void ValidateMergedCellsFrozenColumnsSupport()
        {
            if (this.isInitialized && (this.CanUserFreezeColumns || this.FrozenColumnCount > 0) && this.MergedCellsDirection != MergedCellsDirection.None)
            {
                throw new NotSupportedException("Cell merging is not supported when frozen columns are enabled.");
            }
        }

        internal bool ShouldSetCurrentMergedCellOnCurrentCellChanged { get; set; }

        public bool ShouldCloseFilteringPopupOnKeyboardFocusChanged
        {
            get { return (bool)this.GetValue(GridViewDataControl.ShouldCloseFilteringPopupOnKeyboardFocusChangedProperty); }
            set { this.SetValue(GridViewDataControl.ShouldCloseFilteringPopupOnKeyboardFocusChangedProperty, value); }
        }

        internal bool ShouldUpdateSelectedCellsCountForColumnMap { get; set; }
        internal Dictionary<GridViewColumn, int> SelectedCellsCountForColumn
        {
            get
            {
                // The dictionary is created on first access, so callers never see null.
                if (this.selectedCellCountForColumn == null)
                {
                    this.selectedCellCountForColumn = new Dictionary<GridViewColumn, int>();
                }

                return this.selectedCellCountForColumn;
            }
        }

        /// <summary>
        /// Adds each column in the list with a count of zero if it is not already present; existing
        /// counts are left unchanged. Every element must be a GridViewColumn, or the cast throws.
        /// </summary>
        private void AddColumnsToSelectedCellsCountForColumnMap(IList list)
        {
            var count = list.Count;

            for (var i = 0; i < count; i++)
            {
                var selectedColumn = (GridViewColumn)list[i];

                if (!this.SelectedCellsCountForColumn.ContainsKey(selectedColumn))
                {
                    this.SelectedCellsCountForColumn.Add(selectedColumn, 0);
                }
            }
        }

        internal bool EffectiveCanUserSelectColumns
        {
            get
            {
                // Column selection is possible only when this control is a RadGridView with
                // CanUserSelectColumns on; other subclasses always get false.
                var owner = this as RadGridView;
                return owner != null && owner.CanUserSelectColumns;
            }
        }

        /// <summary>
        /// Occurs when a field filter editor is created for the <see cref="GridViewColumn"/>.
        /// </summary>
        public event EventHandler<EditorCreatedEventArgs> FieldFilterEditorCreated;

        internal void OnFieldFilterEditorCreated(EditorCreatedEventArgs args)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = this.FieldFilterEditorCreated;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        public bool IsFilteringAllowed
        {
            get { return (bool)this.GetValue(GridViewDataControl.IsFilteringAllowedProperty); }
            set { this.SetValue(GridViewDataControl.IsFilteringAllowedProperty, value); }
        }

        public FilteringMode FilteringMode
        {
            get { return (FilteringMode)this.GetValue(GridViewDataControl.FilteringModeProperty); }
            set { this.SetValue(GridViewDataControl.FilteringModeProperty, value); }
        }

        private static void OnFilteringModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnNotifyColumnHeaderPropertyChanged(d, e);
        }

        public event EventHandler<GridViewFilteringEventArgs> Filtering
        {
            add { this.AddHandler(GridViewDataControl.FilteringEvent, value); }
            remove { this.RemoveHandler(GridViewDataControl.FilteringEvent, value); }
        }

        internal virtual void OnFilteringInternal(GridViewFilteringEventArgs args)
        {
            // Filtering cannot go ahead while an edit cannot be committed. The args are marked
            // cancelled and the Filtering event is not raised at all.
            if (!this.CommitEdit())
            {
                args.Cancel = true;
                return;
            }

            this.RaiseEvent(args);
        }

        public event EventHandler<GridViewFilteredEventArgs> Filtered
        {
            add { this.AddHandler(GridViewDataControl.FilteredEvent, value); }
            remove { this.RemoveHandler(GridViewDataControl.FilteredEvent, value); }
        }

        internal virtual void OnFilteredInternal(GridViewFilteredEventArgs e)
        {
            // Filtered is raised through ExecuteAsyncAction rather than directly from this call.
            this.ExecuteAsyncAction(() => this.RaiseEvent(e));
        }

        /// <summary>
        /// Occurs when the FilterOperators for one of the <see cref="GridViewBoundColumnBase.FilterDescriptor"/> are about to be loaded.
        /// Can be used to preserve some FilterOperators from being loaded in the FilteringUIElement.
        /// </summary>
        public event EventHandler<FilterOperatorsLoadingEventArgs> FilterOperatorsLoading;

        internal void OnFilterOperatorsLoadingInternal(FilterOperatorsLoadingEventArgs e)
        {
            this.OnFilterOperatorsLoading(e);
        }

        protected virtual void OnFilterOperatorsLoading(FilterOperatorsLoadingEventArgs e)
        {
            EventHandler<FilterOperatorsLoadingEventArgs> handler = this.FilterOperatorsLoading;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public CompositeFilterDescriptorCollection FilterDescriptors
        {
            get
            {
                // Returns the filter descriptors of Items, or null while Items is null.
                if (this.Items != null)
                {
                    return this.Items.FilterDescriptors;
                }

                return null;
            }
        }

        public event EventHandler<GridViewDistinctValuesLoadingEventArgs> DistinctValuesLoading;

        internal void OnDistinctValuesLoading(GridViewDistinctValuesLoadingEventArgs args)
        {
            if (this.DistinctValuesLoading != null)
            {
                this.DistinctValuesLoading(this, args);
            }
        }

        /// <summary>
        /// A DistinctValuesLoading handler can cancel, which gives an empty array, or supply its
        /// own ItemsSource, which is returned as is. Otherwise the values are computed with
        /// filtering applied and the default maximum count.
        /// </summary>
        internal IEnumerable GetDistinctValuesInternal(GridViewColumn column)
        {
            GridViewDistinctValuesLoadingEventArgs eventArgs = new GridViewDistinctValuesLoadingEventArgs(column);
            this.OnDistinctValuesLoading(eventArgs);

            if (eventArgs.Cancel)
            {
                return new object[0];
            }

            return eventArgs.ItemsSource ?? this.GetDistinctValues(column, true);
        }

        public IEnumerable GetDistinctValues(GridViewColumn column, bool filter)
        {
            return this.GetDistinctValues(column, filter, DefaultDistinctValueCount);
        }

        public IEnumerable GetDistinctValues(GridViewColumn column, bool filter, int? maximumValueCount)
        {
            IEnumerable innerQueryable = this.Items.SourceCollection;
            DataView innerDataView = innerQueryable as DataView;
            // An empty DataView source returns at once, before the count is validated.
            if (innerDataView != null && innerDataView.Count == 0)
            {
                return Enumerable.Empty<object>();
            }

            // A null maximum passes this check, because a lifted comparison with null is false.
            // Only an actual negative number throws.
            if (maximumValueCount < 0)
            {
                throw new InvalidOperationException("Cannot get a negative number of distinct values.");
            }

            QueryableCollectionView collectionView = this.Items.CollectionView;
            if (collectionView == null)
            {
                return Enumerable.Empty<object>();
            }

            // A source that implements IQueryableSource supplies its own Queryable, which takes
            // precedence over the view's queryable source collection. The column then builds the
            // distinct-value query from it.
            IQueryable queryable = collectionView.QueryableSourceCollection;
            IQueryableSource queryableSource = innerQueryable as IQueryableSource;
            if (queryableSource != null)
            {
                queryable = queryableSource.Queryable;
            }

            return column.GetDistinctValuesCore(queryable, filter, maximumValueCount);
        }

        private LayoutStrategyBase LayoutStrategy
        {
            get
            {
                // The strategy is created on first use from GroupRenderMode: Flat or Nested. Any
                // other value throws. OnGroupRenderModeChanged clears the field, so the next
                // access builds a strategy for the new mode.
                if (this.layoutStrategy == null)
                {
                    switch (this.GroupRenderMode)
                    {
                        case GroupRenderMode.Flat:
                            this.layoutStrategy = new FlatLayoutStrategy(this);
                            break;

                        case GroupRenderMode.Nested:
                            this.layoutStrategy = new NestedLayoutStrategy(this);
                            break;

                        default:
                            throw new InvalidOperationException();
                    }
                }

                return this.layoutStrategy;
            }
        }

        protected override void OnGroupRenderModeChanged()
        {
            // The combinations are validated before the cached strategy is dropped, so an
            // unsupported mode throws and the old strategy stays in place.
            base.OnGroupRenderModeChanged();
            this.ValidateNewRowPositionAndGroupRenderModeCombination();
            this.ValidateMergedCellsDirectionAndGroupRenderModeCombination();
            this.layoutStrategy = null;
        }

        internal static void FixMemoryLeakOnDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public event EventHandler<GridViewGroupingEventArgs> Grouping
        {
            add { this.AddHandler(GroupingEvent, value); }
            remove { this.RemoveHandler(GroupingEvent, value); }
        }

        public event EventHandler<GridViewGroupedEventArgs> Grouped
        {
            add { this.AddHandler(GroupedEvent, value); }
            remove { this.RemoveHandler(GroupedEvent, value); }
        }
    }
}
