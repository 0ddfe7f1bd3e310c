namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// How many items an auto-complete box takes: one (its text becomes the item's text).
    /// </summary>
    public enum AutoCompleteSelectionMode
    {
        Single
    }

    /// <summary>
    /// A text box that suggests, in a drop-down under it, the items of ItemsSource whose text (the TextSearchPath
    /// property of the item, or the item itself) starts with what is typed, whatever the case. The typed text is
    /// SearchText (two-way by default); choosing a suggestion makes the text the item's text. The drop-down shows each
    /// item with DropDownItemTemplate.
    /// </summary>
    public class RadAutoCompleteBox : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(RadAutoCompleteBox), new PropertyMetadata(null));

        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            "SearchText", typeof(string), typeof(RadAutoCompleteBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSearchTextChanged));

        public static readonly DependencyProperty TextSearchPathProperty = DependencyProperty.Register(
            "TextSearchPath", typeof(string), typeof(RadAutoCompleteBox), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            "SelectionMode", typeof(AutoCompleteSelectionMode), typeof(RadAutoCompleteBox), new PropertyMetadata(AutoCompleteSelectionMode.Single));

        public static readonly DependencyProperty DropDownItemTemplateProperty = DependencyProperty.Register(
            "DropDownItemTemplate", typeof(DataTemplate), typeof(RadAutoCompleteBox), new PropertyMetadata(null, OnDropDownItemTemplateChanged));

        private readonly TextBox textBox = new TextBox();
        private readonly ListBox dropDown = new ListBox();
        private readonly Popup popup = new Popup();
        private readonly Grid root = new Grid();
        private bool updatingText;

        static RadAutoCompleteBox()
        {
            FocusableProperty.OverrideMetadata(typeof(RadAutoCompleteBox), new FrameworkPropertyMetadata(false));
        }

        public RadAutoCompleteBox()
        {
            this.popup.Child = this.dropDown;
            this.popup.PlacementTarget = this.textBox;
            this.popup.Placement = PlacementMode.Bottom;
            this.popup.StaysOpen = false;
            this.dropDown.MaxHeight = 200;

            this.root.Children.Add(this.textBox);
            this.root.Children.Add(this.popup);
            this.AddVisualChild(this.root);

            this.textBox.TextChanged += this.OnTextBoxTextChanged;
            this.textBox.PreviewKeyDown += this.OnTextBoxPreviewKeyDown;
            this.dropDown.PreviewMouseLeftButtonUp += (s, e) => this.ChooseSuggestion();
            this.dropDown.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter)
                {
                    this.ChooseSuggestion();
                    e.Handled = true;
                }
            };
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public string SearchText
        {
            get { return (string)this.GetValue(SearchTextProperty); }
            set { this.SetValue(SearchTextProperty, value); }
        }

        public string TextSearchPath
        {
            get { return (string)this.GetValue(TextSearchPathProperty); }
            set { this.SetValue(TextSearchPathProperty, value); }
        }

        public AutoCompleteSelectionMode SelectionMode
        {
            get { return (AutoCompleteSelectionMode)this.GetValue(SelectionModeProperty); }
            set { this.SetValue(SelectionModeProperty, value); }
        }

        public DataTemplate DropDownItemTemplate
        {
            get { return (DataTemplate)this.GetValue(DropDownItemTemplateProperty); }
            set { this.SetValue(DropDownItemTemplateProperty, value); }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return this.root;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.root.Measure(constraint);
            return this.root.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            this.root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        /// <summary>
        /// The items of ItemsSource whose text starts with the search text, whatever the case; none for an empty text.
        /// </summary>
        public IList<object> FindMatchingItems(string searchText)
        {
            List<object> matches = new List<object>();
            if (string.IsNullOrEmpty(searchText) || this.ItemsSource == null)
            {
                return matches;
            }

            foreach (object item in this.ItemsSource)
            {
                if (this.GetItemText(item).StartsWith(searchText, StringComparison.OrdinalIgnoreCase))
                {
                    matches.Add(item);
                }
            }
            return matches;
        }

        /// <summary>
        /// The text of an item: its TextSearchPath property's value, or the item itself without a path.
        /// </summary>
        public string GetItemText(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            string path = this.TextSearchPath;
            if (string.IsNullOrEmpty(path))
            {
                return item.ToString();
            }

            object value = item;
            foreach (string part in path.Split('.'))
            {
                if (value == null)
                {
                    break;
                }
                PropertyInfo property = value.GetType().GetProperty(part);
                value = property == null ? null : property.GetValue(value, null);
            }
            return value == null ? string.Empty : value.ToString();
        }

        private static void OnSearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadAutoCompleteBox box = (RadAutoCompleteBox)d;
            if (!box.updatingText && box.textBox.Text != (string)e.NewValue)
            {
                box.updatingText = true;
                box.textBox.Text = (string)e.NewValue ?? string.Empty;
                box.updatingText = false;
            }
        }

        private static void OnDropDownItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadAutoCompleteBox)d).dropDown.ItemTemplate = (DataTemplate)e.NewValue;
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.updatingText)
            {
                return;
            }

            this.updatingText = true;
            this.SearchText = this.textBox.Text;
            this.updatingText = false;

            IList<object> matches = this.FindMatchingItems(this.textBox.Text);
            this.dropDown.ItemsSource = matches;
            this.popup.IsOpen = matches.Count > 0 && this.textBox.IsKeyboardFocusWithin;
        }

        private void OnTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!this.popup.IsOpen)
            {
                return;
            }

            if (e.Key == Key.Down)
            {
                this.dropDown.SelectedIndex = Math.Min(this.dropDown.SelectedIndex + 1, this.dropDown.Items.Count - 1);
                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                this.dropDown.SelectedIndex = Math.Max(this.dropDown.SelectedIndex - 1, 0);
                e.Handled = true;
            }
            else if (e.Key == Key.Enter && this.dropDown.SelectedItem != null)
            {
                this.ChooseSuggestion();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                this.popup.IsOpen = false;
                e.Handled = true;
            }
        }

        private void ChooseSuggestion()
        {
            object item = this.dropDown.SelectedItem;
            if (item == null)
            {
                return;
            }

            this.popup.IsOpen = false;
            this.SearchText = this.GetItemText(item);
            this.textBox.CaretIndex = this.textBox.Text.Length;
        }
    }
}
