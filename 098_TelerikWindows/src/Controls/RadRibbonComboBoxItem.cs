namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Ribbon styled container for entries of RadRibbonComboBox; its only job is giving its own
    /// type as the style key.
    /// </summary>
    [TelerikToolboxCategory("Navigation")]
    public class RadRibbonComboBoxItem : RadComboBoxItem
    {
        static RadRibbonComboBoxItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRibbonComboBoxItem), new FrameworkPropertyMetadata(typeof(RadRibbonComboBoxItem)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadRibbonComboBoxItem"/> class.
        /// </summary>
        public RadRibbonComboBoxItem()
        {
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Sets the theming key to this type so the ribbon item style is used instead of the
            // base combo item style.
            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonComboBoxItem));
        }
    }
}
