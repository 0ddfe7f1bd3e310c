using System.Windows;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Charting
{
    public abstract partial class ChartSeriesModel
    {
        /// <summary>
        /// The plotted point of the series nearest to the place, measured as the series control measures (along the
        /// category axis for categorical series); null when no point is plotted.
        /// </summary>
        internal DataPointInfo FindClosestPoint(Point tapLocation)
        {
            ChartSeries series = this.presenter as ChartSeries;
            DataPointInfo closest = null;
            foreach (DataPoint point in this.DataPointsInternal)
            {
                if (point.isEmpty || !point.IsInPlotRange)
                {
                    continue;
                }

                RadPoint center = point.layoutSlot.Center;
                Point location = new Point(center.X, center.Y);
                double distance = series != null ? series.GetDistanceToPoint(location, tapLocation) : (location - tapLocation).Length;
                if (closest == null || distance < closest.DistanceToTouchLocation)
                {
                    closest = new DataPointInfo(point, distance);
                }
            }

            return closest;
        }
    }
}
