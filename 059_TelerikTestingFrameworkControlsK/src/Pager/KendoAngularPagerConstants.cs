namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Pager
{
    /// <summary>
    /// Tags, find expressions and CSS classes shared by the pager wrappers. Each pager part has two
    /// tags, one for kendo-pager and one for kendo-datapager.
    /// </summary>
    public class KendoAngularPagerConstants
    {
        public const string Name = "KendoAngularPager";
        
        public const string PagerInfoName = "KendoAngularPagerInfo";
        
        // A shortcut to the FindExpressions of the KendoPager control.
        public const string KendoPagerFindExpression = "tagname=#^(kendo-pager|kendo-datapager)$";
        
        // A shortcut to the FindExpression of the KendoPagerInfo control.
        public const string KendoPagerInfoFindExpression = "tagname=#^(kendo-pager-info|kendo-datapager-info)$";
        
        // A shortcut to the FindExpression of the KendoPagerInput control.
        public const string KendoPagerInputFindExpression = "tagname=" + PagerInputTag;
        
        // Represents the container elements of the numbers in the pagination.
        public const string NumericTag = "kendo-pager-numeric-buttons";

        /// <summary>
        /// The datapager counterpart of NumericTag.
        /// </summary>
        public const string DataPagerNumericTag = "kendo-datapager-numeric-buttons";

        // Represents the container elements of the Previous button in the pagination.
        public const string PreviousButtonTag = "kendo-pager-prev-buttons";

        public const string PreviousButtonDataPagerTag = "kendo-datapager-prev-buttons";

        // Represents the container elements of the Next button in the pagination.
        public const string NextButtonTag = "kendo-pager-next-buttons";

        public const string NextButtonDataPagerTag = "kendo-datapager-next-buttons";

        // Represents the TagName of the Pager input.
        public const string PagerInputTag = "kendo-pager-input";

        // Represents class property in its css.
        public const string ClassSelected = "k-state-selected";

        public const string InputTextBoxFindExpression = "class=~k-textbox";

        public const string CssPageLink = "k-link";

        /// <summary>
        /// Icon classes used to pick the first, previous, last and next buttons in
        /// ClickPagerNavigationButton.
        /// </summary>
        public const string CssFirstPage = "k-i-seek-w";

        public const string CssPreviousPage = "k-i-arrow-w";

        public const string CssLastPage = "k-i-seek-e";

        public const string CssNextPage = "k-i-arrow-e";

        public const string CssInput = "k-textbox";

        /// <summary>
        /// Title of the chunk buttons, which SelectPage refuses.
        /// </summary>
        public const string NextPreviousPagesButton = "...";
    }
}
