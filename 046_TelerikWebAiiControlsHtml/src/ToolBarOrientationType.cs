namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// The enum options for the ToolBar Orientation.
    /// </summary>
    public enum ToolBarOrientationType
    {
        /// <summary>
        /// Horizontal orientation.
        /// </summary>
        Horizontal=0,
        /// <summary>
        /// Vertical orientation.
        /// </summary>
        Vertical
    }
}
