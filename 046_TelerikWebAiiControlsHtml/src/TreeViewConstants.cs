namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all TreeView related constants.
    /// </summary>
    public static class TreeViewConstants
    {
        /// <summary>
        /// The string to use in RadTreeView.GetControl method to retrieve instance of RadTreeView
        /// </summary>
        public const string TreeViewKey = @"RadTreeView";

        /// <summary>
        /// The string to use in RadTreeView.GetControl method to retrieve instance of TreeNode
        /// </summary>
        public const string TreeNodeKey = @"RadTreeNode";

        #region Css values

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTreeView = @"RadTreeView RadTreeView";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeLI = @"rtLI";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeExpand = @"rtPlus";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeCollapse = @"rtMinus";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeSelected = @"rtSelected";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeSpan = @"rtIn";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeImage = @"rtImg";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeDiv = @"rtMid";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeCheckBox = @"rtChk";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeEdit = @"rtEdit";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeSpanTriStateCheckBoxChecked = @"rtChecked";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeSpanTriStateCheckBoxUnChecked = @"rtUnchecked";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNodeTriStateCheckBoxSpanUniversal = @"hecked";

        #endregion
    }
}
