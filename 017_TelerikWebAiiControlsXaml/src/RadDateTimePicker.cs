using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the RadDateTimePicker control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class RadDateTimePicker : ArtOfTest.WebAii.Silverlight.UI.Control, IRadDateTimePicker
    {
        public RadDateTimePicker() : base()
        { }

        /// <summary>
        /// Gets the text of the DateTimePicker.
        /// </summary>
        public override string Text
        {
            // Cast to the text box wrapper so its own Text is returned rather than the picker's
            // base Text.
            get { return this.TextBoxElement.CastAs<RadWatermarkTextBox>().Text; }
        }

        /// <summary>
        /// Gets the selected value of the DateTimePicker.
        /// </summary>
        public Nullable<DateTime> SelectedValue
        {
            get
            {
                return (Nullable<DateTime>)GetProperty(RadDateTimePicker.selectedValueProperty);
            }
        }

        /// <summary>
        /// Gets the culture of the DateTimePicker.
        /// </summary>
        public string Culture
        {
            get
            {
                return (string)GetProperty(RadDateTimePicker.cultureProperty);
            }
        }

        /// <summary>
        /// Gets a value indicating if the DateTimePicker is in a read only state.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)GetProperty(RadDateTimePicker.isReadOnlyProperty);
            }
        }

        /// <summary>
        /// Gets a value indicating if the DateTimePicker tooltip is enabled.
        /// </summary>
        public bool IsTooltipEnabled
        {
            get
            {
                return (bool)GetProperty(RadDateTimePicker.isToolTipEnabledProperty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the dropdown popup is open.
        /// </summary>
        public bool IsDropDownOpen
        {
            get
            {
                // Checks for null first, so a missing popup reads as closed instead of throwing.
                return DateTimePickerPopup != null && DateTimePickerPopup.IsOpen;
            }
        }

        /// <summary>
        /// Gets the calendar of the DateTimePicker.
        /// </summary>
        public RadCalendar Calendar
        {
            get
            {
                if (IsDropDownOpen)
                {
                    // Null when the popup has no calendar, for example when only a time is being
                    // picked.
                    return this.DateTimePickerPopup
                        ?.Find.ByType<RadCalendar>();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the clock of the DateTimePicker.
        /// </summary>
        public DateTimePickerClock Clock
        {
            get
            {
                if (IsDropDownOpen)
                {
                    // Null when the popup has no clock, for example in date-only mode.
                    return this.DateTimePickerPopup
                        ?.Find.ByType<DateTimePickerClock>();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Allows you to perform automation on the visual parts of the RadWatermarkTextBox constituent of RadDateTimePicker.
        /// </summary>
        public FrameworkElement TextBoxElement
        {
            get
            {
                return Find.ByName<RadWatermarkTextBox>("PART_DateTimeInput");
            }
        }

        /// <summary>
        /// Gets the Today button of the DateTimePicker.
        /// </summary>
        public IRadButton TodayButton
        {
            get
            {
                // Unlike Calendar, this does not check that the popup is open; it gives null when
                // no TodayButton is found.
                return this.DateTimePickerPopup.Find
                    .AllByName<RadButton>("TodayButton")
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the text of the DateTimePicker.
        /// </summary>
        [Obsolete("The property is deprecated. Please use .TextBoxElement instead.")]
        public RadWatermarkTextBox TextBox
        {
            get { return Find.ByName<RadWatermarkTextBox>("PART_DateTimeInput"); }
        }

        private static AutomationProperty selectedValueProperty = new AutomationProperty("SelectedValue", typeof(Nullable<DateTime>));
        private static AutomationProperty isReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
        private static AutomationProperty isToolTipEnabledProperty = new AutomationProperty("IsTooltipEnabled", typeof(bool));
        private static AutomationProperty cultureProperty = new AutomationProperty("Culture", typeof(string));

        private Popup DateTimePickerPopup
        {
            get
            {
                // The named element DropDownPopup is searched again for an inner Popup, and it is
                // that inner one whose IsOpen is read.
                return this.Find.ByName<Popup>("DropDownPopup")
                    .Find.ByType<Popup>();
            }
        }

        private RadDropDownButton TogglePopupButton
        {
            get
            {
                return this.Find.ByName<RadDropDownButton>("PART_DropDownButton");
            }
        }

        /// <summary>
        /// Open the pop-up of the DateTimePicker.
        /// </summary>
        public void TogglePopup()
        {
            // Clicking toggles the popup, so this can close it as well as open it.
            this.TogglePopupButton.User.Click();
            // Waits for the popup to stop moving for 200 ms; the wait applies whether the popup is
            // opening or closing.
            this.WaitPopupToClose(200);
            // Refreshes the tree so that Calendar and Clock see the new popup content.
            this.Refresh();
        }

        /// <summary>
        /// Select date from the calendar of the DateTimePicker.
        /// </summary>
        /// <param name="buttonText">The text of the button representing the day item in the calendar.</param>
        public void SelectDate(string buttonText)
        {
            var calendar = this.Calendar;

            if (calendar == null)
            {
                // Only a null calendar is checked here; an empty CalendarViewElements would fail
                // on the next line instead.
                throw new InvalidOperationException("DateTimePicker popup is not open or InputMode is TimePicker!");
            }

            // Clicks in the first calendar view only, so a day not shown in that view cannot be
            // selected.
            calendar.CalendarViewElements[0].ButtonClick(buttonText);
            this.WaitPopupToClose(200);
        }

        /// <summary>
        /// Waits for the popup of the DateTimePicker to close.
        /// </summary>
        /// <param name="checkDuration">The time for checking stillness on the popup element.</param>
        public void WaitPopupToClose(int checkDuration)
        {
            // Waits for the popup element to stay still for checkDuration milliseconds, then
            // refreshes the tree.
            this.DateTimePickerPopup.Wait.ForNoMotion(checkDuration);
            this.Refresh();
        }
        
        /// <summary>
        /// Performs text typing on the DateTimePicker.
        /// </summary>
        /// <param name="text">The text to type.</param>
        public void TypeText(string text)
        {
            // Double-click selects the existing text so that typing replaces it.
            this.TextBoxElement.User.Click(MouseClickType.LeftDoubleClick);
            // 50 ms between key presses.
            this.TextBoxElement.User.TypeText(text, 50, false);
            // Tab moves focus away, which makes the picker parse the typed text.
            this.Application.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 0);
        }

        /// <summary>
        /// Performs mouse click on the DateTimePicker.
        /// </summary>
        /// <param name="clickType">The type of the click.</param>
        public void MouseClick(MouseClickType clickType)
        {
            this.MouseClick(clickType, 0);
        }

        /// <summary>
        /// Performs mouse click on the DateTimePicker.
        /// </summary>
        /// <param name="clickType">The type of the click.</param>
        /// <param name="offset">The offset of the click relative to the edge of the DateTimePicker.</param>
        public void MouseClick(MouseClickType clickType, int offset)
        {
            this.MouseClick(clickType, offset, true);
        }

        /// <summary>
        /// Performs mouse click on the DateTimePicker.
        /// </summary>
        /// <param name="clickType">The type of the click.</param>
        /// <param name="offset">The offset of the click relative to the edge of the DateTimePicker.</param>
        /// <param name="offsetFromLeft">A value indicating whether the click has to be relative to the left edge or to the right edge of the DateTimePicker.</param>
        public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft)
        {
            // Uses the text box area only, so clicks never land on the drop-down button.
            var rect = this.TextBoxElement.GetScreenRectangle();

            int x = 0;
            if (offsetFromLeft)
            {
                x = rect.Left + offset;
            }
            else
            {
                x = rect.Right - offset;
            }

            // Vertical midpoint of the text box.
            int y = rect.Y + (rect.Bottom - rect.Y) / 2;
            var p = new System.Drawing.Point(x, y);
            this.Application.Desktop.Mouse.Click(clickType, p);
        }

        /// <summary>
        /// Select time from the clock of the DateTimePicker.
        /// </summary>
        /// <param name="buttonText">The text of the button representing the hour in the clock. (ex. "8:00")</param>
        public void SelectTime(string buttonText)
        {
            var clock = this.Clock;

            if (clock == null)
            {
                throw new InvalidOperationException("DateTimePicker popup is not open or InputMode is DatePicker!");
            }

            // The button text must match the clock's label exactly, for example "8:00".
            clock.SelectTime(buttonText);
            this.WaitPopupToClose(200);
        }
    }
}
