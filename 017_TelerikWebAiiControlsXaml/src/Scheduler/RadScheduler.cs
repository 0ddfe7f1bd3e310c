using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    /// <summary>
    /// Represents a RadScheduler for Silverlight control
    /// </summary>
    public class RadScheduler : Control
    {
        /// <summary>
        /// Initializes a new instance of the RadScheduler class.
        /// </summary>
        public RadScheduler()
        {
        }

        /// <summary>
        /// Returns the header text as displayed in the control.
        /// </summary>
        public string DateHeaderText
        {
            // The header text is the first TextBlock found in the navigation panel, so adding
            // another TextBlock ahead of the date display would change what this returns.
            get { return NavigationPanel.Find.ByType<TextBlock>().Text; }
        }

        /// <summary>
        /// Returns the presenter control that controls a scheduler's view.
        /// </summary>
        public SchedulerPresenter Presenter
        {
            get
            {
                return base.Find.ByName<SchedulerPresenter>("presenter");
            }
        }

        /// <summary>
        /// Gets the particular type of the view which is currently displayed by the scheduler presenter.
        /// </summary>
        public SchedulerViewType CurrentView
        {
            get
            {
                return Presenter.PresenterType;
            }
        }

        /// <summary>
        /// Returns the RadDatePicker inside the actual RadScheduler when viewed in the default scheduler style.
        /// </summary>
        public RadDatePicker NavigationDatePicker
        {
            get
            {
                return NavigationPanel.Find.ByName<RadDatePicker>("PART_navigationDatePicker");
            }
        }

        /// <summary>
        /// Gets the automation object that represents the panel that contains the 4 scheduler view type buttons.
        /// </summary>
        public StackPanel ViewButtonsPanel
        {
            get
            {
                // The view buttons panel is located by position as the first StackPanel after
                // PART_Header; reordering the template siblings breaks this lookup and
                // NavigationPanel.
                return Header.NextSibling<StackPanel>();
            }
        }

        /// <summary>
        /// Gets the automation object that represents the panel that contains the navigation Back/Forward buttons and the date display element.
        /// </summary>
        public StackPanel NavigationPanel
        {
            get
            {
                // The navigation panel is the second StackPanel after the header, one sibling past
                // ViewButtonsPanel.
                return Header.NextSibling<StackPanel>().NextSibling<StackPanel>();
            }
        }

        private Border Header
        {
            get
            {
                return Find.ByName<Border>("PART_Header");
            }
        }

        /// <summary>
        /// Navigates to the next item in relation to the current presenter.
        /// </summary>
        public void NavigateForward()
        {
            this.NavigationPanel.Find.ByName("Forward").User.Click();
            // Waiting for motion to stop lets the view transition finish before the tree is
            // refreshed; refreshing earlier can capture the old dates.
            this.Wait.ForNoMotion(500);
            // Refresh rebuilds the cached visual tree so later reads see the new period.
            this.Refresh();
        }

        /// <summary>
        /// Navigates to the previous item in relation to the current presenter.
        /// </summary>
        public void NavigateBack()
        {
            this.NavigationPanel.Find.ByName("Back").User.Click();
            this.Wait.ForNoMotion(500);
            this.Refresh();
        }

        /// <summary>
        /// Changes the scheduler's view type to the provided one, by clicking the respective button.
        /// </summary>
        /// <param name="type">The view type to switch to.</param>
        public void ChangeView(SchedulerViewType type)
        {
            // Values not listed in the switch fall back to index 0, which clicks the Day button.
            int columnIndex = 0;
            switch (type)
            {
                case SchedulerViewType.Day:
                    columnIndex = 0;
                    break;
                case SchedulerViewType.Week:
                    columnIndex = 1;
                    break;
                case SchedulerViewType.Month:
                    columnIndex = 2;
                    break;
                case SchedulerViewType.Timeline:
                    columnIndex = 3;
                    break;
            }

            // The button is chosen by its position in the panel, so the Day, Week, Month, Timeline
            // order of the children must match the indexes above.
            this.ViewButtonsPanel.Children[columnIndex].CastAs<Button>().User.Click();
            this.Refresh();
        }

        /// <summary>
        /// Opens the week which is currently set to the month row at the specified index.
        /// </summary>
        /// <param name="index">The index of the week row.</param>
        public void OpenMonthWeek(int index)
        {
            // The cast assumes the current presenter is a month presenter; call ChangeView to
            // Month first.
            Presenter.CastAs<SchedulerMonthPresenter>().OpenWeek(index);
            this.Refresh();
        }

        /// <summary>
        /// Opens the day which is currently set at specified day index.
        /// </summary>
        /// <param name="index">The index of the day.</param>
        public void OpenWeekDay(int index)
        {
            // The cast assumes the current presenter is a week presenter.
            Presenter.CastAs<SchedulerWeekPresenter>().OpenDay(index);
            this.Refresh();
        }

        /// <summary>
        /// Opens a month day.
        /// </summary>
        /// <param name="day">The day to open.</param>
        public void OpenMonthDay(int day)
        {
            // An occurrence of 0 selects the first match of the given day number in the month
            // grid.
            OpenMonthDay(day, 0);
        }

        /// <summary>
        /// Opens a month day at the specified first occurrence.
        /// </summary>
        /// <param name="day">The day to open.</param>
        /// <param name="occurrence">The first occurrence at which to open the day.</param>
        public void OpenMonthDay(int day, int occurrence)
        {
            // The occurrence tells apart day numbers that appear twice in the grid, such as a 30
            // from the previous month and one from the current month.
            Presenter.CastAs<SchedulerMonthPresenter>().OpenDay(day, occurrence);
            this.Refresh();
        }
    }
}
