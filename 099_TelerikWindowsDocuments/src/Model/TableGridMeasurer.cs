using System;
using System.Linq;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Measures a table's grid column widths. A column with a fixed preferred width gets it, a percent
    /// column its share of the table width, and the auto columns share what is left equally. The table is
    /// as wide as its fixed preferred width, its percent of the available width, or (auto) the available
    /// width less its indent. The narrowest a column can be is the widest horizontal padding of the cells
    /// that start in it and span one column; cell content is not measured for it.
    /// </summary>
    internal static class TableGridMeasurer
    {
        /// <summary>
        /// The narrowest a column may be made: room for the horizontal padding of a table cell.
        /// </summary>
        public static readonly MinMaxWidths DefaultCellMinMaxWidths = new MinMaxWidths(DocumentDefaultSettings.NORMAL_CELL_PADDING.Horizontal, DocumentDefaultSettings.NORMAL_CELL_PADDING.Horizontal);

        public static void MeasureAutoFit(Table table, float measureWidth)
        {
            table.EnsureProperTableGridColumnsCount();
            TableGridColumnCollection columns = table.Grid.Columns;
            if (columns.Count == 0)
            {
                return;
            }

            foreach (TableRow row in table.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    if (cell.ColumnSpan == 1 && cell.GridColumnIndex < columns.Count)
                    {
                        TableGridColumn column = columns[cell.GridColumnIndex];
                        column.MinMaxWidths = MinMaxWidths.Max(column.MinMaxWidths, new MinMaxWidths(cell.Padding.Horizontal, cell.Padding.Horizontal));
                    }
                }
            }

            float tableWidth = TableGridMeasurer.GetTableWidth(table, measureWidth) - table.TotalCellSpacing;
            float used = 0;
            int autoColumns = 0;
            foreach (TableGridColumn column in columns)
            {
                float? width = TableGridMeasurer.GetPreferredWidth(column.PreferredWidth, tableWidth);
                if (width.HasValue)
                {
                    column.Width = Math.Max(width.Value, column.MinMaxWidths.MinWidth);
                    used += column.Width;
                }
                else
                {
                    autoColumns++;
                }
            }

            if (autoColumns > 0)
            {
                float autoWidth = Math.Max(tableWidth - used, 0) / autoColumns;
                foreach (TableGridColumn column in columns.Where(c => c.PreferredWidth.Type == TableWidthUnitType.Auto || c.PreferredWidth.Value <= 0))
                {
                    column.Width = Math.Max(autoWidth, column.MinMaxWidths.MinWidth);
                }
            }

            float minWidth = columns.Sum(c => c.MinMaxWidths.MinWidth) + table.TotalCellSpacing;
            float maxWidth = columns.Sum(c => c.Width) + table.TotalCellSpacing;
            table.Grid.TableMinMaxWidths = new MinMaxWidths(minWidth, Math.Max(minWidth, maxWidth));
        }

        private static float GetTableWidth(Table table, float measureWidth)
        {
            float available = Math.Max(measureWidth - (float)table.TableIndent, 0);
            float? preferred = TableGridMeasurer.GetPreferredWidth(table.PreferredWidth, available);
            return preferred ?? available;
        }

        private static float? GetPreferredWidth(TableWidthUnit width, float relativeTo)
        {
            if (width == null || width.Value <= 0)
            {
                return null;
            }

            switch (width.Type)
            {
                case TableWidthUnitType.Fixed:
                    return width.Value;
                case TableWidthUnitType.Percent:
                    return relativeTo * width.Value / 100;
                default:
                    return null;
            }
        }
    }
}
