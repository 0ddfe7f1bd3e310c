namespace Telerik.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// Contains information about the ColumnWidthChanging event.
    /// </summary>
    public class ColumnWidthChangingEventArgs : CancelRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ColumnWidthChangingEventArgs class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="column">The column instance.</param>
        /// <param name="originalWidth">The original width value of the column.</param>
        /// <param name="horizontalChange">The horizontal resizing mouse movement change.</param>
        public ColumnWidthChangingEventArgs(RoutedEvent routedEvent, GridViewColumn column, GridViewLength originalWidth, GridViewLength horizontalChange)
            : base(routedEvent)
        {
            // HorizontalChangeWidth holds the resize movement rather than a final width, so a
            // handler derives the proposed width from OriginalWidth plus this change.
            this.Column = column;
            // No property here is writable after construction, so a handler can only veto the
            // resize through the cancel support from CancelRoutedEventArgs, never adjust it.
            this.OriginalWidth = originalWidth;
            this.HorizontalChangeWidth = horizontalChange;
        }

        /// <summary>
        /// Gets the column whose width is being changed.
        /// </summary>
        public GridViewColumn Column { get; private set; }

        /// <summary>
        /// Gets the original width of the column.
        /// </summary>
        public GridViewLength OriginalWidth { get; private set; }

        /// <summary>
        /// Gets the horizontal change of the column.
        /// </summary>
        public GridViewLength HorizontalChangeWidth { get; private set; }
    }
}
