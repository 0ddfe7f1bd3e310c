namespace Telerik.Windows.Controls.HeatMap
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Represents a heat map cell.
    /// </summary>
    public class HeatMapCellDataPoint
    {
        /// <summary>
        /// The constructor is internal, so only this assembly creates cells. Every value is fixed
        /// here, because the setters are private.
        /// </summary>
        internal HeatMapCellDataPoint(int rowIndex, int columnIndex, double value, Color color, object dataItem)
        {
            this.RowIndex = rowIndex;
            this.ColumnIndex = columnIndex;
            this.Value = value;
            this.Color = color;
            this.DataItem = dataItem;
        }

        /// <summary>
        /// Gets the index of the cell's row in the source collection.
        /// </summary>
        public int RowIndex { get; private set; }

        /// <summary>
        /// Gets the index of the cell's column in the source collection.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Gets the cell's source data item.
        /// </summary>
        public object DataItem { get; private set; }

        /// <summary>
        /// Gets the value displayed by the cell.
        /// </summary>
        public double Value { get; private set; }

        /// <summary>
        /// Gets the color used by the cell.
        /// </summary>
        public Color Color { get; private set; }
    }
}
