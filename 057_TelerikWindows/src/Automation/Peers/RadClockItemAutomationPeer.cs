namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes RadClockItemAutomationPeer types to UI Automation.
    /// </summary>
    public class RadClockItemAutomationPeer : Telerik.Windows.Controls.RadClockItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadClockItemAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="itemsControl">The items control.</param>
        public RadClockItemAutomationPeer(object owner, RadClockAutomationPeer itemsControl) : base(owner, itemsControl)
        {
        }

        /// <summary>
        /// Reaches the clock through the items control peer passed to the constructor, not through
        /// GetParent.
        /// </summary>
        private RadClock RadClockOwner
        {
            get { return ((RadClockAutomationPeer)this.ItemsControlAutomationPeer).RadClockOwner; }
        }

        private RadClockItem RadClockItemOwner
        {
            // Null when no container has been generated for the item, because of the "as" cast.
            get { return this.RadClockOwner.ItemContainerGenerator.ContainerFromItem(this.Item) as RadClockItem; }
        }

        /// <summary>
        /// Gets a string that describes the class of this instance.
        /// </summary>
        protected override string GetClassNameCore()
        {
            // A fixed class name, so automated tests can locate clock items without relying on the
            // displayed time.
            return "ClockItem";
        }

        /// <summary>
        /// Gets a string that identifies the HelpText of this instance.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "ClockItem";
        }
    }
}
