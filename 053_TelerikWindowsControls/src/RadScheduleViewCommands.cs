using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The commands of the schedule view and its dialogs.
    /// </summary>
    public static class RadScheduleViewCommands
    {
        public static readonly RoutedUICommand BeginEditAppointment = new RoutedUICommand("Begin Edit Appointment", "BeginEditAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand BeginInlineEditing = new RoutedUICommand("Begin Inline Editing", "BeginInlineEditing", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand CancelEditAppointment = new RoutedUICommand("Cancel Edit Appointment", "CancelEditAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand CommitEditAppointment = new RoutedUICommand("Commit Edit Appointment", "CommitEditAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand CreateAppointment = new RoutedUICommand("Create Appointment", "CreateAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand CreateAppointmentWithDialog = new RoutedUICommand("Create Appointment With Dialog", "CreateAppointmentWithDialog", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand CreateInlineAppointment = new RoutedUICommand("Create Inline Appointment", "CreateInlineAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand DecreaseVisibleDateLarge = new RoutedUICommand("Decrease Visible Date Large", "DecreaseVisibleDateLarge", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand DeleteAppointment = new RoutedUICommand("Delete Appointment", "DeleteAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand DeleteRecurrenceRule = new RoutedUICommand("Delete Recurrence Rule", "DeleteRecurrenceRule", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand EditAppointment = new RoutedUICommand("Edit Appointment", "EditAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand EditParentAppointment = new RoutedUICommand("Edit Parent Appointment", "EditParentAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand EditRecurrenceRule = new RoutedUICommand("Edit Recurrence Rule", "EditRecurrenceRule", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand GoToNextAppointment = new RoutedUICommand("Go To Next Appointment", "GoToNextAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand GoToPreviousAppointment = new RoutedUICommand("Go To Previous Appointment", "GoToPreviousAppointment", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand IncreaseVisibleDateLarge = new RoutedUICommand("Increase Visible Date Large", "IncreaseVisibleDateLarge", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand RestoreOriginalOccurrence = new RoutedUICommand("Restore Original Occurrence", "RestoreOriginalOccurrence", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand SetDayViewMode = new RoutedUICommand("Set Day View Mode", "SetDayViewMode", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand SetMonthViewMode = new RoutedUICommand("Set Month View Mode", "SetMonthViewMode", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand SetTimelineViewMode = new RoutedUICommand("Set Timeline View Mode", "SetTimelineViewMode", typeof(RadScheduleViewCommands));

        public static readonly RoutedUICommand SetWeekViewMode = new RoutedUICommand("Set Week View Mode", "SetWeekViewMode", typeof(RadScheduleViewCommands));
    }
}
