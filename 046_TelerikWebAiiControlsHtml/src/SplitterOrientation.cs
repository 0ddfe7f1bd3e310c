namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the possible orientations of RadSplitter.
    /// </summary>
	public enum SplitterOrientation
	{
        /// <summary>
        /// Specifies the horizontal orientation.
        /// </summary>
        Horizontal = 0,
        /// <summary>
        /// Specifies the vertical orientation.
        /// </summary>
		Vertical
	}
}
