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
    /// The appointments and highlighted slots the view shows.
    /// </summary>
    public interface IDataSourceProvider
    {
        IEnumerable AppointmentsSource { get; }

        ObservableCollection<Slot> HighlightedSlots { get; }
    }
}
