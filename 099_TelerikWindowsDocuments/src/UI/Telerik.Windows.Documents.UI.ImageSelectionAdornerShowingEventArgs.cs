namespace Telerik.Windows.Documents.UI
{
    using System;

    /// <summary>
    /// Represents the event data associated with showing of the <see cref="ImageSelectionAdorner"/>.
    /// </summary>
    public class ImageSelectionAdornerShowingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the selections rotation thumb is visible.
        /// </summary>
        public bool CanRotate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the selected images can be dragged.
        /// </summary>
        public bool CanDrag { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the size thumbs are visible.
        /// </summary>
        public bool CanResize { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSelectionAdornerShowingEventArgs"/> class.
        /// </summary>
        /// <param name="canRotate">The can rotate.</param>
        /// <param name="canDrag">The can drag.</param>
        /// <param name="canResize">The can resize.</param>
        public ImageSelectionAdornerShowingEventArgs(bool canRotate, bool canDrag, bool canResize)
        {
            // Each value is stored unchanged, and the setters stay public so handlers can change
            // them while the event is being raised.
            this.CanRotate = canRotate;
            this.CanDrag = canDrag;
            this.CanResize = canResize;
        }
    }
}
