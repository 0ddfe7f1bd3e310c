using ArtOfTest.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class contains helper methods useful when automating XAML controls.
    /// </summary>
    public static class XamlControlHelper
    {
        /// <summary>
        /// Sets the text in the control supporting a "Text" property. Use this method to simulate the user typing keystrokes by controling keyPressTime and simulateRealUser parameters, 
        /// or to simply set the text of the Text XAML property by settings simulateRealUser to false.
        /// </summary>
        /// <param name="xamlControl">A FrameworkElement supporting a Text property (TextBox, AutoCompleteBox etc.)</param>
        /// <param name="simulateRealUser">True to simulate the typing by the real end user. False to simply assign the Text property.</param>
        /// <param name="text">Text to set or type on the control.</param>
        /// <param name="keyPressTime">Used only if simulateRealUsers is true. Specifies the time to hold key for typing of key-down and key-up events sequence.</param>
        /// <param name="keyHoldTime">Used for editing keys (ie, Left, Right, Back etc.)</param>
        /// <param name="fireKeyEvents">Used only if simulateRealUsers is true. Indicates if key events should be fired to the browser.</param>
        /// <param name="clearCurrentText">Indicates whther the methods should clear text present in the control before setting the new text.</param>
        public static void SetText(ArtOfTest.WebAii.Silverlight.FrameworkElement xamlControl, 
            bool simulateRealUser, string text, int keyPressTime, int keyHoldTime, bool fireKeyEvents = false, bool clearCurrentText = true)
        {
            // Forwards to the shared overload with "Text" as the property that is read for its
            // current length and written when not simulating.
            SetText("Text", xamlControl, simulateRealUser, text, keyPressTime, keyHoldTime, fireKeyEvents, clearCurrentText);
        }

        /// <summary>
        /// Sets the text in the control supporting a "Password" property. Use this method to simulate the user typing keystrokes by controling keyPressTime and simulateRealUser parameters, 
        /// or to simply set the text of the Password XAML property by settings simulateRealUser to false.
        /// </summary>
        /// <param name="xamlControl">A FrameworkElement supporting a Password property.</param>
        /// <param name="simulateRealUser">True to simulate the typing by the real end user. False to simply assign the Text property.</param>
        /// <param name="text">Text to set or type on the control.</param>
        /// <param name="keyPressTime">Used only if simulateRealUsers is true. Specifies the time to hold key for typing of key-down and key-up events sequence.</param>
        /// <param name="keyHoldTime">Used for editing keys (ie, Left, Right, Back etc.)</param>
        public static void SetPassword(ArtOfTest.WebAii.Silverlight.FrameworkElement xamlControl,
            bool simulateRealUser, string text, int keyPressTime, int keyHoldTime)
        {
            // Uses the defaults, so no key events are fired to the browser and the current text is
            // always cleared first.
            SetText("Password", xamlControl, simulateRealUser, text, keyPressTime, keyHoldTime);
        }

        /// <summary>
        /// The propertyName is used only to read the current length and for the direct assignment.
        /// When simulating, the keystrokes go to whatever has focus after the click.
        /// </summary>
        private static void SetText(string propertyName, ArtOfTest.WebAii.Silverlight.FrameworkElement element,
            bool simulateRealUser, string text, int keyPressTime, int keyHoldTime, bool fireKeyEvents = false, bool clearCurrentText = true)
        {
            if (simulateRealUser)
            {
                // Clearing happens only on the simulated path. The direct assignment below
                // replaces the whole value anyway.
                if (clearCurrentText)
                {
                    //Select all
                    int currentTextLength = element.GetProperty<string>(propertyName).Length;
                    // On an empty control no click, End or Back is sent, so focus is not moved
                    // here before typing.
                    if (currentTextLength > 0)
                    {
                        // Runs before the click so that the click lands on the element and not on
                        // something covering it.
                        element.EnsureClickable();

                        //Clicking the control in order to focus it.
                        element.User.Click();

                        //Hitting the "End" key on the keyboard.
                        element.KeyPress(Keys.End, keyHoldTime, 50, 1);

                        //Hist the "Back" key enough times to remove text.
                        for (int i = 0; i < currentTextLength; i++)
                        {
                            // End moves the caret after the last character, so one Back per
                            // character empties the box. For example, "abc" has length 3 and gets
                            // three Back presses.
                            element.User.KeyPress(Keys.Back, keyHoldTime);
                        }
                    }
                }

                // The last argument is the inverse of fireKeyEvents, so the default false passes
                // true.
                element.User.TypeText(text, keyPressTime, keyHoldTime, true, !fireKeyEvents);
            }
            else
            {
                //skip clearing text
                element.SetProperty(propertyName, text);
            }
        }

        /// <summary>
        /// Presses a repeat button by mouse down and hold on the button.
        /// </summary>
        /// <param name="repeatButton">Repeat button element.</param>
        /// <param name="holdTime">Time to hold the button before mouse up.</param>
        public static void PressRepeatButton(ArtOfTest.WebAii.Silverlight.FrameworkElement repeatButton, int holdTime)
        {
            // A zero offset from AbsoluteCenter targets the exact centre of the button's screen
            // rectangle.
            Point offset = Mouse.CalculateOffset(repeatButton.GetScreenRectangle(),
                new Point(0, 0), OffsetReference.AbsoluteCenter);

            // Checked before the mouse goes down, so a failed check leaves no button held.
            repeatButton.ValidateMouseLocationIfNeeded(offset);

            // Down and up are sent separately so the button stays pressed and keeps repeating for
            // the whole hold.
            repeatButton.Application.Desktop.Mouse.Click(Core.MouseClickType.LeftDown,
                offset);

            // holdTime is in milliseconds and blocks the calling thread. Thread.Sleep throws for
            // negatives other than -1.
            Thread.Sleep(holdTime);

            // Released at the same offset as the press so the press and release hit the same
            // element.
            repeatButton.Application.Desktop.Mouse.Click(Core.MouseClickType.LeftUp, offset);
        }

        /// <summary>
        /// Sets a toggle button as checked or unchecked. Depending on the simulateRealUser parameter the method will either simulate the user clicking on the button or set the IsChecked property.
        /// </summary>
        /// <param name="button">A toggle button control.</param>
        /// <param name="simulateRealUser">True to simulate the user behavior. False to set IsChecked property.</param>
        /// <param name="toCheck">When simulating a real user this parameter is ignored. When false (to not simulate real user) True means checked and False means unchecked.</param>
        public static void CheckToggleButton(IToggleButton button, bool simulateRealUser, bool toCheck)
        {
            // A simulated click toggles the current state, so toCheck is not used on this path.
            if (simulateRealUser)
            {
                //If there is CheckIcon (i.e. like in CheckBox and RadioButton):
                //  Click at check icon location to prevent click on the label which might toggle the status again
                //Otherwise click the entire element:
                var checkIcon = button.CheckIcon;
                // Falls back to the whole element when there is no icon or it is not visible,
                // since a hidden icon cannot be clicked.
                if (checkIcon == null || checkIcon.ComputedVisibility != ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible)
                {
                    button.User.Click();
                }
                else
                {
                    checkIcon.User.Click();
                }
            }
            else
            {
                // Assigns directly, so the result is toCheck whatever the prior state was.
                button.IsChecked = toCheck;
            }
        }

        /// <summary>
        /// Sets the value for a slider.
        /// </summary>
        /// <param name="slider">Slider element.</param>
        /// <param name="value">Target value.</param>
        public static void SetSliderValue(ISlider slider, double value)
        {
            slider.Value = value;
        }

        /// <summary>
        /// Opens the drop down for combo box.
        /// </summary>
        /// <param name="combo">Combo box element.</param>
        /// <param name="simulateRealUser">True to simulate real user clicking on the combo.</param>
        public static void OpenComboBoxDropDown(IComboBox combo, bool simulateRealUser)
        {
            // A click toggles the drop-down, while the property assignment always leaves it open.
            if (simulateRealUser)
            {
                combo.User.Click();
            }
            else
            {
                combo.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Simulates user clicking on one of the navigation buttons to get to next or previous year or month view in the calendar.
        /// </summary>
        /// <param name="calendar">Calendar element.</param>
        /// <param name="direction">Calendar navigation direction to Next or Previous (to the corresponding calendar view as well).</param>
        /// <param name="nextButtonName">Name of the button to use when going to Next view (i.e. when element for one of the CalendarNavigationDirection is not found). Not localized, so its based of the "Next" value.</param>
        /// <param name="previousButtonName">Name of the button to use when going to Next view (i.e. when element for one of the CalendarNavigationDirection is not found). Not localized, so its based of the "Previous" value.</param>
        public static void NavigateCalendar(ICalendar calendar, CalendarNavigationDirection direction, string nextButtonName, string previousButtonName)
        {
            // Navigation depends on the template exposing these buttons. A null means the part was
            // not found.
            var button = direction == CalendarNavigationDirection.Next ? calendar.NextButton : calendar.PreviousButton;
            if (button == null)
            {
                // The error names the property a custom template must override for the requested
                // direction.
                string name = direction == CalendarNavigationDirection.Next ? nextButtonName : previousButtonName;
                throw new InvalidOperationException(string.Format("Unable to find the button to click on simulating the navigation! For custom control template please override the {0} property.", name));
            }

            button.User.Click();
            // Refreshed so that later reads see the new view rather than the one before the click.
            calendar.Refresh();
        }

        /// <summary>
        /// Sets the selected dates in calendar.
        /// </summary>
        /// <param name="calendar">Calendar element.</param>
        /// <param name="simulateRealUser">Indicates whether to simulate real click by mouse on the dates. This is not supported for the calendar popup in DatePicker control as the calendar closes after a pick.</param>
        /// <param name="dates">List of dates to select. When simulating real user this method supports only one date.</param>
        /// <param name="isInDatePicker">Indicates whether the calendar is in a date picker.</param>
        public static void SelectCalendarDates(ICalendar calendar, bool simulateRealUser, List<DateTime> dates, bool isInDatePicker)
        {
            // Only null is rejected. An empty list clears the selection on the direct path and
            // clicks nothing when simulating.
            if (dates == null)
            {
                throw new ArgumentNullException("No dates specified for selection!");
            }

            if (simulateRealUser)
            {
                if (dates.Count > 1 && isInDatePicker)
                {
                    throw new ArgumentException("Unable to simulate real clicks on more than one day in the calendar! A single click closes the DatePicker calendar popup.");
                }

                // The month view is needed only for clicking. The direct path works through
                // SelectedDates instead.
                var monthView = calendar.MonthViewElement;
                if (monthView == null)
                {
                    throw new InvalidOperationException("Unable to find the calendar month view! For custom control template please override the MonthViewElement property.");
                }

                foreach (var date in dates)
                {
                    ArtOfTest.WebAii.Silverlight.FrameworkElement dayElement = null;

                    int day = date.Day;
                    // Days are matched by their displayed number, so only the day part of each
                    // date is used. Month and year must already be showing.
                    var dayElements = monthView.Find.AllByTextContent(day.ToString());
                    // For example, day 3 takes the first match and day 15 takes the second.
                    if (dayElements.Count > 1)
                    {
                        //When the day is '1-7' there are two elements with the same text - one is the day and the other is the day of the week label (which is disabled and doesn't match the date).
                        //When day is above 7 the first element appears to be the day of the week element.
                        if (day <= 7)
                        {
                            dayElement = dayElements[0];
                        }
                        else
                        {
                            dayElement = dayElements[1];
                        }
                    }
                    else
                    {
                        //Pick first when only one day element matching the text
                        dayElement = dayElements[0];
                    }

                    // One click per date, in list order.
                    dayElement.User.Click();
                }
            }
            else
            {
                //Set the SelectedDates collection of the calendar to reflect the target dates.
                calendar.SelectedDates.InvokeMethod("Clear");
                // Clear followed by Add leaves exactly the given dates selected, in list order,
                // with duplicates passed through as they are.
                foreach (var date in dates)
                {
                    calendar.SelectedDates.InvokeMethod("Add", date);
                }

                //Calendar doesn't get closed automatically after a pick so close the date picker popup manually if needed
                if (isInDatePicker)
                {
                    // A calendar flagged as in a date picker must have an IDatePicker parent, or
                    // the call throws after the dates are already set.
                    IDatePicker diatePicker = calendar.Parent<IDatePicker>();
                    if (diatePicker != null)
                    {
                        diatePicker.IsDropDownOpen = false;
                    }
                    else
                    {
                        throw new ArgumentException("Unable to locate the parent DatePicker!");
                    }
                }
            }

            // Inside a date picker the popup has been closed, so the calendar is not refreshed.
            if (!isInDatePicker)
            {
                calendar.Refresh();
            }
        }

        /// <summary>
        /// Selects given month in calendar's year view by simulating user clicking on that element. Open the year view by calling ZoomCalendarOut before calling this method.
        /// </summary>
        /// <param name="calendar">Calendar element. The year view should be opened by calling ZoomCalendarOut first.</param>
        /// <param name="month">Target month.</param>
        public static void SelectCalendarMonth(ICalendar calendar, int month)
        {
            var yearView = calendar.YearViewElement;
            if (yearView == null)
            {
                throw new InvalidOperationException("Unable to find the calendar year view! For custom control template please override the YearViewElement property.");
            }

            // The month number is turned into its abbreviated name, which must match the text
            // shown in the year view.
            string abbrName = DateTimeFormatHelper.IntToAbbrMonthName(month);
            var monthElement = FindElementByText(yearView, abbrName);
            if (monthElement == null)
            {
                // The message shows the month number rather than the abbreviated name that was
                // searched for.
                throw new ArgumentException(string.Format("Unable to find the calendar element matching the '{0}' month.", month));
            }

            monthElement.User.Click();
            calendar.Refresh();
        }

        /// <summary>
        /// Selects given year in calendar's year view by simulating user clicking on that element. Open the year view by calling ZoomCalendarOut before calling this method.
        /// </summary>
        /// <param name="calendar">Calendar element. The year view should be opened by calling ZoomCalendarOut first.</param>
        /// <param name="year">Target year.</param>
        public static void SelectCalendarYear(ICalendar calendar, int year)
        {
            var yearView = calendar.YearViewElement;
            if (yearView == null)
            {
                throw new InvalidOperationException("Unable to find the calendar year view! For custom control template please override the YearViewElement property.");
            }

            // The year is matched by its plain ToString text, so it must be displayed with the
            // same digits.
            var yearElement = FindElementByText(yearView, year.ToString());
            if (yearElement == null)
            {
                throw new ArgumentException(string.Format("Unable to find the calendar element matching the '{0}' year.", year));
            }

            yearElement.User.Click();
            calendar.Refresh();
        }

        /// <summary>
        /// Zooms the calendar one view out by simulating user clicking on the header view button. Header view button name is not localized.
        /// </summary>
        /// <param name="calendar">Calendar element.</param>
        public static void ZoomCalendarOut(ICalendar calendar)
        {
            // Each click on the header zooms out one level, so reaching the year view may need
            // more than one call.
            ArtOfTest.WebAii.Silverlight.FrameworkElement hb = calendar.HeaderButton;
            if (hb == null)
            {
                throw new InvalidOperationException("Unable to find the calendar header button! For custom control template please override the HeaderButton property.");
            }

            hb.User.Click();
            calendar.Refresh();
        }

        /// <summary>
        /// Opens the drop down calendar popup for the DatePicker contol.
        /// </summary>
        /// <param name="picker">Date picker element.</param>
        /// <param name="simulateRealUser">True to simulate real user clicking on the toggle button bound to the popup. False to set the IsDropDownOpen to True.</param>
        public static void OpenDatePickerCalendarPopup(IDatePicker picker, bool simulateRealUser)
        {
            if (simulateRealUser)
            {
                // When the toggle button is missing, the simulated path does nothing and does not
                // throw.
                var popupButton = picker.TogglePopupButton;
                if (popupButton != null)
                {
                    popupButton.User.Click();
                }
            }
            else
            {
                picker.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Sets the date text for the DatePicker control. Text can be set as real typing or by setting the Text property
        /// depending on the simulateRealUser and by controling keyPressTime and keyHoldTime.
        /// </summary>
        /// <param name="picker">Date picker element.</param>
        /// <param name="simulateRealUser">True to simulate real user typing the text. False to set Text property.</param>
        /// <param name="text">Text to set.</param>
        /// <param name="keyPressTime">Used only if simulateRealUsers is true. Specifies the time to hold key for typing of key-down and key-up events sequence.</param>
        /// <param name="keyHoldTime">Used for editing keys (ie, Left, Right, Back etc.)</param>
        public static void SetDatePickerText(IDatePicker picker, bool simulateRealUser, string text, int keyPressTime, int keyHoldTime)
        {
            // The text box is required in both modes because both write its Text.
            var pickerTextBox = picker.PickerTextBox;
            if (pickerTextBox == null)
            {
                throw new InvalidOperationException("Unable to find date picker text box to type to!");
            }

            if (simulateRealUser)
            {
                //explicitly clear the text because TextBox automation algorithm might not handle the case when there is pre-existing text that is 
                //longer than the new text (toggling of 6 to 12 day/month part renders 12 and auto moving to year part, if you type 26 by two key presses in 6 format text box 
                //will get to 212626 in real typing which is not correct).
                pickerTextBox.SetProperty("Text", string.Empty);

                //raiseEvents to simulate textbox input updating textinBox.Text property. Click might be invalid if there are other popup windows (i.e. calendar popup) present over the textbox
                pickerTextBox.User.TypeText(text, keyPressTime, keyHoldTime, true, true);
            }
            else
            {
                //Just set the picker text box Text property
                pickerTextBox.SetProperty("Text", text);
            }
        }

        /// <summary>
        /// Finds an element by its name.
        /// </summary>
        /// <param name="root">Root element to find from.</param>
        /// <param name="name">Name of the element to find.</param>
        /// <returns></returns>
        public static ArtOfTest.WebAii.Silverlight.FrameworkElement FindElementByName(ArtOfTest.WebAii.Silverlight.FrameworkElement root, string name)
        {
            // Returns null when nothing visible matches, because of the strategy set in
            // FindElement.
            return FindElement(root, name, FindMethod.ByName);
        }

        /// <summary>
        /// Finds an element by its type.
        /// </summary>
        /// <param name="root">Root element to find from.</param>
        /// <param name="type">Type of the element to find.</param>
        /// <returns></returns>
        public static ArtOfTest.WebAii.Silverlight.FrameworkElement FindElementByType(ArtOfTest.WebAii.Silverlight.FrameworkElement root, string type)
        {
            return FindElement(root, type, FindMethod.ByType);
        }

        /// <summary>
        /// Finds an element by its content, i.e. text "contained" in it.
        /// </summary>
        /// <param name="root">Root element to find from.</param>
        /// <param name="text">Text to look for.</param>
        /// <returns></returns>
        public static ArtOfTest.WebAii.Silverlight.FrameworkElement FindElementByText(ArtOfTest.WebAii.Silverlight.FrameworkElement root, string text)
        {
            return FindElement(root, text, FindMethod.ByText);
        }

        /// <summary>
        /// Switches the root's find strategy temporarily so that a missing or hidden element gives
        /// null. Callers test for null instead of catching.
        /// </summary>
        private static ArtOfTest.WebAii.Silverlight.FrameworkElement FindElement(ArtOfTest.WebAii.Silverlight.FrameworkElement root, string value, FindMethod method)
        {
            var originalStrategy = root.Find.Strategy;
            root.Find.Strategy = ArtOfTest.WebAii.Silverlight.FindStrategy.WhenNotVisibleReturnNull;

            ArtOfTest.WebAii.Silverlight.FrameworkElement element = null;

            switch (method)
            {
                case FindMethod.ByName:
                    element = root.Find.ByName(value);
                    break;
                case FindMethod.ByType:
                    element = root.Find.ByType(value);
                    break;
                case FindMethod.ByText:
                    element = root.Find.ByTextContent(value);
                    break;
                default:
                    // Reached only for a FindMethod value with no case above.
                    throw new InvalidOperationException("Unhandled find method: " + method.ToString());
            }

            // Restores the caller's strategy so later finds on the same root behave as before. It
            // is not restored if a find throws.
            root.Find.Strategy = originalStrategy;

            return element;
        }
    }
}
