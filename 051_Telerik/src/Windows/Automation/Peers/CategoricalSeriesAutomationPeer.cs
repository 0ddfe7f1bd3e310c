using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for any <see cref="CategoricalSeries"/>.
    /// </summary>
    public abstract class CategoricalSeriesAutomationPeer : CartesianSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoricalSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        protected CategoricalSeriesAutomationPeer(CategoricalSeries owner)
            : base(owner)
        {
        }

        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // Adds the combine mode and stack key, which determine how this series stacks with
            // others.
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();

            CategoricalSeries series = this.Owner as CategoricalSeries;
            if (series != null)
            {
                pairs.Add(new PropertyValuePair("CombineMode", series.CombineMode));
                pairs.Add(new PropertyValuePair("StackGroupKey", series.StackGroupKey));
            }

            return pairs;
        }
    }
}
