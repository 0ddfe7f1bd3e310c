/*
 * Binds the grid to a data source and turns key presses into cell navigation. Bind lets
 * DataLoading handlers cancel or swap the source, converts it through TransformItemsSource, builds
 * child table definitions from DataSet relations, and hands the result to Items. Later item
 * changes go through OnItemsCollectionChanged on the UI thread into LoadData, aggregate
 * recalculation and, on Reset, sort-state refresh; TableDefinition property changes trigger a
 * rebind. OnKeyDown asks the keyboard command provider for commands, queues them in
 * PendingCommands, and drops new keys until the queue is empty. The arrow and page helpers turn
 * the current cell into a target row index and column, and the tab helpers first move focus
 * through controls inside the current cell or the row details, tracked by FocusableControls and
 * FocusIsInRowDetail.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Telerik.Windows.Data;

    /// <summary>
    /// Represents a control for displaying data with multiple columns that can be customized. It is built on the row/cell metaphor.
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Collects the aggregate functions of every column into one sequence; because SelectMany
        /// is lazy, it reflects the columns present when it is enumerated, not when the property is
        /// read.
        /// </summary>
        private IEnumerable<AggregateFunction> AggregateFunctions
        {
            get
            {
                return this.Columns.SelectMany(c => c.AggregateFunctions);
            }
        }

        /// <summary>
        /// Runs after the item set or the child table definitions change. An edit in progress on
        /// the new row is cancelled first, so no pending new item carries over into the reloaded
        /// data.
        /// </summary>
        private void LoadData(NotifyCollectionChangedEventArgs args)
        {
            if (this.NewRow != null && this.NewRow.IsInEditMode)
            {
                this.NewRow.CancelEdit();
            }

            // GroupCount is brought in line with the group descriptors before DataLoaded is
            // raised, so DataLoaded handlers read the current group count.
            this.GroupCount = this.GroupDescriptors.Count;

            this.OnDataLoaded(EventArgs.Empty);

            // Only a Reset re-applies the SelectedItem binding, and only when that binding is the
            // local value; SetBinding with the same ParentBinding creates a fresh expression that
            // reads its source again against the reloaded items.
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                BindingExpression selBinding = this.ReadLocalValue(GridViewDataControl.SelectedItemProperty) as BindingExpression;
                if (selBinding != null)
                {
                    this.SetBinding(SelectedItemProperty, selBinding.ParentBinding);
                }
            }
        }

        /// <summary>
        /// Rebinds on any TableDefinition property change. In a nested grid whose relation is a
        /// RelationBase, the data comes from the relation applied to the parent row's DataContext
        /// rather than from the definition's own DataSource.
        /// </summary>
        private void TableDefinition_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            object dataSource = this.TableDefinition.DataSource;
            if (this.ParentRow != null && this.TableDefinition.Relation is RelationBase)
            {
                dataSource = this.TableDefinition.Relation.GetDataSource(this.ParentRow.DataContext, this.Items);
            }

            this.Bind(dataSource);
        }

        /// <summary>
        /// Gets or sets the data member.
        /// </summary>
        /// <value>
        /// The data member.
        /// </value>
        public string DataMember { get; set; }

        /// <summary>
        /// Builds the hierarchy from data set.
        /// </summary>
        public void BuildHierarchyFromDataSet()
        {
            // Does nothing unless ItemsSource is a DataSet; any other source leaves the existing
            // child table definitions as they are.
            if (this.ItemsSource is DataSet)
            {
                DataSet dataSet = (DataSet)this.ItemsSource;
                // DataMember chooses the table through GetDefaultTable; when no table is returned
                // the hierarchy is left untouched.
                var mainTable = dataSet.GetDefaultTable(this.DataMember);
                if (mainTable != null)
                {
                    // Child definitions are cleared before rebuilding, so repeated calls do not
                    // stack duplicate levels.
                    this.TableDefinition.ChildTableDefinitions.Clear();
                    this.TableDefinition.DataSource = mainTable;
                    GridViewDataControl.BuildChildDataSetDefinitions(this.TableDefinition, mainTable.ChildRelations);
                }
            }
        }

        /// <summary>
        /// Recursively turns each DataRelation into a child GridViewTableDefinition whose
        /// TableRelation pairs parent and child column names by position. For example, a relation
        /// with ParentColumns [OrderId] and ChildColumns [OrderId] yields one
        /// FieldDescriptorNamePair, and the child definition's DataSource is the relation's
        /// ChildTable.
        /// </summary>
        private static void BuildChildDataSetDefinitions(TableDefinition definition, DataRelationCollection childRelations)
        {
            for (int i = 0; i < childRelations.Count; i++)
            {
                TableDefinition tableDefinition = new GridViewTableDefinition();
                definition.ChildTableDefinitions.Add(tableDefinition);

                TableRelation relation = new TableRelation();
                // Parent and child column arrays are walked by the same index; a DataRelation
                // always holds both with the same length.
                for (int j = 0; j < childRelations[i].ParentColumns.Length; j++)
                {
                    relation.Name = childRelations[i].RelationName;
                    relation.FieldNames.Add(new FieldDescriptorNamePair(childRelations[i].ParentColumns[j].ColumnName, childRelations[i].ChildColumns[j].ColumnName));

                    // Any column pair whose two columns are in the same table marks the whole
                    // relation as self-referencing.
                    if (childRelations[i].ParentColumns[j].Table == childRelations[i].ChildColumns[j].Table)
                    {
                        relation.IsSelfReference = true;
                    }
                }
                tableDefinition.Relation = relation;
                tableDefinition.DataSource = childRelations[i].ChildTable;

                // Recursion stops at self-references, because following a table's relation back to
                // itself would never end.
                if (!relation.IsSelfReference)
                {
                    GridViewDataControl.BuildChildDataSetDefinitions(tableDefinition, childRelations[i].ChildTable.ChildRelations);
                }
            }
        }

        private void Bind(object newValue)
        {
            // The whole bind runs inside CursorManager.PerformTimeConsumingOperation; returning
            // early from the lambda ends the bind without touching Items.
            CursorManager.PerformTimeConsumingOperation(this, () =>
            {
                GridViewDataLoadingEventArgs args = new GridViewDataLoadingEventArgs();
                args.ItemsSource = newValue;
                this.OnDataLoading(args);
                // A cancelled DataLoading leaves the current items, columns and table definition
                // unchanged.
                if (args.Cancel)
                {
                    return;
                }
                // Handlers may replace the source, and everything below uses the replacement.
                newValue = args.ItemsSource;

                IEnumerable items = this.TransformItemsSource(newValue);

                // BuildHierarchyFromDataSet reads this.ItemsSource and DataMember, not newValue.
                this.BuildHierarchyFromDataSet();

                if (items == null)
                {
                    this.TableDefinition.DataSource = null;
                    this.ClearAutoGeneratedColumns();
                    this.Items.ClearItemsSource();
                    return;
                }

                // The asynchronous flag is set before SetItemsSource so the load it starts already
                // uses the chosen DataLoadMode.
                this.Items.IsAsynchronous = this.DataLoadMode == DataLoadMode.Asynchronous;
                this.Items.SetItemsSource(items, this.Items.ItemType);
                if (this.Items.CollectionView != null)
                {
                    this.Items.CollectionView.ShouldRespectIEditableObject = this.ShouldRespectIEditableObject;
                }

                // Aggregates come from the columns, so they are only calculated once at least one
                // column exists.
                if (this.Columns.Count > 0)
                {
                    this.CalculateAggregates();
                }

                this.TableDefinition.Owner = this;
                // For a DataSet, DataSource was already set to the chosen table by
                // BuildHierarchyFromDataSet, and assigning the DataSet would replace it.
                if (!(newValue is DataSet))
                {
                    this.TableDefinition.DataSource = newValue;
                }

                // Removing the handler before adding it keeps a single subscription however many
                // times Bind runs on the same definition; the child-definition handler below
                // follows the same pattern.
                this.TableDefinition.PropertyChanged -= this.TableDefinition_PropertyChanged;
                this.TableDefinition.PropertyChanged += this.TableDefinition_PropertyChanged;

                if (this.TableDefinition.ChildTableDefinitions != null)
                {
                    this.TableDefinition.ChildTableDefinitions.CollectionChanged -= this.OnChildTableDefinitionsCollectionChanged;
                    this.TableDefinition.ChildTableDefinitions.CollectionChanged += this.OnChildTableDefinitionsCollectionChanged;
                }

                this.UpdateDataColumnSortStatesOnRefresh();
            });
        }

        /// <summary>
        /// Called when ItemProperties collection is changed.
        /// </summary>
        protected override void OnItemsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An ItemProperties change means the item shape changed, so the columns are
            // regenerated to match it.
            base.OnItemsPropertyChanged(sender, e);
            if (e.PropertyName == "ItemProperties")
            {
                this.RefreshColumns();
            }

            // IsBusy follows the collection's IsLoading only in asynchronous mode; the sender is
            // cast to DataItemCollection here.
            if (e.PropertyName == "IsLoading" && this.DataLoadMode == DataLoadMode.Asynchronous)
            {
                this.IsBusy = ((DataItemCollection)sender).IsLoading;
            }
        }

        /// <summary>
        /// Called when the Items collection of the GridView changes.
        /// </summary>
        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The base handler and all the work below run only on the dispatcher's thread.
            if (this.Dispatcher.CheckAccess())
            {
                base.OnItemsCollectionChanged(sender, e);
            }
            else
            {
                // Off the UI thread the whole handler is queued, so the base handler, cache
                // clearing, LoadData, aggregates and sort-state updates all run on the UI thread
                // in order.
                this.Dispatcher.BeginInvoke((Action)(() => this.OnItemsCollectionChanged(sender, e)));
                return;
            }

            // On Reset, bound columns drop their cached values, and ItemStorage is cleared only
            // when the collection ended up empty.
            if (e != null && e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (GridViewBoundColumnBase column in this.Columns.OfType<GridViewBoundColumnBase>())
                {
                    column.ClearCachedValue();
                }

                if (this.Items.Count == 0)
                {
                    this.ItemStorage.Clear();
                }
            }

            // LoadData and aggregate recalculation run for every kind of change, while column sort
            // states are refreshed only after a Reset.
            this.LoadData(e);
            CalculateAggregates();

            if (e != null && e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.UpdateDataColumnSortStatesOnRefresh();
                this.UpdateGridViewColumnSortStatesOnRefresh();
            }
        }

        private void RefreshColumns()
        {
            this.ClearAutoGeneratedColumns();
            this.UninitializeDisplayIndexes();
            this.AddAutoGeneratedColumns();

            this.RefreshNonAutoGeneratedColumnsDataRelatedProperties();

            this.InitializeDisplayIndex();
            if (this.HeaderRow != null)
            {
                this.HeaderRow.RefreshMergedHeaders();
            }
        }

        /// <summary>
        /// Converts a source into the enumerable handed to Items, testing types in a fixed order.
        /// An IQueryable is returned unchanged. A DataSet or DataTable becomes the table's
        /// enumerable collection, with a DataSet's table chosen by DataMember. An IListSource is
        /// unwrapped and its list still goes through the later checks, so a DataView, which is an
        /// IBindingList, gets a BindingListCollectionView. Anything else is cast to IEnumerable,
        /// giving null for a non-enumerable value such as an int.
        /// </summary>
        internal virtual IEnumerable TransformItemsSource(object itemsSource)
        {
            var queryableSource = itemsSource as IQueryable;
            if (queryableSource != null)
            {
                return queryableSource;
            }

            DataSet dataset = itemsSource as DataSet;
            DataTable dataTable;

            if (dataset != null)
            {
                // The DataSet case returns here, so a DataSet never reaches the IListSource check
                // below.
                dataTable = dataset.GetDefaultTable(this.DataMember);
                return dataTable.ToEnumerableCollection();
            }

            dataTable = itemsSource as DataTable;

            if (dataTable != null)
            {
                return dataTable.ToEnumerableCollection();
            }

            var listSource = itemsSource as IListSource;

            if (listSource != null)
            {
                // Only itemsSource is replaced, so the unwrapped list is what the IBindingList and
                // view-factory tests see.
                itemsSource = listSource.GetList();
            }

            var bindingList = itemsSource as IBindingList;

            if (bindingList != null)
            {
                return new BindingListCollectionView(bindingList);
            }

            var viewFactory = itemsSource as ICollectionViewFactory;
            if (viewFactory != null)
            {
                return viewFactory.CreateView();
            }

            return itemsSource as IEnumerable;
        }

        /// <summary>
        /// Adding or removing child table definitions reloads the data, and once none remain the
        /// hierarchy expander indentation is reset to zero levels.
        /// </summary>
        internal virtual void OnChildTableDefinitionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.LoadData(e);
            if (this.TableDefinition.ChildTableDefinitions.Count == 0)
            {
                this.IndentUIToHierarchyExpanders(0);
            }
        }

        internal virtual void ChangeItemsSource()
        {
            // Routes the source through TableDefinition.DataSource, which raises
            // TableDefinition_PropertyChanged once Bind has attached it.
            this.TableDefinition.DataSource = this.ItemsSource;
        }

        internal void ColumnAdded(GridViewColumn column)
        {
            // A binding to the grid's DataContext is added only when the column has neither a
            // DataContext nor a binding for it, so a value or binding set on the column takes
            // precedence.
            if (column.DataContext == null && column.GetBindingExpression(FrameworkContentElement.DataContextProperty) == null)
            {
                column.SetBinding(GridViewColumn.DataContextProperty, new Binding("DataContext") { Source = this, Mode = BindingMode.OneWay });
            }

            // The column is added to the grid's logical tree.
            this.AddLogicalChild(column);
        }

        internal void ColumnRemoved(GridViewColumn column)
        {
            // Removes whatever DataContext binding the column has, including one it had before it
            // was added.
            if (column.GetBindingExpression(FrameworkContentElement.DataContextProperty) != null)
            {
                BindingOperations.ClearBinding(column, FrameworkContentElement.DataContextProperty);
            }

            this.RemoveLogicalChild(column);
        }

        /// <summary>
        /// Gets a flag indicating whether the control should handle the scrolling.
        /// </summary>
        protected override bool HandlesScrolling
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets a reference to an <see cref="IKeyboardCommandProvider"/> that encapsulates key handling for the grid.
        /// </summary>
        public IKeyboardCommandProvider KeyboardCommandProvider
        {
            get
            {
                // The provider is created lazily through the virtual
                // GetKeyboardCommandProviderOverride. Setting the property to null makes the next
                // read create a default provider again.
                if (this.keyboardCommandProvider == null)
                {
                    this.keyboardCommandProvider = this.GetKeyboardCommandProviderOverride();
                }
                return this.keyboardCommandProvider;
            }
            set
            {
                this.keyboardCommandProvider = value;
            }
        }

        internal virtual IKeyboardCommandProvider GetKeyboardCommandProviderOverride()
        {
            return new DefaultKeyboardCommandProvider(this);
        }

        /// <summary>
        /// Called when there is a string input.
        /// </summary>
        /// <param name="e">Input event data.</param>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // Text input goes to the current cell's column first and then to the base handler,
            // whether or not the column used it.
            if (this.CurrentCell != null)
            {
                GridViewCell.SendInputToColumn(this.CurrentCell.Column, e);
            }

            base.OnTextInput(e);
        }

        /// <summary>
        /// A one-shot flag: the next OnKeyDown clears it and ignores that key entirely, including
        /// the base handler.
        /// </summary>
        internal bool ShouldSkipKeyDownEvent { get; set; }

        /// <summary>
        /// Called when there is a key down event.
        /// </summary>
        /// <param name="e">Key event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.ShouldSkipKeyDownEvent)
            {
                this.ShouldSkipKeyDownEvent = false;
                return;
            }

            // Keys already handled elsewhere get no command and do not reach the base handler.
            if (e.Handled)
            {
                return;
            }
            bool suppressDefaultKeys = false;
            switch (e.Key)
            {
                // Tab is the only key whose command lookup can be suppressed, decided by
                // GetShouldSkipTabKey.
                case Key.Tab:
                    suppressDefaultKeys = this.GetShouldSkipTabKey();
                    break;
            }
            if (!suppressDefaultKeys)
            {
                // New commands are queued only when no earlier commands remain. Otherwise the key
                // is marked handled and dropped, so auto-repeated keys cannot mix with commands
                // still running.
                if (this.PendingCommands.Count == 0)
                {
                    this.PendAndExecuteCommands(e);
                }
                else
                {
                    e.Handled = true; // wait for pending commands to finish first
                }
            }

            if (!e.Handled)
            {   // Commands like DEL, ENTER etc. do not send any events to the telerik:GridViewRow. 
                // When user types DEL it may be necessary for parent elements that are not standard WPF controls to handle the event.
                base.OnKeyDown(e);
            }
        }

        private void PendAndExecuteCommands(KeyEventArgs e)
        {
            // A null result from the provider counts as no commands. The key event is kept in
            // CommandContext so the commands can read it, and ExecutePendingCommand then starts
            // running the queue.
            IEnumerable<ICommand> commands = this.KeyboardCommandProvider.ProvideCommandsForKey(e.Key);

            if (commands == null)
            {
                commands = Enumerable.Empty<ICommand>();
            }
            this.PendingCommands.AddRange(commands);

            this.CommandContext = e;
            this.ExecutePendingCommand();
        }

        private bool GetShouldSkipTabKey()
        {
            // In edit mode Tab is never suppressed. Outside edit mode it is suppressed when the
            // grid is not a tab stop or its TabNavigation is Once.
            bool suppressDefaultKeys = false;
            if (this.IsInEditMode)
            {
                return suppressDefaultKeys;
            }

            KeyboardNavigationMode tabNavigationMode = (KeyboardNavigationMode)this.GetValue(KeyboardNavigation.TabNavigationProperty);

            if (!this.IsTabStop || tabNavigationMode == KeyboardNavigationMode.Once)
            {
                suppressDefaultKeys = true;
            }

            return suppressDefaultKeys;
        }

        /// <summary>
        /// Only MoveNext and MovePrevious count as tab moves.
        /// </summary>
        private static bool IsTabMoveCommand(ICommand command)
        {
            return (command.Equals(RadGridViewCommands.MoveNext) || command.Equals(RadGridViewCommands.MovePrevious));
        }

        /// <summary>
        /// Delete requires CanUserDeleteRows, a removable collection, a writable grid and no
        /// pending edit. A parameter of exactly the collection's element type that is in Items is
        /// checked as that item; a subclass instance or an unrelated value instead requires a
        /// selection. For example, with Customer items, a string parameter falls through to
        /// HasSelectedItems.
        /// </summary>
        internal bool GetCanExecuteDelete(object parameter)
        {
            bool canDelete = this.CanUserDeleteRows && this.Items.CanRemove && !this.IsReadOnly && !this.HasPendingEdit;

            if (parameter != null
                && this.Items.ElementType == parameter.GetType() /*filter command arguments only with types from the IEditableCollectionView*/
                && this.Items.Contains(parameter))
            {
                return canDelete && !this.IsReadOnly;
            }

            return canDelete && this.HasSelectedItems;
        }

        internal bool HasSelectedItems
        {
            // False when there is no selection object as well as when nothing is selected.
            get { return this.ItemSelection != null && this.ItemSelection.HasSelectedItems; }
        }

        internal bool HasColumns
        {
            get
            {
                return this.Columns.Count > 0;
            }
        }

        /// <summary>
        /// Computes the target row for PageUp, PageDown, Top and Bottom, keeping the column. The
        /// page size is the viewport height divided by RowHeight, truncated, with a minimum of one.
        /// For example, a viewport of 250 with rows of 24 gives 10, so PageDown from row 95 of 100
        /// gives min(99, 105) = 99.
        /// </summary>
        private NavigationCellInfo OnPageUpOrDownKeyDown(GridViewCellInfo cellInfo, FocusNavigationDirection navigationDirection)
        {
            this.PreserveFocus();
            var maxVisibleRows = (int)(this.VirtualizingPanel.ViewportHeight / this.RowHeight);
            if (maxVisibleRows < 1)
            {
                maxVisibleRows = 1;
            }

            var item = cellInfo.Item;
            int rowIndex = this.Items.IndexOf(item);
            // When the cell's item is not in Items, the current item's index is used as the
            // starting row.
            if (rowIndex == -1)
            {
                rowIndex = this.Items.IndexOf(this.CurrentItem);
            }

            // Top and Bottom ignore the starting row; the page cases clamp to the first and last
            // row.
            switch (navigationDirection)
            {
                case FocusNavigationDirection.Top:
                    rowIndex = 0;
                    break;
                case FocusNavigationDirection.Bottom:
                    rowIndex = this.Items.Count - 1;
                    break;
                case FocusNavigationDirection.PageDown:
                    rowIndex = Math.Min(this.Items.Count - 1, rowIndex + maxVisibleRows);
                    break;
                case FocusNavigationDirection.PageUp:
                    rowIndex = Math.Max(0, rowIndex - maxVisibleRows);
                    break;
            }

            return new NavigationCellInfo { ItemIndex = rowIndex, Column = cellInfo.Column };
        }

        /// <summary>
        /// Returns the cell that an arrow-type key moves to, or null when the grid should not move.
        /// It needs a valid current cell and keyboard focus on a UIElement or ContentElement.
        /// </summary>
        private NavigationCellInfo OnArrowKeyDown(GridViewCellInfo currentCell, FocusNavigationDirection navigationDirection, KeyEventArgs keyArgs)
        {
            if (currentCell != null && currentCell.IsValid)
            {
                UIElement focusedElementAsVisual = Keyboard.FocusedElement as UIElement;
                ContentElement focusedElementAsContentElement = focusedElementAsVisual == null ? Keyboard.FocusedElement as ContentElement : null;

                if (focusedElementAsVisual != null || focusedElementAsContentElement != null)
                {
                    KeyboardNavigationMode directionalNavigation = KeyboardNavigation.GetDirectionalNavigation(this);

                    // With directional navigation set to Once, the key never moves between cells.
                    // Focus goes to the element PredictFocus finds, and only when that element
                    // lies outside the grid.
                    if (directionalNavigation == KeyboardNavigationMode.Once)
                    {
                        System.Windows.Input.FocusNavigationDirection navDirection = ConvertFocusNavigationDirectionToSystemNavigationDirection(navigationDirection);
                        DependencyObject nextKeyboardFocus = this.PredictFocus(navDirection);

                        if (nextKeyboardFocus != null && !this.IsAncestorOf(nextKeyboardFocus))
                        {
                            Keyboard.Focus(nextKeyboardFocus as IInputElement);
                        }

                        return null;
                    }

                    int currentDisplayIndex = currentCell.Column.DisplayIndex;
                    var item = currentCell.Item;
                    // As with paging, the current item's index replaces a cell item that is not in
                    // Items.
                    int index = this.Items.IndexOf(item);
                    if (index == -1)
                    {
                        index = this.Items.IndexOf(this.CurrentItem);
                    }
                    int nextDisplayIndex = currentDisplayIndex;
                    int nextRowIndex = index;

                    // Ctrl counts as a modifier only when the key is not Return.
                    bool controlModifier = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && keyArgs.Key != Key.Return;
                    // Left and right are swapped for right-to-left layouts before the index
                    // calculation, so the physical arrow direction matches the visual one.
                    navigationDirection = this.RevertNavigationDirection(navigationDirection);

                    // The handlers can report that they dealt with the key themselves, in which
                    // case no target is returned.
                    if (!this.CalculateNextDisplayAndRowIndex(navigationDirection, controlModifier, directionalNavigation, keyArgs, ref nextDisplayIndex, ref nextRowIndex))
                    {
                        return null;
                    }

                    GridViewColumn newColumn = this.ColumnFromDisplayIndex(nextDisplayIndex);
                    // Ctrl moves along the row, including to the first or last column, scroll the
                    // target cell into view by row index and column.
                    if (controlModifier)
                    {
                        if (navigationDirection == FocusNavigationDirection.Left || navigationDirection == FocusNavigationDirection.Right
                            || navigationDirection == FocusNavigationDirection.First || navigationDirection == FocusNavigationDirection.Last)
                        {
                            this.ScrollCellIntoViewByIndex(nextRowIndex, newColumn);
                        }
                    }

                    // A target row outside 0 to Items.Count - 1 yields no move.
                    if (nextRowIndex > -1 && nextRowIndex < this.Items.Count)
                    {
                        return new NavigationCellInfo { ItemIndex = nextRowIndex, Column = newColumn };
                    }

                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// In right-to-left flow only Left and Right swap; for example Left becomes Right, while Up
        /// or Home pass through unchanged.
        /// </summary>
        private FocusNavigationDirection RevertNavigationDirection(FocusNavigationDirection navigationDirection)
        {
            if (this.FlowDirection == FlowDirection.RightToLeft)
            {
                if (navigationDirection == FocusNavigationDirection.Left)
                {
                    navigationDirection = FocusNavigationDirection.Right;
                }
                else if (navigationDirection == FocusNavigationDirection.Right)
                {
                    navigationDirection = FocusNavigationDirection.Left;
                }
            }

            return navigationDirection;
        }

        /// <summary>
        /// Updates the display and row indexes through the ref arguments and returns false when the
        /// key handler reports the key was handled. First and Last force the modifier on, and First
        /// also passes whether the key was Home.
        /// </summary>
        private bool CalculateNextDisplayAndRowIndex(FocusNavigationDirection navigationDirection, bool controlModifier, KeyboardNavigationMode keyboardNavigationMode, KeyEventArgs keyArgs, ref int nextDisplayIndex, ref int nextRowIndex)
        {
            switch (navigationDirection)
            {
                case FocusNavigationDirection.Left:
                    if (HandleLeftKey(controlModifier, ref nextDisplayIndex, keyboardNavigationMode))
                    {
                        return false;
                    }
                    break;
                case FocusNavigationDirection.First:
                    if (HandleLeftKey(true, ref nextDisplayIndex, keyboardNavigationMode, keyArgs is KeyEventArgs ? keyArgs.Key == Key.Home : false))
                    {
                        return false;
                    }
                    break;
                case FocusNavigationDirection.Right:
                    if (HandleRightKey(controlModifier, ref nextDisplayIndex, keyboardNavigationMode))
                    {
                        return false;
                    }
                    break;
                case FocusNavigationDirection.Last:
                    if (HandleRightKey(true, ref nextDisplayIndex, keyboardNavigationMode))
                    {
                        return false;
                    }
                    break;
                case FocusNavigationDirection.Up:
                    if (HandleUpKey(ref nextRowIndex, controlModifier, keyboardNavigationMode))
                    {
                        return false;
                    }
                    break;
                // The default label sits with Down, so any direction not listed above is handled
                // as Down.
                default:
                case FocusNavigationDirection.Down:
                    if (HandleDownKey(ref nextRowIndex, controlModifier, keyboardNavigationMode))
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Maps the grid's direction to WPF's. Home, Top and PageUp-like pairs collapse onto First,
        /// Last, Up or Down, and any unlisted value becomes Next.
        /// </summary>
        private static System.Windows.Input.FocusNavigationDirection ConvertFocusNavigationDirectionToSystemNavigationDirection(GridViewDataControl.FocusNavigationDirection navigationDirection)
        {
            switch (navigationDirection)
            {
                case FocusNavigationDirection.Next:
                    return System.Windows.Input.FocusNavigationDirection.Next;
                case FocusNavigationDirection.Previous:
                    return System.Windows.Input.FocusNavigationDirection.Previous;
                case FocusNavigationDirection.First:
                case FocusNavigationDirection.Home:
                    return System.Windows.Input.FocusNavigationDirection.First;
                case FocusNavigationDirection.Last:
                case FocusNavigationDirection.End:
                    return System.Windows.Input.FocusNavigationDirection.Last;
                case FocusNavigationDirection.Left:
                    return System.Windows.Input.FocusNavigationDirection.Left;
                case FocusNavigationDirection.Right:
                    return System.Windows.Input.FocusNavigationDirection.Right;
                case FocusNavigationDirection.Up:
                case FocusNavigationDirection.Top:
                case FocusNavigationDirection.PageUp:
                    return System.Windows.Input.FocusNavigationDirection.Up;
                case FocusNavigationDirection.Down:
                case FocusNavigationDirection.Bottom:
                case FocusNavigationDirection.PageDown:
                    return System.Windows.Input.FocusNavigationDirection.Down;
                default:
                    return System.Windows.Input.FocusNavigationDirection.Next;
            }
        }

        internal List<Control> FocusableControls
        {
            get
            {
                // Built on first read and cached until reset to null. The list comes from the
                // current cell, or from its row's details presenter while focus is in the row
                // details; a missing container gives null.
                if (this.focusableControls == null)
                {
                    UIElement focusableControlsContainer = this.CurrentCell;
                    GridViewRow detailsParentRow = null;

                    if (this.FocusIsInRowDetail && this.CurrentCell != null)
                    {
                        detailsParentRow = this.CurrentCell.ParentRow as GridViewRow;
                        if (detailsParentRow != null)
                        {
                            focusableControlsContainer = detailsParentRow.DetailsPresenter;
                        }
                    }

                    this.focusableControls = GridViewDataControl.CreateFocusableControlsList(focusableControlsContainer);
                }

                return this.focusableControls;
            }
            set
            {
                this.focusableControls = value;
            }
        }

        /// <summary>
        /// Reports whether tabbing in the given direction keeps focus on another focusable control
        /// in the container. If the focused element is not itself in the list, its visual parents
        /// are walked. Reaching the container means focus is inside it, and the first listed
        /// ancestor supplies the index. Not reaching it means focus has left the container, and a
        /// forward move first focuses the container through a temporary IsTabStop.
        /// </summary>
        private bool FocusWillStayInContainer(UIElement container, FocusNavigationDirection direction)
        {
            if (this.FocusableControls == null)
            {
                return false;
            }

            UIElement focusedElementAsVisual = Keyboard.FocusedElement as UIElement;
            int indexInFocusableControls = EnumerableExtensions.IndexOf(this.FocusableControls, focusedElementAsVisual);
            // Down, Right and Next count as forward; every other direction counts as backward.
            bool moveForward = direction == FocusNavigationDirection.Down || direction == FocusNavigationDirection.Right || direction == FocusNavigationDirection.Next;

            bool hasReachedEdge = false;
            if (indexInFocusableControls == -1)
            {
                hasReachedEdge = true;

                while (focusedElementAsVisual != null)
                {
                    if (focusedElementAsVisual.Equals(container))
                    {
                        hasReachedEdge = false;
                        break;
                    }

                    if (indexInFocusableControls == -1)
                    {
                        indexInFocusableControls = EnumerableExtensions.IndexOf(this.FocusableControls, focusedElementAsVisual);
                    }

                    focusedElementAsVisual = VisualTreeHelper.GetParent(focusedElementAsVisual) as UIElement;
                }
            }

            if (hasReachedEdge)
            {
                if (moveForward)
                {
                    Control contentAsControl = container as Control;
                    if (contentAsControl != null)
                    {
                        contentAsControl.IsTabStop = true;
                        contentAsControl.Focus();
                        contentAsControl.IsTabStop = false;
                    }
                }
            }

            // For example, with three controls and focus on index 1, both directions stay inside
            // (3 > 2 and 0 >= 0). From index 2, forward leaves (3 > 3 is false). From index -1,
            // forward stays when the list is not empty, and backward leaves.
            if (moveForward)
            {
                if (this.FocusableControls == null)
                {
                    return false;
                }

                return this.FocusableControls.Count > indexInFocusableControls + 1;
            }

            return indexInFocusableControls - 1 >= 0;
        }

        /// <summary>
        /// Applies only when the current row's details are visible. When focus is already in the
        /// details, or CheckIsLeavingRow reports the move leaves the row's cells, it checks whether
        /// focus can move within the details presenter.
        /// </summary>
        private bool FocusWillStayInRowDetail(FocusNavigationDirection navigationDirection)
        {
            if (this.CurrentCell != null)
            {
                GridViewRow dataRow = this.CurrentCell.ParentRow as GridViewRow;
                if (dataRow != null && dataRow.EffectiveDetailsVisibility == Visibility.Visible)
                {
                    if (this.FocusIsInRowDetail || CheckIsLeavingRow(dataRow, this.CurrentCell.Column.DisplayIndex, navigationDirection))
                    {
                        // On first entry the cached list is replaced by the details presenter's
                        // controls before the container check uses it.
                        if (!this.FocusIsInRowDetail)
                        {
                            this.FocusableControls = GridViewDataControl.CreateFocusableControlsList(dataRow.DetailsPresenter);
                        }

                        if (this.FocusWillStayInContainer(dataRow.DetailsPresenter, navigationDirection))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private static List<Control> CreateFocusableControlsList(UIElement container)
        {
            // A null list makes FocusWillStayInContainer report false.
            if (container == null)
            {
                return null;
            }

            List<Control> controlList = GridViewCell.GetAllChildFocusableControls(container);

            return controlList;
        }

        internal bool FocusIsInRowDetail
        {
            get
            {
                return this.focusIsInRowDetail;
            }
            set
            {
                this.focusIsInRowDetail = value;
                // Leaving the row details drops the cached list so the next read rebuilds it from
                // the current cell.
                if (!value)
                {
                    this.FocusableControls = null;
                }
            }
        }

        private static void MarkKeyEventAsHandled(KeyEventArgs args, bool handled = true)
        {
            // Tolerates a null event so commands invoked without a key event can share this path.
            if (args != null)
            {
                args.Handled = handled;
            }
        }

        /// <summary>
        /// Handles Next and Previous only, returning true when focus moves within the current cell
        /// or row details instead of to another cell. For moves inside the cell or into the
        /// details, the key is left unhandled so standard tab traversal moves focus, and the
        /// pending commands resume. Leaving the details clears the flag, and a backward move
        /// refocuses the current cell.
        /// </summary>
        private bool HandleInnerTabNavigation(FocusNavigationDirection navigationDirection, KeyEventArgs args)
        {
            if (navigationDirection == FocusNavigationDirection.Next || navigationDirection == FocusNavigationDirection.Previous)
            {
                // The cell is checked only while focus is not already in the row details, since
                // FocusableControls then holds the details' controls.
                if (!this.FocusIsInRowDetail && this.FocusWillStayInContainer(this.CurrentCell, navigationDirection))
                {
                    this.IsTabNavigation = true;
                    GridViewDataControl.MarkKeyEventAsHandled(args, false);
                    this.ExecutePendingCommand(false);

                    return true;
                }
                else if (this.FocusWillStayInRowDetail(navigationDirection))
                {
                    this.FocusIsInRowDetail = true;
                    this.IsTabNavigation = true;
                    GridViewDataControl.MarkKeyEventAsHandled(args, false);
                    this.ExecutePendingCommand(false);

                    return true;
                }
                else if (this.FocusIsInRowDetail)
                {
                    this.FocusIsInRowDetail = false;

                    // A forward move out of the details falls through to return false, leaving the
                    // grid's own navigation to move on.
                    switch (navigationDirection)
                    {
                        case FocusNavigationDirection.Previous:
                        case FocusNavigationDirection.Left:
                        case FocusNavigationDirection.Up:
                            this.CurrentCell.SetFocus();
                            GridViewDataControl.MarkKeyEventAsHandled(args, true);
                            this.ExecutePendingCommand(true);

                            return true;
                    }
                }
            }

            return false;
        }
    }
}
