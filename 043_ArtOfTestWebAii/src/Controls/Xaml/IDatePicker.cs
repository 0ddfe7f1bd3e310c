/*
 * Date picker with a nullable selected date, drop-down state, and the toggle button and text box
 * that make it up. It also offers ways to open its calendar popup or type text.
 */
using System;


namespace ArtOfTest.WebAii.Controls.Xaml
{
    using System;
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IDatePicker: IFrameworkElement
    {
        System.DateTime? SelectedDate { get; set; }

        bool IsDropDownOpen { get; set; }

        IButton TogglePopupButton { get; }

        IDatePickerTextBox PickerTextBox { get; }
        void OpenCalendarPopup(bool simulateRealUser);

        void SetText(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime);
    }
}
