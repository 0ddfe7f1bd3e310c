/*
 * Contract for one calendar button: its text occurrence number, whether it shows the today
 * background, and its selected and focused states.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface ICalendarButton : IControl , ITargetElement
    {
        int TextOccurrence { get; }

        bool HasTodayBackground { get; }

        bool IsSelected { get; }

        bool IsFocused { get; }
    }
}
