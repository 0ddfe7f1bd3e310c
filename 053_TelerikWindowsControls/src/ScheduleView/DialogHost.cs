using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The window a schedule view dialog is shown in.
    /// </summary>
    public interface IScheduleViewDialogHost
    {
        event EventHandler<WindowClosedEventArgs> Closed;

        object DataContext { get; set; }

        Style Style { get; set; }

        object Content { get; set; }

        void Show(bool isModal);

        void Close();
    }

    /// <summary>
    /// A dialog window that tells before it closes.
    /// </summary>
    public interface IScheduleViewDialogHostExtended : IScheduleViewDialogHost
    {
        event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;
    }

    /// <summary>
    /// Makes the windows of the schedule view's dialogs.
    /// </summary>
    public interface IScheduleViewDialogHostFactory
    {
        IScheduleViewDialogHost CreateNew(ScheduleViewBase scheduleView, DialogType dialogType);
    }

    /// <summary>
    /// Data of the routed events about a dialog of the schedule view.
    /// </summary>
    public class DialogEventArgs : CancelRoutedEventArgs
    {
        public DialogEventArgs(RoutedEvent routedEvent, SchedulerDialogViewModel viewModel)
            : base(routedEvent)
        {
            this.DialogViewModel = viewModel;
        }

        public DialogEventArgs(RoutedEvent routedEvent, object source, SchedulerDialogViewModel viewModel)
            : base(routedEvent, source)
        {
            this.DialogViewModel = viewModel;
        }

        public SchedulerDialogViewModel DialogViewModel { get; private set; }
    }

    /// <summary>
    /// Data of the event before a dialog closes with a result.
    /// </summary>
    public class CloseDialogEventArgs : DialogEventArgs
    {
        public CloseDialogEventArgs(RoutedEvent routedEvent, SchedulerDialogViewModel viewModel, bool? dialogResult)
            : base(routedEvent, viewModel)
        {
            this.DialogResult = dialogResult;
        }

        public bool? DialogResult { get; private set; }
    }

    /// <summary>
    /// Why the recurrence choice dialog is asked: the user opens, deletes, drags or resizes an occurrence.
    /// </summary>
    public enum RecurrenceChoiceDialogMode
    {
        Opening,
        Deleting,
        Dragging,
        Resizing
    }

    /// <summary>
    /// The dialog that asks whether a change applies to one occurrence or to the whole series.
    /// </summary>
    public class RecurrenceChoiceDialogViewModel : SchedulerDialogViewModel
    {
        public RecurrenceChoiceDialogViewModel(IScheduleViewDialogHost dialogHost, Occurrence occurrence, RecurrenceChoiceDialogMode mode, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose)
            : this(dialogHost, occurrence, mode, confirmDialogClose, null)
        {
        }

        public RecurrenceChoiceDialogViewModel(IScheduleViewDialogHost dialogHost, Occurrence occurrence, RecurrenceChoiceDialogMode mode, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose, CultureInfo culture)
            : base(dialogHost, confirmDialogClose)
        {
            this.Occurrence = occurrence;
            this.RecurrenceChoiceDialogMode = mode;
            this.Culture = culture ?? CultureInfo.CurrentCulture;
            this.SelectedRecurrenceMode = RecurrenceMode.Occurrence;
        }

        public Occurrence Occurrence { get; private set; }

        public RecurrenceChoiceDialogMode RecurrenceChoiceDialogMode { get; private set; }

        public CultureInfo Culture { get; private set; }

        public RecurrenceMode SelectedRecurrenceMode { get; set; }

        /// <summary>
        /// The occurrence the choice applies to.
        /// </summary>
        public Occurrence GetUpdatedOccurrence()
        {
            return this.Occurrence;
        }
    }

    /// <summary>
    /// When the buttons that go to the previous and next appointment show.
    /// </summary>
    public enum AppointmentNavigationButtonsVisibility
    {
        Auto,
        Always,
        Never
    }
}
