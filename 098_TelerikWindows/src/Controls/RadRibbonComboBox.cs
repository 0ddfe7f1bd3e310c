namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Automation.Peers;

    // Ribbon flavour of the combo box; it produces RadRibbonComboBoxItem containers so items pick
    // up ribbon styling.
    [TelerikToolboxCategory("Navigation")]
    [Themable]
#pragma warning disable CS0618 // Type or member is obsolete
    public class RadRibbonComboBox : RadComboBox, IThemable, IPopupWrapperOwner
#pragma warning restore CS0618 // Type or member is obsolete
    {
        static RadRibbonComboBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRibbonComboBox), new FrameworkPropertyMetadata(typeof(RadRibbonComboBox)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadRibbonComboBox"/> class.
        /// </summary>
        public RadRibbonComboBox()
        {
        }

        /// <summary>
        /// Resets the theme to its default value.
        /// </summary>
        public void ResetTheme()
        {
            // Restores the default style key, which is the same key OnInitialized sets.
            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonComboBox));
        }

        /// <summary>
        /// Always false, so the drop-down popup stays open when keyboard focus moves inside it.
        /// </summary>
        bool IPopupWrapperOwner.ShouldCloseOnKeyboardFocusWithinChanged(System.Windows.UIElement eventOriginalSource)
        {
            return false;
        }

        /// <summary>
        /// Returns a new instance of RadRibbonComboBoxItem.
        /// </summary>
        /// <returns> a new <see cref="RadRibbonComboBoxItem"/>.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Data items are wrapped in the ribbon item type so they use its default style.
            return new RadRibbonComboBoxItem();
        }

        /// <summary>
        /// Returns class-specific System.Windows.Automation.Peers.AutomationPeer subclass
        /// to be used by the automation infrastructure. 
        /// </summary> 
        /// <returns>The class-specific RibbonComboBoxAutomationPeer subclass to return.</returns> 
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The automation mode chooses the peer: none at all, the plain combo box peer, or the
            // ribbon specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Raw:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RibbonComboBoxAutomationPeer(this);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the specified item is its own container.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the item is an a <see cref="RadRibbonComboBoxItem"/>; otherwise, false.</returns> 
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Ribbon items placed directly in Items are used as they are; anything else, even a
            // plain RadComboBoxItem, gets wrapped.
            bool isItsOwnContainer = item is RadRibbonComboBoxItem;
            return isItsOwnContainer;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonComboBox));
        }
    }
}
