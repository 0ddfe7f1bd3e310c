using System;
using System.Linq;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using Popup = ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for a date-time picker: reads its value and culture, opens the popup and picks dates
    /// or times from the calendar and clock inside it.
    /// </summary>
    public class RadDateTimePicker : Control, IRadDateTimePicker
    {
        private static AutomationProperty selectedValueProperty = new AutomationProperty("SelectedValue", typeof(DateTime?));
        private static AutomationProperty isReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
        private static AutomationProperty isToolTipEnabledProperty = new AutomationProperty("IsTooltipEnabled", typeof(bool));
        private static AutomationProperty cultureProperty = new AutomationProperty("Culture", typeof(string));    

        public RadDateTimePicker()
            : base()
        { }

        #region Properties

        /// <summary>
        /// Gets the text in the textbox
        /// </summary>
        public override string Text
        {
            get
            {
                // Reads the text of the inner watermark textbox, not an automation property of the
                // picker itself.
                return TextBoxElement.CastAs<RadWatermarkTextBox>().Text;
            }
        }

        /// <summary>
        /// Gets the value represented by RadDateTimePicker
        /// </summary>
        public DateTime? SelectedValue
        {
            get
            {
                return (DateTime?)this.GetProperty(selectedValueProperty);
            }
        }

        ///<summary>
        /// Gets the current culture of RadDateTimePicker.
        /// </summary>
        public string Culture
        {
            get
            {
                return (string)this.GetProperty(cultureProperty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadDateTimePicker is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)this.GetProperty(isReadOnlyProperty);
            }
        }

        /// <summary>
        /// Gets whether tooltip will be shown on mouse hover.
        /// </summary>
        public bool IsTooltipEnabled
        {
            get
            {
                return (bool)this.GetProperty(isToolTipEnabledProperty);
            }
        }

        /// <summary>
        /// Gets whether the DropDown is Open.
        /// </summary>
        public bool IsDropDownOpen
        {
            get
            {
                Popup popup = DateTimePickerPopup;
                // A missing popup reads as closed instead of throwing.
                return (popup != null && popup.IsOpen);
            }
        }

        /// <summary>
        /// Gets the RadCalendar that exists in the popup of the DateTimePicker
        /// </summary>
        public RadCalendar Calendar
        {
            get
            {
                // Calendar and Clock are null whenever the popup is closed, so callers must open
                // it first.
                if (IsDropDownOpen)
                {
                    Popup popup = DateTimePickerPopup;
                    // Null when the popup holds no calendar, as with a time-only picker;
                    // SelectDate relies on this.
                    return popup != null ? popup.Find.ByType<RadCalendar>() : null;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the clock that exists in the popup of the DateTimePicker
        /// </summary>
        public DateTimePickerClock Clock
        {
            get
            {
                if (IsDropDownOpen)
                {
                    Popup popup = DateTimePickerPopup;
                    return popup != null ? popup.Find.ByType<DateTimePickerClock>() : null;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the textbox that is under the RadDateTimePicker
        /// </summary>
        public FrameworkElement TextBoxElement
        {
            get
            {
                return Find.ByName<RadWatermarkTextBox>("PART_DateTimeInput");
            }
        }

        /// <summary>
        /// Gets the today button that is under the calendar
        /// </summary>
        public IRadButton TodayButton
        {
            get
            {
                // Unlike Calendar, this does not check that the popup exists; FirstOrDefault gives
                // null when there is no today button.
                return DateTimePickerPopup.Find.AllByName<RadButton>("TodayButton").FirstOrDefault();
            }
        }
        #endregion

        #region Private Properties

        private Popup DateTimePickerPopup
        {
            get
            {
                return Find.ByName<Popup>("DropDownPopup");
            }
        }

        private RadDropDownButton TogglePopupButton
        {
            get
            {
                return Find.ByName<RadDropDownButton>("PART_DropDownButton");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Toggle the DateTimePicker Popup (Open/Close)
        /// </summary>
        public void TogglePopup()
        {
            // One click both opens and closes the popup, so the resulting state depends on the
            // state before the call.
            TogglePopupButton.User.Click();
            // The duration is ignored; the call only refreshes, so there is no real wait for the
            // popup.
            WaitPopupToClose(200);
            // Refreshes again so that properties read afterwards see the new popup state.
            Refresh();
        }

        /// <summary>
        /// Selects a date which contains the specified text within its content.
        /// </summary>
        /// <param name="buttonText">Text to search for</param>
        public void SelectDate(string buttonText)
        {
            RadCalendar calendar = Calendar;
            if (calendar == null)
            {
                throw new InvalidOperationException("DateTimePicker popup is not open or InputMode is TimePicker!");
            }

            // Clicks only in the first calendar view; a date shown only in a later view is not
            // reached.
            calendar.CalendarViewElements[0].ButtonClick(buttonText);

            WaitPopupToClose(200);
        }

        public void WaitPopupToClose(int checkDuration)
        {
            Refresh();
        }

        public void TypeText(string text)
        {
            // The multiple left click is meant to select the existing text so typing replaces it.
            TextBoxElement.User.Click(MouseClickType.MultipleLeftClicks);
            TextBoxElement.User.TypeText(text, 50, false);
            // Tab moves focus away so the picker parses and commits the typed text.
            Application.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Tab, 0);
        }

        #region MouseClick Methods
		public void MouseClick(MouseClickType clickType)
		{
			MouseClick(clickType, 0);
		}

        public void MouseClick(MouseClickType clickType, int offset)
        {
            MouseClick(clickType, offset, true);
        }

        public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft)
        {
            // Unlike RadMaskedInput, the click rectangle is the inner textbox, not the whole
            // picker.
            System.Drawing.Rectangle controlRect = TextBoxElement.GetScreenRectangle();
            int clickPointX = 0;
            if (offsetFromLeft)
            {
                clickPointX = controlRect.Left + offset;
            }
            else
            {
                // Counted from the right edge, so an offset can land on the drop-down button side.
                clickPointX = controlRect.Right - offset;
            }
            int clickPointY = controlRect.Y + ((controlRect.Bottom - controlRect.Y) / 2);
            System.Drawing.Point clickPoint = new System.Drawing.Point(clickPointX, clickPointY);

            Application.Desktop.Mouse.Click(clickType, clickPoint);
        }
        #endregion

        /// <summary>
        /// Selects a time which contains the specified text within its content.
        /// </summary>
        /// <param name="buttonText">Text to search for</param>
        public void SelectTime(string buttonText)
        {
            DateTimePickerClock clock = Clock;

            if (clock == null)
            {
                throw new InvalidOperationException("DateTimePicker popup is not open or InputMode is DatePicker!");
            }

            // Throws ArgumentException when no clock item has this exact text.
            clock.SelectTime(buttonText);

            WaitPopupToClose(200);
        }
        #endregion

    }
}
