/*
 * Wraps a CollectionViewGroup hierarchy in a tree of nodes that know their level and parent. Child
 * nodes are built from subgroups with the next level and the same filter, which also decides
 * whether each child passes. ShouldDisplayGroup shows everything when there is no filter.
 * Otherwise a node shows if it passes and is bottom level or has a shown child. GetGroupbyDate
 * walks up the parents to the nearest date group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    //Class representing the grouping/grouped by dimension
    internal class GroupItemInfo : IGroupItemInfo
    {
        /// <summary>
        /// Starts true because the root is never run through the filter; each child gets its value
        /// from the filter in GenerateSubGroupItemInfos.
        /// </summary>
        bool passesFilter = true;
        Func<IGroupInfo, bool> subGroupsFilter;
        /// <summary>
        /// Cached result of ShouldDisplayGroup, null until the first read and never reset
        /// afterward.
        /// </summary>
        bool? shouldDisplayGroup;
        
        public GroupItemInfo(CollectionViewGroup group, int level, GroupItemInfo parentGroupItemInfo, Func<IGroupInfo, bool> subGroupsFilter = null)
        {
            this.Group = group;
            this.Level = level;
            this.ParentGroupItemInfo = parentGroupItemInfo;
            this.subGroupsFilter = subGroupsFilter;
            // Assigns a lazy iterator, not a list: children are created only when enumerated, and
            // each enumeration creates new GroupItemInfo objects.
            this.SubGroupItemInfos = this.GenerateSubGroupItemInfos();
        }

        public bool ShouldDisplayGroup
        {
            get
            {
                if (!this.shouldDisplayGroup.HasValue)
                {
                    // Example: with a filter, a passing non-bottom group whose children all fail
                    // is hidden, and a failing group is hidden whatever its children.
                    this.shouldDisplayGroup = (this.subGroupsFilter == null) || (this.passesFilter && (this.IsBottomLevel || this.SubGroupItemInfos.Any(i => i.ShouldDisplayGroup)));
                }
                return this.shouldDisplayGroup.Value;
            }
        }

        public IEnumerable<GroupItemInfo> SubGroupItemInfos { get; private set; }

        public IGroupItemInfo ParentGroupItemInfo
        {
            get;
            private set;
        }

        public object Name
        {
            get { return this.Group.Name; }
        }

        public CollectionViewGroup Group
        {
            get;
            private set;
        }

        public int Level
        {
            get;
            private set;
        }

        public bool IsBottomLevel
        {
            get { return this.Group.IsBottomLevel; }
        }

        public int ItemCount
        {
            get { return this.Group.ItemCount; }
        }

        public ReadOnlyObservableCollection<object> Items
        {
            get { return this.Group.Items; }
        }

        public int Index { get; set; }

        IGroupInfo IGroupInfo.ParentGroupInfo
        {
            get { return this.ParentGroupItemInfo; }
        }

        object IGroupInfo.Name
        {
            get { return this.Name; }
        }

        CollectionViewGroup IGroupInfo.Group
        {
            get { return this.Group; }
        }

        int IGroupInfo.Level
        {
            get { return this.Level; }
        }

        bool IGroupInfo.IsBottomLevel
        {
            get { return this.IsBottomLevel; }
        }

        int IGroupInfo.ItemCount
        {
            get { return this.ItemCount; }
        }

        ReadOnlyObservableCollection<object> IGroupInfo.Items
        {
            get { return this.Items; }
        }

        public DateTime? GetGroupbyDate()
        {
            return GetGroupbyDate(this);
        }

        /// <summary>
        /// Null unless this level groups by TimeZoneInfo values.
        /// </summary>
        public TimeZoneInfo GetTimeZone()
        {
            return Name as TimeZoneInfo;
        }

        /// <summary>
        /// Recurses toward the root and returns the first DateTime group name, so a resource group
        /// under a date group yields that date; null if no ancestor groups by date.
        /// </summary>
        private static DateTime? GetGroupbyDate(IGroupItemInfo info)
        {
            if (info.Name is DateTime)
            {
                return (DateTime)info.Name;
            }

            if (info.ParentGroupItemInfo != null)
            {
                return GetGroupbyDate(info.ParentGroupItemInfo);
            }

            return null;
        }

        private IEnumerable<GroupItemInfo> GenerateSubGroupItemInfos()
        {
            foreach (var group in this.Group.Items.OfType<CollectionViewGroup>())
            {
                var info = new GroupItemInfo(group, this.Level + 1, this, this.subGroupsFilter);
                // The filter sees the child after its constructor has set its group, level and
                // parent; without a filter this is false, which ShouldDisplayGroup then ignores.
                info.passesFilter = (this.subGroupsFilter != null) && this.subGroupsFilter(info);
                yield return info;
            }
        }
    }
}
