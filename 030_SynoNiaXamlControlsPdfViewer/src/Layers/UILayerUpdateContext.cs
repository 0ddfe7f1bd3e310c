using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    /// <summary>
    /// A class that provides data for the <see cref="IUILayer.Update(UILayerUpdateContext)"/> method.
    /// </summary>
    public class UILayerUpdateContext
    {
        private readonly Rect viewport;

        /// <summary>
        /// Initializes a new instance of the <see cref="UILayerUpdateContext"/> class.
        /// </summary>
        /// <param name="viewport">The viewport.</param>
        public UILayerUpdateContext(Rect viewport)
        {
            // Stored as given; Update in UIProviderLayerBase skips work when either side of this
            // rectangle is infinite.
            this.viewport = viewport;
            // Defaults to hidden; a caller must set it to true to show the start and end markers.
            this.ShouldShowSelectionMarkers = false;
        }

        /// <summary>
        /// Gets the viewports.
        /// </summary>
        /// <value>The viewport.</value>
        public Rect Viewport
        {
            get
            {
                return this.viewport;
            }
        }

        /// <summary>
        /// Determines if the selection markers (start and end markers) should be displayed.
        /// </summary>
        public bool ShouldShowSelectionMarkers { get; set; }
    }
}
