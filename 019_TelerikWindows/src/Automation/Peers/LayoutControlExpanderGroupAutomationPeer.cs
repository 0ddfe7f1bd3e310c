using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes Telerik.Windows.Controls.LayoutControlExpanderGroup to UI Automation.
    /// </summary>
    public class LayoutControlExpanderGroupAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Fields

        private LayoutControlExpanderGroup ownerLayoutControlExpanderGroup;

        #endregion //fields

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">LayoutControlExpanderGroup to make automation friendly.</param>
        public LayoutControlExpanderGroupAutomationPeer(LayoutControlExpanderGroup owner)
            : base(owner)
        {
            this.ownerLayoutControlExpanderGroup = owner;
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
            if (this.ownerLayoutControlExpanderGroup == null)
                return base.GetItemStatusCore();
            return this.GetProperties().Serialize();
        }

        /// <summary>
        /// Gets the name of the System.Windows.Automation.Peers.AutomationPeer.
        /// </summary>
        /// <returns>A string that contains the name.</returns>
        protected override string GetNameCore()
        {
            // The name falls back to the help text, which is the type name, so an unnamed group
            // still reports "LayoutControlExpanderGroup".
            if (this.ownerLayoutControlExpanderGroup == null) return string.Empty;

            return !string.IsNullOrEmpty(this.ownerLayoutControlExpanderGroup.Name)
                ? ownerLayoutControlExpanderGroup.Name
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
        /// <returns>LayoutControlExpanderGroup</returns>
        protected override string GetClassNameCore()
        {
            return typeof(LayoutControlExpanderGroup).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>LayoutControlExpanderGroup</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(LayoutControlExpanderGroup).Name;
        }

        #endregion //automation
        #region Methods

        /// <summary>
        /// Extends the items-control property list with the expander-specific state; returns null
        /// only when there is no owner.
        /// </summary>
        private List<PropertyValuePair> GetProperties()
        {
            if (this.ownerLayoutControlExpanderGroup != null)
            {
                var properties = this.ownerLayoutControlExpanderGroup.ListItemsControlProperties();
                properties.Add(new PropertyValuePair("Orientation", this.ownerLayoutControlExpanderGroup.Orientation));
                properties.Add(new PropertyValuePair("Header", this.ownerLayoutControlExpanderGroup.Header));
                // IsExpanded and IsExpandable are both reported, so a client can tell a collapsed
                // group from one that cannot expand.
                properties.Add(new PropertyValuePair("IsExpanded", this.ownerLayoutControlExpanderGroup.IsExpanded));
                properties.Add(new PropertyValuePair("IsExpandable", this.ownerLayoutControlExpanderGroup.IsExpandable));
                return properties;
            }

            return null;
        }
        #endregion //Methods
    }
}
