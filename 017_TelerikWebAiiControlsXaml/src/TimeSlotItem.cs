using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
    /// <summary>
    /// Find an RadScheduler.TimeSlotItem telerik control.
    /// </summary>
    public class TimeSlotItem : ArtOfTest.WebAii.Silverlight.UI.ListBoxItem
    {
        #region Public Properties
        /// <summary>
        /// Refers to whether the RadScheduler that owns this TimeSlotItem is in Month View.
        /// </summary>
        public bool IsInMonthView
        {
            // Asks the enclosing presenter, so it only works while the slot sits inside one.
            get { return Parent<SchedulerPresenter>().IsMonthView; }
        }
        /// <summary>
        /// Returns the name of the day of the week represented by the TimeSlotItem.
        /// </summary>
        public string DayName
        {
            get { return Header.Find.ByName<TextBlock>("DayName").Text; }
        }
        /// <summary>
        /// Returns the name of the Month of the TimeSlotItem, typically only visible when in Month View.
        /// </summary>
        public string MonthName
        {
            get { return Header.Find.ByName<TextBlock>("MonthName").Text; }
        }
        /// <summary>
        /// Returns the composed Month and Day, i.e., "August 6", typically only visible when in Month View.
        /// </summary>
        public string MonthDay
        {
            // Joins month name, a space and the day text, giving "August 6" when the two blocks
            // read "August" and "6".
            get { return MonthName + ' ' + DayName; }
        }
        /// <summary>
        /// Returns the visibility of the Show More Button below Time Slots that can not display all their appointments
        /// </summary>
        public Visibility ShowMoreButtonVisibility
        {
            // Computed visibility, so a hidden ancestor also makes the button count as hidden.
            get { return ShowMoreButton.ComputedVisibility; }
        }
        #endregion
        #region Private Properties
        private Button ShowMoreButton
        {
            get { return Find.ByName("PART_ShowMoreButton").CastAs<Button>(); }
        }
        private Telerik.WebAii.Controls.Xaml.RadButton Header
        {
            get { return Find.ByName<RadButton>("Header"); }
        }
        private Border ContentHost
        {
            get { return Find.ByName<Border>("PART_ContentHost"); }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Clicks on the TimeSlot, selecting it.
        /// </summary>
        public void Select()
        {
            // Clicks the content area rather than the header, selecting the slot without opening
            // its day.
            ContentHost.User.Click();
        }
        /// <summary>
        /// Clicks on the Show More Button
        /// </summary>
        public void ShowAllAppointments()
        {
            ShowMoreButton.User.Click();
        }
        /// <summary>
        /// Opens a specific day in Day View when in Month View (Clicks the button representing the day name at top).
        /// </summary>
        public void OpenDay()
        {
            Header.User.Click();
        }
        #endregion
    }
}
