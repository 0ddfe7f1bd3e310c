/*
 * Creates a Slot, ResizeSlot or DragDropSlot for an occurrence according to the requested
 * SlotType.
 */
namespace Telerik.Windows.Controls.ScheduleView
{
    internal class SlotFactory
    {
        internal enum SlotType
        {
            Default = 0,
            Resize = 1,
            DragDrop = 2,
        }

        internal static Slot CreateSlot(IOccurrence occurence, SlotType type)
        {
            switch (type)
            {
                case SlotType.Resize :
                    return new ResizeSlot(occurence);
                case SlotType.DragDrop :
                    return new DragDropSlot(occurence);
                // Covers Default and any value outside the enum; both give a plain Slot.
                default:
                    return new Slot(occurence);
            }
        }
    }
}
