using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The borders a table draws, settled once for every cell side: a cell's own border, where it sets one, else the
    /// table's (its outer border at the table's edge, its inside border between cells); where two cells meet, the
    /// wider of their borders is drawn once for both (the first cell's on a tie). The grid is built again when it was
    /// invalidated; after a new layout of the table it tells its listeners when the borders changed.
    /// </summary>
    internal class TableBorderGrid
    {
        private const int Left = 0;
        private const int Top = 1;
        private const int Right = 2;
        private const int Bottom = 3;

        private readonly Table table;
        private readonly Dictionary<TableCell, BorderGridItemBase[]> cellItems = new Dictionary<TableCell, BorderGridItemBase[]>();
        private bool isValid;

        public TableBorderGrid(Table table)
        {
            this.table = table;
        }

        public event EventHandler TableBordersGridChanged;

        public void Invalidate()
        {
            this.isValid = false;
        }

        public void AssureValid()
        {
            if (!this.isValid)
            {
                this.Build();
            }
        }

        /// <summary>
        /// Builds an invalidated grid again and tells the listeners.
        /// </summary>
        public void CheckForChanges()
        {
            if (!this.isValid)
            {
                this.Build();
                if (this.TableBordersGridChanged != null)
                {
                    this.TableBordersGridChanged(this, EventArgs.Empty);
                }
            }
        }

        public BorderGridItemBase GetLeftBorderItemForCell(TableCell cell)
        {
            return this.GetItem(cell, Left);
        }

        public BorderGridItemBase GetTopBorderItemForCell(TableCell cell)
        {
            return this.GetItem(cell, Top);
        }

        public BorderGridItemBase GetRightBorderItemForCell(TableCell cell)
        {
            return this.GetItem(cell, Right);
        }

        public BorderGridItemBase GetBottomBorderItemForCell(TableCell cell)
        {
            return this.GetItem(cell, Bottom);
        }

        private BorderGridItemBase GetItem(TableCell cell, int side)
        {
            this.AssureValid();
            BorderGridItemBase[] items;
            if (!this.cellItems.TryGetValue(cell, out items))
            {
                this.Build();
                items = this.cellItems[cell];
            }

            return items[side];
        }

        private void Build()
        {
            this.cellItems.Clear();
            List<TableCell> cells = new List<TableCell>();
            int rowCount = 0;
            int columnCount = 0;
            foreach (TableRow row in this.table.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    cells.Add(cell);
                    rowCount = Math.Max(rowCount, cell.GridRowIndex + cell.RowSpan);
                    columnCount = Math.Max(columnCount, cell.GridColumnIndex + cell.ColumnSpan);
                }
            }

            TableBorders tableBorders = this.table.Borders;
            foreach (TableCell cell in cells)
            {
                TableCellBorders own = cell.Borders;
                bool atLeft = cell.GridColumnIndex == 0;
                bool atTop = cell.GridRowIndex == 0;
                bool atRight = cell.GridColumnIndex + cell.ColumnSpan >= columnCount;
                bool atBottom = cell.GridRowIndex + cell.RowSpan >= rowCount;

                this.cellItems[cell] = new BorderGridItemBase[]
                {
                    new VerticalBorderGridItem(Choose(own.Left, atLeft ? tableBorders.Left : tableBorders.InsideVertical)),
                    new HorizontalBorderGridItem(Choose(own.Top, atTop ? tableBorders.Top : tableBorders.InsideHorizontal)),
                    new VerticalBorderGridItem(Choose(own.Right, atRight ? tableBorders.Right : tableBorders.InsideVertical)),
                    new HorizontalBorderGridItem(Choose(own.Bottom, atBottom ? tableBorders.Bottom : tableBorders.InsideHorizontal))
                };
            }

            // Where two cells meet, both sides take the wider border.
            foreach (TableCell cell in cells)
            {
                foreach (TableCell other in cells)
                {
                    if (other == cell)
                    {
                        continue;
                    }

                    bool rowsOverlap = other.GridRowIndex < cell.GridRowIndex + cell.RowSpan && cell.GridRowIndex < other.GridRowIndex + other.RowSpan;
                    bool columnsOverlap = other.GridColumnIndex < cell.GridColumnIndex + cell.ColumnSpan && cell.GridColumnIndex < other.GridColumnIndex + other.ColumnSpan;
                    if (rowsOverlap && other.GridColumnIndex == cell.GridColumnIndex + cell.ColumnSpan)
                    {
                        Settle(this.cellItems[cell], Right, this.cellItems[other], Left);
                    }

                    if (columnsOverlap && other.GridRowIndex == cell.GridRowIndex + cell.RowSpan)
                    {
                        Settle(this.cellItems[cell], Bottom, this.cellItems[other], Top);
                    }
                }
            }

            this.isValid = true;
        }

        private static Border Choose(Border own, Border inherited)
        {
            return own != null && own.Style != BorderStyle.Inherit ? own : inherited;
        }

        private static void Settle(BorderGridItemBase[] first, int firstSide, BorderGridItemBase[] second, int secondSide)
        {
            Border a = first[firstSide].Border;
            Border b = second[secondSide].Border;
            Border wider = Width(b) > Width(a) ? b : a;
            first[firstSide].Border = wider;
            second[secondSide].Border = wider;
        }

        private static float Width(Border border)
        {
            return border == null || border.Style == BorderStyle.None || border.Style == BorderStyle.Inherit ? 0 : border.Thickness;
        }
    }
}
