/*
 * Exposes a single radial menu item to UI Automation as a MenuItem that can always be invoked and
 * can be toggled when the item allows user selection. Invoke runs the item's click handling,
 * Toggle flips IsSelected, and ToggleState reads it back. The accessible name falls back to a
 * string Header. While the menu is open, the item's children are extended with peers for the
 * visible navigation buttons that target this item, which the menu peer removes from its own child
 * list. In Custom automation mode the status string carries the serialized item properties.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Collections.Generic;

namespace Telerik.Windows.Automation.Peers
{
    public class RadRadialMenuItemAutomationPeer : FrameworkElementAutomationPeer, IToggleProvider, IInvokeProvider
    {
        /// <summary>
        /// Builds the framework element property list and, when the owner is a radial menu item,
        /// adds six item-specific pairs such as IsSelected, GroupName and Header.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var radRadialMenuItem = this.OwnerAsRadRadialMenuItem;
            var valuePairs = radRadialMenuItem.ListFrameworkElementProperties();

            if (radRadialMenuItem == null)
            {
                return valuePairs;
            }

            valuePairs.Add("ParentItem", radRadialMenuItem.ParentItem);
            valuePairs.Add("ToolTipContent", radRadialMenuItem.ToolTipContent);
            valuePairs.Add("IsSelected", radRadialMenuItem.IsSelected);
            valuePairs.Add("GroupName", radRadialMenuItem.GroupName);
            valuePairs.Add("CanUserSelect", radRadialMenuItem.CanUserSelect);
            valuePairs.Add("Header", radRadialMenuItem.Header);

            return valuePairs;
        }

        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Custom)
            {
                var properties = this.GetCustomPropertyValuesCore();

                string serialized = properties.Serialize();
                return serialized;
            }

            return base.GetItemStatusCore();
        }

        public RadRadialMenuItemAutomationPeer(Telerik.Windows.Controls.RadRadialMenuItem owner)
            : base(owner)
        { }

        /// <summary>
        /// Indeterminate when the owner is not a radial menu item; otherwise On or Off, following
        /// IsSelected.
        /// </summary>
        public ToggleState ToggleState
        {
            get
            {
                if (this.OwnerAsRadRadialMenuItem == null)
                {
                    return ToggleState.Indeterminate;
                }
                else if (this.OwnerAsRadRadialMenuItem.IsSelected)
                {
                    return ToggleState.On;
                }
                else
                {
                    return ToggleState.Off;
                }
            }
        }

        private Telerik.Windows.Controls.RadRadialMenuItem OwnerAsRadRadialMenuItem
        {
            get
            {
                return this.Owner as Telerik.Windows.Controls.RadRadialMenuItem;
            }
        }

        /// <summary>
        /// Toggle is offered only when CanUserSelect is true, so items that cannot be selected do
        /// not advertise it; Invoke is always offered. Any other pattern returns null instead of
        /// deferring to the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            Telerik.Windows.Controls.RadRadialMenuItem item = this.OwnerAsRadRadialMenuItem;
            if (patternInterface == PatternInterface.Toggle && item.CanUserSelect)
            {
                return this;
            }
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Does nothing for a non-item owner or when CanUserSelect is false; otherwise flips
        /// IsSelected, so false becomes true and ToggleState then reads On.
        /// </summary>
        public void Toggle()
        {
            if (this.OwnerAsRadRadialMenuItem == null)
            {
                return;
            }
            if (this.OwnerAsRadRadialMenuItem.CanUserSelect)
            {
                this.OwnerAsRadRadialMenuItem.IsSelected = !this.OwnerAsRadRadialMenuItem.IsSelected;
            }
        }

        /// <summary>
        /// Throws ElementNotEnabledException first when the peer reports the element as disabled,
        /// as UI Automation expects of Invoke; then runs the item's click handling only if the
        /// owner item is enabled.
        /// </summary>
        public void Invoke()
        {
            this.GuarantyEnabled();
            Telerik.Windows.Controls.RadRadialMenuItem menuItem = this.OwnerAsRadRadialMenuItem;
            if (menuItem != null && menuItem.IsEnabled)
            {
                menuItem.OnClickInternal();
            }
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.MenuItem;
        }

        /// <summary>
        /// Prefers the name from the base peer, such as an explicit automation name. Only when that
        /// is empty and Header is a string is the header text used; a non-string header leaves the
        /// name empty.
        /// </summary>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name) && this.OwnerAsRadRadialMenuItem.Header != null && this.OwnerAsRadRadialMenuItem.Header is string)
            {
                name = this.OwnerAsRadRadialMenuItem.Header.ToString();
            }

            return name;
        }

        /// <summary>
        /// Begins with the base children, or with an empty list if the base returns null, so
        /// navigation button peers can always be appended.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var automProc = base.GetChildrenCore() ?? new List<AutomationPeer>();
            var menuItem = this.OwnerAsRadRadialMenuItem;
            // Navigation buttons are looked at only while the menu is open.
            if (menuItem != null && menuItem.Menu.IsOpen)
            {
                // The buttons live in the buttons panel of the navigation ring's layer; every
                // button is walked and only the visible ones whose model targets this item are
                // kept.
                var navigateLayer = (menuItem.Menu.Model.NavigateRing.Layer as Telerik.Windows.Controls.RadialMenu.NavigateItemLayer);
                var collection = navigateLayer.ButtonsPanel.Children;
                foreach (Controls.RadialMenu.NavigationItemButton navigationButton in collection)
                {
                    if (navigationButton.Visibility == Visibility.Visible && navigationButton.Model.TargetItem.Equals(menuItem))
                    {
                        // CreatePeerForElement returns the button's peer, creating it if needed; a
                        // null result is skipped.
                        var childAutomationPeer = (RadRadialMenuNavigationItemButtonAutomationPeer)CreatePeerForElement(navigationButton);
                        if (childAutomationPeer != null)
                        {
                            automProc.Add(childAutomationPeer);
                        }
                    }

                }
            }

            return automProc;
        }

        protected override string GetClassNameCore()
        {
            return "RadRadialMenuItem";
        }

        protected override string GetHelpTextCore()
        {
            return "RadRadialMenuItem";
        }

        /// <summary>
        /// Throws ElementNotEnabledException when the peer reports the element as disabled.
        /// </summary>
        private void GuarantyEnabled()
        {
            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }
        }
    }
}
