using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// BackstageItemAutomationPeer class.
    /// </summary>
    public class BackstageItemAutomationPeer : RadTabItemAutomationPeer, IInvokeProvider
    {
        /// <summary>
        /// Initializes a new instance of the BackstageItemAutomationPeer class.
        /// </summary>
        /// <param name="item">The Item of the BackstageItemAutomationPeer.</param>
        /// <param name="backstageAutomationPeer">The owner of the BackstageItemAutomationPeer.</param>
        public BackstageItemAutomationPeer(object item, BackstageAutomationPeer backstageAutomationPeer)
            : base(item, backstageAutomationPeer)
        {
        }

        /// <summary>
        /// Looks up the container every time it is read, because containers can be generated or
        /// recycled while the peer still exists. Null if the parent peer, the backstage or the
        /// container is missing.
        /// </summary>
        private RadRibbonBackstageItem BackstageItem
        {
            get
            {
                RadRibbonBackstage backstage = null;

                if (this.ItemsControlAutomationPeer != null)
                {
                    backstage = this.ItemsControlAutomationPeer.Owner as RadRibbonBackstage;
                }

                if (backstage != null)
                {
                    return backstage.ItemContainerGenerator.ContainerFromItem(this.Item) as RadRibbonBackstageItem;
                }

                return null;
            }
        }

        /// <summary>
        /// Sends a request to activate the control and initiate its single, unambiguous action.
        /// </summary>
        public void Invoke()
        {
            // Only items that cannot be selected are invoked, and they run their click action.
            // Items that can be selected are activated through SelectionItem, so Invoke does
            // nothing for them.
            if (this.IsEnabled() && this.BackstageItem != null && !this.BackstageItem.IsSelectable)
            {
                this.BackstageItem.ExecuteClick();
            }
        }

        /// <summary>
        /// Gets an object that supports the GetPattern count patternInterface pattern on the automation peer's owner.
        /// </summary>
        /// <param name="patternInterface">An enumeration that specifies the pattern to get.</param>
        /// <returns>An object that implements the patternInterface interface, or null if the automation peer doesn't support the patternInterface patternInterface or is not enabled.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (this.BackstageItem == null)
            {
                return base.GetPattern(patternInterface);
            }

            // Each item gets exactly one of the two patterns: SelectionItem if it can be selected,
            // Invoke if it cannot.
            bool returnSelectionItem = patternInterface == PatternInterface.SelectionItem && this.BackstageItem.IsSelectable;
            bool returnInvokeProvider = patternInterface == PatternInterface.Invoke && !this.BackstageItem.IsSelectable;
            if (returnSelectionItem || returnInvokeProvider)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonBackstageItem).Name;
        }

        /// <summary>
        /// Gets the help text string for the UI that is associated with the BackstageItemAutomationPeer.
        /// </summary>
        /// <returns>The help text string for the UI that is associated with the BackstageItemAutomationPeer.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonBackstageItem).Name;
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

            // If the base class gives no name, the container's x:Name is used.
            if (this.BackstageItem != null
                && !string.IsNullOrEmpty(this.BackstageItem.Name))
            {
                return this.BackstageItem.Name;
            }

            return string.Empty;
        }
    }
}
