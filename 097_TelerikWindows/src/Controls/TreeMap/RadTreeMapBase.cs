/*
 * Base control for a tree map that holds its data-related read-only properties, tracks the item
 * under the mouse, manages item selection and drives one shared tooltip. Mouse moves hit-test the
 * control, pass the topmost item to the tooltip logic and, when hover is enabled, move the hovered
 * flag onto that item. Selection requests go through ChangeSelection, which picks single or
 * multiple handling and raises a cancellable tunnelling preview event. It then updates the
 * container flags and the SelectedItemsInternal list, republishes SelectedItems and raises the
 * bubbling changed event with the same arguments. Tooltips share one RadToolTip and one
 * DispatcherTimer, whose Tick handler is swapped between an initial-delay phase, a show-duration
 * phase and a between-show phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Data;
using System.Windows.Threading;
using System.ComponentModel;

namespace Telerik.Windows.Controls.TreeMap
{
    /// <summary>
    /// Its only constructor is internal, so derived controls must have access to internal members.
    /// They supply extra layout strategies by overriding GetDefinitionLayoutStrategies and publish
    /// their data through SetDataView and DataMappingSelector.
    /// </summary>
    public abstract class RadTreeMapBase : Control, ISupportInitialize
    {
        /// <summary>
        /// Represents the Mappings backing store. 
        /// </summary>
        public static readonly DependencyProperty MappingsProperty;

        /// <summary>
        /// Represents the LayoutStrategies store.
        /// </summary>
        public static readonly DependencyProperty LayoutStrategiesProperty;

        /// <summary>
        /// Represents the DataView backing store.
        /// </summary>
        public static readonly DependencyProperty DataViewProperty;

        /// <summary>
        /// Represent the DataMappingSelector backing store.
        /// </summary>
        public static readonly DependencyProperty DataMappingSelectorProperty;

        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty;

        /// <summary>
        /// Identifies the ItemTemplateSelector dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateSelectorProperty;

        /// <summary>
        /// Identifies the LayoutStrategy dependency property.
        /// </summary>
        public static readonly DependencyProperty LayoutStrategyProperty;

        /// <summary>
        /// Identifies the IsHoverEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHoverEnabledProperty;

        /// <summary>
        /// Represents the read only property Mappings store.
        /// </summary>
        private static readonly DependencyPropertyKey MappingsPropertyKey;

        /// <summary>
        /// Represents the layout strategies read only property store.
        /// </summary>
        private static readonly DependencyPropertyKey LayoutStrategiesPropertyKey;

        /// <summary>
        /// Represents the DataView read only property store.
        /// </summary>
        private static readonly DependencyPropertyKey DataViewPropertyKey;

        /// <summary>
        /// Represent the DataMappingSelector read only property store.
        /// </summary>
        private static readonly DependencyPropertyKey DataMappingSelectorPropertyKey;

        /// <summary>
        /// Item whose IsHovered flag is currently set, or null. Only UnhoverCurrentElement and
        /// SetCurrentHoverElement change it.
        /// </summary>
        private RadTreeMapItem currentHoveredElement;
        /// <summary>
        /// Cache for RootItem, filled on first successful lookup and not reset anywhere here.
        /// </summary>
        private RadTreeMapItem rootItem;

        /// <summary>
        /// Identifies the PreviewSelectionChanged routed event.
        /// </summary>
        public static readonly RoutedEvent PreviewSelectionChangedEvent;

        /// <summary>
        /// Identifies the SelectionChanged routed event.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent;

        /// <summary>
        /// Identifies the SelectedItem dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty;

        /// <summary>
        /// Identifies the SelectedItems dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty;

        /// <summary>
        /// Identifies the SelectedValue dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty;

        /// <summary>
        /// Identifies the SelectedValuePath dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedValuePathProperty;

        /// <summary>
        /// Identifies the IsSelectionEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectionEnabledProperty;

        /// <summary>
        /// Identifies the SelectionMode dependency property. 
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty;

        /// <summary>
        /// Live list of selected data objects in the order they were added. SelectedItems only ever
        /// holds read-only wrappers over this same list. A new wrapper instance is set after each
        /// change, so the property value itself changes and bindings see it.
        /// </summary>
        internal List<object> SelectedItemsInternal;

        private static readonly DependencyPropertyKey SelectedItemPropertyKey;
        private static readonly DependencyPropertyKey SelectedItemsPropertyKey;

        /// <summary>
        /// Read-only properties are registered through their keys first, and the public
        /// DependencyProperty fields are taken from those keys at the end of this block. The public
        /// fields for those properties stay null until that point.
        /// </summary>
        static RadTreeMapBase()
        {
            ItemsSourceProperty = DependencyProperty.Register(
                "ItemsSource",
                typeof(IEnumerable),
                typeof(RadTreeMapBase),
                new PropertyMetadata(OnItemsSourceChanged));

            ItemTemplateSelectorProperty = DependencyProperty.Register(
                "ItemTemplateSelector",
                typeof(DataTemplateSelector),
                typeof(RadTreeMapBase),
                new PropertyMetadata());

            LayoutStrategyProperty = DependencyProperty.Register(
                "LayoutStrategy",
                typeof(LayoutStrategyBase),
                typeof(RadTreeMapBase),
                new PropertyMetadata(OnLayoutStrategyChanged));

            // Hover highlighting is off by default; OnIsHoverEnabledChanged only reacts when it is
            // switched off.
            IsHoverEnabledProperty = DependencyProperty.Register(
                "IsHoverEnabled",
                typeof(bool),
                typeof(RadTreeMapBase),
                new PropertyMetadata(false, OnIsHoverEnabledChanged));

            MappingsPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
                "Mappings",
                typeof(IEnumerable<ObjectMappingBase>),
                typeof(RadTreeMapBase),
                new PropertyMetadata());

            LayoutStrategiesPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
                "LayoutStrategies",
                typeof(IEnumerable<LayoutStrategyBase>),
                typeof(RadTreeMapBase),
                new PropertyMetadata());

            DataViewPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
                "DataView", typeof(IEnumerable), typeof(RadTreeMapBase), new PropertyMetadata());

            DataMappingSelectorPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
                "DataMappingSelector",
                typeof(DataMappingSelector),
                typeof(RadTreeMapBase),
                new PropertyMetadata());

            // The preview event tunnels and is raised before any selection state changes, so a
            // handler can cancel through e.Cancel. SetSelection then reuses the same argument
            // object for the bubbling event below.
            PreviewSelectionChangedEvent =
                EventManager.RegisterRoutedEvent(
                "PreviewSelectionChanged",
                RoutingStrategy.Tunnel,
                typeof(SelectionChangedRoutedEventHandler),
                typeof(RadTreeMapBase));

            SelectionChangedEvent =
                EventManager.RegisterRoutedEvent(
                "SelectionChanged",
                RoutingStrategy.Bubble,
                typeof(SelectionChangedRoutedEventHandler),
                typeof(RadTreeMapBase));

            // No change callback is registered, so setting SelectedValue from outside does not
            // change the selection. UpdateSelectedValue overwrites it on the next selection change
            // or SelectedValuePath change.
            SelectedValueProperty = DependencyProperty.Register(
               "SelectedValue",
               typeof(object),
               typeof(RadTreeMapBase),
               new PropertyMetadata());

            SelectedValuePathProperty = DependencyProperty.Register(
                "SelectedValuePath",
                typeof(string),
                typeof(RadTreeMapBase),
                new PropertyMetadata(null, OnSelectedValuePathChanged));

            // Selection is off by default, and items get the hand cursor only once it is switched
            // on.
            IsSelectionEnabledProperty = DependencyProperty.Register(
                "IsSelectionEnabled",
                typeof(bool),
                typeof(RadTreeMapBase),
                new PropertyMetadata(false, OnIsSelectionEnabledChanged));

            // Single is the default. Switching to Single with two or more tracked containers trims
            // the selection in OnSelectionModeChanged.
            SelectionModeProperty = DependencyProperty.Register(
                "SelectionMode",
                typeof(SelectionMode),
                typeof(RadTreeMapBase),
                new PropertyMetadata(SelectionMode.Single, OnSelectionModeChanged));

            SelectedItemPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
                "SelectedItem",
                typeof(object),
                typeof(RadTreeMapBase),
                new PropertyMetadata());

            SelectedItemsPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
                "SelectedItems",
                typeof(IList),
                typeof(RadTreeMapBase),
                new PropertyMetadata());

            MappingsProperty = MappingsPropertyKey.DependencyProperty;
            LayoutStrategiesProperty = LayoutStrategiesPropertyKey.DependencyProperty;
            DataViewProperty = DataViewPropertyKey.DependencyProperty;
            DataMappingSelectorProperty = DataMappingSelectorPropertyKey.DependencyProperty;

            SelectedItemProperty = SelectedItemPropertyKey.DependencyProperty;
            SelectedItemsProperty = SelectedItemsPropertyKey.DependencyProperty;
        }

        #region Fields

        private List<RadTreeMapItem> currentSelectedElements = new List<RadTreeMapItem>();

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="RadTreeMapBase"/> class.
        /// </summary>
        internal RadTreeMapBase()
        {
            // Creates the timer and shared tooltip that the mouse handlers use without null
            // checks, so this must run before any mouse event arrives.
            this.SetUpTooltips();

            this.SelectedItemsInternal = new List<object>();
            // SelectedItems starts as an empty read-only view, so callers do not see null after
            // construction.
            this.SetSelectedItems(new ReadOnlyCollection<object>(this.SelectedItemsInternal));
        }

        /// <summary>
        /// Gets the DataView used by the RadTreeMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public IEnumerable DataView
        {
            get
            {
                return (IEnumerable)this.GetValue(DataViewProperty);
            }
        }

        /// <summary>
        /// Gets or sets an IEnumerable that will be used to generate the items in the chart.
        /// </summary>
        /// <remarks>
        /// The ItemsSource will give data to the mapping rules.
        /// The rules will generate corresponding mapping items.
        /// The mapping items will be passed to the layout strategies and converted to more detailed mapping items.
        /// The new mapping items will be used to proccess the result.
        /// </remarks>
        [Description("Gets or sets the items source.")]
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(RadTreeMapBase.ItemsSourceProperty);
            }
            set
            {
                this.SetValue(RadTreeMapBase.ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the current layout strategy.
        /// </summary>
        [Description("Gets or sets the layout strategy.")]
        public LayoutStrategyBase LayoutStrategy
        {
            get
            {
                return (LayoutStrategyBase)this.GetValue(RadTreeMapBase.LayoutStrategyProperty);
            }
            set
            {
                this.SetValue(RadTreeMapBase.LayoutStrategyProperty, value);
            }
        }

        /// <summary>
        /// Gets the mappings that will be used while generating items.
        /// </summary>        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<ObjectMappingBase> Mappings
        {
            get
            {
                return (IEnumerable<ObjectMappingBase>)this.GetValue(RadTreeMapBase.MappingsProperty);
            }
        }

        /// <summary>
        /// Gets or sets a value that identifies the template selection logic.
        /// </summary>
        [Description("Gets or sets the custom logic for choosing a template used to display each item.")]
        public DataTemplateSelector ItemTemplateSelector
        {
            get
            {
                return (DataTemplateSelector)this.GetValue(RadTreeMapBase.ItemTemplateSelectorProperty);
            }
            set
            {
                this.SetValue(RadTreeMapBase.ItemTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets the current DataMappingSelector
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DataMappingSelector DataMappingSelector
        {
            get
            {
                return (DataMappingSelector)this.GetValue(RadTreeMapBase.DataMappingSelectorProperty);
            }
            // Only derived classes can assign it; the setter writes through the read-only key.
            protected set
            {
                this.SetValue(RadTreeMapBase.DataMappingSelectorPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets all the layout strategies.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<LayoutStrategyBase> LayoutStrategies
        {
            get
            {
                return (IEnumerable<LayoutStrategyBase>)this.GetValue(LayoutStrategiesProperty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if hover is enabled.
        /// </summary>
        [Description("Gets or sets a value indicating if hover is enabled.")]
        public bool IsHoverEnabled
        {
            get
            {
                return (bool)this.GetValue(RadTreeMapBase.IsHoverEnabledProperty);
            }
            set
            {
                this.SetValue(RadTreeMapBase.IsHoverEnabledProperty, value);
            }
        }

        internal Telerik.Windows.Data.DataItemCollection DataItems
        {
            get;
            set;
        }

        internal RadTreeMapItem RootItem
        {
            get
            {
                // A null search result is not cached, so the visual-tree search repeats on each
                // access until the template has produced an item.
                if (this.rootItem == null)
                {
                    this.rootItem = (RadTreeMapItem)this.FindChildByType<RadTreeMapItem>();
                }
                return this.rootItem;
            }
        }
        
        internal void SetMappings(IEnumerable<ObjectMappingBase> collection)
        {
            this.SetValue(RadTreeMapBase.MappingsPropertyKey, collection);
        }

        internal void SetLayoutStrategies(IEnumerable<LayoutStrategyBase> collection)
        {
            this.SetValue(RadTreeMapBase.LayoutStrategiesPropertyKey, collection);
        }

        /// <summary>
        /// Rebuilds LayoutStrategies with the directly set LayoutStrategy first, followed by the
        /// strategies that derived classes report. For example, a LayoutStrategy A plus definition
        /// strategies B and C gives A, B, C. With no LayoutStrategy, only B and C remain. The
        /// stored value is a deferred LINQ Concat, so it is enumerated again on every read.
        /// </summary>
        internal void SynchronizeLayoutStrategies()
        {
            // Created as a List but typed as IEnumerable; the cast below relies on it being a List
            // in order to add the single strategy.
            IEnumerable<LayoutStrategyBase> value = new List<LayoutStrategyBase>();

            if (this.LayoutStrategy != null)
            {
                (value as IList<LayoutStrategyBase>).Add(this.LayoutStrategy);
            }

            IEnumerable<LayoutStrategyBase> fromDefinition = this.GetDefinitionLayoutStrategies();
            value = value.Concat(fromDefinition);

            SetLayoutStrategies(value);
        }

        /// <summary>
        /// The base control contributes no definition strategies, so only LayoutStrategy ends up in
        /// LayoutStrategies.
        /// </summary>
        internal virtual IEnumerable<LayoutStrategyBase> GetDefinitionLayoutStrategies()
        {
            return new List<LayoutStrategyBase>();
        }

        /// <summary>
        /// Function, called, when the control is initialized.
        /// </summary>
        /// <param name="e">Empty EventArgs instance.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The default style key is applied after base initialization, so every derived control
            // picks up the RadTreeMapBase style.
            StyleManager.SetDefaultStyleKey(this, typeof(RadTreeMapBase));
        }

        /// <summary>
        /// Occurs when the mouse is moved.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The position relative to the root is stored for ShowTooltip, which hands it to the
            // tooltip as its mouse position.
            this.mousePosition = e.GetPosition(null);

            Point point = e.GetPosition(this);
            // Hit-tests in control coordinates. The first result is treated as the topmost item,
            // so the code depends on the order returned by GetElementsInHostCoordinates.
            IEnumerable<RadTreeMapItem> hittableItems = this.GetElementsInHostCoordinates<RadTreeMapItem>(point);
            RadTreeMapItem topMostItem = hittableItems.FirstOrDefault() as RadTreeMapItem;
            // Tooltip handling runs before the hover check, so tooltips keep working when
            // IsHoverEnabled is false.
            this.ToggleTooltip(hittableItems, topMostItem);

            if (!this.IsHoverEnabled)
            {
                return;
            }

            // Moving over an area where no item is hit keeps the last item highlighted. The
            // highlight only moves when another item is hit, and it is cleared when the mouse
            // leaves the control or hover is switched off.
            if (topMostItem != null && topMostItem != this.currentHoveredElement)
            {
                this.UnhoverCurrentElement();
                this.SetCurrentHoverElement(topMostItem);
            }
        }

        /// <summary>
        /// Occurs when the mouse leaves the control.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // Closes the tooltip directly instead of going through OnMouseLeaveElement, so leaving
            // the control does not open a between-show window.
            if (this.currentElement != null)
            {
                this.HideTooltip(this.currentElement);
                this.currentElement = null;
            }

            if (this.IsHoverEnabled)
            {
                this.UnhoverCurrentElement();
            }
        }

        /// <summary>
        /// Sets the value of the read only DataView property.
        /// </summary>
        protected void SetDataView(IEnumerable collection)
        {
            this.SetValue(DataViewPropertyKey, collection);
        }

        /// <summary>
        /// Called when the ItemsSource has changed.
        /// </summary>
        /// <remarks>
        /// Override this method in derived classes to add processing for changing the ItemsSource property,
        /// Make sure to call the base class implementation.
        /// </remarks>
        protected virtual void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // Any change of ItemsSource drops the current data selection; overrides must call this
            // base method to keep that behavior.
            this.ClearSelection();
        }

        /// <summary>
        /// Called when the LayoutStrategy has changed.
        /// </summary>
        /// <remarks>
        /// Override this method in derived classes to add processing for changing the LayoutStrategy property,
        /// Make sure to call the base class implementation.
        /// </remarks>
        protected virtual void OnLayoutStrategyChanged(object sender, LayoutStrategyBase newValue)
        {
        }

        // Called when the ItemsSource property has changed
        private static void OnItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as RadTreeMapBase).OnItemsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
        }

        // Called when the LayoutStrategy property has changed
        private static void OnLayoutStrategyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Reference comparison, so reassigning the same strategy instance does not reach the
            // virtual handler.
            if (e.OldValue == e.NewValue)
            {
                return;
            }

            (sender as RadTreeMapBase).OnLayoutStrategyChanged(sender, e.NewValue as LayoutStrategyBase);
        }

        /// <summary>
        /// Switching hover off clears the current highlight at once. Switching it on highlights
        /// nothing until the next mouse move.
        /// </summary>
        private static void OnIsHoverEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadTreeMapBase treeMap = sender as RadTreeMapBase;
            if (!treeMap.IsHoverEnabled)
            {
                treeMap.UnhoverCurrentElement();
            }
        }

        /// <summary>
        /// Walks every descendant of item depth first through GetChildren. It sets the cursor on
        /// each one, or clears the local value when cursor is null; item itself keeps its cursor. A
        /// null item, such as a RootItem not yet found, does nothing.
        /// </summary>
        private void ChangeCursor(RadTreeMapItem item, System.Windows.Input.Cursor cursor)
        {
            if (item == null)
            {
                return;
            }
            foreach (RadTreeMapItem child in item.GetChildren())
            {
                if (cursor != null)
                {
                    child.Cursor = cursor;
                }
                else
                {
                    child.ClearValue(FrameworkElement.CursorProperty);
                }
                this.ChangeCursor(child, cursor);
            }
        }

        /// <summary>
        /// Safe to call repeatedly: with nothing hovered it only resets the field.
        /// </summary>
        private void UnhoverCurrentElement()
        {
            if (this.currentHoveredElement != null)
            {
                this.currentHoveredElement.IsHovered = false;
            }
            this.currentHoveredElement = null;
        }

        /// <summary>
        /// Callers clear the previous element first, so only one item carries IsHovered at a time
        /// through this path.
        /// </summary>
        private void SetCurrentHoverElement(RadTreeMapItem element)
        {
            element.IsHovered = true;
            this.currentHoveredElement = element;
        }

        #region Selection

        /// <summary>
        /// Occurs when the selection changes, but before the <see cref="RadTreeMap.SelectionChanged" /> event occurs.
        /// This event is cancellable.
        /// </summary>
        [Description("Occurs when the selection changes.")]
        public event SelectionChangedRoutedEventHandler PreviewSelectionChanged
        {
            // Handlers are stored through the routed event system; the lock on the instance only
            // serializes add and remove.
            add { lock (this) { this.AddHandler(PreviewSelectionChangedEvent, value); } }
            remove { lock (this) { this.RemoveHandler(PreviewSelectionChangedEvent, value); } }
        }

        /// <summary>
        /// Occurs when the selection changes.
        /// </summary>
        [Description("Occurs when the selection changed.")]
        public event SelectionChangedRoutedEventHandler SelectionChanged
        {
            add { lock (this) { this.AddHandler(SelectionChangedEvent, value); } }
            remove { lock (this) { this.RemoveHandler(SelectionChangedEvent, value); } }
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        [Description("Gets the selected item.")]
        public object SelectedItem
        {
            get { return this.GetValue(RadTreeMapBase.SelectedItemProperty); }
            private set { this.SetValue(RadTreeMapBase.SelectedItemPropertyKey, value); }
        }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        [Description("Gets the selected items.")]
        public IList SelectedItems
        {
            get { return (IList)this.GetValue(SelectedItemsProperty); }
        }

        /// <summary>
        /// Gets or sets the value of the SelectedItem, obtained by using SelectedValuePath.
        /// </summary>
        [Description("Gets or sets the value of the SelectedItem, obtained by using SelectedValuePath.")]
        public object SelectedValue
        {
            get { return this.GetValue(RadTreeMapBase.SelectedValueProperty); }
            set { this.SetValue(RadTreeMapBase.SelectedValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path that is used to get the SelectedValue from the SelectedItem.
        /// </summary>
        [Description("Gets or sets the path that is used to get the SelectedValue from the SelectedItem.")]
        public string SelectedValuePath
        {
            get { return (string)this.GetValue(RadTreeMapBase.SelectedValuePathProperty); }
            set { this.SetValue(RadTreeMapBase.SelectedValuePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating if selection is enabled.
        /// </summary>
        [Description("Gets or sets a value indicating if selection is enabled.")]
        public bool IsSelectionEnabled
        {
            get
            {
                return (bool)this.GetValue(RadTreeMapBase.IsSelectionEnabledProperty);
            }
            set
            {
                this.SetValue(RadTreeMapBase.IsSelectionEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value defining the selection mode.
        /// </summary>
        [Description("Gets or sets a value defining the selection mode.")]
        public SelectionMode SelectionMode
        {
            get
            {
                return (SelectionMode)this.GetValue(RadTreeMapBase.SelectionModeProperty);
            }
            set
            {
                this.SetValue(RadTreeMapBase.SelectionModeProperty, value);
            }
        }

        /// <summary>
        /// True while ChangeSelection is running. Any nested call during that time returns at once,
        /// so state changes made while flags and events are updated do not start a second selection
        /// change.
        /// </summary>
        internal bool IsSelectionChangeActive
        {
            get;
            private set;
        }

        /// <summary>
        /// First tracked container, or null when nothing is tracked. In single mode it is the only
        /// one.
        /// </summary>
        private RadTreeMapItem CurrentSelectedElement
        {
            get
            {
                return this.currentSelectedElements.FirstOrDefault();
            }
        }

        /// <summary>
        /// Entry point for selection requests with the data item, its container and the requested
        /// state. isSwitchingSelectionMode is only passed as true by OnSelectionModeChanged to trim
        /// the selection down to one item.
        /// </summary>
        internal virtual void ChangeSelection(object data, RadTreeMapItem container, bool selected, bool isSwitchingSelectionMode = false)
        {
            if (this.IsSelectionChangeActive)
            {
                return;
            }

            bool isMultipleSelection;

            // With selection disabled or no container, the request is always handled as single
            // selection. This is how OnIsSelectionEnabledChanged clears everything.
            if (this.IsSelectionEnabled && container != null)
            {
                bool isTheMultipleSelectionMode = this.SelectionMode == SelectionMode.Multiple;
                // In Extended mode, a request counts as multiple when Ctrl is held or when the
                // container reports it was not selected from the UI. For example, an Extended-mode
                // click without Ctrl on a container whose IsSelectedFromUI is true becomes a
                // single selection that replaces the others.
                bool modifier = this.SelectionMode == SelectionMode.Extended && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
                modifier |= this.SelectionMode == SelectionMode.Extended && !container.IsSelectedFromUI;

                isMultipleSelection = isTheMultipleSelectionMode ? true : modifier;
            }
            else
            {
                isMultipleSelection = false;
            }

            try
            {
                // The flag is set inside try, so the finally block clears it even if a selection
                // event handler throws.
                this.IsSelectionChangeActive = true;

                // Passes the real data and container when the request is multiple, selects a
                // container other than the first tracked one, or concerns a container that is
                // already tracked. Otherwise SetSelection gets null data and container. That case
                // covers deselecting an untracked container and a null container while nothing is
                // tracked.
                if (isMultipleSelection || (selected && container != this.CurrentSelectedElement) || this.currentSelectedElements.Contains(container))
                {
                    this.SetSelection(data, container, selected, isMultipleSelection);
                }
                else
                {
                    this.SetSelection(null, null, selected, isMultipleSelection, isSwitchingSelectionMode);
                }
            }
            finally
            {
                this.IsSelectionChangeActive = false;
            }
        }

        /// <summary>
        /// Clears the selected items.
        /// </summary>
        protected void ClearSelection()
        {
            // Does nothing when nothing is selected, so no event is raised for an already empty
            // selection.
            if (this.SelectedItem != null)
            {
                this.SelectedItem = null;
                this.SelectedValue = null;

                List<object> removedItems = new List<object>(this.SelectedItemsInternal);

                this.SelectedItemsInternal.Clear();
                this.SetSelectedItems(new ReadOnlyCollection<object>(this.SelectedItemsInternal));

                // Only the bubbling SelectionChanged event is raised here with every former item
                // as removed; there is no preview, so this clear cannot be cancelled.
                SelectionChangedRoutedEventArgs e = new SelectionChangedRoutedEventArgs(SelectionChangedEvent, null, new List<object>(), removedItems);

                this.RaiseEvent(e);
            }
        }

        /// <summary>
        /// Recomputes SelectedValue for the current SelectedItem with the new path; a null path
        /// yields null.
        /// </summary>
        private static void OnSelectedValuePathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadTreeMapBase radTreeMap = sender as RadTreeMapBase;
            radTreeMap.UpdateSelectedValue(radTreeMap.SelectedItem);
        }

        private static void OnIsSelectionEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadTreeMapBase radTreeMap = sender as RadTreeMapBase;
            // On disabling, a non-empty selection is cleared through ChangeSelection. With
            // selection off, the request goes down the single-selection path and reports every
            // item as removed.
            if (!radTreeMap.IsSelectionEnabled && radTreeMap.SelectedItem != null)
            {
                // Clears the guard so the deselect below runs even if this change arrives while
                // another selection change is in progress.
                radTreeMap.IsSelectionChangeActive = false;
                radTreeMap.ChangeSelection(null, null, false);
            }
            // Applies the hand cursor to all descendants of the root item when selection is on,
            // and clears it otherwise.
            radTreeMap.ChangeCursor(radTreeMap.RootItem, radTreeMap.IsSelectionEnabled ? Cursors.Hand : null);
        }

        /// <summary>
        /// Acts only when selection is enabled, the new mode is Single and two or more containers
        /// are tracked. For example, with A, B and C selected, B and C are reported as removed and
        /// A is reselected on its own.
        /// </summary>
        private static void OnSelectionModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadTreeMapBase radTreeMap = sender as RadTreeMapBase;
            if (!radTreeMap.IsSelectionEnabled || radTreeMap.SelectionMode == SelectionMode.Extended || radTreeMap.SelectionMode == SelectionMode.Multiple)
            {
                return;
            }

            if (radTreeMap.currentSelectedElements.Count < 2)
            {
                return;
            }

            radTreeMap.ChangeSelection(null, null, false, true);
        }

        /// <summary>
        /// Builds a getter from the runtime type of the item and the path on every call. A null
        /// item or null path sets SelectedValue to null.
        /// </summary>
        private void UpdateSelectedValue(object selectedItem)
        {
            if (selectedItem == null || this.SelectedValuePath == null)
            {
                this.SelectedValue = null;
                return;
            }

            Func<object, object> func = DataHelper.CreateExpressionGetter(selectedItem.GetType(), this.SelectedValuePath);
            this.SelectedValue = func(selectedItem);
        }

        /// <summary>
        /// Order matters: compute the difference, raise the preview, then either revert on cancel
        /// or apply the change. After applying, it refreshes SelectedValue, publishes a new
        /// SelectedItems wrapper and raises the changed event with the same argument object.
        /// </summary>
        private void SetSelection(object data, RadTreeMapItem container, bool selected, bool isMultiSelect, bool isSwitchingSelectionMode = false)
        {
            List<object> addedItems;
            List<object> removedItems;
            this.DefineAddedRemovedItems(data, selected, isMultiSelect, isSwitchingSelectionMode, out addedItems, out removedItems);

            SelectionChangedRoutedEventArgs e = new SelectionChangedRoutedEventArgs(PreviewSelectionChangedEvent, data, addedItems, removedItems);

            this.RaiseEvent(e);

            // On cancel, the container flag is set back to the opposite of the requested state.
            // Without a container, the first tracked container is marked selected again. No
            // selection lists have been touched at this point.
            if (e.Cancel)
            {
                if (container != null)
                {
                    container.IsSelected = !selected;
                }
                else if (this.CurrentSelectedElement != null)
                {
                    this.CurrentSelectedElement.IsSelected = true;
                }
                return;
            }

            if (isMultiSelect)
            {
                this.SetMultipleSelection(data, container, selected);
            }
            else
            {
                this.SetSingleSelection(data, container, selected, isSwitchingSelectionMode);
            }

            this.UpdateSelectedValue(this.SelectedItem);

            this.SetSelectedItems(new ReadOnlyCollection<object>(this.SelectedItemsInternal));

            // The preview argument object is reused with its RoutedEvent switched, so
            // SelectionChanged handlers get the same added and removed lists.
            e.RoutedEvent = SelectionChangedEvent;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Computes the lists for the event arguments without changing any selection state. In
        /// multiple mode, only the one data item is reported as added or removed.
        /// </summary>
        private void DefineAddedRemovedItems(object data, bool selected, bool isMultipleSelection, bool isSwitchingSelectionMode, out List<object> addedItems, out List<object> removedItems)
        {
            addedItems = new List<object>();
            removedItems = new List<object>();

            if (isMultipleSelection)
            {
                if (selected)
                {
                    addedItems.Add(data);
                }
                else
                {
                    removedItems.Add(data);
                }
            }
            else
            {
                if (selected)
                {
                    // For example, with X and Y selected, selecting Z reports Z added and X, Y
                    // removed. Selecting X instead reports X added and only Y removed.
                    addedItems.Add(data);

                    // The remaining items are reported as removed without listing the new one
                    // among them; the live selection list is left as it is, so a cancelled
                    // preview keeps it whole.
                    removedItems.AddRange(this.SelectedItemsInternal.Cast<object>());
                    removedItems.Remove(data);
                }
                else
                {
                    // A single-mode deselect removes every item, or all but the first when the
                    // mode is switching. The loop runs backwards, so with A, B, C the removed list
                    // is C, B, A, or C, B when switching.
                    int itemsToKeep = 0;

                    if (isSwitchingSelectionMode)
                    {
                        itemsToKeep = 1;
                    }

                    for (int i = this.SelectedItemsInternal.Count - 1; i >= itemsToKeep; i--)
                    {
                        removedItems.Add(this.SelectedItemsInternal[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole selection with at most one item. When the mode is switching, the
        /// arguments are replaced with the current SelectedItem and first container, forced to
        /// selected, so that pair is what survives.
        /// </summary>
        private void SetSingleSelection(object data, RadTreeMapItem container, bool selected, bool isSwitchingSelectionMode)
        {
            if (isSwitchingSelectionMode)
            {
                data = this.SelectedItem;
                container = this.CurrentSelectedElement;
                selected = true;
            }

            // Every tracked container is unflagged and both lists are emptied before the new state
            // is applied.
            foreach (RadTreeMapItem element in this.currentSelectedElements)
            {
                element.IsSelected = false;
            }
            this.currentSelectedElements.Clear();

            this.SelectedItemsInternal.Clear();

            // A selected request with no container still records the data as SelectedItem; only
            // containers are tracked in currentSelectedElements.
            if (container != null)
            {
                container.IsSelected = selected;
                if (selected)
                {
                    this.currentSelectedElements.Add(container);
                }
            }

            if (selected)
            {
                this.SelectedItemsInternal.Add(data);
                this.SelectedItem = data;
            }
            else
            {
                this.SelectedItem = null;
            }
        }

        /// <summary>
        /// Toggles by container membership, not by the selected argument. A tracked container is
        /// removed and an untracked one is added. A null container leaves the state unchanged.
        /// </summary>
        private void SetMultipleSelection(object data, RadTreeMapItem container, bool selected)
        {
            if (container == null)
            {
                return;
            }

            // SelectedItem follows the first entry of the list. For example, with A, B and C
            // selected and A as SelectedItem, removing A leaves B, C and makes B the SelectedItem.
            // Removing the last item sets it to null.
            if (this.currentSelectedElements.Contains(container))
            {
                this.currentSelectedElements.Remove(container);
                this.SelectedItemsInternal.Remove(data);

                if (!this.SelectedItemsInternal.IsNotEmpty())
                {
                    this.SelectedItem = null;
                }

                if (this.SelectedItem == data)
                {
                    object firstItem = null;
                    this.SelectedItemsInternal.TryGetFirstElement(ref firstItem);
                    this.SelectedItem = firstItem;
                }
            }
            else
            {
                this.currentSelectedElements.Add(container);

                // The first item added to an empty selection becomes SelectedItem; later additions
                // leave it unchanged.
                if (!this.SelectedItemsInternal.IsNotEmpty())
                {
                    this.SelectedItem = data;
                }

                this.SelectedItemsInternal.Add(data);
            }

            // The container flag always takes the requested state, whichever branch ran above.
            container.IsSelected = selected;
        }

        private void SetSelectedItems(ReadOnlyCollection<object> selectedItems)
        {
            this.SetValue(SelectedItemsPropertyKey, selectedItems);
        }

        #endregion

        #region Tooltip

        /// <summary>
        /// Hides the tooltip of the specified tree map item
        /// </summary>
        public void HideTooltip(RadTreeMapItem item)
        {
            // Items with no enabled tooltip return early, so the timers keep running and the
            // unload handler stays attached for them.
            if (!IsToolTipEnabled(item))
            {
                return;
            }

            // Stops every timer phase, detaches the unload handler and closes the one shared
            // tooltip, whichever item it is showing for.
            this.StopTimers();
            item.Unloaded -= this.OnElementUnloaded;
            RadToolTip toolTip = this.GetToolTipObject();
            toolTip.IsOpen = false;
        }

        internal RadToolTip GetToolTipObject()
        {
            // All items share the single tooltip created in SetUpTooltips.
            return this.defaultTooltip;
        }

        /// <summary>
        /// A tooltip counts as enabled only when its enabled flag is true and its content is not
        /// null.
        /// </summary>
        private static bool IsToolTipEnabled(RadTreeMapItem o)
        {
            var hasToolTipContent = GetToolTipContent(o) != null;
            bool tooltipEnabled = GetIsEnabled(o);

            if (!tooltipEnabled)
            {
                return false;
            }

            return hasToolTipContent;
        }

        private static object GetToolTipContent(RadTreeMapItem item)
        {
            // For an item bound to TreeMapData, the data's tooltip text wins unless ToolTipContent
            // was set locally on the item; otherwise the RadToolTipService attached value is used.
            var data = item.DataContext as TreeMapData;
            if (data != null && !item.IsLocalValueSet(RadToolTipService.ToolTipContentProperty))
            {
                return data.ToolTip;
            }
            return RadToolTipService.GetToolTipContent(item);
        }

        private static DataTemplate GetToolTipContentTemplate(RadTreeMapItem item)
        {
            // Same rule as GetToolTipContent, applied to the content template.
            var data = item.DataContext as TreeMapData;
            if (data != null && !item.IsLocalValueSet(RadToolTipService.ToolTipContentTemplateProperty))
            {
                return data.ToolTipTemplate;
            }
            return RadToolTipService.GetToolTipContentTemplate(item);
        }

        private static bool GetIsEnabled(RadTreeMapItem item)
        {
            // Same rule again, with the data's availability flag standing in for the attached
            // IsEnabled value.
            var data = item.DataContext as TreeMapData;
            if (data != null && !item.IsLocalValueSet(RadToolTipService.IsEnabledProperty))
            {
                return data.ToolTipAvailable;
            }
            return RadToolTipService.GetIsEnabled(item);
        }

        /// <summary>
        /// Copies the owner's data context, content, template and placement settings onto the
        /// shared tooltip before it is opened.
        /// </summary>
        private static void UpdateToolTip(RadToolTip toolTip, RadTreeMapItem owner)
        {
            toolTip.Owner = owner;
            toolTip.DataContext = owner.DataContext;
            toolTip.Content = GetToolTipContent(owner);
            DataTemplate dataTemplate = GetToolTipContentTemplate(owner);
            if (dataTemplate != null)
            {
                toolTip.ContentTemplate = dataTemplate;
            }
            toolTip.HorizontalOffset = RadToolTipService.GetHorizontalOffset(owner);
            toolTip.VerticalOffset = RadToolTipService.GetVerticalOffset(owner);
            toolTip.Placement = RadToolTipService.GetPlacement(owner);
            toolTip.PlacementTarget = RadToolTipService.GetPlacementTarget(owner);
            toolTip.PlacementRectangle = RadToolTipService.GetPlacementRectangle(owner);
        }

        private void SetUpTooltips()
        {
            // Created once per control; every tooltip phase reuses this timer and this tooltip.
            this.timer = new DispatcherTimer();
            this.defaultTooltip = new RadToolTip();
        }

        /// <summary>
        /// Closes the tooltip and stops the timer when the item that owns the open tooltip is
        /// unloaded.
        /// </summary>
        private void OnElementUnloaded(object sender, RoutedEventArgs e)
        {
            RadTreeMapItem el = sender as RadTreeMapItem;
            el.Unloaded -= this.OnElementUnloaded;
            this.timer.Stop();

            this.HideTooltip(el);
        }

        /// <summary>
        /// When a new topmost item is hit, the tooltip leaves the old item and enters the new one.
        /// Otherwise it only leaves when the current item is no longer among the hit items, so
        /// moving within one item does nothing.
        /// </summary>
        private void ToggleTooltip(IEnumerable<RadTreeMapItem> hittableItems, RadTreeMapItem topmostItem)
        {
            if (topmostItem != null &&
                this.currentElement != topmostItem)
            {
                // Leaving first matters. If the old tooltip was open and a between-show delay is
                // set, skipInitialShowDelay becomes true, so the next item's tooltip opens at once
                // instead of waiting for its initial delay.
                this.OnMouseLeaveElement(this.currentElement);
                this.OnMouseEnterElement(topmostItem);
                return;
            }

            if (this.currentElement != null &&
                !hittableItems.Contains(this.currentElement))
            {
                this.OnMouseLeaveElement(this.currentElement);
            }
        }

        private void OnMouseEnterElement(RadTreeMapItem element)
        {
            if (element == null)
            {
                return;
            }
            this.StopTimers();

            // Closes a tooltip that is still open for the previous item before the new one is
            // considered.
            if (this.currentElement != null)
            {
                RadToolTip currentToolTip = this.GetToolTipObject();
                if (currentToolTip.IsOpen)
                {
                    this.HideTooltip(this.currentElement);
                }
            }

            if (IsToolTipEnabled(element))
            {
                this.BeginShowToolTip(element);
            }

            // Items without a tooltip still become currentElement, so a later leave or hit-test
            // change is tracked for them.
            this.currentElement = element;
        }

        private void OnMouseLeaveElement(RadTreeMapItem element)
        {
            if (element == null)
            {
                return;
            }
            this.StopTimers();

            RadToolTip toolTip = this.GetToolTipObject();

            // The between-show window only starts when a tooltip was actually open for the element
            // being left.
            if (IsToolTipEnabled(element) && toolTip.IsOpen)
            {
                this.HideTooltip(element);
                this.StartBetweenShowTimer(this.currentElement);
            }

            this.currentElement = null;
        }

        private void BeginShowToolTip(RadTreeMapItem toolTipOwner)
        {
            // Inside a between-show window, the tooltip opens at once; otherwise it waits for the
            // owner's initial show delay.
            if (this.skipInitialShowDelay)
            {
                this.ShowTooltip(toolTipOwner);
                return;
            }

            this.StartInitialShowTimer(toolTipOwner);
        }

        private void ShowTooltip(RadTreeMapItem owner)
        {
            // Rechecked here because the delay can end after the item's tooltip settings have
            // changed.
            if (!IsToolTipEnabled(owner))
            {
                return;
            }

            RadToolTip toolTip = this.GetToolTipObject();
            RadTreeMapBase.UpdateToolTip(toolTip, owner);
            
            // The unload handler is detached again in HideTooltip and OnElementUnloaded.
            owner.Unloaded += this.OnElementUnloaded;
            toolTip.MousePosition = this.mousePosition;
            toolTip.IsOpen = true;

            // The show-duration phase starts as soon as the tooltip opens; when it ends, the
            // tooltip closes.
            this.StartShowTimer(owner);
        }

        /// <summary>
        /// Each phase adds its own Tick handler to the shared timer with an interval in
        /// milliseconds read from the owner's RadToolTipService values. The handler removes itself
        /// when it fires.
        /// </summary>
        private void StartInitialShowTimer(RadTreeMapItem owner)
        {
            this.currentElement = owner;

            timer.Tick += this.OnInitialShowTimerEnded;
            this.timer.Interval = TimeSpan.FromMilliseconds(RadToolTipService.GetInitialShowDelay(owner));
            this.timer.Start();
        }

        private void StartShowTimer(RadTreeMapItem owner)
        {
            this.currentElement = owner;

            this.timer.Tick += OnShowTimerEnded;
            this.timer.Interval = TimeSpan.FromMilliseconds(RadToolTipService.GetShowDuration(owner));
            this.timer.Start();
        }

        /// <summary>
        /// A between-show delay of 0 opens no window, so the next tooltip waits for its full
        /// initial delay.
        /// </summary>
        private void StartBetweenShowTimer(RadTreeMapItem owner)
        {
            int duration = RadToolTipService.GetBetweenShowDelay(owner);
            if (duration == 0)
            {
                return;
            }

            // While this is true, BeginShowToolTip opens tooltips immediately;
            // OnBetweenShowTimerEnded sets it back to false.
            this.skipInitialShowDelay = true;

            this.currentElement = owner;

            this.timer.Tick += this.OnBetweenShowTimerEnded;
            this.timer.Interval = TimeSpan.FromMilliseconds(duration);
            this.timer.Start();
        }

        /// <summary>
        /// Removes all three phase handlers whether or not they are attached, since removing an
        /// unsubscribed delegate from an event has no effect. It also stops the timer.
        /// </summary>
        private void StopTimers()
        {
            this.timer.Tick -= this.OnInitialShowTimerEnded;
            this.timer.Tick -= this.OnShowTimerEnded;
            this.timer.Tick -= this.OnBetweenShowTimerEnded;
            this.timer.Stop();
        }

        private void OnInitialShowTimerEnded(object sender, EventArgs e)
        {
            this.timer.Tick -= this.OnInitialShowTimerEnded;
            this.timer.Stop();

            // Leaving the item before the delay ends clears currentElement, so nothing opens in
            // that case.
            if (this.currentElement != null)
            {
                this.ShowTooltip(this.currentElement);
            }
        }

        private void OnShowTimerEnded(object sender, EventArgs e)
        {
            this.timer.Tick -= this.OnShowTimerEnded;
            this.timer.Stop();

            // When the show duration ends, the tooltip closes and a between-show window opens for
            // the same item.
            this.HideTooltip(this.currentElement);
            this.StartBetweenShowTimer(this.currentElement);
        }

        private void OnBetweenShowTimerEnded(object sender, EventArgs e)
        {
            this.timer.Tick -= this.OnBetweenShowTimerEnded;
            this.timer.Stop();

            // Once the window ends, the next tooltip waits for its full initial delay again.
            this.skipInitialShowDelay = false;
        }

        /// <summary>
        /// Shared by the three tooltip phases; only one phase's Tick handler is meant to be
        /// attached at a time.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Item the tooltip logic currently considers under the mouse; cleared when the mouse
        /// leaves it or the control.
        /// </summary>
        private RadTreeMapItem currentElement;
        /// <summary>
        /// Set during a between-show window so that the next tooltip skips its initial delay.
        /// </summary>
        private bool skipInitialShowDelay;
        private RadToolTip defaultTooltip;
        /// <summary>
        /// Last mouse position relative to the root, stored in OnMouseMove and handed to the
        /// tooltip when it opens.
        /// </summary>
        private Point mousePosition;
        #endregion
    }
}
