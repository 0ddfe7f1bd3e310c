namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines the location of the current time indicator. The indicator can be shown in whole area or in some of his parts
    /// </summary>
    public enum CurrentTimeIndicatorLocation
    {
        /// <summary>
        /// Show the CurrentTimeIndicator only in the TimeRulerArea
        /// </summary>
        TimeRulerArea,

        /// <summary>
        /// Show the CurrentTimeIndicator only in the AppointmentsVisualContainer
        /// </summary>
        AppointmentsArea,

        /// <summary>
        /// Show current time indicator in whole schedule view area
        /// </summary>
        WholeArea
    }

}
