namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the type of navigation
    /// </summary>    
    public enum CalendarNavigationType
    {
        /// <summary>
        /// Members keep declaration order, so Next is 0 and OpenFastNavigation is 4; inserting a
        /// member shifts every later value.
        /// </summary>
        Next,
        FastNext,
        Previous,
        FastPrevious,
        OpenFastNavigation
    };

    /// <summary>
    /// Determines the presentation mode
    /// </summary>    
    public enum CalendarPresentationType
    {
        /// <summary>
        /// Preview is the first member and so the default value of an uninitialized field of this
        /// type.
        /// </summary>
        Preview,
        Interactive
    };

    /// <summary>
    /// Determines the type of the selection
    /// </summary>
    public enum CalendarSelectionType
    {
        SelectDate,
        RowHeaderClick,
        ColumnHeaderClick,
        ViewSelectorClick
    };

    /// <summary>
    /// Determines the owner of the fast navigation
    /// </summary>
    public enum FastNavigationOwnerType
    {
        /// <summary>
        /// Calendar is the first member and so the default owner.
        /// </summary>
        Calendar,
        Picker
    };
}
