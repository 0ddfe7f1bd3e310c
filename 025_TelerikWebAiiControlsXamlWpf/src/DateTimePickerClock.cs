/*
 * Wraps the clock in a date-time picker's popup as a RadClock that also implements
 * IDateTimePickerClock, adding no members of its own.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class DateTimePickerClock : RadClock, IDateTimePickerClock
    {
        public DateTimePickerClock()
            : base()
        { }
    }
}
