using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for any <see cref="CategoricalStrokedSeries"/>.
    /// </summary>
    public abstract class CategoricalStrokedSeriesAutomationPeer : CategoricalSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoricalStrokedSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        protected CategoricalStrokedSeriesAutomationPeer(CategoricalStrokedSeries owner)
            : base(owner)
        {
        }

        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // Stroke settings are appended after the categorical pairs collected by the base
            // classes.
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();

            CategoricalStrokedSeries series = this.Owner as CategoricalStrokedSeries;
            if (series != null)
            {
                pairs.Add(new PropertyValuePair("Stroke", series.Stroke));
                pairs.Add(new PropertyValuePair("StrokeThickness", series.StrokeThickness));
                pairs.Add(new PropertyValuePair("DashArray", series.DashArray));
            }

            return pairs;
        }
    }
}
