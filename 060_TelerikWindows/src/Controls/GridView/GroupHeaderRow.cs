/*
 * Implements the row that heads one group in a grouped grid, plus small event-argument types for
 * group-row expand and collapse and for row resizing. A virtualizing panel hands the row a group
 * item through IVirtualizedContainer.Prepare. Prepare binds the grid, restores the stored expanded
 * state, computes the nesting level and rebuilds the GroupViewModel, aggregate results and header
 * template. OnApplyTemplate repeats the view-model work once template parts exist and wires an
 * embedded footer row that shows header aggregates. Changing IsExpanded commits a pending edit
 * inside the group, raises a cancelable changing event, expands or collapses through the grid,
 * repairs the current cell and raises the changed event; a failed commit or a cancel restores the
 * old value with handlers suspended. Measure and arrange passes invoke the actions subscribed
 * through ILayoutObserver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Data;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Input;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Two independent state groups: ExpandStateGroup follows IsExpanded through ChangeVisualState,
    /// and ColumnAggregatesAlignment follows the grid's ColumnAggregatesAlignment setting through
    /// ApplyColumnAggregatesAlignmentVisualState.
    /// </summary>
    [TemplateVisualState(Name = "Expanded", GroupName = "ExpandStateGroup")]
    [TemplateVisualState(Name = "Collapsed", GroupName = "ExpandStateGroup")]
	[TemplateVisualState(Name = "NoAlignment", GroupName = "ColumnAggregatesAlignment")]
	[TemplateVisualState(Name = "BelowGroupKey", GroupName = "ColumnAggregatesAlignment")]
	[TemplateVisualState(Name = "NextToGroupKey", GroupName = "ColumnAggregatesAlignment")]
    public class GroupHeaderRow : GridViewRowItem, IGroupRow, IVirtualizedContainer, ILayoutObserver
    {
        public static readonly DependencyProperty ShowGroupHeaderColumnAggregatesProperty = DependencyProperty.Register("ShowGroupHeaderColumnAggregates", typeof(bool), typeof(GroupHeaderRow), new PropertyMetadata(false));
        public static readonly DependencyProperty GroupViewModelProperty = DependencyProperty.Register("GroupViewModel", typeof(GroupViewModel), typeof(GroupHeaderRow), new PropertyMetadata(null));
        /// <summary>
        /// Level is read-only to callers and is set only in Prepare as Group.Level - 1, so a group
        /// whose Level is 1 gets 0, which indexes the first entry of GroupDescriptors.
        /// </summary>
        private static readonly DependencyPropertyKey LevelPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("Level", typeof(int), typeof(GroupHeaderRow), new PropertyMetadata(0));
        public static readonly DependencyProperty LevelProperty = GroupHeaderRow.LevelPropertyKey.DependencyProperty;
        /// <summary>
        /// The change callback runs the whole expand/collapse sequence unless handlers are
        /// suspended; the false default is overwritten in Prepare by the stored state or
        /// AutoExpandGroups.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(GroupHeaderRow), new PropertyMetadata(false, OnIsExpandedChanged));
        /// <summary>
        /// Read-only to callers; UpdateAggregateResults copies it from
        /// GroupViewModel.AggregateResults.
        /// </summary>
        private static readonly DependencyPropertyKey AggregateResultsPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("AggregateResults", typeof(AggregateResultCollection), typeof(GroupHeaderRow), new PropertyMetadata(null));
        public static readonly DependencyProperty AggregateResultsProperty = AggregateResultsPropertyKey.DependencyProperty;
        public static readonly DependencyProperty ShowHeaderAggregatesProperty = DependencyProperty.Register("ShowHeaderAggregates", typeof(bool), typeof(GroupHeaderRow), new PropertyMetadata(true));
        /// <summary>
        /// The empty-string default is normally replaced, because the constructor binds Header to
        /// GroupViewModel.Header.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(GroupHeaderRow), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty GroupHeaderTemplateProperty = DependencyProperty.Register("GroupHeaderTemplate", typeof(DataTemplate), typeof(GroupHeaderRow), new PropertyMetadata(new PropertyChangedCallback(GridViewDataControl.FixMemoryLeakOnDataTemplateChanged)));

        /// <summary>
        /// While true, OnIsExpandedChanged returns immediately, so programmatic reverts and
        /// restores neither expand or collapse the group nor raise the grid's events.
        /// </summary>
        private bool areHandlersSuspended;
        /// <summary>
        /// Set in Prepare and nulled in Clear; Group and IVirtualizedContainer.Item read it, and
        /// Group returns null while it is unset.
        /// </summary>
        private GroupRowItem groupRowItem;
        /// <summary>
        /// The ToggleButtonBorder template part; HeaderHeight reports its ActualHeight.
        /// </summary>
        private FrameworkElement headerPresenter;
        /// <summary>
        /// The footer row embedded in the template that shows the header aggregates. It receives
        /// the aggregate collection as its Item and forwarded property notifications.
        /// </summary>
        private GridViewGroupFooterRow groupFooterRowForHeaderAggregates;

        /// <summary>
        /// Lists of actions invoked on every arrange and measure pass; they are created on first
        /// access through ArrangeTokens and MeasureTokens.
        /// </summary>
        private WeakReferenceList<Action> arrangeTokens;
        private WeakReferenceList<Action> measureTokens;
    
        public GroupHeaderRow()
            : base()
        {
            // The row itself is skipped when tabbing, so keyboard focus goes to its content rather
            // than to the container.
            this.IsTabStop = false;

            // The binding uses this row as source and walks through GroupViewModel, so assigning a
            // new view model or changing its Header updates Header.
            this.SetBinding(GroupHeaderRow.HeaderProperty, new Binding("GroupViewModel.Header") { Source = this });
        }
    
        static GroupHeaderRow()
        {
            // Makes implicit style lookup use GroupHeaderRow rather than the base row type's
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupHeaderRow), new FrameworkPropertyMetadata(typeof(GroupHeaderRow)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(GroupHeaderRow));
        }

        /// <summary>
        /// The group behind the item handed to Prepare; it is null before Prepare and after Clear.
        /// </summary>
        public IGroup Group 
        {
            get
            {
                if (this.groupRowItem != null)
                {
                    return this.groupRowItem.Group;
                }
                return null;
            }
        }

        protected internal override GridViewCellBase CreateItem()
        {
            // Cells created for this row are group header cells rather than ordinary data cells.
            return new GridViewGroupHeaderCell();
        }

        public bool ShowGroupHeaderColumnAggregates 
        {
            get
            {
                return (bool)GetValue(ShowGroupHeaderColumnAggregatesProperty);
            }
            set
            {
                this.SetValue(ShowGroupHeaderColumnAggregatesProperty, value);
            }
        }

        public GroupViewModel GroupViewModel
        {
            get { return (GroupViewModel)this.GetValue(GroupViewModelProperty); }
            set { this.SetValue(GroupViewModelProperty, value); }
        }
    
        public int Level
        {
            get { return (int)this.GetValue(LevelProperty); }
            private set { this.SetValue(GroupHeaderRow.LevelPropertyKey, value); }
        }
    
        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }
    
        internal void SuspendHandlers()
        {
            this.areHandlersSuspended = true;
        }

        internal void ResumeHandlers()
        {
            this.areHandlersSuspended = false;
        }

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GroupHeaderRow)d).OnIsExpandedChanged(e);
        }
    
        /// <summary>
        /// Returns at once when handlers are suspended or no grid is attached. Otherwise the order
        /// matters: the edit is committed before collapsing, the changing event may veto, and only
        /// then is the grid told to expand or collapse.
        /// </summary>
        void OnIsExpandedChanged(DependencyPropertyChangedEventArgs e)
        {
            if (this.areHandlersSuspended || this.GridViewDataControl == null)
            {
                return;
            }

            // commit edit pending changes first
            if (!(bool)e.NewValue)
            {
                // Only a collapse needs a commit, and only when the edited row's item is in this
                // group. For example, editing an item at index 3 of the group gives IndexOf 3, so
                // the edit is committed before the rows are hidden.
                bool needCommit = false;
                if (this.GridViewDataControl.IsInEditMode)
                {
                    QueryableCollectionViewGroup group = this.Group as QueryableCollectionViewGroup;
                    if (group != null)
                    {
                        needCommit = group.IndexOf(this.GridViewDataControl.RowInEditMode.DataContext) > -1;
                    }
                }

                // CommitEdit runs only when needCommit is true; if it fails, IsExpanded silently
                // returns to its old value and nothing else happens.
                if (needCommit && !this.GridViewDataControl.CommitEdit())
                {
                    this.SetIsExpandedValueWithoutNotification((bool)e.OldValue);
                    return;
                }
            }

            // RowIsExpandedChanging
            if (this.GridViewDataControl.RaiseGroupRowIsExpandedChanging(this))
            {
                // A true result means a handler vetoed the change, so the old value is restored
                // without re-entering this method.
                this.SetIsExpandedValueWithoutNotification((bool)e.OldValue);
                return;
            }

            // The visual state switches, with transitions, before the grid expands or collapses
            // the group.
            this.ChangeVisualState(true);
            if (this.IsExpanded)
            {
                this.GridViewDataControl.ExpandGroup(this.Group);
            }
            else
            {
                this.GridViewDataControl.CollapseGroup(this.Group);
            }

            // Repairs an invalid current cell only for a leaf group, one without subgroups. The
            // current cell moves to the group's first item, in the current column or else the
            // first column; an empty group gives a null item.
            if (!this.GridViewDataControl.IsCurrentCellInfoValid() && this.Group != null && !this.Group.HasSubgroups)
            {
                var firstItem = this.Group.Items.OfType<object>().FirstOrDefault();
                var column = this.GridViewDataControl.CurrentColumn ?? this.GridViewDataControl.Columns.OfType<GridViewColumn>().FirstOrDefault();

                this.GridViewDataControl.CurrentCellInfo = new GridViewCellInfo(firstItem, column);
            }

            // RowIsExpandedChanged
            this.GridViewDataControl.RaiseGroupRowIsExpandedChanged(this);
        }
    
        /// <summary>
        /// Suspending handlers makes the callback return immediately, so the revert is not treated
        /// as a new user change.
        /// </summary>
        void SetIsExpandedValueWithoutNotification(bool oldValue)
        {
            this.SuspendHandlers();
            this.IsExpanded = oldValue;
            this.ResumeHandlers();
        }
    
        public AggregateResultCollection AggregateResults
        {
            get { return (AggregateResultCollection)this.GetValue(AggregateResultsProperty); }
            private set { this.SetValue(GroupHeaderRow.AggregateResultsPropertyKey, value); }
        }

        /// <summary>
        /// With NoAlignment, every aggregate result is returned. Otherwise, results whose
        /// FunctionName matches a function defined on any bound column are removed. For example, if
        /// a column defines Sum1 and the results are Sum1 and Count1, only Count1 remains.
        /// </summary>
        public IEnumerable<AggregateResult> GroupAggregateResults
        {
            get
            {
                if ((this.GridViewDataControl as RadGridView).ColumnAggregatesAlignment == ColumnAggregatesAlignment.NoAlignment)
                {
                    return this.AggregateResults;
                }
                else
                {
                    // OfType<string> drops null function names before matching.
                    var aggregateNames = this.GridViewDataControl.Columns.OfType<GridViewBoundColumnBase>().SelectMany(c => c.AggregateFunctions.Select(af => af.FunctionName)).OfType<string>();
                    var groupAggregateResults = this.AggregateResults.OfType<AggregateResult>().Where(a => aggregateNames.Contains(a.FunctionName) == false);

                    return groupAggregateResults;
                }
            }
         }
    
        public bool ShowHeaderAggregates
        {
            get { return (bool)this.GetValue(ShowHeaderAggregatesProperty); }
            set { this.SetValue(ShowHeaderAggregatesProperty, value); }
        }

        public object Header
        {
            get { return this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        public DataTemplate GroupHeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(GroupHeaderTemplateProperty); }
            set { this.SetValue(GroupHeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Returns 0 until the template supplies ToggleButtonBorder.
        /// </summary>
        public double HeaderHeight
        {
            get
            {
                if (this.headerPresenter != null)
                {
                    return this.headerPresenter.ActualHeight;
                }
                return 0;
            }
        }

        /// <summary>
        /// The grid's group descriptor at index Level; ElementAtOrDefault yields null when Level is
        /// beyond the descriptor count.
        /// </summary>
        internal IGroupDescriptor GroupDescriptor
        {
            get
            {
                return this.GridViewDataControl.GroupDescriptors.ElementAtOrDefault(this.Level);
            }
        }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled automation gives no peer, Basic gives the base row peer, and every other
            // mode gives the group-specific peer.
            switch (Automation.Peers.AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new GroupHeaderRowAutomationPeer(this);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            DataCellsPresenter dataCellsPresenter = this.GetTemplateChild("PART_DataCellsPresenter") as DataCellsPresenter;
            if (dataCellsPresenter != null)
            {
                // The cells presenter gets a back-reference to this group row.
                dataCellsPresenter.GroupRow = this;
            }

            this.aggregateResultsList = this.GetTemplateChild("PART_AggregateResults") as AggregateResultsList;

            this.headerPresenter = this.GetTemplateChild("ToggleButtonBorder") as FrameworkElement;

			// A re-applied template replaces the footer part. The old footer is first detached:
			// its indent binding is cleared, its hierarchy flag is reset and its grid reference is
			// removed.
			if (this.groupFooterRowForHeaderAggregates != null)
            {
                this.groupFooterRowForHeaderAggregates.ClearValue(GridViewRowItem.IndentLevelProperty);
                this.groupFooterRowForHeaderAggregates.HasHierarchy = false;
                this.groupFooterRowForHeaderAggregates.GridViewDataControl = null;
            }

            this.groupFooterRowForHeaderAggregates = this.GetTemplateChild("FooterRowForHeaderAggregates") as GridViewGroupFooterRow;

            if (this.GridViewDataControl != null)
            {
                // View-model and footer setup need the grid's descriptors and columns, so they are
                // skipped when the template applies before Prepare.
                this.UpdateGroupViewModelAndAggregatesResults();

                if (this.groupFooterRowForHeaderAggregates != null)
                {
					this.groupFooterRowForHeaderAggregates.GridViewDataControl = this.GridViewDataControl;
                    this.groupFooterRowForHeaderAggregates.HasHierarchy = this.GridViewDataControl.HasHierarchy;

                    // The footer indents by the total number of grouping levels. For example, two
                    // group descriptors give an IndentLevel of 2, and the value follows later
                    // changes to the count.
                    this.groupFooterRowForHeaderAggregates.SetBinding(GridViewRowItem.IndentLevelProperty, new Binding("GroupDescriptors.Count") { Source = this.GridViewDataControl });
                }

                // The row indicator's visibility follows the grid's setting through a binding.
                this.SetBinding(RowIndicatorVisibilityProperty, new Binding("RowIndicatorVisibility") { Source = this.GridViewDataControl });
            }

            // Both state groups are applied without transitions, because this is initial setup
            // rather than a user change.
            this.ChangeVisualState(false);
			this.ApplyColumnAggregatesAlignmentVisualState();
        }

		/// <summary>
		/// Maps each alignment value to the visual state of the same name; any other value leaves
		/// the state group unchanged.
		/// </summary>
		private void ApplyColumnAggregatesAlignmentVisualState()
		{
			// This assumes a RadGridView; with no grid there is no alignment state to apply.
			var grid = this.GridViewDataControl as RadGridView;
			if (grid == null)
			{
				return;
			}
			ColumnAggregatesAlignment aggregatesAlignment = grid.ColumnAggregatesAlignment;

			switch (aggregatesAlignment)
			{
				case ColumnAggregatesAlignment.NoAlignment:
					GridVisualStates.GoToState(this, false, "NoAlignment");
					break;
				case ColumnAggregatesAlignment.NextToGroupKey:
					GridVisualStates.GoToState(this, false, "NextToGroupKey");
					break;
				case ColumnAggregatesAlignment.BelowGroupKey:
					GridVisualStates.GoToState(this, false, "BelowGroupKey");
					break;
			}
		}

        internal override void ChangeVisualState(bool useTransitions)
        {
            if (this.IsExpanded)
            {
                GridVisualStates.GoToState(this, useTransitions, "Expanded");
            }
            else
            {
                GridVisualStates.GoToState(this, useTransitions, "Collapsed");
            }
        }

        /// <summary>
        /// Reuses the existing GroupViewModel or creates one, refreshes its group, descriptor and
        /// column for the current item, and sets its Header to null. Prepare and OnApplyTemplate
        /// both call this, so the result is the same whichever runs last.
        /// </summary>
        private void UpdateGroupViewModelAndAggregatesResults()
        {
            if (this.GroupViewModel == null)
                this.GroupViewModel = new GroupViewModel();

            this.GroupViewModel.Group = this.Group;
            this.GroupViewModel.GroupDescriptor = this.GroupDescriptor;
            this.GroupViewModel.Column = this.GetColumnByGroupDescriptor();
            this.GroupViewModel.Header = null;

            this.UpdateAggregateResults();
        }

        /// <summary>
        /// The same collection feeds both AggregateResults and the embedded footer's Item; nothing
        /// happens while no GroupViewModel exists.
        /// </summary>
        private void UpdateAggregateResults()
        {
            if (this.GroupViewModel != null)
            {
                this.AggregateResults = this.GroupViewModel.AggregateResults;

                if (this.groupFooterRowForHeaderAggregates != null)
                {
                    this.groupFooterRowForHeaderAggregates.Item = this.GroupViewModel.AggregateResults;
                }
            }
        }

        /// <summary>
        /// Forwards property-change notifications to the embedded footer when the target covers the
        /// row's subtree, so the footer stays consistent with ordinary rows.
        /// </summary>
        internal override void NotifyPropertyChanged(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
            base.NotifyPropertyChanged(d, propertyName, e, target);

            if (GridViewPropertyUpdater.ShouldUpdateRowSubtree(target) && this.groupFooterRowForHeaderAggregates != null)
            {
                this.groupFooterRowForHeaderAggregates.NotifyPropertyChanged(d, propertyName, e, target);
            }
        }
    
        /// <summary>
        /// A ColumnGroupDescriptor names its column directly. A plain GroupDescriptor is matched by
        /// member path, so Member "Country" finds the first column whose EffectiveGroupMemberPath
        /// is "Country". Other descriptor types give null.
        /// </summary>
        private GridViewColumn GetColumnByGroupDescriptor()
        {
            var expressiongroupDescriptor = this.GroupDescriptor as ColumnGroupDescriptor;
            if (expressiongroupDescriptor != null)
            {
                return expressiongroupDescriptor.Column;
            }

            var groupDescriptor = this.GroupDescriptor as Telerik.Windows.Data.GroupDescriptor;
            if (groupDescriptor != null)
            {
                return this.GridViewDataControl.Columns.OfType<GridViewColumn>().Where(c => c.EffectiveGroupMemberPath == groupDescriptor.Member).FirstOrDefault();
            }

            return null;
        }
        #region IVirtualizedContainer

        void IVirtualizedContainer.Prepare(object item, GridViewDataControl parentGrid)
        {
			// The grid must be assigned first, because every later step reads it.
			this.GridViewDataControl = parentGrid;
            
            StyleManager.SetThemeFromParent(this, this.GridViewDataControl);

            this.groupRowItem = (GroupRowItem)item;
            // The group becomes the DataContext, so template bindings and the style selector see
            // the group.
            this.DataContext = this.Group;
            
            // Aggregate refreshes are needed only when the group has results and the cells
            // presenter exists.
            if (this.groupRowItem.Group.AggregateResults.Count > 0 && this.CellsPresenter != null)
            {
                var grid = this.GridViewDataControl as RadGridView;
                if (grid.ColumnAggregatesAlignment != ColumnAggregatesAlignment.NextToGroupKey && this.aggregateResultsList != null)
                {
                    // The aggregate list's ItemsSource binding is re-read through the dispatcher,
                    // after the current work finishes; this is skipped for NextToGroupKey
                    // alignment.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BindingExpression bindingExpression = BindingOperations.GetBindingExpression(this.aggregateResultsList, AggregateResultsList.ItemsSourceProperty);
                        bindingExpression.UpdateTarget();
                    }));
                }

				if (grid.ColumnAggregatesAlignment != ColumnAggregatesAlignment.NoAlignment)
				{
					// With column-aligned aggregates, the cells panel is remeasured so the
					// aggregate cells lay out for the new group.
					this.CellsPresenter.GridViewCellsPanel.InvalidateMeasure();
				}
            }

            // GroupRowStyle takes precedence over GroupRowStyleSelector; when neither is set, the
            // current Style is kept.
            ApplyCustomStyle();

            // A recycled container must show the stored state of its new group. The value is set
            // with handlers suspended so no group is expanded or collapsed and no event fires, and
            // the visual state is updated by hand because the callback skipped it.
            bool shouldBeExpanded = this.ShouldBeExpanded();

            if (this.IsExpanded != shouldBeExpanded)
            {
                this.SuspendHandlers();
                this.IsExpanded = shouldBeExpanded;
                this.ResumeHandlers();

                this.ChangeVisualState(false);
            }

            this.Level = this.groupRowItem.Group.Level - 1;

            // The view model is rebuilt before the template is chosen, because template selection
            // reads GroupViewModel.Column.
            this.UpdateGroupViewModelAndAggregatesResults();
            this.UpdateGroupHeaderTemplate();
        }

        private void ApplyCustomStyle()
        {
            if (this.GridViewDataControl.GroupRowStyle != null)
            {
                this.Style = this.GridViewDataControl.GroupRowStyle;
            }
            else if (this.GridViewDataControl.GroupRowStyleSelector != null)
            {
                this.Style = this.GridViewDataControl.GroupRowStyleSelector.SelectStyle(this.DataContext, this);
            }
        }
    
        /// <summary>
        /// Group header rows can always be recycled.
        /// </summary>
        bool IVirtualizedContainer.ShouldNotRecycle
        {
            get { return false; }
        }
    
        bool IVirtualizedContainer.ShouldPrepare { get; set; }

        /// <summary>
        /// Precedence is the column's template, then the column's selector, then the grid's
        /// template. A column selector's result is used even if it is null.
        /// </summary>
        private void UpdateGroupHeaderTemplate()
        {
            DataTemplate template = this.GridViewDataControl.GroupHeaderTemplate;
            if (this.GroupViewModel != null && this.GroupViewModel.Column != null)
            {
                if (this.GroupViewModel.Column.GroupHeaderTemplate != null)
                {
                    template = this.GroupViewModel.Column.GroupHeaderTemplate;
                }
                else if (this.GroupViewModel.Column.GroupHeaderTemplateSelector != null)
                {
                    template = this.GroupViewModel.Column.GroupHeaderTemplateSelector.SelectTemplate(this.GroupViewModel, this);
                }
            }

            // Clearing first keeps a template from the container's previous group from surviving;
            // a null choice leaves the property at its default.
            this.ClearValue(GroupHeaderTemplateProperty);
            if (template != null)
            {
                this.GroupHeaderTemplate = template;
            }
        }

        /// <summary>
        /// Uses the state stored for this group, keyed by the group's hash code and
        /// IsExpandedProperty; with nothing stored, it uses AutoExpandGroups.
        /// </summary>
        private bool ShouldBeExpanded()
        {
            object isExpanded;
            if (this.GridViewDataControl.ItemStorage.TryGetValue(this.Group.GetHashCode(), IsExpandedProperty, out isExpanded))
            {
                return (bool)isExpanded;
            }

            return this.GridViewDataControl.AutoExpandGroups;
        }

        /// <summary>
        /// Only the item reference is dropped; the grid, view model and expanded state stay until
        /// the next Prepare overwrites them.
        /// </summary>
        void IVirtualizedContainer.Clear(GridViewDataControl parentGrid)
        {
            this.groupRowItem = null;
        }

        object IVirtualizedContainer.Item
        {
            get { return this.groupRowItem; }
        }

        UIElement IVirtualizedContainer.Container
        {
            get { return this; }
        }

        Type IVirtualizedContainer.ContainerType
        {
            get { return this.GetType(); }
        }

        /// <summary>
        /// Backing field for the position the virtualizing panel assigns through ArrangeLocation.
        /// </summary>
        Point arrangeLocation;
        Point IVirtualizedContainer.ArrangeLocation 
        {
            get
            {
                return this.arrangeLocation;
            }
            set
            {
                this.arrangeLocation = value;
            }
        }
        #endregion
    
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Subscribers are notified before the base arrange runs.
            GridViewRowItem.Notify(this.ArrangeTokens);
            return base.ArrangeOverride(finalSize);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Outer groups indent more. For example, with three group descriptors, Level 0 gives
            // IndentLevel 2 and Level 2 gives 0.
            this.IndentLevel = this.GridViewDataControl.GroupDescriptors.Count - (this.Level + 1);

            GridViewRowItem.Notify(this.MeasureTokens);
            if (this.groupFooterRowForHeaderAggregates != null)
            {
                // The embedded footer is remeasured together with the row, so its aggregate layout
                // follows the row's measure.
                this.groupFooterRowForHeaderAggregates.InvalidateMeasure();
            }

            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// Created on first use, so rows without subscribers never allocate the list.
        /// </summary>
        private WeakReferenceList<Action> ArrangeTokens
        {
            get
            {
                if (this.arrangeTokens == null)
                {
                    this.arrangeTokens = new WeakReferenceList<Action>();
                }
                return this.arrangeTokens;
            }
        }

        private WeakReferenceList<Action> MeasureTokens
        {
            get
            {
                if (this.measureTokens == null)
                {
                    this.measureTokens = new WeakReferenceList<Action>();
                }

                return this.measureTokens;
            }
        }

        /// <summary>
        /// Measure subscriptions are queued here, and MeasureOverride invokes them on every pass.
        /// </summary>
        void ILayoutObserver.SubscribeToMeasure(Action action)
        {
            this.MeasureTokens.Add(action);
        }

        void ILayoutObserver.SubscribeToArrange(Action action)
        {
            this.ArrangeTokens.Add(action);
        }

        internal bool IsTapped { get; set; }

		/// <summary>
		/// Template part found in OnApplyTemplate; Prepare refreshes its ItemsSource binding when
		/// it exists.
		/// </summary>
		private AggregateResultsList aggregateResultsList;
    }

    /// <summary>
    /// Carries the group row together with the routed event and its source.
    /// </summary>
    public class GroupRowEventArgs : RadRoutedEventArgs
    {
        public GroupRowEventArgs(RoutedEvent routedEvent, object source, IGroupRow row)
            : base(routedEvent, source)
        {
            this.Row = row;
        }

        public IGroupRow Row { get; private set; }
    }

    /// <summary>
    /// Adds a settable Cancel flag that is false by default.
    /// </summary>
    public class GroupRowCancelEventArgs : GroupRowEventArgs
    {
        public GroupRowCancelEventArgs(RoutedEvent routedEvent, object source, IGroupRow row)
            : base(routedEvent, source, row)
        {
        }

        private bool cancel;
        public bool Cancel 
        {
            get
            {
                return cancel;
            }
            set
            {
                cancel = value;
            }
        }
    }

    /// <summary>
    /// Carries the row that was resized.
    /// </summary>
    public class RowResizedEventArgs : EventArgs
    {
        public RowResizedEventArgs(GridViewRow row)
        {
            this.Row = row;
        }

        public GridViewRow Row { get; private set; }
    }

    /// <summary>
    /// Carries the row and the height given at construction; Cancel is inherited from
    /// CancelEventArgs.
    /// </summary>
    public class RowResizingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public RowResizingEventArgs(GridViewRow row, double height)
        {
            this.Row = row;
            this.Height = height;
        }

        public GridViewRow Row { get; private set; }
        public double Height { get; private set; }
    }
}
