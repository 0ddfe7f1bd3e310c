/*
 * Lays out column-group headers as CommonColumnHeader controls in a Grid, with one Grid column per
 * visible data column and one Grid row per nesting level of the group tree. Rows are built from
 * the bottom up. The bottom row groups consecutive visible columns by ColumnGroupName, and each
 * row above groups the headers of the row below by their parent group, adding up their column
 * spans. Grid column widths follow the data columns through CommonHeaderWidthBinder objects, which
 * are kept across refreshes and matched by column. A refresh clears the Grid and the cached column
 * order and rebuilds everything, while scroll and width notifications only re-realize headers or
 * update widths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.GridView
{
    public partial class CommonHeaderPresenter
    {
        private class LegacyStrategy : ColumnGroupsLayoutStrategy
        {
            /// <summary>
            /// One width binder per visible data column. Binders are reused across refreshes by
            /// matching the column, so existing width links survive when the Grid is rebuilt.
            /// </summary>
            private readonly List<CommonHeaderWidthBinder> binders = new List<CommonHeaderWidthBinder>();
            /// <summary>
            /// Headers created since the last refresh. Used to reuse a header instead of creating a
            /// duplicate, and to collect each row's headers for the row above.
            /// </summary>
            private List<CommonColumnHeader> realizedHeaders = new List<CommonColumnHeader>();
            /// <summary>
            /// Largest ColumnSpan set on any header; AdjustInvalidWidthsOnly widens its range of
            /// updated binders by this many columns.
            /// </summary>
            private int maxColumnSpan;

            public LegacyStrategy(CommonHeaderPresenter presenter)
            {
                this.ParentPresenter = presenter;
            }

            /// <summary>
            /// Attaches to DataLoaded at once. When the grid already has an ItemsSource, it also
            /// attaches to the column collections now; otherwise that waits for the first
            /// DataLoaded. Returns true only when both the grid and the named template Grid exist.
            /// </summary>
            internal override bool InitializeVisuals()
            {
                if (this.ParentPresenter.gridView != null)
                {
                    this.ParentPresenter.gridView.DataLoaded += this.OnParentGridDataLoaded;

                    if (this.ParentPresenter.gridView.ItemsSource != null)
                    {
                        this.SubscribeToColumnsEvents();
                    }
                }

                this.ParentPresenter.CommonHeadersGrid = this.ParentPresenter.GetChildByName("PART_CommonHeadersContainer") as Grid;

                return this.ParentPresenter.gridView != null && this.ParentPresenter.CommonHeadersGrid != null;
            }

            protected override void OnParentGridDataLoaded(object sender, EventArgs e)
            {
                this.SubscribeToColumnsEvents();
            }

            /// <summary>
            /// Removing before adding keeps a single subscription per handler when this runs again
            /// on each DataLoaded.
            /// </summary>
            private void SubscribeToColumnsEvents()
            {
                this.ParentPresenter.gridView.InternalColumns.CollectionChanged -= this.OnInternalColumnsCollectionChanged;
                this.ParentPresenter.gridView.InternalColumns.CollectionChanged += this.OnInternalColumnsCollectionChanged;

                this.ParentPresenter.gridView.ColumnGroups.CollectionChanged -= this.OnColumnGroupsCollectionChanged;
                this.ParentPresenter.gridView.ColumnGroups.CollectionChanged += this.OnColumnGroupsCollectionChanged;
            }

            protected override void OnInternalColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                this.RefreshCommonHeaders();
            }

            protected override void OnColumnGroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                this.RefreshCommonHeaders();
            }

            /// <summary>
            /// Before Loaded this does nothing. The steps run in this order: drop the cached
            /// columns and realized headers, recompute visibility, empty the Grid, then rebuild
            /// rows, columns and headers.
            /// </summary>
            internal override void RefreshCommonHeaders()
            {
                if (this.IsPresenterLoaded)
                {
                    this.ResetDataForRealizedHeaders();
                    this.ParentPresenter.SetVisibility();
                    this.ResetGrid();
                    this.PlaceCommonHeaders();
                }
            }

            private void ResetGrid()
            {
                this.ParentPresenter.CommonHeadersGrid.Children.Clear();
                this.ParentPresenter.CommonHeadersGrid.ColumnDefinitions.Clear();
                this.ParentPresenter.CommonHeadersGrid.RowDefinitions.Clear();
            }

            private void ResetDataForRealizedHeaders()
            {
                this.ParentPresenter.orderedColumns = null;
                this.realizedHeaders = new List<CommonColumnHeader>();
            }

            internal override void PlaceCommonHeaders()
            {
                // No groups means no Grid rows, columns or headers; the Grid stays empty.
                if (this.ParentPresenter.ColumnGroups == null || this.ParentPresenter.ColumnGroups.Count == 0)
                {
                    return;
                }

                this.PrepareGrid();
                this.RealizeHeaders();
            }

            /// <summary>
            /// Realizes the bottom Grid row first from the data columns, then each row above from
            /// the headers of the row below. With RowCount 3, rows 2, 1 and 0 are realized in that
            /// order.
            /// </summary>
            internal override void RealizeHeaders()
            {
                List<CommonColumnHeader> subHeaders = null;
                for (int i = this.RowCount - 1; i >= 0; i--)
                {
                    subHeaders = this.RealizeHeadersAtRow(i, subHeaders);
                }

                this.SetScrollingOrientation();
            }

            /// <summary>
            /// Tracks the widest span seen, then writes the span to the header; a null header only
            /// updates the maximum.
            /// </summary>
            private void SetSpan(CommonColumnHeader lastCommonHeader, int span)
            {
                if (maxColumnSpan < span)
                {
                    maxColumnSpan = span;
                }

                if (lastCommonHeader != null)
                {
                    lastCommonHeader.SetValue(Grid.ColumnSpanProperty, span);
                }
            }

            /// <summary>
            /// In the bottom row each entry is a single data column; above it, each entry spans as
            /// many Grid columns as the header below it.
            /// </summary>
            private static int GetSubItemsSpan(List<CommonColumnHeader> subHeaders, int i)
            {
                return subHeaders == null ? 1 : (int)subHeaders[i].GetValue(Grid.ColumnSpanProperty);
            }

            /// <summary>
            /// Bottom row: the column's own group name. Higher rows: the name of the parent of the
            /// header's group below, or an empty string when there is no parent.
            /// </summary>
            private string GetGroupNameByIndex(List<CommonColumnHeader> subHeaders, int index)
            {
                return subHeaders == null ? this.ParentPresenter.OrderedColumns[index].ColumnGroupName : this.GetParentGroupName(subHeaders[index].ColumnGroup);
            }

            private int GetColumnCountToRealize(List<CommonColumnHeader> subHeaders)
            {
                // With no visible columns, no row gets any header.
                if (this.ParentPresenter.OrderedColumns.Count == 0)
                {
                    return 0;
                }

                if (subHeaders == null)
                {
                    // Only the bottom row is clipped to the viewport. This finds the column index
                    // at the offset ActualWidth plus HorizontalScrollOffset, which is the right
                    // edge of the visible area.
                    var clippedColumnIndex = this.ParentPresenter.gridView.InternalColumns.IndexStorage.IndexFromOffset(this.ParentPresenter.gridView.ActualWidth + this.ParentPresenter.gridView.HorizontalScrollOffset);

                    if (clippedColumnIndex < this.ParentPresenter.gridView.InternalColumns.Count)
                    {
                        var clippedGroupName = this.ParentPresenter.gridView.InternalColumns[clippedColumnIndex].ColumnGroupName;

                        // Extends the count through the rest of the clipped column's group, so
                        // that group's header is not cut off. Example: if the edge falls in column
                        // 4 and columns 4 and 5 both belong to group A, the count becomes 6, then
                        // is capped at the number of visible columns.
                        while (clippedColumnIndex < this.ParentPresenter.gridView.InternalColumns.Count && this.ParentPresenter.gridView.InternalColumns[clippedColumnIndex].ColumnGroupName == clippedGroupName)
                        {
                            clippedColumnIndex++;
                        }
                    }

                    return Math.Min(clippedColumnIndex, this.ParentPresenter.OrderedColumns.Count);
                }

                // For rows above the bottom one, there is one entry per header in the row below.
                return subHeaders.Count;
            }

            private CommonColumnHeader CreateNewCommonHeader(int gridRow, int gridColumn, GridViewColumnGroup group, CommonColumnHeader commonHeader)
            {
                commonHeader = new CommonColumnHeader();

                // Theme order: the application theme if one is set, else the presenter's theme,
                // else the default standard theme.
                var theme = StyleManager.ApplicationTheme;
                if (theme == null)
                {
                    StyleManager.SetTheme(commonHeader, StyleManager.GetTheme(this.ParentPresenter));
                    if (StyleManager.GetTheme(commonHeader) == null)
                    {
                        StyleManager.SetTheme(commonHeader, ThemeManager.StandardThemes[ThemeManager.DefaultThemeName]);
                    }
                }
                else
                {
                    StyleManager.SetTheme(commonHeader, theme);
                }

                commonHeader.ColumnGroup = group;

                object content = GetContent(group);
                // The header content may be an element that is still shown in another
                // ContentControl, and an element can have only one parent, so it is detached
                // first.
                DetachContentFromOldParentifNeeded(content);
                commonHeader.Content = content;

                SetTemplateAndStyle(commonHeader, group);
                // Position is stored both as Grid attached properties for layout and as RowIndex
                // and ColumnIndex for matching in RealizeHeaderForGroup.
                commonHeader.SetValue(Grid.ColumnProperty, gridColumn);
                commonHeader.SetValue(Grid.RowProperty, gridRow);
                commonHeader.RowIndex = gridRow;
                commonHeader.ColumnIndex = gridColumn;
                
                commonHeader.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                this.ParentPresenter.CommonHeadersGrid.Children.Add(commonHeader);
                this.realizedHeaders.Add(commonHeader);

                // With frozen columns the header only scrolls vertically inside the
                // SelectiveScrollingGrid; without them it scrolls both ways.
                var scrollingOrientation = this.ParentPresenter.gridView.FrozenColumnCount > 0
                                               ? SelectiveScrollingOrientation.Vertical
                                               : SelectiveScrollingOrientation.Both;
                commonHeader.SetValue(SelectiveScrollingGrid.SelectiveScrollingOrientationProperty, scrollingOrientation);

                return commonHeader;
            }

            private static void SetTemplateAndStyle(CommonColumnHeader commonHeader, GridViewColumnGroup group)
            {
                if (group == null)
                {
                    return;
                }

                if (group.HeaderStyle != null)
                {
                    commonHeader.Style = group.HeaderStyle;
                }

                if (group.HeaderTemplate != null)
                {
                    commonHeader.ContentTemplate = group.HeaderTemplate;
                }
            }

            /// <summary>
            /// An ungrouped entry gets a header with empty content; a group shows its Header, or
            /// its Name when Header is null.
            /// </summary>
            private static object GetContent(GridViewColumnGroup group)
            {
                if (group == null)
                {
                    return string.Empty;
                }
                else
                {
                    return group.Header ?? group.Name;
                }
            }

            private string GetParentGroupName(GridViewColumnGroup group)
            {
                var parentGroup = GetParentGroup(group, this.ParentPresenter.ColumnGroups);
                return parentGroup == null ? string.Empty : parentGroup.Name;
            }

            /// <summary>
            /// Depth-first search of the group tree for the group whose ChildGroups contains the
            /// given one. Returns null for a top-level group or for one that is not in the tree.
            /// </summary>
            private static GridViewColumnGroup GetParentGroup(GridViewColumnGroup columnGroup, ObservableCollection<GridViewColumnGroup> groups)
            {
                foreach (var gr in groups)
                {
                    if (gr.ChildGroups.Contains(columnGroup))
                    {
                        return gr;
                    }

                    var pr = GetParentGroup(columnGroup, gr.ChildGroups);

                    if (pr != null)
                    {
                        return pr;
                    }
                }

                return null;
            }

            /// <summary>
            /// Clears the Content of the nearest ContentControl above the element, so the new
            /// header can host it.
            /// </summary>
            private static void DetachContentFromOldParentifNeeded(object content)
            {
                var innerControl = content as DependencyObject;

                if (innerControl != null)
                {
                    ContentControl parentBorder = innerControl.ParentOfType<ContentControl>();

                    if (parentBorder != null)
                    {
                        parentBorder.Content = null;
                    }
                }
            }

            /// <summary>
            /// A header with the same group, row and start column is reused, so re-realizing after
            /// a scroll does not add duplicates to the Grid. realizedHeaders is emptied only by a
            /// refresh.
            /// </summary>
            private CommonColumnHeader RealizeHeaderForGroup(GridViewColumnGroup group, int gridRow, int gridColumn)
            {
                CommonColumnHeader commonHeader = (from h in this.realizedHeaders
                                       where h.ColumnGroup == @group && h.ColumnIndex == gridColumn && h.RowIndex == gridRow
                                       select h).FirstOrDefault();
                if (commonHeader == null)
                {
                    commonHeader = this.CreateNewCommonHeader(gridRow, gridColumn, group, commonHeader);
                }

                return commonHeader;
            }

            /// <summary>
            /// Depth-first search by name through all levels. The first match wins; null is
            /// returned when no group has the name.
            /// </summary>
            private static GridViewColumnGroup FindGroupByName(string groupName, ObservableCollection<GridViewColumnGroup> groups)
            {
                foreach (var gr in groups)
                {
                    if (gr.Name == groupName)
                    {
                        return gr;
                    }

                    var pr = FindGroupByName(groupName, gr.ChildGroups);

                    if (pr != null)
                    {
                        return pr;
                    }
                }

                return null;
            }

            /// <summary>
            /// Used when columns are frozen. pinnedWidth is the summed width of the visible frozen
            /// columns, and the index is the column at the scroll offset plus that width. Binders
            /// up to that index plus the largest span are updated unconditionally; later ones are
            /// updated only when their Grid width differs from the column's actual width.
            /// </summary>
            private void AdjustInvalidWidthsOnly()
            {
                double pinnedWidth = this.ParentPresenter.gridView.Columns.OfType<GridViewColumn>().Where(c => c.IsVisible && c.DisplayIndex < this.ParentPresenter.gridView.FrozenColumnCount).Sum(c => c.ActualWidth);
                var clippedColumnIndex = this.ParentPresenter.gridView.InternalColumns.IndexStorage.IndexFromOffset(this.ParentPresenter.gridView.HorizontalScrollOffset + pinnedWidth);

                for (int i = 0; i < this.binders.Count; i++)
                {
                    if (i <= clippedColumnIndex + this.maxColumnSpan)
                    {
                        this.binders[i].UpdateWidth();
                    }
                    else if (this.binders[i].ColumnDefinition.Width.Value != this.binders[i].Column.ActualWidth)
                    {
                        this.binders[i].UpdateWidth();
                    }

                    // When this binder's column sits at the clipped index, it is updated, and so
                    // is every binder whose column has a lower DisplayIndex.
                    if (this.binders[i].Column.DisplayIndex == clippedColumnIndex)
                    {
                        this.binders[i].UpdateWidth();
                        foreach (var binder in this.binders.Where(b => b.Column.DisplayIndex < clippedColumnIndex))
                        {
                            binder.UpdateWidth();
                        }
                    }
                }
            }

            internal override void NotifyCellsPropertyChanged(string propertyName, DependencyPropertyChangedEventArgs e)
            {
                if (this.ParentPresenter.CommonHeadersGrid == null)
                {
                    return;
                }

                // Visibility or frozen-count changes alter the Grid columns or the scrolling mode,
                // so the whole layout is rebuilt and nothing else is done.
                if (e.Property == GridViewColumn.IsVisibleProperty || e.Property == GridViewDataControl.FrozenColumnCountProperty)
                {
                    this.RefreshCommonHeaders();
                    return;
                }

                // Width changes themselves skip this width pass.
                if (this.ParentPresenter.gridView.FrozenColumnCount > 0 && e.Property != GridViewColumn.WidthProperty)
                {
                    this.AdjustInvalidWidthsOnly();
                }

                // Scrolling may bring new columns into view, so headers are realized again;
                // existing ones are reused.
                if (e.Property == GridViewDataControl.HorizontalScrollOffsetProperty)
                {
                    this.RealizeHeaders();
                }

                if (propertyName == "DelayedColumnWidthComputation")
                {
                    this.RealizeHeaders();
                }
            }

            /// <summary>
            /// Walks the entries of the row below (or the data columns for the bottom row),
            /// starting a new header whenever the group changes and widening the current one
            /// otherwise. Example: group names A, A, B and an empty name give A at Grid column 0
            /// with span 2, B at column 2 with span 1, and a header with no group at column 3.
            /// Returns all realized headers in this Grid row for use by the next row up.
            /// </summary>
            private List<CommonColumnHeader> RealizeHeadersAtRow(int row, List<CommonColumnHeader> subHeaders)
            {
                GridViewColumnGroup lastGroup = null;
                CommonColumnHeader lastCommonHeader = null;
                var span = 0;
                var visibleIndex = 0;
                for (int columnIndex = this.GetColumnCountToRealize(subHeaders), i = 0; i < columnIndex; i++)
                {
                    var groupName = this.GetGroupNameByIndex(subHeaders, i);
                    GridViewColumnGroup newGroup = FindGroupByName(groupName, this.ParentPresenter.ColumnGroups);
                    // An empty name never merges, so each ungrouped entry gets its own header.
                    if (lastGroup != newGroup || string.IsNullOrEmpty(groupName))
                    {
                        span = 0;
                        lastGroup = newGroup;
                        lastCommonHeader = this.RealizeHeaderForGroup(newGroup, row, visibleIndex);
                    }

                    var subItemsSpan = GetSubItemsSpan(subHeaders, i);
                    span += subItemsSpan;
                    // visibleIndex is the Grid column where the next header starts.
                    visibleIndex += subItemsSpan;
                    SetSpan(lastCommonHeader, span);
                }

                return this.realizedHeaders.Where(header => header.RowIndex == row).ToList();
            }

            private void SetScrollingOrientation()
            {
                var firstHeader = this.realizedHeaders.FirstOrDefault();
                var desiredScrollingOrientation = this.ParentPresenter.gridView.FrozenColumnCount > 0
                                                      ? SelectiveScrollingOrientation.Vertical
                                                      : SelectiveScrollingOrientation.Both;

                // Headers get the orientation that applies when they are created. When the frozen
                // count has changed since then, every realized header is switched to the new
                // orientation.
                if (firstHeader != null && (SelectiveScrollingOrientation)firstHeader.GetValue(SelectiveScrollingGrid.SelectiveScrollingOrientationProperty) != desiredScrollingOrientation)
                {
                    this.realizedHeaders.ForEach(header => header.SetValue(SelectiveScrollingGrid.SelectiveScrollingOrientationProperty, desiredScrollingOrientation));
                }
            }

            private void PrepareGrid()
            {
                this.PrepareGridRows();
                this.PrepareGridColumns();
            }

            private void PrepareGridRows()
            {
                for (int index = 0; index < this.RowCount; index++)
                {
                    this.ParentPresenter.CommonHeadersGrid.RowDefinitions.Add(new RowDefinition());
                }
            }

            /// <summary>
            /// Binders are first detached, then reattached or created for each visible column in
            /// display order. Binders still without a ColumnDefinition belong to columns that are
            /// no longer shown, and they are dropped.
            /// </summary>
            private void PrepareGridColumns()
            {
                this.ResetBinders();
                for (var i = 0; i < this.ParentPresenter.OrderedColumns.Count; i++)
                {
                    var columnDefinition = new ColumnDefinition();
                    this.BindWidth(this.ParentPresenter.OrderedColumns[i], columnDefinition);
                    this.ParentPresenter.CommonHeadersGrid.ColumnDefinitions.Add(columnDefinition);
                }

                this.ClearLeftOverBinders();
            }

            private void BindWidth(GridViewColumn column, ColumnDefinition columnDefinition)
            {
                var binder = this.binders.Where(b => b.Column == column).FirstOrDefault();
                if (binder != null)
                {
                    binder.ColumnDefinition = columnDefinition;
                }
                else
                {
                    binder = new CommonHeaderWidthBinder(columnDefinition, column, this.ParentPresenter.gridView);
                    this.binders.Add(binder);
                }
            }

            /// <summary>
            /// Computed from the group tree each time it is read, not from the columns.
            /// </summary>
            internal override int RowCount
            {
                get
                {
                    return this.GetDepth(this.ParentPresenter.ColumnGroups);
                }
            }

            /// <summary>
            /// Returns the depth of the deepest branch, with null or empty collections counting 0.
            /// Example: a top group P with children A and B, where B has a child C, gives 3.
            /// </summary>
            private int GetDepth(ObservableCollection<GridViewColumnGroup> groups)
            {
                List<int> depths = new List<int>();
                if (groups != null)
                {
                    foreach (GridViewColumnGroup group in groups)
                    {
                        depths.Add(this.GetDepth(group.ChildGroups));
                    }
                }

                if (depths.Count > 0)
                {
                    return 1 + depths.Max();
                }
                return 0;
            }

            private void ResetBinders()
            {
                foreach (var binder in this.binders)
                {
                    binder.ColumnDefinition = null;
                }
            }

            private void ClearLeftOverBinders()
            {
                // Walks backwards so RemoveAt does not shift entries that have not been visited
                // yet.
                for (var i = this.binders.Count - 1; i >= 0; i--)
                {
                    if (this.binders[i].ColumnDefinition == null)
                    {
                        this.binders.RemoveAt(i);
                    }
                }
            }

            internal override IEnumerable<IExportableElement> GetExportableCellsAtRow(int row)
            {
                // Picks the headers placed in the given Grid row whose start column index selects
                // an exportable column in the grid's Columns collection.
                return this.ParentPresenter.CommonHeadersGrid.ChildrenOfType<CommonColumnHeader>().Where(c => Grid.GetRow(c) == row && this.ParentPresenter.gridView.Columns[c.ColumnIndex] is IExportableColumn).OfType<IExportableElement>();
            }

            /// <summary>
            /// The presenter measures the legacy layout without calling this, so the size is
            /// returned unchanged.
            /// </summary>
            internal override Size MeasureOverride(Size availableSize)
            {
                return availableSize;
            }
        }
    }
}
