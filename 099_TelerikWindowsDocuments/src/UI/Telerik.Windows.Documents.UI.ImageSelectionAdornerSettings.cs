namespace Telerik.Windows.Documents.UI
{
    using System;

    /// <summary>
    /// Represents the settings of the image selection adorner.
    /// </summary>
    public class ImageSelectionAdornerSettings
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
        /// Initializes a new instance of the <see cref="ImageSelectionAdornerSettings"/> class.
        /// </summary>
        public ImageSelectionAdornerSettings()
        {
            // All three are on by default, so the adorner offers rotate, drag and resize unless a
            // caller turns them off.
            this.CanRotate = true;
            this.CanDrag = true;
            this.CanResize = true;
        }

        /// <summary>
        /// Occurs when the <see cref="ImageSelectionAdorner"/> is shown.
        /// </summary>
        public event EventHandler<ImageSelectionAdornerShowingEventArgs> ImageSelectionAdornerShowing;

        /// <summary>
        /// The handler receives these settings as its sender, and the args as passed in, so a
        /// handler can read and change the CanRotate, CanDrag and CanResize values in the args.
        /// </summary>
        internal void OnImageSelectionAdornerShowing(ImageSelectionAdornerShowingEventArgs e)
        {
            if (this.ImageSelectionAdornerShowing != null)
            {
                this.ImageSelectionAdornerShowing(this, e);
            }
        }
    }
}
