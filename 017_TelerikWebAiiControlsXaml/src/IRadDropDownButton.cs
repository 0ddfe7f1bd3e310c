using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadDropDownButton control.
    /// </summary>
    public interface IRadDropDownButton : IRadButton
    {
        /// <summary>
        /// Gets whether the drop down that contains the shown content is open.
        /// </summary>
        bool IsPopupOpen { get; }

        /// <summary>
        /// Gets or sets whether the drop down is closed when the user presses the Escape button.
        /// </summary>
        bool CloseOnEscape { get; set; }

        /// <summary>
        /// Gets whether the drop down indicator is visible or not.
        /// </summary>
        Visibility DropDownIndicatorVisibility { get; }

        /// <summary>
        /// Gets a reference to the drop down popup element.
        /// </summary>
        IPopup DropDownPopupElement { get; }

        /// <summary>
        /// Toggles the drop down between opened and closed.
        /// </summary>
        void Toggle();
    }
}
