namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the valid collapse directions for SplitBar.
    /// </summary>
    public enum SplitBarCollapseDirection
    {
        /// <summary>
        /// Specifies the none collapse direction
        /// </summary>
        None = 0,
        /// <summary>
        /// Specifies the forward direction
        /// </summary>
        Forward,
        /// <summary>
        /// Specifies the backward direction
        /// </summary>
        Backward,
        /// <summary>
        /// Specifies the both - forward and backwards.
        /// </summary>
        Both
    }
}
