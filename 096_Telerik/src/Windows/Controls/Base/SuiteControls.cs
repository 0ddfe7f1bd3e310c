using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Marks a control whose look comes from the theme.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ThemableAttribute : Attribute
    {
    }

    /// <summary>
    /// How typed text is matched against the text of the items.
    /// </summary>
    public enum TextSearchMode
    {
        StartsWith,
        StartsWithCaseSensitive,
        Contains,
        ContainsCaseSensitive
    }

    public static class TextSearchModeExtensions
    {
        public static bool IsContains(this TextSearchMode mode)
        {
            return mode == TextSearchMode.Contains || mode == TextSearchMode.ContainsCaseSensitive;
        }

        public static bool IsStartsWith(this TextSearchMode mode)
        {
            return mode == TextSearchMode.StartsWith || mode == TextSearchMode.StartsWithCaseSensitive;
        }

        public static bool IsCaseSensitive(this TextSearchMode mode)
        {
            return mode == TextSearchMode.StartsWithCaseSensitive || mode == TextSearchMode.ContainsCaseSensitive;
        }
    }

    public static partial class TextSearch
    {
        public static string GetTextPath(DependencyObject element)
        {
            return System.Windows.Controls.TextSearch.GetTextPath(element);
        }

        public static void SetTextPath(DependencyObject element, string path)
        {
            System.Windows.Controls.TextSearch.SetTextPath(element, path);
        }

        public static string ConvertToPlainText(object value)
        {
            return value != null ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// Fills <paramref name="matches"/> with the indexes (from <paramref name="startIndex"/> on) of
        /// the items whose text matches <paramref name="text"/>, leaving out <paramref name="excludedItems"/>;
        /// returns the index of the first item whose text equals it, or -1.
        /// </summary>
        public static int FindMatchingItems(ItemsControl itemsControl, string text, TextSearchMode mode, int startIndex, ref List<int> matches, IList excludedItems)
        {
            int fullMatchIndex = -1;
            if (string.IsNullOrEmpty(text))
            {
                return fullMatchIndex;
            }

            StringComparison comparison = mode.IsCaseSensitive() ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int index = startIndex; index < itemsControl.Items.Count; index++)
            {
                object item = itemsControl.Items[index];
                if (excludedItems != null && excludedItems.Contains(item))
                {
                    continue;
                }

                string itemText = GetPrimaryTextFromItem(itemsControl, item);
                bool isMatch = mode.IsContains() ? itemText.IndexOf(text, comparison) > -1 : itemText.StartsWith(text, comparison);
                if (isMatch)
                {
                    matches.Add(index);
                    if (fullMatchIndex < 0 && string.Equals(itemText, text, comparison))
                    {
                        fullMatchIndex = index;
                    }
                }
            }

            return fullMatchIndex;
        }
    }

    /// <summary>
    /// A button that opens its drop-down content in a popup when clicked.
    /// </summary>
    public class RadDropDownButton : RadButton, IPopupHost
    {
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(RadDropDownButton), new PropertyMetadata(null, OnDropDownContentChanged));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadDropDownButton), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged, CoerceIsOpen));

        /// <summary>
        /// While set, the open drop-down stays open: IsOpen = false is refused and a click outside leaves it.
        /// </summary>
        public static readonly DependencyProperty KeepOpenProperty =
            DependencyProperty.Register("KeepOpen", typeof(bool), typeof(RadDropDownButton), new PropertyMetadata(false, OnKeepOpenChanged));

        public static readonly RoutedEvent DropDownOpeningEvent =
            EventManager.RegisterRoutedEvent("DropDownOpening", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadDropDownButton));

        public static readonly RoutedEvent DropDownOpenedEvent =
            EventManager.RegisterRoutedEvent("DropDownOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadDropDownButton));

        public static readonly RoutedEvent DropDownClosedEvent =
            EventManager.RegisterRoutedEvent("DropDownClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadDropDownButton));

        private readonly Popup popup;

        public RadDropDownButton()
        {
            this.popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            this.popup.Closed += (s, e) => this.IsOpen = false;
        }

        public event RoutedEventHandler DropDownOpening
        {
            add { this.AddHandler(DropDownOpeningEvent, value); }
            remove { this.RemoveHandler(DropDownOpeningEvent, value); }
        }

        public event RoutedEventHandler DropDownOpened
        {
            add { this.AddHandler(DropDownOpenedEvent, value); }
            remove { this.RemoveHandler(DropDownOpenedEvent, value); }
        }

        public object DropDownContent
        {
            get { return this.GetValue(DropDownContentProperty); }
            set { this.SetValue(DropDownContentProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        public bool KeepOpen
        {
            get { return (bool)this.GetValue(KeepOpenProperty); }
            set { this.SetValue(KeepOpenProperty, value); }
        }

        /// <summary>
        /// The popup that shows the drop-down content.
        /// </summary>
        public Popup DropDownPopup
        {
            get { return this.popup; }
        }

        /// <summary>
        /// Where the popup opens, relative to its placement target.
        /// </summary>
        public void SetPopupPlacement(PlacementMode placement)
        {
            this.popup.Placement = placement;
        }

        /// <summary>
        /// Places the popup relative to another element than the button.
        /// </summary>
        public void SetPopupPlacementTarget(UIElement target)
        {
            this.popup.PlacementTarget = target ?? this;
        }

        void IPopupHost.Close()
        {
            this.IsOpen = false;
        }

        protected override void OnClick()
        {
            base.OnClick();
            this.IsOpen = !this.IsOpen;
        }

        private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadDropDownButton button = (RadDropDownButton)d;
            button.popup.Child = e.NewValue as UIElement ?? new ContentPresenter { Content = e.NewValue };
        }

        private static object CoerceIsOpen(DependencyObject d, object value)
        {
            RadDropDownButton button = (RadDropDownButton)d;
            return button.KeepOpen && button.IsOpen && !(bool)value ? true : value;
        }

        private static void OnKeepOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadDropDownButton)d).popup.StaysOpen = (bool)e.NewValue;
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadDropDownButton button = (RadDropDownButton)d;
            bool isOpen = (bool)e.NewValue;
            if (isOpen)
            {
                // Opening handlers may still move or resize the popup before it shows.
                button.RaiseEvent(new RadRoutedEventArgs(DropDownOpeningEvent, button));
            }

            button.popup.IsOpen = isOpen;
            button.RaiseEvent(new RadRoutedEventArgs(isOpen ? DropDownOpenedEvent : DropDownClosedEvent, button));
        }
    }

    /// <summary>
    /// Attached tool-tip content of an element, shown through the WPF tool-tip service.
    /// </summary>
    public static class RadToolTipService
    {
        public static readonly DependencyProperty ToolTipContentProperty =
            DependencyProperty.RegisterAttached("ToolTipContent", typeof(object), typeof(RadToolTipService), new PropertyMetadata(null, OnToolTipChanged));

        public static readonly DependencyProperty ToolTipContentTemplateProperty =
            DependencyProperty.RegisterAttached("ToolTipContentTemplate", typeof(DataTemplate), typeof(RadToolTipService), new PropertyMetadata(null, OnToolTipChanged));

        public static object GetToolTipContent(DependencyObject element)
        {
            return element.GetValue(ToolTipContentProperty);
        }

        public static void SetToolTipContent(DependencyObject element, object value)
        {
            element.SetValue(ToolTipContentProperty, value);
        }

        public static DataTemplate GetToolTipContentTemplate(DependencyObject element)
        {
            return (DataTemplate)element.GetValue(ToolTipContentTemplateProperty);
        }

        public static void SetToolTipContentTemplate(DependencyObject element, DataTemplate value)
        {
            element.SetValue(ToolTipContentTemplateProperty, value);
        }

        /// <summary>
        /// Whether the element shows its tool tip, and the tool tip's place and timing: the WPF
        /// tool-tip service's settings of the element.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = ToolTipService.IsEnabledProperty;

        public static bool GetIsEnabled(DependencyObject element)
        {
            return ToolTipService.GetIsEnabled(element);
        }

        public static double GetHorizontalOffset(DependencyObject element)
        {
            return ToolTipService.GetHorizontalOffset(element);
        }

        public static double GetVerticalOffset(DependencyObject element)
        {
            return ToolTipService.GetVerticalOffset(element);
        }

        public static System.Windows.Controls.Primitives.PlacementMode GetPlacement(DependencyObject element)
        {
            return ToolTipService.GetPlacement(element);
        }

        public static UIElement GetPlacementTarget(DependencyObject element)
        {
            return ToolTipService.GetPlacementTarget(element);
        }

        public static Rect GetPlacementRectangle(DependencyObject element)
        {
            return ToolTipService.GetPlacementRectangle(element);
        }

        public static void SetBetweenShowDelay(DependencyObject element, int value)
        {
            ToolTipService.SetBetweenShowDelay(element, value);
        }

        public static int GetInitialShowDelay(DependencyObject element)
        {
            return ToolTipService.GetInitialShowDelay(element);
        }

        public static int GetShowDuration(DependencyObject element)
        {
            return ToolTipService.GetShowDuration(element);
        }

        public static int GetBetweenShowDelay(DependencyObject element)
        {
            return ToolTipService.GetBetweenShowDelay(element);
        }

        private static void OnToolTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            object content = GetToolTipContent(d);
            d.SetValue(ToolTipService.ToolTipProperty, content == null ? null : new ToolTip { Content = content, ContentTemplate = GetToolTipContentTemplate(d) });
        }
    }

    /// <summary>
    /// A header that shows or hides its content.
    /// </summary>
    public class RadExpander : Expander
    {
    }

    /// <summary>
    /// When a text box writes its text back to the source: on Enter, or on every change.
    /// </summary>
    public static class TextBoxBehavior
    {
        public static readonly DependencyProperty UpdateTextOnEnterProperty =
            DependencyProperty.RegisterAttached("UpdateTextOnEnter", typeof(bool), typeof(TextBoxBehavior), new PropertyMetadata(false, OnUpdateTextOnEnterChanged));

        public static readonly DependencyProperty UpdateTextOnTextChangedProperty =
            DependencyProperty.RegisterAttached("UpdateTextOnTextChanged", typeof(bool), typeof(TextBoxBehavior), new PropertyMetadata(false, OnUpdateTextOnTextChangedChanged));

        public static bool GetUpdateTextOnEnter(DependencyObject element)
        {
            return (bool)element.GetValue(UpdateTextOnEnterProperty);
        }

        public static void SetUpdateTextOnEnter(DependencyObject element, bool value)
        {
            element.SetValue(UpdateTextOnEnterProperty, value);
        }

        public static bool GetUpdateTextOnTextChanged(DependencyObject element)
        {
            return (bool)element.GetValue(UpdateTextOnTextChangedProperty);
        }

        public static void SetUpdateTextOnTextChanged(DependencyObject element, bool value)
        {
            element.SetValue(UpdateTextOnTextChangedProperty, value);
        }

        private static void OnUpdateTextOnEnterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            if (textBox != null)
            {
                textBox.KeyDown -= OnTextBoxKeyDown;
                if ((bool)e.NewValue)
                {
                    textBox.KeyDown += OnTextBoxKeyDown;
                }
            }
        }

        private static void OnUpdateTextOnTextChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            if (textBox != null)
            {
                textBox.TextChanged -= OnTextBoxTextChanged;
                if ((bool)e.NewValue)
                {
                    textBox.TextChanged += OnTextBoxTextChanged;
                }
            }
        }

        private static void OnTextBoxKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                UpdateSource((TextBox)sender);
            }
        }

        private static void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateSource((TextBox)sender);
        }

        private static void UpdateSource(TextBox textBox)
        {
            System.Windows.Data.BindingExpression expression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (expression != null)
            {
                expression.UpdateSource();
            }
        }
    }
}
