using System;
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
    /// Exposes <see cref="RadRibbonContextualGroup"/> instances to UI Automation. 
    /// </summary>
    public class ContextualGroupAutomationPeer : FrameworkElementAutomationPeer, IToggleProvider
    {
        /// <summary>
        /// Initializes a new instance of the ContextualGroupAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner of the ContextualGroupAutomationPeer.</param>
        public ContextualGroupAutomationPeer(RadRibbonContextualGroup owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the toggle state of the toggle control.
        /// </summary>
        public ToggleState ToggleState
        {
            get
            {
                // Throws InvalidOperationException if the owner is not a RadRibbonContextualGroup.
                return this.OwnerAsRadRibbonContextualGroup().IsActive
                    ? ToggleState.On
                    : ToggleState.Off;
            }
        }

        /// <summary>
        /// Gets an object that supports the patternInterface pattern on the automation peer's owner.
        /// </summary>
        /// <param name="patternInterface">An enumeration that specifies the pattern to get.</param>
        /// <returns>An object that implements the toggle interface, or null if the automation peer does not support the toggle pattern or is not active.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // A contextual group is exposed as a toggle. Toggling switches whether the group is
            // active.
            if (patternInterface == PatternInterface.Toggle)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Cycles through the possible toggle states of a toggle control.
        /// </summary>
        public void Toggle()
        {
            // Flips IsActive, so there are only two states, On and Off. The Indeterminate state is
            // never used.
            this.OwnerAsRadRibbonContextualGroup().IsActive
                = !this.OwnerAsRadRibbonContextualGroup().IsActive;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonContextualGroup).Name;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the RadRibbonContextualGroup control that is associated with the collapsible expander and it's item.
        /// </summary>
        /// <returns>The help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonContextualGroup).Name;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as a Group, whatever control type the base class would give.
            return AutomationControlType.Group;
        }

        /// <summary>
        /// Gets the status of this RadRibbonContextualGroup available to accessibility applications.
        /// </summary>
        /// <returns>The status of a RadRibbonContextualGroup instance as string.</returns>
        protected override string GetItemStatusCore()
        {
            var radRibbonContextualGroup = this.Owner as RadRibbonContextualGroup;
            if (AutomationManager.AutomationMode == AutomationMode.Full && radRibbonContextualGroup != null)
            {
                // Full mode adds the group's IsActive, Color and Header to its general control
                // properties.
                List<PropertyValuePair> propertiesList = radRibbonContextualGroup.ListControlProperties();
                propertiesList.Add(new PropertyValuePair("IsActive", radRibbonContextualGroup.IsActive));
                propertiesList.Add(new PropertyValuePair("Color", radRibbonContextualGroup.Color));
                propertiesList.Add(new PropertyValuePair("Header", radRibbonContextualGroup.Header));

                return propertiesList.Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Gets the String that describes the RadRibbonContextualGroup.
        /// </summary>
        /// <returns>The text label of the RadRibbonContextualGroup element that is associated with the automation peer.</returns>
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
        /// Members that need the owner's properties use this checked cast, so a peer built on the
        /// wrong owner fails with a clear message.
        /// </summary>
        private RadRibbonContextualGroup OwnerAsRadRibbonContextualGroup()
        {
            var item = this.Owner as RadRibbonContextualGroup;
            if (item == null)
            {
                throw new InvalidOperationException("The Owner have to be RadRibbonContextualGroup");
            }

            return item;
        }
    }
}
