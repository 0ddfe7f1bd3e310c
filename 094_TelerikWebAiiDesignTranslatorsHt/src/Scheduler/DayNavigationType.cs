/*
 * Declares three day navigation steps, NextDay, PreviousDay and Today, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum DayNavigationType
    {
        NextDay,
        PreviousDay,
        Today
    }
}
