using System;
using System.Text.RegularExpressions;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for <see cref="IndicatorBase"/>.
    /// </summary>
    public class IndicatorBaseAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorBaseAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public IndicatorBaseAutomationPeer(IndicatorBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the name of the class that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The class name.
        /// </returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets a human-readable string that describes the type of the indicator that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The localized control type.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // Splits the type name into lowercase words. For example, "MacdIndicator" becomes
            // "macd indicator".
            string name = this.Owner.GetType().Name;
            name = Regex.Replace(name, @"((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", @" $1");
            return name.Trim().ToLower();
        }

        /// <summary>
        /// Gets the control type of the element that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The control type.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }
    }
}
