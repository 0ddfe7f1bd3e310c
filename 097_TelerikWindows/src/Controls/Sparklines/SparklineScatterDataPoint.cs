namespace Telerik.Windows.Controls.Sparklines
{
    /// <summary>
    /// Represents a spark data point for a <see cref="RadScatterSparkline"/>.
    /// </summary>
    public class SparklineScatterDataPoint : ScatterDataPoint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SparklineScatterDataPoint"/> class.
        /// </summary>
        public SparklineScatterDataPoint()
        {
        }
    }
}
