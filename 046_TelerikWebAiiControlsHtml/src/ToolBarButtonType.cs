namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Valid tooolbar types.
    /// </summary>
    public enum ToolBarButtonType
    {
        /// <summary>
        /// Toolbar type button
        /// </summary>
        ToolBarButton = 0,
        /// <summary>
        /// Toolbar type dropdown button
        /// </summary>
        ToolBarDropDownButton,
        /// <summary>
        /// Toolbar type split button
        /// </summary>
        ToolBarSplitButton
    }
}
