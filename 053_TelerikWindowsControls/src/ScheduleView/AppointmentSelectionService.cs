/*
 * Reads and writes appointment selection through ISelectionSettings. A single item replaces the
 * selection through SelectedAppointment. A sequence replaces the selection helper's list.
 * GetSelection returns that same list.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls.ScheduleView
{
    public class AppointmentSelectionService
    {
        internal AppointmentSelectionService(ISelectionSettings settings)
        {
            this.SelectionSettings = settings;
        }

        internal ISelectionSettings SelectionSettings { get; set; }

        public void SetSelection(IOccurrence item)
        {
            this.SelectionSettings.SelectedAppointment = item;
        }

        public void SetSelection(IEnumerable<IOccurrence> items)
        {
            // Clear and AddRange both run inside the scope returned by BeginChangeSelection, which
            // is disposed only after the new items are in place.
            using (this.SelectionSettings.AppointmentSelectionHelper.BeginChangeSelection())
            {
                this.SelectionSettings.AppointmentSelectionHelper.SelectedAppointments.Clear();
                this.SelectionSettings.AppointmentSelectionHelper.SelectedAppointments.AddRange(items);
            }
        }

        public IEnumerable<IOccurrence> GetSelection()
        {
            return this.SelectionSettings.AppointmentSelectionHelper.SelectedAppointments;
        }
    }
}
