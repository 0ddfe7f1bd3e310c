using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadGallery's item.
    /// </summary>
    public interface IRadGalleryItem : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {
        /// <summary>
        /// Gets whether the item is highlighted. Preview state of selection.
        /// </summary>
        bool IsHighlighted { get; }

        /// <summary>
        /// Gets whether the item is selected. This is the actual state of selection.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Gets the background border color of the header.
        /// </summary>
        IColor HeaderBackgroundBorderColor { get; }

        /// <summary>
        /// Gets the background selected color.
        /// </summary>
        IColor BackgroundSelectedColor { get; }

        /// <summary>
        /// Gets the border brush color.
        /// </summary>
        IColor BorderBrushColor { get; }

        /// <summary>
        /// Gets the opacity of the header's background border.
        /// </summary>
        double HeaderBackgroundBorderOpacity { get; }

        /// <summary>
        /// Gets the visibility of the header's background border.
        /// </summary>
        Visibility HeaderBackgroundBorderVisibility { get; }

        /// <summary>
        /// Gets the opacity of the selected background.
        /// </summary>
        double BackgroundSelectedOpacity { get; }

        /// <summary>
        /// Gets the visibility of the background selected area.
        /// </summary>
        Visibility BackgroundSelectedVisibility { get; }

        /// <summary>
        /// Gets the border thickness.
        /// </summary>
        Thickness BorderThickness { get; }

        /// <summary>
        /// Gets the border opacity.
        /// </summary>
        double BorderOpacity { get; }

        /// <summary>
        /// Gets the visibility of the available border.
        /// </summary>
        Visibility BorderVisibility { get; }
    }
}
