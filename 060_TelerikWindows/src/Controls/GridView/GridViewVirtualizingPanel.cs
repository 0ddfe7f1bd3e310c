using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents a version of <see cref="VirtualizingStackPanel"/> dedicated for GridViewDataControl
    /// </summary>
    public class GridViewVirtualizingPanel : GridViewBaseVirtualizingPanel, IScrollInfo
    {
        /// <summary>
        /// Upper bound for the nested strategy's repeated bring-into-view tries: once the attempt
        /// counter exceeds this value, ProcessBringIntoViewElement stops retrying and raises
        /// ElementBroughtIntoView anyway, so a row that never reaches the viewport cannot keep
        /// rescheduling itself forever.
        /// </summary>
        internal const int MaxNumberOfBringIntoViewAttempts = 100;

        /// <summary>
        /// Cache for the ParentGrid property; filled on the first successful ancestor lookup and
        /// then kept for the lifetime of the panel, so later lookups skip the visual tree walk.
        /// </summary>
        private GridViewDataControl parentGrid;

        /// <summary>
        /// The active strategy; null until LayoutStrategy is first read and set back to null by
        /// InvalidateLayoutStrategy so the next read builds a strategy for the current
        /// GroupRenderMode.
        /// </summary>
        private LayoutStrategyBase layoutStrategy;
        /// <summary>
        /// ScrollData taken from the discarded strategy; passed to the next strategy's constructor
        /// so it reuses the same offsets, extent, viewport and scroll owner instead of starting
        /// from zero.
        /// </summary>
        private ScrollData oldScrollData;
        /// <summary>
        /// The IsVirtualizing attached property..
        /// </summary>    
        public static readonly DependencyProperty IsVirtualizingProperty = DependencyProperty.RegisterAttached(
            "IsVirtualizing",
            typeof(bool),
            typeof(GridViewVirtualizingPanel),
            new PropertyMetadata(true));

        /// <summary>
        /// The CleanUpVirtualizedItemEvent.
        /// </summary>
        public static readonly RoutedEvent CleanUpVirtualizedItemEvent = EventManager.RegisterRoutedEvent(
            "CleanUpVirtualizedItemEvent",
            RoutingStrategy.Direct,
            typeof(CleanUpVirtualizedItemEventHandler),
            typeof(GridViewVirtualizingPanel));

        /// <summary>
        /// Attached property that carries a viewport and available size down to nested panels; the
        /// nested strategy stores it on every child before measuring it, and a panel whose items
        /// host has one set does not treat itself as the scrolling panel. No default is registered,
        /// so an unset element reads back null.
        /// </summary>
        private static readonly DependencyProperty MeasureDataProperty = DependencyProperty.RegisterAttached(
            "MeasureData",
            typeof(MeasureData),
            typeof(GridViewVirtualizingPanel),
            null);

        /// <summary>
        /// The IsCached attached property.
        /// </summary>
        private static readonly DependencyProperty IsCachedProperty = DependencyProperty.RegisterAttached(
            "IsCached",
            typeof(bool),
            typeof(GridViewVirtualizingPanel),
            new PropertyMetadata(false));

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewVirtualizingPanel"/> class.
        /// </summary>
        public GridViewVirtualizingPanel()
        {
        }

        /// <summary>
        /// Raised by the nested strategy once a pending bring-into-view element is inside the
        /// viewport, or once the retry limit is exceeded; handlers receive the strategy object as
        /// sender.
        /// </summary>
        internal event EventHandler<BroughtIntoViewEventArgs> ElementBroughtIntoView;

        #region IScrollInfo Members

        /// <summary>
        /// Scrolls up within content by one logical unit.
        /// </summary>
        public virtual void LineUp()
        {
            // Each scroll command only forwards to the strategy. Reading LayoutStrategy may create
            // the strategy at that moment, which needs the parent grid to pick a mode.
            this.LayoutStrategy.LineUp();
        }

        /// <summary>
        /// Scrolls down within content by one logical unit.
        /// </summary>
        public virtual void LineDown()
        {
            this.LayoutStrategy.LineDown();
        }

        /// <summary>
        /// Scrolls left within content by one logical unit.
        /// </summary>
        public virtual void LineLeft()
        {
            this.LayoutStrategy.LineLeft();
        }

        /// <summary>
        /// Scrolls right within content by one logical unit.
        /// </summary>
        public virtual void LineRight()
        {
            this.LayoutStrategy.LineRight();
        }

        /// <summary>
        /// Scrolls up within content by one page.
        /// </summary>
        public virtual void PageUp()
        {
            this.LayoutStrategy.PageUp();
        }

        /// <summary>
        /// Scrolls down within content by one page.
        /// </summary>
        public virtual void PageDown()
        {
            this.LayoutStrategy.PageDown();
        }

        /// <summary>
        /// Scrolls left within content by one page.
        /// </summary>
        public virtual void PageLeft()
        {
            this.LayoutStrategy.PageLeft();
        }

        /// <summary>
        /// Scrolls right within content by one page.
        /// </summary>
        public virtual void PageRight()
        {
            this.LayoutStrategy.PageRight();
        }

        /// <summary>
        /// Scrolls up within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public virtual void MouseWheelUp()
        {
            this.LayoutStrategy.MouseWheelUp();
        }

        /// <summary>
        /// Scrolls down within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public virtual void MouseWheelDown()
        {
            this.LayoutStrategy.MouseWheelDown();
        }

        /// <summary>
        /// Scrolls left within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public virtual void MouseWheelLeft()
        {
            this.LayoutStrategy.MouseWheelLeft();
        }

        /// <summary>
        /// Scrolls right within content after a user clicks the wheel button on a mouse.
        /// </summary>
        public virtual void MouseWheelRight()
        {
            this.LayoutStrategy.MouseWheelRight();
        }

        /// <summary>
        /// Sets the amount of horizontal offset.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            // The strategy validates the value (NaN throws, negatives become zero) and stores it
            // as the requested offset. The value actually used is decided during the next measure
            // pass.
            this.LayoutStrategy.SetHorizontalOffset(offset);
        }

        /// <summary>
        /// Sets the amount of vertical offset.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            // The strategy rounds to whole pixels and clamps to the current extent minus viewport
            // before storing the request and invalidating measure.
            this.LayoutStrategy.SetVerticalOffset(offset);
        }

        /// <summary>
        /// Gets the horizontal offset.
        /// </summary>
        public double HorizontalOffset
        {
            // Returns the computed offset accepted by the last measure pass, not the pending
            // request, so right after SetHorizontalOffset this still shows the old value until
            // layout runs.
            get { return this.LayoutStrategy.HorizontalOffset; }
        }

        /// <summary>
        /// Gets the vertical offset.
        /// </summary>
        public double VerticalOffset
        {
            get { return this.LayoutStrategy.VerticalOffset; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the <see cref="T:System.Windows.Controls.Panel"/> can scroll horizontally.
        /// </summary>
        public bool CanHorizontallyScroll
        {
            get
            {
                return this.LayoutStrategy.CanHorizontallyScroll;
            }

            set
            {
                // The strategy invalidates measure only when the flag actually changes.
                this.LayoutStrategy.CanHorizontallyScroll = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the <see cref="T:System.Windows.Controls.Panel"/> can scroll vertically.
        /// </summary>
        public bool CanVerticallyScroll
        {
            get
            {
                return this.LayoutStrategy.CanVerticallyScroll;
            }

            set
            {
                this.LayoutStrategy.CanVerticallyScroll = value;
            }
        }

        /// <summary>
        /// Gets the horizontal size of the extent.
        /// </summary>
        public double ExtentWidth
        {
            get { return this.LayoutStrategy.ExtentWidth; }
        }

        /// <summary>
        /// Gets the vertical size of the extent.
        /// </summary>
        public double ExtentHeight
        {
            get { return this.LayoutStrategy.ExtentHeight; }
        }

        /// <summary>
        /// Gets the horizontal size of the viewport for this content.
        /// </summary>
        public double ViewportWidth
        {
            get { return this.LayoutStrategy.ViewportWidth; }
        }

        /// <summary>
        /// Gets the vertical size of the viewport for this content.
        /// </summary>
        public double ViewportHeight
        {
            get { return this.LayoutStrategy.ViewportHeight; }
        }

        /// <summary>
        /// Forces content to scroll until the coordinate space of a <see cref="T:System.Windows.Media.Visual"/> object is visible.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            // Returns Rect.Empty for anything other than cells, row items and group rows, or for
            // empty or zero-sized rectangles; otherwise it may change the pending offset.
            return this.LayoutStrategy.MakeVisible(visual, rectangle);
        }

        /// <summary>
        /// Gets or sets an <see cref="T:System.Windows.Controls.ScrollViewer"/> element that controls scrolling behavior.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollViewer ScrollOwner
        {
            get { return this.LayoutStrategy.ScrollOwner; }
            // Assigning a different owner clears the ScrollData layout first when the strategy is
            // currently scrolling.
            set { this.LayoutStrategy.ScrollOwner = value; }
        }
        #endregion

        internal IRenderInfo IndexStorage
        {
            // In flat mode this is the render info, which is null until the first measure; in
            // nested mode reading it builds the storage on demand.
            get { return this.LayoutStrategy.IndexStorage; }
        }

        /// <summary>
        /// Flat mode drops both its main and pinned render infos; nested mode drops its index
        /// storage. Either is rebuilt from the current item count on the next measure.
        /// </summary>
        internal void InvalidateIndexStorage()
        {
            this.LayoutStrategy.InvalidateIndexStorage();
        }

        /// <summary>
        /// Only the flat strategy acts here, resizing existing render infos to the current row
        /// count while keeping them; the nested strategy does nothing.
        /// </summary>
        internal void UpdateIndexStorage()
        {
            this.LayoutStrategy.UpdateIndexStorage();
        }

        /// <summary>
        /// Returns value indicating if the panel is in measure.
        /// </summary>
        internal bool IsInMeasure { get; private set; }

        /// <summary>
        /// Order matters: index storage is dropped before the generator refresh so stale per-row
        /// heights are not reused for regenerated containers, and measure is invalidated last so
        /// the next pass rebuilds everything. A generator without the internal interface is not
        /// refreshed.
        /// </summary>
        internal void DestroyContainers()
        {
            this.InvalidateIndexStorage();

            var generatorInternal = this.ItemContainerGenerator as IContainerGeneratorInternal;
            if (generatorInternal != null)
            {
                generatorInternal.Refresh();
            }

            this.InvalidateMeasure();
        }

        /// <summary>
        /// Unlike DestroyContainers, containers are handed back for reuse: the flat strategy
        /// releases them to the generator, the nested one reinitializes them, clears its child
        /// lists and flags leftovers as cached.
        /// </summary>
        internal void ReuseContainers()
        {
            this.InvalidateIndexStorage();

            this.LayoutStrategy.ReuseContainers();

            this.InvalidateMeasure();
        }

        internal void UpdateGroupExpectedHeight(IGroup group)
        {
            // Only meaningful in nested mode; the flat strategy throws NotSupportedException for
            // this call.
            this.LayoutStrategy.UpdateGroupExpectedHeight(group);
        }

        /// <summary>
        /// Brings the index into view.
        /// </summary>
        /// <param name="index">The index.</param>
        protected internal override void BringIndexIntoView(int index)
        {
            // In nested mode reading IndexStorage always builds a storage, so this early return
            // only applies in flat mode before the first measure has created the render info.
            if (this.IndexStorage == null)
            {
                return;
            }

            this.LayoutStrategy.BringIndexIntoView(index);
        }

        internal void ClearBringIntoViewContainer()
        {
            // Cancels a pending nested bring-into-view request; the flat strategy has nothing to
            // clear.
            this.LayoutStrategy.ClearBringIntoViewContainer();
        }

        internal void ClearGroupRows()
        {
            // Nested mode resets the index storage and pending bring-into-view of every child
            // group row; flat mode does nothing.
            this.LayoutStrategy.ClearGroupRows();
        }

        /// <summary>
        /// System handler.
        /// </summary>
        internal override void SubscribeToGeneratorEvents()
        {
            // Only the nested strategy listens, to the generator's ItemsChanged event; the flat
            // strategy's implementation is empty.
            this.LayoutStrategy.SubscribeToGeneratorEvents();
        }

        /// <summary>
        /// System handler.
        /// </summary>
        internal override void UnsubscribeFromGeneratorEvents()
        {
            this.LayoutStrategy.UnsubscribeFromGeneratorEvents();
        }

        internal void OnGroupExpandStateChanged(IGroup group, bool isExpanded)
        {
            // The flat strategy refreshes its cached row counts for the group and syncs the
            // matching header row; the nested strategy ignores the call.
            this.LayoutStrategy.OnGroupExpandStateChanged(group, isExpanded);
        }

        /// <summary>
        /// Creates a new <see cref="T:System.Windows.Controls.UIElementCollection"/> that contains the <see cref="T:System.Windows.Controls.Panel"/>'s logical and visual children.
        /// </summary>
        /// <param name="logicalParent">The logical parent for the (logical) children of the <see cref="T:System.Windows.Controls.Panel"/>.</param>
        /// <returns>
        /// A new <see cref="T:System.Windows.Controls.UIElementCollection"/> that contains the <see cref="T:System.Windows.Controls.Panel"/>'s logical and visual children.
        /// </returns>
        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            // Passing null as the logical parent makes the returned collection hold visual
            // children only, so realized containers are not made logical children of this panel.
            return base.CreateUIElementCollection(null);
        }

        internal GridViewDataControl ParentGrid
        {
            get
            {
                // ParentOfType walks up the visual ancestors; when no grid is found the field
                // stays null and the walk is repeated on the next access.
                if (this.parentGrid == null)
                {
                    this.parentGrid = this.ParentOfType<GridViewDataControl>();
                }

                return this.parentGrid;
            }
        }

        private double ScrollLineDelta
        {
            get
            {
                // Line step used by all scroll commands and as the default per-row height
                // estimate: 25 pixels until a grid is known, then the grid's RowHeight. It reads
                // the cached field, so the grid value applies only after ParentGrid has been
                // resolved once.
                double scrollLineDelta = 25;

                if (this.parentGrid != null)
                {
                    scrollLineDelta = this.parentGrid.RowHeight;
                }

                return scrollLineDelta;
            }
        }

        #region Scroll Info Helpers

        /// <summary>
        /// Gets a value indicating whether it has a logical orientation.
        /// </summary>
        protected override bool HasLogicalOrientation
        {
            get
            {
                // Reports that this panel has a meaningful stacking direction to the framework.
                return true;
            }
        }

        /// <summary>
        /// Gets the logical orientation.
        /// </summary>
        protected override Orientation LogicalOrientation
        {
            get
            {
                // Rows are always stacked top to bottom by both strategies, so the logical
                // orientation is fixed to vertical.
                return Orientation.Vertical;
            }
        }

        #endregion

        #region Virtualizing Stuff

        /// <summary>
        /// Adds a handler for the CleanUpVirtualizedItem attached event.
        /// </summary>
        /// <param name="element">
        /// UIElement or ContentElement that listens to this event.
        /// </param>
        /// <param name="handler">
        /// Event handler to be added.
        /// </param>
        public static void AddCleanUpVirtualizedItemHandler(
            DependencyObject element,
            CleanUpVirtualizedItemEventHandler handler)
        {
            // Only UIElement targets get the handler; any other DependencyObject passed in is
            // ignored without error.
            UIElement uiElement = element as UIElement;

            if (uiElement != null)
            {
                uiElement.AddHandler(CleanUpVirtualizedItemEvent, handler);
            }
        }

        /// <summary>
        /// Removes a handler for the CleanUpVirtualizedItem attached event.
        /// </summary>
        /// <param name="element">
        /// UIElement or ContentElement that listens to this event.
        /// </param>
        /// <param name="handler">
        /// Event handler to be removed.
        /// </param>
        public static void RemoveCleanUpVirtualizedItemHandler(
            DependencyObject element,
            CleanUpVirtualizedItemEventHandler handler)
        {
            // Mirror of the add method: non-UIElement targets are ignored silently.
            UIElement uiElement = element as UIElement;

            if (uiElement != null)
            {
                uiElement.RemoveHandler(CleanUpVirtualizedItemEvent, handler);
            }
        }

        /// <summary>
        /// Gets the value of the IsVirtualizing attached property.
        /// </summary>
        /// <param name="element">
        /// DependencyObject from which the property value is read.
        /// </param>
        /// <returns>
        /// An indicator representing whether or not the item will be removed from the visual tree when scrolled off the screen.
        /// </returns>
        public static bool GetIsVirtualizing(DependencyObject element)
        {
            // Null is rejected explicitly so callers get an ArgumentNullException rather than a
            // failure inside GetValue.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            return (bool)element.GetValue(IsVirtualizingProperty);
        }

        /// <summary>
        /// Sets the value of the IsVirtualizing attached property to a specified value.
        /// </summary>
        /// <param name="element">
        /// DependencyObject on which to set the value.
        /// </param>
        /// <param name="value">
        /// Specifies whether to virtualize or not.
        /// </param>
        public static void SetIsVirtualizing(DependencyObject element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            element.SetValue(IsVirtualizingProperty, value);
        }

        /// <summary>
        /// Coerces an offset into the scrollable range. The upper clamp to extent minus viewport
        /// runs when the viewport is finite or the grid is in nested mode; the lower clamp to zero
        /// always runs. Example: offset 500, extent 1000, viewport 600 gives 400; extent 300 with
        /// viewport 600 gives -300, then 0. With an infinite viewport in flat mode only negatives
        /// are clamped; in nested mode an infinite viewport drives the value to negative infinity
        /// and then to 0. ParentGrid is read only when the viewport is infinite.
        /// </summary>
        internal double TryCoerceOffset(double offset, double extent, double viewport)
        {
            if (!double.IsInfinity(viewport) || this.ParentGrid.GroupRenderMode == GroupRenderMode.Nested)
            {
                offset = CoerceOffset(offset, extent, viewport);
            }

            if (offset < 0)
            {
                offset = 0;
            }

            return offset;
        }

        /// <summary>
        /// Applies only the upper bound; the lower bound of zero is left to TryCoerceOffset.
        /// </summary>
        private static double CoerceOffset(double offset, double extent, double viewport)
        {
            if (offset > extent - viewport)
            {
                offset = extent - viewport;
            }

            return offset;
        }

        /// <summary>
        /// Picks a new start offset for one axis. isAbove means the child starts above the view and
        /// ends above its bottom; isBelow means it ends below the view and starts below its top.
        /// fitsCompletely is true when the child's span exceeds the view's span. A child inside or
        /// straddling both edges keeps topView. Example with view 100..200: child 250..280 is below
        /// and smaller, so the result is 280 - 100 = 180, aligning bottoms; child 250..400 is below
        /// and larger, so the result is 250, aligning tops.
        /// </summary>
        internal static double ComputeScrollOffsetWithMinimalScroll(
            double topView,
            double bottomView,
            double topChild,
            double bottomChild)
        {
            bool isAbove = DoubleUtil.LessThan(topChild, topView) && DoubleUtil.LessThan(bottomChild, bottomView);
            bool isBelow = DoubleUtil.GreaterThan(bottomChild, bottomView) && DoubleUtil.GreaterThan(topChild, topView);

            bool fitsCompletely = (bottomChild - topChild) > (bottomView - topView);

            if (isAbove && !fitsCompletely)
            {
                return topChild;
            }

            if (isBelow)
            {
                if (fitsCompletely)
                {
                    return topChild;
                }
            }
            else
            {
                if (!isAbove && !isBelow)
                {
                    return topView;
                }
            }

            return bottomChild - (bottomView - topView);
        }

        internal static bool IsValidOrientation(object orientationValue)
        {
            // The unboxing cast throws InvalidCastException for anything that is not a boxed
            // Orientation; an out-of-range enum value returns false.
            Orientation orientation = (Orientation)orientationValue;
            return orientation == Orientation.Horizontal || orientation == Orientation.Vertical;
        }

        /// <summary>
        /// Called when the CleanUpVirtualizedItem attached event is routed through this instance.
        /// </summary>
        /// <param name="e">
        /// The event data.
        /// </param>
        protected virtual void OnCleanUpVirtualizedItem(CleanUpVirtualizedItemEventArgs e)
        {
            // Re-raises the cleanup event on the owning items control so handlers attached there
            // can cancel recycling; NotifyCleanupItem reads the Cancel flag after this returns.
            if (this.ItemsControl != null)
            {
                this.ItemsControl.RaiseEvent(e);
            }
        }

        internal static MeasureData GetMeasureData(DependencyObject obj)
        {
            // Returns null when nothing was attached, which the nested strategy treats as not
            // being inside an outer panel's measure.
            return (MeasureData)obj.GetValue(MeasureDataProperty);
        }

        internal static void SetMeasureData(DependencyObject obj, MeasureData value)
        {
            obj.SetValue(MeasureDataProperty, value);
        }

        internal static bool GetIsCached(DependencyObject obj)
        {
            // Defaults to false; true marks a container that the nested strategy collapsed instead
            // of removing, so it can be shown again when regenerated.
            return (bool)obj.GetValue(IsCachedProperty);
        }

        /// <summary>
        /// Private because only this panel's nested strategy flags and unflags cached containers.
        /// </summary>
        private static void SetIsCached(DependencyObject obj, bool value)
        {
            obj.SetValue(IsCachedProperty, value);
        }

        #endregion

        /// <summary>
        /// Creates <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> (<see cref="GridViewVirtualizingPanelAutomationPeer"/>) for this element.
        /// </summary>
        /// <returns>
        /// The automation peer for this <see cref="GridViewVirtualizingPanel"/>.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic uses the default panel peer, and every other
            // mode gets the grid-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new GridViewVirtualizingPanelAutomationPeer(this);
            }
        }

        /// <summary>
        /// Builds a <see cref="T:System.String"/> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            // Describes the panel by its closest group row ancestor when there is one, otherwise
            // by its grid, so nested panels inside groups can be told apart while debugging.
            var parent = this.ParentOfType<GridViewGroupRow>();

            if (parent != null)
            {
                return string.Format("[GVVP: Parent={0};]", parent.ToString());
            }
            else
            {
                var parentGrid = this.ParentOfType<GridViewDataControl>();

                if (parentGrid != null)
                {
                    return string.Format("[GVVP: Parent={0};]", parentGrid.ToString());
                }
                else
                {
                    return base.ToString();
                }
            }
        }

        /// <summary>
        /// Default answer for whether expanded rows may be recycled; while false, CleanupContainers
        /// keeps expanded rows realized even outside the cache window. Subclasses can override it.
        /// </summary>
        internal virtual bool ShouldVirtualizeExpandedRows
        {
            get { return false; }
        }

        /// <summary>
        /// Checks against the grid's top-level VirtualizingPanel, not this panel. An element
        /// outside that panel, or one that does not implement IScrollContentElement, counts as not
        /// in the viewport.
        /// </summary>
        internal bool IsInViewport(DependencyObject obj)
        {
            GridViewDataControl parentType = this.ParentOfType<GridViewDataControl>();
            UIElement uiElement = obj as UIElement;

            if (parentType != null && uiElement != null)
            {
                if (!parentType.VirtualizingPanel.IsAncestorOf(uiElement))
                {
                    return false;
                }

                IScrollContentElement scrollContent = obj as IScrollContentElement;

                if (scrollContent != null)
                {
                    return scrollContent.IsInViewport(parentType.VirtualizingPanel, uiElement);
                }
            }

            return false;
        }

        /// <summary>
        /// Merged cells exist only in flat layout; in nested mode the call is skipped because that
        /// strategy throws NotSupportedException.
        /// </summary>
        internal void CalculateMergedCells(bool shouldInvalidateMeasure)
        {
            if (this.ParentGrid.GroupRenderMode == GroupRenderMode.Flat)
            {
                this.LayoutStrategy.CalculateMergedCells(shouldInvalidateMeasure);
            }
        }

        /// <summary>
        /// Chooses the strategy on first access. A panel with no grid ancestor gets the nested
        /// strategy; otherwise the grid's GroupRenderMode decides. Either choice starts from the
        /// ScrollData saved by the last InvalidateLayoutStrategy call, or from a fresh one.
        /// </summary>
        private LayoutStrategyBase LayoutStrategy
        {
            [DebuggerStepThrough]
            get
            {
                if (this.layoutStrategy == null)
                {
                    if (this.ParentGrid == null)
                    {
                        this.layoutStrategy = new NestedLayoutStrategy(this, this.oldScrollData);
                    }
                    else
                    {
                        switch (this.ParentGrid.GroupRenderMode)
                        {
                            case GroupRenderMode.Nested:
                                this.layoutStrategy = new NestedLayoutStrategy(this, this.oldScrollData);
                                break;
                            case GroupRenderMode.Flat:
                                this.layoutStrategy = new FlatLayoutStrategy(this, this.oldScrollData);
                                break;
                        }
                    }
                }

                return this.layoutStrategy;
            }
        }

        /// <summary>
        /// Expects a strategy to exist already, since it reads its ScrollData directly. The saved
        /// data is handed to whichever strategy the next LayoutStrategy read creates.
        /// </summary>
        internal void InvalidateLayoutStrategy()
        {
            this.oldScrollData = this.layoutStrategy.ScrollData;
            this.layoutStrategy = null;
        }

        /// <summary>
        /// Content measurement.
        /// </summary>
        /// <param name="availableSize">The available size.</param>
        /// <returns>Size.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // IsInMeasure is true only while the strategy's measure runs, so other code can tell
            // that changes are happening inside a measure pass.
            this.IsInMeasure = true;
            var result = this.LayoutStrategy.MeasureOverride(availableSize);
            this.IsInMeasure = false;

            return result;
        }

        /// <summary>
        /// Provides the behavior for the Arrange pass.
        /// </summary>
        /// <param name="finalSize">The final area in which the elements should be arranged..</param>
        /// <returns>The actual size.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Arrange relies on state left by the preceding measure: arrange locations and caches
            // in flat mode, realized children and index storage in nested mode.
            return this.LayoutStrategy.ArrangeOverride(finalSize);
        }

        #region Layout Base
        /// <summary>
        /// Base Layout type.
        /// </summary>
        private abstract class LayoutStrategyBase : IScrollInfo
        {
            // Property-determined ratios of data movement to pixel movement.
            private const int WheelScrollLines = 3;

            /// <summary>
            /// The mergedCellsManager.
            /// </summary>
            private MergedCellsLogicalCoordinatesManager mergedCellsManager;

            /// <summary>
            /// A null scrollData gives a fresh instance; otherwise the predecessor's instance
            /// itself is reused, so both strategies share the same scroll owner reference and
            /// offsets.
            /// </summary>
            public LayoutStrategyBase(GridViewVirtualizingPanel owner, ScrollData scrollData)
            {
                this.Owner = owner;
                this.ScrollData = scrollData ?? new ScrollData();
            }

            /// <summary>
            /// Holds the requested offset, the computed offset, extent, viewport, scroll
            /// permissions and scroll owner; every IScrollInfo member of the strategy reads or
            /// writes it.
            /// </summary>
            public ScrollData ScrollData { get; private set; }

            /// <summary>
            /// Gets the owner element (the virtualizing panel).
            /// </summary>
            protected GridViewVirtualizingPanel Owner { get; private set; }

            /// <summary>
            /// Gets the items control.
            /// </summary>
            protected BaseItemsControl ItemsControl
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.ItemsControl;
                }
            }

            /// <summary>
            /// Gets the internal children.
            /// </summary>
            protected UIElementCollection InternalChildren
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.InternalChildren;
                }
            }

            /// <summary>
            /// Gets the parent grid.
            /// </summary>
            protected GridViewDataControl ParentGrid
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.ParentGrid;
                }
            }

            /// <summary>
            /// Gets the children.
            /// </summary>
            protected UIElementCollection Children
            {
                [DebuggerStepThrough]
                get
                {
                    return this.Owner.Children;
                }
            }

            /// <summary>
            /// Gets the scroll line delta.
            /// </summary>
            protected double ScrollLineDelta
            {
                [DebuggerStepThrough]
                get
                {
                    // The owner's line step: the grid RowHeight once known, otherwise 25.
                    return this.Owner.ScrollLineDelta;
                }
            }

            /// <summary>
            /// Gets a <see langword="value "/>that determines whether scrolling is enabled.
            /// </summary>
            protected abstract bool IsScrolling { get; }

            /// <summary>
            /// Gets the index storage.
            /// </summary>
            public abstract Telerik.Windows.Controls.IRenderInfo IndexStorage { get; }

            /// <summary>
            /// Determines whether descendant is a descendant of this element.
            /// </summary>
            /// <param name="descendant">The descendant.</param>
            /// <returns>
            /// true if <paramref name="descendant"/>  is a visual or logical descendant of this element.
            /// </returns>
            [DebuggerStepThrough]
            protected bool IsAncestorOf(DependencyObject descendant)
            {
                return this.Owner.IsAncestorOf(descendant);
            }

            /// <summary>
            /// Invalidates the measure.
            /// </summary>
            [DebuggerStepThrough]
            protected void InvalidateMeasure()
            {
                this.Owner.InvalidateMeasure();
            }

            /// <summary>
            /// Invalidates the index storage.
            /// </summary>
            public abstract void InvalidateIndexStorage();

            /// <summary>
            /// Updates the index storage.
            /// </summary>
            public abstract void UpdateIndexStorage();

            /// <summary>
            /// Gets the container generator.
            /// </summary>
            protected IContainerGeneratorInternal ContainerGeneratorInternal
            {
                [DebuggerStepThrough]
                get
                {
                    // The cast throws InvalidCastException if the owner's generator does not
                    // implement the internal generator interface.
                    return (IContainerGeneratorInternal)this.Owner.ItemContainerGenerator;
                }
            }

            /// <summary>
            /// Content measurement.
            /// </summary>
            /// <param name="constraint">The constraint.</param>
            /// <returns>Size.</returns>
            public abstract Size MeasureOverride(Size constraint);

            /// <summary>
            /// Arrange content.
            /// </summary>
            /// <param name="finalSize">The final size.</param>
            /// <returns>The arranged size.</returns>
            public abstract Size ArrangeOverride(Size finalSize);

            /// <summary>
            /// Subscribes to generator events.
            /// </summary>
            public abstract void SubscribeToGeneratorEvents();

            /// <summary>
            /// Unsubscribes from generator events.
            /// </summary>
            public abstract void UnsubscribeFromGeneratorEvents();

            /// <summary>
            /// Reuses containers.
            /// </summary>
            public abstract void ReuseContainers();

            /// <summary>
            /// Updates group expected height.
            /// </summary>
            /// <param name="group">The group.</param>
            public abstract void UpdateGroupExpectedHeight(IGroup group);

            public abstract void BringIndexIntoView(int index);

            public abstract void ClearBringIntoViewContainer();

            public abstract void ClearGroupRows();

            public abstract void CalculateMergedCells(bool shouldInvalidateMeasure);

            /// <summary>
            /// Validates the offset.
            /// </summary>
            /// <param name="offset">The offset.</param>
            /// <returns>Validated offset.</returns>
            protected static double ValidateOffset(double offset)
            {
                // NaN is rejected with ArgumentOutOfRangeException; negative values are raised to
                // 0, so a request of -30 becomes 0.
                if (DoubleUtil.IsNaN(offset))
                {
                    throw new ArgumentOutOfRangeException("offset");
                }

                return Math.Max(0, offset);
            }

            /// <summary>
            /// Refreshes the alternation.
            /// </summary>
            /// <param name="parentGrid">The parent grid.</param>
            /// <param name="gridViewRow">The grid view row.</param>
            /// <param name="dataItem">The data item.</param>
            protected static void RefreshAlternation(GridViewDataControl parentGrid, GridViewRow gridViewRow, object dataItem)
            {
                // Recomputes whether a row is on the alternating slot from its index inside its
                // group. With AlternationCount 2, index 3 gives 3 % 2 = 1, which equals 2 - 1, so
                // the row alternates; index 2 gives 0 and does not. The row style is cleared and
                // reapplied only when the flag flips. Callers check that AlternationCount is
                // greater than zero before calling, which keeps the modulo from dividing by zero.
                bool isAlternating = gridViewRow.IsAlternating;
                int indexInGroup = parentGrid.Items.GroupIndexOf(dataItem);

                int modulo = indexInGroup % parentGrid.AlternationCount;
                bool isAlternatingNew = modulo == parentGrid.AlternationCount - 1;

                if (isAlternatingNew != isAlternating)
                {
                    gridViewRow.ClearRowStyle(parentGrid);
                    gridViewRow.IsAlternating = isAlternatingNew;
                    parentGrid.ApplyRowStyle(gridViewRow);
                }
            }

            public abstract void OnGroupExpandStateChanged(IGroup group, bool isExpanded);

            /// <summary>
            /// Makes visible the helper.
            /// </summary>
            /// <param name="rectangle">The rectangle.</param>
            /// <param name="newOffset">The new offset.</param>
            /// <param name="newRect">The new rect.</param>
            /// <param name="isHorizontal">if set to <c>true</c> [is horizontal].</param>
            protected void MakeVisiblePhysicalHelper(Rect rectangle, ref Vector newOffset, ref Rect newRect, bool isHorizontal)
            {
                // Works on one axis at a time. The rectangle arrives relative to the viewport, so
                // it is shifted into content coordinates, run through
                // ComputeScrollOffsetWithMinimalScroll, then clipped to the new viewport and
                // shifted back. Vertical example: offset 100, viewport 200, rectangle Y 250 height
                // 30 gives child 350..380 against view 100..300. That is below and smaller, so the
                // new offset is 380 - 200 = 180. The visible size is min(380, 380) - 350 = 30, and
                // newRect.Y becomes 350 - 100 = 250.
                double viewportStart;
                double viewportSize;
                double childStart;
                double childSize;

                if (isHorizontal)
                {
                    viewportStart = this.ScrollData.ComputedOffset.X;
                    viewportSize = this.ViewportWidth;
                    childStart = rectangle.X;
                    childSize = rectangle.Width;
                }
                else
                {
                    viewportStart = this.ScrollData.ComputedOffset.Y;
                    viewportSize = this.ViewportHeight;
                    childStart = rectangle.Y;
                    childSize = rectangle.Height;
                }

                childStart += viewportStart;
                double viewportEnd = viewportStart + viewportSize;
                double childEnd = childStart + childSize;

                double offset = ComputeScrollOffsetWithMinimalScroll(viewportStart, viewportEnd, childStart, childEnd);

                double maxOffset = Math.Max(childStart, offset);
                childSize = Math.Max(Math.Min(childSize + childStart, offset + viewportSize) - maxOffset, 0);
                childStart = maxOffset;
                childStart -= viewportStart;

                if (isHorizontal)
                {
                    newOffset.X = offset;
                    newRect.X = childStart;
                    newRect.Width = childSize;
                }
                else
                {
                    newOffset.Y = offset;
                    newRect.Y = childStart;
                    newRect.Height = childSize;
                }
            }

            /// <summary>
            /// The widest of the header, new and footer rows' desired widths, or 0 when not
            /// scrolling or without a grid. Callers widen the extent to at least this value so
            /// horizontal scrolling can reach the full width of those rows.
            /// </summary>
            protected double GetSpecialRowsMaxWidth()
            {
                double maxWidth = 0;

                if (this.IsScrolling && this.ParentGrid != null)
                {
                    if (this.ParentGrid.HeaderRow != null)
                    {
                        maxWidth = Math.Max(maxWidth, this.ParentGrid.HeaderRow.DesiredSizeInternal.Width);
                    }

                    if (this.ParentGrid.NewRow != null)
                    {
                        maxWidth = Math.Max(maxWidth, this.ParentGrid.NewRow.DesiredSizeInternal.Width);
                    }

                    if (this.ParentGrid.FooterRow != null)
                    {
                        maxWidth = Math.Max(maxWidth, this.ParentGrid.FooterRow.DesiredSizeInternal.Width);
                    }
                }

                return maxWidth;
            }

            /// <summary>
            /// Central scroll-state update called from measure. The horizontal offset is always
            /// coerced, the vertical one only when ShouldCoerceVerticalOffset allows it. Viewport,
            /// extent and offset are compared with the stored viewport, extent and computed offset.
            /// The scroll owner is refreshed and the coerced value replaces the pending request on
            /// every call. Only a real change stores the new state, flags merged cells for an
            /// update, notifies a viewport resize and refreshes the owner again. Callers call it
            /// only while scrolling, so ScrollOwner is non-null here.
            /// </summary>
            protected void SetAndVerifyScrollingData(Size viewport, Size extent, Vector offset)
            {
                offset.X = this.Owner.TryCoerceOffset(offset.X, extent.Width, viewport.Width);

                if (ShouldCoerceVerticalOffset(extent, this))
                {
                    offset.Y = this.Owner.TryCoerceOffset(offset.Y, extent.Height, viewport.Height);
                }

                bool viewportChanged = !DoubleUtil.AreClose(viewport, this.ScrollData.Viewport);
                bool extentChanged = !DoubleUtil.AreClose(extent, this.ScrollData.Extent);
                bool offsetChanged = !DoubleUtil.AreClose(offset, this.ScrollData.ComputedOffset);

                this.ScrollOwner.InvalidateScrollInfo();
                // Writing the coerced value back over the request means an out-of-range request
                // made through SetVerticalOffset or SetHorizontalOffset is replaced by the clamped
                // one.
                this.ScrollData.Offset = offset;
                if (viewportChanged || extentChanged || offsetChanged)
                {
                    Size oldViewport = this.ScrollData.Viewport;

                    this.ScrollData.Viewport = viewport;
                    this.ScrollData.Extent = extent;
                    this.ScrollData.ComputedOffset = offset;
                    this.MergedCellsManager.ShouldUpdateMergedCells = true;

                    if (viewportChanged)
                    {
                        this.OnViewportSizeChanged(oldViewport, viewport);
                    }

                    this.OnScrollChanged();
                }

                // An extent-only change also marks merged cells for an update.
                if (!viewportChanged && !offsetChanged)
                {
                    if (extentChanged)
                    {
                        this.MergedCellsManager.ShouldUpdateMergedCells = true;
                    }
                }
            }

            /// <summary>
            /// The vertical offset is coerced when the scroll viewer reports a changed constraint,
            /// when the extent differs from the stored one, or when either scroll bar's computed
            /// visibility is anything but Collapsed. Only with both bars collapsed and nothing
            /// changed is the vertical offset left as requested.
            /// </summary>
            private static bool ShouldCoerceVerticalOffset(Size extent, LayoutStrategyBase layoutStrategyBase)
            {
                GridViewScrollViewer scrollViewer = layoutStrategyBase.ScrollOwner as GridViewScrollViewer;

                bool isConstraintChanged = scrollViewer != null ? scrollViewer.ConstraintHasChanged : false;
                bool scrollBarsAreHidden =
                    layoutStrategyBase.ScrollOwner.ComputedHorizontalScrollBarVisibility == Visibility.Collapsed &&
                    layoutStrategyBase.ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Collapsed;
                bool extentChanged = !DoubleUtil.AreClose(extent, layoutStrategyBase.ScrollData.Extent);

                return isConstraintChanged || extentChanged || !scrollBarsAreHidden;
            }

            /// <summary>
            /// Called when the viewport size changes.
            /// </summary>
            /// <param name="oldViewportSize">The old viewport size.</param>
            /// <param name="newViewportSize">The new viewport size.</param>
            private void OnViewportSizeChanged(Size oldViewportSize, Size newViewportSize)
            {
                // The grid is told about the resize only when there is no scroll content
                // presenter, or the presenter uses logical scrolling (CanContentScroll), so the
                // notice goes out only when this panel owns scrolling.
                GridViewDataControl parentGrid = this.ParentGrid;

                if (parentGrid != null)
                {
                    ScrollContentPresenter presenter = parentGrid.InternalScrollContentPresenter;

                    if (presenter == null || presenter.CanContentScroll)
                    {
                        parentGrid.OnViewportSizeChanged(oldViewportSize, newViewportSize);
                    }
                }
            }

            /// <summary>
            /// Called when the scroll position changes.
            /// </summary>
            protected void OnScrollChanged()
            {
                // Makes the scroll viewer re-read offsets, extent and viewport so its scroll bars
                // match.
                if (this.ScrollOwner != null)
                {
                    this.ScrollOwner.InvalidateScrollInfo();
                }
            }

            #region IScrollInfo

            /// <summary>
            /// Scrolls up within content by one logical unit.
            /// </summary>
            public void LineUp()
            {
                // Line steps use ScrollLineDelta: with RowHeight 22, LineUp asks for the current
                // offset minus 22 pixels, which SetVerticalOffset then rounds and clamps.
                this.SetVerticalOffset(this.VerticalOffset - this.ScrollLineDelta);
            }

            /// <summary>
            /// Scrolls down within content by one logical unit.
            /// </summary>
            public void LineDown()
            {
                this.SetVerticalOffset(this.VerticalOffset + this.ScrollLineDelta);
            }
            /// <summary>
            /// Scrolls left within content by one logical unit.
            /// </summary>
            public void LineLeft()
            {
                this.SetHorizontalOffset(this.HorizontalOffset - this.ScrollLineDelta);
            }

            /// <summary>
            /// Scrolls right within content by one logical unit.
            /// </summary>
            public void LineRight()
            {
                this.SetHorizontalOffset(this.HorizontalOffset + this.ScrollLineDelta);
            }

            /// <summary>
            /// Scrolls up within content by one page.
            /// </summary>
            public void PageUp()
            {
                // Page steps move by one full viewport height or width.
                this.SetVerticalOffset(this.VerticalOffset - this.ViewportHeight);
            }

            /// <summary>
            /// Scrolls down within content by one page.
            /// </summary>
            public void PageDown()
            {
                this.SetVerticalOffset(this.VerticalOffset + this.ViewportHeight);
            }

            /// <summary>
            /// Scrolls left within content by one page.
            /// </summary>
            public void PageLeft()
            {
                this.SetHorizontalOffset(this.HorizontalOffset - this.ViewportWidth);
            }

            /// <summary>
            /// Scrolls right within content by one page.
            /// </summary>
            public void PageRight()
            {
                this.SetHorizontalOffset(this.HorizontalOffset + this.ViewportWidth);
            }

            /// <summary>
            /// Scrolls up within content after a user clicks the wheel button on a mouse.
            /// </summary>
            public void MouseWheelUp()
            {
                // Wheel steps are three line steps, so with RowHeight 22 one notch moves 66
                // pixels.
                this.SetVerticalOffset(this.VerticalOffset - WheelScrollLines * this.ScrollLineDelta);
            }

            /// <summary>
            /// Scrolls down within content after a user clicks the wheel button on a mouse.
            /// </summary>
            public void MouseWheelDown()
            {
                this.SetVerticalOffset(this.VerticalOffset + WheelScrollLines * this.ScrollLineDelta);
            }

            /// <summary>
            /// Scrolls left within content after a user clicks the wheel button on a mouse.
            /// </summary>
            public void MouseWheelLeft()
            {
                this.SetHorizontalOffset(this.HorizontalOffset - WheelScrollLines * this.ScrollLineDelta);
            }

            /// <summary>
            /// Scrolls right within content after a user clicks the wheel button on a mouse.
            /// </summary>
            public void MouseWheelRight()
            {
                this.SetHorizontalOffset(this.HorizontalOffset + WheelScrollLines * this.ScrollLineDelta);
            }

            /// <summary>
            /// Sets the amount of horizontal offset.
            /// </summary>
            /// <param name="offset">The offset.</param>
            public void SetHorizontalOffset(double offset)
            {
                // Only the pending request is stored; the computed offset that HorizontalOffset
                // returns changes after the next measure coerces it. Nothing happens when the
                // value is already within DoubleUtil's tolerance of the request.
                double goodOffset = ValidateOffset(offset);

                if (!DoubleUtil.AreClose(goodOffset, this.ScrollData.Offset.X))
                {
                    this.ScrollData.Offset = new Vector(goodOffset, this.ScrollData.Offset.Y);
                    this.InvalidateMeasure();
                }
            }

            /// <summary>
            /// Sets the amount of vertical offset.
            /// </summary>
            /// <param name="offset">The offset.</param>
            public void SetVerticalOffset(double offset)
            {
                // The value is rounded to whole pixels before validation, and the comparison with
                // the stored request comes before the upper clamp. Example: extent 1000, viewport
                // 400 and a request of 750.4 give 750, then min(750, 600) = 600. If the extent is
                // smaller than the viewport the maximum is 0.
                offset = Math.Round(offset, 0);
                double goodOffset = ValidateOffset(offset);

                if (!DoubleUtil.AreClose(goodOffset, this.ScrollData.Offset.Y))
                {
                    double max = Math.Max(0.0, this.ExtentHeight - this.ViewportHeight);
                    goodOffset = Math.Min(goodOffset, max);
                    this.ScrollData.Offset = new Vector(this.ScrollData.Offset.X, goodOffset);
                    this.InvalidateMeasure();
                }
            }

            /// <summary>
            /// Gets the horizontal offset.
            /// </summary>
            public double HorizontalOffset
            {
                // Reports the computed offset from the last measure, which can lag behind a
                // request made since then.
                get { return this.ScrollData.ComputedOffset.X; }
            }

            /// <summary>
            /// Gets the vertical offset.
            /// </summary>
            public double VerticalOffset
            {
                get { return this.ScrollData.ComputedOffset.Y; }
            }

            /// <summary>
            /// Gets or sets a value that indicates whether the <see cref="T:System.Windows.Controls.Panel"/> can scroll horizontally.
            /// </summary>
            public bool CanHorizontallyScroll
            {
                get
                {
                    return this.ScrollData.AllowHorizontal;
                }

                set
                {
                    // Invalidates measure only on a real change, because measure uses this flag to
                    // decide whether children get an unlimited width.
                    if (this.ScrollData.AllowHorizontal != value)
                    {
                        this.ScrollData.AllowHorizontal = value;
                        this.InvalidateMeasure();
                    }
                }
            }

            /// <summary>
            /// Gets or sets a value that indicates whether the <see cref="T:System.Windows.Controls.Panel"/> can scroll vertically.
            /// </summary>
            public bool CanVerticallyScroll
            {
                get
                {
                    return this.ScrollData.AllowVertical;
                }

                set
                {
                    if (this.ScrollData.AllowVertical != value)
                    {
                        this.ScrollData.AllowVertical = value;
                        this.InvalidateMeasure();
                    }
                }
            }

            /// <summary>
            /// Gets the horizontal size of the extent.
            /// </summary>
            public double ExtentWidth
            {
                get { return this.ScrollData.Extent.Width; }
            }

            /// <summary>
            /// Gets the vertical size of the extent.
            /// </summary>
            public double ExtentHeight
            {
                get { return this.ScrollData.Extent.Height; }
            }

            /// <summary>
            /// Gets the horizontal size of the viewport for this content.
            /// </summary>
            public double ViewportWidth
            {
                get { return this.ScrollData.Viewport.Width; }
            }

            /// <summary>
            /// Gets the vertical size of the viewport for this content.
            /// </summary>
            public double ViewportHeight
            {
                get { return this.ScrollData.Viewport.Height; }
            }

            /// <summary>
            /// Forces content to scroll until the coordinate space of a <see cref="T:System.Windows.Media.Visual"/> object is visible.
            /// </summary>
            public Rect MakeVisible(Visual visual, Rect rectangle)
            {
                // Only cells, row items (including derived types) and group rows are brought into
                // view; an empty or zero-sized rectangle returns Rect.Empty without scrolling.
                if (((visual.GetType() != typeof(GridViewCell)) && !typeof(GridViewRowItem).IsAssignableFrom(visual.GetType()) && visual.GetType() != typeof(GridViewGroupRow)) || rectangle.IsEmpty || (rectangle.Width == 0.0 && rectangle.Height == 0.0) || (visual == null))
                {
                    return Rect.Empty;
                }

                // The panel itself, and visuals that are not its descendants, cannot be scrolled
                // into view by this panel.
                if ((visual == this.Owner) || !this.IsAncestorOf(visual))
                {
                    return Rect.Empty;
                }
                else
                {
                    Vector offset = new Vector();
                    Rect newRect = new Rect();
                    GeneralTransform xform = visual.TransformToAncestor(this.Owner);
                    // Converts the rectangle into the panel's coordinate space so the helper can
                    // compare it with the viewport.
                    rectangle = xform.TransformBounds(rectangle);
                    var rowItem = visual as GridViewCell;
                    // For cells whose rectangle starts at or left of the panel's edge, X is moved
                    // further left by the grid's CellsPanelHorizontalOffset before the horizontal
                    // offset is computed.
                    if (rowItem != null && this.ParentGrid != null)
                    {
                        if (rectangle.X <= 0)
                        {
                            rectangle.X = rectangle.X - this.ParentGrid.CellsPanelHorizontalOffset;
                        }
                    }
                    // A target wider than the viewport is narrowed to the viewport minus
                    // CellsPanelHorizontalOffset, never negative. Example: viewport 500 and
                    // CellsPanelHorizontalOffset 40 give 460. This step needs a parent grid.
                    if (rectangle.Width > this.ViewportWidth)
                    {
                        double width = Math.Min(this.ViewportWidth - this.ParentGrid.CellsPanelHorizontalOffset, this.ViewportWidth);
                        rectangle.Width = width >= 0 ? width : 0;
                    }

                    // Without a scroll owner the transformed rectangle is returned unchanged and
                    // no offset is touched.
                    if (!this.IsScrolling)
                    {
                        return rectangle;
                    }

                    // Horizontal first, then vertical; each call writes only its own axis of
                    // offset and newRect.
                    this.MakeVisiblePhysicalHelper(rectangle, ref offset, ref newRect, true);
                    this.MakeVisiblePhysicalHelper(rectangle, ref offset, ref newRect, false);

                    // With frozen columns the horizontal offset is reduced by how much the target
                    // overflows the space right of the frozen area. Example: viewport 600,
                    // NonFrozenColumnsViewportHorizontalOffset 200, CellsPanelHorizontalOffset 20
                    // and width 450 give a gap of -70. An offset of 300 becomes 230, and because
                    // 230 is less than 450 it becomes -220, which the coercion below turns into 0.
                    if (this.ParentGrid.FrozenColumnCount > 0 && (rowItem != null || visual.ParentOfType<GridViewCell>() != null))
                    {
                        var viewportWidth = this.ScrollData.Viewport.Width;
                        double gap = viewportWidth - this.ParentGrid.NonFrozenColumnsViewportHorizontalOffset - this.ParentGrid.CellsPanelHorizontalOffset - rectangle.Width;

                        ////we apply negative gap only when the cell width increases AND when the delta is possitive we don't need more compensation.
                        if (gap < 0)
                        {
                            offset.X += gap;

                            if (offset.X < rectangle.Width)
                            {
                                offset.X -= rectangle.Width;
                            }
                        }
                    }

                    // Both axes are coerced into range. The vertical value is rounded up to a
                    // whole pixel, matching the whole-pixel offsets SetVerticalOffset stores.
                    double xScrollOffset = this.Owner.TryCoerceOffset(offset.X, this.ScrollData.Extent.Width, this.ScrollData.Viewport.Width);
                    double yScrollOffset = Math.Ceiling(this.Owner.TryCoerceOffset(offset.Y, this.ScrollData.Extent.Height, this.ScrollData.Viewport.Height));

                    offset.X = xScrollOffset;
                    offset.Y = yScrollOffset;

                    // Measure is invalidated and the owner refreshed only for a real change. The
                    // returned rectangle is the one the two helper calls computed, before the
                    // frozen-column adjustment.
                    if (!DoubleUtil.AreClose(offset, this.ScrollData.Offset))
                    {
                        this.ScrollData.Offset = offset;
                        this.InvalidateMeasure();
                        this.OnScrollChanged();
                    }

                    return newRect;
                }
            }

            /// <summary>
            /// Gets or sets an <see cref="T:System.Windows.Controls.ScrollViewer"/> element that controls scrolling behavior.
            /// </summary>
            public ScrollViewer ScrollOwner
            {
                get
                {
                    return this.ScrollData.ScrollOwner;
                }

                set
                {
                    if (value != this.ScrollData.ScrollOwner)
                    {
                        // Stale layout data from the old owner is cleared only if this strategy
                        // was scrolling.
                        if (this.IsScrolling)
                        {
                            this.ScrollData.ClearLayout();
                        }

                        this.ScrollData.ScrollOwner = value;
                    }
                }
            }
            #endregion

            /// <summary>
            /// Gets the merged cells logical coordinates manager.
            /// </summary>
            /// <value>The merged cells manager.</value>
            public MergedCellsLogicalCoordinatesManager MergedCellsManager
            {
                get
                {
                    if (this.mergedCellsManager == null)
                    {
                        // Created on first use with the strategy's generator and needs a parent
                        // grid at that moment. With an absolute column width ShouldResetContent is
                        // false, so merged cell content is not reset each time a container is
                        // realized.
                        this.mergedCellsManager = new MergedCellsLogicalCoordinatesManager(this.ContainerGeneratorInternal)
                        {
                            //// The absolut column width cases a lot of problems performance problems because the merged cell content is informed each time the container is realized.
                            ShouldResetContent = !this.ParentGrid.ColumnWidth.IsAbsolute
                        };
                    }

                    return this.mergedCellsManager;
                }
            }
        }
        #endregion

        /// <summary>
        /// Lays out the grid's rows from the generator's flattened Rows list. Measure realizes the
        /// rows whose indices fall in the render info's current window and records each row's
        /// height and arrange location. It then releases every container not used in that pass.
        /// Arrange only applies the stored locations and assigns z-order. Pinned rows are measured
        /// against a second render info, and merged cells are drawn as extra children on top of the
        /// rows.
        /// </summary>
        private class FlatLayoutStrategy : LayoutStrategyBase
        {
            /// <summary>
            /// Rebuilt in every measure with the rows to arrange, in arrange order; arrange gives
            /// them increasing z-indices and merged-cell calculation reads its rows from it.
            /// </summary>
            private readonly IList<IVirtualizedContainer> containersToArrangeCache =
                new List<IVirtualizedContainer>();

            /// <summary>
            /// Sticky group headers for the current pass; arranged after the rows and merged cells
            /// so they get the highest z-indices and stay on top.
            /// </summary>
            private readonly IList<IVirtualizedContainer> floatingGroupsToArrange =
                new List<IVirtualizedContainer>();

            /// <summary>
            /// Bottom-pinned rows of the current pass, kept apart so ArrangePinnedRowsAtBottom can
            /// position them as one block.
            /// </summary>
            private readonly IList<IVirtualizedContainer> pinnedContainersToArrangeCache =
                new List<IVirtualizedContainer>();

            /// <summary>
            /// endIndex - startIndex of the first realized block, so a window of 20 rows stores 19;
            /// CalculateMergedCells compares the realized row count with indexRange + 1.
            /// </summary>
            private int indexRange;
            /// <summary>
            /// Column range the merged cells were last built for; a different range seen in
            /// CalculateMergedCells forces the cells to be redrawn.
            /// </summary>
            private int leftMostIndex;
            private int rightMostIndex;
            /// <summary>
            /// Row range the merged cells were last built for; InvalidateIndicesForMergedCells
            /// marks merged cells invalid when the realized range differs.
            /// </summary>
            private int topMostIndex;
            private int bottomMostIndex;
            /// <summary>
            /// Horizontal position of the cells panel inside the first realized row, set by
            /// CalculateMergedCells; merged cells are positioned and clipped relative to it.
            /// </summary>
            private double offset;

            /// <summary>
            /// Per-row heights and cumulative offsets for all rows plus the new-row slot;
            /// OffsetFromIndex(i) is the bottom of row i, as BringIndexIntoView's subtraction of
            /// the row height shows.
            /// </summary>
            private RenderInfo renderInfo;

            /// <summary>
            /// Rows skipped in RealizeRows because they were already realized as floating group
            /// headers; added back when CalculateMergedCells checks that the whole window is
            /// realized.
            /// </summary>
            private int stickyGroupsCount;
            /// <summary>
            /// NewRowCount at the time a render info was last built; shared by both Ensure methods,
            /// so whichever runs first after NewRowPosition changes rebuilds its own render info
            /// and updates this value.
            /// </summary>
            private int cachedNewRowCount;

            private RenderInfo pinnedRowsRenderInfo;

            /// <summary>
            /// The mergedCells.
            /// </summary>
            private List<GridViewMergedCell> mergedCellsCache = new List<GridViewMergedCell>();

            public FlatLayoutStrategy(GridViewVirtualizingPanel owner, ScrollData scrollData)
                : base(owner, scrollData)
            {
            }

            private FlatContainerGenerator FlatGenerator
            {
                [DebuggerStepThrough]
                get
                {
                    // The cast assumes the owner uses the flat generator, which owns the Rows list
                    // and the realized-container map used below.
                    return (FlatContainerGenerator)this.Owner.ItemContainerGenerator;
                }
            }

            public override IRenderInfo IndexStorage
            {
                get { return this.renderInfo; }
            }

            protected override bool IsScrolling
            {
                get
                {
                    // Scrolling here means having a scroll owner; unlike the nested strategy,
                    // measure data from an outer panel is not considered.
                    return this.ScrollData != null && this.ScrollData.ScrollOwner != null;
                }
            }

            private void EnsureIndexStorage()
            {
                // Rebuilt when missing or when the new-row slot appears or disappears, since that
                // changes the number of slots. Example: 50 rows with the new row at the bottom
                // gives 51 slots.
                if (this.renderInfo == null || this.cachedNewRowCount != this.NewRowCount)
                {
                    this.cachedNewRowCount = this.NewRowCount;
                    int rowCount = this.CalculateAllRowsCount();

                    this.renderInfo = new RenderInfo(this.Owner, rowCount, this.ScrollLineDelta);
                }
            }

            private int CalculateAllRowsCount()
            {
                // Normal rows plus the new-row slot counted by NewRowCount.
                int rowCount = this.FlatGenerator.Rows.CalculateRowCount();
                int normalRowsPlusNewRowCount = rowCount + this.NewRowCount;

                return normalRowsPlusNewRowCount;
            }

            public override void InvalidateIndexStorage()
            {
                this.renderInfo = null;
                this.pinnedRowsRenderInfo = null;
            }

            public override void UpdateIndexStorage()
            {
                // When the main render info is null the count stays 0, and that 0 is what the
                // pinned render info is resized to.
                int rowCount = 0;

                if (this.renderInfo != null)
                {
                    rowCount = this.CalculateAllRowsCount();
                    this.renderInfo.UpdateIndexStorage(rowCount);
                }

                if (this.pinnedRowsRenderInfo != null)
                {
                    this.pinnedRowsRenderInfo.UpdateIndexStorage(rowCount);
                }
            }

            public override Size MeasureOverride(Size availableSize)
            {
                // Guarantees the render info exists and has the right slot count before anything
                // below reads it.
                this.EnsureIndexStorage();

                Rows rows = this.FlatGenerator.Rows;
                // The count is capped at the storage size, so rows added after the storage was
                // built are not laid out until the storage is updated or rebuilt.
                int rowCountWithoutNewRow = Math.Min(rows.CalculateRowCount(), this.IndexStorage.Count);
                int normalRowsPlusNewRowCount = rowCountWithoutNewRow + this.NewRowCount;

                if (this.IsScrolling)
                {
                    // First extent estimate from the heights stored so far: the bottom of the last
                    // slot. With three rows of 20, 30 and 20 pixels the extent height is 70. The
                    // extent width is at least the widest special row.
                    double extentHeight = normalRowsPlusNewRowCount > 0 ? renderInfo.OffsetFromIndex(normalRowsPlusNewRowCount - 1) : 0;
                    double extentWidth = renderInfo.DesiredWidth;
                    Size extent = new Size(extentWidth, extentHeight);
                    var specialRowsMaxWidth = this.GetSpecialRowsMaxWidth();

                    extent.Width = Math.Max(extent.Width, specialRowsMaxWidth);

                    // Run before realization so the coerced offset and viewport are in place when
                    // the render info computes its index window.
                    this.SetAndVerifyScrollingData(availableSize, extent, this.ScrollData.Offset);
                }

                // Refreshes the render info from this strategy's scroll state before its current,
                // minimum and maximum indices are read below.
                this.renderInfo.UpdateFrom(this);

                // Releases containers for rows that were in the previous window but fall outside
                // the current one, before new rows are realized.
                this.ReleaseContainersOutsideViewport(rows, rowCountWithoutNewRow);

                // Collects every item used in this pass; the comparer decides item identity.
                // Realized containers whose item is missing from it are released after
                // realization.
                HashSet<object> realizedRows = new HashSet<object>(new RowItemComparer<object>());

                // The row-to-index cache is cleared and then refilled only for the rows realized
                // in this pass.
                rows.InvalidateRowToIndexCache();

                this.containersToArrangeCache.Clear();
                this.floatingGroupsToArrange.Clear();
                // Desired width restarts from the special rows and grows with each realized row's
                // measured width.
                renderInfo.DesiredWidth = this.GetSpecialRowsMaxWidth();

                int startIndex = Math.Max(0, renderInfo.CurrentStartIndex);
                int endIndex = Math.Min(renderInfo.CurrentEndIndex, rowCountWithoutNewRow - 1);

                // verticalOffset becomes the top of the first realized row relative to the
                // viewport. Example: offset 95 and rows of 20 pixels with startIndex 4 give -95 +
                // 80 = -15, so that row starts 15 pixels above the viewport top.
                double verticalOffset = -this.VerticalOffset;

                if (endIndex >= startIndex)
                {
                    if (startIndex > 0)
                    {
                        verticalOffset += renderInfo.OffsetFromIndex(startIndex - 1);
                    }

                    // With pinned rows the dedicated pass realizes pinned and normal rows itself
                    // and may move endIndex; otherwise the window is realized directly.
                    if (this.ShouldProcessPinnedRows())
                    {
                        this.RealizeAllRows(ref availableSize, rowCountWithoutNewRow, ref realizedRows, startIndex, ref endIndex,
                                            ref verticalOffset);
                    }
                    else
                    {
                        this.RealizeRows(startIndex, endIndex, ref verticalOffset, ref realizedRows);
                    }

                    // A changed row range marks merged cells invalid, so HandleMergedCells
                    // rebuilds them at the end of this measure.
                    this.InvalidateIndicesForMergedCells(startIndex, endIndex);

                    this.SetArrangeLocationForTheFirstContainer();

                    // Recorded before the fill loop below, so it covers only the first block and
                    // not rows added by the loop.
                    this.indexRange = endIndex - startIndex;

                    // Pixels still uncovered below the last realized row. The loop estimates the
                    // average row height and realizes that many more rows. Example: verticalOffset
                    // 300 after 10 realized rows gives 30 per row; with a 450 pixel viewport, 150
                    // pixels remain, so ceil(150 / 30) = 5 more rows are realized. It stops at the
                    // last row, when the estimate is not positive, or when a pass adds no height.
                    double offsetToRealize = this.ViewportHeight - verticalOffset;

                    while (offsetToRealize > 0 && (startIndex <= endIndex && endIndex < rowCountWithoutNewRow - 1))
                    {
                        double estimatedRealizedRowsHeight = verticalOffset / realizedRows.Count;
                        if (double.IsNaN(estimatedRealizedRowsHeight) || estimatedRealizedRowsHeight <= 0)
                        {
                            break;
                        }
                        
                        int estimatedRows = (int)Math.Ceiling(offsetToRealize / estimatedRealizedRowsHeight);
                        if (double.IsNaN(estimatedRows) || estimatedRows <= 0)
                        {
                            break;
                        }

                        startIndex = endIndex + 1;
                        startIndex = Math.Min(startIndex, rowCountWithoutNewRow - 1);
                        endIndex = startIndex + estimatedRows - 1;
                        endIndex = Math.Min(endIndex, rowCountWithoutNewRow - 1);
                        double verticalOffsetBefore = verticalOffset;

                        // In pinned mode nothing is realized here, so verticalOffset does not move
                        // and the check below ends the loop at once.
                        if (!this.ShouldProcessPinnedRows())
                        {
                            this.RealizeRows(startIndex, endIndex, ref verticalOffset, ref realizedRows);
                        }

                        if (verticalOffsetBefore == verticalOffset)
                        {
                            break;
                        }

                        offsetToRealize = this.ViewportHeight - verticalOffset;
                    }
                }

                // The trailing new row is shown only when the window reaches the last normal row.
                bool reachedBottom = endIndex == rowCountWithoutNewRow - 1;
                this.HandleNewRow(reachedBottom, verticalOffset, normalRowsPlusNewRowCount);

                // Keys are copied to an array so releasing containers cannot disturb the
                // enumeration; every container whose item was not used this pass is released and
                // then recycled below.
                foreach (object obj in this.FlatGenerator.RealizedContainers.Keys.ToArray())
                {
                    if (!realizedRows.Contains(obj))
                    {
                        this.FlatGenerator.ReleaseRealizedContainer(obj);
                    }
                }

                this.FlatGenerator.RecycleAllReleasedContainers();

                if (this.renderInfo != null)
                {
                    // Recomputed from the heights measured in this pass, which may differ from the
                    // estimates used at the start.
                    renderInfo.DesiredHeight = normalRowsPlusNewRowCount > 0 ? renderInfo.OffsetFromIndex(normalRowsPlusNewRowCount - 1) : 0;

                    if (this.IsScrolling)
                    {
                        // Scroll data is updated a second time only when measured sizes changed
                        // the extent, keeping the scroll bars in step with real row heights.
                        if (!DoubleUtil.AreClose(renderInfo.DesiredHeight, this.ScrollData.Extent.Height) ||
                            !DoubleUtil.AreClose(renderInfo.DesiredWidth, this.ScrollData.Extent.Width))
                        {
                            this.SetAndVerifyScrollingData(availableSize, new Size(renderInfo.DesiredWidth, renderInfo.DesiredHeight),
                                                           this.ScrollData.Offset);
                        }
                    }

                    // X positions are reset to the possibly updated horizontal offset while
                    // keeping each row's Y.
                    foreach (var container in this.containersToArrangeCache)
                    {
                        container.ArrangeLocation = new Point(-HorizontalOffset, container.ArrangeLocation.Y);
                    }

                    this.HandleMergedCells();

                    return new Size(renderInfo.DesiredWidth, renderInfo.DesiredHeight);
                }

                return new Size();
            }

            private void InvalidateIndicesForMergedCells(int startIndex, int endIndex)
            {
                // An unchanged range keeps the existing merged cells; otherwise they are marked
                // for a full invalidate.
                if (startIndex == this.topMostIndex && endIndex == this.bottomMostIndex)
                {
                    return;
                }

                this.topMostIndex = startIndex;
                this.bottomMostIndex = endIndex;
                this.MergedCellsManager.ShouldInvalidateMergedCells = true;
            }

            private void HandleMergedCells()
            {
                // Invalidation and the grid's RedrawMergedCells request take priority over a plain
                // update; both rebuild with shouldInvalidateMeasure true, and only the flag of the
                // branch taken is cleared.
                if (this.MergedCellsManager.ShouldInvalidateMergedCells || this.ParentGrid.RedrawMergedCells)
                {
                    this.CalculateMergedCells(true);
                    this.MergedCellsManager.ShouldInvalidateMergedCells = false;
                }
                else if (this.MergedCellsManager.ShouldUpdateMergedCells)
                {
                    this.CalculateMergedCells(true);
                    this.MergedCellsManager.ShouldUpdateMergedCells = false;
                }
            }

            private void SetArrangeLocationForTheFirstContainer()
            {
                // With more than two rows, the first one takes the X position of the second; only
                // X changes.
                if (this.containersToArrangeCache != null && this.containersToArrangeCache.Count > 2)
                {
                    var containerZero = this.containersToArrangeCache[0];
                    var containerOne = this.containersToArrangeCache[1];

                    containerZero.ArrangeLocation = new Point(containerOne.ArrangeLocation.X, containerZero.ArrangeLocation.Y);
                }
            }

            private void HandleNewRow(bool reachedBottom, double verticalOffset, int normalRowsPlusNewRowCount)
            {
                var newRow = this.ParentGrid.NewRow;
                var rowTrackingRoot = this.ParentGrid.GetRowTrackingRoot();

                // At the bottom, the new row is moved into this panel if another panel holds it,
                // added to the grid's row tracking root, measured and placed directly under the
                // last normal row. Its height is stored in the last slot so the extent includes
                // it.
                if (reachedBottom && this.NewRowCount > 0)
                {
                    var newRowParentPanel = newRow.ParentOfType<Panel>();

                    if (newRowParentPanel != null && newRowParentPanel != this.renderInfo.Panel)
                    {
                        newRowParentPanel.Children.Remove(newRow);
                    }

                    if (!this.renderInfo.Panel.Children.Contains(newRow))
                    {
                        this.renderInfo.Panel.InternalChildren.Add(newRow);

                        if (!rowTrackingRoot.Contains(newRow))
                        {
                            rowTrackingRoot.Add(newRow);
                        }
                    }

                    newRow.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    this.renderInfo.Update(normalRowsPlusNewRowCount - 1, newRow.DesiredSize.Height);

                    if (this.ParentGrid.MergedCellsDirection != MergedCellsDirection.None)
                    {
                        // Adding the new row changes the row set, so merged cells are recalculated
                        // through the grid's top-level panel.
                        this.ParentGrid.VirtualizingPanel.CalculateMergedCells(true);
                    }

                    this.containersToArrangeCache.Add(newRow);
                    newRow.ArrangeLocation = new Point(-HorizontalOffset, verticalOffset);
                }
                else
                {
                    //// hack to hide the row this has been added in the visual tree so the visual states of the cells suggest they are not visible
                    if (newRow.IsInEditMode)
                    {
                        // A new row in edit mode is kept in the tree but pushed far down the
                        // z-order; otherwise it is removed from the panel and from the tracking
                        // root.
                        Panel.SetZIndex(((IVirtualizedContainer)newRow).Container, -30000);
                    }
                    else if (this.renderInfo.Panel.Children.Contains(newRow))
                    {
                        this.renderInfo.Panel.InternalChildren.Remove(newRow);
                        if (rowTrackingRoot.Contains(newRow))
                        {
                            rowTrackingRoot.Remove(newRow);
                        }
                    }
                }
            }

            private void ReleaseContainersOutsideViewport(Rows rows, int rowCount)
            {
                // With row virtualization on and the render info asking for it, every realized
                // container is released at once.
                if (this.ParentGrid.EnableRowVirtualization && this.renderInfo.ShouldRecycleWholeViewPort())
                {
                    this.FlatGenerator.ReleaseAllRealizedContainers();
                    return;
                }

                {
                    // Otherwise only the gaps between the previous window and the current one are
                    // released. Example: minimum start 0, current window 10..30 and maximum end 40
                    // release rows 0..9 and 31..40, with the end clamped to the last row.
                    int startIndex = Math.Max(0, this.renderInfo.MinStartIndex);
                    IList<object> notRealizedItems = null;

                    if (startIndex <= this.renderInfo.CurrentStartIndex - 1)
                    {
                        notRealizedItems = rows.GetRowItemsAtRange(startIndex, this.renderInfo.CurrentStartIndex - 1);

                        foreach (var item in notRealizedItems)
                        {
                            this.FlatGenerator.ReleaseRealizedContainer(item);
                        }
                    }
                }

                {
                    int endIndex = Math.Min(this.renderInfo.MaxEndIndex, rowCount - 1);

                    if (this.renderInfo.CurrentEndIndex + 1 <= endIndex)
                    {
                        var notRealizedItems = rows.GetRowItemsAtRange(this.renderInfo.CurrentEndIndex + 1, endIndex);

                        foreach (var item in notRealizedItems)
                        {
                            this.FlatGenerator.ReleaseRealizedContainer(item);
                        }
                    }
                }
            }

            private void RealizeRows(int startIndex, int endIndex, ref double verticalOffset, ref HashSet<object> realizedRows)
            {
                // Reset on every call, including calls from the fill loop, so it counts only
                // sticky rows met in the latest call.
                this.stickyGroupsCount = 0;

                Rows rows = this.FlatGenerator.Rows;

                int rowsCounter = 0;

                ////    adding element offset to the start/end indices if we have a NewRow in AddMode
                if (this.ParentGrid.NewRow.IsInEditMode && !this.ParentGrid.Items.IsGrouped)
                {
                    var index = this.ParentGrid.Items.CollectionView.IndexOf(this.ParentGrid.NewRow.Item);

                    if (index >= 0 && index < startIndex)
                    {
                        startIndex++;
                        endIndex++;
                    }
                }

                var rowItemsAtRange = rows.GetRowItemsAtRange(startIndex, endIndex);

                var radGridView = this.ParentGrid as RadGridView;
                // Sticky group headers are realized first, so rows that are also headers are
                // recognized as already realized below.
                if (radGridView != null && radGridView.EnableStickyGroupHeaders && rowItemsAtRange.IsNotEmpty())
                {
                    this.RealizeFloatingGroups(startIndex, verticalOffset, realizedRows, rows);
                }

                for (int i = startIndex; i <= endIndex; ++i)
                {
                    // Stops when the Rows list returned fewer items than the index range asked
                    // for.
                    if (rowsCounter > rowItemsAtRange.Count - 1)
                    {
                        return;
                    }

                    var item = rowItemsAtRange[rowsCounter];

                    if (item == null)
                    {
                        // A null row item is replaced by a NullItem keyed by its position, so it
                        // can be stored and looked up; Prepare still receives null.
                        item = new NullItem(rowsCounter);
                    }

                    rowsCounter++;

                    // An existing container for the item is reused; only a missing one is created.
                    var container = this.FlatGenerator.GetContainerForItem(item);

                    if (container == null)
                    {
                        container = this.FlatGenerator.CreateContainerForItem(item);
                    }

                    rows.AddToRowItemToIndexCache(item, i);

                    //// here we start building the recycling mechanism
                    if (radGridView != null && radGridView.EnableStickyGroupHeaders && realizedRows.Contains(item))
                    {
                        this.stickyGroupsCount++;
                        verticalOffset += container.Container.DesiredSize.Height;
                    }
                    else
                    {
                        realizedRows.Add(item);
                        // The render info is ensured again in case something during this pass
                        // dropped it.
                        this.EnsureIndexStorage();

                        // A container that is already a child keeps its DataContext; a new or
                        // recycled one is given the item and added to the panel.
                        if (!this.renderInfo.Panel.Children.Contains(container.Container))
                        {
                            ((FrameworkElement)container.Container).DataContext = item;
                            this.renderInfo.Panel.InternalChildren.Add(container.Container);
                        }

                        object itemObject = item is NullItem ? null : item;

                        // Prepare runs once per container. Afterwards only the alternation flag or
                        // group footer style is refreshed, because a reused container may now show
                        // a different item.
                        if (container.ShouldPrepare)
                        {
                            container.Prepare(itemObject, this.ParentGrid);
                            container.ShouldPrepare = false;
                        }
                        else
                        {
                            if (this.ParentGrid.AlternationCount > 0 && container is GridViewRow)
                            {
                                RefreshAlternation(this.ParentGrid, (GridViewRow)container, itemObject);
                            }
                            else if (container is GridViewGroupFooterRow)
                            {
                                this.RefreshGroupFooterRowStyle((GridViewGroupFooterRow)container);
                            }
                        }

                        var gvr = container.Container as GridViewRow;

                        if (gvr != null)
                        {
                            bool areRowDetailsVisible = AreRowDetailsVisible(gvr) || gvr.IsExpanded;

                            if (areRowDetailsVisible)
                            {
                                //// The whole concept of the lines below is this: Before measuring (later on)
                                //// we need to measure the row elements in columns that are wider than the available width.
                                //// The problem is that they are measured with the new available width of the cell, and the element inside cannot
                                //// grow (UI Virtualization). This way if we expand the row details, the top cell elements will stay the old size.
                                //// The only column that is wider that the control is the RowDetails, so we need to measure it and to drive the resize
                                //// for the top cells in the row
                                container.Container.Measure(new Size(1, gvr.GridViewDataControl.RowHeight));
                            }

                            // Rows realized through this path are never pinned; the pinned passes
                            // set the flag instead.
                            gvr.IsPinned = false;
                        }

                        // Measured with unlimited space so the row reports its natural size, which
                        // is then stored as the row's height and used to grow the desired width.
                        container.Container.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        this.ParentGrid.RaiseRowLoaded(container.Container as GridViewRowItem);

                        containersToArrangeCache.Add(container);
                        container.ArrangeLocation = new Point(-HorizontalOffset, verticalOffset);
                        verticalOffset += container.Container.DesiredSize.Height;

                        this.EnsureIndexStorage();
                        renderInfo.Update(i, container.Container.DesiredSize.Height);
                        renderInfo.DesiredWidth = Math.Max(container.Container.DesiredSize.Width, renderInfo.DesiredWidth);
                    }
                }
            }

            /// <summary>
            /// Finds the first row that reaches the viewport top by skipping rows whose bottom is
            /// still above it. It then realizes that row's enclosing group headers stacked from y =
            /// 0, so they stay pinned to the top. Example: starting at -45 with 20 pixel rows, the
            /// steps go -25, then -5, then stop at 15 after skipping two rows. Each header is added
            /// to realizedRows so RealizeRows skips it later.
            /// </summary>
            private void RealizeFloatingGroups(int startIndex, double verticalOffset, HashSet<object> realizedRows, Rows rows)
            {
                int startIndexCounter = 0;
                double offsetCounter = verticalOffset;

                //// Find the index of the visible element on the first realized index
                while (offsetCounter + renderInfo.ValueForIndex(startIndex + startIndexCounter) < 0)
                {
                    offsetCounter += renderInfo.ValueForIndex(startIndex + startIndexCounter++);
                }

                var groupItems = rows.GetCurrentGroupRowItems(startIndex + startIndexCounter).ToList();
                double height = 0;

                foreach (GroupRowItem item in groupItems)
                {
                    var container = this.FlatGenerator.GetContainerForItem(item);

                    if(container == null)
                    {
                        container = this.FlatGenerator.CreateContainerForItem(item);
                    }
                    
                    if (!renderInfo.Panel.Children.Contains(container.Container))
                    {
                        ((FrameworkElement)container.Container).DataContext = item;
                        renderInfo.Panel.InternalChildren.Add(container.Container);
                    }

                    if (container.ShouldPrepare)
                    {
                        container.Prepare(item, this.ParentGrid);
                        container.ShouldPrepare = false;
                    }

                    container.Container.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    container.ArrangeLocation = new Point(-HorizontalOffset, height);

                    realizedRows.Add(item);
                    this.floatingGroupsToArrange.Add(container);

                    height += container.Container.DesiredSize.Height;
                }
            }

            private void EnsurePinnedRowsRenderInfo()
            {
                // Shares cachedNewRowCount with EnsureIndexStorage. It rebuilds the pinned render
                // info when missing or when the new-row slot changed.
                if (this.pinnedRowsRenderInfo == null || this.cachedNewRowCount != this.NewRowCount)
                {
                    this.cachedNewRowCount = this.NewRowCount;
                    int rowCount = this.CalculateAllRowsCount();

                    this.pinnedRowsRenderInfo = new RenderInfo(this.Owner, rowCount, this.ScrollLineDelta);
                }
            }

            private void RealizeAllRows(ref Size availableSize, int rowCount, ref HashSet<object> realizedRows, int startIndex, ref int endIndex,
                                        ref double verticalOffset)
            {
                this.EnsurePinnedRowsRenderInfo();

                if (this.ShouldProcessPinnedRows())
                {
                    // With pinned rows at the bottom, the normal window is shortened by the pinned
                    // count; with pinned rows at the top they are realized first, starting at
                    // offset 0.
                    if (this.IsPinnedRowPositionBottom)
                    {
                        endIndex = this.CalculateEndIndex(rowCount, startIndex, endIndex);
                    }
                    else
                    {
                        ////  We won't call RealizePinnedRows if PinnedRowsPosition is not Top, because:
                        ////  The PinnedRows will again be iterated in RealizeNotPinnedRows method.
                        ////  If the PinnedRowsPosition is Top we will be able to EnsureIndexStorage() in RealizePinnedRows.
                        ////  Otherwise pinnedRowsRenderInfo will be null(default value) and that will cause a NullReferenceException when pinnedRowsRenderInfo.Count is accessed.
                        this.RealizePinnedRowsAtTop(ref verticalOffset, ref realizedRows);
                    }
                }

                // The pinned render info computes its own window from the current offset and
                // viewport height, and that window replaces the one passed in.
                this.pinnedRowsRenderInfo.UpdateFrom(this.VerticalOffset, this.ViewportHeight);

                //// Subtracting the beforeTrail items from the startindex is done because in some cases the count or backward generator might pickup a different item than the first item in the viewport.
                startIndex =
                    Math.Max(
                        0,
                        this.IsPinnedRowPositionBottom
                            ? this.pinnedRowsRenderInfo.CurrentStartIndex - 1
                            : this.VerticalOffset > 0
                                  ? this.pinnedRowsRenderInfo.CurrentStartIndex + 1
                                  : this.pinnedRowsRenderInfo.CurrentStartIndex);
                endIndex = Math.Min(this.pinnedRowsRenderInfo.CurrentEndIndex, rowCount - 1);

                this.RealizeNotPinnedRows(startIndex, endIndex, ref verticalOffset, ref realizedRows);

                if (this.ShouldProcessPinnedRows() && this.IsPinnedRowPositionBottom)
                {
                    // Bottom-pinned rows are realized after the normal rows so their block can be
                    // anchored below them or to the panel's bottom edge.
                    this.RealizePinnedRowsAtBottom(ref verticalOffset, availableSize.Height, ref realizedRows);
                }
            }

            private void RealizePinnedRowsAtTop(ref double verticalOffset, ref HashSet<object> realizedRows)
            {
                Rows rows = this.FlatGenerator.Rows;
                var rowsCounter = 0;

                ////    This method is called first in RealizeAllRows().
                ////    That's the reason why verticalOffset can be initialized with 0 * this.ScrollLineDelta;
                ////    In RealizeNotPinnedRows verticalOffset will be adjusted in the way items are to be realized.
                verticalOffset = 0;

                var pinnedItems = rows.GetPinnedRowItems();

                foreach (var pinnedItem in pinnedItems)
                {
                    // Each pinned row has its details collapsed and is placed directly under the
                    // previous one. Its height is recorded in the pinned render info under its
                    // index in the full Rows list, not under its loop position.
                    var container = this.RealizeSingleRow(pinnedItem, rows, realizedRows, ref rowsCounter, true);

                    CollapseRowDetailsForPinnedRow(container);

                    this.containersToArrangeCache.Add(container);
                    container.ArrangeLocation = new Point(-HorizontalOffset, verticalOffset);
                    verticalOffset += container.Container.DesiredSize.Height;

                    this.EnsureIndexStorage();
                    this.pinnedRowsRenderInfo.Update(rows.IndexOf(pinnedItem), container.Container.DesiredSize.Height);
                    this.pinnedRowsRenderInfo.DesiredWidth = Math.Max(container.Container.DesiredSize.Width, renderInfo.DesiredWidth);
                    renderInfo.DesiredWidth = Math.Max(container.Container.DesiredSize.Width, renderInfo.DesiredWidth);
                }
            }

            private void RealizePinnedRowsAtBottom(ref double verticalOffset, double availableHeight, ref HashSet<object> realizedRows)
            {
                Rows rows = this.FlatGenerator.Rows;
                int rowsCounter = 0;

                var pinnedItems = rows.GetPinnedRowItems();
                double totalDesiredHeightOfRealizedPinnedRows = 0;

                this.pinnedContainersToArrangeCache.Clear();

                foreach (var pinnedItem in pinnedItems)
                {
                    // All bottom-pinned rows are realized and their total height summed before any
                    // of them is placed.
                    var container = this.RealizeSingleRow(pinnedItem, rows, realizedRows, ref rowsCounter, true);

                    CollapseRowDetailsForPinnedRow(container);

                    this.containersToArrangeCache.Add(container);
                    this.pinnedContainersToArrangeCache.Add(container);
                    totalDesiredHeightOfRealizedPinnedRows += container.Container.DesiredSize.Height;

                    this.EnsureIndexStorage();
                    this.pinnedRowsRenderInfo.Update(rows.IndexOf(pinnedItem), container.Container.DesiredSize.Height);
                    this.pinnedRowsRenderInfo.DesiredWidth = Math.Max(container.Container.DesiredSize.Width, renderInfo.DesiredWidth);
                    renderInfo.DesiredWidth = Math.Max(container.Container.DesiredSize.Width, renderInfo.DesiredWidth);
                }

                this.ArrangePinnedRowsAtBottom(totalDesiredHeightOfRealizedPinnedRows, availableHeight, verticalOffset);
                // The offset is advanced past the pinned block so later code sees the space it
                // takes.
                verticalOffset += totalDesiredHeightOfRealizedPinnedRows;
            }

            private static void CollapseRowDetailsForPinnedRow(IVirtualizedContainer container)
            {
                var gridViewRow = container.Container as GridViewRow;

                if (gridViewRow != null)
                {
                    // Pinned rows are always shown without their details area.
                    gridViewRow.DetailsVisibility = Visibility.Collapsed;
                }
            }

            private void ArrangePinnedRowsAtBottom(double totalDesiredHeight, double availableHeight, double verticalOffset)
            {
                // The pinned block sits right after the last normal row if that still fits,
                // otherwise it is anchored to the bottom edge. Example: available height 400 and
                // block height 60 give a start of 200 when the normal rows end at 200, and a start
                // of 340 when they end at 380.
                var currentHeight = availableHeight > totalDesiredHeight + verticalOffset
                                        ? verticalOffset
                                        : availableHeight - totalDesiredHeight;

                foreach (var container in this.pinnedContainersToArrangeCache)
                {
                    container.ArrangeLocation = new Point(-HorizontalOffset, currentHeight);
                    currentHeight += container.Container.DesiredSize.Height;
                }
            }

            private void RealizeNotPinnedRows(int startIndex, int endIndex, ref double verticalOffset, ref HashSet<object> realizedRows)
            {
                // Like RealizeRows but for non-pinned items only: heights go into the pinned
                // render info, sticky headers are not handled, and RealizeSingleRow advances
                // rowsCounter.
                if (endIndex >= 0)
                {
                    Rows rows = this.FlatGenerator.Rows;
                    int rowsCounter = 0;

                    ////    adding element offset to the start/end indices if we have a NewRow in AddMode
                    if (this.ParentGrid.NewRow.IsInEditMode && !this.ParentGrid.Items.IsGrouped)
                    {
                        var index = this.ParentGrid.Items.CollectionView.IndexOf(this.ParentGrid.NewRow.Item);

                        // Same one-row shift as in RealizeRows when the new row's item precedes
                        // the window in an ungrouped grid.
                        if (index >= 0 && index < startIndex)
                        {
                            startIndex++;
                            endIndex++;
                        }
                    }

                    var rowItemsAtRange = rows.GetNotPinnedRowItemsAtRange(startIndex, endIndex);

                    for (int i = startIndex; i <= endIndex; ++i)
                    {
                        if (rowsCounter > rowItemsAtRange.Count - 1)
                        {
                            return;
                        }

                        var item = rowItemsAtRange[rowsCounter];

                        if (item == null)
                        {
                            item = new NullItem(rowsCounter);
                        }

                        //// here we start building the recycling mechanism
                        var container = this.RealizeSingleRow(item, rows, realizedRows, ref rowsCounter, false);

                        container.Container.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        this.ParentGrid.RaiseRowLoaded(container.Container as GridViewRowItem);

                        this.containersToArrangeCache.Add(container);
                        container.ArrangeLocation = new Point(-HorizontalOffset, verticalOffset);
                        verticalOffset += container.Container.DesiredSize.Height;

                        // Heights are recorded under the loop index i in the pinned render info,
                        // while the main render info only has its desired width widened.
                        this.pinnedRowsRenderInfo.Update(i, container.Container.DesiredSize.Height);
                        this.pinnedRowsRenderInfo.DesiredWidth = Math.Max(container.Container.DesiredSize.Width, this.pinnedRowsRenderInfo.DesiredWidth);
                        this.renderInfo.DesiredWidth = Math.Max(container.Container.DesiredSize.Width, this.renderInfo.DesiredWidth);
                    }
                }
            }

            private IVirtualizedContainer RealizeSingleRow(object pinnedItem, Rows rows, HashSet<object> realizedRows, ref int rowItemsloopIndex, bool isPinned)
            {
                // Advances the caller's loop counter through the ref parameter, so callers must
                // not increment it themselves.
                rowItemsloopIndex++;

                var container = this.FlatGenerator.GetContainerForItem(pinnedItem);

                if(container == null)
                {
                    container = this.FlatGenerator.CreateContainerForItem(pinnedItem);
                }
                
                // The cached index comes from the item's real position in Rows, not the loop
                // position.
                rows.AddToRowItemToIndexCache(pinnedItem, this.FlatGenerator.Rows.IndexOf(pinnedItem));

                //// here we start building the recycling mechanism
                realizedRows.Add(pinnedItem);

                // Containers are added to the pinned render info's panel when not already its
                // children, with the item as DataContext.
                if (!this.pinnedRowsRenderInfo.Panel.Children.Contains(container.Container))
                {
                    ((FrameworkElement)container.Container).DataContext = pinnedItem;
                    this.pinnedRowsRenderInfo.Panel.InternalChildren.Add(container.Container);
                }

                object item = pinnedItem is NullItem ? null : pinnedItem;

                // Prepare runs once; reused containers only get their alternation refreshed.
                if (container.ShouldPrepare)
                {
                    container.Prepare(item, this.ParentGrid);
                    container.ShouldPrepare = false;
                }
                else
                {
                    if (this.ParentGrid.AlternationCount > 0 && container is GridViewRow)
                    {
                        RefreshAlternation(this.ParentGrid, (GridViewRow)container, item);
                    }
                }

                var gvr = container.Container as GridViewRow;

                if (gvr != null)
                {
                    bool areRowDetailsVisible = AreRowDetailsVisible(gvr) || gvr.IsExpanded;

                    if (areRowDetailsVisible)
                    {
                        ////The whole concept of the lines below is this: Before measuring (later on)
                        //// we need to measure the row elements in columns that are wider than the available width.
                        //// The problem is that they are measured with the new available width of the cell, and the element inside cannot
                        //// grow (UI Virtualization). This way if we expand the row details, the top cell elements will stay the old size.
                        //// The only column that is wider that the control is the RowDetails, so we need to measure it and to drive the resize
                        //// for the top cells in the row
                        container.Container.Measure(new Size(1, gvr.GridViewDataControl.RowHeight));
                    }

                    // The row's IsPinned flag follows the caller's request, so a row that moves
                    // between pinned and normal realization changes its flag.
                    gvr.IsPinned = isPinned;
                }

                container.Container.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                return container;
            }

            private int GetPinnedItemsCount()
            {
                return this.ParentGrid.Items.PinnedItems.Count;
            }

            private bool ShouldProcessPinnedRows()
            {
                if (this.ParentGrid == null)
                {
                    return false;
                }

                // With no grid there is nothing pinned; otherwise the grid's item collection
                // decides.
                return this.ParentGrid.Items.ShouldProcessPinnedItems;
            }

            private bool IsPinnedRowPositionBottom
            {
                get { return this.ParentGrid.PinnedRowsPosition == GridViewPinnedRowsPosition.Bottom; }
            }

            private int CalculateEndIndex(int rowCount, int startIndex, int endIndex)
            {
                int pinnedItemsCount = this.GetPinnedItemsCount();

                // The end index is reduced by the pinned count only when rows remain below that,
                // the end index is at least the pinned count and the window is wider than it.
                // Example: 100 rows, window 10..30 and 3 pinned rows give an end index of 27.
                if (rowCount > endIndex + pinnedItemsCount && endIndex >= pinnedItemsCount && startIndex < endIndex - pinnedItemsCount)
                {
                    endIndex -= pinnedItemsCount;
                }

                return endIndex;
            }

            private bool AreRowDetailsVisible(GridViewRow gvr)
            {
                // A row without a grid reference is attached to this strategy's grid first, so the
                // mode checks below have a grid to read.
                if (gvr.GridViewDataControl == null)
                {
                    gvr.GridViewDataControl = this.ParentGrid;
                }

                // Details count as visible when the mode is Visible, when the mode is
                // VisibleWhenSelected and the row is selected, or when the row itself has
                // DetailsVisibility set to Visible.
                bool areRowsDetailsAlwaysVisible = gvr.GridViewDataControl.RowDetailsVisibilityMode == GridViewRowDetailsVisibilityMode.Visible;
                bool isRowDetailsVisible = (gvr.GridViewDataControl.RowDetailsVisibilityMode ==
                                            GridViewRowDetailsVisibilityMode.VisibleWhenSelected && gvr.IsSelected) ||
                                           gvr.DetailsVisibility == Visibility.Visible;

                return areRowsDetailsAlwaysVisible || isRowDetailsVisible;
            }

            private int NewRowCount
            {
                get
                {
                    // Only a bottom new row takes a slot in this panel's row list and render info.
                    if (this.ParentGrid.NewRowPosition != GridViewNewRowPosition.Bottom)
                    {
                        return 0;
                    }

                    return 1;
                }
            }

            #region Layout

            public override Size ArrangeOverride(Size finalSize)
            {
                // Z-order: rows get 0..n-1; merged cells, whose z-index is fixed at 1000
                // elsewhere, are arranged next; floating group headers get the indices returned
                // after that, so they stay on top. Example: 20 rows with merged cells present give
                // the headers 1001, 1002 and so on.
                int index = 0;

                index = ArrangeRows(finalSize, index, containersToArrangeCache);

                // Reverses the cache in place before arranging it.
                this.mergedCellsCache.Reverse();
                index = this.ArrangeMergedCells(index);

                index = ArrangeRows(finalSize, index, floatingGroupsToArrange);

                // The arranged size is at least the final size, or the measured desired size when
                // that is larger.
                return new Size(Math.Max(renderInfo.DesiredWidth, finalSize.Width), Math.Max(renderInfo.DesiredHeight, finalSize.Height));
            }

            private int ArrangeMergedCells(int index)
            {
                // When merged cells exist the running index jumps to 1000; either way one is added
                // on return.
                if (this.mergedCellsCache.IsNotEmpty())
                {
                    index = 1000;
                }

                foreach (IVirtualizedContainer container in this.mergedCellsCache)
                {
                    var child = container.Container;
                    // Merged cells are arranged at their stored location with their own desired
                    // size; their z-index was set when they were realized.
                    var arrangeRect = new Rect(container.ArrangeLocation.X, container.ArrangeLocation.Y,
                                               (container as UIElement).DesiredSize.Width, (container as UIElement).DesiredSize.Height);

                    child.Arrange(arrangeRect);
                }

                return index = index + 1;
            }

            private static int ArrangeRows(Size finalSize, int index, IList<IVirtualizedContainer> rowToArrange)
            {
                foreach (IVirtualizedContainer container in rowToArrange)
                {
                    UIElement child = container.Container;

                    // Each row is arranged at its stored location with a width of at least the
                    // final width, rounded up, and its own desired height.
                    Panel.SetZIndex(child, index++);
                    var arrangeRect = new Rect(container.ArrangeLocation.X, container.ArrangeLocation.Y,
                                               Math.Ceiling(Math.Max(finalSize.Width, child.DesiredSize.Width)), child.DesiredSize.Height);

                    child.Arrange(arrangeRect);
                }

                return index;
            }
            #endregion

            #region BringIndexIntoView

            public override void BringIndexIntoView(int index)
            {
                // No render info, or an index beyond its slots, means there is nothing to scroll
                // to.
                if (this.renderInfo == null || index >= this.renderInfo.Count)
                {
                    return;
                }

                // OffsetFromIndex gives the row's bottom; subtracting its height gives its top.
                double itemOffset = this.renderInfo.OffsetFromIndex(index);
                double rowHeight = this.renderInfo.ValueForIndex(index);
                itemOffset -= rowHeight;

                // A row at or below the view top that fits the viewport is scrolled so its bottom
                // meets the view bottom, unless it is already fully visible. Rows above the view,
                // or taller than it, are scrolled to their top. Example with 20 pixel rows, index
                // 10 spans 200..220 and the viewport is 150: offset 0 gives 220 - 150 = 70; offset
                // 100 returns without change; offset 250 gives 200.
                if (this.VerticalOffset <= itemOffset && rowHeight <= this.ViewportHeight)
                {
                    if (this.VerticalOffset + this.ViewportHeight > itemOffset)
                    {
                        if (this.VerticalOffset + this.ViewportHeight > itemOffset + rowHeight)
                        {
                            return;
                        }

                        itemOffset = itemOffset + rowHeight - this.ViewportHeight;
                    }
                    else if (this.VerticalOffset <= itemOffset)
                    {
                        itemOffset = itemOffset + rowHeight - this.ViewportHeight;
                    }
                }

                this.SetVerticalOffset(itemOffset);
            }
            #endregion

            public override void ClearBringIntoViewContainer()
            {
            }
            public override void SubscribeToGeneratorEvents()
            {
            }

            public override void UnsubscribeFromGeneratorEvents()
            {
            }

            public override void ReuseContainers()
            {
                // Hands all containers back to the generator; the next measure realizes the rows
                // again.
                this.ContainerGeneratorInternal.Release();
            }

            public override void UpdateGroupExpectedHeight(IGroup group)
            {
                // Flat layout keeps no per-group height estimate, so this call is not supported
                // here.
                throw new NotSupportedException();
            }

            public override void ClearGroupRows()
            {
            }

            public override void OnGroupExpandStateChanged(IGroup group, bool isExpanded)
            {
                // Row counts for the group are refreshed first, because the flattened Rows list
                // changes with the group's expand state.
                this.FlatGenerator.Rows.UpdateGroupToRowCountCache(group);

                // Finds the header row shown for the group; SingleOrDefault throws if more than
                // one header row matches.
                var groupHeaderRow = this.Children.OfType<GroupHeaderRow>().SingleOrDefault(ghr => ghr.Group == group);

                if (groupHeaderRow != null && groupHeaderRow.IsExpanded != isExpanded)
                {
                    // Handlers are suspended while the header's IsExpanded is synced, so setting
                    // it does not report the change back; the visual state is refreshed
                    // afterwards.
                    groupHeaderRow.SuspendHandlers();
                    groupHeaderRow.IsExpanded = isExpanded;
                    groupHeaderRow.ResumeHandlers();
                    groupHeaderRow.ChangeVisualState(false);
                }
            }
            #region Nested Helpers

            public override void CalculateMergedCells(bool shouldInvalidateMeasure)
            {
                // With merging off, every merged cell is removed and the cache emptied.
                if (this.ParentGrid.MergedCellsDirection == MergedCellsDirection.None)
                {
                    this.ClearMergedCells();
                    return;
                }

                // Merged cells are built only when the whole window is realized: non-new rows plus
                // sticky headers must equal indexRange + 1, so with indexRange 19 exactly 20 are
                // needed. When the cache is empty the check is skipped.
                if (this.containersToArrangeCache.Where(r => !(r is GridViewNewRow)).Count() + this.stickyGroupsCount != this.indexRange + 1 &&
                    this.containersToArrangeCache.Count != 0)
                {
                    return;
                }

                // The first data row supplies the cells panel used to read column positions.
                var gridViewRow = this.containersToArrangeCache.FirstOrDefault(c => c is GridViewRow) as GridViewRow;

                if (gridViewRow == null || this.renderInfo == null)
                {
                    this.ClearMergedCells();
                    return;
                }

                GridViewCellsPanel itemsPanel;

                if (gridViewRow.GetItemsPanel() is GridViewCellsPanel)
                {
                    itemsPanel = (GridViewCellsPanel)gridViewRow.GetItemsPanel();

                    // A row with zero width has not been laid out yet; RedrawMergedCells is set so
                    // HandleMergedCells rebuilds on a later measure.
                    if (gridViewRow.ActualWidth == 0.0)
                    {
                        this.ParentGrid.RedrawMergedCells = true;
                        return;
                    }

                    // Where the cells panel starts inside the row; merged cells are positioned and
                    // clipped relative to this value.
                    this.offset = itemsPanel.TransformToAncestor(gridViewRow).Transform(new Point(0, 0)).X;
                }
                else
                {
                    return;
                }


                var currentLeftMostIndex = itemsPanel.CurrentMeasureIndices.LeftMostIndex;
                var currentRightMostIndex = itemsPanel.CurrentMeasureIndices.RightMostIndex;

                // Cells are rebuilt when asked to invalidate, when the visible column range
                // changed, or whenever columns are frozen.
                bool mergedCellsShouldBeRedrawn = shouldInvalidateMeasure ||
                                                  ((currentLeftMostIndex != this.leftMostIndex
                                                  || currentRightMostIndex != this.rightMostIndex)
                                                  || this.ParentGrid.FrozenColumnCount > 0);

                /* use the computed values of the min and max indices because the access via ItemsPanel.CurrentMeasureIndices point to unrealized collection and this may result NullReference Exception */
                this.leftMostIndex = currentLeftMostIndex;
                this.rightMostIndex = currentRightMostIndex;

                double frozenOffset = 0;

                // frozenOffset is where the frozen area ends: cells panel start plus the bottom of
                // the last frozen column. Example: start 30 with two frozen columns of 100 gives
                // 30 + 200 = 230.
                if (this.ParentGrid.FrozenColumnCount > 0)
                {
                    frozenOffset = this.offset + this.ParentGrid.InternalColumns.IndexStorage.OffsetFromIndex(this.ParentGrid.FrozenColumnCount - 1);
                }

                var mergedCells = this.ManageMergedCellsCache(shouldInvalidateMeasure, mergedCellsShouldBeRedrawn).ToList();

                this.ParentGrid.MergedCells = mergedCells;

                // Current and edit state of merged cells is re-checked only when rebuilding with
                // invalidation.
                if (this.ParentGrid.CurrentMergedCellInfo != null)
                {
                    if (shouldInvalidateMeasure)
                    {
                        this.ManageCurrentEditState(mergedCells);
                    }
                }

                this.RealizeMergedCells(frozenOffset, mergedCells);

                // Refills the cache, which ManageMergedCellsCache emptied when it recalculated.
                foreach (var item in mergedCells)
                {
                    if (!this.mergedCellsCache.Contains(item))
                    {
                        this.mergedCellsCache.Add(item);
                    }
                }

                // This runs from measure through HandleMergedCells, so invalidating here queues
                // another measure pass that lays out the new cells.
                if (shouldInvalidateMeasure || mergedCellsShouldBeRedrawn)
                {
                    this.ParentGrid.RedrawMergedCells = false;

                    this.InvalidateMeasure();
                }
            }

            private void ManageCurrentEditState(IEnumerable<GridViewMergedCell> mergedCells)
            {
                // A merged cell covering the grid's current merged cell may take over current
                // status: it does if no current cell is set, if the current cell's column and row
                // lie inside it, or if the row container cannot be found (index -1). In that last
                // case syncing on current-cell changes is also switched off. A merged cell that
                // matches neither way loses IsCurrent and IsInEditMode.
                foreach (var cell in mergedCells)
                {
                    if (cell.CellInfo.IntersectWithCellInfo(this.ParentGrid.CurrentMergedCellInfo))
                    {
                        var oldCurrentCell = this.ParentGrid.CurrentCellInfo;

                        if (oldCurrentCell != null && oldCurrentCell.Column != null)
                        {
                            int index = oldCurrentCell.Column.DisplayIndex;
                            var container = this.ParentGrid.ItemContainerGenerator.ContainerFromItem(oldCurrentCell.Item);
                            int row = this.ParentGrid.ItemContainerGenerator.IndexFromContainer(container);

                            if (index != -1 && row != -1)
                            {
                                if (cell.CellInfo.IntersectWithCell(index, row))
                                {
                                    this.ParentGrid.CurrentMergedCellInfo = cell.CellInfo;
                                }
                                else
                                {
                                    cell.IsCurrent = false;
                                    cell.IsInEditMode = false;
                                }
                            }
                            else
                            {
                                this.ParentGrid.ShouldSetCurrentMergedCellOnCurrentCellChanged = false;
                                this.ParentGrid.CurrentMergedCellInfo = cell.CellInfo;
                            }
                        }
                        else
                        {
                            this.ParentGrid.CurrentMergedCellInfo = cell.CellInfo;
                        }
                    }
                    else
                    {
                        cell.IsCurrent = false;
                        cell.IsInEditMode = false;
                    }
                }
            }

            private void ClearMergedCells()
            {
                // Removal goes through the grid's top-level panel children, while recalculation
                // removes through the render info's panel.
                foreach (GridViewMergedCell cell in this.mergedCellsCache)
                {
                    this.ParentGrid.VirtualizingPanel.InternalChildren.Remove(cell);
                }

                this.mergedCellsCache.Clear();
            }

            private IEnumerable<GridViewMergedCell> ManageMergedCellsCache(bool shouldInvalidateMeasure, bool shouldRecalculate)
            {
                IEnumerable<GridViewMergedCell> mergedCells = null;

                // On recalculation, cells that are not in the new set are removed from the panel
                // and the cache is cleared for the caller to refill; otherwise the cached cells
                // are reused as they are.
                if (shouldInvalidateMeasure || shouldRecalculate)
                {
                    mergedCells = this.MergedCellsManager.CalculateMergedCells(this.containersToArrangeCache, this.ParentGrid.MergedCellsDirection);

                    var mergedStrips = mergedCells;
                    var cellsToRemove = this.mergedCellsCache.Except(mergedStrips).ToList();

                    foreach (var cell in cellsToRemove)
                    {
                        this.renderInfo.Panel.InternalChildren.Remove(cell);
                    }

                    this.mergedCellsCache.Clear();
                }
                else
                {
                    mergedCells = this.mergedCellsCache;
                }

                return mergedCells;
            }

            private void RealizeMergedCells(double frozenOffset, IEnumerable<GridViewMergedCell> mergedCells)
            {
                // Each merged cell is sized to the columns and rows it spans and placed at the
                // bottom of the preceding column and row. Example: HorizontalStart 2, Width 2 with
                // columns of 100, 80, 60 and 90 gives width 150 and X = offset + 180.
                // VerticalStart 5, Height 3 with 20 pixel rows gives height 60 and Y = 100.
                foreach (GridViewMergedCell cell in mergedCells)
                {
                    if (!this.renderInfo.Panel.InternalChildren.Contains(cell))
                    {
                        cell.ParentDataControl = this.ParentGrid;
                        this.renderInfo.Panel.InternalChildren.Add(cell);
                    }

                    double yOffset = 0;
                    double xOffset = 0;

                    for (int i = 0; i < cell.CellInfo.Width; i++)
                    {
                        xOffset += this.ParentGrid.InternalColumns.IndexStorage.ValueForIndex(cell.CellInfo.HorizontalStart + i);
                    }

                    for (int i = 0; i < cell.CellInfo.Height; i++)
                    {
                        yOffset += this.renderInfo.ValueForIndex(cell.CellInfo.VerticalStart + i);
                    }

                    double horizontalOffset = this.offset + (cell.CellInfo.HorizontalStart == 0 ? 0 : this.ParentGrid.InternalColumns.IndexStorage.OffsetFromIndex(cell.CellInfo.HorizontalStart - 1));

                    double verticalOffset = cell.CellInfo.VerticalStart == 0 ? 0 : this.renderInfo.OffsetFromIndex(cell.CellInfo.VerticalStart - 1);

                    this.ParentGrid.ApplyMergedCellStyle(cell);

                    cell.Height = yOffset;
                    cell.Width = xOffset;
                    cell.Measure(new Size(xOffset, yOffset));

                    this.AddLeftClipping(frozenOffset, cell, xOffset, horizontalOffset);

                    this.CalculateArrangeLocation(cell, horizontalOffset, verticalOffset);
                    // Fixed z-index 1000 keeps merged cells above rows, which get lower indices by
                    // their position in arrange.
                    Panel.SetZIndex(cell, 1000);
                }
            }

            private void CalculateArrangeLocation(GridViewMergedCell cell, double horizontalOffset, double verticalOffset)
            {
                // A cell starting in a frozen column does not move horizontally; every cell moves
                // up by the vertical offset.
                if (this.ParentGrid.InternalColumns[cell.CellInfo.HorizontalStart].IsFrozen)
                {
                    ((IVirtualizedContainer)cell).ArrangeLocation = new Point(horizontalOffset, verticalOffset - this.VerticalOffset);
                }
                else
                {
                    ((IVirtualizedContainer)cell).ArrangeLocation = new Point(horizontalOffset - this.HorizontalOffset, verticalOffset - this.VerticalOffset);
                }
            }

            private void AddLeftClipping(double frozenOffset, GridViewMergedCell cell, double horizontalSize, double horizontalOffset)
            {
                // Without frozen columns the clip only hides the part left of the cells panel;
                // with frozen columns the frozen area is considered.
                if (this.ParentGrid.FrozenColumnCount == 0)
                {
                    this.AddStandardLeftClipping(cell, horizontalOffset);
                    return;
                }

                this.AddFrozenColumnLeftClipping(frozenOffset, cell, horizontalSize, horizontalOffset);
            }

            private void AddFrozenColumnLeftClipping(double frozenOffset, GridViewMergedCell cell, double horizontalSize, double horizontalOffset)
            {

                //// Frozen column don't need any left clipping
                if (this.ParentGrid.InternalColumns[cell.CellInfo.HorizontalStart].IsFrozen ||
                    horizontalOffset - this.HorizontalOffset > frozenOffset)
                {
                    cell.Clip = null;
                    return;
                }

                double verticalSize = cell.Height;
                cell.Clip = new RectangleGeometry(new Rect(new Point(this.HorizontalOffset % horizontalSize, 0), new Size(100, Math.Max(0, verticalSize))));
            }

            private void AddStandardLeftClipping(GridViewMergedCell cell, double horizontalOffset)
            {
                // Clips the part of a scrolled cell that would show left of the cells panel.
                // Example: cells panel at 30, cell at 130 and horizontal offset 120 put the cell
                // at screen x 10. The clip starts 120 - 100 = 20 pixels into the cell and is cell
                // width plus 10 wide. A cell in the first column gets 3 extra pixels when users
                // can freeze columns.
                if (horizontalOffset - this.HorizontalOffset < this.offset)
                {
                    double horizontalSize = cell.Width + (horizontalOffset - this.HorizontalOffset);
                    var verticalSize = cell.Height;
                    var leftPadding = 0d;

                    if (cell.CellInfo.HorizontalStart == 0 && this.ParentGrid.CanUserFreezeColumns)
                    {
                        leftPadding = 3;
                    }
                    
                    cell.Clip = new RectangleGeometry(new Rect(new Point(leftPadding + this.HorizontalOffset - (horizontalOffset - this.offset), 0), new Size(Math.Max(0,  horizontalSize), Math.Max(0, verticalSize))));
                }
                else
                {
                    cell.Clip = null;
                }
            }

            private void RefreshGroupFooterRowStyle(GridViewGroupFooterRow groupFooterRow)
            {
                var currentStyle = groupFooterRow.Style;

                // An explicit footer style always wins and is reassigned; otherwise the selector's
                // style is applied when it differs; with neither, the current style stays.
                if (this.ParentGrid.GroupFooterRowStyle != null)
                {
                    groupFooterRow.Style = this.ParentGrid.GroupFooterRowStyle;
                }
                else if (this.ParentGrid.GroupFooterRowStyleSelector != null)
                {
                    var newStyle = this.ParentGrid.GroupFooterRowStyleSelector.SelectStyle(groupFooterRow.Group, groupFooterRow);

                    if (newStyle != currentStyle)
                    {
                        groupFooterRow.Style = newStyle;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Virtualizes the items of one items control, either the grid itself or a group row,
        /// through the grid's item container generator. realizedChildren keeps the live containers
        /// in item order. InternalChildren can also hold containers that were collapsed and flagged
        /// as cached for reuse. A per-item index storage holds measured or estimated heights, with
        /// groups estimated from their item counts. Panels nested inside group rows do not scroll
        /// themselves; they measure against the viewport handed down through the MeasureData
        /// attached property.
        /// </summary>
        private class NestedLayoutStrategy : LayoutStrategyBase
        {
            /// <summary>
            /// Containers generated in the current measure, forward and backward; the next
            /// measure's cache window uses it before it is reset.
            /// </summary>
            private int visibleCount;
            /// <summary>
            /// First item index of the cache window; it only moves when the visible range leaves
            /// the window.
            /// </summary>
            private int cacheStart;
            /// <summary>
            /// Position in the realized list of the first container generated this pass; also used
            /// by arrange to skip earlier containers at the deepest grouping level.
            /// </summary>
            private int firstVisibleChildIndex;
            private int beforeTrail;

            private bool isVirtualizing;
            /// <summary>
            /// Live containers in item order; null when not virtualizing, in which case
            /// RealizedChildren falls back to InternalChildren.
            /// </summary>
            private List<UIElement> realizedChildren;
            /// <summary>
            /// Container waiting to be shown by BringIndexIntoView; kept out of cleanup and retried
            /// after each arrange.
            /// </summary>
            private FrameworkElement bringIntoViewElement;
            private int bringIntoViewAttempts;

            private IRenderInfo indexStorage;

            public NestedLayoutStrategy(GridViewVirtualizingPanel owner, ScrollData scrollData)
                : base(owner, scrollData)
            {
            }

            public override IRenderInfo IndexStorage
            {
                get
                {
                    // Reading the property builds the storage, so callers never see null here.
                    if (this.indexStorage == null)
                    {
                        this.EnsureIndexStorage();
                    }

                    return this.indexStorage;
                }
            }

            public override void InvalidateIndexStorage()
            {
                this.indexStorage = null;
            }
            /// <summary>
            /// Nested storage is updated row by row during measure and on generator changes, so
            /// there is nothing to resize here.
            /// </summary>
            public override void UpdateIndexStorage()
            {
            }

            public override Size MeasureOverride(Size constraint)
            {
                // Calls GetEnumerator on the grid's Items only for its effect on the collection;
                // the enumerator is discarded.
                this.EnsureItems();

                // While the collection view is loading nothing is realized: the panel asks for no
                // space under an unbounded constraint, otherwise for exactly the constraint.
                if (this.ParentGrid != null && this.ParentGrid.Items.CollectionView != null && this.ParentGrid.Items.CollectionView.IsLoading)
                {
                    if (double.IsInfinity(constraint.Height) || double.IsInfinity(constraint.Width))
                    {
                        return new Size(0, 0);
                    }
                    return constraint;
                }

                // Kept so BringIndexIntoView can build measure data for a container that has none.
                this.AvailableSize = constraint;
                Size stackDesiredSize = new Size();
                this.EnsureIndexStorage();
                double remainingSlotHeight;

                Size childConstraint = constraint;
                int firstItemIndex;
                double firstItemOffset;
                double remaining = 0;
                int firstViewportIndex = -1;
                double offsetBefore;
                Rect visibleViewport = Rect.Empty;

                var itemsHost = this.ItemsControl;

                // Present when an outer panel measured this panel's items host as one of its
                // children.
                MeasureData measure = GetMeasureData(itemsHost);
                var countItems = BaseItemsControl.GetEffectiveItems(itemsHost).Count;
                // Virtualization needs the IsVirtualizing attached property on the host and either
                // a scroll owner or a viewport passed down from an outer panel.
                this.SetVirtualizationState(itemsHost, measure != null && measure.HasViewport);

                var realized = this.RealizedChildren;
                IItemContainerGenerator generator = this.GridViewItemContainerGenerator;

                Size viewportSize;
                Point viewportLocation;

                // When scrolling, the viewport is the scroll offset plus the constraint size.
                if (this.IsScrolling)
                {
                    if (measure != null && measure.HasViewport &&
                        (double.IsInfinity(constraint.Width) || double.IsInfinity(constraint.Height)))
                    {
                        viewportSize = new Size(measure.Viewport.Width, measure.Viewport.Height);
                        viewportLocation = new Point(this.ScrollData.Offset.X, this.ScrollData.Offset.Y);
                        visibleViewport = new Rect(viewportLocation, viewportSize);
                        measure = new MeasureData(viewportSize, visibleViewport);
                    }
                    else
                    {
                        visibleViewport = new Rect(this.ScrollData.Offset.X, this.ScrollData.Offset.Y, constraint.Width, constraint.Height);
                        measure = new MeasureData(constraint, visibleViewport);
                    }

                    measure = this.AddFocusTrail(measure);
                }
                else
                {
                    // Inside an outer panel, the handed-down viewport is used, or the whole
                    // available size at the origin if none was given, and then moved up by the
                    // header estimate.
                    if (measure == null)
                    {
                        measure = new MeasureData(this.AvailableSize, new Rect(new Point(), this.AvailableSize));
                    }

                    measure = this.AdjustViewportOffset(measure, itemsHost as IProvideStackingSize);
                }

                // Children are measured with unlimited height, and with unlimited width only when
                // horizontal scrolling is allowed.
                childConstraint.Height = double.PositiveInfinity;
                if (this.IsScrolling && this.CanHorizontallyScroll)
                {
                    childConstraint.Width = double.PositiveInfinity;
                }

                remainingSlotHeight = measure.AvailableSize.Height;
                // First item whose slot covers the viewport top, together with the bottom of the
                // item before it.
                firstItemIndex = this.ComputeIndexOfFirstVisibleItem(measure, itemsHost, out firstItemOffset);

                // Starts the desired height at the bottom of the items before the first visible
                // one. Example: first index 5 with 20 pixel items gives 100. The same value is
                // kept in remaining to measure the height added by this pass.
                stackDesiredSize = this.ExtendDesiredSize(countItems, stackDesiredSize, firstItemIndex, true);
                remaining = stackDesiredSize.Height;

                if (this.IsVirtualizing)
                {
                    // Cleanup runs before generation and uses the window from the previous pass's
                    // visibleCount, which is reset below.
                    this.CleanupContainers(firstItemIndex, itemsHost);
                }

                var groupRow = itemsHost as GridViewGroupRow;
                // A collapsed group row realizes nothing and reports zero size, after its old
                // containers were cleaned up.
                if (groupRow != null && !groupRow.IsExpanded)
                {
                    return new Size();
                }

                // Without virtualization generation starts at item 0, so every item is realized.
                var firstViewportIndexPosition = this.IndexToGeneratorPositionForStart(this.IsVirtualizing ? firstItemIndex : 0, out this.firstVisibleChildIndex);

                var childIndex = this.firstVisibleChildIndex;

                this.visibleCount = 0;

                if (countItems > 0)
                {
                    using (generator.StartAt(firstViewportIndexPosition, GeneratorDirection.Forward, true))
                    {
                        for (int itemIndex = this.IsVirtualizing ? firstItemIndex : 0;
                            itemIndex < countItems;
                            itemIndex++)
                        {
                            UIElement child = this.GenerateNextChild(generator, childIndex);

                            if (child == null)
                            {
                                // we're out of children, so break out of the loop
                                break;
                            }

                            childIndex++;

                            this.visibleCount++;

                            // Each child sees the viewport shifted up by the height already
                            // stacked. Example: viewport Y 300 with 250 pixels stacked gives the
                            // child Y 50.
                            MeasureData childMeasure = CreateChildMeasureData(measure, childConstraint, stackDesiredSize);
                            GridViewVirtualizingPanel.SetMeasureData(child, childMeasure);

                            var measuredSize = this.MeasureChild(child, childConstraint, itemIndex);

                            stackDesiredSize.Width = Math.Max(stackDesiredSize.Width, measuredSize.Width);
                            stackDesiredSize.Height += measuredSize.Height;

                            offsetBefore = measuredSize.Height;
                            // firstViewportIndex becomes the item at which the heights measured
                            // from the first visible item use up the available height.
                            if (this.IsScrolling)
                            {
                                if (firstViewportIndex == -1 && itemIndex >= firstItemIndex)
                                {
                                    remainingSlotHeight -= offsetBefore;
                                    if (DoubleUtil.LessThanOrClose(remainingSlotHeight, 0))
                                    {
                                        firstViewportIndex = itemIndex;
                                    }
                                }
                            }

                            //// Enough Items were added to the element
                            if (this.IsVirtualizing && itemIndex >= firstItemIndex)
                            {
                                ////these are actually guards against being told to measure more than is necessary to fill the layoutslot.

                                var viewportHeight = measure.Viewport.Height;
                                // parsedHeight is how far the content generated this pass reaches
                                // below the viewport top. Example: remaining and firstItemOffset
                                // 100, viewport Y 110 and 340 stacked: 240 + 100 - 110 = 230. With
                                // a line step of 25 and a 200 pixel viewport, generation stops
                                // because 230 > 225.
                                var parsedHeight = stackDesiredSize.Height - remaining + firstItemOffset - measure.Viewport.Y;

                                if (parsedHeight > (viewportHeight + this.ScrollLineDelta))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                var lastViewport = firstItemIndex;
                var constraintHeight = 0.0;

                // Under an unbounded constraint, the height to fill is taken from the group row's
                // desired height minus its position in the grid, or from the grid's top-level
                // viewport.
                if (double.IsInfinity(constraint.Height))
                {
                    if (groupRow != null)
                    {
                        constraintHeight = groupRow.DesiredSize.Height - this.ParentGrid.TransformToVisualSafe(groupRow).Transform(new Point(0, 0)).Y;
                    }
                    else
                    {
                        constraintHeight = this.ParentGrid.VirtualizingPanel.ViewportHeight;
                    }
                }

                // If forward generation left part of the viewport empty, earlier items are
                // realized until it is filled.
                if (!this.ElementsFillTheViewPort(firstItemIndex, firstViewportIndex, countItems, constraintHeight) && this.IsVirtualizing)
                {
                    lastViewport = this.ExtendBackwards(firstItemIndex, firstViewportIndex, countItems, constraintHeight, ref stackDesiredSize, measure, childConstraint, generator);
                }

                // After generation the desired height becomes the bottom of the last item in the
                // storage, so the extent covers every item, measured or estimated.
                var firstViewport = Math.Min(countItems, lastViewport + this.visibleCount);

                stackDesiredSize = this.ExtendDesiredSize(countItems, stackDesiredSize, firstViewport, false);

                if (this.IsScrolling)
                {
                    var specialRowsMaxWidth = this.GetSpecialRowsMaxWidth();

                    stackDesiredSize.Width = Math.Max(stackDesiredSize.Width, specialRowsMaxWidth);

                    var offset = new Vector(visibleViewport.X, visibleViewport.Y);
                    // Scroll data uses the visible viewport's size and origin together with the
                    // full stacked size as extent.
                    this.SetAndVerifyScrollingData(new Size(visibleViewport.Width, visibleViewport.Height), stackDesiredSize, offset);
                }

                //// Recycle containers
                if (this.IsVirtualizing)
                {
                    // Rows that are in the visual children but no longer realized are removed
                    // after generation.
                    this.DisconnectRecycledContainers();
                }

                // Asks the framework's command manager to re-query CanExecute, since realized rows
                // changed.
                CommandManager.InvalidateRequerySuggested();

                return stackDesiredSize;
            }

            private int ExtendBackwards(int firstItemIndex, int firstViewportIndex, int countItems, double constraintHeight, ref Size stackDesiredSize, MeasureData measure, Size childConstraint, IItemContainerGenerator generator)
            {
                int firstRealizedIndex = firstItemIndex;
                // Generation runs backward from the item before the first visible one, and each
                // child is inserted at the front of the realized list. The call also rewrites
                // firstVisibleChildIndex.
                var backwardsPosition = this.IndexToGeneratorPositionForStart(firstItemIndex - 1, out this.firstVisibleChildIndex);

                using (generator.StartAt(backwardsPosition, GeneratorDirection.Backward, false))
                {
                    for (int start = firstItemIndex - 1; start >= 0; --start)
                    {
                        var child = this.GenerateNextChild(generator, 0);

                        if (child == null)
                        {
                            break;
                        }

                        firstRealizedIndex = start;

                        this.visibleCount++;

                        MeasureData childMeasure = CreateChildMeasureData(measure, childConstraint, stackDesiredSize);
                        GridViewVirtualizingPanel.SetMeasureData(child, childMeasure);

                        var measuredSize = this.MeasureChild(child, childConstraint, start);

                        stackDesiredSize.Width = Math.Max(stackDesiredSize.Width, measuredSize.Width);
                        stackDesiredSize.Height += measuredSize.Height;

                        // Stops as soon as the items from this one onward fill the viewport; the
                        // lowest realized index is returned.
                        if (this.ElementsFillTheViewPort(start + 1, firstViewportIndex, countItems, constraintHeight))
                        {
                            break;
                        }
                    }
                }

                return firstRealizedIndex;
            }

            /// <summary>
            /// Arrange content.
            /// </summary>
            /// <param name="finalSize">The final size.</param>
            /// <returns>Size.</returns>
            public override Size ArrangeOverride(Size finalSize)
            {
                // When scrolling, the layout rectangle is shifted by minus the computed offset, so
                // content above the viewport ends up at negative coordinates.
                Rect layoutInfo = new Rect(new Point(), finalSize);

                if (this.IsScrolling)
                {
                    double verticalOffset = this.ScrollData.ComputedOffset.Y;
                    layoutInfo.X = -1 * this.ScrollData.ComputedOffset.X;
                    layoutInfo.Y = -verticalOffset;
                }

                double stackDesiredSizeHeight = 0.0;
                BaseItemsControl itemsControl = null;
                bool modelArrangeNeeded = true;

                IList childrenCollection;
               
                // With virtualization, children are placed from the item offsets in the index
                // storage; without it, all children are stacked one after another.
                if (this.IsVirtualizing)
                {
                    itemsControl = this.ItemsControl;
                    childrenCollection = BaseItemsControl.GetEffectiveItems(itemsControl);
                    modelArrangeNeeded = false;
                }
                else
                {
                    childrenCollection = this.RealizedChildren;
                }

                //// Arrange child items
                //// -----------------------

                int childrenCount = childrenCollection.Count;
                int prevIndex = -1;
                double itemsControlOffset = 0;
                int realizedChildrenCount = this.RealizedChildren.Count;

                #region Model
                if (modelArrangeNeeded)
                {
                    for (int i = 0; i < childrenCount; i++)
                    {
                        UIElement child = null;

                        child = (UIElement)childrenCollection[i];

                        var childDesiredSize = child.DesiredSize;
                        var childHeight = childDesiredSize.Height;

                        // Each child goes directly under the previous one and is at least as wide
                        // as the final size.
                        layoutInfo.Y += stackDesiredSizeHeight;
                        stackDesiredSizeHeight = childHeight;

                        layoutInfo.Height = stackDesiredSizeHeight;
                        layoutInfo.Width = Math.Max(finalSize.Width, childDesiredSize.Width);

                        if (child != null)
                        {
                            child.Arrange(layoutInfo);
                        }
                    }
                }
                #endregion

                #region VirtualModel
                else
                {
                    var verticalOffset = this.ScrollData.ComputedOffset;
                    // itemsControlOffset tracks the bottom of the last arranged child, starting at
                    // minus the vertical offset.
                    itemsControlOffset = -verticalOffset.Y;

                    int firstItemIndex = 0;

                    // At the deepest grouping level (generator level equal to the number of group
                    // descriptors), arrange starts at the first container generated this pass.
                    if (this.ParentGrid != null && this.ParentGrid.IsGrouping && this.GridViewItemContainerGenerator.Level == itemsControl.Items.GroupDescriptors.Count)
                    {
                        firstItemIndex = this.firstVisibleChildIndex;
                    }

                    double arrangeOffset;
                    for (int i = firstItemIndex; i < realizedChildrenCount; i++)
                    {
                        UIElement child = this.RealizedChildren[i] as UIElement;
                        var childDesiredSize = child.DesiredSize;

                        int itemIndex = this.GridViewItemContainerGenerator.IndexFromContainer(child);

                        // A child whose item directly follows the previous one is placed right
                        // under it; after a gap the position comes from the storage: the previous
                        // item's bottom minus the offset, floored. Example: item 7 after a gap
                        // with OffsetFromIndex(6) 140 and offset 100 is placed at 40. Item 0
                        // counts as following the starting prevIndex of -1.
                        if (prevIndex == itemIndex - 1)
                        {
                            arrangeOffset = itemsControlOffset;
                        }
                        else
                        {
                            arrangeOffset = Math.Floor(this.IndexStorage.OffsetFromIndex(itemIndex - 1) - this.ScrollData.ComputedOffset.Y);
                        }

                        // Width and height are rounded up so fractional sizes do not leave gaps
                        // between rows.
                        layoutInfo.Width = Math.Ceiling(Math.Max(finalSize.Width, childDesiredSize.Width));
                        layoutInfo.Y = arrangeOffset;

                        layoutInfo.Height = Math.Ceiling(childDesiredSize.Height);

                        var gridViewRow = child as GridViewRow;

                        // Alternation is refreshed at arrange time because recycled rows may now
                        // sit at a different index.
                        if (this.ParentGrid.AlternationCount > 0 && gridViewRow != null && gridViewRow.Item != null)
                        {
                            RefreshAlternation(this.ParentGrid, gridViewRow, gridViewRow.Item);
                        }

                        child.Arrange(layoutInfo);

                        prevIndex = itemIndex;

                        // After a child with height, the next one starts below it; a zero-height
                        // child, such as a collapsed cached one, still advances by its stored slot
                        // height.
                        if (layoutInfo.Height > 0)
                        {
                            itemsControlOffset = arrangeOffset + layoutInfo.Height;
                        }
                        else if (itemIndex > 0)
                        {
                            itemsControlOffset += this.IndexStorage.OffsetFromIndex(itemIndex) - this.IndexStorage.OffsetFromIndex(itemIndex - 1);
                        }
                        else if (itemIndex == 0)
                        {
                            itemsControlOffset += this.IndexStorage.OffsetFromIndex(itemIndex);
                        }
                    }
                }
                #endregion

                // Arrange is where a pending bring-into-view request is checked and, if needed,
                // rescheduled.
                this.ProcessBringIntoViewElement();

                return finalSize;
            }

            public override void CalculateMergedCells(bool shouldInvalidateMeasure)
            {
                // Merged cells exist only in flat layout.
                throw new NotSupportedException();
            }

            public override void SubscribeToGeneratorEvents()
            {
                if (this.GridViewItemContainerGenerator != null)
                {
                    // Subscribes the dispatch wrapper, so changes from other threads are handled
                    // on the UI thread.
                    this.GridViewItemContainerGenerator.ItemsChanged += this.OnGeneratorItemsChangedDispatch;
                }
            }

            public override void UnsubscribeFromGeneratorEvents()
            {
                if (this.GridViewItemContainerGenerator != null)
                {
                    this.GridViewItemContainerGenerator.ItemsChanged -= this.OnGeneratorItemsChangedDispatch;
                }
            }

            public override void ReuseContainers()
            {
                // Containers are reinitialized, the child lists cleared and any leftovers flagged
                // as cached. The storage is then rebuilt at once and measure requested.
                this.GridViewItemContainerGenerator.ReInitializeContainers();
                this.ClearChildren();
                this.MaskChildrenAsCached();
                this.ClearIndexStorage();
                this.InvalidateMeasure();
            }

            public override void UpdateGroupExpectedHeight(IGroup group)
            {
                // Without an items control there is no item list to find the group in.
                if (this.ItemsControl == null)
                {
                    return;
                }

                double expected = this.GetGroupExpectedHeight(group);
                IList effectiveItems = BaseItemsControl.GetEffectiveItems(this.ItemsControl);

                if (effectiveItems != null)
                {
                    int parentGridSpecificItemIndex = effectiveItems.IndexOf(group);

                    // The estimate is written only for indices inside the storage; the condition
                    // leaves out the last index.
                    if (parentGridSpecificItemIndex > -1 && parentGridSpecificItemIndex < this.IndexStorage.Count - 1)
                    {
                        this.IndexStorage.Update(parentGridSpecificItemIndex, expected);
                    }
                }
            }

            public override void BringIndexIntoView(int index)
            {
                // Unlike the flat strategy, an out-of-range index throws
                // ArgumentOutOfRangeException.
                if (index < 0 || index >= this.ItemCount)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                IItemContainerGenerator generator = this.GridViewItemContainerGenerator;
                int childIndex;
                GeneratorPosition position = this.IndexToGeneratorPositionForStart(index, out childIndex);

                bool fromGenerator;

                using (generator.StartAt(position, GeneratorDirection.Forward, true))
                {
                    var child = generator.GenerateNext(out fromGenerator) as UIElement;

                    if (child is GridViewGroupRow)
                    {
                        // Group rows are marked so CleanupContainers does not recycle them while
                        // being brought into view.
                        MarkDecorator.SetMarked(child, true);
                    }

                    MeasureData measure = GetMeasureData(child);

                    // A container without measure data gets the panel's own, or one built from the
                    // current offsets and viewport, so it can be measured on its own.
                    if (measure == null)
                    {
                        var ownerMeasure = GetMeasureData(this.Owner);
                        var viewport = new Rect(this.HorizontalOffset, this.VerticalOffset, this.ViewportWidth, this.ViewportHeight);

                        measure = ownerMeasure != null ? ownerMeasure : new MeasureData(AvailableSize, viewport);
                        SetMeasureData(child, measure);
                    }

                    if (child != null)
                    {
                        var fch = child as FrameworkElement;

                        // A container outside the viewport is uncached, inserted, measured if it
                        // has never been, asked to bring itself into view and remembered. Arrange
                        // then retries until it is visible.
                        if (!this.IsInViewport(child))
                        {
                            bool isCached = GetIsCached(child);
                            if (isCached)
                            {
                                child.Visibility = Visibility.Visible;
                                child.InvalidateMeasure();
                                SetIsCached(child, false);
                            }

                            this.AddContainerFromGenerator(childIndex, child, fromGenerator);

                            if (fch != null)
                            {
                                if (DoubleUtil.AreClose(fch.DesiredSize.Height, 0))
                                {
                                    fch.Measure(new Size(this.ViewportWidth, this.ViewportHeight));
                                }

                                fch.BringIntoView(new Rect(this.HorizontalOffset, 0, fch.DesiredSize.Width, fch.DesiredSize.Height));
                                this.bringIntoViewElement = fch;
                                this.bringIntoViewAttempts = 0;
                            }
                        }
                        else
                        {
                            this.bringIntoViewElement = fch;
                            this.bringIntoViewAttempts = 0;

                            // A container already in view completes at once, which raises
                            // ElementBroughtIntoView.
                            this.ProcessBringIntoViewElement();
                        }
                    }
                }
            }

            public override void ClearBringIntoViewContainer()
            {
                this.bringIntoViewElement = null;
            }

            public override void ClearGroupRows()
            {
                // Each group row's own storage and its inner panel's pending request are cleared.
                foreach (GridViewGroupRow row in this.Children.OfType<GridViewGroupRow>())
                {
                    row.InvalidateIndexStorage();
                    GridViewVirtualizingPanel virtualizingPanel = row.VirtualizingPanel;

                    if (virtualizingPanel != null)
                    {
                        virtualizingPanel.ClearBringIntoViewContainer();
                    }
                }
            }
            #region Nested Helpers

            protected override bool IsScrolling
            {
                get
                {
                    // Panels inside group rows have measure data from their parent and never act
                    // as scroll owner panels, even when a scroll owner is set.
                    return this.ScrollData != null && 
                        this.ScrollData.ScrollOwner != null && 
                        GetMeasureData(this.ItemsControl) == null;
                }
            }

            private Size AvailableSize { get; set; }

            private bool ShouldVirtualizeExpandedRows
            {
                get { return this.Owner.ShouldVirtualizeExpandedRows; }
            }

            private Dispatcher Dispatcher
            {
                get { return this.Owner.Dispatcher; }
            }

            private Size DesiredSize
            {
                get { return this.Owner.DesiredSize; }
            }

            /// <summary>
            /// Reads the effective item list each time, so the count follows the current
            /// collection.
            /// </summary>
            private int ItemCount
            {
                get { return BaseItemsControl.GetEffectiveItems(this.ItemsControl).Count; }
            }

            private bool IsInViewport(DependencyObject element)
            {
                return this.Owner.IsInViewport(element);
            }

            private void OnCleanUpVirtualizedItem(CleanUpVirtualizedItemEventArgs e)
            {
                this.Owner.OnCleanUpVirtualizedItem(e);
            }

            private void RemoveInternalChildRange(int index, int range)
            {
                // Removes backward from the end of the range. Example: index 2 with range 3
                // removes positions 4, 3 and 2.
                int endIndex = index + range;

                while (endIndex > index && endIndex > 0)
                {
                    this.InternalChildren.RemoveAt(--endIndex);
                }
            }

            private void ClearIndexStorage()
            {
                // Unlike InvalidateIndexStorage, the storage is rebuilt immediately.
                this.indexStorage = null;
                this.EnsureIndexStorage();
            }

            private void EnsureItems()
            {
                if (this.ParentGrid != null && this.ParentGrid.Items != null)
                {
                    this.ParentGrid.Items.GetEnumerator();
                }
            }

            private void EnsureIndexStorage()
            {
                if (this.indexStorage != null)
                {
                    return;
                }

                BaseItemsControl itemsControl = this.ItemsControl;

                if (itemsControl != null)
                {
                    IList effectiveItems = BaseItemsControl.GetEffectiveItems(itemsControl);
                    int count = effectiveItems.Count;

                    // Each item starts at ScrollLineDelta; when grouping, each group is then given
                    // its expected height.
                    this.indexStorage = new Telerik.Windows.Controls.IndexStorage(count, this.ScrollLineDelta);

                    if (itemsControl.IsGrouping)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            IGroup group = effectiveItems[i] as IGroup;
                            double expected = this.GetGroupExpectedHeight(group);
                            this.IndexStorage.Update(i, expected);
                        }
                    }
                }
                else
                {
                    this.indexStorage = new Telerik.Windows.Controls.IndexStorage(this.ItemCount, this.ScrollLineDelta);
                }
            }

            private void SetVirtualizationState(BaseItemsControl itemsControl, bool hasMeasureData)
            {
                // Turning virtualization off also drops the realized list through the property
                // setter.
                this.IsVirtualizing = itemsControl != null
                    && GetIsVirtualizing(itemsControl)
                    && (this.IsScrolling || hasMeasureData);
            }

            private double GetGroupExpectedHeight(IGroup group)
            {
                // Estimate from the line step. Example with 25: a collapsed group is 25; an
                // expanded group with 10 items is 25 + 250 = 275; an expanded group with two
                // expanded subgroups of 4 items is 25 + 2 × 125 = 275. A null group is 25.
                if (this.ParentGrid != null && group != null)
                {
                    bool isExpanded = this.ParentGrid.IsGroupExpanded(group);

                    if (isExpanded)
                    {
                        if (group.HasSubgroups)
                        {
                            return this.ScrollLineDelta + group.Subgroups.Sum(g => this.GetGroupExpectedHeight(g));
                        }

                        return this.ScrollLineDelta + group.ItemCount * this.ScrollLineDelta;
                    }
                }

                return this.ScrollLineDelta;
            }

            private MeasureData AddFocusTrail(MeasureData measureData)
            {
                double viewport = this.ViewportHeight;
                Rect providedSize = measureData.Viewport;

                if (DoubleUtil.AreClose(0.0, viewport) && measureData.HasViewport)
                {
                    viewport = measureData.Viewport.Height;
                }

                measureData.Viewport = providedSize;
                return measureData;
            }

            private MeasureData AdjustViewportOffset(MeasureData givenMeasureData, IProvideStackingSize stackingSize)
            {
                Rect provided;
                MeasureData newMeasureData = null;

                // Moves the viewport top up by the header height so realization starts slightly
                // early. A non-positive or NaN header size falls back to the container estimate,
                // and a host without the interface uses the line step. Example: viewport Y 200
                // with a 30 pixel header gives 170.
                double itemOffset = this.ScrollLineDelta;

                if (givenMeasureData != null)
                {
                    provided = givenMeasureData.Viewport;

                    if (stackingSize != null)
                    {
                        // estimate height of the header(s) of the children controls.
                        itemOffset = stackingSize.HeaderSize();

                        if (itemOffset <= 0 || DoubleUtil.IsNaN(itemOffset))
                        {
                            itemOffset = this.ContainerStackingSizeEstimate(stackingSize);
                        }
                    }

                    //// adjust the viewport (virtualization layers start earlier), this maintains scroll
                    //// position when the provided-visible area coordinates are given unchanged.
                    provided.Y -= itemOffset;

                    newMeasureData = new MeasureData(givenMeasureData.AvailableSize, provided);
                }

                return newMeasureData;
            }

            private int ComputeIndexOfFirstVisibleItem(MeasureData measureData, BaseItemsControl itemsControl, out double firstItemOffset)
            {
                // The index comes from the storage offset at the viewport top; a negative result
                // becomes 0, and firstItemOffset is the bottom of the preceding item, or 0 for the
                // first item.
                firstItemOffset = 0;

                if (itemsControl != null)
                {
                    double viewportStart = measureData.Viewport.Y;
                    int firstItemIndex = this.IndexStorage.IndexFromOffset(viewportStart);

                    if (firstItemIndex > 0)
                    {
                        firstItemOffset = this.IndexStorage.OffsetFromIndex(firstItemIndex - 1);
                    }

                    if (firstItemIndex < 0)
                    {
                        firstItemIndex = 0;
                    }

                    return firstItemIndex;
                }

                return 0;
            }

            private static MeasureData CreateChildMeasureData(MeasureData measureData, Size layoutSlotSize, Size stackDesiredSize)
            {
                Rect viewport = measureData.Viewport;

                // Viewport in the child's coordinates: shifted up by the height stacked before it,
                // with the slot size as its available size.
                viewport.Y -= stackDesiredSize.Height;

                return new MeasureData(layoutSlotSize, viewport);
            }

            /// <summary>
            /// Inserts a new container in the items host of the control.
            /// </summary>
            /// <param name="childIndex">The index position at which the new element is inserted.</param>
            /// <param name="container">The container object to be inserted in the items host.</param>
            private void InsertNewContainer(int childIndex, UIElement container)
            {
                this.InsertContainer(childIndex, container, false);
            }

            /// <summary>
            /// Inserts a recycled container in the items host of the control.
            /// </summary>
            /// <param name="childIndex">The index position at which the new element is inserted.</param>
            /// <param name="container">The container object to be inserted in the items host.</param>
            private bool InsertRecycledContainer(int childIndex, UIElement container)
            {
                return this.InsertContainer(childIndex, container, true);
            }

            /// <summary>
            /// Inserts a container in the items host of the control.
            /// </summary>
            /// <param name="childIndex">The index position at which the new element is inserted.</param>
            /// <param name="container">The container object to be inserted in the items host.</param>
            /// <param name="isRecycled">Indicate whether the container is recycled or new.</param>
            private bool InsertContainer(int childIndex, UIElement container, bool isRecycled)
            {
                bool isAnchoredElementRealized = false;

                UIElementCollection children = this.InternalChildren;

                // Finds the visual position right after the realized child before childIndex,
                // since InternalChildren can also hold cached containers that are not realized.
                int realizedChildIndex = 0;
                if (childIndex > 0)
                {
                    realizedChildIndex = this.ChildIndexFromRealizedIndex(childIndex - 1);
                    realizedChildIndex++;
                }

                // A recycled container already at that position stays; recycled containers that
                // still have a visual parent are not inserted again.
                if (!isRecycled || (realizedChildIndex >= children.Count || children[realizedChildIndex] != container))
                {
                    if (realizedChildIndex < children.Count)
                    {
                        int insertIndex = realizedChildIndex;

                        if (!isRecycled || VisualTreeHelper.GetParent(container) == null)
                        {
                            this.InternalChildren.Insert(insertIndex, container);
                        }
                    }
                    else
                    {
                        if (!isRecycled || VisualTreeHelper.GetParent(container) == null)
                        {
                            this.InternalChildren.Add(container);
                        }
                    }
                }

                //// Maintain realized children
                if (this.IsVirtualizing)
                {
                    // The realized list gets the container at the same childIndex, or at the end
                    // when the index is past it.
                    if (childIndex <= this.RealizedChildren.Count)
                    {
                        //// Insert in realized list, before recycling
                        this.RealizedChildren.Insert(childIndex, container);
                    }
                    else
                    {
                        this.RealizedChildren.Add(container);
                    }
                }

                ((IItemContainerGenerator)this.GridViewItemContainerGenerator).PrepareItemContainer(container);

                return isAnchoredElementRealized;
            }

            private double ContainerStackingSizeEstimate(IProvideStackingSize estimate)
            {
                double itemOffset = 0;

                if (estimate != null)
                {
                    // The host's estimate is used when positive; otherwise the line step is used.
                    itemOffset = estimate.EstimatedContainerSize();
                }

                if (itemOffset <= 0 || DoubleUtil.IsNaN(itemOffset))
                {
                    itemOffset = this.ScrollLineDelta;
                }

                return itemOffset;
            }

            private Size ExtendDesiredSize(int itemsCount, Size stackDesiredSize, int pivotIndex, bool before)
            {
                // No items means zero size, width included.
                if (itemsCount == 0)
                {
                    return new Size(0, 0);
                }

                //// when item offsets are not calculated, the panel should use
                //// an estimate to fill the scroll-extent desired according to
                //// offset.
                double firstItemOffset = 0;

                if (pivotIndex >= 1 && this.IndexStorage != null)
                {
                    firstItemOffset = this.IndexStorage.OffsetFromIndex(pivotIndex - 1);
                }

                double offsetCalculation = 0;

                // before gives the bottom of the item before the pivot; otherwise the bottom of
                // the last item, whatever the pivot.
                if (before)
                {
                    offsetCalculation = firstItemOffset;
                }
                else
                {
                    if (this.IndexStorage != null)
                    {
                        var postOffset = this.IndexStorage.OffsetFromIndex(itemsCount - 1);
                        offsetCalculation = postOffset;
                    }
                }

                stackDesiredSize.Width = stackDesiredSize.Width;
                stackDesiredSize.Height = offsetCalculation;
                return stackDesiredSize;
            }

            /// <summary>
            /// Call when a new container is generated.
            /// </summary>
            /// <param name="childIndex">The index position that the child is realized from (from the reference container generator).</param>
            /// <param name="child">The child being inserted.</param>
            /// <param name="newlyRealized">Indicates whether the child was recycled or not.</param>
            /// <returns>The built container for the item.</returns>
            private bool AddContainerFromGenerator(int childIndex, UIElement child, bool newlyRealized)
            {
                bool isAnchoredRealized = false;
                // When the flag is false the container is treated as recycled and inserted only if
                // the realized list does not already hold it at childIndex; when true it is
                // inserted as new.
                if (!newlyRealized)
                {
                    // prepare and insert the newly realized child.
                    if (childIndex >= this.RealizedChildren.Count || this.RealizedChildren[childIndex] != child)
                    {
                        isAnchoredRealized = this.InsertRecycledContainer(childIndex, child);
                    }
                }
                else
                {
                    this.InsertNewContainer(childIndex, child);
                }
                return isAnchoredRealized;
            }

            private int ChildIndexFromRealizedIndex(int realizedChildIndex)
            {
                // Maps a realized-list index to a visual child index. Realized children keep their
                // order among the visual children, so the search starts at the same index and
                // moves forward, with IndexOf on Children as a last resort.
                if (!this.IsVirtualizing || realizedChildIndex >= this.RealizedChildren.Count)
                {
                    return realizedChildIndex;
                }

                UIElement targetChild = (UIElement)this.RealizedChildren[realizedChildIndex];
                UIElementCollection children = this.InternalChildren;

                for (int start = realizedChildIndex; start < children.Count; ++start)
                {
                    if (children[start] == targetChild)
                    {
                        return start;
                    }
                }

                return this.Children.IndexOf(targetChild);
            }

            private void DisconnectRecycledContainers()
            {
                // Only GridViewRow children missing from the realized list are removed; other
                // containers stay. It runs only while virtualizing, after measure has filled the
                // realized list.
                List<GridViewRow> childrenToDetach = this.InternalChildren.OfType<GridViewRow>().ToList();

                foreach (GridViewRow child in childrenToDetach)
                {
                    if (!this.realizedChildren.Contains(child))
                    {
                        this.InternalChildren.Remove(child);
                    }
                }
            }

            private GeneratorPosition IndexToGeneratorPositionForStart(int index, out int childIndex)
            {
                IItemContainerGenerator generator = this.GridViewItemContainerGenerator;
                // Offset 0 means the index already has a realized container at Index; any other
                // offset means a new one goes after Index. Examples: (2, 0) gives 2, (2, 3) gives
                // 3, and the no-generator fallback (-1, index + 1) gives 0.
                GeneratorPosition position = generator != null ? generator.GeneratorPositionFromIndex(index) : new GeneratorPosition(-1, index + 1);
                childIndex = position.Offset == 0 ? position.Index : position.Index + 1;
                return position;
            }

            /// <summary>
            /// Fires the CleanUpVirtualizedItemEvent event.
            /// </summary>
            /// <param name="child">The container that was recycled.</param>
            /// <param name="itemsControl">The items control.</param>
            /// <returns>A value indicating whether the event was cancelled by one of the handlers.</returns>
            private bool NotifyCleanupItem(UIElement child, BaseItemsControl itemsControl)
            {
                // The event carries the item and its container; a handler that sets Cancel keeps
                // the container realized.
                var e = new CleanUpVirtualizedItemEventArgs(itemsControl.ItemContainerGenerator.ItemFromContainer(child), child);
                e.Source = this;

                this.OnCleanUpVirtualizedItem(e);
                return !e.Cancel;
            }

            private void CleanupRange(IItemContainerGenerator generator, int startIndex, int count)
            {
                ((IRecyclingItemContainerGenerator)generator).Recycle(new GeneratorPosition(startIndex, 0), count);
                this.RemoveInternalChildRangeOverride(startIndex, count);
                this.AdjustFirstVisibleChildIndex(startIndex, count);
            }

            private static bool IsContainerFrozen(UIElement child)
            {
                if (child == null)
                {
                    return false;
                }

                bool isFrozen = false;

                // None and Horizontal selective scrolling count as frozen, and frozen containers
                // are never recycled.
                var orientation = SelectiveScrollingGrid.GetSelectiveScrollingOrientation(child);

                if (orientation == SelectiveScrollingOrientation.None)
                {
                    isFrozen = true;
                }
                else
                {
                    isFrozen = orientation == SelectiveScrollingOrientation.Horizontal;
                }

                return isFrozen;
            }

            private void RemoveInternalChildRangeOverride(int startIndex, int count)
            {
                // While virtualizing, containers are collapsed and flagged cached so generation
                // can reuse them; otherwise they are removed from the panel.
                if (this.IsVirtualizing)
                {
                    for (int i = startIndex + count; i-- > startIndex;)
                    {
                        UIElement child = null;

                        if (i >= 0 && i < this.RealizedChildren.Count)
                        {
                            child = this.RealizedChildren[i] as UIElement;
                        }

                        if (child != null)
                        {
                            SetIsCached(child, true);
                            child.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else
                {
                    this.RemoveInternalChildRange(startIndex, count);
                }

                if (this.realizedChildren != null && startIndex < this.realizedChildren.Count)
                {
                    // The count is clamped to what is left. Example: 10 realized with start 8 and
                    // count 5 removes 2.
                    count = Math.Min(count, this.realizedChildren.Count - startIndex);

                    if (startIndex >= 0)
                    {
                        this.realizedChildren.RemoveRange(startIndex, count);
                    }
                }
            }

            #region Children Management
            private void AdjustFirstVisibleChildIndex(int startIndex, int count)
            {
                // Removals before the first visible child shift it back. Example: with 10,
                // removing 2..4 gives 7; removing 8..12, which overlaps it, gives 8.
                if (startIndex < this.firstVisibleChildIndex)
                {
                    int lastIndex = startIndex + count - 1;

                    if (lastIndex < this.firstVisibleChildIndex)
                    {
                        this.firstVisibleChildIndex -= count;
                    }
                    else
                    {
                        this.firstVisibleChildIndex = startIndex;
                    }
                }
            }

            private bool IsVirtualizing
            {
                get
                {
                    return this.isVirtualizing;
                }

                set
                {
                    this.isVirtualizing = value;
                    // Switching virtualization off drops the realized list, so RealizedChildren
                    // returns InternalChildren from then on.
                    if (!this.isVirtualizing)
                    {
                        this.realizedChildren = null;
                    }
                }
            }

            private GridViewItemContainerGenerator GridViewItemContainerGenerator
            {
                [DebuggerStepThrough]
                get
                {
                    return (GridViewItemContainerGenerator)this.Owner.ItemContainerGenerator;
                }
            }

            private IList RealizedChildren
            {
                get
                {
                    // While virtualizing the separate list is built on demand; otherwise callers
                    // get the panel's visual children.
                    if (this.IsVirtualizing)
                    {
                        this.EnsureRealizedChildren();
                        return this.realizedChildren;
                    }

                    return this.InternalChildren;
                }
            }

            private void EnsureRealizedChildren()
            {
                if (this.realizedChildren == null)
                {
                    UIElementCollection children = this.InternalChildren;

                    // The list is seeded from all current visual children, including any cached
                    // collapsed ones.
                    this.realizedChildren = new List<UIElement>(children.Count);

                    for (int i = 0; i < children.Count; i++)
                    {
                        this.realizedChildren.Add(children[i]);
                    }
                }
            }

            [Conditional("DEBUG")]
            private void DebugAssertRealizedChildrenEqualVisualChildren()
            {
                if (this.IsVirtualizing)
                {
                    UIElementCollection children = this.InternalChildren;

                    for (int i = 0; i < children.Count; i++)
                    {
                    }
                }
            }

            private void OnGeneratorItemsChangedDispatch(object sender, ItemsChangedEventArgs args)
            {
                // Changes raised on the UI thread are handled at once; from other threads they are
                // queued through the dispatcher.
                if (this.Dispatcher.CheckAccess())
                {
                    this.OnGeneratorItemsChanged(sender, args);
                }
                else
                {
                    this.Dispatcher.BeginInvoke(
                        (Action)(() =>
                            this.OnGeneratorItemsChanged(sender, args)));
                }
            }

            private void OnGeneratorItemsChanged(object sender, ItemsChangedEventArgs args)
            {
                // A reset with existing children releases all containers and clears both child
                // lists. This happens before the grid decides whether to handle the change.
                if (args.Action == NotifyCollectionChangedAction.Reset && this.Owner.InternalChildren.Count > 0)
                {
                    if (this.GridViewItemContainerGenerator != null)
                    {
                        ((IContainerGeneratorInternal)this.GridViewItemContainerGenerator).Release();
                    }

                    this.InternalChildren.Clear();
                    this.OnClearChildren();
                }

                if (!this.ParentGrid.ShouldHandleCollectionChanged(args.Action))
                {
                    return;
                }

                switch (args.Action)
                {
                    case NotifyCollectionChangedAction.Add:

                        // A single add inserts a default-height slot, so index equal to Count
                        // appends; larger adds drop the storage for a rebuild.
                        if (args.ItemCount == 1)
                        {
                            int index = ((IItemContainerGenerator)this.GridViewItemContainerGenerator).IndexFromGeneratorPosition(args.Position);

                            if (index >= 0 && index <= this.IndexStorage.Count)
                            {
                                this.IndexStorage.Insert(index, this.ScrollLineDelta);
                            }
                        }
                        else if (args.ItemCount > 1)
                        {
                            this.indexStorage = null;
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        int startingIndex;

                        if (args.ItemCount == 1)
                        {
                            // A single remove drops its containers, removes the slot at the
                            // position's index plus offset and remeasures the scroll owner.
                            this.OnItemsRemove(args);

                            startingIndex = args.Position.Offset + args.Position.Index;
                            if (startingIndex >= 0 && startingIndex < this.IndexStorage.Count)
                            {
                                this.IndexStorage.RemoveAt(startingIndex);
                            }

                            if (this.ScrollOwner != null)
                            {
                                this.ScrollOwner.InvalidateMeasure();
                            }
                        }
                        else if (args.ItemCount > 1)
                        {
                            this.indexStorage = null;
                            // For multi-item removes, the UI count becomes every realized child
                            // after the position. Example: 12 realized with position index 4
                            // removes 7.
                            var newItemsChangedArgs = new ItemsChangedEventArgs(
                                args.Action,
                                args.Position,
                                args.ItemCount,
                                Math.Max(this.RealizedChildren.Count - args.Position.Index - 1, 0));

                            this.OnItemsRemove(newItemsChangedArgs);
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        this.OnItemsReplace(args);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        this.OnItemsMove(args);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        this.indexStorage = null;
                        break;
                }
                // Measure is requested for every action the grid chose to handle.
                this.InvalidateMeasure();
            }

            private void OnClearChildren()
            {
                this.realizedChildren = null;
            }

            private void OnItemsRemove(ItemsChangedEventArgs args)
            {
                this.RemoveChildRange(args.Position, args.ItemUICount);
            }

            private void OnItemsReplace(ItemsChangedEventArgs args)
            {
                this.RemoveChildRange(args.Position, args.ItemUICount);
            }

            private void OnItemsMove(ItemsChangedEventArgs args)
            {
                this.RemoveChildRange(args.OldPosition, args.ItemUICount);
            }

            private void RemoveChildRange(GeneratorPosition position, int itemUICount)
            {
                UIElementCollection children = this.InternalChildren;

                int index = position.Index;
                // A positive offset means the position lies after the realized item at Index, so
                // removal starts one later; nothing happens for out-of-range positions or zero
                // counts.
                if (position.Offset > 0)
                {
                    index++;
                }

                if (index < children.Count && itemUICount > 0)
                {
                    this.RemoveInternalChildRangeOverride(index, itemUICount);
                }
            }
            #endregion

            #region Utilities
            /// <summary>
            /// The specified panel is simply the viewable area.
            /// </summary>
            /// <param name="firstViewport">
            /// The first item index on the beginning of the visible region.
            /// </param>
            /// <param name="itemCount">
            /// The whole item count.
            /// </param>
            private void AdjustCacheWindow(int firstViewport, int itemCount)
            {
                // The window only moves when the visible range leaves it: back to the new start,
                // or forward by the overshoot. Example: beforeTrail 2, visibleCount 10, cacheStart
                // 0 and firstViewport 15 give start 13 and end 24 against a cache end of 11, so
                // cacheStart becomes 13.
                int start = firstViewport > 0 ? firstViewport - this.beforeTrail : firstViewport;
                int end = firstViewport + this.visibleCount - 1;

                if (end >= itemCount)
                {
                    end = itemCount - 1;
                }

                int cacheEnd = this.CacheEnd;

                if (start < this.cacheStart)
                {
                    this.cacheStart = start;
                }
                else if (end > cacheEnd)
                {
                    this.cacheStart += (end - cacheEnd);
                }
            }

            private int CacheEnd
            {
                get
                {
                    // Last index of the window: cacheStart plus the trail length minus one, or 0
                    // when both counts are zero.
                    int trail = this.beforeTrail + this.visibleCount;
                    if (trail > 0)
                    {
                        return this.cacheStart + trail - 1;
                    }

                    return 0;
                }
            }

            /// <summary>
            /// produces true when the itemIndex is less than the start of the
            /// cacheWindow +- trails.
            /// </summary>
            private bool IsOutsideCacheWindow(int itemIndex)
            {
                // One extra index past CacheEnd still counts as inside.
                return itemIndex < this.cacheStart || itemIndex > this.CacheEnd + 1;
            }

            private void CleanupContainers(int firstViewport, BaseItemsControl itemsControl)
            {
                int startCleanup = -1;
                int cleanupCount = 0;
                int generatedIndex = -1;
                // Walks the realized list and collects consecutive recyclable children into runs.
                // A run is recycled when the item index sequence breaks or a child that must be
                // kept appears; then the loop index moves back by the removed count. Recyclable
                // means outside the window, not marked, not frozen, not editing, not expanded
                // unless expanded rows may be virtualized, not pending bring-into-view, and not
                // cancelled by a cleanup handler.
                IList realized = this.RealizedChildren;

                bool hadSequenceBreak = false;

                if (realized.Count == 0)
                {
                    return;
                }

                UIElement child;
                IList effectiveItems = BaseItemsControl.GetEffectiveItems(itemsControl);
                int itemsCount = effectiveItems.Count;
                this.AdjustCacheWindow(firstViewport, itemsCount);

                for (int childIndex = 0; childIndex < realized.Count; childIndex++)
                {
                    child = (UIElement)realized[childIndex];
                    var prev = generatedIndex;
                    generatedIndex = this.GetGeneratedIndex(childIndex);
                    if (generatedIndex - prev != 1)
                    {
                        hadSequenceBreak = true;
                    }

                    if (hadSequenceBreak)
                    {
                        //// sequence break only adjusts childIndex by one, since all previous elements were
                        //// cleaned up in the previous pass
                        if (startCleanup >= 0 && cleanupCount > 0)
                        {
                            this.CleanupRange(this.GridViewItemContainerGenerator, startCleanup, cleanupCount);
                            childIndex -= cleanupCount;
                            cleanupCount = 0;
                            startCleanup = -1;
                        }

                        hadSequenceBreak = false;
                    }

                    var childRow = child as GridViewRow;
                    var isExpanded = childRow != null && childRow.IsExpanded;
                    var containerInEdit = childRow != null && childRow.IsInEditMode;

                    var isFrozen = IsContainerFrozen(child);

                    if (this.IsOutsideCacheWindow(generatedIndex)
                        && !MarkDecorator.GetMarked(child)
                        && !isFrozen
                        && !containerInEdit)
                    {
                        if (this.ShouldVirtualizeExpandedRows || !isExpanded)
                        {
                            // The cleanup event is raised before the child is counted, so a
                            // handler can keep any container.
                            if (child != this.bringIntoViewElement && this.NotifyCleanupItem(child, itemsControl))
                            {
                                if (startCleanup == -1)
                                {
                                    startCleanup = childIndex;
                                }

                                //// Just count the number of elements to be recycled, but don't clean it up yet.
                                cleanupCount++;
                                continue;
                            }
                        }
                    }

                    //// At this stage, the child does not qualify for recycling
                    hadSequenceBreak = true;
                }

                //// clean up the remaining elements, if any
                if (startCleanup >= 0 && cleanupCount > 0)
                {
                    this.CleanupRange(this.GridViewItemContainerGenerator, startCleanup, cleanupCount);
                }
            }
            #endregion

            #region Element Manipulation
            /// <summary>
            /// Arrange and measure the child.
            /// </summary>
            /// <remarks>
            /// The children must have the measure data attached.
            /// </remarks>
            /// <param name="child"> The child to manage. </param>
            /// <param name="layoutSlotSize"> The size of the layout (constraint). </param>
            /// <param name="i"> Index. </param>
            /// <returns> The desired size that was measured. </returns>
            private Size MeasureChild(UIElement child, Size layoutSlotSize, int i)
            {
                var childAsGridViewGroupRow = child as GridViewGroupRow;

                // Expanded group rows with items are invalidated so their inner panels measure
                // again against the new viewport.
                if (childAsGridViewGroupRow != null
                    && childAsGridViewGroupRow.IsExpanded
                    && childAsGridViewGroupRow.HasItems)
                {
                    child.InvalidateMeasure();
                }

                var childAsGridViewRow = child as GridViewRow;

                //// Invalidate measure for all nested items or groups:
                //// start from cell presenter and invalidate meausure untill we reach GridViewRow or GridViewGroubRow
                if (this.ParentGrid != null && this.ParentGrid.IsGrouping && childAsGridViewRow != null && childAsGridViewRow.CellsPresenter != null && childAsGridViewRow.CellsPresenter.ItemsHost != null)
                {
                    UIElement itemsHost = childAsGridViewRow.CellsPresenter.ItemsHost;
                    do
                    {
                        itemsHost.InvalidateMeasure();

                        itemsHost = VisualTreeHelper.GetParent(itemsHost) as UIElement;

                    } while (object.ReferenceEquals(itemsHost, childAsGridViewRow) == false && itemsHost != null);
                }

                // Expanded rows with details or hierarchy content invalidate every nested panel
                // and grid inside them, then themselves.
                if (childAsGridViewRow != null && childAsGridViewRow.IsExpanded)
                {
                    if (childAsGridViewRow.GridViewDataControl != null)
                    {
                        if (childAsGridViewRow.EffectiveDetailsTemplate != null ||
                            (childAsGridViewRow.HierarchyChildPresenter != null &&
                             childAsGridViewRow.HierarchyChildPresenter.Content != null))
                        {
                            var nestedPanels = child.ChildrenOfType<GridViewVirtualizingPanel>();
                            foreach (GridViewVirtualizingPanel nestedPanel in nestedPanels)
                            {
                                nestedPanel.InvalidateMeasure();
                            }
                            {
                                var nestedGrids = child.ChildrenOfType<GridViewDataControl>();
                                foreach (GridViewDataControl nestedGrid in nestedGrids)
                                {
                                    nestedGrid.InvalidateMeasure();
                                }
                            }
                        }
                    }

                    child.InvalidateMeasure();
                }

                var untransformedDesiredSize = child.DesiredSize;

                child.Measure(layoutSlotSize);

                // If measuring did not change the size, the previous desired size is returned;
                // otherwise the new height is rounded up.
                Size desiredSize = untransformedDesiredSize;

                if (untransformedDesiredSize != child.DesiredSize)
                {
                    desiredSize = new Size(child.DesiredSize.Width, Math.Ceiling(child.DesiredSize.Height));

                    // An expanded group row's height is increased by its item count times
                    // RowHeight. Example: 30 pixels with 5 items at 22 pixels gives 140.
                    if (childAsGridViewGroupRow != null && childAsGridViewGroupRow.IsExpanded)
                    {
                        if (this.ParentGrid != null)
                        {
                            desiredSize.Height += childAsGridViewGroupRow.Group.ItemCount * this.ParentGrid.RowHeight;
                        }
                    }
                }

                double desired = desiredSize.Height;

                // Zero heights are not stored, so collapsed containers keep their previous slot
                // height.
                if (desired != 0 && this.IndexStorage != null)
                {
                    this.IndexStorage.Update(i, desired);
                }

                return desiredSize;
            }
            #endregion

            private UIElement GenerateNextChild(IItemContainerGenerator generator, int childIndex)
            {
                bool fromGenerator;

                var child = generator.GenerateNext(out fromGenerator) as UIElement;

                // A cached container is made visible and unflagged before insertion; null means
                // the generator has no more items.
                if (child != null)
                {
                    bool isCached = GetIsCached(child);
                    if (isCached)
                    {
                        child.Visibility = Visibility.Visible;
                        child.InvalidateMeasure();
                        SetIsCached(child, false);
                    }

                    this.AddContainerFromGenerator(childIndex, child, fromGenerator);
                }

                return child;
            }

            private bool ElementsFillTheViewPort(int firstViewPort, int lastViewport, int itemCount, double constraintHeight)
            {
                // Compares the pixel span between the two items plus the item count with the
                // larger of viewport and constraint height. Example: first 10, last unset (-1) and
                // 30 items of 20 pixels give 600 - 200 = 400, which fills a 300 pixel viewport. An
                // extent no taller than the viewport always counts as filled.
                int presentedItems = lastViewport - firstViewPort;

                if (presentedItems < 0)
                {
                    presentedItems = 0;
                }

                double leadingHeight = firstViewPort - 1 >= 0 ? this.IndexStorage.OffsetFromIndex(firstViewPort - 1) : 0;
                double trailingHeight = this.IndexStorage.OffsetFromIndex(lastViewport >= 0 ? lastViewport : (itemCount - 1 >= 0 ? itemCount - 1 : 0));

                double subset = trailingHeight - leadingHeight;
                double viewportHeight = Math.Max(this.ViewportHeight, constraintHeight);
                var hasLessThanOneRow = this.ExtentHeight <= this.ViewportHeight;

                return (subset + presentedItems >= viewportHeight) || hasLessThanOneRow;
            }

            private int GetGeneratedIndex(int childIndex)
            {
                // Position offset 0 addresses the realized container itself, giving its item
                // index.
                return ((IItemContainerGenerator)this.GridViewItemContainerGenerator).IndexFromGeneratorPosition(new GeneratorPosition(childIndex, 0));
            }

            private void ClearChildren()
            {
                // Without virtualization RealizedChildren is InternalChildren, so this clears the
                // visual children too.
                this.RealizedChildren.Clear();

                if (this.ParentGrid != null && this.ParentGrid.IsGrouping)
                {
                    this.ClearRowChildren();
                }
                else
                {
                    this.ClearGroupChildren();
                }
            }

            private void ClearRowChildren()
            {
                int rowsCount = this.Children.OfType<GridViewRow>().Count();
                if (rowsCount > 0)
                {
                    this.RealizedChildren.Clear();
                    this.Children.Clear();
                }
            }

            private void ClearGroupChildren()
            {
                int group = this.Children.OfType<GridViewGroupRow>().Count();
                if (group > 0)
                {
                    this.RealizedChildren.Clear();
                    this.Children.Clear();
                }
            }

            private void MaskChildrenAsCached()
            {
                // Leftover children are flagged cached so generation shows them again and clears
                // the flag when they are reused.
                foreach (UIElement child in this.InternalChildren)
                {
                    SetIsCached(child, true);
                }
            }

            /// <summary>
            /// Brings the BringIntoViewElement into view.
            /// </summary>
            private void ProcessBringIntoViewElement()
            {
                if (this.bringIntoViewElement != null)
                {
                    // Done when the element is in view or more than
                    // MaxNumberOfBringIntoViewAttempts retries have run; otherwise it is measured
                    // if needed, asked to bring itself into view and retried at Render priority.
                    if (this.IsInViewport(this.bringIntoViewElement) ||
                        this.bringIntoViewAttempts > MaxNumberOfBringIntoViewAttempts)
                    {
                        this.OnBroughtIntoView(this.bringIntoViewElement);
                        this.ClearBringIntoViewContainer();
                    }
                    else
                    {
                        this.bringIntoViewAttempts++;
                        if (DoubleUtil.AreClose(0, this.bringIntoViewElement.DesiredSize.Height))
                        {
                            // With no viewport size yet, the panel's desired size is used instead.
                            Size measureTo = this.ViewportWidth == 0 || this.ViewportHeight == 0 ? this.DesiredSize : new Size(this.ViewportWidth, this.ViewportHeight);
                            this.bringIntoViewElement.Measure(measureTo);
                        }

                        this.bringIntoViewElement.BringIntoView(new Rect(HorizontalOffset, 0, bringIntoViewElement.DesiredSize.Width, bringIntoViewElement.DesiredSize.Height));
                        Dispatcher.BeginInvoke(
                             DispatcherPriority.Render,
                             (Action)(() => this.ProcessBringIntoViewElement()));
                    }
                }
            }

            /// <summary>
            /// Raises the BroughtIntoView event.
            /// </summary>
            private void OnBroughtIntoView(FrameworkElement element)
            {
                // The strategy object, not the panel, is passed as sender.
                EventHandler<BroughtIntoViewEventArgs> handler = this.Owner.ElementBroughtIntoView;

                if (handler != null)
                {
                    handler(this, new BroughtIntoViewEventArgs(element));
                }
            }
            #endregion

            public override void OnGroupExpandStateChanged(IGroup group, bool isExpanded)
            {
            }
        }

        /// <summary>
        /// Lets an items host give header and container size estimates to AdjustViewportOffset;
        /// non-positive or NaN values fall back to the line step.
        /// </summary>
        internal interface IProvideStackingSize
        {
            double HeaderSize();

            double EstimatedContainerSize();
        }
    }
}
