namespace Telerik.TestingFramework.Controls.KendoUI.Angular.TabStrip
{
    /// <summary>
    /// TabElementFindExpression matches any element carrying the kendotabstriptab attribute; the
    /// state classes are compared against each tab's class list.
    /// </summary>
    public static class KendoAngularTabStripConstants
    {
        /// <summary>
        /// The name of the control (tabstrip)
        /// </summary>
        public const string TabStripName = "KendoAngularTabStrip";

        /// <summary>
        /// The name of the control (tab)
        /// </summary>
        public const string TabName = "KendoAngularTab";

        /// <summary>
        /// The find expression that will be used to locate TabStrip on the page.
        /// </summary>
        public const string TabStripElementFindExpression = "tagname=kendo-tabstrip";

        /// <summary>
        /// The find expression that will be used to locate each tab of a Kendo TabStrip on the page.
        /// </summary>
        public const string TabElementFindExpression = "kendotabstriptab=+";

        /// <summary>
        /// The css class that shows that a tab is selected by default is "k-state-active"
        /// </summary>
        public const string CssActiveTab = "k-state-active";

        /// <summary>
        /// The css class that shows a tab is disabled is "k-state-disabled"
        /// </summary>
        public const string CssDisabledTab = "k-state-disabled";

        /// <summary>
        /// The tab link's class
        /// </summary>
        public const string CssTabLink = "k-link";
    }
}
