/*
 * Builds one row of common column headers for a single level of column-group nesting. Groups are
 * found by lifting each column's group a given number of parents and removing duplicates. The
 * constructor then walks the presenter's AllOrderedColumns from left to right and matches each
 * visible column to one of those groups. Consecutive columns that share a group and frozen state
 * are merged into one CommonColumnHeaderInfo by raising its HorizontalSpan. Each info that a
 * column joins is also added to that column's CommonHeaderInfos, so columns and infos refer to
 * each other.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Is used by the <see cref="CommonHeaderPresenter"/>. It essentially is responsible for the population
    /// of the <see cref="CommonColumnHeaderInfos"/> collection.
    /// </summary>
    internal class ColumnGroupRowItem
    {
        /// <summary>
        /// Its AllOrderedColumns order sets the left-to-right order of the infos built here.
        /// </summary>
        private readonly CommonHeaderPresenter parentPresenter;
        private List<CommonColumnHeaderInfo> commonColumnHeaderInfos;

        /// <summary>
        /// Callers use CreateColumnGroupLevel. The infos are computed once, here, and are not
        /// rebuilt later.
        /// </summary>
        private ColumnGroupRowItem(IEnumerable<GridViewColumnGroup> groups, CommonHeaderPresenter parentPresenter, int level)
        {
            this.LevelNumber = level;
            this.parentPresenter = parentPresenter;
            this.ColumnGroups = groups;

            this.EvaluateCommonColumnHeaderInfos();
        }

        /// <summary>
        /// Creates a new <see cref="ColumnGroupRowItem"/> instnace.
        /// </summary>
        /// <param name="columns">The columns on which we should group by.</param>
        /// <param name="level">The level. Level "0" means no grouping.</param>
        /// <param name="parentPresenter">The parent presenter.</param>
        internal static ColumnGroupRowItem CreateColumnGroupLevel(IEnumerable<GridViewColumn> columns, int level, CommonHeaderPresenter parentPresenter)
        {
            // we need the Distinct because the function is transforming from the cloumns and thus creates duplicated instances
            var groups = GetGroupsByLevel(columns, level).Distinct();
            var result = new ColumnGroupRowItem(groups, parentPresenter, level);

            return result;
        }

        /// <summary>
        /// At level 0 the groups are the columns' own ColumnGroup. At level n each group is n
        /// ParentGroup steps above it.
        /// </summary>
        internal int LevelNumber { get; set; }

        /// <summary>
        /// At level 0 a visible column matches only its direct group. At higher levels it matches a
        /// group from which its own group lies exactly LevelNumber steps down through ChildGroups.
        /// Hidden columns get no match.
        /// </summary>
        private void EvaluateCommonColumnHeaderInfos()
        {
            foreach (var column in this.parentPresenter.AllOrderedColumns)
            {
                GridViewColumnGroup group;
                if (this.LevelNumber == 0)
                {
                    group = this.ColumnGroups.FirstOrDefault(c => column.IsVisible &&  c == column.ColumnGroup && this.LevelNumber == 0);
                }
                else
                {
                    group = this.ColumnGroups.FirstOrDefault(c => column.IsVisible && ColumnGroupRowItem.TryFindChildByLevel(c, column.ColumnGroup, false, this.LevelNumber));
                }

                this.EvaluateCommonColumnHeaderForColumn(group, column);
            }
        }

        /// <summary>
        /// Example: visible columns A and B are in group G and C has no group. A starts an info for
        /// G, B is added to that info with HorizontalSpan raised by one, and C starts a new
        /// EmptyGroup info.
        /// </summary>
        private void EvaluateCommonColumnHeaderForColumn(GridViewColumnGroup group, GridViewColumn column)
        {
            var lastInfo = this.CommonColumnHeaderInfos.LastOrDefault();

            // Unmatched columns share EmptyGroup, so adjacent ungrouped columns merge into one
            // info.
            group = group ?? GridViewColumnGroup.EmptyGroup;

            // A hidden column after an existing info only widens that info's span. It is not added
            // to RelatedColumns and gets no info of its own.
            if (!column.IsVisible && lastInfo != null)
            {
                lastInfo.HorizontalSpan += 1;
                return;
            }

            // A new info starts at the first column, at a change of group, or at a change of
            // frozen state. Frozen and unfrozen columns therefore never share a header, even when
            // they belong to the same group.
            if (lastInfo == null || lastInfo.Group != group || lastInfo.IsFrozen != column.IsFrozen)
            {
                var info = new CommonColumnHeaderInfo(group) { IsFrozen = column.IsFrozen };
                info.RelatedColumns.Add(column);
                this.CommonColumnHeaderInfos.Add(info);
                column.CommonHeaderInfos.Add(info);
            }
            else if (this.CommonColumnHeaderInfos.LastOrDefault().Group == group && group != null)
            {
                var lastCommonColumnHeaderInfo = this.CommonColumnHeaderInfos.LastOrDefault();

                if (lastCommonColumnHeaderInfo != null)
                {
                    lastCommonColumnHeaderInfo.HorizontalSpan += 1;
                }

                lastCommonColumnHeaderInfo.RelatedColumns.Add(column);
                column.CommonHeaderInfos.Add(lastCommonColumnHeaderInfo);
            }
        }

        /// <summary>
        /// Lazily yields one group per column, with repeats, which is why the caller applies
        /// Distinct. It yields null where a column's ancestor chain is shorter than the level.
        /// </summary>
        private static IEnumerable<GridViewColumnGroup> GetGroupsByLevel(IEnumerable<GridViewColumn> columns, int level)
        {
            foreach (var groupItem in columns.Select(c => c.ColumnGroup))
            {
                var group = FilterGroupByLevel(groupItem, level);
                yield return group;
            }
        }

        /// <summary>
        /// True when targetGroup is reached exactly `level` steps down ChildGroups from group. For
        /// example, at level 2 the path runs group, then a child, then a grandchild that equals
        /// targetGroup. Level 0 compares the two groups directly.
        /// </summary>
        private static bool TryFindChildByLevel(GridViewColumnGroup group, GridViewColumnGroup targetGroup, bool res, int level)
        {
            if (group == targetGroup && level == 0)
            {
                return true;
            }

            if (group == null || level == 0)
            {
                return false;
            }

            res |= group.ChildGroups.Any(c => TryFindChildByLevel(c, targetGroup, res, level - 1));
            return res;
        }

        /// <summary>
        /// Climbs `level` ParentGroup steps. With C under B under A, level 1 on C returns B and
        /// level 3 returns null.
        /// </summary>
        private static GridViewColumnGroup FilterGroupByLevel(GridViewColumnGroup group, int level)
        {
            if (level == 0)
            {
                return group;
            }

            if (group == null)
            {
                return null;
            }

            return FilterGroupByLevel(group.ParentGroup, --level);
        }

        /// <summary>
        /// Gets a collection of the common column header informations.
        /// </summary>
        public List<CommonColumnHeaderInfo> CommonColumnHeaderInfos
        {
            // The list is created lazily, so on the first column LastOrDefault sees an empty list
            // and returns null.
            get
            {
                if (this.commonColumnHeaderInfos == null)
                {
                    this.commonColumnHeaderInfos = new List<CommonColumnHeaderInfo>();
                }

                return this.commonColumnHeaderInfos;
            }
        }

        /// <summary>
        /// Gets the column groups extracted for the defined level.
        /// </summary>
        public IEnumerable<GridViewColumnGroup> ColumnGroups { get; private set; }
    }
}
