namespace Telerik.Windows.Automation.Peers
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Defines Automation Peer for RadToolBarTray.
    /// </summary>
    public class ToolBarTrayAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarTrayAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadToolBarTray"/> instance that owns this AutomationPeer.</param>
        public ToolBarTrayAutomationPeer(RadToolBarTray owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>The class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadToolBarTray).Name;
        }

        /// <summary>
        /// Gets the Help Text.
        /// </summary>
        /// <returns>The Help Text.</returns>
        protected override string GetHelpTextCore()
        {
            // Help text repeats the type name, so it matches the class name.
            return typeof(RadToolBarTray).Name;
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        /// <returns>The String Name.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            // A null name from the base becomes an empty string, so this method never returns
            // null.
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            return name;
        }

        /// <summary>
        /// Gets the AutomationControlType.
        /// </summary>
        /// <returns>Returns Custom for this ItemsControl.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as Custom because the tray has no matching standard control type.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets a string that communicates the visual status of the RadToolBarTray.
        /// </summary>
        /// <returns>
        /// The string that lists the properties of the RadToolBarTray, including whether it is locked.
        /// </returns>
        protected override string GetItemStatusCore()
        {
            // The as-cast yields null for any other owner type, which sends the method to the
            // fallback below.
            RadToolBarTray toolbarTray = this.Owner as RadToolBarTray;

            // The property list is built only in full automation mode for a RadToolBarTray owner.
            // Otherwise, including when the owner is another type, the base status is returned.
            if (AutomationManager.AutomationMode == AutomationMode.Full && toolbarTray != null)
            {
                List<PropertyValuePair> commandPairs = toolbarTray.ListFrameworkElementProperties();
                // IsLocked is appended after the framework element properties, so it comes last in
                // the serialized status.
                commandPairs.Add(new PropertyValuePair("IsLocked", toolbarTray.IsLocked));
                return commandPairs.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
