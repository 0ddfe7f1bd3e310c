using System.Windows.Media;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Keeps legend items in step with what they stand for.
    /// </summary>
    internal static class LegendHelper
    {
        internal static void UpdateLegendMarkerFillAndStroke(LegendItem legendItem, Brush fill, Brush stroke)
        {
            legendItem.MarkerFill = fill;
            legendItem.MarkerStroke = stroke;
        }
    }
}
