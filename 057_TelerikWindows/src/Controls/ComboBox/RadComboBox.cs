namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Automation.Peers;

    /// <summary>
    /// The events after which an editable combo box selects all of its text.
    /// </summary>
    [Flags]
    public enum SelectAllTextEvents
    {
        None = 0,
        GotFocus = 1,
        GotMouseCapture = 2,
        PreviewMouseLeftButtonUp = 4,
        All = GotFocus | GotMouseCapture | PreviewMouseLeftButtonUp
    }

    /// <summary>
    /// The suite's combo box: a WPF combo box with text filtering through its
    /// <see cref="ComboBoxFilteringBehavior"/>, a selected-items list (several items when
    /// <see cref="AllowMultipleSelection"/> is set), a command run on selection, and separate
    /// templates for the editable and non-editable look.
    /// </summary>
    [TelerikToolboxCategory("Input")]
    public class RadComboBox : ComboBox, ICommandSource
    {
        public static readonly DependencyProperty AllowMultipleSelectionProperty = Register("AllowMultipleSelection", typeof(bool), false);
        public static readonly DependencyProperty CommandProperty = Register("Command", typeof(ICommand), null);
        public static readonly DependencyProperty CommandParameterProperty = Register("CommandParameter", typeof(object), null);
        public static readonly DependencyProperty CommandTargetProperty = Register("CommandTarget", typeof(IInputElement), null);
        public static readonly DependencyProperty CanAutocompleteSelectItemsProperty = Register("CanAutocompleteSelectItems", typeof(bool), true);
        public static readonly DependencyProperty CanKeyboardNavigationSelectItemsProperty = Register("CanKeyboardNavigationSelectItems", typeof(bool), true);
        public static readonly DependencyProperty NonEditableTemplateProperty = Register("NonEditableTemplate", typeof(ControlTemplate), null, OnTemplatesChanged);
        public static readonly DependencyProperty EditableTemplateProperty = Register("EditableTemplate", typeof(ControlTemplate), null, OnTemplatesChanged);
        public static readonly DependencyProperty TextSearchModeProperty = Register("TextSearchMode", typeof(TextSearchMode), TextSearchMode.StartsWith);
        public static readonly DependencyProperty IsFilteringEnabledProperty = Register("IsFilteringEnabled", typeof(bool), false);
        public static readonly DependencyProperty DropDownWidthProperty = Register("DropDownWidth", typeof(double), double.NaN);
        public static readonly DependencyProperty MinDropDownWidthProperty = Register("MinDropDownWidth", typeof(double), 0.0);
        public static readonly DependencyProperty OpenDropDownOnFocusProperty = Register("OpenDropDownOnFocus", typeof(bool), false);
        public static readonly DependencyProperty SelectionBoxTemplateProperty = Register("SelectionBoxTemplate", typeof(DataTemplate), null);
        public static readonly DependencyProperty EmptyTextProperty = Register("EmptyText", typeof(string), null);
        public static readonly DependencyProperty EmptySelectionBoxTemplateProperty = Register("EmptySelectionBoxTemplate", typeof(DataTemplate), null);
        public static readonly DependencyProperty IsMouseWheelEnabledProperty = Register("IsMouseWheelEnabled", typeof(bool), true);
        public static readonly DependencyProperty ClearSelectionButtonVisibilityProperty = Register("ClearSelectionButtonVisibility", typeof(Visibility), Visibility.Collapsed);
        public static readonly DependencyProperty ClearSelectionButtonContentProperty = Register("ClearSelectionButtonContent", typeof(object), null);
        public static readonly DependencyProperty SelectAllTextEventProperty = Register("SelectAllTextEvent", typeof(SelectAllTextEvents), SelectAllTextEvents.None);
        public static readonly DependencyProperty IsDropDownTabNavigationEnabledProperty = Register("IsDropDownTabNavigationEnabled", typeof(bool), true);
        public static readonly DependencyProperty MultipleSelectionSeparatorProperty = Register("MultipleSelectionSeparator", typeof(char), ',');
        public static readonly DependencyProperty MultipleSelectionSeparatorStringFormatProperty = Register("MultipleSelectionSeparatorStringFormat", typeof(string), null);
        public static readonly DependencyProperty MultipleSelectionBoxTemplateProperty = Register("MultipleSelectionBoxTemplate", typeof(DataTemplate), null);

        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private ComboBoxFilteringBehavior filteringBehavior;

        static RadComboBox()
        {
            IsEditableProperty.OverrideMetadata(typeof(RadComboBox), new FrameworkPropertyMetadata(OnTemplatesChanged));
            IsDropDownOpenProperty.OverrideMetadata(typeof(RadComboBox), new FrameworkPropertyMetadata(OnIsDropDownOpenChanged));
        }

        public RadComboBox()
        {
            this.FilteringBehavior = new ComboBoxFilteringBehavior();
            this.CommandBindings.Add(new CommandBinding(RadComboBoxCommands.SelectAll, (s, e) => this.SetAllSelected(true), this.CanSelectAll));
            this.CommandBindings.Add(new CommandBinding(RadComboBoxCommands.UnselectAll, (s, e) => this.SetAllSelected(false), this.CanSelectAll));
            this.CommandBindings.Add(new CommandBinding(RadComboBoxCommands.ToggleSelectAll, (s, e) => this.SetAllSelected(this.selectedItems.Count < this.Items.Count), this.CanSelectAll));
            this.AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, new TextChangedEventHandler(this.OnEditableTextChanged));
        }

        public bool AllowMultipleSelection { get { return (bool)this.GetValue(AllowMultipleSelectionProperty); } set { this.SetValue(AllowMultipleSelectionProperty, value); } }
        public ICommand Command { get { return (ICommand)this.GetValue(CommandProperty); } set { this.SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return this.GetValue(CommandParameterProperty); } set { this.SetValue(CommandParameterProperty, value); } }
        public IInputElement CommandTarget { get { return (IInputElement)this.GetValue(CommandTargetProperty); } set { this.SetValue(CommandTargetProperty, value); } }
        public bool CanAutocompleteSelectItems { get { return (bool)this.GetValue(CanAutocompleteSelectItemsProperty); } set { this.SetValue(CanAutocompleteSelectItemsProperty, value); } }
        public bool CanKeyboardNavigationSelectItems { get { return (bool)this.GetValue(CanKeyboardNavigationSelectItemsProperty); } set { this.SetValue(CanKeyboardNavigationSelectItemsProperty, value); } }
        public ControlTemplate NonEditableTemplate { get { return (ControlTemplate)this.GetValue(NonEditableTemplateProperty); } set { this.SetValue(NonEditableTemplateProperty, value); } }
        public ControlTemplate EditableTemplate { get { return (ControlTemplate)this.GetValue(EditableTemplateProperty); } set { this.SetValue(EditableTemplateProperty, value); } }
        public TextSearchMode TextSearchMode { get { return (TextSearchMode)this.GetValue(TextSearchModeProperty); } set { this.SetValue(TextSearchModeProperty, value); } }
        public bool IsFilteringEnabled { get { return (bool)this.GetValue(IsFilteringEnabledProperty); } set { this.SetValue(IsFilteringEnabledProperty, value); } }
        public double DropDownWidth { get { return (double)this.GetValue(DropDownWidthProperty); } set { this.SetValue(DropDownWidthProperty, value); } }
        public double MinDropDownWidth { get { return (double)this.GetValue(MinDropDownWidthProperty); } set { this.SetValue(MinDropDownWidthProperty, value); } }
        public bool OpenDropDownOnFocus { get { return (bool)this.GetValue(OpenDropDownOnFocusProperty); } set { this.SetValue(OpenDropDownOnFocusProperty, value); } }
        public DataTemplate SelectionBoxTemplate { get { return (DataTemplate)this.GetValue(SelectionBoxTemplateProperty); } set { this.SetValue(SelectionBoxTemplateProperty, value); } }
        public string EmptyText { get { return (string)this.GetValue(EmptyTextProperty); } set { this.SetValue(EmptyTextProperty, value); } }
        public DataTemplate EmptySelectionBoxTemplate { get { return (DataTemplate)this.GetValue(EmptySelectionBoxTemplateProperty); } set { this.SetValue(EmptySelectionBoxTemplateProperty, value); } }
        public bool IsMouseWheelEnabled { get { return (bool)this.GetValue(IsMouseWheelEnabledProperty); } set { this.SetValue(IsMouseWheelEnabledProperty, value); } }
        public Visibility ClearSelectionButtonVisibility { get { return (Visibility)this.GetValue(ClearSelectionButtonVisibilityProperty); } set { this.SetValue(ClearSelectionButtonVisibilityProperty, value); } }
        public object ClearSelectionButtonContent { get { return this.GetValue(ClearSelectionButtonContentProperty); } set { this.SetValue(ClearSelectionButtonContentProperty, value); } }
        public SelectAllTextEvents SelectAllTextEvent { get { return (SelectAllTextEvents)this.GetValue(SelectAllTextEventProperty); } set { this.SetValue(SelectAllTextEventProperty, value); } }
        public bool IsDropDownTabNavigationEnabled { get { return (bool)this.GetValue(IsDropDownTabNavigationEnabledProperty); } set { this.SetValue(IsDropDownTabNavigationEnabledProperty, value); } }
        public char MultipleSelectionSeparator { get { return (char)this.GetValue(MultipleSelectionSeparatorProperty); } set { this.SetValue(MultipleSelectionSeparatorProperty, value); } }
        public string MultipleSelectionSeparatorStringFormat { get { return (string)this.GetValue(MultipleSelectionSeparatorStringFormatProperty); } set { this.SetValue(MultipleSelectionSeparatorStringFormatProperty, value); } }
        public DataTemplate MultipleSelectionBoxTemplate { get { return (DataTemplate)this.GetValue(MultipleSelectionBoxTemplateProperty); } set { this.SetValue(MultipleSelectionBoxTemplateProperty, value); } }

        /// <summary>
        /// The selected items: the selected item alone, or every item chosen while
        /// <see cref="AllowMultipleSelection"/> is set.
        /// </summary>
        public IList SelectedItems
        {
            get { return this.selectedItems; }
        }

        /// <summary>
        /// Whether the empty text shows: nothing selected and no text typed.
        /// </summary>
        public bool IsWatermarkVisible
        {
            get { return this.SelectedItem == null && string.IsNullOrEmpty(this.Text) && !string.IsNullOrEmpty(this.EmptyText); }
        }

        /// <summary>
        /// Finds the items that match typed text.
        /// </summary>
        public ComboBoxFilteringBehavior FilteringBehavior
        {
            get { return this.filteringBehavior; }
            set
            {
                this.filteringBehavior = value;
                if (value != null)
                {
                    value.ComboBox = this;
                }
            }
        }

        internal TextBox EditableTextBox
        {
            get { return this.GetTemplateChild("PART_EditableTextBox") as TextBox; }
        }

        internal RadComboBoxItem ContainerFromItemOrContainer(object itemOrContainer)
        {
            return (this.ItemContainerGenerator.ContainerFromItem(itemOrContainer) ?? itemOrContainer) as RadComboBoxItem;
        }

        internal void SelectItemDelayedSelectionChanged(object item)
        {
            this.SelectedItem = item;
        }

        /// <summary>
        /// Takes a character typed before the combo box had focus: an editable one shows it as its
        /// text, caret after it; any other selects the first item whose text it matches.
        /// </summary>
        internal void AddTextInputString(char input)
        {
            string text = input.ToString();
            if (this.IsEditable)
            {
                this.Text = text;
                TextBox textBox = this.EditableTextBox;
                if (textBox != null)
                {
                    textBox.CaretIndex = text.Length;
                }

                return;
            }

            List<int> matches = new List<int>();
            TextSearch.FindMatchingItems(this, text, this.TextSearchMode, 0, ref matches, null);
            if (matches.Count > 0)
            {
                this.SelectedIndex = matches[0];
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadComboBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadComboBoxItem;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadComboBoxAutomationPeer(this);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!this.AllowMultipleSelection)
            {
                this.selectedItems.Clear();
            }
            foreach (object item in e.AddedItems)
            {
                if (!this.selectedItems.Contains(item))
                {
                    this.selectedItems.Add(item);
                }
            }

            base.OnSelectionChanged(e);

            RadComboBoxAutomationPeer peer = UIElementAutomationPeer.FromElement(this) as RadComboBoxAutomationPeer;
            if (peer != null)
            {
                peer.RaiseSelectionEvents(e);
            }

            ICommand command = this.Command;
            if (command != null)
            {
                RoutedCommand routedCommand = command as RoutedCommand;
                IInputElement target = this.CommandTarget ?? this;
                if (routedCommand != null ? routedCommand.CanExecute(this.CommandParameter, target) : command.CanExecute(this.CommandParameter))
                {
                    if (routedCommand != null)
                    {
                        routedCommand.Execute(this.CommandParameter, target);
                    }
                    else
                    {
                        command.Execute(this.CommandParameter);
                    }
                }
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (this.OpenDropDownOnFocus && !this.IsReadOnly)
            {
                this.IsDropDownOpen = true;
            }
            TextBox textBox = this.EditableTextBox;
            if (textBox != null && (this.SelectAllTextEvent & SelectAllTextEvents.GotFocus) != 0)
            {
                textBox.SelectAll();
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (this.IsMouseWheelEnabled)
            {
                base.OnMouseWheel(e);
            }
        }

        /// <summary>
        /// Typed text filters the items (when <see cref="IsFilteringEnabled"/>) and selects the item
        /// whose text it matches in full (when <see cref="CanAutocompleteSelectItems"/>).
        /// </summary>
        private void OnEditableTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;
            if (!this.IsEditable || this.FilteringBehavior == null || textBox == null || textBox != this.EditableTextBox)
            {
                return;
            }

            string text = textBox.Text;
            this.Items.Filter = null;
            List<int> matches = this.FilteringBehavior.FindMatchingIndexes(text);
            List<object> matchingItems = matches.Select(index => this.Items[index]).ToList();
            int fullMatchIndex = this.FilteringBehavior.FindFullMatchIndex(matches.AsReadOnly());
            object fullMatch = fullMatchIndex >= 0 ? this.Items[fullMatchIndex] : null;

            if (this.IsFilteringEnabled && !string.IsNullOrEmpty(text))
            {
                this.Items.Filter = item => matchingItems.Contains(item);
            }

            if (this.CanAutocompleteSelectItems && fullMatch != null)
            {
                this.SelectedItem = fullMatch;
            }
        }

        private void CanSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.AllowMultipleSelection && this.IsEnabled;
        }

        private void SetAllSelected(bool select)
        {
            this.selectedItems.Clear();
            if (select)
            {
                foreach (object item in this.Items)
                {
                    this.selectedItems.Add(item);
                }
            }
        }

        private static void OnTemplatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadComboBox comboBox = (RadComboBox)d;
            ControlTemplate template = comboBox.IsEditable ? comboBox.EditableTemplate : comboBox.NonEditableTemplate;
            if (template != null)
            {
                comboBox.Template = template;
            }
        }

        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadComboBoxAutomationPeer peer = UIElementAutomationPeer.FromElement((RadComboBox)d) as RadComboBoxAutomationPeer;
            if (peer != null)
            {
                peer.RaiseExpandCollapseAutomationEvent((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue, PropertyChangedCallback callback = null)
        {
            return DependencyProperty.Register(name, type, typeof(RadComboBox), new PropertyMetadata(defaultValue, callback));
        }
    }

    /// <summary>
    /// An item of a <see cref="RadComboBox"/>.
    /// </summary>
    public class RadComboBoxItem : ComboBoxItem
    {
    }
}
