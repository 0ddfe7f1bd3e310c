/*
 * Declares a private field container nested in the smart labels strategy, bundling a chart, one
 * series, flags about series kind and axis direction, connector directions and data points.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;

using Telerik.Charting;


namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the smart label builder in RadChart.
    /// </summary>
    public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        /// <summary>
        /// Has no constructor or methods, so each field keeps its default value, null or false,
        /// until code in the enclosing class assigns it.
        /// </summary>
        private class SmartLabelsStrategySeriesContext
        {
            internal RadChartBase Chart;
            internal ChartSeries Series;
            internal bool IsVerticalSeries;
            internal bool IsPointSeries;
            internal bool IsLineSeries;
            internal bool IsSplineSeries;
            internal bool IsBarSeries;
            internal bool IsScatterSeries;
            internal bool IsScatterPointSeries;
            internal bool IsCategoricalAxisInverse;
            internal bool IsNumericalAxisInverse;
            internal bool CanLabelOverlapPointMark;
            internal bool IsScatterHorizontalAxisInverse;
            internal ConnectorDirection[] ConnectorDirections;
            internal IList<DataPoint> DataPoints;
        }
    }
}
