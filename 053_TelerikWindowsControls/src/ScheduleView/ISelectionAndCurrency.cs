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
    /// The selected and current appointment of the view.
    /// </summary>
    public interface ISelectionAndCurrency
    {
        IOccurrence SelectedAppointment { get; set; }

        IList<IOccurrence> SelectedAppointments { get; }

        IAppointment CurrentAppointment { get; }

        AppointmentSelectionBehavior AppointmentSelectionBehavior { get; }

        IServiceProvider GetServiceProvider();

        void UpdateCurrentAppointment(IAppointment value);

        void NotifySelectionChanged(SelectionChangedEventArgs e);
    }
}
