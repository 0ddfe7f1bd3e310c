using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="ScatterPointSeries"/> type.
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class ScatterPointSeriesAutomationPeer : ScatterSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterPointSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public ScatterPointSeriesAutomationPeer(ScatterPointSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var pointSeries = this.Owner as ScatterPointSeries;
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
            return "scatter point series";
        }

        protected override string GetHelpTextCore()
        {
            return "ScatterPointSeries";
        }
    }
}
