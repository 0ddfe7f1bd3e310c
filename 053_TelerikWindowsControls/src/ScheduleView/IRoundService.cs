using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ScheduleView.Snapping
{
    /// <summary>
    /// Rounds the span an appointment is drawn over.
    /// </summary>
    public interface IRoundService
    {
        IDateSpan GetAppointmentDateSpan(IDateSpan occurrence);

        DateTime RoundSpanStart(DateTime occurrenceStart);

        DateTime RoundSpanEnd(DateTime occurrenceEnd);
    }
}
