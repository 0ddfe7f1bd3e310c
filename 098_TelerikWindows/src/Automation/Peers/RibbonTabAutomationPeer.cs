using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Defines an automation peer that exposes <see cref="RadRibbonTab"/> to the automation layer.
    /// </summary>
    public class RibbonTabAutomationPeer : ItemAutomationPeer, ISelectionItemProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonTabAutomationPeer"/> class. 
        /// </summary>
        /// <param name="item">The item<see cref="object"/>.</param>
        /// <param name="ribbonAutomationPeer">The ribbonAutomationPeer<see cref="RibbonViewAutomationPeer"/></param>.
        public RibbonTabAutomationPeer(object item, RibbonViewAutomationPeer ribbonAutomationPeer)
            : base(item, ribbonAutomationPeer)
        {
        }

        /// <summary>
        /// Gets a value indicating whether is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // A tab is selected only when its data item is the ribbon's SelectedItem; without
                // a ribbon parent it reports false.
                ItemsControlAutomationPeer parent = this.ItemsControlAutomationPeer;
                if (parent != null)
                {
                    RadRibbonView tabControl = parent.Owner as RadRibbonView;
                    if (tabControl != null)
                    {
                        return tabControl.SelectedItem == this.Item;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the selection container.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                // The selection container is the ribbon view's peer, which implements the
                // Selection pattern.
                return this.ProviderFromPeer(this.ItemsControlAutomationPeer);
            }
        }

        private RadRibbonTab TabOwner
        {
            get
            {
                // Looked up through the generator each time, so it is null when the tab's
                // container is not realized; EnsureTabControl throws if the ribbon parent is
                // missing.
                return this.EnsureTabControl().ItemContainerGenerator.ContainerFromItem(this.Item) as RadRibbonTab;
            }
        }

        /// <summary>
        /// Get the control pattern of the Peer
        /// </summary>
        /// <param name="patternInterface">Desired pattern ID. </param>
        /// <returns>If there is such a pattern, returns the peer, otherwise returns null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only SelectionItem is offered; every other pattern, including those of the base
            // class, returns null.
            if (patternInterface == PatternInterface.SelectionItem)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Gets the item
        /// </summary>
        /// <returns>The current item</returns>
        public object GetItem()
        {
            return this.Item;
        }

        /// <summary>
        /// Adds the item to the collection of selected items for its
        /// <see cref="SelectionContainer"/>.
        /// </summary>
        public void AddToSelection()
        {
            // With single selection, adding to the selection is the same as selecting this tab.
            this.Select();
        }

        /// <summary>
        /// Removes the item from the collection of selected items for the
        /// <see cref="SelectionContainer"/>.
        /// </summary>
        public void RemoveFromSelection()
        {
            // Only checks that the element is enabled; the selection is left unchanged, since the
            // ribbon always keeps one tab selected.
            this.EnsureEnabled();
        }

        /// <summary>
        /// Clears the selection of any other items and selects the current item.
        /// </summary>
        public void Select()
        {
            this.EnsureEnabled();
            // The cached children are dropped before selecting, so the newly shown groups are read
            // again.
            this.ResetChildrenCache();
            this.EnsureTabControl().SelectedItem = this.Item;
        }

        internal void RaiseAutomationIsSelectedChanged(bool isSelected)
        {
            // The old value is taken as the inverse of the new one, so call this only on a real
            // change.
            this.RaisePropertyChangedEvent(SelectionItemPatternIdentifiers.IsSelectedProperty, !isSelected, isSelected);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>A string containing the name.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                // Falls back to the item's TextSearch primary text when no explicit name exists.
                name = Telerik.Windows.Controls.TextSearch.GetPrimaryText(this.Item, string.Empty);
            }
            return name;
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <returns>A list containing the children.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returns no children if the tab container is not realized, because TabOwner is then null.
            if (this.TabOwner == null || this.TabOwner.Items.Count <= 0)
            {
                return null;
            }

            List<AutomationPeer> children = new List<AutomationPeer>(this.TabOwner.Items.Count);

            for (int index = 0; index < this.TabOwner.Items.Count; index++)
            {
                // Only RadRibbonGroup containers become children; other item containers are
                // skipped.
                RadRibbonGroup item = this.TabOwner.ItemContainerGenerator.ContainerFromIndex(index) as RadRibbonGroup;

                if (item != null)
                {
                    AutomationPeer itemPeer = UIElementAutomationPeer.FromElement(item);
                    if (itemPeer == null)
                    {
                        itemPeer = UIElementAutomationPeer.CreatePeerForElement(item);
                    }

                    if (itemPeer != null)
                    {
                        children.Add(itemPeer);
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Gets the automation control type.
        /// </summary>
        /// <returns>The automation control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TabItem;
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonTab).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonTab).Name;
        }

        /// <summary>
        /// Gets the item status.
        /// </summary>
        /// <returns>A string containing the item status representation.</returns>
        protected override string GetItemStatusCore()
        {
            // Besides the headered-items properties, the status reports the selection and
            // contextual group of the realized tab.
            if (AutomationManager.AutomationMode == AutomationMode.Full && this.TabOwner != null)
            {
                List<PropertyValuePair> properties = this.TabOwner.ListHeaderedItemsControlProperties();
                properties.Add(new PropertyValuePair("IsSelected", this.TabOwner.IsSelected));
                properties.Add(new PropertyValuePair("ContextualGroupName", this.TabOwner.ContextualGroupName));
                return properties.Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Throws rather than returning null, so callers can use the result directly; this fails
        /// when the peer is not under a RadRibbonView's peer.
        /// </summary>
        private RadRibbonView EnsureTabControl()
        {
            ItemsControlAutomationPeer parent = this.ItemsControlAutomationPeer;

            if (parent == null)
            {
                throw new InvalidOperationException("The ribbon tab is not associated with RibbonView's automation peer");
            }

            RadRibbonView ribbonViewOwner = parent.Owner as RadRibbonView;
            if (ribbonViewOwner == null)
            {
                throw new InvalidOperationException("The ribbon tab's Owner have to be RadRibbonView");
            }

            return ribbonViewOwner;
        }

        private void EnsureEnabled()
        {
            if (!this.IsEnabled())
            {
                // UI Automation expects ElementNotEnabledException when a disabled element is
                // acted on.
                throw new ElementNotEnabledException();
            }
        }
    }
}
