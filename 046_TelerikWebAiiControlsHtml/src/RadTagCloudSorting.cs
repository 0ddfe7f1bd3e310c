namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the sorting of the tag cloud items.
    /// </summary>
    public enum RadTagCloudSorting
    {
        /// <summary>
        /// Explicit values 0 to 4. Asc and Dsc pairs differ only in direction.
        /// </summary>
        NoneNotSorted = 0,
        AlphabeticAsc = 1,
        AlphabeticDsc = 2,
        WeightedAsc = 3,
        WeightedDsc = 4
    }
}
