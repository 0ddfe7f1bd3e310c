namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Possible modes for hiding RadToolTip.
    /// </summary>
    public enum ToolTipHideMode
    {
        /// <summary>
        /// The ToolTip will be hide when the mouse leave the element marked with the TargetControlID property
        /// </summary>
        LeaveTarget = 0,
        /// <summary>
        /// The ToolTip will be hide when the mouse leave the ToolTip
        /// </summary>
        LeaveToolTip,
        /// <summary>
        /// Manual close only - this could be done by hidding the ToolTip from the API, calling __doPostBack from the browser, or getting the ToolTip through the RadToolTip.GetControl method and calling CloseButtonCommand.Click()
        /// </summary>
        ManualClose,
        /// <summary>
        /// The ToolTip will be hide when the mouse leave the element marked with the TargetControlID as well as the RadToolTip
        /// </summary>
        LeaveTargetAndToolTip,

        /// <summary>
        /// Specifies that the tooltip will be hidden only from code
        /// </summary>
        FromCode
    }
}
