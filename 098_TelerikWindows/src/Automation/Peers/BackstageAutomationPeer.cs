using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// BackstageAutomationPeer class.
    /// </summary>
    public class BackstageAutomationPeer : RadTabControlAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the BackstageAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner of the BackstageAutomationPeer.</param>
        public BackstageAutomationPeer(RadRibbonBackstage owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Creates AutomationPeer for the item.
        /// </summary>
        /// <param name="item">The item to Create AutomationPeer for.</param>
        /// <returns>ItemAutomationPeer.</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // A null item gets no peer.
            if (item != null)
            {
                return new BackstageItemAutomationPeer(item, this);
            }

            return null;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            // The class name and help text are both the backstage type name, so automation clients
            // can tell this control apart from a plain tab control.
            return typeof(RadRibbonBackstage).Name;
        }

        /// <summary>
        /// Gets the help text string for the UI that is associated with the BackstageAutomationPeer.
        /// </summary>
        /// <returns>The help text string for the UI that is associated with the BackstageAutomationPeer.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonBackstage).Name;
        }

        /// <summary>
        /// Gets the name string for the element associated with the automation peer.
        /// </summary>
        /// <returns>The name of the element for a ComboBox.</returns>
        protected override string GetNameCore()
        {
            var name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            // If the base class gives no name, the element's x:Name is used, so the backstage can
            // still be found by automation.
            var radRibbonBackstage = this.Owner as RadRibbonBackstage;
            if (radRibbonBackstage != null
                && !string.IsNullOrEmpty(radRibbonBackstage.Name))
            {
                return radRibbonBackstage.Name;
            }

            return string.Empty;
        }
    }
}
