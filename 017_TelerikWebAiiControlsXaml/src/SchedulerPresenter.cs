/*
 * Base wrapper for the scheduler's view presenters that works out which view is showing. Month
 * view is recognised when the first Grid found under the presenter is named "monthViewGrid".
 * Otherwise the view is read from the owning RadScheduler's view buttons, where the disabled
 * button marks the active view.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    /// <summary>
    /// Find an RadScheduler.SchedulerPresenter telerik control.
    /// </summary>
    public class SchedulerPresenter : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        #region Public Properties
        /// <summary>
        /// Determines if the RadScheduler is in Month View.
        /// </summary>
        public bool IsMonthView
        {
            // Calling Equals on the literal means a grid whose Name is null gives false rather
            // than an exception.
            get { return "monthViewGrid".Equals(Find.ByType<Grid>().Name); }
        }
        /// <summary>
        /// Determines the current View of the RadScheduler.
        /// </summary>
        public SchedulerViewType PresenterType
        {
            get
            {
                if (IsMonthView)
                {
                    return SchedulerViewType.Month;
                }
                var stack = Parent<RadScheduler>().ViewButtonsPanel;
                string currentView = null;
                foreach (FrameworkElement buttonElement in stack.Children)
                {
                    // The first disabled button wins. For example, if only "WeekBtn" is disabled,
                    // currentView becomes "WeekBtn" and Week is returned.
                    if (!buttonElement.CastAs<Button>().IsEnabled)
                    {
                        currentView = buttonElement.Name;
                        break;
                    }
                }
                switch (currentView)
                {
                    case "DayBtn":
                        return SchedulerViewType.Day;
                    case "WeekBtn":
                        return SchedulerViewType.Week;
                    case "TimelineBtn":
                        return SchedulerViewType.Timeline;
                }
                // This is reached when no button is disabled, leaving currentView null, or when
                // the disabled button has a name other than the three above.
                throw new InvalidOperationException("Unrecognized Scheduler view type!");
            }
        }
        #endregion
    }
}
