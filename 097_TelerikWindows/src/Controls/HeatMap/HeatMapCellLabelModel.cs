/*
 * Holds one cell label's data point, optional template, display text and layout rectangle on the
 * Canvas.
 */
namespace Telerik.Windows.Controls.HeatMap
{
    using System.Windows;

    internal class HeatMapCellLabelModel
    {
        internal HeatMapCellDataPoint DataPoint;
        
        internal DataTemplate Template;

        internal string Text;

        internal Rect LayoutSlot;
    }
}
