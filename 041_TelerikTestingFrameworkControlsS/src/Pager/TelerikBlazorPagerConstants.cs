/*
 * Holds names, class names and find rules for the Telerik Blazor pager and its info text. The
 * pager rule set adds k-widget from R32021 on. The icon classes tell the navigation buttons apart
 * by the icon inside each one.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Pager
{
    public class TelerikBlazorPagerConstants
    {
        public const string Name = "TelerikBlazorPager";
        public const string PagerInfoName = "TelerikBlazorPagerInfo";

        public const string CssNavigationButtons = "k-pager-nav";
        public const string ClassSelected = "k-selected";
        public const string R22022ClassSelected = "k-state-selected";
        public const string CssPageLink = "k-link";
        /// <summary>
        /// Icon classes matched against the first non-comment child of each k-pager-nav element.
        /// First and last use the end arrows, previous and next the 60 arrows.
        /// </summary>
        public const string CssFirstPage = "k-i-arrow-end-left";
        public const string CssPreviousPage = "k-i-arrow-60-left";
        public const string CssLastPage = "k-i-arrow-end-right";
        public const string CssNextPage = "k-i-arrow-60-right";
        /// <summary>
        /// Text of the items that show the previous or next chunk of pages.
        /// </summary>
        public const string NextPreviousPagesButton = "...";

        public static string[] TelerikBlazorPagerFindExpression = new string[]
         {
            "class=~k-pager-wrap",
            "class=~telerik-blazor"
         };
        /// <summary>
        /// Matches a span whose class contains k-pager-info.
        /// </summary>
        public static string[] TelerikBlazorPagerInfoFindExpression = new string[]
         {
            "class=~k-pager-info",
            "tagname=span"
         };
        public static string[] R32021TelerikBlazorPagerFindExpression = new string[]
         {
            "class=~k-pager-wrap",
            "class=~k-widget",
            "class=~telerik-blazor"
         };
    }
}
