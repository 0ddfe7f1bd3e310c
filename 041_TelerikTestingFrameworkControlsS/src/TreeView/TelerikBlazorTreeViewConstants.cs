/*
 * Class names and find clauses for the tree view and its nodes. Where a value has an
 * R32021-prefixed twin, the node code uses the unprefixed value when the components version
 * compares below R32021 and the prefixed one otherwise.
 */
namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TreeView
{
    /// <summary>
    /// Unprefixed values are for newer library versions. The R32021 values are for versions before
    /// R32021.
    /// </summary>
    public class TelerikBlazorTreeViewConstants
    {
        /// <summary>
        /// Root element: its class must contain both k-treeview and telerik-blazor.
        /// </summary>
        public static string[] FindExpression =
        {
            "class=~k-treeview",
            "class=~telerik-blazor",
        };

        public static string[] NodeFindExpression =
        {
            "class=~k-treeview-item"
        };

        public const string Name                = "TelerikBlazorTreeView";
        public const string NodeName            = "TelerikBlazorTreeViewNode";

        public const string LinkElementFindExpression        = "class=~k-treeview-leaf";
        public static string[] CssToggleFindExpression = { "class=~k-treeview-toggle" };
        /// <summary>
        /// Required on the arrow wrapper only in the R32021 branch of node setup.
        /// </summary>
        public const string ExpandableNodeClass       = "k-icon";
        /// <summary>
        /// A node's last child must carry this class to be treated as its child container.
        /// </summary>
        public const string AnimationContainerClass   = "k-animation-container";
        public const string ContentFindExpression     = "class=~k-treeview-group";
        public const string CssSelectedNode           = "k-selected";
        public const string CssExpandClass            = "k-i-expand";
        public const string CssCollapseClass          = "k-i-collapse";

        public const string R32021LinkElementFindExpression        = "class=~k-in";
        public const string R32021ContentFindExpression     = "class=~k-content";

        public const string R32021CssSelectedNode           = "k-state-selected";
    }
}
