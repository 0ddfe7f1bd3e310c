using System;

namespace Telerik.Windows.Controls.ScheduleView
{
	/// <summary>
	/// This struct represents two level index of item.
	/// </summary>
	[Obsolete("This class is not used anymore and it is going to be removed.")]
	public struct GroupedIndex
	{
		/// <summary>
		/// Gets or sets the group index.
		/// </summary>
		/// <value>The group.</value>
		public int Group
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the item index.
		/// </summary>
		/// <value>The item.</value>
		public int Item
		{
			get;
			set;
		}

		/// <summary>
		/// Ordering is lexicographic: Group first, then Item. For example, (1,5) &lt; (2,0).
		/// </summary>
		public static bool operator <(GroupedIndex index1, GroupedIndex index2)
		{
			return index1.Group < index2.Group || index1.Group == index2.Group && index1.Item < index2.Item;
		}

		/// <summary>
		/// The == operator is defined without overriding Equals or GetHashCode, so Equals still
		/// uses the default struct comparison.
		/// </summary>
		public static bool operator ==(GroupedIndex index1, GroupedIndex index2)
		{
			return index1.Group == index2.Group && index1.Item == index2.Item;
		}

		public static bool operator !=(GroupedIndex index1, GroupedIndex index2)
		{
			return !(index1 == index2);
		}

		/// <summary>
		/// The &lt;=, &gt; and &gt;= operators are all derived from &lt; and ==.
		/// </summary>
		public static bool operator <=(GroupedIndex index1, GroupedIndex index2)
		{
			return index1 < index2 || index1 == index2;
		}

		public static bool operator >(GroupedIndex index1, GroupedIndex index2)
		{
			return index2 < index1;
		}

		public static bool operator >=(GroupedIndex index1, GroupedIndex index2)
		{
			return index1 > index2 || index1 == index2;
		}
	}
}
