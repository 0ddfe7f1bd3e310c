using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// The part of a slot that falls in one group.
    /// </summary>
    public class DecorationBlock : DateSpan, IDecorationBlock
    {
        internal DecorationBlock(IGroupItemInfo groupItemInfo)
        {
            this.GroupItemInfo = groupItemInfo;
        }

        internal IGroupItemInfo GroupItemInfo { get; private set; }

        IGroupItemInfo IDecorationBlock.GroupItemInfo
        {
            get { return this.GroupItemInfo; }
        }

        public Slot Slot { get; set; }

        public TimeZoneInfo ScheduleViewTimeZone { get; set; }

        /// <summary>
        /// The appointment a dragged or resized slot carries.
        /// </summary>
        public IOccurrence Occurrence
        {
            get
            {
                var dragged = this.Slot as DragDropSlot;
                if (dragged != null)
                {
                    return dragged.Appointment;
                }

                var resized = this.Slot as ResizeSlot;
                return resized != null ? resized.Appointment : null;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as DecorationBlock;
            return other != null && other.GetType() == this.GetType() && Equals(other.Slot, this.Slot) && other.GroupItemInfo == this.GroupItemInfo && other.Start == this.Start && other.End == this.End;
        }

        public override int GetHashCode()
        {
            return this.Start.GetHashCode() ^ this.End.GetHashCode();
        }
    }
}
