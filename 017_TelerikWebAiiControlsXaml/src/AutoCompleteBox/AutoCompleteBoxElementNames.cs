using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.AutoCompleteBox
{
    /// <summary>
    /// Provides the SL names for specific AutoCompleteBoxItem's contents - the RadButton
    /// that contains the wrapped text block with the item's text and the Remove (delete) button.
    /// In case of custom templated items' ItemTemplate, it should contain the RemoveItemButton
    /// button, since this is the default delete button that handles the deleting of the item.
    /// In case of custom DefaultTemplate with a custom delete button, it will obviously be not
    /// recognized as a delete button by this mechanism.
    /// The DefaultTemplate of the AutoCompleteboxItem contains a ContentPresenter (generaly for
    /// the usage in the above mentioned ItemTemplate) with the name "contentPresenter". This is
    /// the default container for the AutoCompleteBoxItem's content text.
    /// </summary>
    public class AutoCompleteBoxElementNames
    {
        /// <summary>
        /// Provides the SL name of the PART_Popup - the closing popup that contains the list of matched items.
        /// </summary>
        public const string PopupName = "PART_Popup";

        /// <summary>
        /// Provides the SL name of the PART_ListBox - the smart list box that contains the list of matched items.
        /// </summary>
        public const string ListBoxName = "PART_ListBox";

        /// <summary>
        /// Provides the SL name of the PART_Boxes - the container for the selected autocomplete items.
        /// Within it, each selected item is contained as an AutoCompleteBoxItem control.
        /// </summary>
        public const string BoxesName = "PART_Boxes";

        /// <summary>
        /// Provides the SL name of the AutoCompleteBoxItem's content child object.
        /// </summary>
        public const string AutoCompleteBoxItemContentPresenterName = "contentPresenter";

        /// <summary>
        /// Provides the SL name of the RadAutocompleteBox's RemoveItemButton
        /// </summary>
        public const string AutoCompleteBoxItemDeleteButtonName = "RemoveItemButton";
    }
}
