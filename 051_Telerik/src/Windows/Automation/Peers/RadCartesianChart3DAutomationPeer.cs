/*
 * Exposes a 3D cartesian chart to UI Automation as a custom control. Its children are the peers of
 * the visible axes, the grid and the series. In Advanced or Full automation mode, the item status
 * carries the serialized control properties plus the plot area size; in other modes the default
 * status is used.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="RadCartesianChart3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class RadCartesianChart3DAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadCartesianChart3DAutomationPeer(RadCartesianChart3D owner)
            : base(owner)
	    {}

        /// <summary>
        /// Adds PlotAreaSize after the entries listed by ListControlProperties; GetItemStatusCore
        /// serializes this list in Advanced or Full mode only.
        /// </summary>
        internal virtual List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            RadCartesianChart3D chart = this.Owner as RadCartesianChart3D;
            List<PropertyValuePair> valuePairs = chart.ListControlProperties();
            if (chart != null)
            {
                valuePairs.Add(new PropertyValuePair("PlotAreaSize", chart.PlotAreaSize));
            }

            return valuePairs;
        }

        /// <inheritdoc />
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "rad cartesian chart 3D";
        }

        /// <inheritdoc />
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <inheritdoc />
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // An owner that is not a RadCartesianChart3D yields an empty child list.
            List<AutomationPeer> result = new List<AutomationPeer>();

            RadCartesianChart3D chart = this.Owner as RadCartesianChart3D;
            if (chart == null)
            {
                return result;
            }

            List<FrameworkElement> childElements = GetRenderableElements(chart);

            foreach (FrameworkElement element in childElements)
            {
                // An element's existing peer is reused, and a new one is created only when none
                // exists. An element whose peer still comes back null is skipped.
                AutomationPeer automationPeer = UIElementAutomationPeer.FromElement(element);

                if (automationPeer == null)
                {
                    automationPeer = UIElementAutomationPeer.CreatePeerForElement(element);
                }

                if (automationPeer != null)
                {
                    result.Add(automationPeer);
                }
            }

            return result;
        }

        protected override string GetHelpTextCore()
        {
            return "RadCartesianChart3D";
        }

        /// <inheritdoc />
        protected sealed override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Advanced || AutomationManager.AutomationMode == AutomationMode.Full)
            {
                List<PropertyValuePair> kvps = GetCustomPropertyValuesCore();
                return kvps.Serialize();
            }

            return base.GetItemStatusCore();
        }

        /// <summary>
        /// Gets a list of all renerable elements.
        /// <remarks>AutomationPeers cannot be added for those elements.</remarks>
        /// </summary>
        /// <returns>A list of all renerable elements.</returns>
        private static List<FrameworkElement> GetRenderableElements(RadCartesianChart3D chart)
        {
            List<FrameworkElement> elements = new List<FrameworkElement>();
            elements.Add(chart.XAxis);
            elements.Add(chart.YAxis);
            elements.Add(chart.ZAxis);
            elements.Add(chart.Grid);

            foreach (CartesianSeries3D series in chart.Series)
            {
                elements.Add(series);
            }

            // Walking backwards lets RemoveAt drop null entries, such as an unset axis or grid,
            // and elements that are not Visible without shifting the indices still to be checked.
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                if (elements[i] == null || elements[i].Visibility != Visibility.Visible)
                {
                    elements.RemoveAt(i);
                }
            }

            return elements;
        }
    }
}
