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
    /// Decides what may be edited, dragged, resized or deleted.
    /// </summary>
    public interface IReadOnlyBehavior
    {
        bool CanSaveAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanEditAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanDragAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanResizeAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanDeleteAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence);

        bool CanEditSlot(IReadOnlySettings readOnlySettings, Slot slot);
    }
}
