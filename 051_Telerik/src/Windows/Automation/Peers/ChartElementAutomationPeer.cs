using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation object for <see cref="ChartElementAutomationPeer"/>.
    /// </summary>
    public class ChartElementAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Caches one peer per element so repeated automation queries get the same peer object
        /// instead of a new one each time.
        /// </summary>
        private static readonly DependencyProperty CachedAutomationPeerProperty =
            DependencyProperty.RegisterAttached("CachedAutomationPeer",
                typeof(FrameworkElementAutomationPeer),
                typeof(ChartElementAutomationPeer),
                new PropertyMetadata());

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartElementAutomationPeer"/> class.
        /// </summary>
        public ChartElementAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// createPeer runs only when no peer is cached. If it returns null, nothing is effectively
        /// cached and the next call creates a peer again.
        /// </summary>
        internal static FrameworkElementAutomationPeer GetOrCreatePeerForElement(
                DependencyObject target,
                Func<FrameworkElementAutomationPeer> createPeer)
        {
            FrameworkElementAutomationPeer peer = (FrameworkElementAutomationPeer)target.GetValue(CachedAutomationPeerProperty);
            if (peer == null)
            {
                peer = createPeer();
                target.SetValue(CachedAutomationPeerProperty, peer);
            }

            return peer;
        }

        internal virtual List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // The constructor only accepts a FrameworkElement, so this cast yields the owner
            // itself.
            var element = this.Owner as FrameworkElement;
            return element.ListFrameworkElementProperties();
        }

        /// <summary>
        /// Gets the name of the <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass.
        /// </summary>
        /// <returns>
        /// The name of the <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass, minus the word "AutomationPeer".
        /// </returns>
        protected override string GetClassNameCore()
        {
            // Reports the concrete owner type, for example "Path" for a funnel segment, rather
            // than the peer's type.
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets the control type for this instance of <see cref="ChartElementAutomationPeer"/>.
        /// </summary>
        /// <returns>
        /// <see cref="F:System.Windows.Automation.Peers.AutomationControlType.Custom"/>, as defined by the UI Automation framework.
        /// </returns>
        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.Custom;
        }

        /// <summary>
        /// Sealed so derived peers change the reported status only through
        /// GetCustomPropertyValuesCore. The serialized property list is returned only in advanced
        /// or full automation mode; any other mode gets the default status.
        /// </summary>
        protected sealed override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Advanced || AutomationManager.AutomationMode == AutomationMode.Full)
            {
                var properties = this.GetCustomPropertyValuesCore();
                return properties.Serialize();
            }

            return base.GetItemStatusCore();
        }
        
        /// <summary>
        /// Gets the string that describes the functionality of <see cref="ChartElementAutomationPeer"/> that 
        /// is associated with the Owner.
        /// </summary>
        /// <returns>Returns "ChartElement".</returns>
        protected override string GetHelpTextCore()
        {
            return "ChartElement";
        }
    }
}
