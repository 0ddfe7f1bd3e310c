/*
 * Collects the find expressions and CSS class names used to locate a Blazor multiselect and its
 * parts, with a second set of R32021-prefixed values for the other markup.
 */
namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.MultiSelect
{
    public static class TelerikBlazorMultiSelectConstants
    {
        public const string Name = "TelerikBlazorMultiSelect";

        /// <summary>
        /// Both classes must be on the same element.
        /// </summary>
        public static string[] MultiSelectFindExpression = new[] { "class=~k-multiselect", "class=~telerik-blazor" };

        /// <summary>
        /// This uses class=~ contains matches, so the element's class must include both
        /// k-input-values and k-chip-list.
        /// </summary>
        public static string[] MultiSelectItemsContainerFindExpression = new[] { "class=~" + CssWrapClass, "class=~" + SelectedItemsListClass, "tagName=div" };

        public const string SelectedItemsListClass = "k-chip-list";
        public const string SelectedItemClass = "k-chip";

        /// <summary>
        /// Being const, this value is already set when the static arrays above it are initialized,
        /// whatever the order of declaration.
        /// </summary>
        public const string CssWrapClass = "k-input-values";

        public static string[] InputFindExpression = new[] { "class=~" + CssInputClass, "tagName=input" };

        public const string CssInputClass = "k-input-inner";

        public static string[] ClearAllButtonFindExpression = new[] { "class=~" + CssClearAllClearValueClass, "tagName=span" };

        public const string CssClearAllIconClass = "k-icon";
        public const string CssClearItemIconClass = "k-chip-icon";

        public const string CssClearAllClearValueClass = "k-clear-value";
        public const string CssClearAllCloseClass = "k-i-x";

        public const string CssSearchBarClass = "k-search-bar";

        //Release 3.2021 selectors
        public static string[] R32021MultiSelectFindExpression = new[] { "class=~k-multiselect", "class=~k-widget", "class=~telerik-blazor" };

        /// <summary>
        /// Uses class= where the other expressions use class=~, and requires a ul rather than a
        /// div.
        /// </summary>
        public static string[] R32021MultiSelectItemsContainerFindExpression = new[] { "class=" + R32021SelectedItemsListClass, "tagName=ul" };

        public const string R32021SelectedItemsListClass = "k-reset";

        public static string[] R32021InputFindExpression = new[] { "class=~" + R32021CssInputClass, "tagName=input" };

        public const string R32021CssWrapClass = "k-multiselect-wrap";
        public const string R32021CssInputClass = "k-input";

        /// <summary>
        /// Requires four class clauses and a span tag; it takes CssClearAllIconClass, which has the
        /// same k-icon value as R32021CssClearAllIconClass, and k-i-close instead of the k-i-x in
        /// the other set.
        /// </summary>
        public static string[] R32021ClearAllButtonFindExpression = new[] { "class=~" + CssClearAllIconClass, "class=~" + R32021CssClearAllClearValueClass, "class=~" + R32021CssClearAllCloseClass, "tagName=span" };

        public const string R32021CssClearAllIconClass = "k-icon";
        public const string R32021CssClearAllClearValueClass = "k-clear-value";
        public const string R32021CssClearAllCloseClass = "k-i-close";
    }
}
