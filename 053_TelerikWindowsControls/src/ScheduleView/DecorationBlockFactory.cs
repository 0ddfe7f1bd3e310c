/*
 * Builds the decoration block that matches a slot's runtime type. Drag-drop slots get a
 * DragDropDecorationBlock, resize slots get a ResizeDecorationBlock, and any other slot gets a
 * plain DecorationBlock. Every branch copies the occurrence's start and end and the view's time
 * zone in the same way, so only the block type and the slot cast differ.
 */
using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    internal class DecorationBlockFactory
    {
        internal static IDecorationBlock CreateDecorationBlock(Slot slot, IGroupItemInfo info, DateSpan occurence, TimeZoneInfo scheduleViewTimeZone)
        {
            // DragDropSlot is tested before ResizeSlot; a slot that matches neither falls through
            // to the plain block.
            if (slot is DragDropSlot)
            {
                return new DragDropDecorationBlock(info)
                {
                    Slot = slot as DragDropSlot,
                    Start = occurence.Start,
                    End = occurence.End,
                    ScheduleViewTimeZone = scheduleViewTimeZone
                };
            }
            else if (slot is ResizeSlot)
            {
                return new ResizeDecorationBlock(info)
                {
                    Slot = slot as ResizeSlot,
                    Start = occurence.Start,
                    End = occurence.End,
                    ScheduleViewTimeZone = scheduleViewTimeZone
                };
            }

            return new DecorationBlock(info)
            {
                Slot = slot,
                Start = occurence.Start,
                End = occurence.End,
                ScheduleViewTimeZone = scheduleViewTimeZone
            };
        }
    }
}
