/*
 * Finds calendar buttons by their displayed text and drives them with real mouse input. A text
 * lookup returns every matching button in find order, so an occurrence index picks among
 * duplicates, and GetButton checks that index before use. Clicks refresh the panel afterwards,
 * while the range drag leaves refreshing to its caller.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using System.Drawing;
using Point = System.Drawing.Point;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadCalendar.
    /// </summary>
    public class CalendarPanel : RadUniformGrid
    {
        #region Constructor

        public CalendarPanel()
        {
        }

        #endregion // Constructor

        #region Public Methods

        public void ButtonClick(string buttonText, int occurrence)
        {
            GetButton(buttonText, occurrence).User.Click();
            Refresh();
        }

        public void SelectDayRange(string firstDay, string lastDay)
        {
            SelectDayRange(firstDay, 0, lastDay, 0);            
        }

        /// <summary>
        /// Drags the desktop mouse from the screen-space centre of the first button to the centre
        /// of the last. Either lookup throws before any mouse action when its text or occurrence is
        /// missing.
        /// </summary>
        public void SelectDayRange(string firstDay, int firstDayOccurrence, string lastDay, int lastDayOccurrence)
        {
            Point start = UserInteractionHelper.GetCenterPoint(GetButton(firstDay, firstDayOccurrence).GetScreenRectangle());
            Point end = UserInteractionHelper.GetCenterPoint(GetButton(lastDay, lastDayOccurrence).GetScreenRectangle());
            this.Application.Desktop.Mouse.DragDrop(start, end);
        }

        public CalendarButton GetButton(string dateText)
        {
            return GetButton(dateText, 0);
        }

        /// <summary>
        /// Occurrence is zero-based. With three buttons reading "1", index 2 returns the third and
        /// index 3 throws ArgumentOutOfRangeException; no match at all throws ArgumentException
        /// instead.
        /// </summary>
        public CalendarButton GetButton(string buttonText, int occurrenceIndex)
        {
            IList<CalendarButton> buttons = GetButtons(buttonText);
            if (buttons.Count == 0)
            {
                throw new ArgumentException("Cannot locate button with text '" + buttonText + "'!");
            }
            else
            {
                int count = buttons.Count;
                if (count <= occurrenceIndex)
                {
                    throw new ArgumentOutOfRangeException("The passed occurence index '"
                        + occurrenceIndex.ToString() + "' is out of range of the button count '"
                        + count.ToString() + "'!");
                }
            }

            return buttons[occurrenceIndex];
        }

        /// <summary>
        /// Counts every element whose text content matches, whether or not it is a TextBlock inside
        /// a button, so its answer can differ from GetButtons, which keeps only TextBlocks.
        /// </summary>
        public bool ContainsButton(string buttonText)
        {
            return Find.AllByTextContent(buttonText).Count > 0;
        }

        public IList<CalendarButton> GetButtons(string buttonText)
        {
            return GetButtons(this.Find.AllByTextContent(buttonText));
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Keeps only matches that cast to TextBlock and maps each to its enclosing CalendarButton.
        /// Find order is preserved, and that order is what occurrence indexes count in.
        /// </summary>
        private static IList<CalendarButton> GetButtons(IList<FrameworkElement> textBlocks)
        {
            IList<CalendarButton> buttons = new List<CalendarButton>();

            foreach (FrameworkElement el in textBlocks)
            {
                var tb = el.CastAs<TextBlock>();
                if (tb != null)
                {
                    buttons.Add(tb.Parent<CalendarButton>());
                }
            }
            return buttons;
        }

        #endregion // Private Methods
    }
}
