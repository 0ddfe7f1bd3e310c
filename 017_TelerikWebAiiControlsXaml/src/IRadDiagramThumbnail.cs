using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadDiagramThumbnail.
    /// </summary>
    public interface IRadDiagramThumbnail : ArtOfTest.WebAii.Controls.Xaml.IControl
    {
        /// <summary>
        /// Gets a relative left of the viewport rectangle.
        /// </summary>
        double ViewportRectangleRelativeLeft { get; }

        /// <summary>
        /// Gets a relative top of the viewport rectangle.
        /// </summary>
        double ViewportRectangleRelativeTop { get; }

        /// <summary>
        /// Gets a relative right of the viewport rectangle.
        /// </summary>
        double ViewportRectangleRelativeRight { get; }

        /// <summary>
        /// Gets a relative bottom of the viewport rectangle.
        /// </summary>
        double ViewportRectangleRelativeBottom { get; }
    }
}
