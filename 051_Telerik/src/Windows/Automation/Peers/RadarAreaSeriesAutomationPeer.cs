using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a RadarAreaSeries.
    /// </summary>
    public class RadarAreaSeriesAutomationPeer : RadarLineSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RadarAreaSeriesAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning RadarAreaSeries.</param>
        public RadarAreaSeriesAutomationPeer(RadarAreaSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Fill is appended after whatever the base radar line series list holds.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();
            RadarAreaSeries areaSeries = this.Owner as RadarAreaSeries;
            if (areaSeries != null)
            {
                pairs.Add(new PropertyValuePair("Fill", areaSeries.Fill));
            }

            return pairs;
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"radar area series".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "radar area series";
        }

        /// <summary>
        /// Gets the collection of child elements of the System.Windows.Automation.Peers.AutomationPeer as appropriate for the UI Automation provider type.
        /// </summary>
        /// <returns>A List of AutomationPeers.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Replaces the inherited child list, so the path gets a RadarAreaAutomationPeer
            // instead of a line peer.
            List<AutomationPeer> children = new List<AutomationPeer>();
            RadarAreaSeries areaSeries = this.Owner as RadarAreaSeries;
            Path areaVisual = null;

            // Only a XamlRenderTarget yields a Path to expose. Other render targets list no area
            // child.
            if (areaSeries != null && areaSeries.sharedRenderTarget is XamlRenderTarget)
            {
                IXamlShape xamlStrokeShape = areaSeries.strokeShape as IXamlShape;
                // The area Path is found through strokeShape and matched by equality.
                // SingleOrDefault throws if more than one Path matches.
                areaVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlStrokeShape.Shape)).SingleOrDefault<Path>();
            }

            if (areaVisual != null)
            {
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(areaVisual, () => { return new RadarAreaAutomationPeer(areaVisual); }));
            }

            // Points and labels are listed only in Full mode, after the area.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                children.AddRange(EnumerateDataPointPeers(typeof(RadarPointAutomationPeer)));
                children.AddRange(this.GetLabelsPeers());
            }

            return children;
        }

        /// <summary>
        /// Gets the name of the RadarAreaSeries represented by this RadarAreaSeriesAutomationPeer.
        /// </summary>
        /// <returns>A string that contains "RadarAreaSeries".</returns>
        protected override string GetHelpTextCore()
        {
            return "RadarAreaSeries";
        }
    }
}
