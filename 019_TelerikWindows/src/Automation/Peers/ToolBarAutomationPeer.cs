namespace Telerik.Windows.Automation.Peers
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes a RadToolBar to UI Automation; its status in full automation mode lists its properties.
    /// </summary>
    public class ToolBarAutomationPeer : System.Windows.Automation.Peers.ToolBarAutomationPeer
    {
        public ToolBarAutomationPeer(ToolBar owner)
            : base(owner)
        {
        }

        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                return this.GetItemProperties().Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// The tool bar's framework element properties, then its band, band index, orientation and overflow state.
        /// </summary>
        protected List<PropertyValuePair> GetItemProperties()
        {
            ToolBar toolBar = (ToolBar)this.Owner;
            List<PropertyValuePair> properties = toolBar.ListFrameworkElementProperties();
            properties.Add(new PropertyValuePair("Band", toolBar.Band));
            properties.Add(new PropertyValuePair("BandIndex", toolBar.BandIndex));
            properties.Add(new PropertyValuePair("Orientation", toolBar.Orientation));
            properties.Add(new PropertyValuePair("IsOverflowOpen", toolBar.IsOverflowOpen));
            properties.Add(new PropertyValuePair("HasOverflowItems", toolBar.HasOverflowItems));
            return properties;
        }
    }
}
