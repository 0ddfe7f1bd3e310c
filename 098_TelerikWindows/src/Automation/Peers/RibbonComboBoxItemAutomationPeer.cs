using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="RadRibbonComboBoxItem"/> instances to UI Automation. 
    /// </summary>
    public class RibbonComboBoxItemAutomationPeer : RadComboBoxItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonComboBoxItemAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner of this ItemAutomationPeer.</param>
        /// <param name="parentPeer">The parent ItemsControlAutomationPeer of this ItemAutomationPeer.</param>
        public RibbonComboBoxItemAutomationPeer(RadRibbonComboBoxItem owner, RibbonComboBoxAutomationPeer parentPeer)
            : base(owner, parentPeer)
        {
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            // The class name and help text are the ribbon item's type name.
            return typeof(RadRibbonComboBoxItem).Name;
        }

        /// <summary>
        /// Gets the help text string for the UI that is associated with the RibbonComboBoxItemAutomationPeer.
        /// </summary>
        /// <returns>The help text string for the UI that is associated with the RibbonComboBoxItemAutomationPeer.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonComboBoxItem).Name;
        }

        /// <summary>
        /// Gets the name string for the element associated with the automation peer.
        /// </summary>
        /// <returns>The name of the element for a ComboBox.</returns>
        protected override string GetNameCore()
        {
            // Never returns null. With no name from the base class, it returns an empty string.
            var name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            return string.Empty;
        }
    }
}
