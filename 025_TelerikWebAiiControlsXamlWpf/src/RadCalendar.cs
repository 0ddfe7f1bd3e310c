/*
 * Automates a calendar control: it reads the header title, selected dates and display mode, and
 * drives navigation and selection by clicking template parts found by name. The visible views grid
 * is the first child of the transition panel whose Visibility is Visible. Its name sets the
 * display mode and its children become the CalendarView list. That list is built lazily and cached
 * until AssignReference clears it. Every navigation and Select method calls Refresh after its
 * click so later reads see the new state, and each Select overload ends in one that indexes the
 * view list and clicks a button by text.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using Rectangle = ArtOfTest.WebAii.Silverlight.UI.Rectangle;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using StackPanel = ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel;
using Image = ArtOfTest.WebAii.Controls.Xaml.Wpf.Image;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using IFrameworkElement = ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement;
using IControl = ArtOfTest.WebAii.Controls.Xaml.IControl;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using Button = ArtOfTest.WebAii.Controls.Xaml.Wpf.Button;
using RepeatButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.RepeatButton;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadCalendar : Control , IRadCalendar
    {
        /// <summary>
        /// Null means the list has not been built for the current reference; AssignReference resets
        /// it to null.
        /// </summary>
        private IList<ICalendarView> calendarViewElements;

        public RadCalendar() : base()
        {
        }

        public string Title
        {
            get
            {
                IButton headerButton = this.HeaderButtonElement;
                // A missing header button gives an empty title rather than null.
                if (headerButton == null)
                {
                    return string.Empty;
                }
                
                return headerButton.Text;
            }
        }

        public DateTime? SelectedDate
        {
            get
            {
                // Casts the raw automation property value, so a null value comes back as a null
                // DateTime?.
                return (DateTime?)this.GetProperty(selectedDateProperty);
            }
        }

        public SelectedDatesCollection SelectedDates
        {
            get
            {
                return (SelectedDatesCollection) this.GetProperty(selectedDatesProperty);
            }
        }

        public IList<ICalendarView> CalendarViewElements
        {
            get
            {
                // Built on first read only. It is not rebuilt if the visible grid changes later,
                // and it stays as built until AssignReference clears it.
                if (calendarViewElements == null)
                {
                    calendarViewElements = new List<ICalendarView>();

                    FrameworkElement visibleViewsGrid = this.VisibleViewsGrid;

                    // With no visible grid the cached list stays empty rather than null.
                    if (visibleViewsGrid != null)
                    {
                        foreach (var viewCalendar  in visibleViewsGrid.Children)
                        {
                            // Each child of the visible grid is cast to CalendarView, so the list
                            // order follows the grid's child order.
                            calendarViewElements.Add(viewCalendar.CastAs<CalendarView>());
                        }
                    }
                }
                return calendarViewElements;
            }
        }

        public bool CanViewUp
        {
            // True exactly when the header button is enabled, which is the button ViewUp clicks.
            get { return this.HeaderButtonElement.IsEnabled; }
        }

        public CalendarDisplayMode DisplayMode
        {
            get 
            {
                // Uses the same name-to-mode mapping as CalendarView, but reads it from the
                // visible grid itself; any unlisted name counts as Century.
                switch (VisibleViewsGrid.Name)
                {
                    case "MonthViews":
                        return CalendarDisplayMode.Month;
                    case "YearViews":
                        return CalendarDisplayMode.Year;
                    case "DecadeViews":
                        return CalendarDisplayMode.Decade;
                    default:
                        return CalendarDisplayMode.Century;
                }
            }
        }

        /// <summary>
        /// Static descriptors shared by all instances that name the properties read through
        /// GetProperty.
        /// </summary>
        private static AutomationProperty selectedDateProperty = new AutomationProperty("SelectedDate", typeof(DateTime?));
        private static AutomationProperty selectedDatesProperty = new AutomationProperty("SelectedDates",
                                                                                         typeof(SelectedDatesCollection));

        public IButton HeaderButtonElement
        {
            get
            {
                // The header button is looked up by name inside the border named "Navigation", not
                // directly under the control.
                return this.Find.ByName<Border>("Navigation").Find.ByName<Button>("Header");
            }
        }

        public IRepeatButton MoveRightButtonElement
        {
            get
            {
                return this.Find.ByName<RepeatButton>("MoveRight");
            }
        }

        public IRepeatButton MoveLeftButtonElement
        {
            get
            {
                return this.Find.ByName<RepeatButton>("MoveLeft");
            }
        }

        private FrameworkElement TransitionPanel
        {
            get
            {
                return this.Find.ByName("TransitionPanel");
            }
        }

        private FrameworkElement VisibleViewsGrid
        {
            get
            {
                var transitionPanel = this.TransitionPanel;

                if (transitionPanel != null)
                {
                    // The first Visible child is returned. If there is no transition panel, or no
                    // child is visible, the result is null.
                    foreach (var element in transitionPanel.Children)
                    {
                        if (element.Visibility == Visibility.Visible)
                        {
                            return element;
                        }
                    }
                }
                return null;
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clearing the cache makes the next read of CalendarViewElements rebuild it against
            // the new reference.
            calendarViewElements = null;
        }

        public void ScrollLeft()
        {
            this.MoveLeftButtonElement.User.Click();
            // Refresh runs after the click so Title, DisplayMode and the views reflect the
            // scrolled state.
            this.Refresh();
        }

        public void ScrollRight()
        {
            this.MoveRightButtonElement.User.Click();
            this.Refresh();
        }

        public void ViewUp()
        {
            this.HeaderButtonElement.User.Click();
            this.Refresh();
        }

        public void SelectDay(string day)
        {
            // Uses view index 0 and occurrence 0, so SelectDay("15") becomes SelectDay(0, "15",
            // 0).
            this.SelectDay(0, day);
        }

        public void SelectDay(string day, int occurrence)
        {
            this.SelectDay(0, day, occurrence);
        }

        public void SelectDay(int monthViewIndex, string day)
        {
            this.SelectDay(monthViewIndex, day, 0);
        }

        public void SelectDay(int monthViewIndex, string day, int occurrence)
        {
            // Indexes the cached view list. An index past its end throws from the List indexer
            // before any click happens.
            this.CalendarViewElements[monthViewIndex].CastAs<CalendarView>().ButtonClick(day, occurrence);
            this.Refresh();
        }

        public void SelectDayRange(string firstDay, string lastDay)
        {
            this.SelectDayRange(0, firstDay, lastDay);
        }

        public void SelectDayRange(int monthViewIndex, string firstDay, string lastDay)
        {
            // Passes the day range to the chosen view, which uses occurrence 0 for both days.
            this.CalendarViewElements[monthViewIndex].CastAs<CalendarView>().SelectDayRange(firstDay, lastDay);
            this.Refresh();
        }

        public void SelectMonth(string month)
        {
            this.SelectMonth(0, month);
        }

        public void SelectMonth(int yearViewIndex, string month)
        {
            // Clicks the month text in the chosen view with occurrence 0. The same click path
            // serves years and decades below.
            this.CalendarViewElements[yearViewIndex].CastAs<CalendarView>().ButtonClick(month);
            this.Refresh();
        }

        public void SelectYear(string year)
        {
            this.SelectYear(0, year);
        }

        public void SelectYear(int decadeViewIndex, string year)
        {
            this.CalendarViewElements[decadeViewIndex].CastAs<CalendarView>().ButtonClick(year);
            this.Refresh();
        }

        public void SelectDecade(string decade)
        {
            this.SelectDecade(0, decade);
        }

        public void SelectDecade(int centuryViewIndex, string decade)
        {
            this.CalendarViewElements[centuryViewIndex].CastAs<CalendarView>().ButtonClick(decade);
            this.Refresh();
        }
    }
}
