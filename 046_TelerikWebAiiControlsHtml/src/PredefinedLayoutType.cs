namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the predefined layouts.
    /// </summary>
    public enum PredefinedLayoutType
    {
        /// <summary>
        /// Explicit values 0 to 6. Renumbering would change the meaning of any stored number.
        /// </summary>
        Grid = 0,
        UnorderedList = 1,
        OrderedList = 2,
        Flow = 3,
        SingleRow = 4,
        FloatedTiles = 5,
        Custom = 6
    }
}
