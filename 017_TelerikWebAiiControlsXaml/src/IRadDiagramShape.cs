using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a diagram shape.
    /// </summary>
    public interface IRadDiagramShape : ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets a value indicating whether the DiagramShape is selected.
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

        /// <summary>
        /// Gets the angle (in degrees) relative to the x-axis by which the shape is rotated.
        /// </summary>
        int RotationAngle { get; }
    }
}
