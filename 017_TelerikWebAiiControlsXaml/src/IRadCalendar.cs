using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a Silverlight RadCalendar.
    /// </summary>
    public interface IRadCalendar : ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ITargetElement
    {        
        /// <summary>
        /// Gets a collection with all calendar views.
        /// </summary>
        IList<ICalendarView> CalendarViewElements { get;}

        /// <summary>
        /// Gets the selected dates.
        /// </summary>
        SelectedDatesCollection SelectedDates { get; }

        /// <summary>
        /// Gets the current header title. 
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the header button which is responsible for changing the calendar's visual mode.
        /// </summary>
        IButton HeaderButtonElement { get; }

        /// <summary>
        /// Gets the left arrow button in the header.
        /// </summary>
        IRepeatButton MoveLeftButtonElement { get; }

        /// <summary>
        /// Gets the right arrow button in the header.
        /// </summary>
        IRepeatButton MoveRightButtonElement { get; }

        /// <summary>
        /// Gets the header button mode.
        /// </summary>
        CalendarDisplayMode DisplayMode { get; }

        /// <summary>
        /// Scrolls the content left. 
        /// </summary>
        void ScrollLeft();

        /// <summary>
        /// Scrolls the content right.
        /// </summary>
        void ScrollRight();

        /// <summary>
        /// Changes the current view mode. Please use "HeaderButtonElement.Click()" when the UIWidget is not actioned on.
        /// </summary>
        void ViewUp();
    }
}
