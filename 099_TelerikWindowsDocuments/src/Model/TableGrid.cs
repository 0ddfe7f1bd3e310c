using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The grid of a table: its columns (preferred and measured widths) and, after layout, its rows'
    /// heights.
    /// </summary>
    public class TableGrid
    {
        public TableGrid()
        {
            this.Columns = new TableGridColumnCollection();
            this.Rows = new TableGridRowCollection();
            this.TableMinMaxWidths = MinMaxWidths.MIN_VALUE;
        }

        public TableGridColumnCollection Columns { get; private set; }

        internal TableGridRowCollection Rows { get; set; }

        /// <summary>
        /// The narrowest and widest the whole table can be, set by the last measure of the column widths.
        /// </summary>
        internal MinMaxWidths TableMinMaxWidths { get; set; }

        /// <summary>
        /// The cells of the table that cover the grid column, spanning cells included.
        /// </summary>
        public static List<TableCell> GetCellsInColumn(Table table, int gridColumnIndex)
        {
            List<TableCell> cells = new List<TableCell>();
            foreach (TableRow row in table.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    if (cell.GridColumnIndex <= gridColumnIndex && gridColumnIndex < cell.GridColumnIndex + cell.ColumnSpan)
                    {
                        cells.Add(cell);
                    }
                }
            }

            return cells;
        }
    }

    public class TableGridColumnCollection : List<TableGridColumn>
    {
        public void RemoveLast()
        {
            this.RemoveAt(this.Count - 1);
        }
    }

    internal class TableGridRowCollection : List<TableGridRow>
    {
    }

    public class TableGridColumn
    {
        public TableGridColumn()
        {
            this.PreferredWidth = new TableWidthUnit(TableWidthUnitType.Auto);
        }

        public TableWidthUnit PreferredWidth { get; set; }

        /// <summary>
        /// The width the column was measured to.
        /// </summary>
        public float Width { get; internal set; }

        internal MinMaxWidths MinMaxWidths { get; set; }

        /// <summary>
        /// Gets the width the column's content takes without wrapping.
        /// </summary>
        internal float MaxContentWidth
        {
            get
            {
                return this.MinMaxWidths.MaxWidth;
            }
        }

        internal void ResetColumnMinMaxWidths()
        {
            this.MinMaxWidths = MinMaxWidths.MIN_VALUE;
        }
    }

    internal class TableGridRow
    {
        public float Height { get; set; }
    }

    /// <summary>
    /// The preferred widths of a table's grid columns, in column order, as written to XAML.
    /// </summary>
    public class TableGridColumnWidthsSerializationInfo : List<TableWidthUnit>
    {
        public TableGridColumnWidthsSerializationInfo()
        {
        }

        public TableGridColumnWidthsSerializationInfo(IEnumerable<TableWidthUnit> widths)
            : base(widths)
        {
        }
    }
}
