namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Information about the corresponding action that should happen in RadTreeList.
    /// </summary>
    public enum TreeListAdvancedPagerActionType
    {
         /// <summary>
        /// Corresponds to the AdvancedPagerCommandType.GoToPage command.
        /// </summary>
        GoToPage=0,
        /// <summary>
        /// Corresponds to the AdvancedPagerCommandType.ChangePageSize command.
        /// </summary>
        ChangePageSize,
    }
}
