using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;
namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="BubbleSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class BubbleSeriesAutomationPeer : CartesianSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BubbleSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public BubbleSeriesAutomationPeer(BubbleSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // Base entries come first and PaletteMode is appended after them, so the shared
            // entries keep the same positions as in other series types.
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            // The as-cast leaves the list at the base entries when the owner is not a
            // BubbleSeries.
            var bubbleSeries = this.Owner as BubbleSeries;
            if (bubbleSeries != null)
                properties.Add(new PropertyValuePair("PaletteMode", bubbleSeries.PaletteMode));

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "bubble series";
        }

        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Outside Semantic mode the base children are kept. Semantic mode replaces them with
            // one peer per data point, followed by the label peers.
            if (AutomationManager.AutomationMode != AutomationMode.Semantic)
                return base.GetChildrenCore();

            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            // Data points are exposed as BubbleAutomationPeer, the same point type that
            // ScatterBubbleSeriesAutomationPeer uses.
            listPeers.AddRange(this.EnumerateDataPointPeers(typeof(BubbleAutomationPeer)));
            listPeers.AddRange(GetLabelsPeers());
            return listPeers;
        }

        /// <summary>
        /// Help text is the series type name as a fixed string, independent of the current culture.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "BubbleSeries";
        }
    }

    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="BubbleDataPointVisual"/> type.
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class BubbleAutomationPeer : SelectableSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BubbleAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related Path element.</param>
        public BubbleAutomationPeer(System.Windows.Shapes.Path owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BubbleAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related ContentPresenter element.</param>
        public BubbleAutomationPeer(System.Windows.Controls.ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Clears IsSelected on every data point of the owning series, not only on the point this
        /// peer represents.
        /// </summary>
        internal override void ClearSelection()
        {
            // OwningSeries walks up the visual tree, so it is read once for both casts.
            ChartSeries owningSeries = this.OwningSeries;
            CategoricalSeries series = owningSeries as CategoricalSeries;
            if (series != null)
            {
                foreach (Telerik.Charting.DataPoint point in series.DataPoints)
                {
                    point.IsSelected = false;
                }
                return;
            }

            ScatterBubbleSeries scatterSeries = owningSeries as ScatterBubbleSeries;
            if (scatterSeries != null)
            {
                foreach (Telerik.Charting.DataPoint point in scatterSeries.DataPoints)
                {
                    point.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "bubble";
        }
    }
}
