/*
 * Lists next day, previous day and today navigation; NextDay is the default.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum DayNavigationType
    {
        NextDay,

        PreviousDay,

        Today
    }
}
