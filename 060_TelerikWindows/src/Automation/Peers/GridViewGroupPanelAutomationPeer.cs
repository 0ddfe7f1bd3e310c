/*
 * Exposes the grouping panel to UI Automation as a List. GetChildrenCore filters the platform's
 * child peers so that only those matching the group panel cell peer type stay visible to clients.
 * Those cell peers act as the list items and can be invoked to request a sort of their group.
 */
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the GridViewGroupPanel.
    /// </summary>
    public class GridViewGroupPanelAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the GridViewGroupPanelAutomationPeer class.
        /// </summary>
        public GridViewGroupPanelAutomationPeer(GridViewGroupPanel owner)
            : base(owner)
        {            
        }

        #region AutomationPeer overrides

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as List, matching the ListItem type reported by the cell peers.
            return AutomationControlType.List;
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass of the panel reports its own class name.
            return this.Owner.GetType().Name;
        }

        protected override string GetNameCore()
        {
            // A non-empty explicit name wins over the constant.
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            return "GridViewGroupPanel";
        }   
     
        protected override System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            var childAutomationPeers = base.GetChildrenCore();

            if (childAutomationPeers != null && childAutomationPeers.Count > 0)
            {
                // Keeps a peer when its runtime type is GridViewGroupPanelCellAutomationPeer or
                // one of that type's base classes. Null entries are dropped, and the filtered list
                // is a new copy.
                return childAutomationPeers.Where(chp => chp != null && chp.GetType().IsAssignableFrom(typeof(GridViewGroupPanelCellAutomationPeer))).ToList();
            }
            
            // A null or empty base list becomes a fresh empty list, so callers never get null.
            return new System.Collections.Generic.List<AutomationPeer>();
        }

        #endregion
    }
}
