using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Scrolls slots and appointments into view.
    /// </summary>
    public interface IScrollingService
    {
        void ScrollVertical(double offsetY);

        void ScrollIntoView(IOccurrence occurrence);

        void ScrollIntoView(Slot slot);

        void ScrollIntoView(Slot slot, bool scrollToStart);

        void ScrollIntoView(IOccurrence occurrence, bool scrollToStart);
    }
}
