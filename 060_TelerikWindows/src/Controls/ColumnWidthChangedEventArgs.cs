namespace Telerik.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// Contains information about the ColumnWidthChanged event.
    /// </summary>
    public class ColumnWidthChangedEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ColumnWidthChangedEventArgs class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="column">The column instance.</param>
        /// <param name="originalWidth">The original width value of the column.</param>
        /// <param name="newWidth">The new value of the column width.</param>
        public ColumnWidthChangedEventArgs(RoutedEvent routedEvent, GridViewColumn column, GridViewLength originalWidth, GridViewLength newWidth)
            : base(routedEvent)
        {
            // Column, OriginalWidth and NewWidth are stored as passed, with no validation or
            // comparison, and their private setters make this args object read-only to handlers
            // once raised.
            this.Column = column;
            this.OriginalWidth = originalWidth;
            this.NewWidth = newWidth;
        }

        /// <summary>
        /// Gets the column whose width has been changed.
        /// </summary>
        public GridViewColumn Column { get; private set; }

        /// <summary>
        /// Gets the original width of the column.
        /// </summary>
        public GridViewLength OriginalWidth { get; private set; }

        /// <summary>
        /// Gets the new width of the column.
        /// </summary>
        public GridViewLength NewWidth { get; private set; }
    }
}
