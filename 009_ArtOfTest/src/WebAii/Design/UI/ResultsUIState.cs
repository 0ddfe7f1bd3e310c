/*
 * Results layout states, internal by default: a timeline, day views or a week or month view.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    enum ResultsUIState
    {
        TimelineResults,
        DayViewTestResults,
        DayViewStepResults,
        WeekOrMonthView,
    }
}
