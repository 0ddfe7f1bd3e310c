namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the action type for SplitBar.
    /// </summary>
    public enum SplitBarActionType
    {
        /// <summary>
        /// Specifies the Collapse action
        /// </summary>
        Collapse = 0,
        /// <summary>
        /// Specifies the Expand action
        /// </summary>
        Expand,
        /// <summary>
        /// Specifies the Resize action
        /// </summary>
        Resize
    }
}
