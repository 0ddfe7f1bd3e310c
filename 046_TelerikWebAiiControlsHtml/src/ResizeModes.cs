namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the resize modes.
    /// </summary>
    public enum ResizeModes
    {
        /// <summary>
        /// Values 0 to 2, where 0 is the default.
        /// </summary>
        NoScroll = 0,
        AllowScroll = 1,
        ResizeTreeList = 2
    }
}
