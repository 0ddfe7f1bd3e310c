using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadProgressBar.
    /// </summary>
    public interface IRadProgressBar : ArtOfTest.WebAii.Controls.Xaml.IRangeBase
    {
        /// <summary>
        /// Gets the orientation of the progress bar.
        /// Valid values are Horizontal and Vertical.
        /// </summary>
        Orientation Orientation { get; }
        
        /// <summary>
        /// Gets a value indicating whether the progress bar is indeterminate.
        /// </summary>
        bool IsIndeterminate { get;}
    }
}
