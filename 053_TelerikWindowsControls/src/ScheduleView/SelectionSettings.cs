/*
 * Adapts a ScheduleViewBase to ISelectionSettings by forwarding every member to that view. It
 * keeps no selection state of its own, so reads and writes always reflect the view's current slot,
 * appointment, helper and behavior.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls.ScheduleView
{
    internal class SelectionSettings : ISelectionSettings
    {
        /// <summary>
        /// Set once in the constructor and never null-checked, so a null view fails on the first
        /// member access.
        /// </summary>
        ScheduleViewBase scheduleView;

        public SelectionSettings(ScheduleViewBase scheduleView)
        {
            this.scheduleView = scheduleView;
        }
    
        public Slot SelectedSlot
        {
            get
            {
                return scheduleView.SelectedSlot;
            }
            set
            {
                scheduleView.SelectedSlot = value;
            }
        }

        public IOccurrence SelectedAppointment
        {
            get
            {
                return scheduleView.SelectedAppointment;
            }
            set
            {
                scheduleView.SelectedAppointment = value;
            }
        }

        public IAppointmentSelectionHelper AppointmentSelectionHelper
        {
            get
            {
                return scheduleView.AppointmentSelectionHelper;
            }
        }

        public SlotSelectionBehavior SlotSelectionBehavior
        {
            get
            {
                return scheduleView.SlotSelectionBehavior;
            }
        }

        /// <summary>
        /// The computation is delegated to the view; forceSingleSelection is passed through
        /// unchanged.
        /// </summary>
        public SlotSelectionState GetStateForSelection(bool forceSingleSelection)
        {
            return this.scheduleView.GetStateForSelection(forceSingleSelection);
        }
    }
}
