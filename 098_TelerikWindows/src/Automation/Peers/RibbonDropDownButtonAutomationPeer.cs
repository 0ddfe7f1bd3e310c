using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="RadRibbonDropDownButton"/> types to UI Automation.
    /// </summary>
    public class RibbonDropDownButtonAutomationPeer : RadDropDownButtonAutomationPeer
    {
        /// <summary>
        /// The typed owner is kept for the ribbon-only Size and Text reported in the status.
        /// </summary>
        private RadRibbonDropDownButton buttonOwner;

        /// <summary>
        /// Initializes a new instance of the RibbonDropDownButtonAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner button of the automation peer.</param>
        public RibbonDropDownButtonAutomationPeer(RadRibbonDropDownButton owner)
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
            return typeof(RadRibbonDropDownButton).Name;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the RadRibbonDropDownButton control that is associated with the item that's associated with this AutomationPeer.
        /// </summary>
        /// <returns>The help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonDropDownButton).Name;
        }

        /// <summary>
        /// Gets the text label of the RadRibbonDropDownButton element.
        /// </summary>
        /// <returns>The text label of the RadRibbonDropDownButton element that is associated with the automation peer.</returns>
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
        /// Gets the status of this RadRibbonDropDownButton available to accessibility applications.
        /// </summary>
        /// <returns>The status of a RadRibbonDropDownButton instance as string.</returns>
        protected override string GetItemStatusCore()
        {
            // Full mode adds Size and Text to the base drop-down properties.
            if (AutomationManager.AutomationMode == AutomationMode.Full
                && this.buttonOwner != null)
            {
                var propertiesList = this.GetProperties();
                propertiesList.Add(new PropertyValuePair("Size", this.buttonOwner.Size));
                propertiesList.Add(new PropertyValuePair("Text", this.buttonOwner.Text));
                return propertiesList.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
