/*
 * Declares four calendar selection constants, SelectDate through ViewSelectorClick, valued 0 to 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum CalendarSelectionType
    {
        SelectDate,
        RowHeaderClick,
        ColumnHeaderClick,
        ViewSelectorClick
    }
}
