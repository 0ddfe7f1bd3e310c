namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Possible modes for showing RadToolTip.
    /// </summary>
    public enum ToolTipShowMode
    {
        /// <summary>
        /// The ToolTip will be show when the mouse is over it's target.
        /// </summary>
        OnMouseOver = 0,
        /// <summary>
        /// The ToolTip will be show when the user click over it's target.
        /// </summary>
        OnClick,
        /// <summary>
        /// The ToolTip will be show when the user rightclick over it's target.
        /// </summary>
        OnRightClick,
        /// <summary>
        /// The ToolTip will be show when it's target has the focus.
        /// </summary>
        OnFocus
    }
}
