using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents a base implementation for a <see cref="GridViewDataControl"/> which exposes common properties, events and methods independent of specific UI level. 
    /// </summary>
    public partial class GridViewDataControl
    {
        /// <summary>
        /// Occurs when an object is loading.
        /// </summary>
        public event EventHandler<GridViewRowDetailsEventArgs> LoadingRowDetails;

        /// <summary>
        /// Occurs when an object is unloading.
        /// </summary>
        public event EventHandler<GridViewRowDetailsEventArgs> UnloadingRowDetails;

        /// <summary>
        /// Occurs when RowDetailsVisibility is changing.
        /// </summary>
        public event EventHandler<RowDetailsVisibilityChangingEventArgs> RowDetailsVisibilityChanging;

        /// <summary>
        /// Occurs when RowDetailsVisibility is changed.
        /// </summary>
        public event EventHandler<GridViewRowDetailsEventArgs> RowDetailsVisibilityChanged;

        /// <summary>
        /// Gets the associated <see cref="GridViewGroupPanel"/> control.
        /// </summary>
        internal GridViewGroupPanel GroupPanel
        {
            get
            {
                return this.groupPanel;
            }
            private set
            {
                // OnGroupPanelChanged runs only for a different instance, so setting the same
                // panel again neither rebinds nor retracks it.
                if (value != this.groupPanel)
                {
                    GridViewGroupPanel oldValue = this.groupPanel;
                    this.groupPanel = value;

                    this.OnGroupPanelChanged(oldValue, this.groupPanel);
                }
            }
        }

        /// <summary>
        /// Created on first use. It maps a column to its IsVisible from before grouping hid it.
        /// </summary>
        private Dictionary<GridViewColumn, bool> ColumnOriginalIsVisibleState
        {
            get
            {
                if (this.columnOriginalIsVisibleState == null)
                {
                    this.columnOriginalIsVisibleState = new Dictionary<GridViewColumn, bool>();
                }

                return this.columnOriginalIsVisibleState;
            }
        }

        private Dictionary<object, List<GridView.PropertyChangedInfo>> ObjectsPropertiesChanged
        {
            get
            {
                if (this.objectsPropertiesChanged == null)
                {
                    // Passing a comparer means items are not matched with their own Equals and
                    // GetHashCode, whose results can shift as the item's properties change.
                    this.objectsPropertiesChanged = new Dictionary<object, List<GridView.PropertyChangedInfo>>(new IdentityEqualityComparer<object>());
                }

                return this.objectsPropertiesChanged;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether property changes of the data items are aggregated before being processed.
        /// </summary>
        public bool IsPropertyChangedAggregationEnabled
        {
            get
            {
                return (bool)this.GetValue(IsPropertyChangedAggregationEnabledProperty);
            }

            set
            {
                this.SetValue(IsPropertyChangedAggregationEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a custom logic for selecting a <see cref="DataTemplate"/> based on the row and data object.
        /// </summary>
        public DataTemplateSelector RowDetailsTemplateSelector
        {
            get
            {
                return (DataTemplateSelector)this.GetValue(RowDetailsTemplateSelectorProperty);
            }

            set
            {
                this.SetValue(RowDetailsTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the template that is used to create the detail sections for the items of the <see cref="GridViewDataControl"/>.
        /// </summary>
        /// <value>
        /// A DataTemplate that is used to display the detail sections for each item of the GridViewDataControl. 
        /// The default value is <c>null</c>.
        /// </value>
        public DataTemplate RowDetailsTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(RowDetailsTemplateProperty);
            }

            set
            {
                this.SetValue(RowDetailsTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the details for the current item should be shown, or whether the whole detail
        /// infrastructure is not really used.
        /// </summary>
        public GridViewRowDetailsVisibilityMode RowDetailsVisibilityMode
        {
            get
            {
                return (GridViewRowDetailsVisibilityMode)this.GetValue(RowDetailsVisibilityModeProperty);
            }

            set
            {
                this.SetValue(RowDetailsVisibilityModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the vertical scroll offset should change when a row's details are expanded/collapsed.
        /// </summary>
        public bool AreRowDetailsFrozen
        {
            get
            {
                return (bool)this.GetValue(AreRowDetailsFrozenProperty);
            }

            set
            {
                this.SetValue(AreRowDetailsFrozenProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a custom <see cref="Style"/> for the DetailsPresenter.
        /// </summary>
        public Style RowDetailsStyle
        {
            get
            {
                return (Style)this.GetValue(RowDetailsStyleProperty);
            }

            set
            {
                this.SetValue(RowDetailsStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a custom logic for choose a <see cref="Style"/> for the DetailsPresenter.
        /// </summary>
        public StyleSelector RowDetailsStyleSelector
        {
            get
            {
                return (StyleSelector)this.GetValue(RowDetailsStyleSelectorProperty);
            }

            set
            {
                this.SetValue(RowDetailsStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets the row details provider.
        /// </summary>
        /// <value>The row details provider.</value>
        public IDetailsProvider RowDetailsProvider
        {
            get
            {
                return this.rowDetailsProvider;
            }
        }

        /// <summary>
        /// Expands the specified group.
        /// </summary>
        /// <param name="group">The group to expand.</param>
        public void ExpandGroup(IGroup group)
        {
            this.LayoutStrategy.ExpandGroup(group);
        }

        /// <summary>
        /// Collapses the specified group.
        /// </summary>
        /// <param name="group">The group to collapse.</param>
        public void CollapseGroup(IGroup group)
        {
            this.LayoutStrategy.CollapseGroup(group);
        }

        /// <summary>
        /// Expands all groups.
        /// </summary>
        public void ExpandAllGroups()
        {
            this.LayoutStrategy.ExpandAllGroups();
        }

        /// <summary>
        /// Collapses all groups.
        /// </summary>
        public void CollapseAllGroups()
        {
            this.LayoutStrategy.CollapseAllGroups();
        }

        /// <summary>
        /// Determines whether the specified group is expanded.
        /// </summary>
        /// <param name="group">The group to check.</param>
        /// <returns>
        /// true if the specified group is expanded; otherwise, false.
        /// </returns>
        public bool IsExpanded(IGroup group)
        {
            return this.LayoutStrategy.IsGroupExpanded(group);
        }

        internal void RequestGrouping(IGroupDescriptor descriptor, int? insertionIndex, GroupingEventAction action)
        {
            CursorManager.PerformTimeConsumingOperation(this, () =>
            {
                // Reset the scroll position before grouping.
                GridViewScrollViewer viewer = ItemsScrollViewer;
                if (viewer != null)
                {
                    // UpdateLayout runs a layout pass synchronously, so the scroll to the top
                    // takes effect before the descriptors change rather than on the next pass.
                    viewer.ScrollToHome();
                    viewer.UpdateLayout();
                }

                this.PerformGrouping(descriptor, insertionIndex, action);
            });
        }

        internal void StoreGroupExpandState(IGroup group, bool isExpanded)
        {
            this.LayoutStrategy.StoreGroupExpandState(group, isExpanded);
        }

        internal void NotifyGroupsForCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            IList items = null;

            // Add reports new items, Remove reports old ones, and Replace reports both, old first.
            // Move and Reset notify no groups.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    items = e.NewItems;
                    break;

                case NotifyCollectionChangedAction.Remove:
                    items = e.OldItems;
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // Replace always notifies, even with an empty list when both item lists are
                    // null.
                    var changedItems = new List<object>();

                    if (e.OldItems != null)
                    {
                        changedItems.AddRange(e.OldItems.Cast<object>());
                    }

                    if (e.NewItems != null)
                    {
                        changedItems.AddRange(e.NewItems.Cast<object>());
                    }

                    items = changedItems;
                    break;
            }

            if (items != null)
            {
                this.LayoutStrategy.NotifyGroupsForModifiedItems(items);
            }
        }

        /// <summary>
        /// Informs owner for RowDetails, being loaded.
        /// </summary>
        /// <param name="detailsElement">The details element.</param>
        internal void OnLoadingRowDetails(FrameworkElement detailsElement)
        {
            // The single-argument overloads report SelectedRow as the row, whichever row the
            // element belongs to.
            OnLoadingRowDetails(SelectedRow, detailsElement);
        }

        /// <summary>
        /// Informs owner for RowDetails, being loaded.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="detailsElement">The details element.</param>
        internal void OnLoadingRowDetails(GridViewRow row, FrameworkElement detailsElement)
        {
            this.OnLoadingRowDetails(new GridViewRowDetailsEventArgs(row, detailsElement));
        }

        /// <summary>
        /// Informs owner for RowDetails, being unloaded.
        /// </summary>
        /// <param name="detailsElement">The details element.</param>
        internal void OnUnloadingRowDetails(FrameworkElement detailsElement)
        {
            OnUnloadingRowDetails(SelectedRow, detailsElement);
        }

        /// <summary>
        /// Informs owner for RowDetails, being unloaded.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="detailsElement">The details element.</param>
        internal void OnUnloadingRowDetails(GridViewRow row, FrameworkElement detailsElement)
        {
            this.OnUnloadingRowDetails(new GridViewRowDetailsEventArgs(row, detailsElement));
        }

        /// <summary>
        /// Asks the owner whether we are allowed to change the RowDetails visibility to the supplied value.
        /// </summary>
        /// <param name="newVisibility">The new visibility.</param>
        /// <returns>The value of the <see cref="CancelEventArgs"/>.<see cref="CancelEventArgs.Cancel"/> .</returns>
        internal bool OnRowDetailsVisibilityChanging(Visibility? newVisibility)
        {
            return OnRowDetailsVisibilityChanging(this.SelectedRow, newVisibility);
        }

        /// <summary>
        /// Asks the owner whether we are allowed to change the RowDetails visibility to the supplied value.
        /// </summary>
        /// <param name="newVisibility">The new visibility.</param>
        /// <param name="row">The row.</param>
        /// <returns>The value of the <see cref="CancelEventArgs"/>.<see cref="CancelEventArgs.Cancel"/> .</returns>
        internal bool OnRowDetailsVisibilityChanging(GridViewRow row, Visibility? newVisibility)
        {
            var e = new RowDetailsVisibilityChangingEventArgs(row, newVisibility);

            this.OnRowDetailsVisibilityChanging(e);

            // Returns true when a handler cancelled, meaning the visibility must not change.
            return e.Cancel;
        }

        /// <summary>
        /// Informs owner for RowDetails, being changed.
        /// </summary>
        /// <param name="detailsElement">The details element.</param>
        internal void OnRowDetailsVisibilityChanged(FrameworkElement detailsElement)
        {
            OnRowDetailsVisibilityChanged(this.SelectedRow, detailsElement);
        }

        /// <summary>
        /// Informs owner for RowDetails, being changed.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="detailsElement">The details element.</param>
        internal void OnRowDetailsVisibilityChanged(GridViewRow row, FrameworkElement detailsElement)
        {
            this.OnRowDetailsVisibilityChanged(new GridViewRowDetailsEventArgs(row, detailsElement));

            // The scroll host is refreshed after the handlers run, so any changes they make are
            // included.
            this.RefreshInternalScrollHost();
        }

        /// <summary>
        /// Called when the <see cref="GroupPanel"/> property has been changed. 
        /// Allows custom control to provide specialized behavior to react when the group panel instance is been changed. 
        /// </summary>
        /// <param name="oldPanel">The old group panel instance.</param>
        /// <param name="newPanel">The new group panel instance set to the <see cref="GroupPanel"/> property.</param>
        protected virtual void OnGroupPanelChanged(GridViewGroupPanel oldPanel, GridViewGroupPanel newPanel)
        {
            if (newPanel != null)
            {
                this.DragDropController.TrackGroupPanel(newPanel);
            }

            if (oldPanel != null)
            {
                // The old panel loses its descriptor binding. Its style and item style are cleared
                // only when the grid supplies its own, so styles set on the panel elsewhere
                // survive.
                oldPanel.ClearValue(ItemsControl.ItemsSourceProperty);
                if (this.GroupPanelStyle != null)
                {
                    oldPanel.ClearValue(FrameworkElement.StyleProperty);
                }

                if (this.GroupPanelItemStyle != null)
                {
                    oldPanel.ClearValue(ItemsControl.ItemContainerStyleProperty);
                }
            }

            if (newPanel != null)
            {
                // The panel's items are bound to this grid's GroupDescriptors, so it follows every
                // add, remove and move.
                newPanel.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("GroupDescriptors") { Source = this });

                if (this.GroupPanelStyle != null)
                {
                    newPanel.Style = this.GroupPanelStyle;
                }

                if (this.GroupPanelItemStyle != null)
                {
                    newPanel.ItemContainerStyle = this.GroupPanelItemStyle;
                }
            }
        }

        /// <summary>
        /// Initializes or clean-ups a given row container that represents a group of items.
        /// </summary>
        /// <param name="element">The row container.</param>
        /// <param name="item">The group item.</param>
        protected override void ClearContainerForGroupOverride(DependencyObject element, object item)
        {
            this.LayoutStrategy.ClearContainerForGroup(element, item);
        }

        /// <summary>
        /// Prepares the specified element for display in a group. 
        /// </summary>
        /// <param name="element">The element used to display the specified group.</param>
        /// <param name="item">The group to display.</param>
        protected override void PrepareContainerForGroupItemOverride(DependencyObject element, object item)
        {
            // Internal scroll controls and the theme are set up before the layout strategy
            // prepares the group container.
            this.EnsureInternalScrollControls();

            StyleManager.SetThemeFromParent(element, this);

            this.LayoutStrategy.PrepareContainerForGroup(element, item);
        }

        private void RaiseGroupedEvent(IGroupDescriptor groupDescriptor, GroupingEventAction action)
        {
            GridViewGroupedEventArgs e = new GridViewGroupedEventArgs(groupDescriptor, action);

            e.RoutedEvent = GroupedEvent;

            this.RaiseEvent(e);
        }

        private bool RaiseGroupingEvent(IGroupDescriptor groupDescriptor, GroupingEventAction action, int? index)
        {
            GridViewGroupingEventArgs e = new GridViewGroupingEventArgs(groupDescriptor, action, index);

            e.RoutedEvent = GroupingEvent;

            this.RaiseEvent(e);

            // A true result means go ahead. This is the opposite sense to
            // OnRowDetailsVisibilityChanging, which returns true to cancel.
            return e.Cancel == false;
        }

        private bool ShouldGroup(IGroupDescriptor groupDescriptor, GroupingEventAction action, int? index)
        {
            return this.RaiseGroupingEvent(groupDescriptor, action, index);
        }

        private void OnGroupPanelCellRequestGroupAction(object sender, RequestGroupActionEventArgs e)
        {
            // Sorting only cycles the descriptor's direction. It skips RequestGrouping, so it
            // neither commits edits nor resets scrolling. Other request types are only marked
            // handled.
            if (e.RequestType == GroupingActionRequestType.Sort)
            {
                this.PerformGroupSort(e.GroupDescriptor);
            }
            else if (e.RequestType == GroupingActionRequestType.Remove)
            {
                this.RequestGrouping(e.GroupDescriptor, null, GroupingEventAction.Remove);
            }

            e.Handled = true;
        }

        private void PerformGroupSort(IGroupDescriptor descriptor)
        {
            if (this.ShouldGroup(descriptor, GroupingEventAction.Sort, index: null))
            {
                descriptor.CycleGroupSortDirection();
                this.RaiseGroupedEvent(descriptor, GroupingEventAction.Sort);
            }
        }

        private void PerformGrouping(IGroupDescriptor descriptor, int? insertionIndex, GroupingEventAction action)
        {
            // Grouping is abandoned if the pending edit cannot be committed, so the edit is left
            // in place.
            if (!this.CommitEdit())
            {
                return;
            }

            // Without a collection view there is nothing to group, so the request is dropped
            // silently.
            if (this.Items.CollectionView == null)
            {
                return;
            }

            bool raiseGroupedEvent = false;
            // A descriptor that is already present is removed only for Remove and moved only when
            // an index is given. Any other request for it changes nothing, and no Grouped event is
            // raised.
            if (this.GroupDescriptors.Contains(descriptor))
            {
                if (action == GroupingEventAction.Remove && this.ShouldGroup(descriptor, action, index: null))
                {
                    this.GroupDescriptors.Remove(descriptor);
                    raiseGroupedEvent = true;
                }
                else if (insertionIndex.HasValue && this.ShouldGroup(descriptor, action, insertionIndex.Value))
                {
                    this.MoveGroupDescriptor(descriptor, insertionIndex.Value);
                    raiseGroupedEvent = true;
                }
            }
            else
            {
                // The index is clamped to Count, so an index past the end appends. Example: with 2
                // descriptors, an insertionIndex of 5 inserts at 2. A null index also appends.
                int index = insertionIndex ?? this.GroupDescriptors.Count;
                if (index > this.GroupDescriptors.Count)
                {
                    index = this.GroupDescriptors.Count;
                }

                // A new descriptor is always announced to Grouping handlers as Place, whatever
                // action the caller passed.
                if (this.ShouldGroup(descriptor, GroupingEventAction.Place, index))
                {
                    this.GroupDescriptors.Insert(index, descriptor);
                    raiseGroupedEvent = true;
                }
            }

            ColumnGroupDescriptor columnGroupDescriptor = descriptor as ColumnGroupDescriptor;
            if (columnGroupDescriptor != null && columnGroupDescriptor.Column != null)
            {
                if (action == GroupingEventAction.Place || action == GroupingEventAction.Remove)
                {
                    TraceMonitor.TrackAtomicFeature(this, action == GroupingEventAction.Place ? "Grouped" : "UnGrouped", string.Format("{0}", columnGroupDescriptor.Column.EffectiveGroupMemberPath));
                }
            }

            // Grouped is raised only when a descriptor was actually inserted, removed or moved,
            // never when a handler cancelled.
            if (raiseGroupedEvent)
            {
                this.RaiseGroupedEvent(descriptor, action);
            }
        }

        private void MoveGroupDescriptor(IGroupDescriptor groupDescriptor, int newIndex)
        {
            // A newIndex equal to Count means "after the last descriptor", but Move needs an
            // existing position, so it is pulled back by one. Example: with 3 descriptors, 3
            // becomes 2.
            if (newIndex == this.GroupDescriptors.Count)
            {
                newIndex--;
            }

            int oldValue = this.GroupDescriptors.IndexOf(groupDescriptor);
            this.GroupDescriptors.SuspendNotifications();
            this.GroupDescriptors.Move(oldValue, newIndex);
            this.GroupDescriptors.ResumeNotifications();
        }

        private void GroupDescriptors_ItemChanged(object sender, ItemChangedEventArgs<IGroupDescriptor> e)
        {
            // When a descriptor is pointed at another column, the new column is hidden under the
            // same rules as a newly added descriptor.
            if (e.PropertyName == "Column")
            {
                // update the Visibility while grouping by removing the column
                ColumnGroupDescriptor columnGroupDescriptor = e.Item as ColumnGroupDescriptor;
                GridViewColumn column = columnGroupDescriptor.Column;
                this.UpdateColumnVisibility(column);
            }
        }

        private void OnGroupDescriptorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (GroupDescriptor descriptor in e.NewItems.OfType<GroupDescriptor>())
                {
                    // Only the grid's aggregate functions the descriptor lacks are added, so
                    // re-adding a descriptor does not duplicate them.
                    descriptor.AggregateFunctions.AddRange(this.AggregateFunctions.Where(ag => !descriptor.AggregateFunctions.Contains(ag)));
                }
            }

            {
                IEnumerable<ColumnGroupDescriptor> oldItems = null;
                IEnumerable<ColumnGroupDescriptor> newItems = null;

                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    newItems = e.NewItems.OfType<ColumnGroupDescriptor>();
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    oldItems = e.OldItems.OfType<ColumnGroupDescriptor>();
                    newItems = e.NewItems.OfType<ColumnGroupDescriptor>();
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    oldItems = e.OldItems.OfType<ColumnGroupDescriptor>();
                }
                else if (e.Action == NotifyCollectionChangedAction.Reset && this.GroupDescriptors.Count == 0)
                {
                    // after an existing group descriptors are removed, we should restore the original visibility state
                    foreach (GridViewColumn column in this.Columns)
                    {
                        this.RestoreOriginalVisibleState(column);
                    }
                }

                // Old columns are restored before new ones are hidden. A column present in both
                // ends up hidden.
                if (oldItems != null)
                {
                    foreach (ColumnGroupDescriptor item in oldItems)
                    {
                        if (item.Column != null)
                        {
                            this.RestoreOriginalVisibleState(item.Column);
                        }
                    }
                }

                if (newItems != null)
                {
                    foreach (var item in newItems)
                    {
                        this.UpdateColumnVisibility(item.Column);
                    }
                }
            }
        }

        private void UpdateColumnVisibility(GridViewColumn column)
        {
            // The current IsVisible is recorded before hiding, so removing the group can put it
            // back. Columns with ShowColumnWhenGrouped keep their visibility and get no entry.
            if (column != null && !column.ShowColumnWhenGrouped)
            {
                this.UpdateOriginalIsVisibleState(column);
                column.IsVisible = false;
            }
        }

        private void RestoreOriginalVisibleState(GridViewColumn column)
        {
            bool originalVisibleState;
            // A column with no recorded state is left as it is.
            if (this.ColumnOriginalIsVisibleState.TryGetValue(column, out originalVisibleState))
            {
                column.IsVisible = originalVisibleState;
            }
        }

        internal void UpdateOriginalIsVisibleState(GridViewColumn column)
        {
            // An existing entry is overwritten, so the latest recorded state is the one restored.
            if (this.ColumnOriginalIsVisibleState.ContainsKey(column))
            {
                this.ColumnOriginalIsVisibleState[column] = column.IsVisible;
            }
            else
            {
                this.ColumnOriginalIsVisibleState.Add(column, column.IsVisible);
            }
        }

        void IWeakEventListener<PropertyChangedEventArgs>.ReceiveWeakEvent(object sender, PropertyChangedEventArgs args)
        {
            // Property changes can arrive on any thread, so handling is posted to the dispatcher.
            // The aggregation flag is read when the posted action runs, not when the change was
            // raised.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.IsPropertyChangedAggregationEnabled)
                {
                    this.AggregatePropertyChanged(sender, args);
                }
                else
                {
                    this.ProcessItemPropertyChanged(sender, args.PropertyName);
                }
            }));
        }

        private void ProcessItemPropertyChanged(object sender, string propertyName)
        {
            var row = this.GetRowForItem(sender);
            if (row != null)
            {
                row.ProcessDataItemPropertyChanged(this, sender, propertyName);
            }
        }

        private void ProcessItemPropertyChanged(object sender, IEnumerable<string> propertyNames)
        {
            var row = this.GetRowForItem(sender);
            if (row != null)
            {
                row.ProcessDataItemPropertyChanged(this, sender, propertyNames);
            }
        }

        private void AggregatePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (!this.ObjectsPropertiesChanged.Keys.Contains(sender))
            {
                this.ObjectsPropertiesChanged.Add(sender, new List<GridView.PropertyChangedInfo>());
            }

            this.ObjectsPropertiesChanged[sender].Add(new GridView.PropertyChangedInfo() { PropertyName = args.PropertyName, Handled = false });

            // Only the first change of an item in a batch is processed at once and marked handled.
            // The later ones wait for the timer tick. Example: A, B and C change before a tick: A
            // is applied immediately, and B and C are applied together at the tick.
            if (this.ObjectsPropertiesChanged[sender].Count == 1)
            {
                this.ProcessItemPropertyChanged(sender, args.PropertyName);
                this.ObjectsPropertiesChanged[sender][0].Handled = true;
            }
        }

        private void HandlePropertyChanged()
        {
            foreach (var key in this.ObjectsPropertiesChanged.Keys)
            {
                if (this.ObjectsPropertiesChanged[key].Count > 0)
                {
                    // An item whose only change was already handled still gets a call here, with
                    // an empty sequence of names.
                    this.ProcessItemPropertyChanged(key, this.ObjectsPropertiesChanged[key].Where(x => !x.Handled).Select(x => x.PropertyName));
                }
            }

            // The dictionary is cleared only after the loop, because changing a Dictionary while
            // enumerating it throws. After clearing, the next change of any item starts a new
            // batch and is again processed immediately.
            this.ObjectsPropertiesChanged.Clear();
        }

        private void PropertyChangedCheckerTimer_Tick(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the flush is posted
            // to the dispatcher. This keeps the pending-change dictionary confined to the UI
            // thread, where AggregatePropertyChanged also runs.
            this.Dispatcher.BeginInvoke(new Action(() => { this.HandlePropertyChanged(); }));
        }

        private void AttachPropertyChangedTimerIfNeeded()
        {
            // At most one timer exists per control, and it is created only if aggregation is on at
            // the time of the call. Once started it ticks continuously, whether or not changes are
            // pending.
            if (this.IsPropertyChangedAggregationEnabled && this.propertyChangedCheckerTimer == null)
            {
                this.propertyChangedCheckerTimer = new System.Timers.Timer();
                // The timer is stopped and disposed when the dispatcher shuts down, so it does not
                // keep posting work to a dead dispatcher.
                this.Dispatcher.ShutdownFinished += this.OnDispatcherShutdownFinished;

                // TimeSpan.Milliseconds is only the millisecond component (0 to 999) of the span,
                // which here is 100, so the timer fires every 100 ms. A span of a second or more
                // would not carry over into this value.
                this.propertyChangedCheckerTimer.Interval = TimeSpan.FromMilliseconds(100d).Milliseconds;
                this.propertyChangedCheckerTimer.Elapsed += this.PropertyChangedCheckerTimer_Tick;
                this.propertyChangedCheckerTimer.Start();
            }
        }

        private void OnDispatcherShutdownFinished(object sender, EventArgs e)
        {
            // Unsubscribe from the dispatcher first, then stop and dispose the timer. Both helpers
            // tolerate being called when already detached.
            this.DetachDispatcherShutdown();
            this.DetachPropertyChangedTimerIfNeeded();
        }

        private void DetachDispatcherShutdown()
        {
            if (this.Dispatcher != null)
            {
                this.Dispatcher.ShutdownFinished -= this.OnDispatcherShutdownFinished;
            }
        }

        private void DetachPropertyChangedTimerIfNeeded()
        {
            if (this.propertyChangedCheckerTimer != null)
            {
                this.propertyChangedCheckerTimer.Stop();
                this.propertyChangedCheckerTimer.Elapsed -= this.PropertyChangedCheckerTimer_Tick;
                this.propertyChangedCheckerTimer.Dispose();
                this.propertyChangedCheckerTimer = null;
            }
        }
    }
}
