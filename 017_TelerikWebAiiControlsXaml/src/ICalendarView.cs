/*
 * Contract for one calendar view: click a button by its text, optionally with an occurrence
 * number, select a range of days given by text and occurrence, and read its display mode, index
 * and title.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using System.Windows.Automation;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface ICalendarView : IControl, ITargetElement
    {
        void ButtonClick(string buttonText, int occurrence);

        void ButtonClick(string buttonText);

        void SelectDayRange(string firstDay, int firstDayOccurrence, string lastDay, int lastDayOccurrence);

        CalendarDisplayMode DisplayMode { get; }

        int Index { get; }

        string Title { get; }
    }
}
