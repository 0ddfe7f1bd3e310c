using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Selection
{
    /// <summary>
    /// Defines the event args of a selection drag.
    /// </summary>
    public class SelectionDragEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionDragEventArgs"/> class.
        /// </summary>
        /// <param name="dropPosition">The drop position.</param>
        public SelectionDragEventArgs(DocumentPosition dropPosition)
        {
            this.DropPosition = dropPosition;
        }

        /// <summary>
        /// Gets the drop position.
        /// </summary>
        public DocumentPosition DropPosition
        {
            get;
            // The setter is private, so the position is fixed at construction and every handler
            // reads the value the sender supplied.
            private set;
        }
    }
}
