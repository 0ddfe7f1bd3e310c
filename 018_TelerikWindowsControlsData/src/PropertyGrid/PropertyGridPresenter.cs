/*
 * Turns a property grid's flat collection of property definitions into the item list it presents:
 * every item is either a property definition or a group header followed by that group's
 * definitions. Each rebuild sorts the definitions, filters them by the current search descriptor
 * and by visibility, and in hierarchical mode expands nested properties depth-first and optionally
 * groups them by GroupName. Changes to FilterText, IsGrouped, PropertyDefinitions and
 * SearchInNestedProperties all call UpdateContent. UpdateContent then replaces Content and tells
 * the owning RadPropertyGrid to drop its indexed list. A weak subscription to the grid's group
 * collection is taken on Loaded and released on Unloaded, so that changes to group items rebuild
 * the grouped content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Represents a control responsible for displaying the properties.
    /// </summary>
    public class PropertyGridPresenter : ContentPresenter, IWeakEventListener<ItemChangedEventArgs<GroupDefinition>>
    {
        /// <summary>
        /// Search filter used by every rebuild; it is created on first read with an empty
        /// DisplayName value and is replaced whenever FilterText changes.
        /// </summary>
        private FilterDescriptor searchAsYouTypeFilterDescriptor;
        /// <summary>
        /// Map from definition to its editor element, created on first access and keyed through
        /// IdentityEqualityComparer.
        /// </summary>
        private Dictionary<PropertyDefinition, FrameworkElement> editorsCache;
        /// <summary>
        /// Token for the weak ItemChanged subscription; it is null while no subscription is held,
        /// so ClearSubscriptions can safely run more than once.
        /// </summary>
        private WeakEvent.WeakEventToken<ItemChangedEventArgs<GroupDefinition>> itemChangedToken;

        /// <summary>
        /// Only hierarchical mode shows groups, so toggling IsGrouped rebuilds the content and its
        /// groups only in that mode; in flat mode nothing is rebuilt.
        /// </summary>
        static void OnIsGroupedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyGridPresenter presenter = d as PropertyGridPresenter;
            if (presenter != null && presenter.RenderMode == RenderMode.Hierarchical)
            {
                presenter.UpdateContent(true);
            }
        }

        internal FilterDescriptor SearchAsYouTypeFilterDescriptor
        {
            get
            {
                // The default value is an empty string, so before any filter text is set this
                // descriptor means "no search"; RetrieveNestedPropertyDefinitions relies on that
                // empty value.
                if (this.searchAsYouTypeFilterDescriptor == null)
                {
                    this.searchAsYouTypeFilterDescriptor = new FilterDescriptor() { Member = "DisplayName", Operator = FilterOperator.Contains, Value = string.Empty };
                }

                return this.searchAsYouTypeFilterDescriptor;
            }
            set 
            {
                if (this.searchAsYouTypeFilterDescriptor != value)
                {
                    this.searchAsYouTypeFilterDescriptor = value;
                }
            }
        }

        /// <summary>
        /// Created on first access.
        /// </summary>
        internal Dictionary<PropertyDefinition, FrameworkElement> EditorsCache
        {
            get
            {
                if (this.editorsCache == null)
                {
                    this.editorsCache = new Dictionary<PropertyDefinition, FrameworkElement>(new IdentityEqualityComparer<PropertyDefinition>());
                }

                return this.editorsCache;
            }
        }
        #region PropertyGridLayoutState

        /// <summary>
        /// PropertyGridLayoutState Dependency Property
        /// </summary>
        public static readonly DependencyProperty PropertyGridLayoutStateProperty =
            DependencyProperty.Register("PropertyGridLayoutState", typeof(PropertyGridLayoutStates), typeof(PropertyGridPresenter), new PropertyMetadata(PropertyGridLayoutStates.Flat));

        /// <summary>
        /// Gets or sets the PropertyGridLayoutState property.
        /// </summary>
        public PropertyGridLayoutStates PropertyGridLayoutState
        {
            get { return (PropertyGridLayoutStates)this.GetValue(PropertyGridPresenter.PropertyGridLayoutStateProperty); }
            set { this.SetValue(PropertyGridPresenter.PropertyGridLayoutStateProperty, value); }
        }

        #endregion

        /// <summary>
        /// Subscriptions follow the loaded lifetime: they are made on Loaded and released on
        /// Unloaded.
        /// </summary>
        public PropertyGridPresenter()
        {
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.GenerateSubscriptions();
        }

        /// <summary>
        /// Does nothing when the presenter has no parent grid, for example before it has been
        /// placed inside one, so no token is stored.
        /// </summary>
        private void GenerateSubscriptions()
        {
            if (this.ParentPropertyGrid != null)
            {
                this.itemChangedToken = WeakEvent.Subscribe<ObservableItemCollection<GroupDefinition>, ItemChangedEventArgs<GroupDefinition>>
                    (
                        "ItemChanged",
                        this.ParentPropertyGrid.GroupsSourceCollection,
                        this
                    );
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.ClearSubscriptions();
        }

        /// <summary>
        /// Unsubscribes and nulls the token, so a later GenerateSubscriptions starts clean and a
        /// second call does nothing.
        /// </summary>
        private void ClearSubscriptions()
        {
            if (this.itemChangedToken != null)
            {
                this.itemChangedToken.Unsubscribe();
                this.itemChangedToken = null;
            }
        }

        /// <summary>
        /// Receives the weak ItemChanged event and forwards it, so any item change in the grid's
        /// group collection rebuilds the grouped content.
        /// </summary>
        void IWeakEventListener<ItemChangedEventArgs<GroupDefinition>>.ReceiveWeakEvent(object sender, ItemChangedEventArgs<GroupDefinition> e)
        {
            this.OnGroupsSourceCollectionItemChanged(sender, e);
        }

        /// <summary>
        /// Disabled mode exposes no peer, Basic mode uses the standard ContentPresenter peer, and
        /// any other mode uses the property-grid-specific peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            switch (Automation.Peers.AutomationManager.AutomationMode)
            {
                case Automation.Peers.AutomationMode.Disabled:
                    return null;
                case Automation.Peers.AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new PropertyGridPresenterAutomationPeer(this);
            }
        }

        #region SelectedPropertyDefinition

        /// <summary>
        /// SelectedPropertyDefinition Dependency Property
        /// </summary>
        public static readonly DependencyProperty SelectedPropertyDefinitionProperty =
            DependencyProperty.Register("SelectedPropertyDefinition", typeof(PropertyDefinition), typeof(PropertyGridPresenter), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the SelectedPropertyDefinition property.
        /// </summary>
        public PropertyDefinition SelectedPropertyDefinition
        {
            get { return (PropertyDefinition)this.GetValue(PropertyGridPresenter.SelectedPropertyDefinitionProperty); }
            set { this.SetValue(PropertyGridPresenter.SelectedPropertyDefinitionProperty, value); }
        }

        #endregion        

        #region LabelColumnWidth

        /// <summary>
        /// LabelColumnWidth Dependency Property
        /// </summary>
        public static readonly DependencyProperty LabelColumnWidthProperty =
            DependencyProperty.Register("LabelColumnWidth", typeof(GridLength), typeof(PropertyGridPresenter), new PropertyMetadata(GridLength.Auto));

        /// <summary>
        /// Gets or sets the LabelColumnWidth property.
        /// </summary>
        public GridLength LabelColumnWidth
        {
            get { return (GridLength)this.GetValue(PropertyGridPresenter.LabelColumnWidthProperty); }
            set { this.SetValue(PropertyGridPresenter.LabelColumnWidthProperty, value); }
        }

        #endregion

        #region FilterText

        /// <summary>
        /// FilterText Dependency Property
        /// </summary>
        public static readonly DependencyProperty FilterTextProperty =
            DependencyProperty.Register("FilterText", typeof(string), typeof(PropertyGridPresenter), new PropertyMetadata(OnFilterTextChanged));

        /// <summary>
        /// Gets or sets the FilterText property.
        /// </summary>
        public string FilterText
        {
            get { return (string)this.GetValue(PropertyGridPresenter.FilterTextProperty); }
            set { this.SetValue(PropertyGridPresenter.FilterTextProperty, value); }
        }

        /// <summary>
        /// Filtering pipeline: raise the cancelable Filtering event, commit any pending edit, swap
        /// the search descriptor, rebuild with regrouping, then raise Filtered. Nothing happens
        /// when the presenter has no parent grid.
        /// </summary>
        private static void OnFilterTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            PropertyGridPresenter presenter = sender as PropertyGridPresenter;

            if (presenter != null && presenter.ParentPropertyGrid != null)
            {
                string filterText = (string)args.NewValue;

                PropertyGridFilteringEventArgs eventArgs = new PropertyGridFilteringEventArgs(filterText);
                presenter.ParentPropertyGrid.OnFiltering(eventArgs);

                // A handler that sets Cancel leaves the current content and descriptor unchanged,
                // and Filtered is not raised.
                if (!eventArgs.Cancel)
                {
                    presenter.ParentPropertyGrid.CommitEditIfNeeded();
                    // With nested or custom search, matching is delegated to the collection
                    // through SearchString, and the presenter keeps only definitions whose
                    // IsFiltered flag is true.
                    if (presenter.ParentPropertyGrid != null && (presenter.ParentPropertyGrid.SearchInNestedProperties || presenter.ParentPropertyGrid.EnableCustomFiltering))
                    {
                        presenter.PropertyDefinitions.SearchString = filterText;
                        // Its Value is true rather than an empty string, and that is what
                        // RetrieveNestedPropertyDefinitions checks to expand every nested level
                        // while searching.
                        presenter.SearchAsYouTypeFilterDescriptor = new FilterDescriptor() { Member = "IsFiltered", Operator = FilterOperator.IsEqualTo, Value = true };
                    }
                    else
                    {
                        // Plain search: keep definitions whose DisplayName contains the text, for
                        // example "Wid" keeps "Width".
                        presenter.SearchAsYouTypeFilterDescriptor = new FilterDescriptor() { Member = "DisplayName", Operator = FilterOperator.Contains, Value = filterText };
                    }

                    // Groups are rebuilt as well (true) because filtering can empty a group or
                    // refill it.
                    presenter.UpdateContent(true);
                    presenter.ParentPropertyGrid.OnFiltered(new EventArgs());
                }
            }
        }

        #endregion
        
        /// <summary>
        /// The groups built by the last grouped rebuild in hierarchical mode; it is null until the
        /// first such rebuild.
        /// </summary>
        internal List<GroupDefinition> GroupList { get; private set; }

        void OnGroupsSourceCollectionItemChanged(object sender, ItemChangedEventArgs<GroupDefinition> e)
        {
            this.UpdateGroupedContent();
        }
        
        /// <summary>
        /// Found through ParentOfType on every access rather than cached, so callers recheck it for
        /// null, even within one method.
        /// </summary>
        internal RadPropertyGrid ParentPropertyGrid
        {
            get 
            { 
                return this.ParentOfType<RadPropertyGrid>();
            }
        }

        /// <summary>
        /// Rebuilds grouped content from the parent grid's own group collection instead of
        /// GroupList; it does nothing without a parent or a group collection.
        /// </summary>
        internal void UpdateGroupedContent()
        {
            if (this.ParentPropertyGrid != null && this.ParentPropertyGrid.GroupsSourceCollection != null)
            {
                this.ParentPropertyGrid.InvalidateContentIdexedList();
                this.Content = this.GetGroupedContent(this.ParentPropertyGrid.GroupsSourceCollection);
            }
        }

        /// <summary>
        /// Main rebuild entry point; shouldUpdateGroups decides whether GroupList is regrouped from
        /// the current definitions or reused as it is.
        /// </summary>
        internal void UpdateContent(bool shouldUpdateGroups)
        {
            if (this.ParentPropertyGrid != null)
            {
                this.ParentPropertyGrid.InvalidateContentIdexedList();
            }

            // Hierarchical mode adds grouping and nested-property expansion; the else branch below
            // yields only the sorted, filtered top-level list.
            if (this.RenderMode == RenderMode.Hierarchical)
            {
                if (this.IsGrouped)
                {
                    // Definitions are grouped by GroupName after sorting and filtering, so each
                    // group keeps the OrderIndex/DisplayName order, and a group whose definitions
                    // are all filtered out disappears.
                    if (shouldUpdateGroups && this.PropertyDefinitions != null)
                    {
                        var newPropertyGroupDefinitions = 
                            ProcessPropertyDefinitionCollection(this.PropertyDefinitions).GroupBy(p => p.GroupName);

                        // The subscription is dropped and taken again around the reassignment of
                        // GroupList, so exactly one token is held after a regroup.
                        this.ClearSubscriptions();
                        this.GroupList = newPropertyGroupDefinitions.Select(g => new GroupDefinition(g.Key, g)).ToList();
                        this.GenerateSubscriptions();
                    }

                    // When shouldUpdateGroups is false, the existing GroupList is presented again;
                    // this keeps each group's IsExpanded state.
                    this.Content = this.GetGroupedContent(this.GroupList);                    
                }
                else if (this.PropertyDefinitions != null)
                {
                    // Ungrouped hierarchical content: the top-level definitions, each expanded
                    // definition followed by its nested definitions.
                    this.Content = this.RetrieveNestedPropertyDefinitions(ProcessPropertyDefinitionCollection(this.PropertyDefinitions));
                }
                
                // Deferred through the dispatcher, so the command provider receives the new
                // Content list and groups are synchronized only after this update has finished.
                // The parent is checked again because the presenter may have left the grid by
                // then.
                this.Dispatcher.BeginInvoke(new Action(() => 
                    {
                        if (this.ParentPropertyGrid != null)
                        {
                            if (this.ParentPropertyGrid.CommandProvider is PropertyGridCommandProvider)
                            {
                                (this.ParentPropertyGrid.CommandProvider as PropertyGridCommandProvider).UpdateSourceList(this.Content as IEnumerable<object>);
                            }

                            if (this.IsGrouped)
                            {
                                this.ParentPropertyGrid.SynchronizeGroupDefinitions(this.GroupList, shouldUpdateGroups);
                            }
                        }
                    }));
            }
            else
            {
                // Flat mode never expands nested properties; it shows only the sorted and filtered
                // definitions.
                if (this.PropertyDefinitions != null)
                {
                    this.Content = this.ProcessPropertyDefinitionCollection(this.PropertyDefinitions);
                }
            }
        }

        /// <summary>
        /// Builds the list of items: each group header, then, when the group is expanded, its
        /// flattened definitions. For example, expanded A with definitions x and y, and collapsed
        /// B, give [A, x, y, B]. A null group list yields an empty list.
        /// </summary>
        object GetGroupedContent(IList<GroupDefinition> groups)
        {
            List<object> content = new List<object>();

            if (groups == null)
            {
                return content;
            }

            foreach (GroupDefinition groupDefinition in groups)
            {
                if (this.ParentPropertyGrid != null)
                {
                    // If GroupStyle was set locally to null, the grid's DefaultGroupStyle is used;
                    // in any other case GroupStyle itself is assigned, even when it is null.
                    if (this.ParentPropertyGrid.GroupStyle == null && this.ParentPropertyGrid.ReadLocalValue(RadPropertyGrid.GroupStyleProperty) != DependencyProperty.UnsetValue)
                    {
                        groupDefinition.GroupContainerStyle = this.ParentPropertyGrid.DefaultGroupStyle;
                    }
                    else
                    {
                        groupDefinition.GroupContainerStyle = this.ParentPropertyGrid.GroupStyle;
                    }

                    // The style selector can still replace the style chosen above.
                    this.TrySetStyleFromStyleSelector(groupDefinition);
                }

                // A collapsed group contributes only its header.
                if (groupDefinition.IsExpanded)
                {
                    content.Add(groupDefinition);
                    content.AddRange(this.RetrieveNestedPropertyDefinitions(ProcessPropertyDefinitionCollection(groupDefinition.Elements)));
                }
                else
                {
                    content.Add(groupDefinition);
                }
            }

            return content;
        }

        /// <summary>
        /// Applies the grid's GroupStyleSelector only when GroupStyle has no local value. The
        /// selected style is based on GroupStyle; a null result leaves the earlier style in place.
        /// </summary>
        void TrySetStyleFromStyleSelector(GroupDefinition groupDefinition)
        {
            if (this.ParentPropertyGrid.GroupStyleSelector != null && this.ParentPropertyGrid.ReadLocalValue(RadPropertyGrid.GroupStyleProperty) == DependencyProperty.UnsetValue)
            {
                Style style = this.ParentPropertyGrid.GroupStyleSelector.SelectStyle(groupDefinition, null);
                if (style != null)
                {
                    // A sealed style cannot be changed, so its setters are copied into a new style
                    // that can take BasedOn.
                    if (style.IsSealed)
                    {
                        Style clonedOf = this.ParentPropertyGrid.CloneStyleSetters(style);
                        clonedOf.BasedOn = this.ParentPropertyGrid.GroupStyle;

                        groupDefinition.GroupContainerStyle = clonedOf;
                    }
                    else
                    {
                        style.BasedOn = this.ParentPropertyGrid.GroupStyle;
                        groupDefinition.GroupContainerStyle = style;
                    }
                }
            }
        }

        #region RenderMode

        /// <summary>
        /// RenderMode Dependency Property
        /// </summary>
        public static readonly DependencyProperty RenderModeProperty =
            DependencyProperty.Register("RenderMode", typeof(RenderMode), typeof(PropertyGridPresenter), new PropertyMetadata(Telerik.Windows.Controls.Data.PropertyGrid.RenderMode.Hierarchical));

        /// <summary>
        /// Gets or sets the RenderMode property.
        /// </summary>
        public RenderMode RenderMode
        {
            get { return (RenderMode)this.GetValue(PropertyGridPresenter.RenderModeProperty); }
            set { this.SetValue(PropertyGridPresenter.RenderModeProperty, value); }
        }

        #endregion

        #region IsGrouped

        /// <summary>
        /// IsGrouped Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsGroupedProperty =
            DependencyProperty.Register("IsGrouped", typeof(bool), typeof(PropertyGridPresenter), new PropertyMetadata(OnIsGroupedPropertyChanged));

        /// <summary>
        /// Gets or sets the IsGrouped property.
        /// </summary>
        public bool IsGrouped
        {
            get { return (bool)this.GetValue(PropertyGridPresenter.IsGroupedProperty); }
            set { this.SetValue(PropertyGridPresenter.IsGroupedProperty, value); }
        }

        #endregion

        /// <summary>
        /// Flattens nested properties depth-first when NestedPropertiesVisibility is Visible;
        /// otherwise the input is returned unchanged. Each nested level is sorted and filtered
        /// again through ProcessPropertyDefinitionCollection.
        /// </summary>
        IEnumerable<PropertyDefinition> RetrieveNestedPropertyDefinitions(IEnumerable<PropertyDefinition> propertyDefinitions)
        {
            if (this.ParentPropertyGrid != null && this.ParentPropertyGrid.NestedPropertiesVisibility == NestedPropertiesVisibility.Visible)
            {
                List<PropertyDefinition> retrievedPropertyList = new List<PropertyDefinition>();

                foreach (PropertyDefinition propertyDefinition in propertyDefinitions)
                {
                    if (propertyDefinition.NestedProperties.Count > 0)
                    {
                        // Children are expanded when the parent is expanded, or when nested search
                        // is on and the search value is neither null nor empty; the second case
                        // covers the true value set for nested or custom search.
                        if (propertyDefinition.IsExpanded || (this.ParentPropertyGrid.SearchInNestedProperties && this.SearchAsYouTypeFilterDescriptor.Value != null && !this.SearchAsYouTypeFilterDescriptor.Value.Equals(string.Empty)))
                        {
                            retrievedPropertyList.Add(propertyDefinition);
                            retrievedPropertyList.AddRange(this.RetrieveNestedPropertyDefinitions(ProcessPropertyDefinitionCollection(propertyDefinition.NestedProperties)));
                        }
                        else retrievedPropertyList.Add(propertyDefinition);
                    }
                    else retrievedPropertyList.Add(propertyDefinition);
                }

                return retrievedPropertyList;
            }

            return propertyDefinitions;
        }

        /// <summary>
        /// Returns a new materialized collection: the input sorted by OrderIndex, then DisplayName,
        /// and filtered by the search descriptor and a visibility rule.
        /// </summary>
        IEnumerable<PropertyDefinition> ProcessPropertyDefinitionCollection(IEnumerable<PropertyDefinition> propertyDefinitions)
        {
            IQueryable<PropertyDefinition> processedPropertyList = propertyDefinitions.AsQueryable();

            // DisplayName is a secondary key: it only orders definitions that share an OrderIndex.
            var sortDescriptorList = new SortDescriptorCollection();
            sortDescriptorList.Add(new SortDescriptor() { Member = "OrderIndex" });
            sortDescriptorList.Add(new SortDescriptor() { Member = "DisplayName" });

            var sortQueryableCollection = processedPropertyList.Sort(sortDescriptorList);

            var filteringDescriptorCollection = new CompositeFilterDescriptorCollection();
            filteringDescriptorCollection.Add(this.SearchAsYouTypeFilterDescriptor);
            // Keeps top-level definitions and children of expanded parents, and in both cases only
            // when Visibility is Visible.
            filteringDescriptorCollection.Add(new FilterDescriptor<PropertyDefinition>() { FilteringExpression = (p => (p.ParentProperty == null || (p.ParentProperty != null && p.ParentProperty.IsExpanded)) && p.Visibility == Visibility.Visible) });

            var filterQueryableCollection = sortQueryableCollection.Where(filteringDescriptorCollection).Cast<PropertyDefinition>();

            // Copying the query into a collection runs it once, so later enumeration does not sort
            // and filter again.
            return new ObservableCollection<PropertyDefinition>(filterQueryableCollection);
        }

        #region PropertyDefinitions

        /// <summary>
        /// PropertyDefinitions Dependency Property
        /// </summary>
        public static readonly DependencyProperty PropertyDefinitionsProperty =
            DependencyProperty.Register("PropertyDefinitions", typeof(PropertyDefinitionCollection), typeof(PropertyGridPresenter), new PropertyMetadata(OnPropertyDefinitionsPropertyChanged));

        /// <summary>
        /// Gets or sets the PropertyDefinitions property.
        /// </summary>
        public PropertyDefinitionCollection PropertyDefinitions
        {
            // A locally set collection takes precedence; otherwise the parent grid's definitions
            // are used, and null is returned when there is neither.
            get
            {
                PropertyDefinitionCollection properties = (PropertyDefinitionCollection)this.GetValue(PropertyGridPresenter.PropertyDefinitionsProperty);

                // A null local value is not final, because the grid's collection is used in its
                // place.
                if (properties == null)
                {
                    if (this.ParentPropertyGrid == null)
                    {
                        return null;
                    }

                    properties = this.ParentPropertyGrid.PropertyDefinitions;
                }

                return properties; 
            }
            set { this.SetValue(PropertyGridPresenter.PropertyDefinitionsProperty, value); }
        }

        /// <summary>
        /// Any new collection triggers a full rebuild that includes regrouping.
        /// </summary>
        private static void OnPropertyDefinitionsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            PropertyGridPresenter presenter = sender as PropertyGridPresenter;
            if (presenter == null)
            {
                return;
            }

            presenter.UpdateContent(true);
        }

        #endregion

        #region SearchInNestedProperties

        /// <summary>
        /// SearchInNestedProperties Dependency Property
        /// </summary>
        public static readonly DependencyProperty SearchInNestedPropertiesProperty =
            DependencyProperty.Register("SearchInNestedProperties", typeof(bool), typeof(PropertyGridPresenter), new PropertyMetadata(OnSearchInNestedPropertiesChanged));

        /// <summary>
        /// Gets or sets the SearchInNestedProperties property.
        /// </summary>
        public bool SearchInNestedProperties
        {
            get { return (bool)this.GetValue(PropertyGridPresenter.SearchInNestedPropertiesProperty); }
            set { this.SetValue(PropertyGridPresenter.SearchInNestedPropertiesProperty, value); }
        }

        /// <summary>
        /// Rebuilds without regrouping (false), so the existing groups and their expansion states
        /// are kept.
        /// </summary>
        private static void OnSearchInNestedPropertiesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            PropertyGridPresenter gridPresenter = sender as PropertyGridPresenter;

            gridPresenter.UpdateContent(false);
        }

        #endregion

        /// <summary>
        /// Removes the local value, so the property returns to its default of null.
        /// </summary>
        internal void ClearSelectedPropertyDefinition()
        {
            this.ClearValue(PropertyGridPresenter.SelectedPropertyDefinitionProperty);
        }
    }
}
