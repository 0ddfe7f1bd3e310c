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
    /// UI Automation peer for a PolarAreaSeries.
    /// </summary>
    public class PolarAreaSeriesAutomationPeer : PolarLineSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the PolarAreaSeriesAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning PolarAreaSeries.</param>
        public PolarAreaSeriesAutomationPeer(PolarAreaSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Fill is appended after the Stroke, StrokeThickness and DashArray entries from the line
        /// series peer.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();
            PolarAreaSeries areaSeries = this.Owner as PolarAreaSeries;
            if (areaSeries != null)
            {
                pairs.Add(new PropertyValuePair("Fill", areaSeries.Fill));
            }

            return pairs;
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"polar area series".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "polar area series";
        }

        /// <summary>
        /// Gets the collection of child elements of the System.Windows.Automation.Peers.AutomationPeer as appropriate for the UI Automation provider type.
        /// </summary>
        /// <returns>A List of AutomationPeers.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Replaces the inherited child list rather than extending it, so the path gets a
            // PolarAreaAutomationPeer instead of a line peer.
            List<AutomationPeer> children = new List<AutomationPeer>();
            PolarAreaSeries areaSeries = this.Owner as PolarAreaSeries;
            Path areaVisual = null;

            // Only a XamlRenderTarget yields a Path to expose. Other render targets list no area
            // child.
            if (areaSeries != null && areaSeries.sharedRenderTarget is XamlRenderTarget)
            {
                IXamlShape xamlStrokeShape = areaSeries.strokeShape as IXamlShape;
                // The area Path is found through strokeShape, the same field the line series uses.
                // SingleOrDefault throws if more than one Path matches.
                areaVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlStrokeShape.Shape)).SingleOrDefault<Path>();
            }

            if (areaVisual != null)
            {
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(areaVisual, () => { return new PolarAreaAutomationPeer(areaVisual); }));
            }

            // Points and labels are listed only in Full mode, after the area.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                children.AddRange(EnumerateDataPointPeers(typeof(PolarPointAutomationPeer)));
                children.AddRange(this.GetLabelsPeers());
            }

            return children;
        }

        /// <summary>
        /// Gets the name of the PolarAreaSeries represented by this PolarAreaSeriesAutomationPeer.
        /// </summary>
        /// <returns>A string that contains "PolarAreaSeries".</returns>
        protected override string GetHelpTextCore()
        {
            return "PolarAreaSeries";
        }
    }
}
