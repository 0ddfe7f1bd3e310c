/*
 * Exposes a radial menu navigation item button to UI Automation as a Button whose only pattern is
 * Invoke. The pattern is offered while the button's model names a target menu item. Invoking it
 * asks the menu to navigate to the target of that item's segment, starting from the segment's
 * start angle. Name, class name and help text default to a fixed label, and in Custom automation
 * mode the status string holds the serialized framework element properties.
 */
using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Collections.Generic;

namespace Telerik.Windows.Automation.Peers
{
    public class RadRadialMenuNavigationItemButtonAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        /// <summary>
        /// No button-specific pairs are added; the list holds only the general framework element
        /// properties.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var owner = this.OwnerAsNavigationItemButton;
            var valuePairs = owner.ListFrameworkElementProperties();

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

        public RadRadialMenuNavigationItemButtonAutomationPeer(Telerik.Windows.Controls.RadialMenu.NavigationItemButton owner)
            : base(owner)
        { }

        private Telerik.Windows.Controls.RadialMenu.NavigationItemButton OwnerAsNavigationItemButton
        {
            get
            {
                return this.Owner as Telerik.Windows.Controls.RadialMenu.NavigationItemButton;
            }
        }

        /// <summary>
        /// Invoke is available only while the button's model has a target item; every other
        /// pattern, and Invoke without a target, returns null.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            Telerik.Windows.Controls.RadRadialMenuItem rrmi = this.GetMenuItemForOwner();
            if (rrmi != null && patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Checks the enabled state first and throws ElementNotEnabledException if disabled. The
        /// navigate command is then raised with the segment's target item as the destination, the
        /// button's target item as the source, the segment's layout start angle, and false as the
        /// last argument, where NavigateBackCommand passes true.
        /// </summary>
        public void Invoke()
        {
            this.GuarantyEnabled();

            Telerik.Windows.Controls.RadialMenu.NavigationItemButton nib = this.OwnerAsNavigationItemButton;
            if (nib != null)
            {
                Telerik.Windows.Controls.RadRadialMenuItem menuItem = nib.Model.TargetItem;
                Telerik.Windows.Controls.RadialMenu.RadialSegment segment = menuItem.Segment;
                this.GetMenuItemForOwner().Menu.RaiseNavigateCommand(segment.TargetItem, this.GetMenuItemForOwner(), segment.LayoutSlot.StartAngle, false);
            }
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }




        /// <summary>
        /// Keeps any name from the base peer and otherwise falls back to the fixed button label.
        /// </summary>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                name = "NavigationItemButton";
            }

            return name;
        }

        protected override string GetClassNameCore()
        {
            return "NavigationItemButton";
        }

        protected override string GetHelpTextCore()
        {
            return "NavigationItemButton";
        }

        /// <summary>
        /// Throws InvalidOperationException when the owner is not a navigation item button; returns
        /// null when the button has no model or its model has no target item.
        /// </summary>
        private Telerik.Windows.Controls.RadRadialMenuItem GetMenuItemForOwner()
        {
            Telerik.Windows.Controls.RadialMenu.NavigationItemButton owner = this.OwnerAsNavigationItemButton;
            if (owner == null)
            {
                throw new InvalidOperationException("The Owner have to be NavigationItemButton");
            }
            if (owner.Model != null && owner.Model.TargetItem != null)
            {
                return owner.Model.TargetItem;
            }
            return null;
        }

        private void GuarantyEnabled()
        {
            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }
        }
    }
}
