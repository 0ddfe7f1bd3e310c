using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Control = ArtOfTest.WebAii.Silverlight.UI.Control;

namespace Telerik.WebAii.Controls.Xaml
{
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
    /// <summary>
    /// Find an RadScheduler telerik control.
    /// </summary>
    public class RadScheduler : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        #region Public Properties
        /// <summary>
        /// Returns the text of the date header in the navigation panel.
        /// </summary>
        public string DateHeaderText
        {
            // Takes the first TextBlock in the navigation panel as the date header.
            get { return NavigationPanel.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Text; }
        }
        /// <summary>
        /// Returns the Presenter for the RadScheduler.
        /// </summary>
        public SchedulerPresenter Presenter
        {
            get { return Find.ByName<SchedulerPresenter>("presenter"); }
        }
        /// <summary>
        /// Describes the currently selected view of the RadScheduler
        /// </summary>
        public SchedulerViewType CurrentView
        {
            get { return Presenter.PresenterType; }
        }
        /// <summary>
        /// Returns the RadDatePicker in the Forward/Back navigation panel.
        /// </summary>
        public RadDatePicker NavigationDatePicker
        {
            get { return NavigationPanel.Find.ByName<RadDatePicker>("PART_navigationDatePicker"); }
        }
        /// <summary>
        /// Returns the StackPanel containing the Day/Week/Month/Timeline buttons.
        /// </summary>
        public StackPanel ViewButtonsPanel
        {
            // Depends on sibling order: the view buttons panel follows the header, and the
            // navigation panel follows that.
            get { return Header.NextSibling<StackPanel>(); }
        }
        /// <summary>
        /// Returns the StackPanel containing the Forward/Back buttons above the Scheduler.
        /// </summary>
        public StackPanel NavigationPanel
        {
            get { return Header.NextSibling<StackPanel>().NextSibling<StackPanel>(); }
        }
        #endregion
        #region Private Properties
        
        private Border Header
        {
            get { return Find.ByName<Border>("PART_Header"); }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Clicks the Forward button.
        /// </summary>
        public void NavigateForward()
        {
            NavigationPanel.Find.ByName("Forward").User.Click();
            // Waits until the view stops moving for 500 ms so the refresh does not catch a
            // half-finished transition.
            Wait.ForNoMotion(500);
            Refresh();
        }
        /// <summary>
        /// Clicks the Back button.
        /// </summary>
        public void NavigateBack()
        {
            NavigationPanel.Find.ByName("Back").User.Click();
            Wait.ForNoMotion(500);
            Refresh();
        }
        /// <summary>
        /// Changes the view of the RadScheduler
        /// </summary>
        public void ChangeView(SchedulerViewType type)
        {
            // Button positions are fixed as Day 0, Week 1, Month 2, Timeline 3; an unlisted type
            // falls back to Day.
            int buttonIndex = 0;
            switch (type)
            {
                case SchedulerViewType.Day:
                    buttonIndex = 0;
                    break;
                case SchedulerViewType.Week:
                    buttonIndex = 1;
                    break;
                case SchedulerViewType.Month:
                    buttonIndex = 2;
                    break;
                case SchedulerViewType.Timeline:
                    buttonIndex = 3;
                    break;
            }
            var button = ViewButtonsPanel.Children[buttonIndex].CastAs<Button>();
            button.User.Click();
            Refresh();
        }
        #region Adapters To Presenters
        /// <summary>
        /// Adapter method to navigate to a week when the RadScheduler is in Month View.
        /// </summary>
        /// <param name="index">The index for header week buttons, for instance, second week is index 1</param>
        public void OpenMonthWeek(int index)
        {
            // CastAs changes the type used for lookups, so these adapters assume the scheduler is
            // already in the matching view.
            Presenter.CastAs<SchedulerMonthPresenter>().OpenWeek(index);
            Refresh();
        }
        /// <summary>
        /// Adapter method to navigate to a day when the RadScheduler is in Week View.
        /// </summary>
        /// <param name="index">The index for header day buttons, for instance, first day is index 0, second day is 1</param>
        public void OpenWeekDay(int index)
        {
            Presenter.CastAs<SchedulerWeekPresenter>().OpenDay(index);
            Refresh();
        }
        /// <summary>
        /// Adapter method to open the first Time Slot of a day when the RadScheduler is in month view.
        /// </summary>
        /// <param name="day">The day to select (ex selecting the 10th of September would send the number 10 to this method)</param>
        public void OpenMonthDay(int day)
        {
            OpenMonthDay(day, 0);
        }
        /// <summary>
        /// Adapter method to open an instance of Time Slot of a day when the RadScheduler is in month view.
        /// </summary>
        /// <param name="day">The day to select (ex selecting the 10th of September would send the number 10 to this method)</param>
        /// <param name="occurrence">The zero-based occurrence among the time slots showing the day number.</param>
        public void OpenMonthDay(int day, int occurrence)
        {
            Presenter.CastAs<SchedulerMonthPresenter>().OpenDay(day, occurrence);
            Refresh();
        }
        #endregion
        #endregion
    }
}
