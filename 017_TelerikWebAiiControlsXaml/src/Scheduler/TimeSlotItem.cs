using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    /// <summary>
    /// Represents a TimeSlotItem for Silverlight.
    /// </summary>
    public class TimeSlotItem : ListBoxItem
    {
        /// <summary>
        /// Initializes a new instance of the TimeSlotItem class.
        /// </summary>
        public TimeSlotItem()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this TimeSlotItem is displayed as part of a MonthView RadScheduler element.
        /// </summary>
        public bool IsInMonthView
        {
            // This throws or fails if the item has no SchedulerPresenter ancestor.
            get { return base.Parent<SchedulerPresenter>().IsMonthView; }
        }

        /// <summary>
        /// Gets the name of the day represented by this TimeSlotItem.
        /// </summary>
        public string DayName
        {
            get { return Header.Find.ByName<TextBlock>("DayName").Text; }
        }

        /// <summary>
        /// Gets the name of the month represented by this TimeSlotItem.
        /// </summary>
        public string MonthName
        {
            get { return Header.Find.ByName<TextBlock>("MonthName").Text; }
        }

        /// <summary>
        /// Gets the month and the day.
        /// </summary>
        public string MonthDay
        {
            get
            {
                // For example, MonthName "May" and DayName "5" give "May 5".
                return this.MonthName + " " + this.DayName;
            }
        }

        /// <summary>
        /// Gets the current visibility of the "Show more" button of the time slot.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility ShowMoreButtonVisibility
        {
            // The computed visibility is used because it takes the visibility of ancestors into
            // account, not only the button's own setting.
            get { return ShowMoreButton.ComputedVisibility; }
        }

        private Button ShowMoreButton
        {
            get { return Find.ByName("PART_ShowMoreButton").CastAs<Button>(); }
        }

        private RadButton Header
        {
            get { return Find.ByName<RadButton>("Header"); }
        }

        private Border ContentHost
        {
            get { return Find.ByName<Border>("PART_ContentHost"); }
        }

        /// <summary>
        /// Selects the current TimeSlotItem.
        /// </summary>
        public void Select()
        {
            // Clicking the content host rather than the header selects the slot without opening
            // the day.
            ContentHost.User.Click();
        }

        /// <summary>
        /// Clicks the Show More button of the current TimeSlotItem.
        /// </summary>
        public void ShowAllAppointments()
        {
            this.ShowMoreButton.User.Click();
        }

        /// <summary>
        /// Opens the day represented by the current TimeSlotItem.
        /// This method will result in "navigating" to Day view and displaying the the clicked time slot element header text.
        /// <para>For this method to work properly the RadScheduler.Presenter.PresenterType must be equal to SchedulerViewType.Timeline.</para>
        /// </summary>
        public void OpenDay()
        {
            // The header button click triggers navigation to Day view; in other views the header
            // may behave differently.
            this.Header.User.Click();
        }
    }
}
