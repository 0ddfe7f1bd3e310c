using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes Telerik.Windows.Controls.RadLayoutControl instances to UI Automation.
    /// </summary>
    public class RadLayoutControlAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Fields

        private RadLayoutControl ownerLayoutControl;

        #endregion //fields

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">RadLayoutControl to make automation friendly.</param>
        public RadLayoutControlAutomationPeer(RadLayoutControl owner)
            : base(owner)
        {
            this.ownerLayoutControl = owner;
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
            if (this.ownerLayoutControl == null)
                return base.GetItemStatusCore();
            return this.GetProperties().Serialize();
        }

        /// <summary>
        /// Gets the name of the System.Windows.Automation.Peers.AutomationPeer.
        /// </summary>
        /// <returns>A string that contains the name.</returns>
        protected override string GetNameCore()
        {
            if (this.ownerLayoutControl == null)
                return string.Empty;
            // An unnamed control reports its type name, through GetHelpTextCore, instead of an
            // empty name.
            return !string.IsNullOrEmpty(this.ownerLayoutControl.Name) ? this.ownerLayoutControl.Name : this.GetHelpTextCore();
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
        /// <returns>RadLayoutControl</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadLayoutControl).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>RadLayoutControl</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadLayoutControl).Name;
        }

        #endregion //automation
        #region Methods

        /// <summary>
        /// Adds orientation, edit-mode and selection state to the items-control properties; null
        /// only without an owner.
        /// </summary>
        private List<PropertyValuePair> GetProperties()
        {
            if (this.ownerLayoutControl != null)
            {
                var properties = this.ownerLayoutControl.ListItemsControlProperties();
                properties.Add(new PropertyValuePair("Orientation", this.ownerLayoutControl.Orientation));
                properties.Add(new PropertyValuePair("IsInEditMode", this.ownerLayoutControl.IsInEditMode));
                properties.Add(new PropertyValuePair("SelectedItem", this.ownerLayoutControl.SelectedItem));
                return properties;
            }

            return null;
        }
        #endregion //Methods
    }
}
