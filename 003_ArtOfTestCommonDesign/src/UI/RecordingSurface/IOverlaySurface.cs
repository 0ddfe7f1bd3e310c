using System.Collections.Generic;
using System.Drawing;
using System.Windows;

namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    /// <summary>
    /// Describes the base overlay interface.
    /// </summary>
    internal interface IOverlaySurface
    {
        /// <summary>
        /// Show and Hide toggle the overlay without clearing highlights; call ClearHighlights to
        /// remove them.
        /// </summary>
        void Show();

        void Hide();

        Rectangle Bounds { get; }

        /// <summary>
        /// Records the UI thread that owns the overlay's window.
        /// </summary>
        int UIThreadId { get; set; }

        /// <summary>
        /// Triggers the overlay to be recalibrated.
        /// </summary>
        void UpdatePosition();

        void HighlightElement(HighlightInfo toHighlight);

        void HighlightElements(IList<HighlightInfo> highlights);

        /// <summary>
        /// The two-argument form adds a choice of whether a context menu accompanies the
        /// highlights.
        /// </summary>
        void HighlightElements(IList<HighlightInfo> highlights, bool showContextMenu);

        void ClearHighlights();
    }
}
