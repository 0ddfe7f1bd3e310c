/*
 * Plain holder that pairs a source data item with its chart data point.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class DataPointBindingEntry
    {
        public object DataItem;
        public IDataPoint DataPoint;
    }
}
