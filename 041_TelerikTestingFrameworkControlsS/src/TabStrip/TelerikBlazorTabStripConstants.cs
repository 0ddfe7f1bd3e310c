/*
 * Holds selectors and class names for the tab strip and its tabs; TelerikBlazorTab reads
 * CssActiveTab and CssDisabledTab below the 9997 threshold and the R22022 values otherwise.
 */
namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TabStrip
{
    public class TelerikBlazorTabStripConstants
    {
        public const string TabStripName = "TelerikBlazorTabStrip";
        public const string TabName = "TelerikBlazorTab";

        public const string TabElementFindExpression = "role=tab";

        /// <summary>
        /// Also serves as the ancestor constraint at offset -3 for each tab.
        /// </summary>
        public static string[] TabStripElementFindExpression = { "class=~k-tabstrip", "class=~telerik-blazor" };
        
        public const string CssActiveTab = "k-active";
        public const string R22022CssActiveTab = "k-state-active";

        public const string CssDisabledTab = "k-disabled";
        public const string R22022CssDisabledTab = "k-state-disabled";

        public const string CssTabLink = "k-link";

    }
}
