using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// An axis of dates on a continuous time line: each date stands by its time between the earliest and the latest.
    /// </summary>
    public class DateTimeContinuousAxis : CartesianAxis
    {
        internal override AxisModel CreateModel()
        {
            return new DateTimeContinuousAxisModel();
        }
    }
}
