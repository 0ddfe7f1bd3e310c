using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="RadRibbonComboBox"/> types to UI Automation. 
    /// </summary>
    public class RibbonComboBoxAutomationPeer : RadComboBoxAutomationPeer
    {
        /// <summary>
        /// Constructs a new instance of RibbonComboBoxAutomationPeer.
        /// </summary>
        /// <param name="owner">The <c>RadRibbonComboBox</c> owner of this peer.</param>
        public RibbonComboBoxAutomationPeer(RadRibbonComboBox owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            // The class name and help text both report the ribbon combo box type, not the base
            // combo box type.
            return typeof(RadRibbonComboBox).Name;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the RadRibbonComboBox control that is associated with the item that's associated with this AutomationPeer.
        /// </summary>
        /// <returns>The help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonComboBox).Name;
        }

        /// <summary>
        /// Creates an ItemAutomationPeer for the specified item.
        /// </summary>
        /// <param name="item">The item to create the AutomationPeer for.</param>
        /// <returns>An ItemAutomationPeer instance.</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            if (item != null)
            {
                // Items that are not RadRibbonComboBoxItem containers, such as data items, are
                // handled by the base combo box peer.
                var container = item as RadRibbonComboBoxItem;
                if (container != null)
                {
                    return new RibbonComboBoxItemAutomationPeer(container, this);
                }

                return base.CreateItemAutomationPeer(item);
            }

            return null;
        }

        /// <summary>
        /// Gets the text label of the RadRibbonComboBox control.
        /// </summary>
        /// <returns>The text label of the RadRibbonComboBox element.</returns>
        protected override string GetNameCore()
        {
            var name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            // If the base class gives no name, the control's x:Name is used.
            var ribbonComboBox = this.Owner as RadRibbonComboBox;
            if (ribbonComboBox != null
                && !string.IsNullOrEmpty(ribbonComboBox.Name))
            {
                return ribbonComboBox.Name;
            }

            return string.Empty;
        }
    }
}
