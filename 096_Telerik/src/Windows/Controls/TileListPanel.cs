/*
 * Lays out the tiles of one group on a grid of square placeholder cells and scrolls them
 * horizontally. Measure uses the ItemContainerGenerator to create containers for every item of the
 * owning group container, records Tile containers in realizedItems, and reports a size built from
 * that container's column count and the parent list's row count. Arrange first has the parent tile
 * list assign each visible tile a row and column in DisplayIndex order, then refreshes the scroll
 * extent, then places each tile shifted left by the horizontal offset. Every horizontal scroll
 * request goes through SetHorizontalOffset, which clamps the offset and invalidates measure. The
 * vertical offset always reads 0. The layout reads the Padding.Top value that was captured when
 * the panel loaded.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    /// <summary>
    /// The TileListPanel class.
    /// </summary>   
    public class TileListPanel : VirtualizingPanel, IScrollInfo, IScrollingServiceCore, IScrollingInfo
    {
        /// <summary>
        /// Defaults to a zero thickness. Only Padding.Top affects layout, through
        /// verticalCorrection, and it is read only in InitializeState, so a later change has no
        /// effect until the panel is loaded again or OnResetItemsSourceChanged runs.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(TileListPanel), new PropertyMetadata(new Thickness(0, 0, 0, 0)));

        private int columnsCount;
        /// <summary>
        /// Extra height added below the tile rows in measure and extent, copied from Padding.Top.
        /// </summary>
        private double verticalCorrection;

        /// <summary>
        /// Tile containers that measure has realized, in generation order rather than child order.
        /// Arrange places only the tiles in this list.
        /// </summary>
        private readonly List<Tile> realizedItems = new List<Tile>();

        private Size availableSpace = new Size();
        /// <summary>
        /// Available size from the last measure, which is stored only when RowsCount is non-zero.
        /// Its width is the page step and the limit used when clamping the offset.
        /// </summary>
        private Size viewport = new Size();
        /// <summary>
        /// Last extent seen by InvalidateScrollInfo. It is compared with a fresh value so that the
        /// offset is clamped again only when the extent changes.
        /// </summary>
        private Size contentExtent = new Size(0, 0);

        private RadTileList parentTileList;
        private TileGroupContainer parentGroupContainer;

        private bool canHorizontallyScroll;
        private bool canVerticallyScroll;
        private double horizontalOffset;
        private ScrollViewer scrollOwner;

        /// <summary>
        /// Initializes a new instance of the <see cref="TileListPanel" /> class.
        /// </summary>
        public TileListPanel()
        {
            this.CanHorizontallyScroll = true;
            this.CanVerticallyScroll = false;

            // A null background does not receive hit tests in WPF, so a transparent brush lets the
            // empty parts of the panel get mouse input.
            this.EnsureBackgroundIsHitTestable();

            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        /// <value>The padding.</value>
        public Thickness Padding
        {
            get { return (Thickness)this.GetValue(PaddingProperty); }
            set { this.SetValue(PaddingProperty, value); }
        }

        private double PlaceHolderSide
        {
            get
            {
                if (this.ParentTileList != null)
                {
                    return this.ParentTileList.TilePlaceHolderSide;
                }

                // Side length used when no parent RadTileList is found.
                return 160;
            }
        }

        private RadTileList ParentTileList
        {
            get
            {
                // Only a non-null result is cached. A failed lookup is tried again on the next
                // read.
                if (this.parentTileList == null)
                {
                    this.parentTileList = this.ParentOfType<RadTileList>();
                }

                return this.parentTileList;
            }
        }

        private TileGroupContainer ParentGroupContainer
        {
            get
            {
                if (this.parentGroupContainer == null)
                {
                    // GetItemsOwner returns the ItemsControl this panel is items host for. If that
                    // control is not a TileGroupContainer, this stays null and is looked up again
                    // next time.
                    this.parentGroupContainer = ItemsControl.GetItemsOwner(this) as TileGroupContainer;
                }

                return this.parentGroupContainer;
            }
        }

        internal int FirstColumnIndex
        {
            get
            {
                if (this.ParentGroupContainer != null)
                {
                    return this.ParentGroupContainer.FirstColumnIndex;
                }

                return 0;
            }
        }

        internal int ColumnsCount
        {
            get
            {
                // Read again from the group container on every access and written back to the
                // field, so it is never stale but is also not a cache.
                if (this.ParentGroupContainer != null)
                {
                    this.columnsCount = this.ParentGroupContainer.ColumnsCount;
                }
                else
                {
                    this.columnsCount = 0;
                }

                return this.columnsCount;
            }
        }

        private int RowsCount
        {
            get
            {
                // Without a parent list this is 0, and MeasureOverride then returns an empty size.
                return this.ParentTileList == null ? 0 : this.ParentTileList.RowsCount;
            }
        }

        #region Lifetime management

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.InitializeState();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        private void InitializeState()
        {
            // Captures the top padding now. verticalCorrection is not updated later when Padding
            // changes.
            this.verticalCorrection = this.Padding.Top;
            // Trims the stored available space by the padding. Negative results are clamped to 0
            // inside AdjustSizeToPadding.
            this.availableSpace = this.AdjustSizeToPadding(this.availableSpace);
        }

        private void EnsureBackgroundIsHitTestable()
        {
            if (this.Background == null)
            {
                this.Background = new SolidColorBrush(Colors.Transparent);
            }
        }

        #endregion

        #region Measure Methods

        /// <inheritdoc />
        protected override Size MeasureOverride(Size availableSize)
        {
            int firstVisibleItemIndex;
            int lastVisibleItemIndex;
            // The range always starts at 0 and ends at the group container's last item, so every
            // item is realized. With an empty container the end is -1 and the generation loop does
            // not run.
            this.GetHorizontalVisibleRange(out firstVisibleItemIndex, out lastVisibleItemIndex);            

            UIElementCollection children = this.Children;
            IItemContainerGenerator generator = this.ItemContainerGenerator;

            if (generator != null)
            {
                var childGenerator = generator.GeneratorPositionFromIndex(firstVisibleItemIndex);

                // An Offset of 0 means a container already exists at Index. Otherwise the new
                // container goes after the child at Index, so its child slot is Index + 1.
                int childIndex = (childGenerator.Offset == 0) ? childGenerator.Index : childGenerator.Index + 1;
                if (childIndex == -1)
                {
                    // Clamps the current offset again and requests another measure.
                    this.RefreshOffset();
                }

                // Passing true lets the generator start at an item that is already realized.
                // GenerateNext then returns the existing container with newlyRealized false, and
                // that container is neither inserted again nor prepared again.
                using (generator.StartAt(childGenerator, GeneratorDirection.Forward, true))
                {
                    for (int itemIndex = firstVisibleItemIndex; itemIndex <= lastVisibleItemIndex; ++itemIndex, ++childIndex)
                    {
                        bool newlyRealized;

                        var child = generator.GenerateNext(out newlyRealized) as UIElement;
                        if (newlyRealized)
                        {
                            // A slot past the end appends the container. Otherwise the container
                            // is inserted so that child order follows item order.
                            if (childIndex >= children.Count)
                            {
                                this.AddInternalChild(child);
                            }
                            else
                            {
                                this.InsertInternalChild(childIndex, child);
                            }

                            // The container must be a child before it is prepared and registered
                            // as a tile.
                            generator.PrepareItemContainer(child);
                            this.HandleTile(child);                            
                        }
                    }
                }
            }

            if (this.RowsCount != 0)
            {
                double measureWidth;

                if (this.ColumnsCount > 1)
                {
                    // Example: 5 columns with a side of 160 gives a width of 800.
                    measureWidth = this.ColumnsCount * this.PlaceHolderSide;
                }
                else
                {
                    // A group with 0 or 1 column still asks for two cells of width, for example
                    // 320 when the side is 160.
                    measureWidth = 2 * this.PlaceHolderSide;
                }

                // Example: 3 rows, a side of 160 and a top padding of 10 give a height of 490.
                double measureHeight = this.RowsCount * this.PlaceHolderSide + this.verticalCorrection;

                this.viewport = availableSize;
                return new Size(measureWidth, measureHeight);
            }

            return new Size();
        }

        private void HandleTile(UIElement child)
        {
            Tile tile = child as Tile;

            // Containers that are not tiles stay as children but are never tracked, so
            // ArrangeTiles does not place them. The Contains check keeps a container from being
            // listed twice.
            if (tile != null && !this.realizedItems.Contains(child))
            {
                StyleManager.SetThemeFromParent(tile, this.ParentTileList);
                this.realizedItems.Add(tile);
            }
        }

        private void GetHorizontalVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex)
        {
            firstVisibleItemIndex = 0;
            lastVisibleItemIndex = this.ParentGroupContainer != null ? this.ParentGroupContainer.Items.Count - 1 : 0;
        }

        /// <inheritdoc />
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    {
                        // realizedItems is not kept in child order, so the containers being
                        // dropped are removed from it by reference. Add and Reset are ignored
                        // here.
                        for (int i = 0; i < args.ItemUICount; i++)
                        {
                            this.realizedItems.Remove(this.Children[args.Position.Index + i] as Tile);
                        }

                        // The children are read by position in the loop above, so they must still
                        // be present. Removing them first would make the loop read the wrong
                        // children or fall out of range.
                        this.RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    }

                    break;
            }
        }

        private void CleanUpChildren(int minIndex, int maxIndex)
        {
            UIElementCollection children = this.Children;
            IItemContainerGenerator generator = this.ItemContainerGenerator;

            // Walks backwards so that removing a child does not shift the positions of children
            // that have not been visited yet.
            for (int item = children.Count - 1; item >= 0; --item)
            {
                GeneratorPosition childGeneratorPos = new GeneratorPosition(item, 0);
                int itemIndex = generator.IndexFromGeneratorPosition(childGeneratorPos);
                // Children whose item index falls outside the inclusive range [minIndex, maxIndex]
                // are released to the generator and removed from the panel.
                if (itemIndex < minIndex || itemIndex > maxIndex)
                {
                    generator.Remove(childGeneratorPos, 1);
                    this.RemoveInternalChildRange(item, 1);
                }
            }
        }

        internal void DistributeTiles(List<Tile> tiles, int firstColumnIndex)
        {
            int tilesCount = tiles.Count();

            if (tilesCount > 0)
            {
                // The parent list is refreshed before any tile of this group is given a position.
                this.ParentTileList.Refresh();

                // Tiles are placed in DisplayIndex order, whatever order the list holds them in.
                var totalTiles = tiles.OrderBy(t => t.DisplayIndex);
                int rowIndex = 0;
                int columnIndex = firstColumnIndex;
                int lastColumnIndex = firstColumnIndex;

                foreach (var tile in totalTiles)
                {
                    // Collapsed and hidden tiles are skipped, so they get no cell and do not
                    // advance the row or column.
                    if (tile.Visibility == Visibility.Visible)
                    {
                        // rowIndex and columnIndex are passed by reference, so each tile's
                        // position follows from the one before it, starting at row 0 and
                        // firstColumnIndex.
                        this.ParentTileList.SetNextRowAndColumn(ref rowIndex, ref columnIndex, tile, lastColumnIndex);
                        this.ParentTileList.PlaceTile(rowIndex, columnIndex, tile);
                    }
                }
            }
        }

        private Size AdjustSizeToPadding(Size availableSize)
        {
            double availableWidth = availableSize.Width - (this.Padding.Left + this.Padding.Right);
            double availableHeight = availableSize.Height - (this.Padding.Top + this.Padding.Bottom);
            // Example: a width of 100 with left and right padding of 60 gives -20, which is stored
            // as 0.
            this.availableSpace = new Size(availableWidth > 0 ? availableWidth : 0, availableHeight > 0 ? availableHeight : 0);
            return this.availableSpace;
        }

        #endregion

        #region Arrange Methods

        /// <inheritdoc />
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Positions must be assigned before ArrangeTiles reads them. The scroll info is
            // updated in between so that the offset is clamped against the new extent before it
            // shifts the tiles.
            this.DistributeTiles(this.realizedItems, this.FirstColumnIndex);
            this.InvalidateScrollInfo(finalSize);
            this.ArrangeTiles();

            return finalSize;
        }

        private void ArrangeTiles()
        {
            var totalTiles = this.realizedItems.OrderBy(t => t.DisplayIndex);
            foreach (var tile in totalTiles)
            {
                var arrangeSize = this.CalculateArrangeSize(tile);
                // The tile's grid position is turned into a point relative to this group's first
                // column, then moved left by the current horizontal scroll.
                var location = RadTileList.CalculateTileLocation(tile, this.FirstColumnIndex, this.PlaceHolderSide, this.verticalCorrection);
                location.X -= this.horizontalOffset;

                // Clears any transform left on the tile so that it is drawn exactly at the
                // arranged rectangle.
                tile.RenderTransform = null;
                tile.Arrange(new Rect(location, arrangeSize));
            }
        }

        private Size CalculateArrangeSize(Tile tile)
        {
            // Double tiles cover 2×1 cells and Quadruple tiles cover 2×2. Every other type covers
            // one cell. With a side of 160 that is 320×160, 320×320 or 160×160.
            if (tile.TileType == TileType.Double)
            {
                return new Size(this.PlaceHolderSide * 2, this.PlaceHolderSide);
            }
            else if (tile.TileType == TileType.Quadruple)
            {
                return new Size(this.PlaceHolderSide * 2, this.PlaceHolderSide * 2);
            }

            return new Size(this.PlaceHolderSide, this.PlaceHolderSide);
        }

        private void InvalidateScrollInfo(Size availableSize)
        {
            Size newExtent = this.GetExtent();
            // The offset is clamped again only when the extent has changed. The scroll owner is
            // told to refresh in either case.
            if (newExtent != this.contentExtent)
            {
                this.contentExtent = newExtent;
                this.RefreshOffset();
            }

            this.InvalidateScrollOwner();
        }

        private Size GetExtent()
        {
            // Unlike ExtentHeight, this height includes verticalCorrection.
            return new Size(this.ColumnsCount * this.PlaceHolderSide, this.PlaceHolderSide * this.RowsCount + this.verticalCorrection);
        }

        private void InvalidateScrollOwner()
        {
            if (this.ScrollOwner != null)
            {
                this.ScrollOwner.InvalidateScrollInfo();
            }
        }        

        #endregion

        #region Helper Private Methods

        private void RefreshOffset()
        {
            // Feeds the current offset back through the clamp. This also invalidates measure.
            this.SetHorizontalOffset(this.HorizontalOffset);
        }

        internal void OnResetItemsSourceChanged()
        {
            this.InitializeState();
        }

        internal void ClearState()
        {
            // Tracked tiles are dropped before the children are removed, so arrange does not place
            // any tile that was removed.
            this.ClearItems();
            this.RemoveInternalChildRange(0, this.Children.Count);
        }

        private void ClearItems()
        {
            if (this.realizedItems != null)
            {
                this.realizedItems.Clear();
            }
        }

        #endregion

        #region IScrollInfo implementation

        /// <summary>
        /// Gets or sets a value that indicates whether scrolling on the horizontal axis is possible. 
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value that indicates whether scrolling on the vertical axis is possible. 
        /// </summary>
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
        /// Gets the extent height.
        /// </summary>
        /// <value>The height of the extent.</value>
        public double ExtentHeight
        {
            get
            {
                // Rows multiplied by the cell side, without the top padding that GetExtent adds.
                return this.RowsCount * this.PlaceHolderSide;
            }
        }

        /// <summary>
        /// Gets the extent width.
        /// </summary>
        /// <value>The width of the extent.</value>
        public double ExtentWidth
        {
            get
            {
                var extentWidth = this.ColumnsCount * this.PlaceHolderSide;
                return extentWidth;
            }
        }

        /// <summary>
        /// Gets the horizontal offset.
        /// </summary>
        /// <value>The horizontal offset.</value>
        public double HorizontalOffset
        {
            get
            {
                return this.horizontalOffset;
            }
        }

        /// <summary>
        /// Called when scroll should down by a line.
        /// </summary>
        public void LineDown()
        {
        }

        /// <summary>
        /// Called when scroll content should left horizontally by a line.
        /// </summary>
        public void LineLeft()
        {
            // One line step is one cell width. SetHorizontalOffset clamps the result at 0 and at
            // the right edge.
            this.SetHorizontalOffset(this.horizontalOffset - this.PlaceHolderSide);
        }

        /// <summary>
        /// Called when scroll content should right horizontally by a line.
        /// </summary>
        public void LineRight()
        {
            this.SetHorizontalOffset(this.horizontalOffset + this.PlaceHolderSide);
        }

        /// <summary>
        /// Called when scroll should up by a line.
        /// </summary>
        public void LineUp()
        {
        }

        /// <summary>
        /// Makes the visible.
        /// </summary>
        /// <param name="visual">The visual.</param>
        /// <param name="rectangle">The rectangle.</param>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            // Returns the rectangle unchanged and does not move the offset.
            return rectangle;
        }

        /// <summary>
        /// Called when the mouse wheel is turned downward. 
        /// </summary>
        public void MouseWheelDown()
        {
            // Vertical wheel movement is turned into horizontal scrolling: down scrolls right and
            // up scrolls left.
            this.LineRight();
        }

        /// <summary>
        /// Called when the mouse wheel is turned left.
        /// </summary>
        public void MouseWheelLeft()
        {
            this.LineLeft();
        }

        /// <summary>
        /// Called when the mouse wheel is turned right.
        /// </summary>
        public void MouseWheelRight()
        {
            this.LineRight();
        }

        /// <summary>
        /// Called when the mouse wheel is turned upward.
        /// </summary>
        public void MouseWheelUp()
        {
            this.LineLeft();
        }

        /// <summary>
        /// Called when the content should be scrolled down by a page (same as clicking the down arrow key).
        /// </summary>
        public void PageDown()
        {
        }

        /// <summary>
        /// Called when the content should be scrolled left horizontally by a page (same as clicking the left arrow key).
        /// </summary>
        public void PageLeft()
        {
            // One page step is the viewport width stored at the last measure.
            this.SetHorizontalOffset(this.horizontalOffset - this.ViewportWidth);
        }

        /// <summary>
        /// Called when the content should be scrolled right horizontally by a page (same as clicking the right arrow key).
        /// </summary>
        public void PageRight()
        {
            this.SetHorizontalOffset(this.horizontalOffset + this.ViewportWidth);
        }

        /// <summary>
        /// Called when the content should be scrolled up by a page (same as clicking the up arrow key).
        /// </summary>
        public void PageUp()
        {
        }

        /// <summary>
        /// Gets or sets an object that controls scrolling behavior. 
        /// </summary>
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
        /// Sets the horizontal offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        public void SetHorizontalOffset(double offset)
        {
            // Min is applied first and Max last, so when the viewport is wider than the extent the
            // offset becomes 0. Example: an extent of 800 and a viewport of 500 allow at most 300,
            // so 450 becomes 300 and -20 becomes 0. With a viewport of 900 the result is 0.
            var newOffset = Math.Min(offset, this.ExtentWidth - this.ViewportWidth);

            newOffset = Math.Max(0, newOffset);

            this.horizontalOffset = newOffset;

            // The offset is applied in ArrangeTiles, which runs after the measure pass that this
            // requests.
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Sets the vertical offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        public void SetVerticalOffset(double offset)
        {
            //// Is not implemented
        }

        /// <summary>
        /// Gets the vertical offset.
        /// </summary>
        /// <value>The vertical offset.</value>
        public double VerticalOffset
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the height of the viewport.
        /// </summary>
        /// <value>The height of the viewport.</value>
        public double ViewportHeight
        {
            get
            {
                return this.viewport.Height;
            }
        }

        /// <summary>
        /// Gets the width of the viewport.
        /// </summary>
        /// <value>The width of the viewport.</value>
        public double ViewportWidth
        {
            get
            {
                return this.viewport.Width;
            }
        }

        #endregion

        #region IScrollingServiceCore members

        Point IScrollingInfo.TransformFromDropTargetToViewPort(Point positionInDropTarget)
        {
            // Translating a point into this panel's own coordinates leaves it unchanged, so
            // drop-target points are used as viewport points.
            return this.TranslatePoint(positionInDropTarget, this);
        }

        void IScrollingServiceCore.ScrollHorizontal(double offsetX)
        {
            this.SetHorizontalOffset(offsetX);
        }

        void IScrollingServiceCore.ScrollVertical(double offsetY)
        {
            // This routes to SetVerticalOffset, which does nothing, so vertical drag scrolling has
            // no effect.
            this.SetVerticalOffset(offsetY);
        }

        #endregion
    }
}
