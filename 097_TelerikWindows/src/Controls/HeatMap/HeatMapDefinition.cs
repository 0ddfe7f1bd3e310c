namespace Telerik.Windows.Controls.HeatMap
{
    using System;

    /// <summary>
    /// The table a heat map shows: rows and columns of values, the data item and colour of each cell. It tells when
    /// rows or columns change and when the whole table is rebuilt.
    /// </summary>
    public abstract class HeatMapDefinition
    {
        public event EventHandler<TableChangedEventArgs> RowsChanged;

        public event EventHandler<TableChangedEventArgs> ColumnsChanged;

        public event EventHandler Reset;

        public abstract int RowsCount { get; }

        public abstract int ColumnsCount { get; }

        /// <summary>
        /// The value of a cell; NaN for a cell without one.
        /// </summary>
        public abstract double GetValue(int rowIndex, int columnIndex);

        public abstract object GetDataItem(int rowIndex, int columnIndex);

        /// <summary>
        /// The colour of a cell as a 32-bit ARGB value.
        /// </summary>
        public abstract int GetColor(int rowIndex, int columnIndex);

        protected virtual void OnRowsChanged(TableChangedEventArgs e)
        {
            if (this.RowsChanged != null)
            {
                this.RowsChanged(this, e);
            }
        }

        protected virtual void OnColumnsChanged(TableChangedEventArgs e)
        {
            if (this.ColumnsChanged != null)
            {
                this.ColumnsChanged(this, e);
            }
        }

        protected virtual void OnReset()
        {
            if (this.Reset != null)
            {
                this.Reset(this, EventArgs.Empty);
            }
        }
    }
}
