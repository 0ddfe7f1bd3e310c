/*
 * Declares three picker actions, OpenCalendar through OpenFastNavigation, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum PickerActionType
    {
        OpenCalendar,
        OpenTimeView,
        OpenFastNavigation
    }
}
