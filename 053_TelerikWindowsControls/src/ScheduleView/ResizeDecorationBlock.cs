/*
 * Provides a decoration block for a resize slot that exposes the appointment behind it and a flag
 * for resizing from the end.
 */
namespace Telerik.Windows.Controls.ScheduleView
{
    public class ResizeDecorationBlock : DecorationBlock
    {
        internal ResizeDecorationBlock(IGroupItemInfo groupItemInfo)
            : base(groupItemInfo)
        {
        }

        public IAppointment Appointment
        {
            get
            {
                // Casts Slot to ResizeSlot, which DecorationBlockFactory assigns for this block
                // type.
                return (this.Slot as ResizeSlot).Appointment;
            }
        }

        public bool IsResizedFromEnd
        {
            get;
            set;
        }
    }
}
