using System;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents RadCalendar's CalendarView.
    /// </summary>
    public class CalendarView : ItemsControl, ICalendarView
    {
        #region Fields

        /// <summary>
        /// Cached inner panel that every button and range call delegates to. It is set only in
        /// AssignReference, so those calls need a reference to have been assigned first.
        /// </summary>
        private CalendarPanel panel;

        #endregion

        #region Properties

        /// <summary>
        /// [Deprecated] Use .Text instead.
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string Title
        {
            get
            {
                return this.Text;
            }
        }

        /// <summary>
        /// Gets the Index of CalendarView. When CalendarView items are ordered in cluster.
        /// </summary>
        public int Index
        {
            get
            {
                return this.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets the CalendarView DisplayMode. Can be Month, Year, Decade or Century.
        /// </summary>
        public CalendarDisplayMode DisplayMode
        {
            get
            {
                // The mode comes from the name of the parent element, not from a property of the
                // view. A parent that is not a FrameworkElement makes the cast null and throws
                // here.
                switch ((this.GetParent() as FrameworkElement).Name)
                {
                    case "MonthViews":
                        return CalendarDisplayMode.Month;
                    case "YearViews":
                        return CalendarDisplayMode.Year;
                    case "DecadeViews":
                        return CalendarDisplayMode.Decade;
                    default:
                        // Any parent name other than the three listed, including an unrecognised
                        // one, is reported as Century.
                        return CalendarDisplayMode.Century;
                }
            }
        }

        #endregion

        /// <summary>
        /// Assigns a reference
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Looked up again on every reference assignment so the panel tracks the element that
            // is bound now.
            this.panel = Find.ByType<CalendarPanel>();
        }

        /// <summary>
        /// Perform click on button with specified content.
        /// </summary>
        /// <param name="buttonText">Content to be searched. Uses property Content for search.</param>
        public void ButtonClick(string buttonText)
        {
            // Occurrence 0 is the first button with matching content.
            ButtonClick(buttonText, 0);
        }

        /// <summary>
        /// Perform click on specified button.
        /// </summary>
        /// <param name="buttonText">Content to be searched. Uses property Content for search.</param>
        /// <param name="occurrence">Occurrence of this element.</param>
        public void ButtonClick(string buttonText, int occurrence)
        {
            this.panel.ButtonClick(buttonText, occurrence);
        }

        /// <summary>
        /// Perform selection with the specified number. Selects the specified range using .Click() method.
        /// </summary>
        /// <param name="firstDay">First day to start the range from.</param>
        /// <param name="lastDay">Last day to end the range.</param>
        public void SelectDayRange(string firstDay, string lastDay)
        {
            // Both ends use occurrence 0, i.e. the first matching day text for each.
            SelectDayRange(firstDay, 0, lastDay, 0);
        }

        /// <summary>
        /// Perform selection with the specified number. Selects the specified range using .Click() method.
        /// </summary>
        /// <param name="firstDay">First day to start the range from.</param>
        /// <param name="firstDayOccurrence">Occurrence of the first day.</param>
        /// <param name="lastDay">Last day to end the range.</param>
        /// <param name="lastDayOccurrence">Occurrence of the last day.</param>
        public void SelectDayRange(string firstDay, int firstDayOccurrence, string lastDay, int lastDayOccurrence)
        {
            this.panel.SelectDayRange(firstDay, firstDayOccurrence, lastDay, lastDayOccurrence);
        }

        /// <summary>
        /// Gets calendar button by searching for specified content and its occurrence.
        /// </summary>
        /// <param name="dateText">Content to be searched. Uses property Content for search.</param>
        /// <returns>CalendarButton</returns>
        public CalendarButton GetButton(string dateText)
        {
            // Occurrence 0 is the first button with matching content.
            return GetButton(dateText, 0);
        }

        /// <summary>
        /// Gets the button inside the calendar panel,
        /// </summary>
        /// <param name="buttonText">Content of the button.</param>
        /// <returns>Returns true if the calendar panel contains the button, otherwise returns false.</returns>
        public bool ContainsButton(string buttonText)
        {
            return this.panel.ContainsButton(buttonText);
        }

        /// <summary>
        /// Gets calendar button by searching for specified content and its occurrence.
        /// </summary>
        /// <param name="dateText">Content to be searched. Uses property Content for search.</param>
        /// <param name="occurrence">Occurrence of this element.</param>
        /// <returns>CalendarButton</returns>
        public CalendarButton GetButton(string dateText, int occurrence)
        {
            return this.panel.GetButton(dateText, occurrence);
        }
    }
}
