/*
 * Key identifying a schedule-view group by an optional date, a set of resources and a time zone,
 * built from explicit values or from an IGroupItemInfo. Equality compares all three. The hash uses
 * only the date and the resources, which keeps equal identifiers hashing alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
	internal class GroupIdentifier : IGroupIdentifier
	{
		public DateTime? GroupDate
		{
			get;
			private set;
		}

		public IEnumerable<IResource> Resources
		{
			get;
			private set;
		}

		public TimeZoneInfo TimeZone
		{
			get;
			private set;
		}

		private GroupIdentifier()
		{
		}

		public static IGroupIdentifier CreateIdentifier(DateTime? groupDate, IEnumerable<IResource> resources, TimeZoneInfo timeZone)
		{
			return new GroupIdentifier()
			{
				GroupDate = groupDate,
				Resources = resources,
				TimeZone = timeZone
			};
		}

		public override bool Equals(object obj)
		{
			var other = obj as IGroupIdentifier;
			if (other != null)
			{
				// Two identifiers with the same date, resources and time zone are equal;
				// non-identifier objects fall back to reference equality.
				return this.GroupDate == other.GroupDate
					&& this.Resources.HaveSameElements(other.Resources)
					&& Object.Equals(this.TimeZone, other.TimeZone);
			}
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			// Adding the resource hashes makes the result independent of resource order; the time
			// zone is left out.
			return this.GroupDate.GetHashCode() + this.Resources.Select(r => r.GetHashCode()).Sum();
		}

		public override string ToString()
		{
			return (this.GroupDate.HasValue ? this.GroupDate.Value.ToString("dd/MM") : "NULL")
				+ String.Join(", ", this.Resources.Select(r => r.ResourceName).ToArray())
				+ ", " + this.TimeZone?.StandardName;
		}

		internal static IGroupIdentifier CreateIdentifier(IGroupItemInfo info)
		{
			if (info == null)
			{
				return null;
			}

			// The resources are copied into a list, so later enumeration does not re-run the
			// parent lookup.
			return new GroupIdentifier()
			{
				GroupDate = info.GetGroupbyDate(),
				Resources = AppointmentsHelper.GetParentKeysAndSelf(info, true).OfType<IResource>().ToList(),
				TimeZone = info.GetTimeZone()
			};
		}
	}
}
