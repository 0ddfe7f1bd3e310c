using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a set of data points that are typically associated with a certain point on each series.
    /// </summary>
    public class ChartDataContext
    {
        /// <summary>
        /// The list is stored as given, not copied, so later changes by the caller show through
        /// DataPointInfos.
        /// </summary>
        internal ChartDataContext(List<DataPointInfo> infos, DataPointInfo closestPoint)
        {
            this.DataPointInfos = infos;
            this.ClosestDataPoint = closestPoint;
        }

        /// <summary>
        /// Gets the location of the touch with which the data context was obtained via coordinates. 
        /// </summary>
        public Point TouchLocation
        {
            get;
            // Set separately after construction, so it stays the default point until the creator
            // assigns it.
            internal set;
        }

        /// <summary>
        /// Gets the data point from the <see cref="RadCartesianChart"/> which is closest to the location of the touch.
        /// </summary>
        public DataPointInfo ClosestDataPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets all data points from the <see cref="RadCartesianChart"/> which area associated with certain point that is relevant to hit test.
        /// This could be the closest data point to the location of the hit test. 
        /// These data points are not unique for the different hit test and you need to clear the cache before getting a new data context
        /// if you want to always get new collection of data point.
        /// </summary>
        public List<DataPointInfo> DataPointInfos
        {
            get;
            private set;
        }
    }
}
