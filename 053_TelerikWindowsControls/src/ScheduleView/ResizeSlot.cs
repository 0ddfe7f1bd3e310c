/*
 * Builds a slot that also remembers the appointment behind the occurrence it was created from.
 */
namespace Telerik.Windows.Controls.ScheduleView
{
    public class ResizeSlot : Slot
    {
        public ResizeSlot()
            : base()
        {
        }

        public ResizeSlot(IOccurrence item)
            : base(item)
        {
            // An IAppointment item is used directly; otherwise an Occurrence supplies its
            // Appointment, and any other item leaves Appointment null.
            var appointment = item as IAppointment;
            if (appointment == null)
            {
                var occurrence = item as Occurrence;
                if (occurrence != null)
                {
                    appointment = occurrence.Appointment;
                }
            }
            this.Appointment = appointment;
        }

        public IAppointment Appointment
        {
            get;
            internal set;
        }

        /// <summary>
        /// Returns a blank ResizeSlot that carries none of this slot's data.
        /// </summary>
        public override Slot Copy()
        {
            return new ResizeSlot();
        }

        public override void CopyFrom(Slot other)
        {
            ResizeSlot resizeSlot = other as ResizeSlot;
            // A source that is not a ResizeSlot is ignored entirely, including its base slot data.
            if (resizeSlot == null)
            {
                return;
            }

            base.CopyFrom(other);
            this.Appointment = resizeSlot.Appointment;
        }
    }
}
