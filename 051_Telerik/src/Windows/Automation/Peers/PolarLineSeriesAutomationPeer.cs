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
    /// UI Automation peer for a PolarLineSeries.
    /// </summary>
    public class PolarLineSeriesAutomationPeer : PolarSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the PolarLineSeriesAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning PolarLineSeries.</param>
        public PolarLineSeriesAutomationPeer(PolarLineSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Appends the stroke settings after the base series properties. The area series peer
        /// inherits these and adds Fill.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();
            PolarLineSeries lineSeries = this.Owner as PolarLineSeries;
            if (lineSeries != null)
            {
                pairs.Add(new PropertyValuePair("Stroke", lineSeries.Stroke));
                pairs.Add(new PropertyValuePair("StrokeThickness", lineSeries.StrokeThickness));
                pairs.Add(new PropertyValuePair("DashArray", lineSeries.DashArray));
            }

            return pairs;
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"polar line series".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "polar line series";
        }

        /// <summary>
        /// Gets the collection of child elements of the System.Windows.Automation.Peers.AutomationPeer as appropriate for the UI Automation provider type.
        /// </summary>
        /// <returns>A List of AutomationPeers.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Child order is the line visual first, then in Full mode the data points, then the
            // labels.
            List<AutomationPeer> children = new List<AutomationPeer>();
            PolarLineSeries lineSeries = this.Owner as PolarLineSeries;
            Path lineVisual = null;

            // A line Path is looked up only when the series renders through a XamlRenderTarget.
            // With any other render target, no line child is listed.
            if (lineSeries != null && lineSeries.sharedRenderTarget is XamlRenderTarget)
            {
                IXamlShape xamlStrokeShape = lineSeries.strokeShape as IXamlShape;
                // Matches the series' Path children against the stroke shape's Path by equality.
                // SingleOrDefault yields null when none matches and throws when more than one
                // does.
                lineVisual = lineSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlStrokeShape.Shape)).SingleOrDefault<Path>();
            }

            if (lineVisual != null)
            {
                // The factory builds a PolarLineAutomationPeer for this Path when
                // GetOrCreatePeerForElement needs a new peer.
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(lineVisual, () => { return new PolarLineAutomationPeer(lineVisual); }));
            }

            // Points and labels are listed only in Full automation mode. Otherwise the line, if
            // found, is the only child.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                children.AddRange(EnumerateDataPointPeers(typeof(PolarPointAutomationPeer)));
                children.AddRange(this.GetLabelsPeers());
            }

            return children;
        }

        /// <summary>
        /// Gets the name of the PolarLineSeries represented by this PolarLineSeriesAutomationPeer.
        /// </summary>
        /// <returns>A string that contains "PolarLineSeries".</returns>
        protected override string GetHelpTextCore()
        {
            return "PolarLineSeries";
        }
    }
}
