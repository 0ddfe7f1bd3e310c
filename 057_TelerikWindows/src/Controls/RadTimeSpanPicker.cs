/*
 * Keeps a nullable TimeSpan Value in step with a collection of time span components, each of which
 * picks one item from its own ItemsSource, and shows that value as formatted text next to a
 * drop-down holding one container per component. When a component's selection changes,
 * RefreshValue adds up the ticks of every component's selected item and writes the sum into Value.
 * When Value changes, TrySetSelectedItemsFromTicks splits the ticks back across the components,
 * and two scope fields stop these two directions from re-triggering each other. Before the first
 * Loaded event, a value change only raises a pending flag. The Loaded handler then builds the
 * drop-down containers and applies the pending selection; after that, collection changes and
 * template reapplication rebuild the containers directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Licensing;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.TimeSpanPicker;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a control for picking a timespan.
    /// </summary>
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    [TelerikToolboxCategoryAttribute("Input")]
    [TemplatePart(Name = WatermarkTextBoxName, Type = typeof(RadWatermarkTextBox))]
    [TemplatePart(Name = DropDownButtonName, Type = typeof(RadDropDownButton))]
    public class RadTimeSpanPicker : System.Windows.Controls.Control, IThemable
    {
        /// <summary>
        /// Template part names looked up in OnApplyTemplate; if a template lacks either part, the
        /// matching field stays null and the read-only setup or container generation is skipped.
        /// </summary>
        private const string WatermarkTextBoxName = "PART_TimeSpanInput";
        private const string DropDownButtonName = "PART_DropDownButton";

        public static readonly DependencyProperty TimeSpanComponentsProperty;

        public static readonly DependencyProperty ValueProperty;

        public static readonly DependencyProperty TimeSpanWatermarkTemplateProperty;
        public static readonly DependencyProperty TimeSpanWatermarkContentProperty;

        public static readonly DependencyProperty TextAlignmentProperty;

        public static readonly DependencyProperty IsDropDownOpenProperty;
        public static readonly DependencyProperty MaxDropDownHeightProperty;
        public static readonly DependencyProperty DropDownWidthProperty;

        public static readonly DependencyProperty GenerateDefaultComponentsProperty;
        public static readonly DependencyProperty StringFormatProperty;

        public static readonly DependencyProperty TimeSpanComponentStyleSelectorProperty;
        public static readonly DependencyProperty TimeSpanComponentStyleProperty;

        public static readonly DependencyProperty TimeSpanTextProperty;

        /// <summary>
        /// Key of the read-only TimeSpanComponents property; only this class can set it, and the
        /// constructor does so once, so each picker owns its own collection instance.
        /// </summary>
        private static readonly DependencyPropertyKey timeSpanComponentsPropertyKey;

        private RadWatermarkTextBox watermarkTextBox;

        /// <summary>
        /// Opened around RefreshValue while Value is written from component selections;
        /// TrySetSelectedItemsFromValue checks IsActive and does nothing then, so a value built
        /// from the components is not split back onto them.
        /// </summary>
        private InternalScope valueChangedFromTimeComponents;
        /// <summary>
        /// Opened while selections are written from Value; TimeSpanDataComponentSelectedItemChanged
        /// checks IsActive and ignores those changes, so a half-updated set of selections never
        /// recomputes Value.
        /// </summary>
        private InternalScope componentsSelectedItemChangedFromValue;

        /// <summary>
        /// Becomes true at the end of the first Loaded handling and nothing in this class clears
        /// it; until then, selection sync and container generation are deferred to the Loaded
        /// handler.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Pending flag raised by OnValueChanged before load and consumed once by the Loaded
        /// handler.
        /// </summary>
        private bool shouldSetSelectedItemsAfterLoaded;

        static RadTimeSpanPicker()
        {
            // A null default means no time span is chosen; the callback syncs component
            // selections, refreshes TimeSpanText and raises ValueChanged.
            RadTimeSpanPicker.ValueProperty = DependencyProperty.Register("Value", typeof(TimeSpan?), typeof(RadTimeSpanPicker), new PropertyMetadata(null, new PropertyChangedCallback(OnValueChanged)));

            RadTimeSpanPicker.TimeSpanWatermarkTemplateProperty = DependencyProperty.Register("TimeSpanWatermarkTemplate", typeof(DataTemplate), typeof(RadTimeSpanPicker), null);
            // The default content is a localization key; ApplyLocalizatedStrings swaps it for the
            // looked-up string when no local value is set.
            RadTimeSpanPicker.TimeSpanWatermarkContentProperty = DependencyProperty.Register("TimeSpanWatermarkContent", typeof(object), typeof(RadTimeSpanPicker), new PropertyMetadata("TimeSpanPicker_SelectTimeSpan", null));

            RadTimeSpanPicker.TextAlignmentProperty = DependencyPropertyExtensions.Register("TextAlignment", typeof(TextAlignment), typeof(RadTimeSpanPicker), new PropertyMetadata(TextAlignment.Left));

            RadTimeSpanPicker.IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(RadTimeSpanPicker), new PropertyMetadata(new PropertyChangedCallback(OnIsDropDownOpenChanged)));
            // NaN default for this and DropDownWidth leaves the size unset rather than forcing
            // zero.
            RadTimeSpanPicker.MaxDropDownHeightProperty = DependencyProperty.Register("MaxDropDownHeight", typeof(double), typeof(RadTimeSpanPicker), new PropertyMetadata(Double.NaN));
            RadTimeSpanPicker.DropDownWidthProperty = DependencyProperty.Register("DropDownWidth", typeof(double), typeof(RadTimeSpanPicker), new PropertyMetadata(Double.NaN));

            // Only a change to true on an empty collection adds components; setting it back to
            // false removes nothing.
            RadTimeSpanPicker.GenerateDefaultComponentsProperty = DependencyProperty.Register("GenerateDefaultComponents", typeof(bool), typeof(RadTimeSpanPicker), new PropertyMetadata(false, OnGenerateDefaultComponentsChanged));
            RadTimeSpanPicker.StringFormatProperty = DependencyProperty.Register("StringFormat", typeof(string), typeof(RadTimeSpanPicker), new PropertyMetadata(null, OnStringFormatChanged));

            RadTimeSpanPicker.TimeSpanComponentStyleSelectorProperty = DependencyProperty.Register("TimeSpanComponentStyleSelector", typeof(StyleSelector), typeof(RadTimeSpanPicker), new PropertyMetadata(null));
            RadTimeSpanPicker.TimeSpanComponentStyleProperty = DependencyProperty.Register("TimeSpanComponentStyle", typeof(Style), typeof(RadTimeSpanPicker), new PropertyMetadata(null));

            RadTimeSpanPicker.TimeSpanTextProperty = DependencyProperty.Register("TimeSpanText", typeof(string), typeof(RadTimeSpanPicker), new PropertyMetadata(null));

            // Registered here so that the public TimeSpanComponentsProperty can be read from this
            // key further down.
            RadTimeSpanPicker.timeSpanComponentsPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("TimeSpanComponents", typeof(TimeSpanComponentCollection), typeof(RadTimeSpanPicker), new FrameworkPropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTimeSpanPicker), new FrameworkPropertyMetadata(typeof(RadTimeSpanPicker)));

            RadTimeSpanPicker.TimeSpanComponentsProperty = RadTimeSpanPicker.timeSpanComponentsPropertyKey.DependencyProperty;

            // Class-level bindings apply to every picker: Clear sets Value to null, and Close sets
            // IsDropDownOpen to false.
            CommandManager.RegisterClassCommandBinding(typeof(RadTimeSpanPicker), new CommandBinding(TimeSpanPickerCommands.Clear, OnClearCommandExecuted));
            CommandManager.RegisterClassCommandBinding(typeof(RadTimeSpanPicker), new CommandBinding(TimeSpanPickerCommands.Close, OnCloseCommandExecuted));
        }

        public RadTimeSpanPicker()
        {
            TelerikLicense.Verify(this);

            // Container generation and any deferred value sync wait for this event.
            this.Loaded += this.OnRadTimeSpanPickerLoaded;

            // One collection per instance, hooked before any component can be added, so every
            // added component gets its SelectedItemChanged handler through
            // OnTimeSpanComponentsCollectionChanged.
            TimeSpanComponentCollection collection = new TimeSpanComponentCollection();
            this.SetValue(RadTimeSpanPicker.timeSpanComponentsPropertyKey, collection);
            this.TimeSpanComponents.CollectionChanged += this.OnTimeSpanComponentsCollectionChanged;
        }

        /// <summary>
        /// Raised from OnValueChanged with the old and new values, after selections and
        /// TimeSpanText have been updated.
        /// </summary>
        public event EventHandler<TimeSpanPicker.ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// Forwards to the drop-down button's routed event, so handlers attached here receive
        /// events raised by the button inside the template.
        /// </summary>
        public event RoutedEventHandler DropDownOpened
        {
            add
            {
                this.AddHandler(RadDropDownButton.DropDownOpenedEvent, value);
            }
            remove
            {
                this.RemoveHandler(RadDropDownButton.DropDownOpenedEvent, value);
            }
        }

        public event RoutedEventHandler DropDownClosed
        {
            add
            {
                this.AddHandler(RadDropDownButton.DropDownClosedEvent, value);
            }
            remove
            {
                this.RemoveHandler(RadDropDownButton.DropDownClosedEvent, value);
            }
        }
        public TimeSpan? Value
        {
            get
            {
                return (TimeSpan?)this.GetValue(RadTimeSpanPicker.ValueProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.ValueProperty, value);
            }
        }

        public DataTemplate TimeSpanWatermarkTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(RadTimeSpanPicker.TimeSpanWatermarkTemplateProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.TimeSpanWatermarkTemplateProperty, value);
            }
        }

        public object TimeSpanWatermarkContent
        {
            get
            {
                return this.GetValue(RadTimeSpanPicker.TimeSpanWatermarkContentProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.TimeSpanWatermarkContentProperty, value);
            }
        }

        public TextAlignment TextAlignment
        {
            get
            {
                return (TextAlignment)this.GetValue(RadTimeSpanPicker.TextAlignmentProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.TextAlignmentProperty, value);
            }
        }

        public bool IsDropDownOpen
        {
            get
            {
                return (bool)this.GetValue(RadTimeSpanPicker.IsDropDownOpenProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.IsDropDownOpenProperty, value);
            }
        }

        public double MaxDropDownHeight
        {
            get
            {
                return (double)this.GetValue(RadTimeSpanPicker.MaxDropDownHeightProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.MaxDropDownHeightProperty, value);
            }
        }

        public double DropDownWidth
        {
            get
            {
                return (double)this.GetValue(RadTimeSpanPicker.DropDownWidthProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.DropDownWidthProperty, value);
            }
        }

        /// <summary>
        /// Setting this to true adds hour, minute and second components, but only if the collection
        /// is still empty at that moment.
        /// </summary>
        public bool GenerateDefaultComponents
        {
            get
            {
                return (bool)this.GetValue(RadTimeSpanPicker.GenerateDefaultComponentsProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.GenerateDefaultComponentsProperty, value);
            }
        }

        /// <summary>
        /// Custom TimeSpan format string for TimeSpanText; when null, UpdateText falls back to the
        /// "g" format.
        /// </summary>
        public string StringFormat
        {
            get
            {
                return (string)this.GetValue(RadTimeSpanPicker.StringFormatProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.StringFormatProperty, value);
            }
        }

        [Category("Appearance")]
        [System.ComponentModel.DefaultValue(null)]
        public StyleSelector TimeSpanComponentStyleSelector
        {
            get
            {
                return (StyleSelector)this.GetValue(RadTimeSpanPicker.TimeSpanComponentStyleSelectorProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.TimeSpanComponentStyleSelectorProperty, value);
            }
        }

        public Style TimeSpanComponentStyle
        {
            get
            {
                return (Style)this.GetValue(RadTimeSpanPicker.TimeSpanComponentStyleProperty);
            }
            set
            {
                this.SetValue(RadTimeSpanPicker.TimeSpanComponentStyleProperty, value);
            }
        }

        /// <summary>
        /// Written only by UpdateText, from Value and StringFormat.
        /// </summary>
        public string TimeSpanText
        {
            get { return (string)this.GetValue(RadTimeSpanPicker.TimeSpanTextProperty); }
            private set { this.SetValue(RadTimeSpanPicker.TimeSpanTextProperty, value); }
        }

        /// <summary>
        /// Gets the list of elements that store the time span.
        /// </summary>
        public TimeSpanComponentCollection TimeSpanComponents
        {
            get
            {
                return (TimeSpanComponentCollection)this.GetValue(RadTimeSpanPicker.TimeSpanComponentsProperty);
            }
        }

        /// <summary>
        /// Assigned in OnApplyTemplate; it stays null until a template with the button part is
        /// applied, and container generation depends on it.
        /// </summary>
        internal RadDropDownButton DropDownButton { get; set; }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.watermarkTextBox = this.GetTemplateChild(WatermarkTextBoxName) as RadWatermarkTextBox;

            if (this.watermarkTextBox != null)
            {
                // The text box only displays the value; Value changes through the components, the
                // Clear command or the property itself.
                this.watermarkTextBox.IsReadOnly = true;
            }

            this.DropDownButton = this.GetTemplateChild(DropDownButtonName) as RadDropDownButton;

            // On the first template application before Loaded, the Loaded handler builds the
            // containers; this branch covers a template that is reapplied after load, resetting
            // the component headers and rebuilding the containers for the new button.
            if (this.DropDownButton != null && this.isLoaded)
            {
                foreach (TimeSpanComponentBase component in this.TimeSpanComponents)
                {
                    component.ResetDefaultLocalizedHeader();
                }

                this.GenerateNewContainers();
            }

            // The watermark localization runs on every template application, not only the first.
            this.ApplyLocalizatedStrings();
        }

        /// <summary>
        /// Reset the theme to default.
        /// </summary>
        public void ResetTheme()
        {
            this.SetDefaultStyleKey();
        }

        internal void TrySetSelectedItemsFromValue(TimeSpan? value)
        {
            // Skipped while RefreshValue is writing Value, because the selections are already the
            // source of that value.
            if (this.valueChangedFromTimeComponents == null || !this.valueChangedFromTimeComponents.IsActive)
            {
                using (this.componentsSelectedItemChangedFromValue = new InternalScope())
                {
                    if (value != null)
                    {
                        this.TrySetSelectedItemsFromTicks(value.Value.Ticks);
                    }
                    else
                    {
                        // A null value clears every component's selection instead of splitting
                        // ticks.
                        foreach (TimeSpanComponentBase component in this.TimeSpanComponents)
                        {
                            component.SelectedItem = null;
                        }
                    }
                }
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic mode uses the base control's peer, and any
            // other mode uses the picker's own peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RadTimeSpanPickerAutomationPeer(this);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Control.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.Controls.Control.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.SetDefaultStyleKey();
        }

        private static void OnClearCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RadTimeSpanPicker picker = sender as RadTimeSpanPicker;
            // Through OnValueChanged this clears all selections, sets TimeSpanText to null and
            // raises ValueChanged.
            picker.Value = null;
        }

        private static void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RadTimeSpanPicker picker = sender as RadTimeSpanPicker;
            // SetCurrentValue changes the value without replacing a binding set on IsDropDownOpen.
            picker.SetCurrentValue(IsDropDownOpenProperty, false);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTimeSpanPicker slider = (RadTimeSpanPicker)d;
            // Before load the components may not be ready, so the sync is only flagged here and
            // done by the Loaded handler.
            if (slider.isLoaded)
            {
                slider.TrySetSelectedItemsFromValue((TimeSpan?)e.NewValue);
            }
            else
            {
                slider.shouldSetSelectedItemsAfterLoaded = true;
            }

            // The text is refreshed whether or not the selections were synced.
            slider.UpdateText();

            if (slider.ValueChanged != null)
            {
                slider.ValueChanged(slider, new TimeSpanPicker.ValueChangedEventArgs((TimeSpan?)e.OldValue, (TimeSpan?)e.NewValue));
            }
        }

        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadTimeSpanPicker)d).OnIsDropDownOpenChanged();
        }

        private static void OnGenerateDefaultComponentsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTimeSpanPicker picker = (RadTimeSpanPicker)d;
            if (e.NewValue != e.OldValue)
            {
                bool generateItems = (bool)e.NewValue;
                // Each Add raises CollectionChanged, which hooks the component's
                // SelectedItemChanged and, once loaded, rebuilds the containers and reselects from
                // Value.
                if (generateItems && picker.TimeSpanComponents.Count() == 0)
                {
                    picker.TimeSpanComponents.Add(new HourTimeSpanComponent());
                    picker.TimeSpanComponents.Add(new MinuteTimeSpanComponent());
                    picker.TimeSpanComponents.Add(new SecondTimeSpanComponent());
                }
            }
        }

        private static void OnStringFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTimeSpanPicker picker = (RadTimeSpanPicker)d;
            picker.UpdateText();
        }

        private void OnRadTimeSpanPickerLoaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps a single Unloaded subscription when Loaded fires more
            // than once.
            this.Unloaded -= this.OnRadTimeSpanPickerUnloaded;
            this.Unloaded += this.OnRadTimeSpanPickerUnloaded;

            // Containers can only be built after OnApplyTemplate has found the drop-down button.
            if (this.DropDownButton != null)
            {
                this.GenerateNewContainers();
            }

            if (this.shouldSetSelectedItemsAfterLoaded)
            {
                this.TrySetSelectedItemsFromValue(this.Value);
                this.shouldSetSelectedItemsAfterLoaded = false;
            }

            // Set last, so every step above runs under the not-yet-loaded rules.
            this.isLoaded = true;
        }

        private void OnRadTimeSpanPickerUnloaded(object sender, RoutedEventArgs e)
        {
        }

        private void ApplyLocalizatedStrings()
        {
            // With no local value, the default key is looked up; otherwise the current content's
            // text is treated as a key, and the content itself is kept when the lookup returns
            // null.
            if (this.TimeSpanWatermarkContent != null)
            {
                object localizedValue = new object();
                if (this.ReadLocalValue(TimeSpanWatermarkContentProperty) == DependencyProperty.UnsetValue)
                {
                    localizedValue = LocalizationManager.GetString("TimeSpanPicker_SelectTimeSpan");
                }
                else
                {
                    localizedValue = LocalizationManager.GetString(this.TimeSpanWatermarkContent.ToString()) ?? this.TimeSpanWatermarkContent;
                }

                // This is a reference comparison, so the property is written whenever lookup
                // produced a different object.
                if (this.TimeSpanWatermarkContent != localizedValue)
                {
                    this.SetTimeSpanWatermarkContent(localizedValue);
                }
            }
        }

        private void SetTimeSpanWatermarkContent(object localizedValue)
        {
            // The binding is read before the write, so it can be set again afterwards.
            BindingExpression be = this.GetBindingExpression(RadTimeSpanPicker.TimeSpanWatermarkContentProperty);

            this.SetCurrentValue(TimeSpanWatermarkContentProperty, localizedValue);

            // For a OneWay binding, the same binding is applied again after the localized value is
            // written, so later source updates keep reaching the property.
            if (be != null && be.ParentBinding != null && be.ParentBinding.Mode == BindingMode.OneWay)
            {
                this.SetBinding(TimeSpanWatermarkContentProperty, be.ParentBinding);
            }
        }

        private void OnTimeSpanComponentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // New components get the selection handler and removed ones lose it, so only
            // components in the collection can change Value.
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    TimeSpanComponentBase newComponent = item as TimeSpanComponentBase;
                    newComponent.SelectedItemChanged += this.TimeSpanDataComponentSelectedItemChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    TimeSpanComponentBase removedComponent = item as TimeSpanComponentBase;
                    removedComponent.SelectedItemChanged -= this.TimeSpanDataComponentSelectedItemChanged;
                }
            }

            // After load, the drop-down must mirror the collection, and the new set of components
            // must show the current Value; before load, the Loaded handler does both.
            if (this.isLoaded)
            {
                this.GenerateNewContainers();
                this.TrySetSelectedItemsFromValue(this.Value);
            }
        }

        private void TimeSpanDataComponentSelectedItemChanged(object sender, TimeSpanComponentSelectedItemChangedEventArgs e)
        {
            // Null for components that are not step components; those skip the items-source check
            // below.
            StepTimeSpanComponentBase stepComponent = sender as StepTimeSpanComponentBase;
            // Changes made while Value is being split onto the components are ignored, and so are
            // changes a step component makes because its ItemsSource changed.
            if (this.componentsSelectedItemChangedFromValue == null || !this.componentsSelectedItemChangedFromValue.IsActive)
            {
                if ((stepComponent == null || stepComponent.SelectedItemChangedFromItemsSourceChanged == null || !stepComponent.SelectedItemChangedFromItemsSourceChanged.IsActive))
                {
                    // The scope stays open while Value is set, so the OnValueChanged call that
                    // follows does not split the new value back onto the components.
                    using (this.valueChangedFromTimeComponents = new InternalScope())
                    {
                        this.RefreshValue();
                    }
                }
            }
        }

        private void RefreshValue()
        {
            // Every component's selected item adds its ticks; for example, items worth
            // 72,000,000,000 ticks (2 hours) and 18,000,000,000 ticks (30 minutes) give a Value of
            // 01:30:00. The result is never null, so changing a selection always yields a non-null
            // Value.
            long ticks = 0;
            foreach (TimeSpanComponentBase component in this.TimeSpanComponents)
            {
                ticks += component.GetTicksFromItem(component.SelectedItem);
            }

            this.Value = new TimeSpan(ticks);
        }

        private void GenerateNewContainers()
        {
            // Nothing is built unless the button exists, its DropDownContent is a
            // FrameworkElement, and that element contains an ItemsControl.
            if (this.DropDownButton != null)
            {
                FrameworkElement child = this.DropDownButton.DropDownContent as FrameworkElement;
                if (child != null)
                {
                    ItemsControl itemsControl = child.ChildrenOfType<ItemsControl>().FirstOrDefault();
                    if (itemsControl != null)
                    {
                        // Items are cleared and refilled directly, one container per component in
                        // collection order, each using its component as DataContext.
                        itemsControl.Items.Clear();
                        foreach (TimeSpanComponentBase component in this.TimeSpanComponents)
                        {
                            RadTimeSpanPickerComponent newComponent = new RadTimeSpanPickerComponent() { DataContext = component };
                            itemsControl.Items.Add(newComponent);
                        }
                    }
                }
            }
        }

        private void TrySetSelectedItemsFromTicks(long ticks)
        {
            var temporaryData = new Dictionary<TimeSpanComponentBase, object>();

            // When every component has items, the components are ordered by the ticks of their
            // largest item, measured by IComparable order and largest first; otherwise the
            // collection order is used.
            IEnumerable<TimeSpanComponentBase> components = this.TimeSpanComponents;
            if (components.All(tc => tc.ItemsSource != null && tc.ItemsSource.OfType<object>().Count() > 0))
            {
                components = this.TimeSpanComponents.OrderByDescending(tc => tc.GetTicksFromItem(tc.ItemsSource.OfType<object>().OrderBy(i => i as IComparable).Last()));
            }

            // startTicks keeps the full value, while ticks shrinks to the remainder that the
            // components have not yet covered.
            long startTicks = ticks;
            bool stopGeneratingData = false;

            foreach (TimeSpanComponentBase component in components)
            {
                if (component.ItemsSource != null && component.ItemsSource.OfType<object>().Count() > 0)
                {
                    // Both the full and the remaining ticks are passed, so the component can base
                    // its index on either.
                    int selectedIndex = component.GetSelectedIndexFromTimeSpan(startTicks, ticks);

                    // An index of -1 reaches ElementAtOrDefault, which returns null, so that
                    // component's selection is cleared; only values below -1 fall through to
                    // tentative selection.
                    if (selectedIndex >= -1)
                    {
                        TimeSpanComponentBase tc = this.TimeSpanComponents[this.TimeSpanComponents.IndexOf(component)];
                        object selectedItem = component.ItemsSource.OfType<object>().ElementAtOrDefault(selectedIndex);
                        tc.SelectedItem = selectedItem;
                        ticks -= tc.GetTicksFromItem(selectedItem);
                    }
                    else if (!stopGeneratingData)
                    {
                        // Tentative choice for the remaining ticks; it is stored, not applied,
                        // until the final remainder is known.
                        object selectedItem = component.ChooseSelectedItemForComponent(ticks);

                        if (selectedItem != null)
                        {
                            temporaryData.Add(component, selectedItem);
                            ticks -= component.GetTicksFromItem(selectedItem);
                        }
                        else
                        {
                            // A component that cannot choose an item drops every tentative choice
                            // and stops further guessing; direct index selections still continue.
                            temporaryData.Clear();
                            stopGeneratingData = true;
                        }
                    }
                }
                else
                {
                    // A component without items also drops all tentative choices.
                    temporaryData.Clear();
                    stopGeneratingData = true;
                }
            }

            foreach (TimeSpanComponentBase component in temporaryData.Keys)
            {
                var tc = this.TimeSpanComponents[this.TimeSpanComponents.IndexOf(component)];

                // Tentative choices are applied only when they use up the value exactly; for
                // example, if they cover 1:30 of 1:30:15 and nothing took the 15 seconds, ticks
                // stays at 150,000,000 and those components are cleared.
                if (ticks == 0)
                {
                    tc.SelectedItem = temporaryData[component];
                }
                else
                {
                    tc.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Performs additional tasks when the <see cref="P:RadTimeSpanPicker.IsDropDownOpen"/> property is changed.
        /// </summary>
        private void OnIsDropDownOpenChanged()
        {
            // On closing, focus returns to the picker only when it was somewhere inside it, such
            // as a list in the drop-down.
            if (!this.IsDropDownOpen)
            {
                if (FocusManagerHelper.IsKeyboardFocusWithin(this))
                {
                    this.Focus();
                }
            }
            else
            {
                // On opening, focusing waits for the drop-down content to load and only runs when
                // there are components.
                if (this.TimeSpanComponents.Any())
                {
                    this.FocusItemInFirstComponent();
                }
            }
        }

        private void FocusItemInFirstComponent()
        {
            // Only a Grid as drop-down content is handled; any other content gets no automatic
            // focus.
            Grid grid = this.DropDownButton.DropDownContent as Grid;
            if (grid != null)
            {
                grid.Loaded += this.DropDownGridLoaded;
            }
        }

        private void DropDownGridLoaded(object sender, RoutedEventArgs e)
        {
            Grid grid = sender as Grid;
            // Where is lazy, so the visible containers are gathered when the deferred action runs,
            // not when Loaded fires.
            IEnumerable<RadTimeSpanPickerComponent> containers = grid.ChildrenOfType<RadTimeSpanPickerComponent>().Where(c => c.Visibility == Visibility.Visible);

            bool isFirstContainer = true;

            Action focusItemAction = () =>
            {
                foreach (RadTimeSpanPickerComponent container in containers)
                {
                    RadListBox listBox = container.ChildrenOfType<RadListBox>().FirstOrDefault();
                    TimeSpanComponentBase component = listBox.DataContext as TimeSpanComponentBase;
                    if (component != null)
                    {
                        // Falls back to the first list item when the component has no selection,
                        // and to null when the list is empty.
                        object selectedItem = component.SelectedItem ?? (listBox.Items.Count > 0 ? listBox.Items[0] : null);
                        // Only the first visible container takes keyboard focus; the others just
                        // scroll their selection into view.
                        if (isFirstContainer)
                        {
                            listBox.FocusItem(selectedItem);
                        }
                        else
                        {
                            listBox.ScrollIntoView(selectedItem);
                        }
                    }

                    isFirstContainer = false;
                }
            };

            // Deferred through the dispatcher so that it runs after the current loading work, when
            // the list boxes inside the containers can be found.
            this.Dispatcher.BeginInvoke(focusItemAction);

            // The handler removes itself, so each opening of the drop-down adds exactly one
            // handler.
            grid.Loaded -= this.DropDownGridLoaded;
        }

        private void UpdateText()
        {
            // Formatting uses the current UI culture; with StringFormat null, "g" turns 1:30:00
            // into "1:30:00". A format string that TimeSpan rejects throws FormatException to
            // whoever changed Value or StringFormat.
            if (this.Value.HasValue)
            {
                if (StringFormat != null)
                {
                    this.TimeSpanText = this.Value.Value.ToString(StringFormat, Thread.CurrentThread.CurrentUICulture);
                }
                else
                {
                    this.TimeSpanText = this.Value.Value.ToString("g", Thread.CurrentThread.CurrentUICulture);
                }
            }
            else
            {
                this.TimeSpanText = null;
            }
        }

        /// <summary>
        /// Sets the default style key.
        /// </summary>
        private void SetDefaultStyleKey()
        {
            // Points StyleManager at this type's default style; called from OnInitialized and
            // ResetTheme.
            StyleManager.SetDefaultStyleKey(this, typeof(RadTimeSpanPicker));
        }
    }
}
