namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding RadPanelBar DOM elements on the page.
    /// </summary>
    public static class PanelBarConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the panelbar in the Html.MetaData hashtable.
        /// </summary>
        public const string PanelBarKey = "RadPanelBar";
        /// <summary>
        /// This is the reserved metadata key used to save the panelbar items in the Html.MetaData hashtable.
        /// </summary>
        public const string PanelBarItemKey = "RadPanelBarItem";

        /// <summary>
        /// This is the main CSS class for PanelBar.
        /// </summary>
        public const string CssPanelBar = "RadPanelBar RadPanelBar";

        /// <summary>
        /// This is the main CSS class for PanelBar item.
        /// </summary>
        public const string CssPanelBarItem = "rpItem";

        /// <summary>
        /// This is the main CSS class for PanelBar item text.
        /// </summary>
        public const string CssPanelBarItemText = "rpText";

        /// <summary>
        /// CSS class of the anchor element of a PanelBar item.
        /// </summary>
        public const string CssPanelBarItemLink = "rpLink";

        /// <summary>
        /// CSS class of the span that expands or collapses an item. It is present only on items
        /// that can expand.
        /// </summary>
        public const string CssPanelBarItemExpandableSpan = "rpExpandHandle";

        /// <summary>
        /// This is the main CSS class for PanelBar item text.
        /// </summary>
        public const string CssPanelBarItemTemplate = "rpTemplate";
    }
}
