using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents an item in a RadClock.
    /// </summary>
    public interface IRadClockItem : ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets whether this item is selected in the RadClock.
        /// </summary>
        bool IsSelected
        {
            // IsSelected and HasSelectedStyle are separate flags, so a test can check the
            // selection and its extra visuals apart.
            get;
        }

        /// <summary>
        /// Gets whether this item is focused in the RadClock.
        /// </summary>
        bool IsFocused
        {
            // Focus is reported apart from selection, and the two need not agree.
            get;
        }

        /// <summary>
        /// Property will indicate if the item has additional selected visuals.
        /// </summary>
        bool HasSelectedStyle
        {
            get;
        }
    }
}
