using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the base class for all smart labels strategies.
    /// </summary>
    public abstract class ChartSmartLabelsStrategyBase
    {
        /// <summary>
        /// Charts are held weakly so a shared strategy does not keep charts alive that are no
        /// longer used elsewhere.
        /// </summary>
        private WeakReferenceList<RadChartBase> charts;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartSmartLabelsStrategyBase"/>class.
        /// </summary>
        protected ChartSmartLabelsStrategyBase()
        {
            this.charts = new WeakReferenceList<RadChartBase>();
        }

        internal void AddListener(RadChartBase chart)
        {
            // Dead references are dropped on each add so the list does not grow with collected
            // charts.
            WeakReferenceListExtensions.CleanUp<RadChartBase>(this.charts);
            this.charts.Add(chart);
        }

        internal void RemoveListener(RadChartBase chart)
        {
            this.charts.Remove(chart);
        }

        internal void NotifyListeners()
        {
            foreach (var chart in this.charts)
            {
                // Entries whose chart has been collected come back null and are skipped; cleanup
                // runs after the loop so the list is not changed while it is being walked.
                if (chart != null)
                {
                    chart.OnSmartLabelsStrategyChanged();
                }
            }

            WeakReferenceListExtensions.CleanUp<RadChartBase>(this.charts);
        }

        /// <summary>
        /// Calculates position for the label of a specified data point.
        /// </summary>
        /// <param name="plotAreaClip">The plot area clip.</param>
        /// <param name="labelPositionInfos">Collection of information for each label to calculate its position.</param>
        protected internal virtual void CalculateLabelsPositions(RadRect plotAreaClip, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
        }
    }
}
