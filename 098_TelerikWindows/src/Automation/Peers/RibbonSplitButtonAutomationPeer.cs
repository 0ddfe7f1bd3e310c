namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Defines an automation peer that exposes <see cref="RadRibbonSplitButton"/> to the automation layer.
    /// </summary>
    public class RibbonSplitButtonAutomationPeer : RadSplitButtonAutomationPeer
    {
        /// <summary>
        /// Kept as the concrete type so the status and name code can read Size, Text and Name
        /// without casting the base owner.
        /// </summary>
        private RadRibbonSplitButton buttonOwner;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonSplitButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner<see cref="RadRibbonSplitButton"/>.</param>
        public RibbonSplitButtonAutomationPeer(RadRibbonSplitButton owner)
            : base(owner)
        {
            this.buttonOwner = owner;
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonSplitButton).Name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>A string containing the name.</returns>
        protected override string GetNameCore()
        {
            // The base name (an explicit automation name or label) wins; the element's Name is
            // only a fallback, and an empty string is returned when neither is set.
            string name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            if (this.buttonOwner != null && !string.IsNullOrEmpty(this.buttonOwner.Name))
            {
                return this.buttonOwner.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            // Help text is the type name, the same string as the class name.
            return typeof(RadRibbonSplitButton).Name;
        }

        /// <summary>
        /// Gets the item status.
        /// </summary>
        /// <returns>A string containing the item status representation.</returns>
        protected override string GetItemStatusCore()
        {
            // Extra properties are serialized only in full automation mode; otherwise the base
            // status is returned unchanged.
            if (AutomationManager.AutomationMode == AutomationMode.Full && this.buttonOwner != null)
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
