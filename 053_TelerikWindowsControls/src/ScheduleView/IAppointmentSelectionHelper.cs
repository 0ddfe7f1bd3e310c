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
    /// Keeps the selected appointments, the selected appointment and the current appointment in step.
    /// </summary>
    internal interface IAppointmentSelectionHelper
    {
        IList<IOccurrence> SelectedAppointments { get; }

        void Attach(ISelectionAndCurrency scheduleView);

        void Detach();

        void UpdateSelectionOnSelectedItemChanged();

        void UpdateSelectionOnCurrentChanged();

        bool ShouldExtendSelectionWithMouse(IOccurrence item, bool shift, bool ctrl, bool left, bool down);

        void ExtendSelectionOver(IOccurrence item, IDateSpan duration, bool shift, bool ctrl);

        IDisposable BeginChangeSelection();
    }
}
