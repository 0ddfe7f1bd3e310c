using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadDiagramContainerShape.
    /// </summary>
    public interface IRadDiagramContainerShape : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {
        /// <summary>
        /// Gets a value indicating whether the RadDiagramContainerShape is selected.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Gets or sets the position of the shape.
        /// </summary>
        Point ShapePosition { get; set; }

        /// <summary>
        /// Get: Returns a position relative to the visible area.
        /// <para/> The left margin of the visible area starts from the zero coordinate.
        /// </summary>
        double RelativeLeft { get; }

        /// <summary>
        /// Get: Returns a position relative to the visible area.
        /// <para/> The left margin of the visible area starts from the zero coordinate.
        /// </summary>
        double RelativeTop { get; }

        /// <summary>
        /// Gets the relative x-position of the right end of the shape.
        /// </summary>
        double RelativeRight { get; }

        /// <summary>
        /// Gets the relative y-position of the bottom end of the shape.
        /// </summary>
        double RelativeBottom { get; }
    }
}
