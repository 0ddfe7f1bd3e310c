/*
 * Exposes a time bar item container to UI automation as a list whose items get
 * ItemControlAutomationPeer wrappers, so they appear as list items under it. In full automation
 * mode, GetItemStatusCore collects name/value pairs through the private collector and serializes
 * them into one status string. The pairs are those from ListControlProperties plus the container's
 * selection start and end. In other modes, the framework's default status is used.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TimeBar;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The automation peer for <see cref="ItemContainer"/>.
    /// </summary>
    public class ItemContainerAutomationPeer : ItemsControlAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemContainerAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ItemContainerAutomationPeer(ItemContainer owner)
            : base(owner)
        {
        }

        #region Methods

        /// <inheritdoc />
        protected override string GetClassNameCore()
        {
            return "ItemContainer";
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "item container";
        }

        /// <inheritdoc />
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // List pairs with the ListItem type that ItemControlAutomationPeer reports for each
            // child.
            return AutomationControlType.List;
        }

        /// <inheritdoc />
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Each item supplied by the base ItemsControlAutomationPeer gets its own item peer,
            // parented to this peer.
            return new ItemControlAutomationPeer(item, this);
        }

        /// <inheritdoc />
        protected override string GetHelpTextCore()
        {
            return "ItemContainer";
        }

        /// <inheritdoc />
        sealed protected override string GetItemStatusCore()
        {
            // Only Full mode produces the custom status. The sealed override keeps derived peers
            // from changing this behavior.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                List<PropertyValuePair> parts = this.GetCustomPropertyValuesCore();
                return parts.Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Appends SelectionEnd and then SelectionStart to the pairs from ListControlProperties,
        /// and adds them only when Owner is an ItemContainer.
        /// </summary>
        private List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            ItemContainer owner = this.Owner as ItemContainer;
            List<PropertyValuePair> parts = owner.ListControlProperties();
            if (owner != null)
            {
                parts.Add(new PropertyValuePair("SelectionEnd", owner.SelectionEnd));
                parts.Add(new PropertyValuePair("SelectionStart", owner.SelectionStart));
            }

            return parts;
        }
        #endregion
    }
}
