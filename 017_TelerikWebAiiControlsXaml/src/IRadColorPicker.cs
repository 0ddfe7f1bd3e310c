using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents the Silverlight RadColorPicker control.
    /// </summary>
    public interface IRadColorPicker : ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets whether the colors palette popup is open.
        /// </summary>
        bool IsPopupOpen { get; }

        /// <summary>
        /// Gets the value of the selected color in the colors palette.
        /// </summary>
        string SelectedColorValue { get; }
        /// <summary>
        /// IsPopupOpen is the only way to read the popup state, so check it before and after
        /// calling this.
        /// </summary>
        void TogglePopup();
    }
}
