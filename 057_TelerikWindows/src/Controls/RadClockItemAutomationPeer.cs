namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows.Automation;
    using Telerik.Windows.Automation.Peers;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;

    /// <summary>
    /// Exposes <see cref="RadClockItem"/> types to UI Automation.
    /// </summary>
    public class RadClockItemAutomationPeer : RadListBoxItemAutomationPeer, ISelectionItemProvider, IInvokeProvider, IGridItemProvider
    {
        /// <summary>
        /// Items are laid out as a grid four wide, so Column and Row derive from the item's
        /// position in the owner's Items: index 9 gives row 2, column 1.
        /// </summary>
        const int ColumnCount = 4;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadClockItemAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="itemsControl">The items control.</param>
        public RadClockItemAutomationPeer(object owner, RadClockAutomationPeer itemsControl)
            : base(owner, itemsControl)
        {
        }

        /// <inheritdoc />
        public int Column
        {
            // Index is -1 when the item is not in Items; the remainder is then -1 rather than a
            // valid column.
            get { return this.Index % ColumnCount; }
        }

        /// <inheritdoc/>
        public int ColumnSpan
        {
            get { return 1; }
        }

        /// <inheritdoc/>
        public int Row
        {
            // With index -1, integer division gives row 0, so a missing item reports row 0.
            get { return this.Index / ColumnCount; }
        }

        /// <inheritdoc/>
        public int RowSpan
        {
            get { return 1; }
        }

        /// <summary>
        /// Gets an UI Automation provider that implements <see cref="IGridProvider" /> and represents the container of this UI Automation element that also either supports <see cref="IGridProvider" /> or is a data item.
        /// </summary>
        public IRawElementProviderSimple ContainingGrid
        {
            // The containing grid is the parent clock peer, which the Row and Column values are
            // measured against.
            get { return ProviderFromPeer(this.RadClockAutomationPeer); }
        }
        RadClockAutomationPeer RadClockAutomationPeer
        {
            // Assumes the parent peer is always a RadClockAutomationPeer; any other parent makes
            // this cast throw.
            get { return (RadClockAutomationPeer)GetParent(); }
        }

        TimeSpan RadClockItemOwner
        {
            // Clock items are TimeSpan values; unboxing throws if Item holds any other type.
            get { return (TimeSpan)Item; }
        }

        RadClock RadClockOwner
        {
            get { return (RadClock)RadClockAutomationPeer.Owner; }
        }

        int Index
        {
            // IndexOf compares TimeSpan values by equality, so duplicate times in Items would all
            // report the position of the first one.
            get { return RadClockOwner.Items.IndexOf(this.RadClockItemOwner); }
        }

        /// <summary>
        /// Gets the object that supports the specified control pattern of the element that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <param name="patternInterface">The pattern type to retrieve.</param>
        /// <returns>
        /// An object that supports the pattern interface of the control type associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />, or null if the pattern interface is not supported.
        /// </returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // This peer serves SelectionItem, GridItem and Invoke itself; every other pattern
            // falls through to the list box item peer.
            if (patternInterface == PatternInterface.SelectionItem || patternInterface == PatternInterface.GridItem || patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Performs the default action for the control.
        /// </summary>
        void IInvokeProvider.Invoke()
        {
            // Invoking selects the realized container of this item; ContainerFromItem returns null
            // when the item has no generated container.
            RadClockOwner.SelectionHelper.SelectItems(new RadClockItem[] { (RadClockItem)RadClockOwner.ItemContainerGenerator.ContainerFromItem(Item) });
        }

        /// <summary>
        /// Gets the name that identifies the element that is associated with this <see cref="RadClockItemAutomationPeer"/>.
        /// </summary>
        /// <returns>The name.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                // Falls back to a fixed name so that automation clients never see an empty name.
                name = "Rad Clock Item";
            }
            return name;
        }

        /// <summary>
        /// Gets <see cref="AutomationControlType"/> value that identifies the type of control
        /// that the element that is associated with this <see cref="RadClockItemAutomationPeer"/> represents.
        /// </summary>
        /// <returns>A value that identifies which control the element represents.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        /// <summary>
        /// Gets a string that identifies the kind of control that the element associated with this <see cref="RadClockItemAutomationPeer"/> represents.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "time item";
        }
    }
}
