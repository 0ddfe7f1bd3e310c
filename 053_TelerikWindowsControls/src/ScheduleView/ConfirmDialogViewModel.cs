namespace Telerik.Windows.Controls.ScheduleView
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a view-model for a confirmation dialog.
    /// </summary>
    public class ConfirmDialogViewModel : SchedulerDialogViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ConfirmDialogViewModel class.
        /// </summary>
        /// <param name="dialogHost">Hosting window.</param>
        /// <param name="appointments">The appointments to be managed.</param>
        /// <param name="confirmDialogClose">The delegate to be called where dialog is closed.</param>
        public ConfirmDialogViewModel(IScheduleViewDialogHost dialogHost, IEnumerable<IOccurrence> appointments, System.Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose)
            : base(dialogHost, confirmDialogClose)
        {
            // The sequence is stored as given and is not copied or enumerated here.
            this.Appointments = appointments;
        }

        /// <summary>
        /// Gets the appointments to be managed.
        /// </summary>
        public IEnumerable<IOccurrence> Appointments { get; private set; }
    }
}
