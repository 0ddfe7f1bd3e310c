/*
 * Drives RadCalendar by locating template parts by name: the navigation header, the move-left and
 * move-right repeat buttons, and the TransitionPanel, whose first visible child holds the views
 * for the current display mode. Selection methods pick a view by index, cast it to CalendarView,
 * click a button by its text and then refresh. The view lists are cached on first read and cleared
 * when AssignReference assigns a new automation reference. DisplayMode is derived from the name of
 * the visible views grid.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadCalendar.
    /// </summary>
    public class RadCalendar : Control, IRadCalendar
    {
        #region Constructor

        public RadCalendar()
        {
        }

        #endregion // Constructor


        #region Public Methods

        public string Title
        {
            get
            {                
                // Returns an empty string rather than null when the "Header" button cannot be
                // found.
                return HeaderButtonElement != null ? HeaderButtonElement.Text : string.Empty;
            }
        }

        public DateTime? SelectedDate
        {
            get
            {
                return (DateTime?)GetProperty(selectedDateProperty);
            }
        }

        public SelectedDatesCollection SelectedDates
        {
            get
            {
                return (SelectedDatesCollection)GetProperty(selectedDatesProperty);
            }
        }

        public IList<ICalendarView> CalendarViewElements
        {
            get
            {
                // Filled once from the views visible at first read and then reused. The list is
                // rebuilt only after AssignReference clears the field.
                if (calendarViewElements == null)
                {
                    calendarViewElements = new List<ICalendarView>();

                    // With no visible views grid, the cached list stays empty and is reused empty
                    // as well.
                    if (VisibleViewsGrid != null)
                    {
                        foreach (var item in VisibleViewsGrid.Children)
                        {
                            calendarViewElements.Add(item.CastAs<CalendarView>());
                        }
                    }
                }
                return calendarViewElements;
            }
        }

        [Obsolete("The property is deprecated. Please use .ItemElements instead.")]
        public IList<CalendarView> CalendarViews
        {
            get
            {
                if (calendarViews == null)
                {
                    calendarViews = new List<CalendarView>();

                    if (VisibleViewsGrid != null)
                    {
                        foreach (var item in VisibleViewsGrid.Children)
                        {
                            calendarViews.Add(item.CastAs<CalendarView>());
                        }
                    }
                }
                return calendarViews;
            }
        }

        /// <summary>
        /// True when the header button is enabled; ViewUp clicks this same button.
        /// </summary>
        public bool CanViewUp
        {
            get
            {
                return HeaderButtonElement.IsEnabled;
            }
        }

        public CalendarDisplayMode DisplayMode
        {
            get
            {
                // For example, a visible grid named "YearViews" gives Year. Any name outside the
                // three listed falls through to Century.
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

        public IButton HeaderButtonElement
        {
            get
            {
                return Find.ByName<Border>("Navigation").Find.ByName<Button>("Header");
            }
        }

        [Obsolete("The property is deprecated. Please use HeaderButtonElement instead.")]
        public Button HeaderButton
        {
            get
            {
                return Find.ByName<Border>("Navigation").Find.ByName<Button>("Header");
            }
        }

        public IRepeatButton MoveRightButtonElement
        {
            get
            {
                return Find.ByName<RepeatButton>("MoveRight");
            }
        }

        public IRepeatButton MoveLeftButtonElement
        {
            get
            {
                return Find.ByName<RepeatButton>("MoveLeft");
            }
        }

        [Obsolete("The property is deprecated. Please use MoveLeftButtonElement instead.")]
        public RepeatButton MoveLeftButton
        {
            get
            {
                return Find.ByName<RepeatButton>("MoveLeft");
            }
        }

        [Obsolete("The property is deprecated. Please use MoveRightButtonElement instead.")]
        public RepeatButton MoveRightButton
        {
            get
            {
                return Find.ByName<RepeatButton>("MoveRight");
            }
        }

        /// <summary>
        /// Resets both caches so the next read rebuilds the view lists against the new reference.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            this.calendarViews = null;
            this.calendarViewElements = null;
        }

        /// <summary>
        /// Refreshes after the click so later reads see the tree after navigation.
        /// </summary>
        public void ScrollLeft()
        {
            MoveLeftButtonElement.User.Click();
            Refresh();
        }

        public void ScrollRight()
        {
            MoveRightButtonElement.User.Click();
            Refresh();
        }

        public void ViewUp()
        {
            HeaderButtonElement.User.Click();
            Refresh();
        }

        public void SelectDay(string day)
        {
            SelectDay(0, day);
        }

        public void SelectDay(string day, int occurrence)
        {
            SelectDay(0, day, occurrence);            
        }

        public void SelectDay(int monthViewIndex, string day)
        {
            SelectDay(monthViewIndex, day, 0);
        }

        /// <summary>
        /// Index 0 is the first visible view. An index past the cached list's count throws
        /// ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public void SelectDay(int monthViewIndex, string day, int occurrence)
        {
            CalendarViewElements[monthViewIndex].CastAs<CalendarView>().ButtonClick(day, occurrence);
            Refresh();
        }

        public void SelectDayRange(string firstDay, string lastDay)
        {
            SelectDayRange(0, firstDay, lastDay);
        }

        public void SelectDayRange(int monthViewIndex, string firstDay, string lastDay)
        {
            // Both days must be in the same view, since one CalendarView handles the drag.
            CalendarViewElements[monthViewIndex].CastAs<CalendarView>().SelectDayRange(firstDay, lastDay);
            Refresh();
        }

        public void SelectMonth(string month)
        {
            SelectMonth(0, month);
        }

        public void SelectMonth(int yearViewIndex, string month)
        {
            // Month, year and decade selection pass only the button text, unlike SelectDay, which
            // also passes an occurrence.
            CalendarViewElements[yearViewIndex].CastAs<CalendarView>().ButtonClick(month);
            Refresh();
        }

        public void SelectYear(string year)
        {
            SelectYear(0, year);
        }

        public void SelectYear(int decadeViewIndex, string year)
        {
            CalendarViewElements[decadeViewIndex].CastAs<CalendarView>().ButtonClick(year);
            Refresh();
        }

        public void SelectDecade(string decade)
        {
            SelectDecade(0, decade);
        }

        public void SelectDecade(int centuryViewIndex, string decade)
        {
            CalendarViewElements[centuryViewIndex].CastAs<CalendarView>().ButtonClick(decade);
            Refresh();
        }

        #endregion // Public Methods

        #region Private Methods

        FrameworkElement TransitionPanel
        {
            get
            {
                return Find.ByName("TransitionPanel");
            }
        }

        /// <summary>
        /// Returns the first visible child of TransitionPanel in child order, or null when the
        /// panel is missing or no child is visible.
        /// </summary>
        FrameworkElement VisibleViewsGrid
        {
            get
            {
                var transitionsPanel = TransitionPanel;
                if (transitionsPanel != null)
                {
                    foreach (FrameworkElement view in transitionsPanel.Children)
                    {
                        if (view.Visibility == Visibility.Visible)
                        {
                            return view;
                        }
                    }
                }
                return null;
            }
        }

        #endregion // Private Methods

        #region Private Fields

        private static AutomationProperty selectedDateProperty = new AutomationProperty("SelectedDate", typeof(DateTime?));
        private static AutomationProperty selectedDatesProperty = new AutomationProperty("SelectedDates", typeof(SelectedDatesCollection));
        /// <summary>
        /// Backs the deprecated CalendarViews. It is kept apart from calendarViewElements because
        /// it is typed as the concrete CalendarView.
        /// </summary>
        private IList<CalendarView> calendarViews;
        private IList<ICalendarView> calendarViewElements;

        #endregion // Private Fields
    }

}
