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
    /// The occurrences shown by the view, in view order.
    /// </summary>
    public interface IOccurrenceIterationProvider
    {
        IEnumerable<Occurrence> GetOccurrences();

        IEnumerable<Occurrence> GetOccurrencesFrom(IOccurrence start);

        IEnumerable<Occurrence> GetOccurrencesTo(IOccurrence end);

        IEnumerable<Occurrence> GetOccurrencesBetween(IOccurrence start, IOccurrence end);
    }
}
