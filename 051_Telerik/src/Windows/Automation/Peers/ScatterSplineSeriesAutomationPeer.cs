using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="ScatterSplineSeriesAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class ScatterSplineSeriesAutomationPeer : ScatterLineSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterSplineSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ScatterSplineSeriesAutomationPeer(ScatterSplineSeries owner) : base(owner)
        {
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>A string that contains the localized customized control type for the element associated with this AutomationPeer.</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "scatter spline series";
        }

        /// <summary>
        /// Gets the collection of AutomationPeer child elements for this <see cref="ScatterSplineSeriesAutomationPeer"/> owner. 
        /// </summary>
        /// <returns>The list of <see cref="AutomationPeer"/> child elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();
            var scatterSplineSeries = this.Owner as ScatterSplineSeries;
            System.Windows.Shapes.Path splineVisual = null;
            // The spline path is looked up only when the series draws through a XamlRenderTarget.
            // With any other render target no Path child is searched, and no spline peer is added.
            if (scatterSplineSeries != null && scatterSplineSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var splineShape = scatterSplineSeries.strokeShape as IXamlShape;

                // The visual Path is found by matching it against the stroke shape's Path. When no
                // child Path matches, SingleOrDefault yields null and the spline peer is skipped.
                splineVisual =
                    scatterSplineSeries.ChildrenOfType<System.Windows.Shapes.Path>()
                      .Where(path => path.Equals(splineShape.Shape))
                      .SingleOrDefault();
            }

            if (splineVisual != null)
            {
                // The spline peer is added before any point or label peers, so it is always the
                // first child when present.
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(splineVisual, () => new SplineAutomationPeer(splineVisual)));
            }

            // In any mode other than Full, the children are at most the spline peer. Point peers
            // here are ScatterPointAutomationPeer instances, followed by label peers.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                children.AddRange(this.EnumerateDataPointPeers(typeof (ScatterPointAutomationPeer)));
                children.AddRange(this.GetLabelsPeers());
            }
            return children;
        }
    }
}
