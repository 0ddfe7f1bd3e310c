using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes the RadRibbonView's ApplicationButtonElement type to UI Automation.
    /// </summary>
    public class ApplicationButtonAutomationPeer : ButtonAutomationPeer, IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the ApplicationButtonAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner button of the automation peer.</param>
        /// <param name="ribbonOwner">The owner RadRibbonView of the automation peer.</param>
        public ApplicationButtonAutomationPeer(Button owner, RadRibbonView ribbonOwner)
            : base(owner)
        {
            // Either owner can be null. Every member below then treats the peer as collapsed and
            // does nothing.
            this.RibbonOwner = ribbonOwner;
        }

        private RadRibbonView RibbonOwner
        {
            get;
            set;
        }

        /// <summary>
        /// Gets for the current state of the control.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                if (this.RibbonOwner == null)
                {
                    return ExpandCollapseState.Collapsed;
                }

                // A ribbon with an application menu reports that menu's state. Otherwise it
                // reports the backstage, even when there is no backstage.
                if (this.RibbonOwner.ApplicationMenu != null)
                {
                    return this.RibbonOwner.IsApplicationMenuOpen ?
                      ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
                }

                return this.RibbonOwner.IsBackstageOpen ?
                    ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
            }
        }

        /// <summary>
        /// Gets an object that supports the pattern count patternInterface pattern on the automation peer's owner.
        /// </summary>
        /// <param name="patternInterface">An enumeration that specifies the pattern to get.</param>
        /// <returns>An object that implements the patternInterface interface, or null if the automation peer doesn't support the patternInterface patternInterface or is not enabled.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.ExpandCollapse)
            {
                // The peer itself implements IExpandCollapseProvider, so clients read
                // ExpandCollapseState from it and call Expand and Collapse on it.
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Requests that the control collapse its content.
        /// </summary>
        public void Collapse()
        {
            if (this.RibbonOwner == null)
            {
                return;
            }

            // The application menu takes priority over the backstage, the same way as in
            // ExpandCollapseState, so a ribbon with both only ever toggles the menu.
            if (this.RibbonOwner.ApplicationMenu != null)
            {
                this.RibbonOwner.IsApplicationMenuOpen = false;
                return;
            }

            if (this.RibbonOwner.Backstage != null)
            {
                this.RibbonOwner.IsBackstageOpen = false;
            }
        }

        /// <summary>
        /// Requests that the control open its menu/backstage.
        /// </summary>
        public void Expand()
        {
            if (this.RibbonOwner == null)
            {
                return;
            }

            if (this.RibbonOwner.ApplicationMenu != null)
            {
                this.RibbonOwner.IsApplicationMenuOpen = true;
                return;
            }

            if (this.RibbonOwner.Backstage != null)
            {
                this.RibbonOwner.IsBackstageOpen = true;
            }
        }

        /// <summary>
        /// Raises the ExpandCollapseStateProperty property changed AutomationEvent.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RaiseExpandCollapseAutomationEvent(bool oldValue, bool newValue)
        {
            // Takes the state as booleans, where true means Expanded, and reports it in the form
            // clients expect for the ExpandCollapse pattern.
            this.RaisePropertyChangedEvent(
                ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty,
                oldValue ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed,
                newValue ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed);
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            // Reports the drop-down button's type name, not the name of the underlying Button
            // type.
            return typeof(RadRibbonDropDownButton).Name;
        }

        /// <summary>
        /// Gets the string that describes the name of the application button.
        /// </summary>
        /// <returns>The text label of the application button that is associated with the automation peer.</returns>
        protected override string GetNameCore()
        {
            // Never returns null. With no name from the base class, it returns an empty string.
            var name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the application button that is associated with this AutomationPeer.
        /// </summary>
        /// <returns>The help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonDropDownButton).Name;
        }

        /// <summary>
        /// Gets the status of this application button available to accessibility applications.
        /// </summary>
        /// <returns>The status of the application button as string.</returns>
        protected override string GetItemStatusCore()
        {
            var radRibbonDropDownButton = this.Owner as RadRibbonDropDownButton;
            // Detailed status is only given in Full automation mode, and only when the owner is a
            // RadRibbonDropDownButton.
            if (AutomationManager.AutomationMode == AutomationMode.Full && radRibbonDropDownButton != null)
            {
                List<PropertyValuePair> propertiesList = radRibbonDropDownButton.ListContentControlProperties();

                return propertiesList.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
