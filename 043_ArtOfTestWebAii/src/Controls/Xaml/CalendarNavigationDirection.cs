/*
 * Names the two directions a calendar can be stepped; ICalendar.Navigate takes one of them.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.Common.Win32;
    using ArtOfTest.Common;

    public enum CalendarNavigationDirection
    {
        Previous,
        Next
    }
}
