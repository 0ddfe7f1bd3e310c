using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="PointSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class PointSeriesAutomationPeer : CategoricalSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public PointSeriesAutomationPeer(PointSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // PointSize and RenderMode are appended, in that order, after the categorical base
            // entries. An owner that is not a PointSeries gets only the base entries.
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var pointSeries = this.Owner as PointSeries;
            if (pointSeries != null)
            {
                properties.Add(new PropertyValuePair("PointSize", pointSeries.PointSize));
                properties.Add(new PropertyValuePair("RenderMode", pointSeries.RenderMode));
            }

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "point series";
        }
        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Non-Semantic modes keep the base children. Semantic mode lists the data point peers
            // first, then the label peers.
            if (AutomationManager.AutomationMode != AutomationMode.Semantic)
            {
                return base.GetChildrenCore();                
            }

            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            listPeers.AddRange(this.EnumerateDataPointPeers(typeof(PointAutomationPeer)));
            listPeers.AddRange(GetLabelsPeers());
            return listPeers;
        }

        protected override string GetHelpTextCore()
        {
            return "PointSeries";
        }
    }
}
