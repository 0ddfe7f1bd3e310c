namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the possible slide directions for SlidingPane.
    /// </summary>
    public enum SplitterSlideDirection
    {
        /// <summary>
        /// Specifies the right slide direction.
        /// </summary>
        Right = 0,
        /// <summary>
        /// Specifies the left slide direction.
        /// </summary>
        Left,
        /// <summary>
        /// Specifies the bottom slide direction.
        /// </summary>
        Bottom,
        /// <summary>
        /// Specifies the top slide direction.
        /// </summary>
        Top
    }
}
