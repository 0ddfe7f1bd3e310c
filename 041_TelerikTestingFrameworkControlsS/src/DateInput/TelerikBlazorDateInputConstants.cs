namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.DateInput
{
    public static class TelerikBlazorDateInputConstants
    {
        public const string Name = "TelerikBlazorDateInput";
        /// <summary>
        /// Pairs with CssInvalidClass for layouts below 10000. The R32021 constants below are the
        /// 10000-and-up values used in TelerikBlazorDateInput.
        /// </summary>
        public const string ElementFindExpression = "class=~k-input-inner";
        public const string CssInvalidClass = "k-invalid";

        public const string R32021ElementFindExpression = "class=~k-input";
        public const string R32021CssInvalidClass = "k-state-invalid";

        //note that the hierarchy constraint find does not take the element itself into consideration, which means that we want to search for the root element using the
        //hierarchy constraint only, and it is not enough to have this find expression, adding the rootElementFindExpression after this expression creates invalid find expression text
        public static string[] RootElementFindExpression = new[] { "tagname=span", "class=~telerik-blazor", "class=#(?:k-dateinput|k-datepicker|k-datetimepicker|k-timepicker)" };

        /// <summary>
        /// Used with 9997 and later. It matches only on the k-dateinput and telerik-blazor classes,
        /// with no tag or picker-type alternation.
        /// </summary>
        public static string[] R22022RootElementFindExpression = new[] { "class=~k-dateinput", "class=~telerik-blazor" };
    }
}
