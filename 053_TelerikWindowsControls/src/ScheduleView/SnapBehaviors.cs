using System;
using System.Windows;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Provides a set of parameters which are of interest to the snap behavior algorithm.
    /// </summary>
    public class SnapData
    {
        /// <summary>
        /// Gets or sets the service provider for the schedulview that the time slot belongs to.
        /// </summary>
        /// <value>The service provider.</value>
        public IServiceProvider ServiceProvider { get; internal set; }

        /// <summary>
        /// Gets or sets the original slot data that we need to snap somewhere.
        /// </summary>
        /// <value>The original data.</value>
        public IDateSpan OriginalData { get; internal set; }

        public DateTime CursorDateTime { get; internal set; }
    }

    /// <summary>
    /// Defines a class which can be used to snap the occurence of appointments to a specified place.
    /// </summary>
    public abstract class SnapBehavior : Freezable, ISnapService
    {
        /// <summary>
        /// Snaps the start.
        /// </summary>
        /// <param name="snapData">The snap data.</param>
        /// <param name="timeToSnap">The time to snap.</param>
        /// <returns>The date to snap to.</returns>
        public abstract DateTime SnapStart(SnapData snapData, DateTime timeToSnap);

        /// <summary>
        /// Snaps the end.
        /// </summary>
        /// <param name="snapData">The snap data.</param>
        /// <param name="timeToSnap">The time to snap.</param>
        /// <returns>The date to snap to.</returns>
        public abstract DateTime SnapEnd(SnapData snapData, DateTime timeToSnap);
    }

    /// <summary>
    /// Defines a default behavior for snaping. This uses the positioning service to return the next date.
    /// </summary>
    public class DefaultSnapBehavior : SnapBehavior
    {
        /// <summary>
        /// Start snaps backward and end snaps forward through the positioning helper.
        /// </summary>
        public override DateTime SnapStart(SnapData snapData, DateTime timeToSnap)
        {
            return this.GetNextDateTime(snapData, timeToSnap, false);
        }

        public override DateTime SnapEnd(SnapData snapData, DateTime timeToSnap)
        {
            return this.GetNextDateTime(snapData, timeToSnap, true);
        }

        /// <summary>
        /// Freezable cloning and freezing need a new instance of the concrete type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new DefaultSnapBehavior();
        }

        /// <summary>
        /// Requires the snap data's service provider to supply a PositioningHelper.
        /// </summary>
        private static PositioningHelper GetPositioningService(SnapData snapData)
        {
            return snapData.ServiceProvider.GetService<PositioningHelper>();
        }

        private DateTime GetNextDateTime(SnapData snapData, DateTime timeToSnap, bool moveForward)
        {
            return GetPositioningService(snapData).GetNextDateTime(timeToSnap, moveForward);
        }
    }

    /// <summary>
    /// Defines a default behavior for snaping the occurence in the month view.
    /// </summary>
    public class MonthViewSnapBehavior : SnapBehavior
    {
        /// <summary>
        /// Keeps the original time of day and moves only the date. A start of day 3 at 14:30
        /// dropped on day 5 at 09:10 becomes day 5 at 14:30.
        /// </summary>
        public override DateTime SnapStart(SnapData snapData, DateTime timeToSnap)
        {
            TimeSpan offset = timeToSnap.Date - snapData.OriginalData.Start.Date;
            return snapData.OriginalData.Start.Add(offset);
        }

        public override DateTime SnapEnd(SnapData snapData, DateTime timeToSnap)
        {
            // An end at midnight closes the previous day, so that midnight is the boundary. Any
            // other end time rounds up to the next midnight.
            DateTime originalDate = snapData.OriginalData.End == snapData.OriginalData.End.Date ? snapData.OriginalData.End.Date : snapData.OriginalData.End.Date.AddDays(1);
            // An end of day 3 at 16:00 gives a boundary of day 4. Dropped on day 6, the offset is
            // day 7 minus day 4, three days, giving day 6 at 16:00.
            TimeSpan offset = timeToSnap.Date.AddDays(1) - originalDate;

            return snapData.OriginalData.End.Add(offset);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new MonthViewSnapBehavior();
        }
    }
}
