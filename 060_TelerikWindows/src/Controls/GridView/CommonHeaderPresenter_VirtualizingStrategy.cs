/*
 * Builds column-group headers as GridViewColumnGroupRow elements, one per nesting level, each fed
 * a ColumnGroupRowItem that describes that level's headers. It also keeps GroupNames, a registry
 * of group names, used to reject duplicate names when groups are added at the top level or as
 * children. It assigns the grid as each group's DataControl. A refresh clears per-column header
 * info, the cached column orders and the level and row dictionaries, then rebuilds levels 0 to
 * RowCount - 1 and adds their rows to the Grid with level 0 at the bottom. Scrolling only
 * remeasures the existing rows' cells, and width changes are forwarded to the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public partial class CommonHeaderPresenter
    {
        private class VirtualizingStrategy : ColumnGroupsLayoutStrategy
        {
            /// <summary>
            /// Maps each level number to the item describing that level's headers; filled by
            /// RealizeHeaders and cleared on refresh.
            /// </summary>
            private Dictionary<int, ColumnGroupRowItem> columnGroupLevels;
            /// <summary>
            /// Row element per level number; a row is created once per level and reused until the
            /// next refresh.
            /// </summary>
            private Dictionary<int, GridViewColumnGroupRow> realizedColumnGroupRows = new Dictionary<int, GridViewColumnGroupRow>();

            /// <summary>
            /// Registered group names; adding a group whose name, or a descendant's name, is
            /// already here throws.
            /// </summary>
            internal readonly HashSet<string> GroupNames = new HashSet<string>();

            public VirtualizingStrategy(CommonHeaderPresenter presenter)
            {
                this.ParentPresenter = presenter;
            }

            /// <summary>
            /// Re-subscribes on each DataLoaded; the remove-then-add in both helpers keeps a single
            /// subscription per handler.
            /// </summary>
            protected override void OnParentGridDataLoaded(object sender, EventArgs e)
            {
                this.SubscribeToColumnsEvents();
                this.SubscribeToColumnGroupsEvents();
            }

            private void SubscribeToColumnsEvents()
            {
                this.ParentPresenter.gridView.InternalColumns.CollectionChanged -= this.OnInternalColumnsCollectionChanged;
                this.ParentPresenter.gridView.InternalColumns.CollectionChanged += this.OnInternalColumnsCollectionChanged;
            }

            private void SubscribeToColumnGroupsEvents()
            {
                this.ParentPresenter.gridView.ColumnGroups.CollectionChanged -= this.OnColumnGroupsCollectionChanged;
                this.ParentPresenter.gridView.ColumnGroups.CollectionChanged += this.OnColumnGroupsCollectionChanged;
            }

            /// <summary>
            /// Pre-order walk over all descendants, not including the given group itself.
            /// </summary>
            internal void TraverseColumnGroups(GridViewColumnGroup group, Action<GridViewColumnGroup> action)
            {
                foreach (GridViewColumnGroup childGroup in group.ChildGroups)
                {
                    action(childGroup);
                    this.TraverseColumnGroups(childGroup, action);
                }
            }

            internal override bool InitializeVisuals()
            {
                if (this.ParentPresenter.gridView != null)
                {
                    this.ParentPresenter.gridView.DataLoaded += this.OnParentGridDataLoaded;

                    this.SubscribeToColumnsEvents();
                    this.SubscribeToColumnGroupsEvents();

                    // Registers existing group names and hands the grid to the groups. Top-level
                    // groups always receive the grid, while a descendant receives it only when its
                    // name was not registered yet.
                    foreach (GridViewColumnGroup columnGroup in this.ParentPresenter.ColumnGroups)
                    {
                        columnGroup.DataControl = this.ParentPresenter.gridView;

                        if (!this.GroupNames.Contains(columnGroup.Name))
                        {
                            this.GroupNames.Add(columnGroup.Name);
                        }

                        this.TraverseColumnGroups(columnGroup, c =>
                            {
                                if (!this.GroupNames.Contains(c.Name))
                                {
                                this.GroupNames.Add(c.Name);
                                c.DataControl = columnGroup.DataControl;
                                }
                            });
                    }
                }

                this.ParentPresenter.CommonHeadersGrid = this.ParentPresenter.GetChildByName("PART_CommonHeadersContainer") as Grid;

                return this.ParentPresenter.gridView != null && this.ParentPresenter.CommonHeadersGrid != null;
            }

            protected override void OnInternalColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                this.RefreshCommonHeaders();
            }

            protected override void OnColumnGroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Only the first added item and the first removed item are handled.
                if (e.NewItems != null && e.NewItems.Count > 0)
                {
                    var columnGroup = e.NewItems[0] as GridViewColumnGroup;

                        // A duplicate top-level name throws InvalidOperationException, and a
                        // duplicate among its descendants throws ArgumentException. Both are
                        // checked before the group gets the grid.
                        if (this.GroupNames.Contains(columnGroup.Name))
                        {
                        throw new InvalidOperationException("A column group with this name already exists.");
                    }

                    // The lambda checks each child's name, then registers the child. The children
                    // get the grid below, when the group's DataControl setter passes it down.
                    this.TraverseColumnGroups(columnGroup, c =>
                        {
                            if (this.GroupNames.Contains(c.Name))
                            {
                                throw new ArgumentException("A column group with this name already exists.");
                            }

                            this.GroupNames.Add(c.Name);
                        });

                        this.GroupNames.Add(columnGroup.Name);

                    if (columnGroup != null)
                    {
                        columnGroup.DataControl = this.ParentPresenter.gridView;
                    }
                }

                // Removing a group unregisters its name, ungroups visible columns that named it,
                // then empties its ChildGroups. The count is read first because each RemoveAt(0)
                // shrinks the collection.
                if (e.OldItems != null && e.OldItems.Count > 0)
                {
                    var columnGroup = e.OldItems[0] as GridViewColumnGroup;
                    this.GroupNames.Remove(columnGroup.Name);
                    this.RemoveInvalidColumnGroupsFromColumns(columnGroup);

                    var itemsToDelete = columnGroup.ChildGroups.Count;
                    for (int i = 0; i < itemsToDelete; i++)
                    {
                        columnGroup.ChildGroups.RemoveAt(0);
                    }
                }

                // A reset clears the whole name registry and ungroups every visible column.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    this.GroupNames.Clear();

                    foreach (var column in this.ParentPresenter.OrderedColumns)
                    {
                        column.ColumnGroup = null;
                    }
                }

                this.RefreshCommonHeaders();
            }

            /// <summary>
            /// Only visible columns that have a group set are checked, and they are matched by the
            /// column's group name.
            /// </summary>
            internal void RemoveInvalidColumnGroupsFromColumns(GridViewColumnGroup columnGroup)
            {
                foreach (var column in this.ParentPresenter.OrderedColumns)
                {
                    if (column.ColumnGroup != null && column.ColumnGroupName == columnGroup.Name)
                    {
                        column.ColumnGroup = null;
                    }
                }
            }

            internal Dictionary<int, ColumnGroupRowItem> ColumnGroupLevels
            {
                get
                {
                    if (this.columnGroupLevels == null)
                    {
                        this.columnGroupLevels = new Dictionary<int, ColumnGroupRowItem>();
                    }

                    return this.columnGroupLevels;
                }
            }

            private void GenerateColumnGroupRows()
            {
                foreach (var level in this.ColumnGroupLevels.Values)
                {
                    // A row is built only for a level that has none yet, and it is given the grid.
                    if (!this.realizedColumnGroupRows.ContainsKey(level.LevelNumber))
                    {
                        var row = new GridViewColumnGroupRow(level);
                        row.GridViewDataControl = this.ParentPresenter.gridView;
                        this.realizedColumnGroupRows.Add(level.LevelNumber, row);
                    }
                }

                // Adds one row definition for each row, so the Grid ends up with one row per level.
                foreach (var row in this.realizedColumnGroupRows.Values.Reverse())
                {
                    this.ParentPresenter.CommonHeadersGrid.RowDefinitions.Add(new RowDefinition());

                    if (!this.ParentPresenter.CommonHeadersGrid.Children.Contains(row))
                    {
                        // Level 0 goes in the bottom Grid row: with RowCount 3, level 0 lands in
                        // row 2 and level 2 in row 0.
                        Grid.SetRow(row, this.RowCount - 1 - row.Level.LevelNumber);
                        this.ParentPresenter.CommonHeadersGrid.Children.Add(row);
                    }
                }
            }

            /// <summary>
            /// Counts the group and its ancestors through ParentGroup: a root group gives 1, its
            /// child 2, and no group 0.
            /// </summary>
            private int GetDepth(GridViewColumnGroup group)
            {
                if (group == null)
                {
                    return 0;
                }

                return group.ParentGroup == null ? 1 : 1 + this.GetDepth(group.ParentGroup);
            }

            /// <summary>
            /// Rows are measured with unlimited space so their full desired size is known. Example:
            /// an offered size of 500 by 40 and rows of 600 by 25 and 550 by 25 give 600 by 50. The
            /// result is never smaller than the offered size.
            /// </summary>
            internal override Size MeasureOverride(Size availableSize)
            {
                var width = 0.0d;
                var height = 0.0d;

                foreach (var row in this.realizedColumnGroupRows.Values.Reverse())
                {
                    row.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                    height += row.DesiredSize.Height;
                    width = Math.Max(width, row.DesiredSize.Width);
                }

                return new Size(Math.Max(availableSize.Width, width), Math.Max(availableSize.Height, height));
            }

            /// <summary>
            /// Depth of the deepest group chain among visible columns. Ungrouped columns count 0,
            /// and no visible columns gives 0.
            /// </summary>
            internal override int RowCount
            {
                get
                {
                    return this.ParentPresenter.OrderedColumns.Count > 0
                               ? this.ParentPresenter.OrderedColumns.Max(c => this.GetDepth(c.ColumnGroup))
                               : 0;
                }
            }

            internal override void RefreshCommonHeaders()
            {
                // Does nothing before Loaded. Follows the same order as the legacy strategy, but
                // empties the panel's rows and children instead of rebuilding column definitions.
                if (this.IsPresenterLoaded)
                {
                    this.ResetDataForRealizedHeaders();
                    this.ParentPresenter.SetVisibility();
                    this.ResetPanel();
                    this.PlaceCommonHeaders();
                }
            }

            private void ResetDataForRealizedHeaders()
            {
                // The infos are cleared while the old cached list is still in place; once the
                // cache is nulled, the next read would list the current columns instead.
                foreach (var column in this.ParentPresenter.OrderedColumns)
                {
                    column.CommonHeaderInfos.Clear();
                }

                this.ParentPresenter.orderedColumns = null;
                this.ParentPresenter.allOrderedColumns = null;
                // Levels and rows are dropped so that RealizeHeaders rebuilds them against the
                // fresh column order.
                this.ColumnGroupLevels.Clear();
                this.realizedColumnGroupRows.Clear();
            }

            private void ResetPanel()
            {
                this.ParentPresenter.CommonHeadersGrid.RowDefinitions.Clear();
                this.ParentPresenter.CommonHeadersGrid.Children.Clear();
            }

            internal override void RealizeHeaders()
            {
                // Builds each missing level from 0 to RowCount - 1 from the visible columns;
                // existing levels are kept.
                for (var i = 0; i < this.RowCount; i++)
                {
                    if (!this.ColumnGroupLevels.ContainsKey(i))
                    {
                        this.ColumnGroupLevels.Add(i, ColumnGroupRowItem.CreateColumnGroupLevel(this.ParentPresenter.OrderedColumns, i, this.ParentPresenter));
                    }
                }

                this.GenerateColumnGroupRows();
            }

            internal override void PlaceCommonHeaders()
            {
                if (this.ParentPresenter.ColumnGroups == null || this.ParentPresenter.ColumnGroups.Count == 0)
                {
                    return;
                }

                // Levels are built from OrderedColumns, which is sorted by DisplayIndex, so
                // display indexes are initialized first when the grid has not created them yet.
                if (!this.ParentPresenter.gridView.InternalColumns.DisplayIndexesCreated)
                {
                    this.ParentPresenter.gridView.InternalColumns.InitializeDisplayIndexes();
                }

                this.RealizeHeaders();
            }

            internal override IEnumerable<IExportableElement> GetExportableCellsAtRow(int row)
            {
                if (this.ParentPresenter.CommonHeadersGrid == null)
                {
                    return new List<IExportableElement>();
                }

                // Here the row argument indexes the found rows in the order ChildrenOfType returns
                // them; an index out of range gives an empty list.
                var rows = this.ParentPresenter.CommonHeadersGrid.ChildrenOfType<GridViewColumnGroupRow>().ToList();
                if (rows.Count > row)
                {
                    // Only header infos tied to at least one exportable column are returned.
                    return rows[row].Level.CommonColumnHeaderInfos.Where(c => c.RelatedColumns.Any(rc => rc is IExportableColumn));
                }

                return new List<IExportableElement>();
            }

            internal override void NotifyCellsPropertyChanged(string propertyName, DependencyPropertyChangedEventArgs e)
            {
                if (this.ParentPresenter.CommonHeadersGrid == null)
                {
                    return;
                }

                // On a horizontal scroll, each realized row that has a cells panel gets its cells
                // and panel remeasured. Rows whose presenter is not built yet are skipped.
                if (e.Property == GridViewDataControl.HorizontalScrollOffsetProperty)
                {
                    foreach (GridViewColumnGroupRow realizedRow in this.realizedColumnGroupRows.Values)
                    {
                        if (realizedRow.CellsPresenter != null && realizedRow.CellsPresenter.GridViewCellsPanel != null)
                        {
                            foreach (GridViewCellBase cell in realizedRow.Cells)
                            {
                                cell.InvalidateMeasure();
                            }

                            realizedRow.CellsPresenter.GridViewCellsPanel.InvalidateMeasure();
                        }
                    }
                }

                // A change in the frozen column count rebuilds everything.
                if (e.Property == GridViewDataControl.FrozenColumnCountProperty)
                {
                    this.RefreshCommonHeaders();
                }
            }

            internal void NotifyRowsOnWidthChanged()
            {
                foreach (GridViewColumnGroupRow realizedRow in this.realizedColumnGroupRows.Values)
                {
                    realizedRow.NotifyColumnWidthChanged();
                }
            }

            /// <summary>
            /// For children added to a group, the new group and all its descendants are checked
            /// against the registry, then the new group's name is registered. Removed children are
            /// cleared through ClearGroup. In either case the layout is then rebuilt.
            /// </summary>
            internal void OnChildGroupCollectionChanged(NotifyCollectionChangedEventArgs eventArgs)
            {
                if (eventArgs.NewItems != null && eventArgs.NewItems.Count > 0)
                {
                    var newGroup = eventArgs.NewItems[0] as GridViewColumnGroup;
                    if (newGroup != null)
                    {
                        if (this.GroupNames.Contains(newGroup.Name))
                        {
                            throw new ArgumentException("A column group with this name already exists.");
                        }

                        this.TraverseColumnGroups(newGroup, c =>
                        {
                            if (this.GroupNames.Contains(c.Name))
                            {
                                throw new ArgumentException("A column group with this name already exists.");
                            }
                            });

                        this.GroupNames.Add(newGroup.Name);
                    }
                }

                if (eventArgs.OldItems != null && eventArgs.OldItems.Count > 0)
                {
                    var oldGroup = eventArgs.OldItems[0] as GridViewColumnGroup;
                    this.ClearGroup(oldGroup);
                }

                this.RefreshCommonHeaders();
            }

            /// <summary>
            /// Empties the group's children one at a time, detaches the group from its parent,
            /// ungroups visible columns pointing at it and unregisters its name.
            /// </summary>
            private void ClearGroup(GridViewColumnGroup columnGroup)
            {
                var itemsToDelete = columnGroup.ChildGroups.Count;
                for (int i = 0; i < itemsToDelete; i++)
                {
                    columnGroup.ChildGroups.RemoveAt(0);
                }

                this.TraverseColumnGroups(columnGroup, c =>
                    {
                        if (this.GroupNames.Contains(c.Name))
                        {
                            this.GroupNames.Remove(columnGroup.Name);
                        }

                        this.RemoveInvalidColumnGroupsFromColumns(columnGroup);
                    });

                columnGroup.ParentGroup = null;
                this.RemoveInvalidColumnGroupsFromColumns(columnGroup);
                this.GroupNames.Remove(columnGroup.Name);
            }
        }
    }
}
