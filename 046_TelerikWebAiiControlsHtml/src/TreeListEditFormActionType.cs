namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the edit form type which should show.
    /// </summary>
    public enum TreeListEditFormActionType
    {
        /// <summary>
        /// Insert of new data.
        /// </summary>
        Insert = 0,
        /// <summary>
        ///  Updating of some row.
        /// </summary>
        Update,
        /// <summary>
        /// Canceling of some insert or update actions
        /// </summary>
        Cancel
    }
}
