using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;
namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="ScatterSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class ScatterSeriesAutomationPeer : CartesianSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public ScatterSeriesAutomationPeer(ScatterSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "scatter series base";
        }

        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Non-Semantic modes keep the base children. In Semantic mode the list is rebuilt as
            // data point peers followed by label peers, so points always come before labels.
            if (AutomationManager.AutomationMode != AutomationMode.Semantic)
                return base.GetChildrenCore();

            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            // Scatter points are wrapped as ScatterPointAutomationPeer.
            // ScatterBubbleSeriesAutomationPeer overrides this method to use BubbleAutomationPeer
            // instead.
            listPeers.AddRange(this.EnumerateDataPointPeers(typeof(ScatterPointAutomationPeer)));
            listPeers.AddRange(GetLabelsPeers());
            return listPeers;
        }

        protected override string GetHelpTextCore()
        {
            return "ScatterSeries";
        }
    }

    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="ScatterBubbleSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class ScatterBubbleSeriesAutomationPeer : ScatterSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterBubbleSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public ScatterBubbleSeriesAutomationPeer(ScatterBubbleSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // PaletteMode is appended after the entries contributed by the scatter base peers. The
            // as-cast leaves the list unchanged for any other owner type.
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var bubbleSeries = this.Owner as ScatterBubbleSeries;
            if (bubbleSeries != null)
                properties.Add(new PropertyValuePair("PaletteMode", bubbleSeries.PaletteMode));

            return properties;
        }

        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // This replaces the scatter implementation instead of calling it, because that
            // implementation would wrap the points as ScatterPointAutomationPeer. Only the point
            // peer type differs.
            if (AutomationManager.AutomationMode != AutomationMode.Semantic)
                return base.GetChildrenCore();

            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            listPeers.AddRange(this.EnumerateDataPointPeers(typeof(BubbleAutomationPeer)));
            listPeers.AddRange(GetLabelsPeers());
            return listPeers;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "scatter bubble series";
        }

        /// <summary>
        /// Help text names the concrete series type instead of the inherited ScatterSeries text.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "ScatterBubbleSeries";
        }
    }
}
