using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadGridResizer.
    /// </summary>
    public interface IRadGridResizer : ArtOfTest.WebAii.Controls.Xaml.IControl
    {
        /// <summary>
        /// Gets the orientation of the GridResizer.
        /// </summary>
        Orientation Orientation { get; }

        /// <summary>
        /// Gets a value indicating whether the GridResizer preview is shown or not.
        /// </summary>
        bool ShowsPreview { get; }

        /// <summary>
        /// Resizes the GridResizer to the specified offset.
        /// </summary>
        void Resize(int offset);
    }
}
