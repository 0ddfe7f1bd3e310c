/*
 * Exposes a Cartesian chart to UI automation. It appends hover mode and the horizontal and
 * vertical zoom ranges to the properties that RadChartBaseAutomationPeer collects, such as
 * palettes, zoom and pan offset.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for <see cref="RadCartesianChart"/>.
    /// </summary>
    public class RadCartesianChartAutomationPeer : RadChartBaseAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadCartesianChartAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public RadCartesianChartAutomationPeer(RadCartesianChart owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Calling the base first keeps the shared chart properties ahead of the Cartesian-specific
        /// ones in the serialized status.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();

            RadCartesianChart chart = this.Owner as RadCartesianChart;
            // A failed cast returns only the base pairs.
            if (chart != null)
            {
                pairs.Add(new PropertyValuePair("HoverMode", chart.HoverMode));
                // Zoom ranges are given as a start/end pair for each direction. They are read
                // live, so each item-status request reflects the current zoom.
                pairs.Add(new PropertyValuePair("HorizontalZoomRangeStart", chart.HorizontalZoomRangeStart));
                pairs.Add(new PropertyValuePair("HorizontalZoomRangeEnd", chart.HorizontalZoomRangeEnd));
                pairs.Add(new PropertyValuePair("VerticalZoomRangeStart", chart.VerticalZoomRangeStart));
                pairs.Add(new PropertyValuePair("VerticalZoomRangeEnd", chart.VerticalZoomRangeEnd));
            }

            return pairs;
        }

        /// <exclude/>
        protected override string GetHelpTextCore()
        {
            // This string is constant rather than derived from the runtime type.
            return "RadCartesianChart";
        }
    }
}
