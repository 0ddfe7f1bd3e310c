using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The automation peer for the items of an item container.
    /// </summary>
    public class ItemControlAutomationPeer : ItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemControlAutomationPeer"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="itemsControlAutomationPeer">The items control automation peer.</param>
        public ItemControlAutomationPeer(object item, ItemsControlAutomationPeer itemsControlAutomationPeer)
            : base(item, itemsControlAutomationPeer)
        {
        }

        #region Methods

        /// <inheritdoc />
        protected override string GetClassNameCore()
        {
            // Every item reports this same class name, whatever the item's own type.
            return "ItemControl";
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "item control";
        }

        /// <inheritdoc />
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // ListItem pairs with the List type of ItemContainerAutomationPeer, giving clients the
            // usual list and list-item structure.
            return AutomationControlType.ListItem;
        }

        #endregion
    }
}
