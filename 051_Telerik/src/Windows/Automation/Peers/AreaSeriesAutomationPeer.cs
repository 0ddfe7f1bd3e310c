using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="AreaSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class AreaSeriesAutomationPeer : CategoricalStrokedSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AreaSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public AreaSeriesAutomationPeer(AreaSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var areaSeries = this.Owner as AreaSeries;
            if (areaSeries != null)
            {
                properties.Add(new PropertyValuePair("Fill", areaSeries.Fill));
            }

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "area series";
        }

        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Children are ordered as stroke line, then filled area, then data points and labels.
            // Data points and labels appear in Semantic mode only, while the shape peers appear in
            // every automation mode.
            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            AreaSeries areaSeries = this.Owner as AreaSeries;
            Path strokeVisual = null;
            Path areaVisual = null;
            // The drawn Path elements exist only when the series renders through XamlRenderTarget.
            // With any other render target, both shape peers are left out.
            if (areaSeries != null && areaSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var xamlStrokeShape = areaSeries.strokeShape as IXamlShape;
                // Finds the visual child that is the very Path instance behind the stroke shape.
                // SingleOrDefault yields null when that Path is not among the children, and throws
                // if more than one child matches.
                strokeVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlStrokeShape.Shape)).SingleOrDefault();
                var xamlAreaShape = areaSeries.areaShape as IXamlShape;
                areaVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlAreaShape.Shape)).SingleOrDefault();
            }

            if (strokeVisual != null)
            {
                // The factory lambda lets GetOrCreatePeerForElement decide when a
                // LineAutomationPeer is built for this Path.
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(strokeVisual,
                    () => new LineAutomationPeer(strokeVisual)));
            }

            if (areaVisual != null)
            {
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(areaVisual,
                    () => new AreaAutomationPeer(areaVisual)));
            }

            if (AutomationManager.AutomationMode == AutomationMode.Semantic)
            {
                listPeers.AddRange(this.EnumerateDataPointPeers(typeof(PointAutomationPeer)));
                listPeers.AddRange(GetLabelsPeers());
            }
            return listPeers;
        }

        /// <summary>
        /// Derived peers override this so that each series type reports its own name.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "AreaSeries";
        }
    }

    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="StepAreaSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class StepAreaSeriesAutomationPeer : AreaSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StepAreaSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public StepAreaSeriesAutomationPeer(StepAreaSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // The resulting order is the base entries, then Fill from AreaSeriesAutomationPeer,
            // then RisersPosition. StepAreaSeries is accepted by the AreaSeries constructor, so
            // both casts succeed for it.
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var stepAreaSeries = this.Owner as StepAreaSeries;
            if (stepAreaSeries != null)
            {
                properties.Add(new PropertyValuePair("RisersPosition", stepAreaSeries.RisersPosition));                
            }

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "step area series";
        }

        protected override string GetHelpTextCore()
        {
            return "StepAreaSeries";
        }
    }
}
