using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="SplineAreaSeriesAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class SplineAreaSeriesAutomationPeer : AreaSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplineAreaSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public SplineAreaSeriesAutomationPeer(SplineAreaSeries owner)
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
            return "spline area series";
        }

        /// <summary>
        /// Gets the collection of AutomationPeer child elements for this <see cref="SplineAreaSeriesAutomationPeer"/> owner. 
        /// </summary>
        /// <returns>The list of <see cref="AutomationPeer"/> child elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();
            var splineAreaSeries = this.Owner as SplineAreaSeries;
            System.Windows.Shapes.Path strokeVisual = null;
            System.Windows.Shapes.Path areaVisual = null;
            // Both paths are looked up only when the series draws through a XamlRenderTarget.
            // Otherwise neither spline nor area peer is added.
            if (splineAreaSeries != null && splineAreaSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var areaShape = splineAreaSeries.areaShape as IXamlShape;

                // The area Path is found by matching it against the area shape's Path. No match
                // yields null, and that peer is skipped.
                areaVisual = 
                    splineAreaSeries.ChildrenOfType<System.Windows.Shapes.Path>()
                      .Where(path => path.Equals(areaShape.Shape))
                      .SingleOrDefault();

                // The stroke is looked up separately from the area, so either one can be missing
                // while the other is still exposed.
                var strokeShape = splineAreaSeries.strokeShape as IXamlShape;

                strokeVisual =
                    splineAreaSeries.ChildrenOfType<System.Windows.Shapes.Path>()
                      .Where(path => path.Equals(strokeShape.Shape))
                      .SingleOrDefault();
            }

            // Child order is the stroke spline first, then the area, then points and labels.
            if (strokeVisual != null)
            {
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(strokeVisual, () => new SplineAutomationPeer(strokeVisual)));
            }
            
            if (areaVisual != null)
            {
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(areaVisual, () => new SplineAreaAutomationPeer(areaVisual)));
            }
            // In any mode other than Full, the children are at most the stroke and area peers.
            // Points use PointAutomationPeer.
            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                children.AddRange(this.EnumerateDataPointPeers(typeof(PointAutomationPeer)));
                children.AddRange(this.GetLabelsPeers());
            }
            return children;
        }
    }
}
