/*
 * Exposes a group header to UI Automation as a header that can be expanded and collapsed. The
 * expand-collapse state is read from and written to the owner's IsExpanded flag. The automation
 * children are those the base class finds plus, when present, a peer for the header's TickPanel.
 */
using Telerik.Windows.Controls;
using System.Windows.Automation.Provider;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Collections.Generic;

namespace Telerik.Windows.Automation.Peers
{
    public class GroupHeaderAutomationPeer : AutomationPeerBase<GroupHeader>, IExpandCollapseProvider
    {
        public GroupHeaderAutomationPeer(GroupHeader owner) : base(owner) { }

        public GroupHeader GroupHeader
        {
            get
            {
                return this.Owner as GroupHeader;
            }
        }

        /// <summary>
        /// Maps two values only: IsExpanded true reports Expanded and false reports Collapsed.
        /// PartiallyExpanded and LeafNode are never reported.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                return this.CurrentOwner.IsExpanded
                           ? ExpandCollapseState.Expanded
                           : ExpandCollapseState.Collapsed;
            }

        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.ExpandCollapse)
            {
                return this;
            }
            return base.GetPattern(patternInterface);
        }

        public void Collapse()
        {
            this.CurrentOwner.IsExpanded = false;
        }

        public void Expand()
        {
            this.CurrentOwner.IsExpanded = true;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Header;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = base.GetChildrenCore();

            // The tick panel peer is added after the base children, so when present it is last in
            // the list.
            if (this.GroupHeader.TickPanel != null)
            {
                children.Add(UIElementAutomationPeer.CreatePeerForElement(this.GroupHeader.TickPanel));
            }

            return children;
        }
    }
}
