using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A gallery inside a ribbon group: a row of items with a button that opens all of them in a popup
    /// (template part "PopupButton"); when the group is too narrow it is compressed to a single button
    /// (template part "CollapsedButton").
    /// </summary>
    public class RadRibbonGallery : RadGallery
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadRibbonGallery), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty IsCompressedProperty =
            DependencyProperty.Register("IsCompressed", typeof(bool), typeof(RadRibbonGallery), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Whether all items show in the popup (header items only show then).
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Whether the gallery shows only its collapsed button.
        /// </summary>
        public bool IsCompressed
        {
            get { return (bool)this.GetValue(IsCompressedProperty); }
            set { this.SetValue(IsCompressedProperty, value); }
        }

        internal UIElement PopupButtonElement { get; private set; }

        internal UIElement CollapsedButtonElement { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.PopupButtonElement = this.GetTemplateChild("PopupButton") as UIElement;
            this.CollapsedButtonElement = this.GetTemplateChild("CollapsedButton") as UIElement;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new RibbonGalleryAutomationPeer(this);
        }
    }
}
