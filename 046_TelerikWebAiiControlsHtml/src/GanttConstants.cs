/*
 * Provides the Gantt keys and the CSS class names for tasks, view buttons, the task table and the
 * tree list wrapper, plus an enum of the three views.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadGantt Constants

    public static class GanttConstants
    {
        #region Keys

        public const string GanttKey = "RadGantt";
        public const string TaskKey = "Task";

        #endregion

        #region Css Classes

        public const string CssGantt = "RadGantt RadGantt";

        // Task
        public const string CssTask = "rgtTask ";
        public const string CssTaskContent = "rgtTaskContent";
        public const string CssTaskWrapper = "rgtTaskWrap";

        // Buttons
        public const string CssGanttDayView = "rgtViewButton-day";
        /// <summary>
        /// The three view button classes share the rgtViewButton- prefix and end in day, week or
        /// month, matching the members of GanttViewNavigationType by name.
        /// </summary>
        public const string CssGanttWeekView = "rgtViewButton-week";
        public const string CssGanttMonthView = "rgtViewButton-month";

        // TasksTable
        public const string CssTasksTable = "rgtTasks";

        // TreeList
        public const string CssTreelistWrapper = "rgtTreelistWrapper";

        #endregion
    }

    #endregion

    #region enumeration types

    /// <summary>
    /// DayView is 0, WeekView is 1 and MonthView is 2.
    /// </summary>
    public enum GanttViewNavigationType
    {
        DayView,
        WeekView,
        MonthView
    }

    #endregion
}
