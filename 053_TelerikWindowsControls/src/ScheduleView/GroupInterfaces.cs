using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A group of the schedule view's grouping (by resource or date) and its place in the group tree.
    /// </summary>
    public interface IGroupInfo
    {
        IGroupInfo ParentGroupInfo { get; }

        object Name { get; }

        CollectionViewGroup Group { get; }

        int Level { get; }

        bool IsBottomLevel { get; }

        int ItemCount { get; }

        ReadOnlyObservableCollection<object> Items { get; }
    }

    /// <summary>
    /// A group as laid out by the view: its index among its siblings, its date and time zone.
    /// </summary>
    internal interface IGroupItemInfo : IGroupInfo
    {
        IGroupItemInfo ParentGroupItemInfo { get; }

        int Index { get; }

        bool ShouldDisplayGroup { get; }

        DateTime? GetGroupbyDate();

        TimeZoneInfo GetTimeZone();
    }

    /// <summary>
    /// What tells one group apart: its date, resources and time zone.
    /// </summary>
    internal interface IGroupIdentifier
    {
        DateTime? GroupDate { get; }

        IEnumerable<IResource> Resources { get; }

        TimeZoneInfo TimeZone { get; }
    }

    /// <summary>
    /// A highlighted part of a group: a slot (special, read-only, dragged or resized) within one group.
    /// </summary>
    internal interface IDecorationBlock : IDateSpan
    {
        IGroupItemInfo GroupItemInfo { get; }

        Slot Slot { get; }

        IOccurrence Occurrence { get; }
    }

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

    /// <summary>
    /// The part of a dragged slot that falls in one group.
    /// </summary>
    public class DragDropDecorationBlock : DecorationBlock
    {
        internal DragDropDecorationBlock(IGroupItemInfo groupItemInfo)
            : base(groupItemInfo)
        {
        }
    }

    /// <summary>
    /// A move between slots, groups or appointments by keyboard.
    /// </summary>
    public enum NavigationDirection
    {
        Left,
        Up,
        Right,
        Down,
        Next,
        Previous,
        PageUp,
        PageDown,
        First,
        Last
    }
}
