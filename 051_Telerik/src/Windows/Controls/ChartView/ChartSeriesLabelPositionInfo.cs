namespace Telerik.Windows.Controls.ChartView
{
    using System.Collections.Generic;
    using System.Windows;
    using Telerik.Charting;

    /// <summary>
    /// Contains information related for labels of a specified data point.
    /// </summary>
    public sealed class ChartSeriesLabelPositionInfo
    {
        /// <summary>
        /// Filled in by the chart, so the constructor is internal and only the chart creates these
        /// objects.
        /// </summary>
        internal Thickness DefaultMargin;
        internal FrameworkElement Visual;
        internal List<Point> Connector;

        internal ChartSeriesLabelPositionInfo()
        {
        }

        /// <summary>
        /// Gets the default layout slot before calling strategy's <see cref="ChartSmartLabelsStrategyBase.CalculateLabelsPositions(RadRect, System.Collections.ObjectModel.ReadOnlyCollection{ChartSeriesLabelPositionInfo})"/> method.
        /// </summary>
        /// <value>
        /// The default layout slot.
        /// </value>
        public RadRect DefaultLayoutSlot { get; internal set; }

        /// <summary>
        /// Gets or sets the desired final layout slot of the label.
        /// </summary>
        /// <value>
        /// The final layout slot.
        /// </value>
        public RadRect FinalLayoutSlot { get; set; }

        /// <summary>
        /// Gets the data point to which the label belongs.
        /// </summary>
        /// <value>
        /// The data point.
        /// </value>
        public DataPoint DataPoint { get; internal set; }
    }
}
