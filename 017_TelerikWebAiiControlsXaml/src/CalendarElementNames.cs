/*
 * Fixed element names for a calendar's header, arrow buttons and transition panel, plus one views
 * name per CalendarDisplayMode value, from MonthViews for Month through CenturyViews for Century.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class CalendarElementNames
    {
        public const string HeaderButtonName = "Header";
        public const string MoveLeftButtonName = "MoveLeft";
        public const string MoveRightButtonName = "MoveRight";
        public const string TransitionPanelName = "TransitionPanel";
        public const string MonthViewsName = "MonthViews";
        public const string YearViewsName = "YearViews";
        public const string DecadeViewsName = "DecadeViews";
        public const string CenturyViewsName = "CenturyViews";
    }
}
