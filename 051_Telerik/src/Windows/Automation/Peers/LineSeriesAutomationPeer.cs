using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="LineSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class LineSeriesAutomationPeer : CategoricalStrokedSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LineSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public LineSeriesAutomationPeer(LineSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // RenderMode, which is specific to LineSeries, is appended after the shared
            // stroked-series entries.
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            LineSeries lineSeries = this.Owner as LineSeries;
            if (lineSeries != null)
            {
                properties.Add(new PropertyValuePair("RenderMode", lineSeries.RenderMode));
            }

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "line series";
        }

        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // The line's Path peer comes first, then data points and labels in Semantic mode only.
            // Other modes do not fall back to the base children; they get just the line peer, or
            // an empty list.
            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            LineSeries lineSeries = this.Owner as LineSeries;
            Path lineVisual = null;
            // The stroke Path can be found only with XamlRenderTarget. Otherwise no line peer is
            // added.
            if (lineSeries != null && lineSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var xamlShape = lineSeries.strokeShape as IXamlShape;
                // Matches the exact Path instance of the stroke shape. The result is null if that
                // Path is not among the children, and an exception is thrown if several children
                // match.
                lineVisual = lineSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlShape.Shape)).SingleOrDefault();
            }

            if (lineVisual != null)
            {
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(lineVisual,
                    () => new LineAutomationPeer(lineVisual)));
            }

            if (AutomationManager.AutomationMode == AutomationMode.Semantic)
            {
                listPeers.AddRange(this.EnumerateDataPointPeers(typeof(PointAutomationPeer)));
                listPeers.AddRange(GetLabelsPeers());
            }
            return listPeers;
        }

        protected override string GetHelpTextCore()
        {
            return "LineSeries";
        }
    }

    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="StepLineSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class StepLineSeriesAutomationPeer : LineSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StepLineSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public StepLineSeriesAutomationPeer(StepLineSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // StepLineSeries is passed to the LineSeries constructor, so it gets RenderMode from
            // the base and then RisersPosition. For example, the list reads: base entries,
            // RenderMode, RisersPosition.
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var stepLineSeries = this.Owner as StepLineSeries;
            if (stepLineSeries != null)
            {
                properties.Add(new PropertyValuePair("RisersPosition", stepLineSeries.RisersPosition));
            }

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "step line series";
        }

        protected override string GetHelpTextCore()
        {
            return "StepLineSeries";
        }
    }
}
