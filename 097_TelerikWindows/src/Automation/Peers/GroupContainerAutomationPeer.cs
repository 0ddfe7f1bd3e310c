/*
 * Exposes a time bar group container to UI automation as a list whose items are wrapped in
 * GroupControlAutomationPeer instances, so they appear as list items under it. In full automation
 * mode, GetItemStatusCore asks the private collector for name/value pairs and serializes them into
 * one status string. The pairs are those from ListItemsControlProperties followed by the
 * container's selection bounds. In any other mode, the framework's default status is returned.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TimeBar;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The automation peer for <see cref="GroupContainer"/>.
    /// </summary>
    public class GroupContainerAutomationPeer : ItemsControlAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupContainerAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public GroupContainerAutomationPeer(GroupContainer owner)
            : base(owner)
        {
        }

        #region Methods

        /// <inheritdoc />
        protected override string GetClassNameCore()
        {
            return "GroupContainer";
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "group container";
        }

        /// <inheritdoc />
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as List so that its children, which GroupControlAutomationPeer reports as
            // ListItem, form a list and item pair for automation clients.
            return AutomationControlType.List;
        }

        /// <inheritdoc />
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Each item the base ItemsControlAutomationPeer asks about gets its own peer, with
            // this peer as its parent.
            return new GroupControlAutomationPeer(item, this);
        }

        /// <inheritdoc />
        protected override string GetHelpTextCore()
        {
            return "GroupContainer";
        }

        /// <inheritdoc />
        sealed protected override string GetItemStatusCore()
        {
            // Custom status is built only in Full mode. Because the override is sealed, derived
            // peers cannot replace this status.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                List<PropertyValuePair> parts = this.GetCustomPropertyValuesCore();
                return parts.Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Starts from the pairs returned by ListItemsControlProperties and appends the two
        /// selection bounds only when the owner is a GroupContainer.
        /// </summary>
        private List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            GroupContainer owner = this.Owner as GroupContainer;
            List<PropertyValuePair> parts = owner.ListItemsControlProperties();
            if (owner != null)
            {
                // End is appended before Start, so the serialized status lists the pairs in that
                // order.
                parts.Add(new PropertyValuePair("SelectionEnd", owner.SelectionEnd));
                parts.Add(new PropertyValuePair("SelectionStart", owner.SelectionStart));
            }

            return parts;
        }
        #endregion
    }
}
