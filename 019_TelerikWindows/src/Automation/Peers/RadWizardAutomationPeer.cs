using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a RadWizard to UI automation as a pane; in full automation mode its item status lists its properties and the selected page index.
    /// </summary>
    public class RadWizardAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadWizardAutomationPeer(RadWizard owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Pane;
        }

        protected override string GetClassNameCore()
        {
            return "RadWizard";
        }

        protected override string GetAutomationIdCore()
        {
            string id = ((RadWizard)this.Owner).CachedAutomationId;
            return string.IsNullOrEmpty(id) ? base.GetAutomationIdCore() : id;
        }

        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode != AutomationMode.Full)
            {
                return base.GetItemStatusCore();
            }

            RadWizard wizard = (RadWizard)this.Owner;
            var properties = wizard.ListControlProperties();
            properties.Add(new PropertyValuePair("SelectedPageIndex", wizard.SelectedPageIndex));
            return properties.Serialize();
        }
    }
}
