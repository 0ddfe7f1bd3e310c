using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes Telerik.Windows.Controls.LayoutControlGroup to UI Automation.
    /// </summary>
    public class LayoutControlGroupAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Fields

        private LayoutControlGroup ownerLayoutControlGroup;

        #endregion //fields

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">LayoutControlGroup to make automation friendly.</param>
        public LayoutControlGroupAutomationPeer(LayoutControlGroup owner)
            : base(owner)
        {
            this.ownerLayoutControlGroup = owner;
        }

        #region Automation methods

        /// <summary>
        /// Provides the UI Automation client application with a description of the state of the control.
        /// </summary>
        /// <returns>Description of the state of the control in string format</returns>
        protected override string GetItemStatusCore()
        {
            // Extended status is reported only in Advanced automation mode; otherwise the base
            // status is returned unchanged.
            if (AutomationManager.AutomationMode != AutomationMode.Advanced)
                return base.GetItemStatusCore();

            // GetProperties returns null when the owner is null, so this check keeps Serialize
            // from being called on a null list.
            if (this.ownerLayoutControlGroup == null)
                return base.GetItemStatusCore();
            return this.GetProperties().Serialize();
        }

        /// <summary>
        /// Gets the name of the System.Windows.Automation.Peers.AutomationPeer.
        /// </summary>
        /// <returns>A string that contains the name.</returns>
        protected override string GetNameCore()
        {
            // An unnamed group reports its type name, through GetHelpTextCore, rather than an
            // empty name.
            if (this.ownerLayoutControlGroup == null) return string.Empty;

            return !string.IsNullOrEmpty(this.ownerLayoutControlGroup.Name)
                ? ownerLayoutControlGroup.Name
                : this.GetHelpTextCore();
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
        /// <returns>LayoutControlGroup</returns>
        protected override string GetClassNameCore()
        {
            return typeof(LayoutControlGroup).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>LayoutControlGroup</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(LayoutControlGroup).Name;
        }

        #endregion //automation
        #region Methods

        /// <summary>
        /// Returns the items-control properties plus Orientation, or null when there is no owner.
        /// </summary>
        private List<PropertyValuePair> GetProperties()
        {
            if (this.ownerLayoutControlGroup != null)
            {
                var properties = this.ownerLayoutControlGroup.ListItemsControlProperties();
                properties.Add(new PropertyValuePair("Orientation", this.ownerLayoutControlGroup.Orientation));
                return properties;
            }

            return null;
        }
        #endregion //Methods
    }
}
