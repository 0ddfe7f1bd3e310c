namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// An enum specifying the orientation of the TabStrip
    /// </summary>
    public enum TabStripOrientationType
    {
        /// <summary>
        /// Horizontal top
        /// </summary>
        HorizontalTop = 0,
        /// <summary>
        /// Horizontal bottom
        /// </summary>
        HorizontalBottom,
        /// <summary>
        /// Vertical left
        /// </summary>
        VerticalLeft,
        /// <summary>
        /// Vertical right
        /// </summary>
        VerticalRight
    }
}
