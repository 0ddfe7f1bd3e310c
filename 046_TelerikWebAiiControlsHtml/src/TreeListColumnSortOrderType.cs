namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the order type of data to be sorted by.
    /// </summary>
    public enum TreeListColumnSortOrderType
    {
        /// <summary>
        /// No sorting is done.
        /// </summary>
        None=0,
        /// <summary>
        /// The data are sorted in ascending order.
        /// </summary>
        Ascending,
        /// <summary>
        /// The data are sorted in descending order.
        /// </summary>
        Descending
    }
}
