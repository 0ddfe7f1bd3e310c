/*
 * Walks a tree of groups depth-first and lazily yields the group row container of each group, with
 * each parent row before the rows of its subgroups. Each level looks up containers through the
 * generator of the parent row, not the top-level generator. A group with no container is skipped
 * along with its whole subtree, because the recursion into subgroups only happens after a row is
 * found.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Serves as a control that represents generic grid view control.
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        private partial class NestedLayoutStrategy : LayoutStrategyBase
        {
            internal static IEnumerable<GridViewGroupRow> GetGroupRowsRecursive(IEnumerable<IGroup> groups, IContainerGenerator generator)
            {
                foreach (IGroup group in groups)
                {
                    // The as cast gives null both when the generator has no container for the
                    // group and when the container is not a GridViewGroupRow.
                    var groupRow = generator.ContainerFromItem(group) as GridViewGroupRow;

                    if (groupRow == null)
                    {
                        continue;
                    }

                    yield return groupRow;

                    // A row without its own generator is still yielded, but its subgroups are not
                    // searched; for groups A (with subgroup A1) and B, a missing container for B
                    // yields A and then A1 only if A1 is realized.
                    if (groupRow.ItemContainerGenerator != null)
                    {
                        foreach (var subgroupRow in GetGroupRowsRecursive(group.Subgroups, groupRow.ItemContainerGenerator))
                        {
                            yield return subgroupRow;
                        }
                    }
                }
            }
        }
    }
}
