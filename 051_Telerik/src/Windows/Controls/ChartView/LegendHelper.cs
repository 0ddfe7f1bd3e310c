using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Keeps legend items in step with what they stand for.
    /// </summary>
    internal static class LegendHelper
    {
        /// <summary>
        /// The opacity of what stands behind items that are not hovered while another item is.
        /// </summary>
        internal const double FadedOpacity = 0.15;

        /// <summary>
        /// The title of the item: the value the binding reads from the point's data item; none without a binding or
        /// a data item.
        /// </summary>
        internal static void UpdateLegendTitle(LegendItem legendItem, DataPoint dataPoint, DataPointBinding legendTitleBinding)
        {
            object dataItem = dataPoint == null ? null : dataPoint.dataItem;
            legendItem.Title = legendTitleBinding != null && dataItem != null ? legendTitleBinding.GetValue(dataItem) : null;
        }

        /// <summary>
        /// While an item of a chart that fades the others is hovered, the items that are not hovered fade.
        /// </summary>
        internal static double GetOpacity(LegendItem legendItem, ChartHoverMode hoverMode, bool isAtLeastOneSeriesHovered)
        {
            return GetOpacity(legendItem, hoverMode == ChartHoverMode.FadeOtherSeries, isAtLeastOneSeriesHovered);
        }

        internal static double GetOpacity(LegendItem legendItem, PieChartHoverMode hoverMode, bool isAtLeastOneSeriesHovered)
        {
            return GetOpacity(legendItem, hoverMode == PieChartHoverMode.FadeOtherItems, isAtLeastOneSeriesHovered);
        }

        internal static double GetOpacity(LegendItem legendItem, FunnelChartHoverMode hoverMode, bool isAtLeastOneSeriesHovered)
        {
            return GetOpacity(legendItem, hoverMode == FunnelChartHoverMode.FadeOtherItems, isAtLeastOneSeriesHovered);
        }

        private static double GetOpacity(LegendItem legendItem, bool fadeOthers, bool isAtLeastOneSeriesHovered)
        {
            return fadeOthers && isAtLeastOneSeriesHovered && !legendItem.IsHovered ? FadedOpacity : 1;
        }

        internal static void UpdateLegendMarkerFillAndStroke(LegendItem legendItem, Brush fill, Brush stroke)
        {
            legendItem.MarkerFill = fill;
            legendItem.MarkerStroke = stroke;
        }
    }
}
