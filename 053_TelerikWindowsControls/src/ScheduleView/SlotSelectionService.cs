/*
 * Sets the selected slot by passing the requested slot through SlotSelectionBehavior, together
 * with the state from GetStateForSelection(false). The stored slot may therefore differ from the
 * one passed in, and GetSelection returns the stored one.
 */
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls.ScheduleView
{
    public class SlotSelectionService
    {
        internal SlotSelectionService(ISelectionSettings settings)
        {
            this.SelectionSettings = settings;
        }

        internal ISelectionSettings SelectionSettings { get; set; }

        public void SetSelection(Slot item)
        {
            var stateForSelection = this.SelectionSettings.GetStateForSelection(false);
            this.SelectionSettings.SelectedSlot = this.SelectionSettings.SlotSelectionBehavior.GetSelection(stateForSelection, item);
        }

        public Slot GetSelection()
        {
            return this.SelectionSettings.SelectedSlot;
        }
    }
}
