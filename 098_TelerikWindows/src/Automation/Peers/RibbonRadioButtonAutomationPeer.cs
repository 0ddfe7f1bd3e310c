using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="RadRibbonRadioButton"/> types to UI Automation.
    /// </summary>
    public class RibbonRadioButtonAutomationPeer : RadRadioButtonAutomationPeer
    {
        /// <summary>
        /// The typed owner is kept so that Size and Text can be read without casting.
        /// </summary>
        private RadRibbonRadioButton buttonOwner;

        /// <summary>
        /// Initializes a new instance of the RibbonRadioButtonAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner button of the automation peer.</param>
        public RibbonRadioButtonAutomationPeer(RadRibbonRadioButton owner)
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
            return typeof(RadRibbonRadioButton).Name;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the RadRibbonRadiobutton control that is associated with the item that's associated with this AutomationPeer.
        /// </summary>
        /// <returns>The help text string.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonRadioButton).Name;
        }

        /// <summary>
        /// Gets the text label of the RadRibbonRadiobutton element.
        /// </summary>
        /// <returns>The text label of the RadRibbonRadiobutton element that is associated with the automation peer.</returns>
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
        /// Gets the status of this RadRibbonRadiobutton available to accessibility applications.
        /// </summary>
        /// <returns>The status of a RadRibbonRadiobutton instance as string.</returns>
        protected override string GetItemStatusCore()
        {
            // Full mode adds the ribbon-specific Size and Text to the base properties.
            if (AutomationManager.AutomationMode == AutomationMode.Full
                && this.buttonOwner != null)
            {
                var properties = this.GetProperties();
                properties.Add(new PropertyValuePair("Size", this.buttonOwner.Size));
                properties.Add(new PropertyValuePair("Text", this.buttonOwner.Text));
                return properties.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
