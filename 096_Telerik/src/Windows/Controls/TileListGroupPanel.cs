/*
 * Lays out tile group containers side by side in a horizontally scrolling panel and lets the user
 * drag tiles to reorder them, either within one group or across groups. The panel mirrors the
 * owning RadTileList's Groups collection as an ordered list of TileGroupContainer children. That
 * list is rebuilt on Loaded and on a Reset, and patched on Add and Remove. Measure sizes the panel
 * from the tile list's placeholder side and each container's column count. Arrange places the
 * containers left to right, shifted by the horizontal offset, and the scrolling members clamp that
 * offset and trigger a new arrange. The drag handlers hide the dragged tile behind a snapshot,
 * rewrite DisplayIndex values as the pointer crosses cells and animate the tiles that move; on
 * completion they move the tile between groups, drop any group left empty and refresh the layout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.DragDrop;

namespace Telerik.Windows.Controls
{
    public class TileListGroupPanel : VirtualizingPanel, IScrollInfo, IScrollingServiceCore, IScrollingInfo
    {
        /// <summary>
        /// Cached owner of this panel, filled lazily by ParentTileList; almost every layout and
        /// drag step reads its sizes and modes through it.
        /// </summary>
        private RadTileList parentTileList;
        /// <summary>
        /// Refers to the owner's own Groups collection rather than a copy, so group changes made on
        /// the owner reach OnGroupsCollectionChangedEvent.
        /// </summary>
        private ObservableCollection<TileGroup> groups;
        /// <summary>
        /// Containers in display order; arrange walks this list rather than Children, and drag-over
        /// indexes it by a group's DisplayIndex, so its order must match the groups' DisplayIndex
        /// values.
        /// </summary>
        private List<TileGroupContainer> realizedGroupContainers;
        /// <summary>
        /// Length shared by every reorder animation; both the slide and the clip reveal run for 0.2
        /// seconds.
        /// </summary>
        private readonly Duration reorderAnimationDuration = new Duration(TimeSpan.FromSeconds(0.2));

        private bool canHorizontallyScroll;
        private bool canVerticallyScroll;

        private Size viewport = new Size();
        private Size contentExtent = new Size(0, 0);

        private double horizontalOffset;

        private ScrollViewer scrollOwner;

        /// <summary>
        /// Grid cell last handled during a drag; Drag reorders only when the pointer reaches a
        /// different cell, so small moves inside one cell cause no work.
        /// </summary>
        private int oldTargetRow;
        private int oldTargetColumn;

        /// <summary>
        /// Container under the pointer at the last drag-over; on completion it decides which group
        /// the dragged tile ends in.
        /// </summary>
        private TileGroupContainer dropTargetGroupContainer;
        /// <summary>
        /// Group the dragged tile is heading for; it starts as the tile's own group and follows the
        /// container under the pointer.
        /// </summary>
        private TileGroup targetGroup;

        /// <summary>
        /// Opacity the dragged tile had before StartDragForATile hid it, restored by
        /// RestoreDraggedTile.
        /// </summary>
        private double draggedTileInitialOpacity = 1.0;

        #region Properties

        /// <summary>
        /// Finds the owner through ItemsControl.GetItemsOwner and caches it; a null result is not
        /// cached, so a panel that is not yet an items host tries again on the next access.
        /// </summary>
        private RadTileList ParentTileList
        {
            get
            {
                if (this.parentTileList == null)
                {
                    this.parentTileList = ItemsControl.GetItemsOwner(this) as RadTileList;
                }

                return this.parentTileList;
            }
        }

        /// <summary>
        /// Row count computed by the owner in CalculateRowCount; 0 when the panel has no owner.
        /// </summary>
        private int RowsCount
        {
            get
            {
                if (this.ParentTileList == null)
                {
                    return 0;
                }
                return this.ParentTileList.RowsCount;
            }
        }

        /// <summary>
        /// Lazily taken from the owner; it stays null while there is no owner, which is why callers
        /// check it before use.
        /// </summary>
        internal ObservableCollection<TileGroup> Groups
        {
            get
            {
                if (this.groups == null)
                {
                    this.InitializeGroups();
                }
                return this.groups;
            }
        }

        /// <summary>
        /// Horizontal gap placed after each group; falls back to 50 when no owner is found.
        /// </summary>
        private double GroupOffset
        {
            get
            {
                if (this.ParentTileList != null)
                {
                    return this.ParentTileList.GroupOffset;
                }

                return 50;
            }
        }

        private void InitializeGroups()
        {
            if (this.ParentTileList != null)
            {
                this.groups = this.ParentTileList.Groups;
            }
        }        

        /// <summary>
        /// Created on first access, so the getter never returns null.
        /// </summary>
        internal List<TileGroupContainer> RealizedGroupContainers
        {
            get
            {
                if (this.realizedGroupContainers == null)
                {
                    this.realizedGroupContainers = new List<TileGroupContainer>();
                }
                return this.realizedGroupContainers;
            }
        }

        #endregion

        /// <summary>
        /// Scrolling is horizontal only; the vertical scroll members below do nothing.
        /// </summary>
        public TileListGroupPanel()
            : base()
        {
            this.CanHorizontallyScroll = true;
            this.CanVerticallyScroll = false;

            // Drag-and-drop handlers are registered here, so reordering works before the panel is
            // loaded; the group collection subscription waits for Loaded.
            AutoScrollBehaviorInitializer.InitializeAutoScrollBehavior(this);

            this.InitializeDragAndDropReordering();
            
            // Each Loaded rebuilds the containers from scratch; Unloaded only drops the collection
            // subscription and leaves the containers in place.
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.ResetState();
        }

        #region CollectionChanged

        private void SubscribeToGroupsCollectionChangedEvent()
        {
            if (this.Groups != null)
            {
                this.Groups.CollectionChanged += this.OnGroupsCollectionChangedEvent;
            }
        }

        private void UnsubscribeFromGroupCollectionChanged()
        {
            if (this.Groups != null)
            {
                this.Groups.CollectionChanged -= this.OnGroupsCollectionChangedEvent;
            }
        }

        /// <summary>
        /// Keeps the container list in step with the owner's Groups collection. A Move is ignored,
        /// so moving a group does not reorder the existing containers until the next Reset or
        /// Loaded.
        /// </summary>
        private void OnGroupsCollectionChangedEvent(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    this.ResetState();
                    break;
                case NotifyCollectionChangedAction.Add:
                    // New containers are placed by their group's DisplayIndex; see
                    // InitializeNewGroupContainer.
                    foreach (TileGroup group in e.NewItems)
                    {
                        this.InitializeNewGroupContainer(group);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (TileGroup group in e.OldItems)
                    {
                        this.RemoveGroupContainer(group);
                    }
                    break;
                // Move and Replace change nothing here.
                case NotifyCollectionChangedAction.Move:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds every container. Unsubscribing before subscribing keeps exactly one handler
        /// attached even when Loaded fires more than once.
        /// </summary>
        internal void ResetState()
        {
            this.ClearState();
            this.InitializeState();

            this.UnsubscribeFromGroupCollectionChanged();
            this.SubscribeToGroupsCollectionChangedEvent();
        }

        #endregion

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.UnsubscribeFromGroupCollectionChanged();
        }

        private void InitializeState()
        {
            if (this.Groups != null)
            {
                // Building the containers in DisplayIndex order makes list positions match group
                // display indices, which GetGroupIndex relies on during drag-over.
                var orderedGroups = this.Groups.OrderBy(g => g.DisplayIndex);

                foreach (TileGroup group in orderedGroups)
                {
                    this.InitializeNewGroupContainer(group);
                }
            }
        }

        /// <summary>
        /// Wraps a group in a new container whose DataContext is the group.
        /// </summary>
        internal void InitializeNewGroupContainer(TileGroup group)
        {
            var groupContainer = new TileGroupContainer() { DataContext = group };

            // A group is inserted at its DisplayIndex only when that index is below the current
            // count. For example, with 3 containers, DisplayIndex 1 inserts at position 1, while
            // DisplayIndex 5 or a null index appends.
            if (group.DisplayIndex.HasValue && this.RealizedGroupContainers.Count > group.DisplayIndex && group.DisplayIndex != null)
            {
                this.RealizedGroupContainers.Insert(group.DisplayIndex.Value, groupContainer);
            }
            else
            {
                this.RealizedGroupContainers.Add(groupContainer);
            }

            // AddInternalChild appends to Children whatever the list position; layout order comes
            // from RealizedGroupContainers, not Children.
            this.AddInternalChild(groupContainer);
        }

        /// <summary>
        /// Does nothing for a container that is not in the realized list, even if it is a child.
        /// </summary>
        internal void RemoveGroupContainer(TileGroupContainer groupContainer)
        {
            if (this.RealizedGroupContainers.Contains(groupContainer))
            {
                this.RealizedGroupContainers.Remove(groupContainer);

                if (this.Children.Contains(groupContainer))
                {
                    int index = this.Children.IndexOf(groupContainer);
                    this.RemoveInternalChildRange(index, 1);
                }
            }
        }

        /// <summary>
        /// Finds the container by comparing its DataContext with the group by reference; no match
        /// is a no-op.
        /// </summary>
        internal void RemoveGroupContainer(TileGroup group)
        {
            TileGroupContainer groupContainer = this.RealizedGroupContainers.FirstOrDefault(g => g.DataContext as TileGroup == group);

            if (groupContainer != null)
            {
                this.RemoveGroupContainer(groupContainer);
            }
        }

        /// <summary>
        /// Measures the containers with unlimited width and the available or substituted height,
        /// then reports the width of all columns plus gaps. The height used here becomes the
        /// viewport that scrolling and arrange read.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size finalAvailableSize = availableSize;

            // Under an unconstrained height the panel asks for the height of its largest group
            // instead, or 0 when there are no containers.
            if (Double.IsPositiveInfinity(availableSize.Height))
            {
                finalAvailableSize = new Size(finalAvailableSize.Width, this.RealizedGroupContainers.Count > 0 ? this.CalculateMaximumRequiredHeight() : 0);
            }

            this.CalculateRowCount(finalAvailableSize);

            // Width is unlimited so each container can grow to as many columns as its tiles need.
            foreach (UIElement child in this.Children)
            {
                child.Measure(new Size(Double.PositiveInfinity, finalAvailableSize.Height));
            }

            int columnsCount = 0;

            // Assigns each container its FirstColumnIndex and sums the column counts.
            columnsCount = this.CalculateTotalColumnsCount(columnsCount);

            double totalWidth = this.CalculateTotalWidth(columnsCount);

            double totalHeight = this.CalculateTotalHeight(ref finalAvailableSize);

            // Stored for ViewportWidth and ViewportHeight, which page scrolling, offset clamping
            // and CalculateArrangeSize read.
            this.viewport = finalAvailableSize;

            return new Size(totalWidth, totalHeight);
        }

        /// <summary>
        /// Picks the container with the most items and sizes it as if its items were stacked in a
        /// single column under the header. For example, 5 items with side 150 and header 40 give 5
        /// * 150 + 40 = 790. Callers only invoke this with at least one container.
        /// </summary>
        private double CalculateMaximumRequiredHeight()
        {
            TileGroupContainer groupContainerWithMostRequiredHeight = this.RealizedGroupContainers.OrderBy(c => c.Items.Count).LastOrDefault();

            double requiredHeightOfGroupContainer = ParentTileList != null ? groupContainerWithMostRequiredHeight.Items.Count * this.ParentTileList.TilePlaceHolderSide + this.ParentTileList.GroupHeaderHeight.Value : 0;

            return requiredHeightOfGroupContainer;
        }

        /// <summary>
        /// Rows are computed by the owner from the available size and read back through RowsCount.
        /// </summary>
        private void CalculateRowCount(Size availableSize)
        {
            if (this.ParentTileList != null)
            {
                this.ParentTileList.CalculateRowCount(availableSize);
            }
        }

        /// <summary>
        /// Uses rows times placeholder side when the height is still unbounded and an owner exists;
        /// otherwise it uses the given height.
        /// </summary>
        private double CalculateTotalHeight(ref Size availableSize)
        {
            double totalHeight;

            if (Double.IsPositiveInfinity(availableSize.Height) && ParentTileList != null)
            {
                totalHeight = this.RowsCount * ParentTileList.TilePlaceHolderSide;
            }
            else
            {
                totalHeight = availableSize.Height;
            }

            return totalHeight;
        }

        /// <summary>
        /// Columns times placeholder side plus 50 per realized container; for example, 5 columns,
        /// side 150 and 2 containers give 750 + 100 = 850. With zero or one column the width is two
        /// placeholder sides, and 0 without an owner.
        /// </summary>
        private double CalculateTotalWidth(int columnsCount)
        {
            double totalWidth = 0.0d;

            if (this.ParentTileList != null)
            {
                if (columnsCount > 1)
                {
                    totalWidth = columnsCount * this.ParentTileList.TilePlaceHolderSide
                        + this.RealizedGroupContainers.Count * 50;
                }
                else
                {
                    totalWidth = 2.0d * this.ParentTileList.TilePlaceHolderSide;
                }
            }

            return totalWidth;
        }

        /// <summary>
        /// Each container starts at the next even column. Containers of 3 and 2 columns get first
        /// indices 0 and 4, and the returned total is 3 + 2 = 5, so the padding column is not
        /// counted.
        /// </summary>
        private int CalculateTotalColumnsCount(int columnsCount)
        {
            foreach (TileGroupContainer groupContainer in this.RealizedGroupContainers)
            {
                groupContainer.FirstColumnIndex = GetFirstColumnIndex(columnsCount);
                columnsCount += groupContainer.ColumnsCount;
            }

            return columnsCount;
        }

        /// <summary>
        /// Rounds an odd column count up to the next even one: 3 gives 4, 4 stays 4.
        /// </summary>
        private static int GetFirstColumnIndex(int columnsCount)
        {
            if (columnsCount % 2 == 0)
            {
                return columnsCount;
            }
            else
            {
                return columnsCount + 1;
            }
        }

        /// <summary>
        /// The owner refreshes first, then the extent and offset are updated, and only then are the
        /// containers placed, so placement uses the clamped offset.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.ParentTileList != null)
            {
                this.ParentTileList.Refresh();
            }

            this.InvalidateScrollInfo(finalSize);

            this.ArrangeGroupControls();
            
            return finalSize;
        }

        /// <summary>
        /// Places containers left to right; each one starts after the previous widths plus one
        /// GroupOffset each, shifted left by HorizontalOffset. For example, with 2-column groups,
        /// side 150, gap 50 and offset 100, the first container starts at -100 and the second at
        /// 300 + 50 - 100 = 250.
        /// </summary>
        private void ArrangeGroupControls()
        {
            Size totalSize = new Size();

            foreach (TileGroupContainer groupContainer in this.RealizedGroupContainers)
            {
                if (groupContainer != null)
                {
                    Size arrangeSize = this.CalculateArrangeSize(groupContainer);
                    Point groupLocation = this.CalculateGroupLocation(totalSize);

                    groupContainer.Arrange(new Rect(groupLocation, arrangeSize));

                    // Null entries are skipped without advancing the position.
                    totalSize.Width += arrangeSize.Width + this.GroupOffset;
                }
            }
        }

        /// <summary>
        /// Width is the container's columns times placeholder side; height is the viewport height
        /// from the last measure. It returns an empty size when the container or the owner is
        /// missing.
        /// </summary>
        private Size CalculateArrangeSize(TileGroupContainer groupContainer)
        {
            if (groupContainer != null && this.ParentTileList != null)
            {
                int columnsCount = groupContainer.ColumnsCount;

                double arrangeWidth = columnsCount * this.ParentTileList.TilePlaceHolderSide;

                return new Size(arrangeWidth, this.ViewportHeight);
            }

            return new Size();
        }

        /// <summary>
        /// Only X depends on scrolling; every group is placed at the top.
        /// </summary>
        internal Point CalculateGroupLocation(Size totalSize)
        {
            return new Point(totalSize.Width - this.HorizontalOffset, 0);
        }


        /// <summary>
        /// Refreshes the stored extent, re-clamps the current offset against the new sizes and asks
        /// the ScrollViewer, if any, to re-read the scroll values.
        /// </summary>
        private void InvalidateScrollInfo(Size availableSize)
        {
            Size extent = this.GetExtent();

            if (extent != this.contentExtent)
            {
                this.contentExtent = extent;
            }

            this.RefreshOffset();

            this.InvalidateScrollOwner();
        }

        /// <summary>
        /// Extent from the containers' actual widths plus one GroupOffset per group, rounded up;
        /// height is the rows plus one group header. It is empty without an owner.
        /// </summary>
        private Size GetExtent()
        {
            if (this.ParentTileList != null && this.RealizedGroupContainers != null)
            {
                double groupContainersTotalWidth = this.RealizedGroupContainers.Sum(g => g.ActualWidth);
                int groupOffsetsCount = this.Groups != null ? this.Groups.Count : 0;

                double totalWidth = Math.Ceiling(groupContainersTotalWidth + groupOffsetsCount * this.GroupOffset);
                double totalHeight = this.ParentTileList.TilePlaceHolderSide * this.RowsCount + this.ParentTileList.GroupHeaderHeight.Value;

                return new Size(totalWidth, totalHeight);
            }

            return new Size();
        }

        /// <summary>
        /// Re-applying the current offset through SetHorizontalOffset clamps it after the extent or
        /// viewport has shrunk.
        /// </summary>
        private void RefreshOffset()
        {
            this.SetHorizontalOffset(this.HorizontalOffset);
        }

        private void InvalidateScrollOwner()
        {
            if (this.ScrollOwner != null)
            {
                this.ScrollOwner.InvalidateScrollInfo();
            }
        }

        #region Reset and Clear State

        /// <summary>
        /// Empties the container list, the stored extent and all visual children; InitializeState
        /// must follow to show groups again.
        /// </summary>
        internal void ClearState()
        {
            if (this.RealizedGroupContainers != null)
            {
                this.RealizedGroupContainers.Clear();
            }

            this.contentExtent = new Size();

            this.RemoveInternalChildRange(0, this.Children.Count);
        }

        #endregion

        #region IScrollInfo implementation

        public bool CanHorizontallyScroll
        {
            get
            {
                return this.canHorizontallyScroll;
            }
            set
            {
                this.canHorizontallyScroll = value;
            }
        }

        public bool CanVerticallyScroll
        {
            get
            {
                return this.canVerticallyScroll;
            }
            set
            {
                this.canVerticallyScroll = value;
            }
        }

        /// <summary>
        /// Rows times placeholder side, without the group header that GetExtent adds.
        /// </summary>
        public double ExtentHeight
        {
            get
            {
                if (this.ParentTileList != null)
                {
                    return this.RowsCount * ParentTileList.TilePlaceHolderSide;
                }

                return 0;
            }
        }

        public double ExtentWidth
        {
            get
            {
                var totalWidth = this.CalculateExtendWidth();

                return totalWidth;
            }
        }

        /// <summary>
        /// Computes the width from column counts instead of measured widths: the sum of
        /// ColumnsCount * side over the containers plus one GroupOffset per group. For example,
        /// groups of 4 and 2 columns, side 150 and gap 50 give 900 + 100 = 1000.
        /// </summary>
        private double CalculateExtendWidth()
        {
            if (this.ParentTileList != null)
            {
                double totalsWidth = this.RealizedGroupContainers == null ? 0 : this.RealizedGroupContainers.Sum(g => g.ColumnsCount * this.ParentTileList.TilePlaceHolderSide);
                int offsetsCount = this.Groups != null ? this.Groups.Count : 0;

                return totalsWidth + offsetsCount * this.GroupOffset;
            }

            return 0;
        }

        public double HorizontalOffset
        {
            get { return this.horizontalOffset; }
        }

        /// <summary>
        /// Vertical scrolling is disabled, so the vertical line, page and offset members have no
        /// effect.
        /// </summary>
        public void LineDown()
        {
        }

        /// <summary>
        /// One line is one placeholder side, or 1 unit when no owner is found; SetHorizontalOffset
        /// clamps the result.
        /// </summary>
        public void LineLeft()
        {
            this.SetHorizontalOffset(this.horizontalOffset - (this.ParentTileList != null ? this.ParentTileList.TilePlaceHolderSide : 1));
        }

        public void LineRight()
        {
            this.SetHorizontalOffset(this.horizontalOffset + (this.ParentTileList != null ? this.ParentTileList.TilePlaceHolderSide : 1));
        }

        public void LineUp()
        {
        }

        /// <summary>
        /// Returns the rectangle unchanged and does not scroll to bring the visual into view.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            return rectangle;
        }

        /// <summary>
        /// Vertical wheel turns are mapped to horizontal movement: wheel down scrolls right and
        /// wheel up scrolls left.
        /// </summary>
        public void MouseWheelDown()
        {
            this.LineRight();
        }

        public void MouseWheelLeft()
        {
            this.LineLeft();
        }

        public void MouseWheelRight()
        {
            this.LineRight();
        }

        public void MouseWheelUp()
        {
            this.LineLeft();
        }

        public void PageDown()
        {
        }

        /// <summary>
        /// A page is one viewport width.
        /// </summary>
        public void PageLeft()
        {
            this.SetHorizontalOffset(this.horizontalOffset - this.ViewportWidth);
        }

        public void PageRight()
        {
            this.SetHorizontalOffset(this.horizontalOffset + this.ViewportWidth);
        }

        public void PageUp()
        {
        }

        public ScrollViewer ScrollOwner
        {
            get
            {
                return this.scrollOwner;
            }
            set
            {
                this.scrollOwner = value;
            }
        }

        /// <summary>
        /// Clamps the requested offset to the range from 0 to extent minus viewport, applying Max
        /// last so an extent smaller than the viewport yields 0. For example, extent 1000, viewport
        /// 400 and a request of 700 give 600, while a request of -20 gives 0.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            double finalOffset = Math.Min(offset, this.ExtentWidth - this.ViewportWidth);
            finalOffset = Math.Max(0, finalOffset);

            this.horizontalOffset = finalOffset;

            // Arrange reads HorizontalOffset to place the containers, so the new offset becomes
            // visible on the next arrange.
            this.InvalidateArrange();

            // The owner is told the clamped offset, not the requested one.
            if (this.ParentTileList != null)
            {
                this.ParentTileList.OnHorizontalOffsetChanged(finalOffset);
            }
        }

        public void SetVerticalOffset(double offset)
        {
        }

        /// <summary>
        /// Always 0 because the panel never scrolls vertically.
        /// </summary>
        public double VerticalOffset
        {
            get { return 0; }
        }

        public double ViewportHeight
        {
            get
            {
                return this.viewport.Height;
            }
        }

        public double ViewportWidth
        {
            get
            {
                return this.viewport.Width;
            }
        }

        #endregion

        #region IScrollingInfo implementation

        /// <summary>
        /// Translating a point to the same element returns it unchanged, so drop-target and
        /// viewport coordinates coincide here.
        /// </summary>
        Point IScrollingInfo.TransformFromDropTargetToViewPort(Point positionInDropTarget)
        {
            return this.TranslatePoint(positionInDropTarget, this);
        }

        #endregion

        #region IScrollingServiceCore implementation

        /// <summary>
        /// Scroll requests from the scrolling service go through the same clamping as user
        /// scrolling; vertical requests do nothing.
        /// </summary>
        void IScrollingServiceCore.ScrollHorizontal(double offsetX)
        {
            this.SetHorizontalOffset(offsetX);
        }

        void IScrollingServiceCore.ScrollVertical(double offsetY)
        {
            this.SetVerticalOffset(offsetY);
        }

        #endregion

        /// <summary>
        /// Group and container the dragged tile came from, captured at drag start and used on
        /// completion to remove the tile from its source group.
        /// </summary>
        internal TileGroup OriginalGroupOwner { get; set; }
        internal TileGroupContainer OriginalGroupContainer { get; set; }

        internal Tile DraggedTile { get; set; }

        /// <summary>
        /// Set on drag leave and cleared on drag enter.
        /// </summary>
        internal bool DragLeft { get; set; }

        /// <summary>
        /// AllowDrop must be true for the panel to receive the drag-over, drop, enter and leave
        /// events registered here.
        /// </summary>
        internal void InitializeDragAndDropReordering()
        {
            this.AllowDrop = true;

            DragDropManager.AddDragInitializeHandler(this, this.OnDragInitialize);
            DragDropManager.AddDragOverHandler(this, this.OnDragOver);
            DragDropManager.AddDropHandler(this, this.OnTileDrop);
            DragDropManager.AddDragDropCompletedHandler(this, this.OnDragCompleted);
            DragDropManager.AddDragLeaveHandler(this, this.OnDragLeave);
            DragDropManager.AddDragEnterHandler(this, this.OnDragEnter);
        }

        /// <summary>
        /// Starts a tile drag. In reorder mode None it returns without setting anything, while
        /// DisableTouchDrag cancels the drag outright.
        /// </summary>
        internal void OnDragInitialize(object sender, DragInitializeEventArgs args)
        {
            if (this.IsReorderDisabled())
            {
                return;
            }

            if (ParentTileList.DisableTouchDrag)
            {
                args.Cancel = true;
                return;
            }         

            // The drag source must be a Tile itself; any other original source leaves DraggedTile
            // null and ends the setup below.
            this.InitializeRequiredProperties(args.OriginalSource as Tile);

            if (this.DraggedTile == null)
            {
                return;
            }

            // Must run after InitializeRequiredProperties because it snapshots and hides
            // DraggedTile.
            var imageBrush = this.StartDragForATile();

            args.AllowedEffects = DragDropEffects.Move;

            // The drag visual is a half-transparent copy of the tile's snapshot at the tile's
            // size, shown while the real tile is hidden.
            args.DragVisual = new Grid()
            {
                Opacity = .6,
                Background = imageBrush,
                Height = this.DraggedTile.ActualHeight,
                Width = this.DraggedTile.ActualWidth
            };
        }

        /// <summary>
        /// A drag that starts on something other than a Tile only clears DraggedTile, so the null
        /// check in OnDragInitialize ends it.
        /// </summary>
        internal void InitializeRequiredProperties(Tile tile)
        {
            this.DraggedTile = tile;

            if (this.DraggedTile == null)
            {
                return;
            }

            // Marks the owner as reordering until OnDragCompleted clears the flag.
            this.ParentTileList.IsReordering = true;

            // The target group starts as the source group, so a drop without crossing another
            // group keeps the tile where it was.
            this.OriginalGroupOwner = this.targetGroup = this.DraggedTile.Group;
            this.OriginalGroupContainer = this.RealizedGroupContainers.FirstOrDefault(c => c.Group == this.OriginalGroupOwner);
        }

        /// <summary>
        /// Renders the tile to an image brush for the drag visual, then hides the tile by setting
        /// its opacity to 0 after saving the old value.
        /// </summary>
        internal ImageBrush StartDragForATile()
        {
            var img = FrameworkElementToImageConverter.ToImage(this.DraggedTile);
            ImageBrush imgBrush = new ImageBrush();
            imgBrush.ImageSource = img.Source;

            this.draggedTileInitialOpacity = this.DraggedTile.Opacity;

            this.DraggedTile.Opacity = 0;

            // Seeding the last cell with the tile's own cell keeps the first drag-over at the
            // start position from triggering a reorder.
            this.oldTargetRow = this.DraggedTile.Row;
            this.oldTargetColumn = this.DraggedTile.Column;

            return imgBrush;
        }

        /// <summary>
        /// Handles each pointer move: it finds the group under the pointer, records it as the drop
        /// target and passes the tile under the pointer to Drag.
        /// </summary>
        internal void OnDragOver(object sender, DragEventArgs args)
        {
            if (this.IsReorderDisabled())
            {
                return;
            }

            Point position = args.GetPosition(this);

            // The group index doubles as a position in RealizedGroupContainers, which holds
            // because containers are built in DisplayIndex order; -1 means no group was hit and
            // the event is ignored.
            int groupIndex = this.GetGroupIndex(position);

            if (this.RealizedGroupContainers.Count > groupIndex && groupIndex >= 0)
            {
                this.dropTargetGroupContainer = this.RealizedGroupContainers[groupIndex];

                if (this.targetGroup != this.dropTargetGroupContainer.Group)
                {
                    this.targetGroup = this.dropTargetGroupContainer.Group;
                }

                // The hit element may be part of a tile's content, so its nearest Tile ancestor is
                // used.
                Tile draggedOverTile = (args.OriginalSource as Tile) ?? (args.OriginalSource as FrameworkElement).ParentOfType<Tile>();

                this.Drag(position, draggedOverTile);
            }
        }

        /// <summary>
        /// Converts the pointer to a grid cell and reorders only when the cell changes while over a
        /// tile. For example, X = 320, offset 100 and side 150 give column (320 + 100) / 150 = 2
        /// after truncation.
        /// </summary>
        internal void Drag(Point position, Tile draggedOverTile)
        {
            int targetColumn = (int)((position.X + this.HorizontalOffset) / this.ParentTileList.TilePlaceHolderSide);

            // When the header is shown its height is removed first: Y = 200, header 40 and side
            // 150 give row (200 - 40) / 150 = 1.
            int targetRow = this.CalculateTargetRow(position);

            if (draggedOverTile != null)
            {
                // Leaving the last cell over empty space does not update the stored cell, so
                // re-entering a tile in that cell later still counts as a change.
                if (targetColumn != this.oldTargetColumn || targetRow != this.oldTargetRow)
                {                   
                    this.oldTargetRow = targetRow;
                    this.oldTargetColumn = targetColumn;
                    this.Reorder(draggedOverTile.DisplayIndex);
                }
            }
        }

        private int CalculateTargetRow(Point position)
        {
            int targetRow;

            if (this.ParentTileList != null && this.ParentTileList.GroupHeaderVisibility == Visibility.Visible)
            {
                targetRow = (int)((position.Y - this.ParentTileList.GroupHeaderHeight.Value) / this.ParentTileList.TilePlaceHolderSide);
            }
            else
            {
                targetRow = (int)(position.Y / this.ParentTileList.TilePlaceHolderSide);
            }

            return targetRow;
        }

        /// <summary>
        /// Moves the dragged tile to targetDisplayIndex by closing the gap at its old index and
        /// opening one at the target, then relays out and animates the affected tiles. A null
        /// target or no dragged tile does nothing.
        /// </summary>
        private void Reorder(int? targetDisplayIndex)
        {
            if (this.DraggedTile == null || this.ParentTileList == null)
            {
                return;
            }

            if (targetDisplayIndex == null)
            {
                return;
            }

            // The query is deferred, so it runs inside DecrementTilesDisplayIndex while the
            // dragged tile still has its old index; it covers the tiles from that index onward,
            // excluding the dragged tile.
            var tilesWithGreaterDisplayIndex = this.ParentTileList.RealizedTiles.Where(t => t.DisplayIndex >= this.DraggedTile.DisplayIndex && t.DisplayIndex != null && this.DraggedTile.DisplayIndex != null && t != this.DraggedTile);

            // For tiles 0 to 4, dragging tile 1 to index 3: tiles 2, 3 and 4 drop to 1, 2 and 3;
            // every index of 3 or more then rises, so old tile 4 returns to 4. The dragged tile is
            // then set to 3, giving the order 0, 2, 3, dragged, 4.
            this.ModifyDisplayIndices(targetDisplayIndex, tilesWithGreaterDisplayIndex);

            // This overwrites any increment the dragged tile itself got in the previous step.
            this.DraggedTile.DisplayIndex = targetDisplayIndex;
            this.MoveDraggedTileToCorrectGroup();

            ParentTileList.Refresh();

            // In BetweenGroups mode every group is relaid out and every tile is considered for
            // animation; otherwise only the source group is.
            if (this.ParentTileList.TileReorderMode == TileReorderMode.BetweenGroups)
            {
                var orderedTiles = this.ParentTileList.RealizedTiles.OrderBy(t => t.DisplayIndex);

                this.ReorderBetweenGroups(orderedTiles);
            }
            else
            {
                this.ReorderInSingleGroup();
            }
        }

        /// <summary>
        /// Relays out only the source group from its container's first column, or column 0 when
        /// that container was not found.
        /// </summary>
        private void ReorderInSingleGroup()
        {
            if (this.OriginalGroupOwner != null)
            {
                this.ReorderTiles(this.OriginalGroupOwner.OrderedChildElements.ToList(), this.OriginalGroupContainer != null ? this.OriginalGroupContainer.FirstColumnIndex : 0);

                this.AnimateTiles(this.OriginalGroupOwner.OrderedChildElements);
            }
        }

        private void ReorderBetweenGroups(IOrderedEnumerable<Tile> orderedTiles)
        {
            foreach (TileGroupContainer groupContainer in this.RealizedGroupContainers)
            {
                this.ReorderTiles(groupContainer.Group.OrderedChildElements.ToList(), groupContainer.FirstColumnIndex);
            }

            this.AnimateTiles(orderedTiles);
        }

        /// <summary>
        /// Walks the tiles in order from row 0 and the group's first column. The owner advances the
        /// slot for each visible tile and prepares the tile to move there; collapsed tiles take no
        /// slot.
        /// </summary>
        private void ReorderTiles(List<Tile> tiles, int firstColumnIndex)
        {
            int itemsCount = tiles.Count();

            if (itemsCount > 0)
            {
                int currentRow = 0;
                int currentColumn = firstColumnIndex;

                int initialColumn = firstColumnIndex;

                foreach (Tile tile in tiles)
                {
                    if (tile.Visibility == Visibility.Visible)
                    {
                        this.ParentTileList.SetNextRowAndColumn(ref currentRow, ref currentColumn, tile, initialColumn);

                        this.ParentTileList.PrepareTileForAnimation(currentRow, currentColumn, tile);
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: decrementing first closes the gap at the old index before the
        /// increment opens one at the target, as traced in Reorder.
        /// </summary>
        private void ModifyDisplayIndices(int? targetDisplayIndex, IEnumerable<Tile> tilesWithGreaterDisplayIndex)
        {
            DecrementTilesDisplayIndex(tilesWithGreaterDisplayIndex);
            IncrementTilesDisplayIndex(targetDisplayIndex, this.ParentTileList.RealizedTiles);
        }

        /// <summary>
        /// Shifts every tile at or above the target up by one; tiles with a null index, or a null
        /// target, are left alone.
        /// </summary>
        internal static void IncrementTilesDisplayIndex(int? targetDisplayIndex, List<Tile> realizedItems)
        {
            foreach (Tile realizedTile in realizedItems)
            {
                if (realizedTile.DisplayIndex >= targetDisplayIndex && realizedTile.DisplayIndex != null && targetDisplayIndex != null)
                {
                    realizedTile.DisplayIndex = realizedTile.DisplayIndex + 1;
                }
            }
        }

        /// <summary>
        /// Shifts each given tile down by one but never below 0; null indices are skipped.
        /// </summary>
        internal static void DecrementTilesDisplayIndex(IEnumerable<Tile> tilesWithGreaterDisplayIndex)
        {
            foreach (Tile itemToDecrement in tilesWithGreaterDisplayIndex)
            {
                if (itemToDecrement.DisplayIndex > 0 && itemToDecrement.DisplayIndex != null)
                {
                    itemToDecrement.DisplayIndex = itemToDecrement.DisplayIndex - 1;
                }
            }
        }

        /// <summary>
        /// In BetweenGroups mode, when the pointer has moved into another group, the tile is taken
        /// out of its current group and added to the target group unless the target already holds
        /// it.
        /// </summary>
        private void MoveDraggedTileToCorrectGroup()
        {
            if (this.DraggedTile.Group != this.targetGroup && this.ParentTileList.TileReorderMode == TileReorderMode.BetweenGroups)
            {
                this.RemoveDraggedTileFromGroup(this.DraggedTile.Group);

                if (!this.targetGroup.Items.Contains(this.DraggedTile))
                {
                    this.DraggedTile.Group = this.targetGroup;
                    this.targetGroup.Items.Add(this.DraggedTile);
                }
            }
        }

        private void RemoveDraggedTileFromGroup(TileGroup groupOwner)
        {
            if (groupOwner != null && groupOwner.Items.Contains(this.DraggedTile))
            {
                groupOwner.Items.Remove(this.DraggedTile);
            }
        }

        /// <summary>
        /// In InGroup mode the index is the source group's own DisplayIndex whatever the pointer is
        /// over, which keeps the tile inside its group; other modes hit-test under the pointer.
        /// </summary>
        private int GetGroupIndex(Point position)
        {
            int groupIndex;

            if (this.ParentTileList.TileReorderMode == TileReorderMode.InGroup)
            {
                groupIndex = this.OriginalGroupOwner.DisplayIndex.Value;
            }
            else
            {
               groupIndex = this.GetTargetGroupIndex(position);
            }

            return groupIndex;
        }

        /// <summary>
        /// Returns the DisplayIndex of the first group container found at the point, or -1 when
        /// there is none.
        /// </summary>
        private int GetTargetGroupIndex(Point position)
        {
            TileGroupContainer groupContainer = this.ParentTileList.GetElementsInHostCoordinates<TileGroupContainer>(position).FirstOrDefault();

            if (groupContainer != null)
            {
                return groupContainer.Group.DisplayIndex.Value;
            }

            return -1;
        }

        /// <summary>
        /// A drop only makes the tile visible again; the group changes happen in OnDragCompleted.
        /// </summary>
        internal void OnTileDrop(object sender, DragEventArgs args)
        {
            this.RestoreDraggedTile();
        }

        /// <summary>
        /// Finishes a drag in a fixed order: it clears animation clips, settles a tile left in an
        /// intermediate group, restores opacity and moves the tile between containers. It then
        /// assigns the final group, invalidates the layout and ends the reordering state.
        /// </summary>
        private void OnDragCompleted(object sender, DragDropCompletedEventArgs args)
        {
            // Clip geometries left by AnimateToDifferentRowOrColumn would otherwise keep cutting
            // tiles off after the drag.
            this.ResetClipping();
            this.ValidateState();
            this.UpdateTileListState();

            this.SetTileGroup();

            this.InvalidateGroupPanel();

            foreach (TileGroupContainer groupContainer in this.RealizedGroupContainers)
            {
                InvalidateItemsPanel(groupContainer);
            }

            this.ParentTileList.IsReordering = false;
            this.ParentTileList.ShouldDisableSwipeInertiaAfterDragCompleted = true;
        }

        /// <summary>
        /// Handles a tile that crossed a group during the drag and still sits in it, being neither
        /// its target nor its source group. It moves the tile to one past that group's last tile;
        /// an empty group yields a null index, and Reorder then does nothing.
        /// </summary>
        private void ValidateState()
        {
            if (this.DraggedTile != null)
            {
                TileGroup currentDraggedTileGroup = this.DraggedTile.Group;

                if (this.DraggedTileIsPlacedInTransitionGroup(currentDraggedTileGroup))
                {
                    var lastTile = currentDraggedTileGroup.OrderedChildElements.LastOrDefault();
                    // For example, if the group's last tile has DisplayIndex 7, the tile is
                    // reordered to 8.
                    int? lastDisplayItem = lastTile != null ? lastTile.DisplayIndex + 1 : null;

                    this.Reorder(lastDisplayItem);
                }
            }
        }

        /// <summary>
        /// True only when the group is neither the target nor the source group and still contains
        /// the dragged tile.
        /// </summary>
        private bool DraggedTileIsPlacedInTransitionGroup(TileGroup currentDraggedTileGroup)
        {
            return currentDraggedTileGroup != this.targetGroup && currentDraggedTileGroup != this.OriginalGroupOwner && currentDraggedTileGroup.Items.Contains(this.DraggedTile);
        }

        private void ResetClipping()
        {
            if (this.ParentTileList != null)
            {
                var tilesWithClipping = this.ParentTileList.RealizedTiles.Where(t => t.Clip != null);

                foreach (Tile t in tilesWithClipping)
                {
                    t.Clip = null;
                }
            }
        }

        /// <summary>
        /// The dragged tile is made visible before the containers are changed.
        /// </summary>
        private void UpdateTileListState()
        {
            this.RestoreDraggedTile();
            this.ReorganizeGroupContainers();
        }

        private bool IsReorderDisabled()
        {
            return this.ParentTileList.TileReorderMode == TileReorderMode.None;
        }

        /// <summary>
        /// Does nothing in reorder mode None, matching OnDragInitialize, which hides no tile in
        /// that mode.
        /// </summary>
        internal void RestoreDraggedTile()
        {
            if (this.IsReorderDisabled())
            {
                return;
            }

            if (this.DraggedTile != null)
            {
                this.DraggedTile.Opacity = this.draggedTileInitialOpacity;
            }
        }

        /// <summary>
        /// The group of the container last under the pointer wins; with no drop target the tile
        /// keeps its current group.
        /// </summary>
        private void SetTileGroup()
        {
            if (this.dropTargetGroupContainer != null)
            {
                this.DraggedTile.Group = this.dropTargetGroupContainer.Group;
            }
        }

        /// <summary>
        /// When the tile ends in a different group and the mode allows crossing groups, it is moved
        /// from the source container to the target container. Otherwise only the source container's
        /// items panel is invalidated. Every container's panel is invalidated afterwards in both
        /// cases.
        /// </summary>
        private void ReorganizeGroupContainers()
        {
            if (this.ParentTileList != null)
            {
                if (this.ParentTileList.TileReorderMode != TileReorderMode.InGroup && this.dropTargetGroupContainer != null && this.DraggedTile.Group != this.dropTargetGroupContainer.Group)
                {
                    this.ModifyOriginalGroupContainer();
                    this.ModifyTargetGroupContainer();
                }
                else
                {
                    // Covers InGroup mode, a drag that never hit a group, and a drop back into the
                    // tile's current group.
                    TileGroupContainer originalGroupContainer = this.RealizedGroupContainers.FirstOrDefault(g => g.Group == this.OriginalGroupOwner);

                    if (originalGroupContainer != null && originalGroupContainer.ItemsPanel != null)
                    {
                        InvalidateItemsPanel(originalGroupContainer);
                    }
                }

                foreach (TileGroupContainer groupContainer in this.RealizedGroupContainers)
                {
                    InvalidateItemsPanel(groupContainer);
                }
            }
        }

        /// <summary>
        /// Removes the tile from its source group and, if that group is now empty, removes both its
        /// container and the group itself.
        /// </summary>
        private void ModifyOriginalGroupContainer()
        {
            TileGroupContainer originalGroupContainer = this.RealizedGroupContainers.FirstOrDefault(g => g.Group == this.OriginalGroupOwner);

            if (originalGroupContainer != null && originalGroupContainer.ItemsPanel != null)
            {
                originalGroupContainer.Group.Items.Remove(this.DraggedTile);
                // Must follow the removal above, since it tests for an empty group.
                this.RemoveGroupIfNecessary(originalGroupContainer);
                InvalidateItemsPanel(originalGroupContainer);
            }
        }

        private void ModifyTargetGroupContainer()
        {
            if (this.dropTargetGroupContainer != null && this.dropTargetGroupContainer.ItemsPanel != null)
            {
                this.dropTargetGroupContainer.Group.Items.Add(this.DraggedTile);
            }
        }

        /// <summary>
        /// Removes the container first; removing the group from the owner then raises the Remove
        /// handler, which finds no container left for that group and does nothing.
        /// </summary>
        private void RemoveGroupIfNecessary(TileGroupContainer originalGroupContainer)
        {
            if (originalGroupContainer.Group.Items.Count() == 0)
            {
                this.RemoveGroupContainer(originalGroupContainer);
                this.RemoveTileGroup(originalGroupContainer.Group);
            }
        }

        /// <summary>
        /// Removes the group from the owner's collection only if it is still there.
        /// </summary>
        private void RemoveTileGroup(TileGroup tileGroup)
        {
            if (this.ParentTileList != null && this.ParentTileList.Groups.Contains(tileGroup))
            {
                this.ParentTileList.Groups.Remove(tileGroup);
            }
        }

        /// <summary>
        /// The owner refreshes before the panel re-measures and re-arranges, so the new layout uses
        /// the owner's updated state.
        /// </summary>
        private void InvalidateGroupPanel()
        {
            this.ParentTileList.Refresh();

            this.InvalidateArrange();
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Forces a container's items panel, if it has one, to lay out its tiles again.
        /// </summary>
        private static void InvalidateItemsPanel(TileGroupContainer groupContainer)
        {
            Panel panel = groupContainer.GetItemsPanel();

            if (panel != null)
            {
                panel.InvalidateArrange();
                panel.InvalidateMeasure();
            }
        }

        private void OnDragLeave(object sender, DragEventArgs args)
        {
            this.DragLeft = true;
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            this.DragLeft = false;
        }

        /// <summary>
        /// Animates only tiles whose current cell differs from the cell computed for them; the
        /// dragged tile is skipped because it is hidden and follows the pointer.
        /// </summary>
        private void AnimateTiles(IEnumerable<Tile> tiles)
        {
            foreach (Tile tile in tiles)
            {
                if (tile.Row != tile.NewRow || tile.Column != tile.NewColumn)
                {
                    if (tile != this.DraggedTile)
                    {
                        this.AnimateTile(tile);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a straight slide when the tile keeps its row or its column, and a clipped entry
        /// animation otherwise. It then commits the new cell to Row and Column so the next pass
        /// compares against it.
        /// </summary>
        private void AnimateTile(Tile tile)
        {
            Point animateFromPoint = RadTileList.CalculateTileLocation(tile, 0, this.ParentTileList.TilePlaceHolderSide, 0);

            Point animateToPoint = RadTileList.CalculateTileNewLocation(tile, this.ParentTileList.TilePlaceHolderSide);

            // A tile that already has a TranslateTransform keeps its earlier OldLocation, so
            // repeated reorders measure the motion from that earlier start.
            if (!(tile.RenderTransform is TranslateTransform))
            {
                tile.OldLocation = animateFromPoint;
            }

            if (tile.NewRow == tile.Row || tile.NewColumn == tile.Column)
            {
                this.AnimateAtTheSameRowOrColumn(tile, animateToPoint);
            }
            else
            {
                // Tiles moving into row 0 enter from above; tiles moving into any other row enter
                // from below.
                if (tile.NewRow == 0)
                {
                    this.AnimateToDifferentRowOrColumn(tile, animateToPoint, false);
                }
                else
                {
                    this.AnimateToDifferentRowOrColumn(tile, animateToPoint, true);
                }
            }

            tile.Row = tile.NewRow;
            tile.Column = tile.NewColumn;
        }

        /// <summary>
        /// Jumps the tile horizontally to its new column and slides it vertically into its new row.
        /// A clip moves in the opposite direction, so on screen the visible window stays on the
        /// destination cell while the tile slides into it.
        /// </summary>
        private void AnimateToDifferentRowOrColumn(Tile tile, Point animateToPoint, bool animateUp)
        {
            double deltaX = animateToPoint.X - tile.OldLocation.X;
            double deltaY = animateToPoint.Y - tile.OldLocation.Y;

            tile.RenderTransform = new TranslateTransform();
            TranslateTransform tileTransform = tile.RenderTransform as TranslateTransform;
            // The horizontal change is applied at once, without animation.
            tileTransform.X = deltaX;

            Storyboard storyboard = new Storyboard();

            DoubleAnimation enteringTranformAnimation = new DoubleAnimation();
            DoubleAnimation clipAnimation = new DoubleAnimation();

            // Moving up, the tile starts one tile height below its target and the clip starts one
            // height above the tile's top. Both offsets cancel on screen, so the tile appears to
            // rise into the cell from its lower edge.
            if (animateUp)
            {
                enteringTranformAnimation.From = deltaY + tile.ActualHeight;
                clipAnimation.From = -tile.ActualHeight;
                clipAnimation.To = 0;
            }
            else
            {
                // Moving down, the tile starts one height above its target and the clip one height
                // below, so the tile appears to drop into the cell from its upper edge; the
                // animation starts from this set value.
                tileTransform.Y = deltaY - tile.ActualHeight;
                clipAnimation.From = tile.ActualHeight;
                clipAnimation.To = 0;
            }

            RectangleGeometry rectGeometry = new RectangleGeometry()
            {
                Rect = new Rect(0, 0, tile.ActualWidth, tile.ActualHeight)
            };

            // The clip rectangle covers exactly the tile; ResetClipping removes it when the drag
            // completes.
            tile.Clip = rectGeometry;

            TranslateTransform clipTransform = new TranslateTransform();

            rectGeometry.Transform = clipTransform;

            // Both animations end at the tile's final vertical offset and an unshifted clip,
            // easing out over the shared duration.
            enteringTranformAnimation.To = deltaY;
            enteringTranformAnimation.Duration = this.reorderAnimationDuration;

            clipAnimation.Duration = this.reorderAnimationDuration;

            storyboard.Children.Add(enteringTranformAnimation);
            storyboard.Children.Add(clipAnimation);

            enteringTranformAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseOut };
            clipAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseOut };

            Storyboard.SetTarget(enteringTranformAnimation, tileTransform);
            Storyboard.SetTarget(clipAnimation, clipTransform);

            Storyboard.SetTargetProperty(enteringTranformAnimation, new PropertyPath("Y"));
            Storyboard.SetTargetProperty(clipAnimation, new PropertyPath("Y"));

            // The animations are started directly on the transforms with BeginAnimation.
            tile.RenderTransform.BeginAnimation(TranslateTransform.YProperty, enteringTranformAnimation);
            tile.Clip.Transform.BeginAnimation(TranslateTransform.YProperty, clipAnimation);
        }

        /// <summary>
        /// Slides the tile from its old location to the new one along both axes, starting from a
        /// fresh transform at zero offset.
        /// </summary>
        private void AnimateAtTheSameRowOrColumn(Tile tile, Point animateToPoint)
        {
            double deltaX = animateToPoint.X - tile.OldLocation.X;
            double deltaY = animateToPoint.Y - tile.OldLocation.Y;

            TranslateTransform renderTransform = new TranslateTransform();
            tile.RenderTransform = renderTransform;

            Storyboard storyboard = new Storyboard();

            DoubleAnimation xAnimation = new DoubleAnimation();
            xAnimation.To = deltaX;
            xAnimation.Duration = this.reorderAnimationDuration;

            DoubleAnimation yAnimation = new DoubleAnimation();
            yAnimation.To = deltaY;
            yAnimation.Duration = this.reorderAnimationDuration;

            storyboard.Children.Add(xAnimation);
            storyboard.Children.Add(yAnimation);

            Storyboard.SetTarget(xAnimation, renderTransform);
            Storyboard.SetTarget(yAnimation, renderTransform);

            Storyboard.SetTargetProperty(xAnimation, new PropertyPath("X"));
            Storyboard.SetTargetProperty(yAnimation, new PropertyPath("Y"));

            // Vertical motion eases in and out while horizontal motion only eases out, so the two
            // axes follow different curves.
            yAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseInOut };
            xAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseOut };

            // Both axes start together on the same transform and run for the shared reorder
            // duration.
            tile.RenderTransform.BeginAnimation(TranslateTransform.XProperty, xAnimation);
            tile.RenderTransform.BeginAnimation(TranslateTransform.YProperty, yAnimation);
        }
    }
}
