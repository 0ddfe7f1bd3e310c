using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="RadRibbonButton"/> types to UI Automation.
    /// </summary>
    public class RibbonButtonAutomationPeer : RadButtonAutomationPeer
    {
        /// <summary>
        /// The typed owner is kept for the ribbon-only properties reported in the status.
        /// </summary>
        private RadRibbonButton buttonOwner;

        /// <summary>
        /// Initializes a new instance of the RibbonButtonAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner button of the automation peer.</param>
        public RibbonButtonAutomationPeer(RadRibbonButton owner)
            : base(owner)
        {
            this.buttonOwner = owner;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonButton).Name;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the RadRibbonButton control that is associated with the item that's associated with this AutomationPeer.
        /// </summary>
        /// <returns>The help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonButton).Name;
        }

        /// <summary>
        /// Gets the text label of the RadRibbonButton element.
        /// </summary>
        /// <returns>The text label of the RadButton element that is associated with the automation peer.</returns>
        protected override string GetNameCore()
        {
            // Uses the base name first, then the element's x:Name, then an empty string.
            var name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            if (this.buttonOwner != null
                && !string.IsNullOrEmpty(this.buttonOwner.Name))
            {
                return this.buttonOwner.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the status of this RadRibbonButton available to accessibility applications.
        /// </summary>
        /// <returns>The status of a RadRibbonButton instance as string.</returns>
        protected override string GetItemStatusCore()
        {
            // Full mode reports the content-control properties plus IsBackgroundVisible, Size and
            // Text.
            if (AutomationManager.AutomationMode == AutomationMode.Full
                && this.buttonOwner != null)
            {
                var propertiesList = this.buttonOwner.ListContentControlProperties();
                propertiesList.Add(new PropertyValuePair("IsBackgroundVisible", this.buttonOwner.IsBackgroundVisible));
                propertiesList.Add(new PropertyValuePair("Size", this.buttonOwner.Size));
                propertiesList.Add(new PropertyValuePair("Text", this.buttonOwner.Text));
                return propertiesList.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
