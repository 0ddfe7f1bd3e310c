/*
 * Four display states for results, from timeline to week-or-month view.
 */
namespace Telerik.TestStudio
{
    internal enum ResultsUIState
    {
        TimelineResults,
        DayViewTestResults,
        DayViewStepResults,
        WeekOrMonthView
    }
}
