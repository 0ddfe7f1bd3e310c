using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    ///  RadMenuItem interface that is used to access RadMenuItem control.
    /// </summary>
    public interface IRadMenuItem : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// IsPopupOpen property is used to check if MenuItem's popup is open.
        /// </summary>
        bool IsPopupOpen { get;}

        /// <summary>
        /// ItemText property is used to get the content of the menu item item.
        /// </summary>
        string ItemText { get;}

        /// <summary>
        /// ItemIndex property is used to get the index of MenuItem
        /// </summary>
        int ItemIndex { get; }

        /// <summary>
        /// IsChecked property is used to check if MenuItem if checked (presuming that MenuItem has 'IsCheckable' option turned on).
        /// </summary>
        bool IsChecked { get;}

        /// <summary>
        /// IsCheckable property is used to check if MenuItem has 'IsCheckable' option turned on.
        /// </summary>
        bool IsCheckable { get;}

        /// <summary>
        /// Returns whether the sub menu of this item is open.
        /// </summary>
        bool IsSubmenuOpen { get; }

        /// <summary>
        /// Gets the StaysOpenOnClick property from the RadMenuItem element.
        /// </summary>
        bool StaysOpenOnClick { get; }

        /// <summary>
        /// Click property simulates the left click mouse action on this item.
        /// If an item has child items, this will simulate the popup opening action. If it doesn't contain child items,
        /// it will fire the item's Click event.
        /// </summary>
        void Click();
    }
}
