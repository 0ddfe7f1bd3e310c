namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding RadSearchBox DOM elements on the page.
    /// </summary>
    public static class SearchBoxConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the searchbox in the Html.MetaData hashtable.
        /// </summary>
        public const string SearchBox = "RadSearchBox";
        /// <summary>
        /// This is the reserved metadata key used to save the searchbox dropdown in the Html.MetaData hashtable.
        /// </summary>
        public const string SearchBoxDropDown = "RadSearchBoxDropDown";
        /// <summary>
        /// This is the reserved metadata key used to save the searchbox context dropdown in the Html.MetaData hashtable.
        /// </summary>
        public const string SearchBoxContextDropDown = "RadSearchBoxContextDropDown";
        /// <summary>
        /// This is the reserved metadata key used to save the searchbox dropdown items in the Html.MetaData hashtable.
        /// </summary>
        public const string SearchBoxDropDownItem = "RadSearchBoxDropDownItem";

        /// <summary>
        /// This is the suffix of RadSearchBox's id.
        /// </summary>
        public const string IdSearchInput = "_Input";

        /// <summary>
        /// This is the main CSS class for searchbox.
        /// </summary>
        public const string CssSearchBox = "RadSearchBox RadSearchBox";

        /// <summary>
        /// This is the CSS class seted when the searchbox control is enabled.
        /// </summary>
        public const string CssSearchBoxButtonSearch = "rsbButton rsbButtonSearch";

        /// <summary>
        /// This is the CSS class seted when the searchbox's secondary buttons are enabled.
        /// </summary>
        public const string CssSearchBoxButton = "rsbButton";

        /// <summary>
        /// This is the CSS class for the searchbox's search button.
        /// </summary>
        public const string CssSearchBoxButtonsSpan = "rsbButtons";

        /// <summary>
        /// This is the CSS class for the searchbox's search icon element.
        /// </summary>
        public const string CssSearchBoxIcon = "rsbIcon rsbIconSearch";

        /// <summary>
        /// This is the CSS class for the searchbox's dropdown list.
        /// </summary>
        public const string CssSearchBoxPopup = "rsbPopup rsbPopup";

        /// <summary>
        /// This is the CSS class for the textinput of the searchbox.
        /// </summary>
        public const string CssSearchBoxInput = "rsbInput";

        /// <summary>
        /// This is the CSS class for the searchbox's dropdown list.
        /// </summary>
        public const string CssSearchBoxPopupList = "rsbList";

        /// <summary>
        /// This is the CSS class for the searchbox's dropdown list item.
        /// </summary>
        public const string CssSearchBoxPopupListItem = "rsbListItem";

        /// <summary>
        /// This is the CSS class for the searchbox's dropdown slide element.
        /// </summary>
        public const string CssSearchBoxPopupSlide = "rsbSlide";

        /// <summary>
        /// This is the CSS class for the searchbox's search context dropdown slide element.
        /// </summary>
        public const string CssSearchBoxSearchContextPopupSlide = "rsbSlide rsbSCSlide";

        /// <summary>
        /// This is the CSS class for the searchbox's search context element.
        /// </summary>
        public const string CssSearchBoxSearchContext = "rsbSearchContext";

        /// <summary>
        /// This is the CSS class for the searchbox's search context icon.
        /// </summary>
        public const string CssSearchBoxSearchContextIcon = "rsbSCIcon";

        /// <summary>
        /// This is the CSS class for the searchbox's search context dropdown.
        /// </summary>
        public const string CssSearchBoxSearchContextDropDown = "contextDropDown";

        /// <summary>
        /// This is the CSS class for the searchbox's search context fake input.
        /// </summary>
        public const string CssSearchBoxSearchContextFakeInput = "rsbSCFakeInput";
    }
}
