namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Telerik.Windows.Controls.Data.PropertyGrid;
    using Telerik.Windows.Data;

    /// <summary>
    /// Shows the properties of <see cref="Item"/> as <see cref="PropertyDefinitions"/>, generated
    /// from the item's browsable properties (unless <see cref="AutoGeneratePropertyDefinitions"/> is
    /// off), each edited by an editor that fits its type.
    /// </summary>
    [TelerikToolboxCategory("Data")]
    public class RadPropertyGrid : Control
    {
        public static readonly DependencyProperty ItemProperty = Register("Item", typeof(object), null, OnItemChanged);
        public static readonly DependencyProperty AutoGeneratePropertyDefinitionsProperty = Register("AutoGeneratePropertyDefinitions", typeof(bool), true, OnItemChanged);
        public static readonly DependencyProperty AutoGenerateBindingPathsProperty = Register("AutoGenerateBindingPaths", typeof(bool), true);
        public static readonly DependencyProperty SearchInNestedPropertiesProperty = Register("SearchInNestedProperties", typeof(bool), false);
        public static readonly DependencyProperty EnableCustomFilteringProperty = Register("EnableCustomFiltering", typeof(bool), false);
        public static readonly DependencyProperty NestedPropertiesVisibilityProperty = Register("NestedPropertiesVisibility", typeof(NestedPropertiesVisibility), NestedPropertiesVisibility.Collapsed);
        public static readonly DependencyProperty GroupStyleProperty = Register("GroupStyle", typeof(Style), null);
        public static readonly DependencyProperty GroupStyleSelectorProperty = Register("GroupStyleSelector", typeof(StyleSelector), null);
        public static readonly DependencyProperty DescriptionPanelVisibilityProperty = Register("DescriptionPanelVisibility", typeof(Visibility), Visibility.Visible);

        private readonly PropertyDefinitionCollection propertyDefinitions = new PropertyDefinitionCollection();

        public RadPropertyGrid()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadPropertyGrid));
            this.propertyDefinitions.SetParentPropertyGrid(this);
            this.SelectedPropertyDefinitions = new ObservableCollection<PropertyDefinition>();
            this.SelectedPropertyDefinitions.CollectionChanged += (sender, e) => this.OnSelectionChanged();
            this.GroupsSourceCollection = new ObservableItemCollection<GroupDefinition>();
            this.CommandProvider = new PropertyGridCommandProvider();
            this.CollectionChangedSubscriptions = new Dictionary<PropertyDefinitionCollection, WeakEvent.WeakEventToken<NotifyCollectionChangedEventArgs>>();
            this.ItemChangedSubscriptions = new Dictionary<PropertyDefinitionCollection, WeakEvent.WeakEventToken<ItemChangedEventArgs<PropertyDefinition>>>();
        }

        /// <summary>
        /// Raised for each generated definition; setting Cancel leaves it out.
        /// </summary>
        public event EventHandler<AutoGeneratingPropertyDefinitionEventArgs> AutoGeneratingPropertyDefinition;

        public event EventHandler<PropertyGridFilteringEventArgs> FilteringProperties;

        public event EventHandler<EventArgs> PropertiesFiltered;

        /// <summary>
        /// Raised when the selected property definitions change.
        /// </summary>
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public static readonly RoutedEvent GroupedEvent =
            EventManager.RegisterRoutedEvent("Grouped", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadPropertyGrid));

        /// <summary>
        /// Raised when the properties were grouped anew (the groups shown were replaced).
        /// </summary>
        public event RadRoutedEventHandler Grouped
        {
            add { this.AddHandler(GroupedEvent, value); }
            remove { this.RemoveHandler(GroupedEvent, value); }
        }

        private void OnSelectionChanged()
        {
            EventHandler<SelectionChangeEventArgs> handler = this.SelectionChanged;
            if (handler != null)
            {
                handler(this, new SelectionChangeEventArgs());
            }
        }

        public object Item { get { return this.GetValue(ItemProperty); } set { this.SetValue(ItemProperty, value); } }
        public bool AutoGeneratePropertyDefinitions { get { return (bool)this.GetValue(AutoGeneratePropertyDefinitionsProperty); } set { this.SetValue(AutoGeneratePropertyDefinitionsProperty, value); } }
        public bool AutoGenerateBindingPaths { get { return (bool)this.GetValue(AutoGenerateBindingPathsProperty); } set { this.SetValue(AutoGenerateBindingPathsProperty, value); } }
        public bool SearchInNestedProperties { get { return (bool)this.GetValue(SearchInNestedPropertiesProperty); } set { this.SetValue(SearchInNestedPropertiesProperty, value); } }
        public bool EnableCustomFiltering { get { return (bool)this.GetValue(EnableCustomFilteringProperty); } set { this.SetValue(EnableCustomFilteringProperty, value); } }
        public NestedPropertiesVisibility NestedPropertiesVisibility { get { return (NestedPropertiesVisibility)this.GetValue(NestedPropertiesVisibilityProperty); } set { this.SetValue(NestedPropertiesVisibilityProperty, value); } }
        public Style GroupStyle { get { return (Style)this.GetValue(GroupStyleProperty); } set { this.SetValue(GroupStyleProperty, value); } }
        public StyleSelector GroupStyleSelector { get { return (StyleSelector)this.GetValue(GroupStyleSelectorProperty); } set { this.SetValue(GroupStyleSelectorProperty, value); } }
        public Visibility DescriptionPanelVisibility { get { return (Visibility)this.GetValue(DescriptionPanelVisibilityProperty); } set { this.SetValue(DescriptionPanelVisibilityProperty, value); } }

        public PropertyDefinitionCollection PropertyDefinitions
        {
            get { return this.propertyDefinitions; }
        }

        public ObservableCollection<PropertyDefinition> SelectedPropertyDefinitions { get; private set; }

        /// <summary>
        /// The groups shown when the properties are grouped by their GroupName.
        /// </summary>
        public ObservableItemCollection<GroupDefinition> GroupsSourceCollection { get; private set; }

        /// <summary>
        /// The group style used when GroupStyle is set to null explicitly.
        /// </summary>
        public Style DefaultGroupStyle { get; set; }

        /// <summary>
        /// The property set shown when the grid edits several items at once; null for one item.
        /// </summary>
        public PropertySetViewModel PropertySetViewModel { get; internal set; }

        public object CommandProvider { get; set; }

        internal Dictionary<PropertyDefinitionCollection, WeakEvent.WeakEventToken<NotifyCollectionChangedEventArgs>> CollectionChangedSubscriptions { get; private set; }

        internal Dictionary<PropertyDefinitionCollection, WeakEvent.WeakEventToken<ItemChangedEventArgs<PropertyDefinition>>> ItemChangedSubscriptions { get; private set; }

        /// <summary>
        /// True, with the item type, for an indexer (a property that takes index parameters).
        /// </summary>
        internal static bool TryGetIndexedPropertyType(PropertyInfo propertyInfo, out Type itemType)
        {
            itemType = null;
            if (propertyInfo == null || propertyInfo.GetIndexParameters().Length == 0)
            {
                return false;
            }

            itemType = propertyInfo.PropertyType;
            return true;
        }

        internal void OnFiltering(PropertyGridFilteringEventArgs e)
        {
            EventHandler<PropertyGridFilteringEventArgs> handler = this.FilteringProperties;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void OnFiltered(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.PropertiesFiltered;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Writes the value being typed in an editor of this grid back to its property.
        /// </summary>
        internal void CommitEditIfNeeded()
        {
            DependencyObject focused = Keyboard.FocusedElement as DependencyObject;
            if (focused == null || !this.IsAncestorOf(focused))
            {
                return;
            }

            TextBox textBox = focused as TextBox;
            BindingExpression expression = textBox != null ? textBox.GetBindingExpression(TextBox.TextProperty) : null;
            if (expression != null)
            {
                expression.UpdateSource();
            }
        }

        /// <summary>
        /// Called when the shown definitions change; the grid keeps no list of them by index.
        /// </summary>
        internal void InvalidateContentIdexedList()
        {
        }

        /// <summary>
        /// Makes <see cref="GroupsSourceCollection"/> hold the given groups; a group that was there
        /// before keeps its expanded state.
        /// </summary>
        internal void SynchronizeGroupDefinitions(List<GroupDefinition> groups, bool shouldUpdateGroups)
        {
            if (!shouldUpdateGroups || groups == null)
            {
                return;
            }

            foreach (GroupDefinition group in groups)
            {
                GroupDefinition previous = this.GroupsSourceCollection.FirstOrDefault(g => g.Name == group.Name);
                if (previous != null)
                {
                    group.IsExpanded = previous.IsExpanded;
                }
            }

            this.GroupsSourceCollection.Clear();
            foreach (GroupDefinition group in groups)
            {
                this.GroupsSourceCollection.Add(group);
            }

            this.RaiseEvent(new RadRoutedEventArgs(GroupedEvent, this));
        }

        internal Style CloneStyleSetters(Style style)
        {
            Style clone = new Style(style.TargetType);
            foreach (SetterBase setter in style.Setters)
            {
                Setter plain = setter as Setter;
                clone.Setters.Add(plain != null ? new Setter(plain.Property, plain.Value, plain.TargetName) : setter);
            }
            return clone;
        }

        private void GeneratePropertyDefinitions()
        {
            this.PropertyDefinitions.Clear();
            object item = this.Item;
            if (item != null && this.AutoGeneratePropertyDefinitions)
            {
                this.AddPropertyDefinitions(item);
            }

            foreach (PropertyGridPresenter presenter in this.ChildrenOfType<PropertyGridPresenter>())
            {
                presenter.UpdateContent(true);
            }
        }

        private void AddPropertyDefinitions(object item)
        {
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>().Where(d => d.IsBrowsable))
            {
                PropertyDefinition definition = PropertyDefinition.FromDescriptor(descriptor);
                AutoGeneratingPropertyDefinitionEventArgs args = new AutoGeneratingPropertyDefinitionEventArgs(definition);
                EventHandler<AutoGeneratingPropertyDefinitionEventArgs> handler = this.AutoGeneratingPropertyDefinition;
                if (handler != null)
                {
                    handler(this, args);
                }
                if (!args.Cancel)
                {
                    this.PropertyDefinitions.Add(args.PropertyDefinition);
                }
            }
        }

        private static void OnItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadPropertyGrid)d).GeneratePropertyDefinitions();
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue, PropertyChangedCallback callback = null)
        {
            return DependencyProperty.Register(name, type, typeof(RadPropertyGrid), new PropertyMetadata(defaultValue, callback));
        }
    }
}
