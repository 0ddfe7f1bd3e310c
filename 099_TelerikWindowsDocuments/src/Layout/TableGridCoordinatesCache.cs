using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Cell coordinates cache of table grid.
    /// </summary>
    class TableGridCoordinatesCache
    {
        private float[] columnCoordinates;
        private float[] rowCoordinates;
        private int firstRowIndex;
        private int lastRowIndex;
        /// <summary>
        /// The cache starts invalid, so the first read of any property computes the coordinates.
        /// </summary>
        private bool isValid = false;

        /// <summary>
        /// Gets table layout box the cache is assiciated to.
        /// </summary>
        public TableLayoutBox AssociatedTableLayoutBox { get; private set; }

        /// <summary>
        /// Gets table the cache is assiciated to.
        /// </summary>
        public Table Table { get; private set; }

        /// <summary>
        /// Gets column coordinates.
        /// </summary>
        public float[] ColumnCoordinates
        {
            get 
            {
                this.AssureValid();
                return this.columnCoordinates;
            }
        }

        /// <summary>
        /// Gets row coordinates.
        /// </summary>
        public float[] RowCoordinates
        {
            get
            {
                this.AssureValid();
                return this.rowCoordinates;
            }
        }

        /// <summary>
        /// Gets first row index.
        /// </summary>
        public int FirstRowIndex
        {
            get
            {
                this.AssureValid();
                return this.firstRowIndex;
            }
        }

        /// <summary>
        /// Gets last row index.
        /// </summary>
        public int LastRowIndex
        {
            get
            {
                this.AssureValid();
                return this.lastRowIndex;
            }
        }

        public TableGridCoordinatesCache(TableLayoutBox box)
        {
            this.AssociatedTableLayoutBox = box;
            this.Table = box.AssociatedTable;
        }

        /// <summary>
        /// Invalidates current cache.
        /// </summary>
        public void Invalidate()
        {
            this.isValid = false;
        }

        /// <summary>
        /// Recalculates coordinates of grid lines.
        /// </summary>
        private void RecalculateCoordinates()
        {
            if (this.Table.HasCellSpacing)
            {
                this.columnCoordinates = null;
                this.rowCoordinates = null;
                // All coordinates become null in this case, and callers must handle null arrays.
                return; // table cells do not align to grid with cell spacing
            }

            int rowsCount = this.Table.Rows.Count;
            int columnsCount = this.Table.Grid.Columns.Count;

            //table grid with N lines has N-1 grids
            this.columnCoordinates = new float[columnsCount + 1];
            // N rows or columns need N + 1 boundary lines, so both arrays have one extra slot.
            this.rowCoordinates = new float[rowsCount + 1];

            //Calculate first row index
            this.firstRowIndex = 0;
            foreach (TableRowLayoutBox row in this.AssociatedTableLayoutBox.ChildLayoutBoxes)
            {
                // Slices are skipped, so the first full row on this page sets the starting grid
                // index.
                if (!row.IsSlice)
                {
                    this.firstRowIndex = row.AssociatedTableRow.GridRowIndex;
                    break;
                }
            }

            //Calculate last row index
            { 
                //Column coordinates - do not depend on visible children
                if (this.Table.FlowDirection == System.Windows.FlowDirection.LeftToRight)
                {
                    this.columnCoordinates[0] = 0;
                    for (int i=1; i <= columnsCount; i++)
                    {
                        this.columnCoordinates[i] = this.columnCoordinates[i-1] + this.Table.Grid.Columns[i-1].Width;
                    }
                }
                else
                {
                    // In right-to-left tables, the coordinates grow from the last line toward
                    // index 0.
                    this.columnCoordinates[columnsCount] = 0;
                    for (int i = columnsCount - 1; i >= 0; i--)
                    {
                        this.columnCoordinates[i] = this.columnCoordinates[i+1] + this.Table.Grid.Columns[i].Width;
                    }
                }

                //Row coordinates - for all page rows ignore vertical offset
                this.rowCoordinates[0] = 0;
                int visibleRowIndex = 1;
                for (; visibleRowIndex <= this.firstRowIndex; visibleRowIndex++)
                {
                    // Rows before this page collapse to zero height at coordinate 0.
                    this.rowCoordinates[visibleRowIndex] = this.rowCoordinates[visibleRowIndex - 1];
                }
                foreach (TableRowLayoutBox row in this.AssociatedTableLayoutBox.ChildLayoutBoxes)
                {
                    if (!row.IsSlice)
                    {
                        this.rowCoordinates[visibleRowIndex] = this.rowCoordinates[visibleRowIndex - 1] + row.ControlBoundingRectangle.Height;
                        visibleRowIndex++;
                    }
                }
                // The last row index is the final row placed on this page. Rows after it collapse
                // to the last coordinate.
                this.lastRowIndex = visibleRowIndex - 1;

                for (int rowIndex = visibleRowIndex; rowIndex < rowsCount + 1; rowIndex++)
                {
                    this.rowCoordinates[rowIndex] = this.rowCoordinates[rowIndex - 1];
                }

                for (int i = 0; i < this.rowCoordinates.Length; i++)
                {
                    // Coordinates are rounded to whole units, so neighbouring cells share the same
                    // grid line.
                    this.rowCoordinates[i] = (float)Math.Round(this.rowCoordinates[i]);
                }

                for (int i = 0; i < this.columnCoordinates.Length; i++)
                {
                    this.columnCoordinates[i] = (float)Math.Round(this.columnCoordinates[i]);
                }
            }
        }

        private void AssureValid()
        {
            if (!this.isValid)
            {
                // The flag is set only after recalculation finishes, so an exception leaves the
                // cache invalid and it retries.
                this.RecalculateCoordinates();
                this.isValid = true;
            }
        }
    }
}
