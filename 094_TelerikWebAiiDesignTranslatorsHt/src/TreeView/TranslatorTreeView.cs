namespace Telerik.WebAii.Design.Translators.Html.TreeView
{

    #region TreeNodeActionType enum


    /// <summary>
    /// Action types that can be performed on a TreeView
    /// </summary>
    public enum TreeNodeActionType
    {
        /// <summary>
        /// Clicks the Expand node button
        /// </summary>
        Expand,
        /// <summary>
        /// Clicks the Collapse node button
        /// </summary>
        Collapse,
        /// <summary>
        /// Select the node or text of a node
        /// </summary>
        Select,
        /// <summary>
        /// Click the node
        /// </summary>
        Click,
        /// <summary>
        /// Double click the node
        /// </summary>
        DoubleClick,
        /// <summary>
        /// Selects the node checkbox
        /// </summary>
        Check,
        /// <summary>
        /// Unselects the node checkbox
        /// </summary>
        Uncheck,
        /// <summary>
        /// Right click on a node to show the context menu
        /// </summary>
        ShowContextMenu,
        /// <summary>
        /// Navigates to the node's hyperlink
        /// </summary>
        Navigate
    }


    #endregion


    #region TreeNodeState enum


    /// <summary>
    ///  The possible states of a TreeNode.
    /// </summary>
    public enum TreeNodeState
    {
        /// <summary>
        /// Gets or sets whether the TreeNode is enabled
        /// </summary>
        Enabled,
        /// <summary>
        /// Gets whether the TreeNode is visible (does not check the parents)
        /// </summary>
        Visible,
        /// <summary>
        /// Gets or sets whether the TreeNode is selected
        /// </summary>
        Selected,
        /// <summary>
        /// Gets or sets whether the TreeNode is expanded
        /// </summary>
        Expanded,
        /// <summary>
        /// Gets whether the TreeNode can be expanded (i.e. has a button, children etc.)
        /// </summary>
        Expandable,
        /// <summary>
        /// Gets whether the CheckBox of the TreeNode is checked
        /// </summary>
        Checked
    }


    #endregion


    #region TreeNodeType enum

    /// <summary>
    /// Defines the types of nodes to retrieve from a TreeView
    /// </summary>
    public enum TreeNodeType
    {
        /// <summary>
        /// Will return the selected node or nodes
        /// </summary>
        Selected,
        /// <summary>
        /// Will return the Checked nodes
        /// </summary>
        Checked,
        /// <summary>
        /// Will return the Root node(s)
        /// </summary>
        Root,
        /// <summary>
        /// Will return All nodes
        /// </summary>
        All
    }


    #endregion
}
