/*
 * Handles a grid's grouped layout where each group is shown as a GridViewGroupRow that has its own
 * item container generator, so groups and their rows nest level by level. Expand and collapse
 * state is saved per group in ItemStorage, keyed by the group's hash code, and is read back when
 * group rows are prepared or queried. Realized group rows are found by descending from the
 * top-level generator through each group row's own generator. Scrolling to a row index or data
 * item first builds a per-level path of indexes or objects. It then walks that path one level at a
 * time: each level is brought into view, expanded, and continued on the dispatcher at Render
 * priority, with up to 100 full retries if the final element is still outside the viewport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Data;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents the base class for all GridView controls.
    /// </summary>
    [TemplateVisualState(Name = "Idle", GroupName = "GridViewActivity")]
    [TemplateVisualState(Name = "Busy", GroupName = "GridViewActivity")]
    [StyleTypedProperty(Property = "RowStyle", StyleTargetType = typeof(GridViewRow))]
    [StyleTypedProperty(Property = "AlternateRowStyle", StyleTargetType = typeof(GridViewRow))]
    [StyleTypedProperty(Property = "GroupRowStyle", StyleTargetType = typeof(GridViewGroupRow))]
    [StyleTypedProperty(Property = "RowDetailsStyle", StyleTargetType = typeof(DetailsPresenter))]
    [StyleTypedProperty(Property = "GroupFooterRowStyle", StyleTargetType = typeof(GridViewGroupFooterRow))]
    [StyleTypedProperty(Property = "HeaderRowStyle", StyleTargetType = typeof(GridViewHeaderRow))]
    [StyleTypedProperty(Property = "HierarchyExpandButtonStyle", StyleTargetType = typeof(Telerik.Windows.Controls.GridViewToggleButton))]
    [StyleTypedProperty(Property = "GroupPanelStyle", StyleTargetType = typeof(GridViewGroupPanel))]
    [StyleTypedProperty(Property = "GroupPanelItemStyle", StyleTargetType = typeof(GridViewGroupPanelItem))]
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo,
        Telerik.Windows.Data.IWeakEventListener<System.ComponentModel.DataErrorsChangedEventArgs>, Telerik.Windows.Data.IWeakEventListener<System.ComponentModel.PropertyChangedEventArgs>, IDataControl
    {
        private partial class NestedLayoutStrategy : LayoutStrategyBase
        {
            /// <summary>
            /// Rebinds group rows after items change. For each modified item it finds the item's
            /// group and assigns that group's items as the ItemsSource of the deepest realized row
            /// on the group's path.
            /// </summary>
            public override void NotifyGroupsForModifiedItems(System.Collections.IEnumerable modifiedItems)
            {
                // Refreshes the top-level generator first, because the container lookups below go
                // through it and must see the current containers.
                this.ItemContainerGeneratorInternal.Refresh();

                foreach (object modifiedItem in modifiedItems)
                {
                    // Items that belong to no group give null here and are skipped.
                    IGroup group = this.Groups.FindGroupByItem(modifiedItem);
                    if (group != null)
                    {
                        // GetGroupRows descends from the top-level generator, so the path is
                        // walked from the outermost group inward.
                        IEnumerable<IGroup> groupsPath = group.ParentsAndSelf();
                        // GetGroupRows stops at the first group on the path that has no realized
                        // row, so LastOrDefault picks the deepest row that is realized, or null if
                        // none is.
                        var row = this.GetGroupRows(groupsPath).LastOrDefault() as GridViewGroupRow;
                        if (row != null)
                        {
                            row.ItemsSource = group.Items;
                        }
                    }
                }
            }

            /// <summary>
            /// Prepares a realized GridViewGroupRow before it is shown. It copies the owner's
            /// virtualization setting and owner reference, applies a style, lets the row prepare
            /// itself, and then restores its saved expand state; elements of any other type are
            /// ignored.
            /// </summary>
            public override void PrepareContainerForGroup(DependencyObject element, object item)
            {
                GridViewGroupRow groupRow = element as GridViewGroupRow;

                if (groupRow != null)
                {
                    GridViewVirtualizingPanel.SetIsVirtualizing(groupRow, this.EnableRowVirtualization);
                    groupRow.ParentDataControl = this.Owner;

                    // An explicit GroupRowStyle takes priority, so GroupRowStyleSelector is
                    // consulted only when no GroupRowStyle is set; with neither set, the row keeps
                    // its current style.
                    if (this.GroupRowStyle != null)
                    {
                        groupRow.Style = this.GroupRowStyle;
                    }
                    else if (this.GroupRowStyleSelector != null)
                    {
                        groupRow.Style = this.GroupRowStyleSelector.SelectStyle(groupRow.DataContext, groupRow);
                    }

                    // The saved IsExpanded value is restored after PrepareItemContainer, so the
                    // stored state is applied last on a row that may be reused for another group.
                    groupRow.PrepareItemContainer();
                    this.RestoreGroupPropeprties(groupRow);
                }
            }

            /// <summary>
            /// Reads the saved IsExpanded value through RestoreItemValue, using the row's
            /// GroupUniqueKey as the key.
            /// </summary>
            private void RestoreGroupPropeprties(GridViewGroupRow groupRow)
            {
                var group = groupRow.GroupUniqueKey;
                this.RestoreItemValue(groupRow, GridViewGroupRow.IsExpandedProperty, group);
            }

            /// <summary>
            /// Clears a group row when its container is released. Only the row's ItemsSource is
            /// reset, and only when both the element is a GridViewGroupRow and the item is an
            /// IGroup.
            /// </summary>
            public override void ClearContainerForGroup(DependencyObject element, object item)
            {
                GridViewGroupRow groupRow = element as GridViewGroupRow;
                IGroup group = item as IGroup;

                if (groupRow != null && group != null)
                {
                    // Dropping the ItemsSource detaches the row from the old group's items, so a
                    // recycled row does not keep showing them.
                    groupRow.ClearValue(Telerik.Windows.Controls.BaseItemsControl.ItemsSourceProperty);
                }
            }

            /// <summary>
            /// Expands a group and every ancestor above it, so the group can actually be seen. The
            /// state is stored for all of them, even those without a realized row, and then
            /// IsExpanded is set on each row that is realized.
            /// </summary>
            public override void ExpandGroup(IGroup group)
            {
                if (group == null)
                {
                    throw new ArgumentNullException("group");
                }

                // Stores true for every group on the path. When an ancestor's row is realized
                // later, PrepareContainerForGroup restores it as expanded.
                IEnumerable<IGroup> groupsPath = group.ParentsAndSelf();
                foreach (IGroup item in groupsPath)
                {
                    this.StoreGroupExpandState(item, true);
                }

                // Only rows reachable from the top down are updated; the walk ends at the first
                // group on the path that has no container.
                foreach (var groupRow in this.GetGroupRows(groupsPath))
                {
                    groupRow.IsExpanded = true;
                }
            }

            /// <summary>
            /// Collapses a single group. Only its own stored state becomes false; the stored state
            /// of its ancestors is left unchanged.
            /// </summary>
            public override void CollapseGroup(IGroup group)
            {
                if (group == null)
                {
                    throw new ArgumentNullException("group");
                }

                this.StoreGroupExpandState(group, false);

                // The row lookup walks the whole path from the top so it can reach the nested
                // generator that holds this group's row.
                IEnumerable<IGroupRow> groupPath = this.GetGroupRows(group.ParentsAndSelf());
                // The last realized row on the path receives IsExpanded = false; when no row on
                // the path is realized, only the stored state changes.
                var row = groupPath.LastOrDefault();
                if (row != null)
                {
                    row.IsExpanded = false;
                }
            }

            /// <summary>
            /// Stores true for every group at every level and expands all reachable realized group
            /// rows.
            /// </summary>
            public override void ExpandAllGroups()
            {
                this.ToggleGroupsExpandStateRecursive(true);
                // The panel's index storage is invalidated after expanding, because expanded
                // groups change how many rows the panel lays out. Collapsing all groups does not
                // do this.
                if (this.VirtualizingPanel != null)
                {
                    this.VirtualizingPanel.InvalidateIndexStorage();
                }
            }

            public override void CollapseAllGroups()
            {
                this.ToggleGroupsExpandStateRecursive(false);
            }

            /// <summary>
            /// Saves a group's expand state in ItemStorage. The key is group.GetHashCode(), so
            /// groups with equal hash codes share a single entry. IsGroupExpanded reads back
            /// through the same key.
            /// </summary>
            public override void StoreGroupExpandState(IGroup group, bool isExpanded)
            {
                int key = group.GetHashCode();
                this.ItemStorage.SetValue(key, GridViewGroupRow.IsExpandedProperty, isExpanded);
            }

            public override void OnShowGroupFootersChange()
            {
                this.Owner.OnPropertyChanged("ShowGroupFooters");
            }

            /// <summary>
            /// Publishes the scrolling flag to the owner and, when a scroll indicator exists, tells
            /// it which data item or top-level group matches the given index.
            /// </summary>
            public override void UpdateScrollIndicator(bool isScrolling, int itemIndex)
            {
                this.Owner.IsScrolling = isScrolling;

                if (this.Owner.ScrollIndicator != null && this.Items != null)
                {
                    // Without grouping the index refers to a flat item; with grouping it refers to
                    // a top-level group.
                    if (!this.Items.IsGrouped)
                    {
                        // The index is shifted by one before the lookup. For example, an incoming
                        // -1 becomes 0 and shows the first item, while an incoming Count - 1
                        // becomes Count and fails the range check, so nothing is updated.
                        itemIndex++;
                        if (itemIndex >= 0 && itemIndex < this.Items.Count)
                        {
                            // When the ItemsSource is a VirtualQueryableCollectionView, the item
                            // is taken by enumerating Items with ElementAtOrDefault rather than by
                            // the indexer; other sources use the indexer.
                            object dataItem = this.Owner.ItemsSource is VirtualQueryableCollectionView ? this.Items.OfType<object>().ElementAtOrDefault(itemIndex) : this.Items[itemIndex];
                            this.Owner.ScrollIndicator.UpdateDataItem(dataItem);
                        }
                    }
                    else if (this.Items.Groups != null && itemIndex >= 0 && itemIndex < this.Items.Groups.Count)
                    {
                        // In grouped mode the index is used as it is, without the shift applied in
                        // flat mode, and is checked against the top-level group count.
                        this.Owner.ScrollIndicator.UpdateGroupItem(this.Items.Groups[itemIndex] as IGroup);
                    }
                }
            }

            /// <summary>
            /// Applies one expand state to all groups. The state is stored first for every group
            /// found through Subgroups, including groups with no realized row, and then it is
            /// pushed to the rows that are realized.
            /// </summary>
            private void ToggleGroupsExpandStateRecursive(bool isExpanded)
            {
                // Covering unrealized groups here means rows created later pick up the same state
                // through PrepareContainerForGroup.
                IEnumerable<IGroup> allGroups = this.Groups.SelectRecursive(g => g.Subgroups);
                foreach (IGroup group in allGroups)
                {
                    this.StoreGroupExpandState(group, isExpanded);
                }

                // Starts from the top-level groups and generator; each nested level is searched
                // through its parent row's own generator.
                foreach (var groupRow in GetGroupRowsRecursive(this.Groups, this.ItemContainerGeneratorInternal))
                {
                    groupRow.IsExpanded = isExpanded;
                }
            }

            /// <summary>
            /// Lazily yields the realized group rows along a path of groups, starting from the
            /// top-level generator. After each row is found, the search moves into that row's own
            /// generator for the next group on the path.
            /// </summary>
            private IEnumerable<IGroupRow> GetGroupRows(IEnumerable<IGroup> groups)
            {
                IContainerGenerator generator = this.ItemContainerGeneratorInternal;

                foreach (IGroup group in groups)
                {
                    if (generator != null)
                    {
                        GridViewGroupRow groupRow = generator.ContainerFromItem(group) as GridViewGroupRow;
                        // The walk ends at the first group with no realized row, because deeper
                        // rows can only be reached through that row's generator.
                        if (groupRow == null)
                        {
                            break;
                        }

                        // The next group is looked up in this row's generator. If the row has no
                        // generator, later groups are skipped without yielding anything.
                        generator = groupRow.ItemContainerGenerator;
                        yield return groupRow;
                    }
                }
            }

            /// <summary>
            /// Yields realized group rows depth-first: each row is returned before the rows of its
            /// subgroups, which are searched with that row's own generator.
            /// </summary>
            private static IEnumerable<GridViewGroupRow> GetGroupRowsRecursive(IEnumerable<IGroup> groups, IContainerGenerator generator)
            {
                foreach (IGroup group in groups)
                {
                    if (generator != null)
                    {
                        GridViewGroupRow groupRow = generator.ContainerFromItem(group) as GridViewGroupRow;
                        if (groupRow == null)
                        {
                            // The loop stops at the first group in a level that has no realized
                            // GridViewGroupRow, so later siblings in that level are not visited.
                            break;
                        }

                        yield return groupRow;

                        foreach (var row in GetGroupRowsRecursive(@group.Subgroups, groupRow.ItemContainerGenerator))
                        {
                            yield return row;
                        }
                    }
                }
            }

            /// <summary>
            /// Finds the realized GridViewRow for a data item. When grouping, it first descends
            /// through the realized group rows of the item's innermost group and then asks the
            /// deepest generator it reached; it returns null if no generator is available or no
            /// GridViewRow is found.
            /// </summary>
            public override GridViewRow GetRowForItem(object item, bool forceGroupExpand)
            {
                IContainerGenerator generator = this.ItemContainerGeneratorInternal;

                // Both the owner's grouping flag and the collection view's own grouping must be
                // true; otherwise the item is looked up in the top-level generator.
                if (this.IsGrouping && this.Items.CollectionView.IsGrouped)
                {
                    // FindLastLevelGroupByItem returns the innermost group holding the item; when
                    // it returns null, the lookup falls back to the top-level generator.
                    QueryableCollectionViewGroup group = this.Items.CollectionView.RootQCVGGroup.FindLastLevelGroupByItem(item);
                    if (group != null)
                    {
                        List<IGroup> groupsPath = group.ParentsAndSelf().ToList();

                        // Expanding the innermost group also stores and applies expanded state for
                        // all of its ancestors, through ExpandGroup.
                        if (forceGroupExpand)
                        {
                            this.ExpandGroup(groupsPath.Last());
                        }

                        // Each step replaces the generator with the group row's own generator. If
                        // a row on the path is not realized, the loop stops and the search happens
                        // in the deepest generator reached.
                        foreach (IGroup subGroup in groupsPath)
                        {
                            if (generator != null)
                            {
                                GridViewGroupRow groupRow = generator.ContainerFromItem(subGroup) as GridViewGroupRow;
                                if (groupRow == null)
                                {
                                    break;
                                }

                                generator = groupRow.ItemContainerGenerator;
                            }
                        }
                    }
                }

                if (generator != null)
                {
                    return generator.ContainerFromItem(item) as GridViewRow;
                }

                return null;
            }

            /// <summary>
            /// Reports whether a group is expanded. While grouping, a stored value under the
            /// group's hash code wins.
            /// </summary>
            public override bool IsGroupExpanded(IGroup group)
            {
                if (this.IsGrouping)
                {
                    int key = group.GetHashCode();
                    object isExpandedValue;
                    if (this.ItemStorage.TryGetValue(key, GridViewGroupRow.IsExpandedProperty, out isExpandedValue))
                    {
                        return (bool)isExpandedValue;
                    }
                }

                // Used when grouping is off or no state has been stored for the group, so
                // AutoExpandGroups acts as the default expand state.
                return this.AutoExpandGroups;
            }

            /// <summary>
            /// Forwards a property change to the group rows that are direct children of the
            /// virtualizing panel. Nested rows are not reached here unless those rows pass the
            /// change on themselves.
            /// </summary>
            public override void NotifyChildGroupRows(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
            {
                if (this.VirtualizingPanel != null)
                {
                    foreach (GridViewGroupRow childRow in this.VirtualizingPanel.Children.OfType<GridViewGroupRow>())
                    {
                        childRow.NotifyPropertyChanged(d, propertyName, e, target);
                    }
                }
            }

            /// <summary>
            /// Finds the realized row for a data item; a null item gives null.
            /// </summary>
            public override RadRowItem FindContainerForDataItem(object item)
            {
                if (item == null)
                {
                    return null;
                }

                // When grouping, the search goes through the visual tree of ItemsHost panels
                // rather than the generators, so it can reach data rows nested inside group rows.
                if (this.IsGrouping)
                {
                    return NestedLayoutStrategy.GetContainerFromItemRecursive(this.Owner, item);
                }

                return this.ItemContainerGeneratorInternal.ContainerFromItem(item) as RadRowItem;
            }

            /// <summary>
            /// Searches an items control's ItemsHost children depth-first and returns the first
            /// data row whose Item equals the data item, or null if none is found.
            /// </summary>
            private static RadRowItem GetContainerFromItemRecursive(BaseItemsControl itemsControl, object dataItem)
            {
                RadRowItem result = null;
                if (itemsControl != null && itemsControl.ItemsHost != null)
                {
                    foreach (var row in itemsControl.ItemsHost.Children)
                    {
                        var groupRow = row as GridViewGroupRow;
                        if (groupRow != null)
                        {
                            // A group row is searched recursively before moving on; a match found
                            // inside it ends the whole search through the check below.
                            result = NestedLayoutStrategy.GetContainerFromItemRecursive(groupRow, dataItem);
                        }

                        var dataRow = row as GridViewRow;
                        // Object.Equals is used so that both reference-equal items and items with
                        // value equality match.
                        if (dataRow != null && Object.Equals(dataRow.Item, dataItem))
                        {
                            result = row as RadRowItem;
                        }

                        if (result != null)
                        {
                            return result;
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// Scrolls to a row by its overall index. The index is first turned into one index per
            /// grouping level, and then the recursive walk starts from the owner.
            /// </summary>
            public override void ScrollRowIndexIntoView(int index, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
            {
                Queue<int> indexesQueue = this.GenerateIndexesQueue(index);
                this.ScrollIndexIntoViewRecursive(this.Owner, index, indexesQueue, scrollFinishedCallback, scrollFailedCallback);
            }

            /// <summary>
            /// Scrolls to a data item. A stack holds the groups from outermost to innermost with
            /// the item at the bottom, and the recursive walk starts from the owner.
            /// </summary>
            public override void ScrollRowIntoView(object dataItem, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
            {
                Stack<object> itemStack = this.GenerateScrollingStack(dataItem);
                this.ScrollIntoViewRecursive(this.Owner, dataItem, itemStack, scrollFinishedCallback, scrollFailedCallback);
            }

            /// <summary>
            /// Converts a flat row index into a queue of indexes, one per level: a group index for
            /// each grouping level, then the item's index inside the innermost group. Without
            /// grouping the queue holds only the index.
            /// </summary>
            private Queue<int> GenerateIndexesQueue(int index)
            {
                Queue<int> result = new Queue<int>();
                if (this.IsGrouping)
                {
                    if (this.Items != null && this.Items.CollectionView != null)
                    {
                        QueryableCollectionViewGroupRoot root = this.Items.CollectionView.RootQCVGGroup;
                        if (root != null)
                        {
                            // The walk starts at the root group and goes down one level for each
                            // pass of the loop.
                            QueryableCollectionViewGroup currentGroup = root;
                            int groupIndex = 0;
                            while (currentGroup != null)
                            {
                                // Finds the subgroup whose range of items holds the index by
                                // adding up the ItemCount of the groups before it.
                                if (currentGroup.HasSubgroups)
                                {
                                    int tempIndex = 0;
                                    foreach (QueryableCollectionViewGroup group in currentGroup.Items)
                                    {
                                        // Example: the root has subgroups A with 5 items and B
                                        // with 3 items, and the index is 6. A is skipped because 0
                                        // + 5 > 6 is false, so tempIndex becomes 5 and groupIndex
                                        // becomes 1. B matches because 5 + 3 > 6.
                                        if (tempIndex + group.ItemCount > index)
                                        {
                                            break;
                                        }

                                        tempIndex += group.ItemCount;
                                        groupIndex++;
                                    }

                                    // Makes the index relative to the chosen subgroup. In the
                                    // example it becomes 6 - 5 = 1, and group index 1 is enqueued.
                                    index -= tempIndex;
                                    result.Enqueue(groupIndex);
                                }
                                else
                                {
                                    // At a leaf group the remaining index is the item's position
                                    // inside it. In the example B has no subgroups, so 1 is
                                    // enqueued and the queue is [1, 1].
                                    result.Enqueue(index);
                                }

                                // At a leaf level the items are data items rather than groups, so
                                // this cast gives null and the loop ends.
                                currentGroup = currentGroup.Items[groupIndex] as QueryableCollectionViewGroup;

                                // Reset so the next level counts its subgroups from zero.
                                groupIndex = 0;
                            }
                        }
                    }
                }
                else
                {
                    result.Enqueue(index);
                }

                return result;
            }

            /// <summary>
            /// Walks the queue of indexes one level at a time. At each level the index is brought
            /// into view in the element's panel; when the panel reports the element, it is expanded
            /// if it is a group row, and the walk goes on inside it on the dispatcher.
            /// </summary>
            private void ScrollIndexIntoViewRecursive(
                                    FrameworkElement element,
                                    int originalIndex,
                                    Queue<int> indexesQueue,
                                    Action<FrameworkElement> scrollFinishedCallback,
                                    Action scrollFailedCallback)
            {
                // An empty queue means the target element has been reached, or the walk has gone
                // as far as it can.
                if (indexesQueue.Count == 0)
                {
                    // If the target is still outside the viewport, the whole scroll restarts from
                    // the original index with a freshly built queue. BringIntoViewAttempts caps
                    // this at 100 retries.
                    if (this.VirtualizingPanel != null && !this.VirtualizingPanel.IsInViewport(element) && this.BringIntoViewAttempts < 100)
                    {
                        this.BringIntoViewAttempts++;
                        this.ScrollRowIndexIntoView(originalIndex, scrollFinishedCallback, scrollFailedCallback);
                        return;
                    }
                    // Finished or failed scrolling
                    System.Action scrollCallback = null;

                    // The success callback gets the element only when it is finally in the
                    // viewport; otherwise the failure callback runs.
                    if (this.VirtualizingPanel != null && this.VirtualizingPanel.IsInViewport(element))
                    {
                        scrollCallback = scrollFinishedCallback != null ? () =>
                        {
                            scrollFinishedCallback(element);
                        } : (System.Action)null;
                    }
                    else
                    {
                        scrollCallback = scrollFailedCallback != null ? () =>
                        {
                            scrollFailedCallback();
                        } : (System.Action)null;
                    }

                    // Clears the mark on every group row that contains the reached row.
                    this.UnMarkScrolledGroupRows(element);

                    if (scrollCallback != null)
                    {
                        // Callbacks run on the dispatcher at Render priority, after the call that
                        // reached this point has returned.
                        this.Owner.Dispatcher.BeginInvoke(scrollCallback, DispatcherPriority.Render, new object[0]);
                    }

                    // The retry counter is reset so the next scroll request starts again at zero
                    // retries.
                    this.BringIntoViewAttempts = 0;
                    return;
                }

                // If the element is not a BaseItemsControl with a GridViewVirtualizingPanel and a
                // GridViewItemContainerGenerator, the method returns without calling either
                // callback.
                BaseItemsControl baseItemsControl = element as BaseItemsControl;
                if (baseItemsControl != null)
                {
                    GridViewVirtualizingPanel panel = baseItemsControl.ItemsHost as GridViewVirtualizingPanel;
                    if (panel != null)
                    {
                        GridViewItemContainerGenerator generator = panel.ItemContainerGenerator as GridViewItemContainerGenerator;

                        if (generator != null)
                        {
                            // Dequeuing here makes the queue shared state that later levels
                            // continue from.
                            int index = indexesQueue.Dequeue();
                            // The index is checked against the owner's Items.Count; an index
                            // outside that range ends the walk with the failure callback.
                            if (index < 0 || index >= this.Items.Count)
                            {
                                // Failed scrolling
                                System.Action scrollCallback = scrollFailedCallback != null ? () =>
                                {
                                    scrollFailedCallback();
                                } : (System.Action)null;

                                if (scrollCallback != null)
                                {
                                    this.Owner.Dispatcher.BeginInvoke(scrollCallback, DispatcherPriority.Render, new object[0]);
                                }
                                return;
                            }

                            // The handler is declared before it is assigned so that the lambda can
                            // refer to itself and unsubscribe.
                            EventHandler<BroughtIntoViewEventArgs> broughtIntoViewEventHandler = null;
                            broughtIntoViewEventHandler = (s, e) =>
                            {
                                // It unsubscribes first, so it runs only once per level even
                                // though the panel keeps raising the event.
                                panel.ElementBroughtIntoView -= broughtIntoViewEventHandler;

                                GridViewGroupRow groupRow = e.Element as GridViewGroupRow;
                                if (groupRow != null)
                                {
                                    // Expanding a group row lets its own panel realize children,
                                    // which the next level needs.
                                    groupRow.IsExpanded = true;
                                }

                                // The next level continues on the dispatcher at Render priority,
                                // so the expanded row can build its ItemsHost and generator before
                                // they are looked up.
                                System.Action scrollCallback = () =>
                                {
                                    this.ScrollIndexIntoViewRecursive(e.Element, originalIndex, indexesQueue, scrollFinishedCallback, scrollFailedCallback);
                                };

                                this.Owner.Dispatcher.BeginInvoke(scrollCallback, DispatcherPriority.Render, new object[0]);

                                // Arrange is invalidated again because expanding the row changes
                                // the layout.
                                panel.InvalidateArrange();
                            };
                            // The handler is subscribed before BringIndexIntoView, so the event is
                            // not missed if it is raised during that call.
                            panel.ElementBroughtIntoView += broughtIntoViewEventHandler;

                            panel.BringIndexIntoView(index);
                            panel.InvalidateArrange();
                        }
                    }
                }
            }

            /// <summary>
            /// For a data row in grouped mode, walks up through every enclosing GridViewGroupRow
            /// and clears its MarkDecorator mark.
            /// </summary>
            private void UnMarkScrolledGroupRows(FrameworkElement element)
            {
                GridViewRow groupRow = element as GridViewRow;
                if (groupRow != null && this.IsGrouping)
                {
                    GridViewGroupRow parentRow = groupRow.ParentOfType<GridViewGroupRow>();
                    while (parentRow != null)
                    {
                        MarkDecorator.SetMarked(parentRow, false);
                        parentRow = parentRow.ParentOfType<GridViewGroupRow>();
                    }
                }
            }

            /// <summary>
            /// Walks the stack of groups and the final data item one level at a time. Each object's
            /// index in the current level's generator is brought into view, and the walk continues
            /// inside the element the panel reports.
            /// </summary>
            private void ScrollIntoViewRecursive(
                                FrameworkElement element,
                                object item,
                                Stack<object> itemStack,
                                Action<FrameworkElement> scrollFinishedCallback,
                                Action scrollFailedCallback)
            {
                if (itemStack.Count == 0)
                {
                    // At this point item is the last object popped, which is the data item at the
                    // bottom of the stack. Each retry rebuilds the stack from that item, up to 100
                    // retries.
                    if (this.VirtualizingPanel != null && !this.VirtualizingPanel.IsInViewport(element) && this.BringIntoViewAttempts < 100)
                    {
                        this.BringIntoViewAttempts++;
                        this.ScrollRowIntoView(item, scrollFinishedCallback, scrollFailedCallback);
                        return;
                    }

                    // Finished or failed scrolling
                    System.Action scrollCallback = null;
                    if (this.VirtualizingPanel != null && this.VirtualizingPanel.IsInViewport(element))
                    {
                        scrollCallback = scrollFinishedCallback != null ? () =>
                        {
                            scrollFinishedCallback(element);
                        } : (System.Action)null;
                    }
                    else
                    {
                        scrollCallback = scrollFailedCallback != null ? () =>
                        {
                            scrollFailedCallback();
                        } : (System.Action)null;
                    }

                    this.UnMarkScrolledGroupRows(element);

                    if (scrollCallback != null)
                    {
                        this.Owner.Dispatcher.BeginInvoke(scrollCallback, DispatcherPriority.Render, new object[0]);
                    }

                    this.BringIntoViewAttempts = 0;
                    return;
                }

                BaseItemsControl baseItemsControl = element as BaseItemsControl;
                if (baseItemsControl != null)
                {
                    GridViewVirtualizingPanel panel = baseItemsControl.ItemsHost as GridViewVirtualizingPanel;
                    if (panel != null)
                    {
                        GridViewItemContainerGenerator generator = panel.ItemContainerGenerator as GridViewItemContainerGenerator;

                        if (generator != null)
                        {
                            // Pop order is outermost group first, then inner groups, then the data
                            // item itself.
                            object dataItem = itemStack.Pop();
                            // IndexOf is run against this level's generator items; a group or item
                            // that is not in this level gives -1.
                            int index = generator.Items.IndexOf(dataItem);
                            // An object missing from this level ends the walk with the failure
                            // callback.
                            if (index < 0)
                            {
                                // Failed scrolling
                                System.Action scrollCallback = scrollFailedCallback != null ? () =>
                                {
                                    scrollFailedCallback();
                                } : (System.Action)null;

                                if (scrollCallback != null)
                                {
                                    this.Owner.Dispatcher.BeginInvoke(scrollCallback, DispatcherPriority.Render, new object[0]);
                                }
                                return;
                            }

                            // Works like the index version: a one-shot handler expands a group
                            // row, continues the walk inside it at Render priority, and
                            // invalidates arrange.
                            EventHandler<BroughtIntoViewEventArgs> broughtIntoViewEventHandler = null;
                            broughtIntoViewEventHandler = (s, e) =>
                            {
                                panel.ElementBroughtIntoView -= broughtIntoViewEventHandler;

                                GridViewGroupRow groupRow = e.Element as GridViewGroupRow;
                                if (groupRow != null)
                                {
                                    groupRow.IsExpanded = true;
                                }

                                System.Action scrollCallback = () =>
                                {
                                    // The popped object is passed on as the current item, so when
                                    // the stack is empty the retry check uses the data item.
                                    this.ScrollIntoViewRecursive(e.Element, dataItem, itemStack, scrollFinishedCallback, scrollFailedCallback);
                                };

                                this.Owner.Dispatcher.BeginInvoke(scrollCallback, DispatcherPriority.Render, new object[0]);

                                panel.InvalidateArrange();
                            };
                            panel.ElementBroughtIntoView += broughtIntoViewEventHandler;

                            panel.BringIndexIntoView(index);
                            panel.InvalidateArrange();
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the stack used by ScrollRowIntoView, with the outermost group on top, inner
            /// groups under it, and the data item at the bottom. Without grouping it holds only the
            /// item.
            /// </summary>
            private Stack<object> GenerateScrollingStack(object dataItem)
            {
                Stack<object> itemStack = new Stack<object>();
                // Groups are first collected innermost-on-top in a separate stack, and then copied
                // over so that their order is reversed.
                Stack<object> groupStack = new Stack<object>();

                if (this.IsGrouping)
                {
                    bool needStandartGrouping = false;

                    if (this.Items != null && this.Items.CollectionView != null)
                    {
                        QueryableCollectionViewGroupRoot root = this.Items.CollectionView.RootQCVGGroup;
                        if (root != null)
                        {
                            QueryableCollectionViewGroup currentGroup = root;
                            // Each GroupInfo describes one grouping level. The item's key for that
                            // level is matched against the subgroups of the group found so far.
                            foreach (var info in root.GroupInfos)
                            {
                                // The key function is applied to the data item itself, giving the
                                // value the item is grouped by at this level.
                                var key = info.GroupKeyFunction(dataItem);
                                var foundGroups = currentGroup.Items.OfType<QueryableCollectionViewGroup>().Where(g => Object.Equals(g.Key, key));

                                // If no subgroup matches, currentGroup stays the same and the next
                                // level's key is searched among the same group's items.
                                if (foundGroups.Count() > 0)
                                {
                                    currentGroup = foundGroups.First();
                                    groupStack.Push(currentGroup);
                                }
                            }

                            // The data item is pushed first so that it ends up at the bottom and
                            // is popped last.
                            itemStack.Push(dataItem);

                            // Enumerating a Stack goes from top to bottom. For example, with
                            // levels Country then City, groupStack enumerates City, then Country;
                            // pushing them in that order puts Country on top of itemStack, then
                            // City, then the item.
                            foreach (var group in groupStack)
                            {
                                itemStack.Push(group);
                            }
                        }
                        else
                        {
                            needStandartGrouping = true;
                        }
                    }
                    else
                    {
                        needStandartGrouping = true;
                    }

                    // Used when the collection view or its root group is not available; the path
                    // then comes from the owner's Groups.
                    if (needStandartGrouping)
                    {
                        itemStack.Push(dataItem);

                        if (this.IsGrouping)
                        {
                            IGroup group = this.Groups.FindGroupByItem(dataItem);

                            if (group != null)
                            {
                                // The reversed parent path is pushed innermost group first, so the
                                // outermost group ends up on top, the same order as the branch
                                // above.
                                var groupPath = group.ParentsAndSelf().Reverse();

                                foreach (IGroup groupName in groupPath)
                                {
                                    itemStack.Push(groupName);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without grouping the stack holds only the item, so the walk makes a single
                    // bring-into-view step in the owner's panel.
                    itemStack.Push(dataItem);
                }

                return itemStack;
            }
        }
    }
}
