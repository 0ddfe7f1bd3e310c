/*
 * Exposes one cell of the grouping panel to UI Automation as a ListItem that supports the Invoke
 * pattern. Invoking the cell asks it to raise a sort request for its group. Without an explicit
 * automation id, the id is the cell content's text. In Peers mode the item status carries that
 * content and the sort direction ahead of the cell's base status.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the GridViewGroupPanelCell.
    /// </summary>
    public class GridViewGroupPanelCellAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        /// <summary>
        /// Initializes a new instance of the GridViewGroupPanelCellAutomationPeer class.
        /// </summary>
        public GridViewGroupPanelCellAutomationPeer(GridViewGroupPanelCell owner)
            : base(owner)
        {            
        }

        #region AutomationPeer overrides

        public override object GetPattern(PatternInterface patternInterface)
        {
            // The peer implements IInvokeProvider itself, so it returns itself for Invoke; every
            // other pattern goes to the base implementation.
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        protected override string GetHelpTextCore()
        {
            // A constant, independent of which group the cell represents.
            return "GridViewGroupPanelCell";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // ListItem, pairing with the List type reported by the group panel peer.
            return AutomationControlType.ListItem;
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass reports its own class name.
            return this.Owner.GetType().Name;
        }

        protected override string GetAutomationIdCore()
        {
            string baseAutomationId = base.GetAutomationIdCore();

            if (!string.IsNullOrEmpty(baseAutomationId))
            {
                return baseAutomationId;
            }

            // The owner is read through ContentControl, so only its Content is used for the id.
            ContentControl contentControl = this.Owner as ContentControl;

            if (contentControl != null && contentControl.Content != null)
            {
                // Content is formatted with ToString, so a string header such as "Country" gives
                // the id "Country".
                return contentControl.Content.ToString();
            }

            // Without content, the id is an empty string rather than the base value.
            return string.Empty;
        }

        protected override string GetNameCore()
        {
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            // Reached only when baseName is null or empty, so the result is the prefix
            // "GridViewGroupPanelCell_" with nothing after it.
            return string.Format("GridViewGroupPanelCell_{0}", baseName);            
        }

        protected override string GetItemStatusCore()
        {
            // In any mode other than Peers, the platform's status is returned unchanged.
            if(AutomationManager.AutomationMode != AutomationMode.Peers)
            {
                return base.GetItemStatusCore();
            }

            var groupPanelCell = this.Owner as GridViewGroupPanelCell;

            if(groupPanelCell != null)
            {
                // Missing content or an unset sort direction become empty fields. Content
                // "Country" sorted ascending gives "Country!#Ascending!#".
                string automationProperties = string.Format("{0}!#{1}!#",
                    groupPanelCell.Content != null ? groupPanelCell.Content.ToString() : string.Empty,
                    groupPanelCell.SortDirection.HasValue ? groupPanelCell.SortDirection.ToString() : string.Empty);

                // The cell's base control status follows directly after the second "!#".
                return string.Format("{0}{1}", automationProperties, groupPanelCell.GetBaseControlItemStatus());
            }

            return string.Empty;
        }
        #endregion

        void IInvokeProvider.Invoke()
        {
            GridViewGroupPanelCell groupPanelCell = this.Owner as GridViewGroupPanelCell;

            if (groupPanelCell != null)
            {
                // Invoke always requests a Sort action; other grouping actions cannot be reached
                // through this pattern.
                groupPanelCell.RaiseRequestGroupAction(GroupingActionRequestType.Sort);
            }
        }
    }
}
