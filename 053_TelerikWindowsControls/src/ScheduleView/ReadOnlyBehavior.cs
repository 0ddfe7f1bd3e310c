using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Provides default ReadOnly Behavior for the <see cref="Occurrence"/>'s and theirs <see cref="Slot"/>'s in RadScheduleView.
    /// </summary>
    public class ReadOnlyBehavior : IReadOnlyBehavior
    {
        /// <summary>
        /// Returns true if Occurrence can be Saved otherwise false.
        /// </summary>
        public virtual bool CanSaveAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            // Saving, dragging, resizing and deleting all follow the edit rule unless a subclass
            // overrides them.
            return this.CanEditAppointment(readOnlySettings, occurrence);
        }

        /// <summary>
        /// Returns true if Occurrence can be Edited otherwise false.
        /// </summary>
        public virtual bool CanEditAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            // Wraps the occurrence in a slot with its resources so the read-only slot check can
            // also compare resources.
            var slot = new Slot(occurrence);
            slot.Resources.AddRange(occurrence.GetResources());

            return this.CanEditSlot(readOnlySettings, slot);
        }

        /// <summary>
        /// Returns true if Occurrence can be Dragged otherwise false.
        /// </summary>
        public virtual bool CanDragAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return this.CanEditAppointment(readOnlySettings, occurrence);
        }

        /// <summary>
        /// Returns true if Occurrence can be Resized otherwise false.
        /// </summary>
        public virtual bool CanResizeAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return this.CanEditAppointment(readOnlySettings, occurrence);
        }

        /// <summary>
        /// Returns true if Occurrence can be Deleted otherwise false.
        /// </summary>
        public virtual bool CanDeleteAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return this.CanEditAppointment(readOnlySettings, occurrence);
        }

        /// <summary>
        /// Returns true if Slot is not intersects with any of the Read Only Slots otherwise false.
        /// </summary>
        public virtual bool CanEditSlot(IReadOnlySettings readOnlySettings, Slot slot)
        {
            // Without settings nothing is read-only, so every slot is editable.
            if (readOnlySettings == null)
            {
                return true;
            }

            // Resources are compared only when the view is grouped by at least one resource type;
            // otherwise time overlap alone decides.
            bool compareResources = readOnlySettings.GroupByResourceTypes.Any();
            // Editable only if the slot overlaps no read-only slot; the end of the visible range
            // is passed along to the intersection test.
            return !readOnlySettings.ReadOnlySlots.Any(s => slot.IsIntersectWithAnotherSlot(s, readOnlySettings.VisibleRange.End, compareResources, readOnlySettings.GroupByResourceTypes));
        }
    }
}
