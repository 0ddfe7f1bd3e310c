using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for <see cref="CartesianChartGrid"/>.
    /// </summary>
    public class CartesianChartGridAutomationPeer : ChartElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CartesianChartGridAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CartesianChartGridAutomationPeer(CartesianChartGrid owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Adds the grid's line settings after the base pairs. These are reported only when the
        /// owner really is a CartesianChartGrid.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();

            CartesianChartGrid grid = this.Owner as CartesianChartGrid;
            if (grid != null)
            {
                pairs.Add(new PropertyValuePair("MajorLinesVisibility", grid.MajorLinesVisibility));
                pairs.Add(new PropertyValuePair("MajorXLineDashArray", grid.MajorXLineDashArray));
                pairs.Add(new PropertyValuePair("MajorYLineDashArray", grid.MajorYLineDashArray));
                pairs.Add(new PropertyValuePair("MajorXLinesRenderMode", grid.MajorXLinesRenderMode));
                pairs.Add(new PropertyValuePair("MajorYLinesRenderMode", grid.MajorYLinesRenderMode));
                pairs.Add(new PropertyValuePair("StripLinesVisibility", grid.StripLinesVisibility));
            }

            return pairs;
        }

        /// <summary>
        /// Gets a human-readable string that that contains the type of the element that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The localized control type.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "cartesian grid";
        }

        /// <exclude/>
        protected override string GetHelpTextCore()
        {
            return "CartesianChartGrid";
        }
    }
}
