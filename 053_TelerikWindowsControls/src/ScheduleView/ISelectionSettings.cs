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
    /// What the selection behaviours read and change.
    /// </summary>
    internal interface ISelectionSettings
    {
        Slot SelectedSlot { get; set; }

        IOccurrence SelectedAppointment { get; set; }

        IAppointmentSelectionHelper AppointmentSelectionHelper { get; }

        SlotSelectionBehavior SlotSelectionBehavior { get; }

        SlotSelectionState GetStateForSelection(bool forceSingleSelection);
    }
}
