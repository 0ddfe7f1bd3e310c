using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="QuickAccessToolBar"/> instances to UI Automation. 
    /// </summary>
    public class QuickAccessToolBarAutomationPeer : ToolBarAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the QuickAccessToolBarAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner of the QuickAccessToolBarAutomationPeer.</param>
        public QuickAccessToolBarAutomationPeer(QuickAccessToolBar owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            // The class name and help text report QuickAccessToolBar, not the base toolbar type.
            return typeof(QuickAccessToolBar).Name;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the QuickAccessToolBar control that is associated with the collapsible expander and it's item.
        /// </summary>
        /// <returns>The help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(QuickAccessToolBar).Name;
        }

        /// <summary>
        /// Gets the String that describes the QuickAccessToolBar.
        /// </summary>
        /// <returns>The text label of the QuickAccessToolBar element that is associated with the automation peer.</returns>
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
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as a ToolBar whatever control type the base class would give.
            return AutomationControlType.ToolBar;
        }

        /// <summary>
        /// Gets the status of the quickAccessToolBar available to accessibility applications.
        /// </summary>
        /// <returns>The status of the quickAccessToolBar instance as string.</returns>
        protected override string GetItemStatusCore()
        {
            var quickAccessToolBar = this.Owner as QuickAccessToolBar;
            // Serializes the item properties only in Full automation mode with a
            // QuickAccessToolBar owner. Otherwise the base status is used.
            if (AutomationManager.AutomationMode == AutomationMode.Full && quickAccessToolBar != null)
            {
                var propertiesList = this.GetItemProperties();
                return propertiesList.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
