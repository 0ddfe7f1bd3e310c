namespace Telerik.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// Contains information about the Reordering event.
    /// </summary>
    public class ColumnReorderingEventArgs : CancelRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the Telerik.Windows.Controls.ColumnReorderingEventArgs class.
        /// </summary>
        public ColumnReorderingEventArgs(GridViewColumn column, int index)
        {
            // Column has a private setter, so only NewDisplayIndex stays writable after
            // construction; the constructor stores both values unchecked, with no null or range
            // test.
            this.Column = column;
            this.NewDisplayIndex = index;
        }

        /// <summary>
        /// Gets or sets the new display index of the column.
        /// </summary>
        public int NewDisplayIndex { get; set; }

        /// <summary>
        /// Gets the reorderable column.
        /// </summary>
        public GridViewColumn Column { get; private set; }
    }
}
