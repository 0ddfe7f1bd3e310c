using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
	/// <summary>
	/// Provides ways to iterate over the groups that will currently appear in the schedule view. 
	/// </summary>
	public class GroupIterationService
	{
		private IGroupHeadersData headersData;
		private IPositioningDataSource positioningData;

		internal GroupIterationService(IGroupHeadersData headersData, IPositioningDataSource positioningData)
		{
			this.headersData = headersData;
			this.positioningData = positioningData;
		}

		/// <summary>
		/// Iterates over all groups that will currently appear in the schedule view.
		/// </summary>
		/// <returns>An <see cref="IEnumerable{T}"/> of group identifiers.</returns>
		public IEnumerable<IGroupIdentifier> GetGroups()
		{
			// The groups are built fresh on each enumeration, so identifiers from separate calls
			// are related by Equals, not by reference.
			return this.headersData.BottomLevelGroupItemInfos.Select(GroupIdentifier.CreateIdentifier);
		}

		/// <summary>
		/// Iterates over all groups that will appear in the schedule view and intersect with the passed slot.
		/// </summary>
		/// <param name="slot">A <see cref="Slot"/>.</param>
		/// <returns>The identifiers of the groups that intersect with the passed slot.</returns>
		public IEnumerable<IGroupIdentifier> GetGroupsIntersectingWithSlot(Slot slot)
		{
			return this.GetGroups().Where(gi => IsInGroup(gi, slot));
		}

		internal static bool IsInGroupByResources(IGroupIdentifier group, Slot slot)
		{
			return ScheduleViewBase.IsInGroup(group.Resources.Cast<object>().ToList(), slot.Resources);
		}

		/// <summary>
		/// A group without a date covers all times. A dated group covers its date plus
		/// DayStartTime, for ScheduleViewDuration.
		/// </summary>
		internal bool IsInGroupByTime(IGroupIdentifier group, Slot slot)
		{
			DateSpan range;
			if (group.GroupDate == null)
			{
				range = null;
			}
			else
			{
				// For example, a group date of 2 March with a DayStartTime of 8:00 and a duration
				// of 10h gives the range 08:00 to 18:00.
				range = new DateSpan(group.GroupDate.Value.Add(positioningData.DayStartTime), positioningData.ScheduleViewDuration);
			}

			return range == null || range.IntersectsWith(slot);
		}

		private bool IsInGroup(IGroupIdentifier group, Slot slot)
		{
			return IsInGroupByResources(group, slot) &&
				IsInGroupByTime(group, slot);
		}
	}
}
