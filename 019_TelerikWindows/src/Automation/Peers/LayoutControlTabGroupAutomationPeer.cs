using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes Telerik.Windows.Controls.LayoutControlTabGroup to UI Automation.
    /// </summary>
    public class LayoutControlTabGroupAutomationPeer : ItemsControlAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// Cache of the item peers from the last GetChildrenCore call; GetSelection searches only
        /// this list, so it stays empty until children have been requested once.
        /// </summary>
        private List<AutomationPeer> tabItemsPeers = new List<AutomationPeer>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">LayoutControlTabGroup to make automation friendly.</param>
        public LayoutControlTabGroupAutomationPeer(LayoutControlTabGroup owner) : base(owner)
        {
        }

        /// <summary>
        /// Gets a value that indicates whether to select more than one child in a UI Automation container control that implements the ISelectionProvider interface.
        /// </summary>
        public bool CanSelectMultiple
        {
            get
            {
                // A tab group shows exactly one selected tab, so multiple selection is never
                // reported.
                return false;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether at least one child in a UI Automation container control that implements the ISelectionProvider interface must be selected.
        /// </summary>
        public bool IsSelectionRequired
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the owner as <see cref="LayoutControlTabGroup"/> thru the cast operation.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Thrown when the owner is not <see cref="LayoutControlTabGroup"/> type.
        /// </exception>
        private LayoutControlTabGroup OwnerAsLayoutControlTabGroup
        {
            get
            {
                // Throws instead of returning null, so the null checks on this property elsewhere
                // can never be false.
                var owner = this.Owner as LayoutControlTabGroup;
                if (owner == null)
                {
                    throw new InvalidOperationException("The Owner have to be LayoutControlTabGroup");
                }

                return owner;
            }
        }

        /// <summary>
        /// Gets an array of UI Automation providers that represent all the currently selected children in a container that implements ISelectionProvider.
        /// </summary>
        /// <returns>The selected item in the container.</returns>
        public IRawElementProviderSimple[] GetSelection()
        {
            // With no selected item, or before children were ever built, an empty array is
            // returned rather than null.
            object selectedItem = this.OwnerAsLayoutControlTabGroup.SelectedItem;
            if (selectedItem != null && this.tabItemsPeers != null && this.tabItemsPeers.Count > 0)
            {
                // The loop variable is cast explicitly, so every cached peer must be a
                // LayoutControlTabGroupItemAutomationPeer; any other peer type in the list throws
                // InvalidCastException.
                foreach (LayoutControlTabGroupItemAutomationPeer itemPeer in this.tabItemsPeers)
                {
                    if (itemPeer != null)
                    {
                        // Resets each item's cached children before comparing, so the returned
                        // provider reflects the current content.
                        itemPeer.ResetChildrenCache();
                        // Items are compared by reference, so the selected item must be the same
                        // instance the peer was created for.
                        if (itemPeer.GetItem() == selectedItem)
                        {
                            IRawElementProviderSimple simpleProvider = this.ProviderFromPeer(itemPeer);
                            if (simpleProvider != null)
                            {
                                var list = new List<IRawElementProviderSimple>() { simpleProvider };
                                return list.ToArray();
                            }
                        }
                    }
                }
            }

            return new IRawElementProviderSimple[0];
        }

        /// <summary>
        /// Gets the System.Windows.Automation.Peers.AutomationPeer elements that are
        /// considered content children of the current peer.
        /// </summary>
        /// <returns>A List of System.Windows.Automation.Peers.AutomationPeer.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Refreshes the cache used by GetSelection; a null result from the base becomes an
            // empty list.
            this.tabItemsPeers = base.GetChildrenCore() ?? new List<AutomationPeer>();
            var children = new List<AutomationPeer>();
            // The children are a copy, so callers that change the returned list do not change the
            // cache.
            children.AddRange(this.tabItemsPeers);
            foreach (LayoutControlTabGroupItemAutomationPeer peer in this.tabItemsPeers.OfType<LayoutControlTabGroupItemAutomationPeer>())
            {
                // Builds each tab's children first, then resets them for the selected tab only, so
                // its content is rebuilt on the next query.
                peer.GetChildren();
                ISelectionItemProvider selectionItemProvider = peer;
                if (selectionItemProvider != null && selectionItemProvider.IsSelected)
                {
                    peer.ResetChildrenCache();
                }
            }

            return children;
        }

        /// <summary>
        /// Creates the appropriate System.Windows.Automation.Peers.ItemAutomationPeer for the given item.
        /// </summary>
        /// <param name="item">An item of System.Windows.Controls.ItemsControl that needs a wrapper.</param>
        /// <returns>A new System.Windows.Automation.Peers.ItemAutomationPeer for the given item.</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Null items get no peer.
            if (item != null)
            {
                return new LayoutControlTabGroupItemAutomationPeer(item, this);
            }

            return null;
        }

        /// <summary>
        /// Provides the UI Automation client application with a description of the state of the control.
        /// </summary>
        /// <returns>Description of the state of the control in string format</returns>
        protected override string GetItemStatusCore()
        {
            var ownerLayoutControlTabGroup = this.Owner as LayoutControlTabGroup;
            // Only Advanced mode reports the serialized properties, and only when the owner really
            // is a tab group.
            if (AutomationManager.AutomationMode == AutomationMode.Advanced && ownerLayoutControlTabGroup != null)
            {
                return this.GetProperties().Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Gets the control type for the System.Windows.Automation.Peers.AutomationPeer.
        /// </summary>
        /// <returns>Custom.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the automation class name.
        /// </summary>
        /// <returns>LayoutControlTabGroup</returns>
        protected override string GetClassNameCore()
        {
            return typeof(LayoutControlTabGroup).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>LayoutControlTabGroup</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(LayoutControlTabGroup).Name;
        }

        private List<PropertyValuePair> GetProperties()
        {
            // OwnerAsLayoutControlTabGroup throws rather than returning null, so this branch
            // always runs when an owner exists.
            if (this.OwnerAsLayoutControlTabGroup != null)
            {
                var properties = this.OwnerAsLayoutControlTabGroup.ListItemsControlProperties();
                properties.Add(new PropertyValuePair("SelectedItem", this.OwnerAsLayoutControlTabGroup.SelectedItem));
                return properties;
            }

            return null;
        }
    }
}
