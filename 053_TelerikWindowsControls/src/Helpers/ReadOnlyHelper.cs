using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls.Helpers
{
    /// <summary>
    /// Asks the view's read-only behaviour whether an appointment or slot may be changed; without a behaviour
    /// everything may.
    /// </summary>
    internal class ReadOnlyHelper
    {
        private readonly IReadOnlySettings settings;

        public ReadOnlyHelper(IReadOnlySettings settings)
        {
            this.settings = settings;
        }

        public IReadOnlyBehavior ReadOnlyBehavior { get; set; }

        public bool CanSaveAppointment(IOccurrence occurrence)
        {
            return this.ReadOnlyBehavior == null || this.ReadOnlyBehavior.CanSaveAppointment(this.settings, occurrence);
        }

        public bool CanEditAppointment(IOccurrence occurrence)
        {
            return this.ReadOnlyBehavior == null || this.ReadOnlyBehavior.CanEditAppointment(this.settings, occurrence);
        }

        public bool CanDragAppointment(IOccurrence occurrence)
        {
            return this.ReadOnlyBehavior == null || this.ReadOnlyBehavior.CanDragAppointment(this.settings, occurrence);
        }

        public bool CanResizeAppointment(IOccurrence occurrence)
        {
            return this.ReadOnlyBehavior == null || this.ReadOnlyBehavior.CanResizeAppointment(this.settings, occurrence);
        }

        public bool CanDeleteAppointment(IOccurrence occurrence)
        {
            return this.ReadOnlyBehavior == null || this.ReadOnlyBehavior.CanDeleteAppointment(this.settings, occurrence);
        }

        public bool CanEditSlot(Slot slot)
        {
            return this.ReadOnlyBehavior == null || this.ReadOnlyBehavior.CanEditSlot(this.settings, slot);
        }
    }
}
