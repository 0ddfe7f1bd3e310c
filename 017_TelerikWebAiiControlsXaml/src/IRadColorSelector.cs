using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents the Silverlight RadColorSelector control.
    /// </summary>
    public interface IRadColorSelector : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {
        /// <summary>
        /// Gets the text of the header.
        /// </summary>
        string HeaderText { get; }

        /// <summary>
        /// Gets the visibility of the no color element.
        /// </summary>
        Visibility NoColorVisibility { get; }

        /// <summary>
        /// Gets the color value of the header element.
        /// </summary>
        string HeaderColorValue { get; }

        /// <summary>
        /// Gets the text of the main palette's header.
        /// </summary>
        string MainPaletteHeaderText { get; }

        /// <summary>
        /// Gets the text of the standard palette's header.
        /// </summary>
        string StandardPaletteHeaderText { get; }

        /// <summary>
        /// Gets the visibility of the header palette of the control.
        /// </summary>
        Visibility HeaderPaletteVisibility { get; }

        /// <summary>
        /// Gets the visibility of the standard palette of the control.
        /// </summary>
        Visibility StandardPaletteVisibility { get; }  
    }
}
