namespace Telerik.Windows.Controls
{
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Provides automatic display of tooltip for text cut by the width of the <see cref="RadComboBox"/>.
    /// </summary>
    public static class ComboBoxToolTipHelper
    {
        /// <summary>
        /// Identifies the ShowToolTipOnTrimmedText attached property.
        /// </summary>
        public static readonly DependencyProperty ShowToolTipOnTrimmedTextProperty =
            DependencyProperty.RegisterAttached(
                "ShowToolTipOnTrimmedText",
                typeof(bool),
                typeof(ComboBoxToolTipHelper),
                new PropertyMetadata(false, new PropertyChangedCallback(OnShowToolTipOnTrimmedTextChanged)));

        /// <summary>
        /// Gets value indicating whether the tooltip is displayed for trimmed text.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>True if the tooltip is displayed; otherwise false.</returns>
        public static bool GetShowToolTipOnTrimmedText(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowToolTipOnTrimmedTextProperty);
        }

        /// <summary>
        /// Sets value indicating whether the tooltip is displayed for trimmed text.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">True to display the tooltip; otherwise False.</param>
        public static void SetShowToolTipOnTrimmedText(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowToolTipOnTrimmedTextProperty, value);
        }

        private static void OnShowToolTipOnTrimmedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as RadComboBox;
            if (comboBox != null)
            {
                // Removing first keeps toggling the property from attaching the handler twice;
                // removing a handler that was never added does nothing.
                comboBox.RemoveHandler(ToolTipService.ToolTipOpeningEvent, new RoutedEventHandler(ToolTipOpening));

                // Editable boxes never get the handler, so they show their tooltip by the normal
                // rules.
                if ((bool)e.NewValue && !comboBox.IsEditable)
                {
                    comboBox.AddHandler(ToolTipService.ToolTipOpeningEvent, new RoutedEventHandler(ToolTipOpening));
                }
            }
        }

        private static void ToolTipOpening(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as RadComboBox;
            if (comboBox != null)
            {
                // With no text there is nothing that can be cut off, so the tooltip is suppressed.
                if (string.IsNullOrEmpty(comboBox.Text))
                {
                    e.Handled = true;
                    return;
                }

                // Relies on the template having a ContentPresenter named "Content"; without it the
                // tooltip opens unchanged.
                var content = comboBox.ChildrenOfType<ContentPresenter>().FirstOrDefault(x => x.Name == "Content");
                if (content != null)
                {
                    // The tooltip shows only while the drop-down is closed and the text is wider
                    // than the presenter.
                    e.Handled = comboBox.IsDropDownOpen || !IsTextTrimmed(comboBox, content, comboBox.Text);
                }
            }
        }

        private static bool IsTextTrimmed(RadComboBox comboBox, ContentPresenter presenter, string text)
        {
            Typeface typeface = new Typeface(comboBox.FontFamily, comboBox.FontStyle, comboBox.FontWeight, comboBox.FontStretch);

            var formattedText = new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                comboBox.FlowDirection,
                typeface,
                comboBox.FontSize,
                comboBox.Foreground);

            // Measures with the box's own font settings against the presenter's rendered width;
            // before layout that width is 0, so any text counts as trimmed.
            return formattedText.Width > presenter.ActualWidth;
        }
    }
}
