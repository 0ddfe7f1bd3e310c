using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="ScatterLineSeries"/> type.
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class ScatterLineSeriesAutomationPeer : ScatterPointSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterLineSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public ScatterLineSeriesAutomationPeer(ScatterLineSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var lineSeries = this.Owner as ScatterLineSeries;
            if (lineSeries != null)
            {
                properties.Add(new PropertyValuePair("Stroke", lineSeries.Stroke));
                properties.Add(new PropertyValuePair("StrokeThickness", lineSeries.StrokeThickness));
                properties.Add(new PropertyValuePair("DashArray", lineSeries.DashArray));
            }

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "scatter line series";
        }

        /// <summary>
        /// Provides a collection of child element automation peers: the line, then in Semantic mode the points and
        /// the labels.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            var lineSeries = this.Owner as ScatterLineSeries;
            Path lineVisual = null;
            if (lineSeries != null && lineSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var xamlShape = lineSeries.strokeShape as IXamlShape;
                lineVisual = lineSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlShape.Shape)).SingleOrDefault();
            }

            if (lineVisual != null)
            {
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(lineVisual, () => new LineAutomationPeer(lineVisual)));
            }

            if (AutomationManager.AutomationMode == AutomationMode.Semantic)
            {
                listPeers.AddRange(this.EnumerateDataPointPeers(typeof(ScatterPointAutomationPeer)));
                listPeers.AddRange(this.GetLabelsPeers());
            }

            return listPeers;
        }

        protected override string GetHelpTextCore()
        {
            return "ScatterLineSeries";
        }
    }
}
