using System.Collections.Generic;
using System.Drawing;
using SD = System.Drawing;

namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    /// <summary>
    /// A surface that renders an overlay to highlight elements during recording, test playback and element inspection.
    /// </summary>
    internal interface IOverlaySurface
    {
        /// <summary>
        /// Display the Surface
        /// </summary>
        void Show();

        /// <summary>
        /// Hide the Overlay
        /// </summary>
        void Hide();

        /// <summary>
        /// Gets the bounds of the current monitor screen.
        /// </summary>
        Rectangle Bounds { get; }

        /// <summary>
        /// Identifies the UI thread that owns the surface.
        /// </summary>
        int UIThreadId { get; set; }
       
        /// <summary>
        /// Updates position and bounds of the surface.
        /// </summary>
        void UpdatePosition();

        /// <summary>
        /// Highlights the specified element.
        /// </summary>
        void HighlightElement(HighlightInfo toHighlight);

        /// <summary>
        /// Highlights the specified element.
        /// </summary>
        void HighlightElements(IList<HighlightInfo> highlights);

        /// <summary>
        /// Highlights the specified element, optionally displaying the highlight context menu.
        /// </summary>
        void HighlightElements(IList<HighlightInfo> highlights, bool showContextMenu);

        /// <summary>
        /// Removes all highlights set through the HighlightElement and HighlightElements methods.
        /// </summary>
        void ClearHighlights();
        
    }
}
