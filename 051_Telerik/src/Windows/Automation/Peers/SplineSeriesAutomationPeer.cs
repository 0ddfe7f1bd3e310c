using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="SplineSeriesAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class SplineSeriesAutomationPeer : LineSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplineSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public SplineSeriesAutomationPeer(SplineSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>
        /// A string that contains the localized customized control type for the element associated with this AutomationPeer.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "spline series";
        }

        /// <summary>
        /// Gets the collection of AutomationPeer child elements for this <see cref="SplineSeriesAutomationPeer"/> owner. 
        /// </summary>
        /// <returns>The list of <see cref="AutomationPeer"/> child elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();
            var splineSeries = this.Owner as SplineSeries;
            System.Windows.Shapes.Path splineVisual = null;
            // The spline path is looked up only when the series draws through a XamlRenderTarget.
            // With any other render target no spline peer is added.
            if (splineSeries != null && splineSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var splineShape = splineSeries.strokeShape as IXamlShape;

                // The visual Path is found by matching it against the stroke shape's Path. When
                // nothing matches, SingleOrDefault yields null.
                splineVisual =
                    splineSeries.ChildrenOfType<System.Windows.Shapes.Path>()
                      .Where(path => path.Equals(splineShape.Shape))
                      .SingleOrDefault();
            }

            // The spline peer, when present, is always the first child.
            if (splineVisual != null)
            {
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(splineVisual, () => new SplineAutomationPeer(splineVisual)));
            }

            // In any mode other than Full, the children are at most the spline peer. Points use
            // PointAutomationPeer, followed by labels.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                children.AddRange(this.EnumerateDataPointPeers(typeof (PointAutomationPeer)));
                children.AddRange(this.GetLabelsPeers());
            }
            return children;
        }
    }
}
