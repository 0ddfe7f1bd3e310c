using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="BarSeriesAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class BarSeriesAutomationPeer : CategoricalSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BarSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public BarSeriesAutomationPeer(BarSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Adds PaletteMode after the base properties. An owner that is not a BarSeries gets the
        /// base list only.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var customProperties = base.GetCustomPropertyValuesCore();

            var owner = this.Owner as BarSeries;

            if (owner != null)
            {
                customProperties.Add(new PropertyValuePair("PaletteMode", owner.PaletteMode));
            }

            return customProperties;
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>
        /// A string that contains the localized customized control type for the element associated with this AutomationPeer.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "bar series";
        }

        /// <summary>
        /// Gets the collection of AutomationPeer child elements for this <see cref="BarSeriesAutomationPeer"/> owner. 
        /// </summary>
        /// <returns>The list of <see cref="AutomationPeer"/> child elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Outside Full mode, the children come from the base class, and no bar or label peers
            // are built here.
            if (AutomationManager.AutomationMode != AutomationMode.Full)
            {
                return base.GetChildrenCore();
            }

            var children = new List<AutomationPeer>();
            // Each data point gets a BarAutomationPeer. Bar peers come before label peers.
            children.AddRange(this.EnumerateDataPointPeers(typeof (BarAutomationPeer)));
            children.AddRange(this.GetLabelsPeers());

            return children;
        }

        /// <summary>
        /// Gets the help text for this automation peer.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            // Help text names the series kind. Clients can match on it alongside the localized
            // type "bar series".
            return "BarSeries";
        }
    }
}
