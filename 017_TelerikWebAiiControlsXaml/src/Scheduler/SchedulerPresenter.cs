using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    /// <summary>
    /// Represents a scheduler presenter, that is a single child control of a RadScheduler, that visualizes a specific scheduler view type.
    /// </summary>
    public class SchedulerPresenter : Control
    {
        /// <summary>
        /// Gets a value indicating whether the current scheduler presenter is a RadSchedulerMonthPresenter.
        /// </summary>
        public bool IsMonthView
        {
            get
            {
                // Month view is recognised only by the name of the first Grid in the presenter,
                // not by the presenter's type.
                return "monthViewGrid".Equals(base.Find.ByType<Grid>().Name);
            }
        }

        /// <summary>
        /// Gets the type of the current SchedulerPresenter object
        /// </summary>
        public SchedulerViewType PresenterType
        {
            get
            {
                // Month is checked first because the disabled-button test below has no case for a
                // month button.
                if (this.IsMonthView)
                {
                    return SchedulerViewType.Month;
                }
                
                StackPanel viewButtons = base.Parent<RadScheduler>().ViewButtonsPanel;

                string disabledViewButtonName = null;
                // The active view's button is the disabled one, so the first disabled button names
                // the current view.
                foreach (FrameworkElement b in viewButtons.Children)
                {
                    if (!b.CastAs<Button>().IsEnabled)
                    {
                        disabledViewButtonName = b.Name;
                        break;
                    }
                }

                // If no button is disabled, the name stays null and reaches the default case,
                // which throws.
                switch (disabledViewButtonName)
                {
                    case "DayBtn":
                        return SchedulerViewType.Day;

                    case "WeekBtn":
                        return SchedulerViewType.Week;

                    case "TimelineBtn":
                        return SchedulerViewType.Timeline;

                    default:
                        throw new InvalidOperationException("Unrecognized Scheduler view type!");
                }
            }
        }
    }
}
