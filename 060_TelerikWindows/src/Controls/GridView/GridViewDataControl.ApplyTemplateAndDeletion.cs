/*
 * Applies the control template, deletes items, and handles a set of smaller grid tasks: edit-mode
 * checks, keyboard moves to the new row, clipboard and select-all commands, child-table creation
 * and trimmed-text tooltip mouse handlers. OnApplyTemplate unhooks and forgets the previous
 * template's parts, rebinds column descriptors that pointed at this control by element name, then
 * looks up the new parts, rewires mouse handlers, runs queued column-width actions and creates
 * child tables. Deletion checks GetCanExecuteDelete, raises a cancelable Deleting event, removes
 * the items from Items, recalculates aggregates and raises Deleted. ExecuteAsyncAction holds an
 * action back until the next CollectionChanged of an asynchronous collection view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView.Selection;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl :
        BaseItemsControl,
        IScrollingServiceCore,
        IScrollingInfo,
        IDataControl,
        IWeakEventListener<DataErrorsChangedEventArgs>,
        IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// True only when the current cell sits on RowInEditMode and the cell's data matches that
        /// row's DataContext; then the row's own IsInEditMode decides. A null current cell, a cell
        /// on another row or a data mismatch gives false.
        /// </summary>
        internal bool IsInEditMode
        {
            get
            {
                GridViewCell currentCell = this.CurrentCell;
                if (currentCell != null && currentCell.ParentRow != null && currentCell.ParentRow.Equals(this.RowInEditMode))
                {
                    // A cell without its own DataContext is compared through its parent row's Item
                    // instead.
                    if (object.Equals(currentCell.DataContext ?? currentCell.ParentRow.Item, this.RowInEditMode.DataContext))
                    {
                        return this.RowInEditMode.IsInEditMode;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Measure, arrange and scroll-info invalidations are queued in that order at
        /// ApplicationIdle priority, so they run after pending higher-priority dispatcher work
        /// rather than at once. Nothing is queued without a scroll host.
        /// </summary>
        internal void InvalidateScrollHost()
        {
            if (this.InternalScrollHost != null)
            {
                this.Dispatcher.BeginInvoke(new Action(this.InternalScrollHost.InvalidateMeasure), DispatcherPriority.ApplicationIdle, new object[0]);
                this.Dispatcher.BeginInvoke(new Action(this.InternalScrollHost.InvalidateArrange), DispatcherPriority.ApplicationIdle, new object[0]);
                this.Dispatcher.BeginInvoke(new Action(this.InternalScrollHost.InvalidateScrollInfo), DispatcherPriority.ApplicationIdle, new object[0]);
            }
        }

        /// <summary>
        /// The base control answers false; a derived control can override this to report itself as
        /// the root.
        /// </summary>
        internal virtual bool IsRootDataControl()
        {
            return false;
        }

        /// <summary>
        /// Focus is offered to the new row first for every key. The scroll to the top happens only
        /// when that did not move focus and the key is Up, PageUp or Home. For example, Up with a
        /// visible new row focuses it and returns false. Up with no new row but a virtualizing
        /// panel sets the offset to 0 and returns true.
        /// </summary>
        internal bool HandleKeyBoardNavigation(Key key)
        {
            // Without a collection view nothing is navigated and the key is reported as unhandled.
            if (this.Items.CollectionView == null)
                return false;

            bool isMovedToNewRow = MoveFocusToNewRow();

            return !isMovedToNewRow && IsUpNavigationKey(key) && ScrollToTop();
        }

        private static bool IsUpNavigationKey(Key key)
        {
            return key == Key.Up || key == Key.PageUp || key == Key.Home;
        }

        /// <summary>
        /// Returns false without a virtualizing panel, so the caller treats the key as unhandled.
        /// </summary>
        private bool ScrollToTop()
        {
            GridViewVirtualizingPanel virtualizingPanel = this.VirtualizingPanel;
            if (virtualizingPanel != null)
            {
                virtualizingPanel.SetVerticalOffset(0d);
                return true;
            }

            return false;
        }

        private bool MoveFocusToNewRow()
        {   /* The goal is to focus the new row input element when the first row is focused (IsCurrent = True), i.e. the user is navigating with arrow keys
            Note: IsCurrent of the first visible cell is binded to the IsSelected property of the new row so when new row focus is fired the current item is set to null. */
            if (this.NewRow == null)
                return false;

            // A collapsed or hidden new row is skipped, so the caller may scroll to the top
            // instead.
            if (this.NewRow.Visibility != System.Windows.Visibility.Visible)
                return false;

            // Selection comes before focus whether or not the row is in edit mode.
            this.NewRow.IsSelected = true;

            if (this.NewRow.IsInEditMode)
            {
                // Only the first cell in edit mode is considered; the loop stops there even when
                // that cell has no editing element to focus.
                foreach (GridViewCell cell in this.NewRow.Cells)
                {
                    if (cell.IsInEditMode)
                    {
                        UIElement editingElement = cell.GetEditingElement();
                        if (editingElement == null)
                            break;

                        editingElement.Focus();
                        break;
                    }
                }
            }
            else
            {
                this.NewRow.Focus();
            }

            // True is returned whenever a visible new row exists, even if no element actually
            // received focus.
            return true;

        }

        /// <summary>
        /// Property-changed callback that forwards the change to the layout strategy of the owning
        /// control.
        /// </summary>
        private static void OnShowGroupFootersPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl owner = dependencyObject as GridViewDataControl;
            owner.OnShowGroupFootersChange();
        }

        private void OnShowGroupFootersChange()
        {
            this.LayoutStrategy.OnShowGroupFootersChange();
        }
        /// <summary>
        /// With no collection view or a synchronous one, the action runs immediately. Otherwise it
        /// is deferred to the next CollectionChanged of the view. If the view never raises that
        /// event, the action never runs.
        /// </summary>
        private void ExecuteAsyncAction(Action actionToExecute)
        {
            bool isAsync = this.Items.CollectionView != null && this.Items.CollectionView.IsAsynchronous;
            if (!isAsync)
            {
                actionToExecute();
            }
            else if (this.Items.CollectionView != null)
            {
                // The handler variable is declared first so the lambda can refer to itself when
                // unsubscribing.
                NotifyCollectionChangedEventHandler th = null;
                th = (s, e) =>
                {
                    // Removing the handler before running the action makes it one-shot, so a
                    // CollectionChanged raised by the action itself does not run it again.
                    this.Items.CollectionView.CollectionChanged -= th;
                    actionToExecute();
                };

                this.Items.CollectionView.CollectionChanged += th;
            }
        }

        #region ParentRow

        /// <summary>
        /// Gets the parent row of the current GridViewDataControl
        /// </summary>
        public GridViewRow ParentRow
        {
            get { return (GridViewRow)this.GetValue(ParentRowProperty); }
            set { this.SetValue(ParentRowProperty, value); }
        }

        #endregion

        #region Language property relay

        /// <summary>
        /// The relay property follows this control's own Language one way, so changes to Language
        /// reach it without a separate callback.
        /// </summary>
        private void BindLanguagePropertyRelay()
        {
            var binding = new Binding("Language")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };

            this.SetBinding(GridViewDataControl.LanguagePropertyRelayProperty, binding);
        }
        #endregion

        #region Selection

        internal CompositeSelectionHandler GetSelectionHandler()
        {
            return this.Selection;
        }

        #endregion

        #region Clipboard commands

        /// <summary>
        /// The event is marked handled even when the sender is not a grid, so the command stops
        /// routing here.
        /// </summary>
        private static void SelectAllExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var gridViewDataControl = sender as GridViewDataControl;
            if (gridViewDataControl != null)
            {
                gridViewDataControl.SelectAll();
            }

            e.Handled = true;
        }

        private static void SelectAllCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var gridViewDataControl = sender as GridViewDataControl;
            if (gridViewDataControl != null)
            {
                // Select-all is allowed only when the selection mode is not Single and the user
                // may select.
                e.CanExecute = gridViewDataControl.SelectionMode != SelectionMode.Single && gridViewDataControl.CanUserSelect;
            }

            e.Handled = true;
        }

        /// <summary>
        /// When copying is not allowed the event stays unhandled, leaving the routed command free
        /// to reach other handlers.
        /// </summary>
        private static void CopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl gridViewDataControl = sender as GridViewDataControl;
            if (!gridViewDataControl.CanCopyToClipboard)
            {
                return;
            }

            gridViewDataControl.CopyToClipboard();
            e.Handled = true;
        }

        private static void CopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridViewDataControl gridViewDataControl = sender as GridViewDataControl;
            e.CanExecute = gridViewDataControl.CanCopyToClipboard;
        }

        private static void PasteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl gridViewDataControl = sender as GridViewDataControl;
            if (!gridViewDataControl.CanPasteFromClipboard)
            {
                return;
            }

            gridViewDataControl.PasteFromClipboard();
            // The flag is raised only after PasteFromClipboard returns.
            gridViewDataControl.ShouldSetPastedValues = true;
            e.Handled = true;
        }

        private static void PasteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridViewDataControl gridViewDataControl = sender as GridViewDataControl;
            // Paste needs clipboard pasting enabled plus either a selection or an empty grid. For
            // example, a grid with no items and no selection can still accept a paste.
            e.CanExecute = gridViewDataControl.CanPasteFromClipboard && (gridViewDataControl.AreAnySelectedRowsOrCells || gridViewDataControl.Items.Count == 0);
        }

        #endregion

        protected override void InitializeSelection()
        {
            // The item selection handler is created once, and only when this control should handle
            // selection.
            if (this.ItemSelection == null && ShouldHandleSelection)
            {
                this.ItemSelection = new GridViewItemSelectionHandler(this.Items, this, false);
            }
        }

        private void InitializeSelectionMode()
        {
            // Does nothing until InitializeSelection has created a handler.
            if (this.ItemSelection != null)
            {
                this.ItemSelection.SelectionMode = this.SelectionMode;
            }
        }

        #region DetailsPresenter

        /// <summary>
        /// Auto-creates a child table only when the parent grid has no hierarchy child template or
        /// selector, this control is not inside a DetailsPresenter and it has no ItemsSource yet.
        /// The table definition is picked by index, equal to how many child controls the parent row
        /// already holds. For example, a row with 2 children uses ChildTableDefinitions[2]. If only
        /// 2 definitions exist, ElementAtOrDefault returns null and nothing is created.
        /// </summary>
        void CreateChildTables()
        {
            this.ParentRow = this.ParentOfType<GridViewRow>();
            if (this.ParentRow != null
                && this.ParentRow.GridViewDataControl != null
                && this.ParentRow.GridViewDataControl.HierarchyChildTemplate == null
                && this.ParentRow.GridViewDataControl.HierarchyChildTemplateSelector == null
                && this.ParentOfType<DetailsPresenter>() == null
                && this.ItemsSource == null)
            {
                TableDefinition tableDefinition = this.ParentRow.GridViewDataControl.ChildTableDefinitions.ElementAtOrDefault(
                    this.ParentRow.ChildDataControls.Count);

                if (tableDefinition != null)
                {
                    // Same index as the ElementAtOrDefault lookup above, which already proved the
                    // element exists.
                    TableDefinition currentTableDefinition = this.ParentRow.GridViewDataControl.ChildTableDefinitions.ElementAt(this.ParentRow.ChildDataControls.Count);

                    this.TableDefinition.CopyPropertiesFrom(currentTableDefinition);

                    // Only non-self-referencing relations take this control as owner. A self
                    // reference keeps its owner, which InitializeItemsSourceFromTableDefinition
                    // reads as the parent source.
                    if (currentTableDefinition.Relation != null && !currentTableDefinition.Relation.IsSelfReference)
                    {
                        currentTableDefinition.Owner = this;
                    }

                    this.InitializeItemsSourceFromTableDefinition(currentTableDefinition);
                    CopyGroupRenderModeFromParent(this, this.ParentRow.GridViewDataControl);
                    // Registering this control moves the index forward, so the next child control
                    // gets the next definition.
                    this.ParentRow.ChildDataControls.Add(this);
                }
            }
        }
        private static void CopyGroupRenderModeFromParent(GridViewDataControl childDataControl, GridViewDataControl parentDataControl)
        {
            childDataControl.GroupRenderMode = parentDataControl.GroupRenderMode;
        }

        /// <summary>
        /// Without a relation, the definition's DataSource becomes ItemsSource directly. With a
        /// relation, the parent source is the owner grid's Items for a self reference (null if the
        /// owner is not a grid), otherwise the parent row's grid Items. A DataSource on the
        /// definition replaces that with a new collection over the transformed source. The relation
        /// then produces the data from the parent row's DataContext.
        /// </summary>
        internal void InitializeItemsSourceFromTableDefinition(TableDefinition definition)
        {
            object source = definition.DataSource;

            RelationBase relation = definition.Relation;
            if (relation != null)
            {
                DataItemCollection parentSource = null;

                if (relation.IsSelfReference)
                {
                    GridViewDataControl ownerDataControl = definition.Owner as GridViewDataControl;
                    if (ownerDataControl != null)
                    {
                        parentSource = ownerDataControl.Items;
                    }
                }
                else
                {
                    parentSource = ParentRow.GridViewDataControl.Items;
                }

                if (definition.DataSource != null)
                {
                    parentSource = new DataItemCollection();
                    parentSource.SetItemsSource(TransformItemsSource(definition.DataSource));
                }

                source = relation.GetDataSource(this.ParentRow.DataContext, parentSource);
            }

            this.ItemsSource = source;
        }

        #endregion  

        #region Deletion

        internal virtual void OnDeleting(GridViewDeletingEventArgs args)
        {
            // The routed event must be set before raising, so the arguments travel as Deleting
            // rather than whatever they were built with.
            args.RoutedEvent = DeletingEvent;
            this.RaiseEvent(args);
        }

        internal virtual void OnDeleted(GridViewDeletedEventArgs args)
        {
            args.RoutedEvent = DeletedEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Returns true whenever deletion is allowed, even if a Deleting handler cancels it.
        /// TryDeleteItem instead returns false on cancellation.
        /// </summary>
        internal bool TryDeleteSelectedItems()
        {
            if (this.GetCanExecuteDelete(null))
            {
                this.DeleteSelectedItems();
                return true;
            }

            return false;
        }

        internal bool TryDeleteItem(object item)
        {
            if (this.GetCanExecuteDelete(item))
            {
                // Each of the Deleting and Deleted events gets its own single-item array.
                GridViewDeletingEventArgs deletingEventArgs = new GridViewDeletingEventArgs(this, new object[] { item });
                this.OnDeleting(deletingEventArgs);

                if (!deletingEventArgs.Cancel)
                {
                    this.DeleteItems(new object[] { item });
                    GridViewDeletedEventArgs deletedEventArgs = new GridViewDeletedEventArgs(this, new object[] { item });
                    this.OnDeleted(deletedEventArgs);

                    return true;
                }

                return false;
            }

            return false;
        }

        private void DeleteSelectedItems()
        {
            // The same collection goes to Deleting, to DeleteItems and to Deleted, so handlers of
            // both events see exactly the items being removed.
            ReadOnlyCollection<object> itemsToDelete = this.SelectedItems.ToReadOnlyCollection();

            GridViewDeletingEventArgs deletingEventArgs = new GridViewDeletingEventArgs(this, itemsToDelete);
            this.OnDeleting(deletingEventArgs);

            // A cancel from any Deleting handler skips both the removal and the Deleted event.
            if (!deletingEventArgs.Cancel)
            {
                this.DeleteItems(itemsToDelete);
                GridViewDeletedEventArgs deletedEventArgs = new GridViewDeletedEventArgs(this, itemsToDelete);
                this.OnDeleted(deletedEventArgs);
            }
        }

        /// <summary>
        /// Actually removes the collection of the items passed from the Items collection.
        /// </summary>
        internal virtual void DeleteItems(IEnumerable<object> itemsToDelete)
        {
            // The flag is set for every enumerated item, whether or not Remove finds it, so
            // aggregates are recalculated once after the loop for any non-empty input and skipped
            // for an empty one.
            bool hasRemovedItems = false;

            foreach (var itemToDelete in itemsToDelete)
            {
                hasRemovedItems = true;
                this.Items.Remove(itemToDelete);
            }

            if (hasRemovedItems)
            {
                CalculateAggregates();
            }
        }
        #endregion


        #region Data related properties refresh

        private void RefreshNonAutoGeneratedColumnsDataRelatedProperties()
        {
            var queryableColumns = this.InternalColumns.OfType<GridViewColumn>().Where(column => !column.IsAutoGenerated);

            foreach (GridViewColumn column in queryableColumns)
            {
                column.RefreshDataRelatedProperties();
            }
        }

        #endregion

        #region DisplayIndex management
        internal void InitializeDisplayIndex()
        {
            this.InternalColumns.InitializeDisplayIndexes();
            // FrozenColumnCount is coerced after the indexes exist, so its value is checked
            // against the freshly indexed columns.
            this.CoerceValue(FrozenColumnCountProperty);
        }

        private void UninitializeDisplayIndexes()
        {
            this.InternalColumns.ClearDisplayIndexMap();
        }
        #endregion

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The item container generator is recreated first, before any template part is read.
            this.RecreateItemContainerGenerator();

            // Detaching must precede clearing ItemsHost, because the detach code checks ItemsHost
            // for null and would otherwise skip the old panel's handlers.
            this.DetachItemsHostAndHeaderRowFromMouseEvents();

            this.ItemsHost = null;
            if (this.internalScrollContentPresenter != null)
            {
                this.internalScrollContentPresenter.SizeChanged -= this.OnInternalScrollContentPresenterSizeChanged;
            }

            // An empty ControlPanelItems value is cleared before the base call; if the property
            // then reads null, the backing controlPanelItems collection is assigned back.
            if (this.ControlPanelItems.Count == 0)
            {
                ClearValue(GridViewDataControl.ControlPanelItemsProperty);
            }

            base.OnApplyTemplate();

            if (this.ControlPanelItems == null)
            {
                this.SetValue(GridViewDataControl.ControlPanelItemsProperty, this.controlPanelItems);
            }

            // Group descriptors whose Column binding names this control through ElementName are
            // rebound with this control as a direct Source, copying the old binding's settings.
            foreach (ColumnGroupDescriptor groupDescriptor in this.GroupDescriptors.OfType<ColumnGroupDescriptor>())
            {
                BindingExpression be = groupDescriptor.ReadLocalValue(ColumnGroupDescriptor.ColumnProperty) as BindingExpression;
                if (be != null && be.ParentBinding != null && be.ParentBinding.ElementName == this.Name)
                {
                    BindingOperations.SetBinding(groupDescriptor, ColumnGroupDescriptor.ColumnProperty, this.GetBindingForColumnDescriptor(be));
                }
            }

            // Sort descriptors get the same ElementName-to-Source rebinding as group descriptors.
            foreach (ColumnSortDescriptor sortDescriptor in this.SortDescriptors.OfType<ColumnSortDescriptor>())
            {
                BindingExpression be = sortDescriptor.ReadLocalValue(ColumnSortDescriptor.ColumnProperty) as BindingExpression;
                if (be != null && be.ParentBinding != null && be.ParentBinding.ElementName == this.Name)
                {
                    BindingOperations.SetBinding(sortDescriptor, ColumnSortDescriptor.ColumnProperty, this.GetBindingForColumnDescriptor(be));
                }
            }

            this.ItemsScrollViewer = this.GetTemplateChild(ItemsScrollViewerPartName) as GridViewScrollViewer;

            // Old header, footer and new rows lose their references to this control before the new
            // template parts replace them; the new parts get references after the drag-drop
            // controller is ensured.
            ClearRowReferences(this.HeaderRow);
            ClearRowReferences(this.FooterRow);
            ClearRowReferences(this.NewRow);

            this.HeaderRow = this.GetTemplateChild("PART_HeaderRow") as GridViewHeaderRow;
            this.FooterRow = this.GetTemplateChild("PART_FooterRow") as GridViewFooterRow;
            this.NewRow = this.FindGridViewNewRow();
            this.GroupPanel = this.GetTemplateChild("PART_GroupPanel") as GridViewGroupPanel;
            this.SearchPanel = this.GetTemplateChild("PART_SearchPanel") as GridViewSearchPanel;
            this.UpdateSearchPanelReference(this.InternalColumns, false);

            this.EnsureDragDropController();
            SetRowReferences(this.HeaderRow, this);
            SetRowReferences(this.FooterRow, this);
            SetRowReferences(this.NewRow, this);

            // Scroll references and both tracking roots are reset so EnsureInternalScrollControls
            // rebuilds them from the new template.
            this.internalScrollContentPresenter = null;
            this.internalScrollHost = null;
            this.rowTrackingRoot.Clear();
            this.recycledTracikingRoot.Clear();
            this.EnsureInternalScrollControls();
            this.UpdateScrollViewer();

            // ItemsHost is assigned only after the scroll controls are in place; attaching mouse
            // handlers next needs ItemsHost, HeaderRow and FooterRow.
            this.ItemsHost = this.GetTemplateChild("PART_GridViewVirtualizingPanel") as Panel;

            this.AttachItemsHostAndHeaderRowToMouseEvents();

            this.InitializeGroupCount();

            WireUpEvents();

            ChangeVisualState(false);

            // Column-width actions queued before the template existed run now, and the queue is
            // emptied.
            this.ExecuteScheduledColumnWidthInits();

            this.CreateChildTables();

            if (this.IsBusy)
            {
                GridVisualStates.GoToState(this, true, "Busy");
            }
            else
            {
                GridVisualStates.GoToState(this, true, "Idle");
            }

            // A bind requested before the template was applied is done now against NewDataSource,
            // and the request flag is reset.
            if (this.shouldBind)
            {
                Bind(this.NewDataSource);
                this.shouldBind = false;
            }

            this.AddHandler(GridViewGroupPanelCell.RequestGroupActionEvent, new EventHandler<RequestGroupActionEventArgs>(OnGroupPanelCellRequestGroupAction));

            this.AddHandler(SelectionKeyEvent, new RoutedEventHandler(SelectionKeyPressed));

            // ControlLoaded becomes true here, before the column pass and the lookups of the
            // remaining template parts.
            this.ControlLoaded = true;
            var recalculateColumnWidths = false;
            foreach (var column in this.Columns)
            {
                if (column.DataControl == null)
                {
                    column.DataControl = this;
                }

                if (this.AlternationCount > 1 && !column.IsAutoGenerated)
                {
                    if (column.Width.IsStar)
                    {
                        recalculateColumnWidths = true;
                    }
                }
            }
            if (recalculateColumnWidths)
            {
                this.InternalColumns.InvalidateColumnWidthsCalculation();
            }

            this.frozenColumnsPreview = GetPreviewIndicator();

            var itemsControl = this.GetTemplateChild("PART_ControlPanelItemsControl") as ItemsControl;
            if (itemsControl != null)
            {
                // The control-panel items control uses this grid as DataContext and
                // ControlPanelItems as its source.
                itemsControl.DataContext = this;
                itemsControl.ItemsSource = this.ControlPanelItems;
            }

            var button = this.GetTemplateChild("PART_GridViewColumnsSelectionButton") as RadDropDownButton;
            if (button != null)
            {
                button.DataContext = this;
            }
        }

        private void AttachItemsHostAndHeaderRowToMouseEvents()
        {
            // Handlers are attached only when the items host, header row and footer row all exist
            // and trimmed-text tooltips are on for the grid or for any column. For example, a grid
            // value of null with one column set to true still attaches.
            if (this.ItemsHost != null 
                && this.HeaderRow != null 
                && this.FooterRow != null
                && ((this.ShowToolTipOnTrimmedText.HasValue && this.ShowToolTipOnTrimmedText.Value)
                    || this.InternalColumns.Any(column => column.ShowToolTipOnTrimmedText.HasValue && column.ShowToolTipOnTrimmedText.Value)))
            {
                this.AddItemsHostMouseHandlers();

                this.AddHeaderRowMouseHandlers();
                this.AddFooterRowMouseHandlers();
            }
        }

        /// <summary>
        /// Each part is detached separately, so a missing header or footer does not stop the items
        /// host from being cleared.
        /// </summary>
        private void DetachItemsHostAndHeaderRowFromMouseEvents()
        {
            if (this.ItemsHost != null)
            {
                this.ClearItemsHostMouseHandlers();
            }

            if (this.HeaderRow != null)
            {
                this.ClearHeaderRowMouseHandlers();
            }

            if (this.FooterRow != null)
            {
                this.ClearFooterRowMouseHandlers();
            }
        }

        internal void AddItemsHostMouseHandlers()
        {
            // Clearing first keeps repeated calls from subscribing twice. It also drops
            // cellToolTip, so a new ToolTip is built on every call.
            this.ClearItemsHostMouseHandlers();

            this.ItemsHost.MouseMove += this.OnItemsHostHeaderRowMouseMove;
            this.ItemsHost.MouseLeave += this.OnItemsHostlMouseLeave;

            if (this.cellToolTip == null)
            {
                this.cellToolTip = new ToolTip();

                this.cellToolTip.PlacementTarget = this;
                // The empty binding makes the tooltip's content follow its own DataContext.
                this.cellToolTip.SetBinding(ContentControl.ContentProperty, new Binding());
                StyleManager.SetDefaultStyleKey(this.cellToolTip, typeof(ToolTip));
            }
        }

        /// <summary>
        /// ItemsHost must not be null here; callers check it first.
        /// </summary>
        internal void ClearItemsHostMouseHandlers()
        {
            if (this.cellToolTip != null)
            {
                BindingOperations.ClearBinding(this.cellToolTip, ContentControl.ContentProperty);
                this.cellToolTip.ClearValue(System.Windows.Controls.ToolTip.PlacementTargetProperty);
                this.cellToolTip = null;
            }

            this.ItemsHost.MouseMove -= this.OnItemsHostHeaderRowMouseMove;
            this.ItemsHost.MouseLeave -= this.OnItemsHostlMouseLeave;
        }

        internal void AddHeaderRowMouseHandlers()
        {
            // HeaderRow must not be null; existing handlers are removed first so they are not
            // added twice.
            this.ClearHeaderRowMouseHandlers();
            this.HeaderRow.MouseMove += this.OnItemsHostHeaderRowMouseMove;
            this.HeaderRow.MouseLeave += this.OnHeaderRowMouseLeave;
        }

        internal void ClearHeaderRowMouseHandlers()
        {
            // HeaderRow must not be null here; callers check it first.
            this.HeaderRow.MouseMove -= this.OnItemsHostHeaderRowMouseMove;
            this.HeaderRow.MouseLeave -= this.OnHeaderRowMouseLeave;
        }

        internal void AddFooterRowMouseHandlers()
        {
            // FooterRow must not be null; existing handlers are removed first so they are not
            // added twice.
            this.ClearFooterRowMouseHandlers();
            this.FooterRow.MouseMove += this.OnItemsHostHeaderRowMouseMove;
            this.FooterRow.MouseLeave += this.OnFooterRowMouseLeave;
        }

        internal void ClearFooterRowMouseHandlers()
        {
            // FooterRow must not be null here; callers check it first.
            this.FooterRow.MouseMove -= this.OnItemsHostHeaderRowMouseMove;
            this.FooterRow.MouseLeave -= this.OnFooterRowMouseLeave;
        }

        /// <summary>
        /// Prefers the new row exposed by the items scroll viewer and falls back to the
        /// PART_AddNewRow template part; the result can be null.
        /// </summary>
        private GridViewNewRow FindGridViewNewRow()
        {
            GridViewNewRow newRow = null;

            if (this.ItemsScrollViewer != null)
            {
                newRow = this.ItemsScrollViewer.NewRow;
            }

            if (newRow == null)
            {
                newRow = GetTemplateChild("PART_AddNewRow") as GridViewNewRow;
            }

            return newRow;
        }


        /// <summary>
        /// The new binding points at this control through Source instead of ElementName. Only the
        /// settings assigned here carry over from the old binding.
        /// </summary>
        private Binding GetBindingForColumnDescriptor(BindingExpression be)
        {
            Binding b = new Binding() { Source = this };
            b.Converter = be.ParentBinding.Converter;
            b.ConverterCulture = be.ParentBinding.ConverterCulture;
            b.ConverterParameter = be.ParentBinding.ConverterParameter;
            b.Path = be.ParentBinding.Path;
            b.TargetNullValue = be.ParentBinding.TargetNullValue;
            b.FallbackValue = be.ParentBinding.FallbackValue;
            b.Mode = be.ParentBinding.Mode;
            b.UpdateSourceTrigger = be.ParentBinding.UpdateSourceTrigger;
            b.StringFormat = be.ParentBinding.StringFormat;
            b.BindsDirectlyToSource = be.ParentBinding.BindsDirectlyToSource;
            b.NotifyOnValidationError = be.ParentBinding.NotifyOnValidationError;
            b.ValidatesOnDataErrors = be.ParentBinding.ValidatesOnDataErrors;
            b.ValidatesOnExceptions = be.ParentBinding.ValidatesOnExceptions;

            return b;
        }  

        /// <summary>
        /// Actions run in the order they were queued, and the list is cleared afterwards so none
        /// runs twice.
        /// </summary>
        private void ExecuteScheduledColumnWidthInits()
        {
            foreach (var action in this.initColumnWidthActions)
            {
                action();
            }

            this.initColumnWidthActions.Clear();
        }
        #region Internal Properties

        /// <summary>
        /// Set only inside this class, and set to true during OnApplyTemplate.
        /// </summary>
        internal bool ControlLoaded { get; private set; }

        internal double RowPanelHeight { get; set; }


        #endregion

    }
}
