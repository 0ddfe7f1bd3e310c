using System.Windows.Controls;

namespace Telerik.Windows.Controls.HeatMap
{
    /// <summary>
    /// The grid of coloured cells of a heat map. Its cells split the length evenly after one border
    /// thickness is kept for the line before the first cell: line, cell, line, cell, ..., so a cell's
    /// inner area starts after the line before it and ends where the next line begins.
    /// </summary>
    public class HeatMapColorGrid : Control
    {
        internal static double CalculateCellInnerStartX(int column, int columnsCount, double width, int borderThickness)
        {
            return CalculateCellInnerStart(column, columnsCount, width, borderThickness);
        }

        internal static double CalculateCellInnerEndX(int column, int columnsCount, double width, int borderThickness)
        {
            return CalculateCellInnerEnd(column, columnsCount, width, borderThickness);
        }

        internal static double CalculateCellInnerStartY(int row, int rowsCount, double height, int borderThickness)
        {
            return CalculateCellInnerStart(row, rowsCount, height, borderThickness);
        }

        internal static double CalculateCellInnerEndY(int row, int rowsCount, double height, int borderThickness)
        {
            return CalculateCellInnerEnd(row, rowsCount, height, borderThickness);
        }

        private static double CalculateCellInnerStart(int index, int count, double length, int borderThickness)
        {
            return index * (length - borderThickness) / count + borderThickness;
        }

        private static double CalculateCellInnerEnd(int index, int count, double length, int borderThickness)
        {
            return (index + 1) * (length - borderThickness) / count;
        }
    }
}
