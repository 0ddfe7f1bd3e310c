/*
 * Exposes the radial menu control to UI Automation as a Menu that supports the ExpandCollapse
 * pattern. Expand, Collapse and ExpandCollapseState map directly onto the owner's IsOpen property.
 * When the automation mode is Custom, the item status string carries a serialized list of the
 * menu's layout and behaviour properties instead of the base status. Navigation item button peers
 * are removed from the menu's own children, because RadRadialMenuItemAutomationPeer lists the
 * visible ones under the item they target.
 */
using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Collections.Generic;

namespace Telerik.Windows.Automation.Peers
{
    public class RadRadialMenuAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider
    {
        /// <summary>
        /// Starts from the general framework element property list and, when the owner is a radial
        /// menu, appends nine menu-specific name/value pairs such as IsOpen, StartAngle and the
        /// radius factors; GetItemStatusCore serializes the result.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var radRadialMenu = this.RadRadialMenuOwner;
            var valuePairs = radRadialMenu.ListFrameworkElementProperties();

            if (radRadialMenu == null)
            {
                return valuePairs;
            }

            valuePairs.Add("StaysOpenOnShow", radRadialMenu.StaysOpenOnShow);
            valuePairs.Add("ShowToolTip", radRadialMenu.ShowToolTip);
            valuePairs.Add("IsOpen", radRadialMenu.IsOpen);
            valuePairs.Add("StartAngle", radRadialMenu.StartAngle);
            valuePairs.Add("InnerNavigationRadiusFactor", radRadialMenu.InnerNavigationRadiusFactor);
            valuePairs.Add("InnerRadiusFactor", radRadialMenu.InnerRadiusFactor);
            valuePairs.Add("OuterRadiusFactor", radRadialMenu.OuterRadiusFactor);
            valuePairs.Add("ShowEventName", radRadialMenu.ShowEventName);
            valuePairs.Add("HideEventName", radRadialMenu.HideEventName);

            return valuePairs;
        }

        /// <summary>
        /// In Custom automation mode the status string is the serialized property list, so clients
        /// can read menu state such as IsOpen or StartAngle through ItemStatus; any other mode
        /// falls back to the base status.
        /// </summary>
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
        public RadRadialMenuAutomationPeer(Telerik.Windows.Controls.RadRadialMenu owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Expanded exactly when IsOpen is true and Collapsed otherwise; there is no partially
        /// expanded state.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                if (!this.RadRadialMenuOwner.IsOpen)
                {
                    return ExpandCollapseState.Collapsed;
                }

                return ExpandCollapseState.Expanded;
            }
        }

        /// <summary>
        /// The owner cast to the radial menu type, or null if the owner is some other element.
        /// </summary>
        private Telerik.Windows.Controls.RadRadialMenu RadRadialMenuOwner
        {
            get
            {
                return this.Owner as Telerik.Windows.Controls.RadRadialMenu;
            }
        }

        /// <summary>
        /// Only ExpandCollapse is answered by this peer itself; every other pattern request goes to
        /// the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.ExpandCollapse)
            {
                return this;
            }
            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Closing through automation only clears IsOpen, so any side effects are those of the
        /// IsOpen setter.
        /// </summary>
        public void Collapse()
        {
            this.RadRadialMenuOwner.IsOpen = false;
        }

        public void Expand()
        {
            this.RadRadialMenuOwner.IsOpen = true;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Menu;
        }

        protected override string GetClassNameCore()
        {
            return "RadRadialMenu";
        }

        protected override string GetHelpTextCore()
        {
            return "RadRadialMenu";
        }

        /// <summary>
        /// Matches navigation item button peers, so GetChildrenCore can filter them out.
        /// </summary>
        private static Predicate<AutomationPeer> rsmp = x => x is RadRadialMenuNavigationItemButtonAutomationPeer;

        /// <summary>
        /// Navigation button peers are stripped from the base child list so they are not also
        /// listed directly under the menu. RemoveAll runs only when the base returned a list; a
        /// null result is passed through as is.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> returnList = base.GetChildrenCore();
            if (returnList != null)
            {
                returnList.RemoveAll(rsmp);
            }

            return returnList;
        }
    }
}
