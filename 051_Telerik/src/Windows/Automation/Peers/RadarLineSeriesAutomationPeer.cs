using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="RadarLineSeries"/> type.
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class RadarLineSeriesAutomationPeer : PolarSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadarLineSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public RadarLineSeriesAutomationPeer(RadarLineSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();
            RadarLineSeries lineSeries = this.Owner as RadarLineSeries;
            if (lineSeries != null)
            {
                pairs.Add(new PropertyValuePair("Stroke", lineSeries.Stroke));
            }

            return pairs;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "radar line series";
        }

        /// <summary>
        /// Provides a collection of child element automation peers: the line, then in Full mode the points and the labels.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> children = new List<AutomationPeer>();
            RadarLineSeries lineSeries = this.Owner as RadarLineSeries;
            Path lineVisual = null;
            if (lineSeries != null && lineSeries.sharedRenderTarget is XamlRenderTarget)
            {
                IXamlShape xamlStrokeShape = lineSeries.strokeShape as IXamlShape;
                lineVisual = lineSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlStrokeShape.Shape)).SingleOrDefault<Path>();
            }

            if (lineVisual != null)
            {
                children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(lineVisual, () => new RadarLineAutomationPeer(lineVisual)));
            }

            if (AutomationManager.AutomationMode == AutomationMode.Full)
            {
                children.AddRange(this.EnumerateDataPointPeers(typeof(RadarPointAutomationPeer)));
                children.AddRange(this.GetLabelsPeers());
            }

            return children;
        }

        protected override string GetHelpTextCore()
        {
            return "RadarLineSeries";
        }
    }
}
