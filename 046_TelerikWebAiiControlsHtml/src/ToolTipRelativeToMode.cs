namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the mode in which the ToolTip will be positioned.
    /// </summary>
    public enum ToolTipRelativeToMode
    {
        /// <summary>
        /// The ToolTip will be displayed near the mouse.
        /// </summary>
        Mouse = 0,
        /// <summary>
        /// The ToolTip will be displayed near the Browser Window, as a RadWindows manager.
        /// </summary>
        BrowserWindow,
        /// <summary>
        /// The ToolTip will be displayed near the element specified as a value in the TargetControlID property, over which the mouse hovers.
        /// </summary>
        Element
    }
}
