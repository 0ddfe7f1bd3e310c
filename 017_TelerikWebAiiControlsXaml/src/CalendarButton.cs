/*
 * Reads the state of one calendar button from the live control. Selection and current-view flags
 * come from automation properties, and the today and focus states come from whether named template
 * parts are visible. Its position among buttons with the same text comes from the parent
 * CalendarPanel.
 */
using System;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadCalendar.
    /// </summary>
    public class CalendarButton : ContentControl, ICalendarButton
    {
        #region Constructor

        public CalendarButton()
        {
        }

        #endregion // Constructor

        #region Public Methods

        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }
        }

        public bool IsFromCurrentView
        {
            get
            {
                return (bool)GetProperty(isFromCurrentViewProperty);
            }
        }

        /// <summary>
        /// Asks the parent CalendarPanel for every button showing the same text, in find order, and
        /// returns this button's position, matched by TagNameIndex. For example, if two buttons
        /// read "1" and this is the second found, the result is 1, which GetButton(text, 1)
        /// accepts. -1 means no button matched.
        /// </summary>
        public int TextOccurrence
        {
            get
            {
                var otherButtons = Parent<CalendarPanel>().GetButtons(Text);
                for (int i = 0; i < otherButtons.Count; i++)
                {
                    if (otherButtons[i].TagNameIndex == this.TagNameIndex)
                        return i;
                }
                return -1;
            }
        }

        public bool HasTodayBackground
        {
            get
            {
                return Find.ByName<Rectangle>("TodayVisual").Visibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Throws ArgumentException when the template has no "FocusVisual" border, so a false
        /// result always means the border exists but is not visible.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                Border focusVisual = Find.ByName<Border>("FocusVisual");
                if (focusVisual != null)
                {
                    return focusVisual.Visibility == Visibility.Visible;
                }
                throw new ArgumentException("Can not find the \"FocusVisual\" border in the button template");
                
            }
        }

        #endregion // Public Methods

        #region Private Methods

        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
        private static AutomationProperty isFromCurrentViewProperty = new AutomationProperty("IsFromCurrentView", typeof(bool));

        #endregion // Private Methods
    }

}
