namespace Telerik.TestingFramework.Controls.KendoUI.Angular.PanelBar
{
    /// <summary>
    /// Names, tags and CSS classes shared by the panel bar wrappers.
    /// </summary>
    public class KendoAngularPanelBarConstants
    {
        // The name of the KendoAngularPanelBar control.
        public const string Name = "KendoAngularPanelBar";

        // The name of the KendoAngularPanelBarItem control.
        public const string PanelBarItemName = "KendoAngularPanelbarItem";

        // A shortcut to the KendoAngularPanelBar FindExpression of the control.
        public const string PanelBarFindExpression = "tagname=kendo-panelbar";

        // A shortcut to the KendoAngularPanelBarItem FindExpression of the control.
        public const string PanelBarItemFindExpression = "tagname=" + CssPanelBarItemTag;

        // Represents PanelBarItem TagName.
        public const string CssPanelBarItemTag = "kendo-panelbar-item";

        // Represents class property in its css.
        public const string CssExpandedPanel = "k-state-expanded";

        // Represents class property in its css.
        public const string CssSelectedPanel = "k-state-selected";

        // Represents class property in its css.
        public const string CssPanelLinkSpan = "k-link";

        // Represents class property in its css.
        public const string CssArrowSpan = "k-i-arrow";

        /// <summary>
        /// Class tested by KendoAngularPanelBarItem.IsDisabled.
        /// </summary>
        public const string CssDisabledPanel = "k-state-disabled";
    }
}
