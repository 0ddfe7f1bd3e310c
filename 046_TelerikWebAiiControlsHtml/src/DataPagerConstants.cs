/*
 * Holds the data pager key and the class names of its first, previous, next, last and page buttons
 * and of the current page. It also holds the ids of the go-to-page text box and the page-size
 * combo box.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class DataPagerConstants
    {
        public const string CssRadDataPager = "RadDataPager_";

        public const string DataPagerKey = "RadDataPager";

        public const string CssPreviousButton = "rdpPagePrev";

        public const string CssFirstButton = "rdpPageFirst";

        public const string CssNextButton = "rdpPageNext";

        public const string CssLastButton = "rdpPageLast";

        public const string CssPageButton = "rdpPagerButton";

        public const string CssCurrentPage = "rdpCurrentPage";

        public const string PagerTextBoxId = "GoToPageTextBox_wrapper";

        public const string PageSizeComboBoxId = "PageSizeComboBox";

        public const string CssNumberPartDiv = "rdpNumPart";      
    }
}
