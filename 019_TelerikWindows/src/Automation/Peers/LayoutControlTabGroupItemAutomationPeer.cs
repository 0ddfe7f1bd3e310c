/*
 * Represents one item of a LayoutControlTabGroup to UI Automation as a selectable child of
 * LayoutControlTabGroupAutomationPeer, which creates it and reaches the item through GetItem when
 * building its selection. Selection is read from the group's SelectedItem and written by finding
 * the item's generated container and setting its IsSelected, so the group's own selection handling
 * does the rest. In advanced automation mode the status string is the serialized list of the
 * container's header, content and selection properties.
 */
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes Telerik.Windows.Controls.LayoutControlTabGroupItem instances to UI Automation.
    /// </summary>
    public class LayoutControlTabGroupItemAutomationPeer : ItemAutomationPeer, ISelectionItemProvider
    {
        public LayoutControlTabGroupItemAutomationPeer(object item, LayoutControlTabGroupAutomationPeer tabGroupAutomationPeer)
            : base(item, tabGroupAutomationPeer)
        {

        }

        /// <summary>
        /// True only when the parent group's SelectedItem is this exact item; the object comparison
        /// is by reference, and a missing parent peer or an owner of another type yields false.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                var tabGroupPeer = this.ItemsControlAutomationPeer;
                if (tabGroupPeer != null)
                {
                    var tabGroup = tabGroupPeer.Owner as LayoutControlTabGroup;
                    if (tabGroup != null)
                    {
                        return tabGroup.SelectedItem == Item;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// The provider of the parent tab group peer, which UI Automation reports as the selection
        /// container of this item.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                return this.ProviderFromPeer(this.ItemsControlAutomationPeer);
            }
        }

        private LayoutControlTabGroup LayoutControlTabGroup
        {
            get
            {
                // The cast assumes the parent peer is a LayoutControlTabGroupAutomationPeer, which
                // the constructor requires.
                return ((LayoutControlTabGroupAutomationPeer)this.ItemsControlAutomationPeer).Owner as LayoutControlTabGroup;
            }
        }

        public void Select()
        {
            this.SetIsSelected(true);
        }

        /// <summary>
        /// The tab group allows one selected child, so adding to the selection is the same as
        /// selecting this item.
        /// </summary>
        public void AddToSelection()
        {
            this.SetIsSelected(true);
        }

        public void RemoveFromSelection()
        {
            this.SetIsSelected(false);
        }

        /// <summary>
        /// Exposes the protected Item so the tab group peer can match it against the group's
        /// SelectedItem.
        /// </summary>
        internal object GetItem()
        {
            return this.Item;
        }

        #region Automation methods

        /// <summary>
        /// Provides the UI Automation client application with a description of the state of the control.
        /// </summary>
        /// <returns>Description of the state of the control in string format</returns>
        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Advanced)
            {
                var properties = this.GetProperties();
                // Null when no container exists for the item, in which case the base status is
                // returned instead.
                if (properties != null)
                {
                    return properties.Serialize();
                }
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
        /// <returns>LayoutControlTabGroupItem</returns>
        protected override string GetClassNameCore()
        {
            return typeof(LayoutControlTabGroupItem).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>LayoutControlTabGroupItem</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(LayoutControlTabGroupItem).Name;
        }
        #endregion //automation

        #region Helper methods

        private void SetIsSelected(bool isSelected)
        {
            var generator = this.LayoutControlTabGroup.ItemContainerGenerator;
            // ContainerFromItem gives null when no LayoutControlTabGroupItem has been generated
            // for the item; then nothing is set and the selection stays as it was.
            var tabGroupItem = generator.ContainerFromItem(this.Item) as LayoutControlTabGroupItem;
            if (tabGroupItem != null)
            {
                tabGroupItem.IsSelected = isSelected;
            }
        }

        private List<PropertyValuePair> GetProperties()
        {
            var generator = this.LayoutControlTabGroup.ItemContainerGenerator;
            var tabGroupItem = generator.ContainerFromItem(this.Item) as LayoutControlTabGroupItem;
            if (tabGroupItem != null)
            {
                // Values come from the generated container rather than the data item, so they
                // describe the visible tab; null is returned when no container exists.
                var properties = tabGroupItem.ListHeaderedContentControlProperties();
                properties.Add(new PropertyValuePair("IsSelected", tabGroupItem.IsSelected));
                properties.Add(new PropertyValuePair("Content", tabGroupItem.Content));
                return properties;
            }

            return null;
        }
        #endregion //Helper methods
    }
}
