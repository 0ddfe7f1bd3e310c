namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Represents a base class for defining the logic for navigating associated scheduleView
    /// </summary>
    public abstract class NavigationBehavior
    {
        /// <summary>
        /// When implemented, this method navigates to a new view range in the associated ScheduleView
        /// </summary>
        /// <param name="data"></param>
        /// <param name="directon"></param>
        public abstract void Navigate(NavigationData data, NavigationDirection directon);
    }
}
