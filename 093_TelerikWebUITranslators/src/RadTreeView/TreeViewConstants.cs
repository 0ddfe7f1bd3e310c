/*
 * Holds the tree view and node keys and the CSS class names for a node's list item, expand and
 * collapse toggles, selected state, text span, image and check box.
 */
namespace Telerik.Web.UI.Translators.RadTreeView
{
    public static class TreeViewConstants
    {
        #region Class Keys

        public const string TreeViewKey = "RadTreeView";

        public const string TreeNodeKey = "RadTreeNode";

        #endregion

        #region Css Styles

        public const string CssNodeLI = "rtLI";

        public const string CssNodeExpand = "rtPlus";

        public const string CssNodeCollapse = "rtMinus";

        public const string CssNodeSelected = "rtSelected";

        public const string CssNodeSpan = "rtIn";

        public const string CssNodeImage = "rtImg";

        public const string CssNodeCheckBox = "rtChk";

        #endregion
    }
}
