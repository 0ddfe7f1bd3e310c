using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Makes the slots of the view: one slot for each minor tick of the time ruler in each bottom-level group, with the
    /// group's resources and time zone. In a view grouped by date the ticks are the times of day of each date group.
    /// </summary>
    public class SlotGenerationBehavior
    {
        public virtual IEnumerable<Slot> GetSlots(SlotGenerationData data, TimeZoneInfo timeZone)
        {
            return GetGroups(data).SelectMany(g => GetSlotsInGroup(data, g, timeZone));
        }

        public virtual IEnumerable<Slot> GetSlotsInGroup(SlotGenerationData data, IGroupIdentifier group)
        {
            return GetGroups(data).Where(g => SameGroup(g, group)).SelectMany(g => GetSlotsInGroup(data, g, null));
        }

        /// <summary>
        /// The slots of the groups whose resources the slot has, that intersect the slot.
        /// </summary>
        public virtual IEnumerable<Slot> GetSlotsInGroupsIntersectingWith(SlotGenerationData data, Slot slot)
        {
            var resources = slot.Resources.OfType<IResource>().ToList();
            return GetGroups(data)
                .Where(g => g == null || g.Resources.All(resources.Contains))
                .SelectMany(g => GetSlotsInGroup(data, g, null))
                .Where(s => s.IntersectsWith(slot));
        }

        /// <summary>
        /// The slots of all groups that intersect the time of the slot.
        /// </summary>
        public virtual IEnumerable<Slot> GetSlotsAtTime(SlotGenerationData data, Slot slot)
        {
            return this.GetSlots(data, null).Where(s => s.IntersectsWith(slot));
        }

        internal static IEnumerable<IGroupIdentifier> GetGroups(SlotGenerationData data)
        {
            var groups = data.PositioningData.BottomLevelGroupItemInfos == null ? new List<IGroupItemInfo>() : data.PositioningData.BottomLevelGroupItemInfos.ToList();
            if (groups.Count == 0)
            {
                return new IGroupIdentifier[] { null };
            }

            return groups.Select(GroupIdentifier.CreateIdentifier);
        }

        private static bool SameGroup(IGroupIdentifier group, IGroupIdentifier other)
        {
            return group == null || other == null ? group == other : group.Equals(other);
        }

        private static IEnumerable<Slot> GetSlotsInGroup(SlotGenerationData data, IGroupIdentifier group, TimeZoneInfo timeZone)
        {
            IPositioningDataSource positioning = data.PositioningData;
            var resources = group == null ? Enumerable.Empty<IResource>() : group.Resources;
            TimeZoneInfo zone = timeZone ?? (group != null ? group.TimeZone : null) ?? positioning.TimeZone ?? TimeZoneInfo.Local;
            int count = positioning.GetTicksCount();
            for (int i = 0; i < count; i++)
            {
                ITimePoint tick = positioning.GetTick(i);
                var range = tick as ITimeRange;
                DateTime start = tick.DateTime;
                DateTime end = range != null ? start + range.Duration : (i + 1 < count ? positioning.GetTick(i + 1).DateTime : start + positioning.MinorTickLength);
                if (positioning.IsGroupedByDate && group != null && group.GroupDate.HasValue)
                {
                    TimeSpan offset = group.GroupDate.Value.Date - start.Date;
                    start += offset;
                    end += offset;
                }

                if (end > start)
                {
                    yield return new Slot(start, end, resources.ToList(), zone);
                }
            }
        }
    }
}
