/*
 * Hosts the timeline's item groups and turns mouse and touch input into item selection, swiping
 * and pinching. A press starts a drag. In Extended mode the mouse is captured, moving draws a
 * selection rectangle and marks the hit item controls as pending, and losing capture or finishing
 * a touch drag hands the final rectangle to the owning RadTimeline. In other modes a press selects
 * the single item under the point, and a tap does the same in any mode. Touch drag handlers are
 * present only while selection is enabled in Extended mode. Swipe and pinch gestures are delegated
 * to helper objects that live from gesture start to gesture end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.TimeBar;
using Telerik.Windows.Controls.TimeControlsCommon;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls.Timeline
{
    /// <summary>
    /// Represents a container that holds the visual items of a timeline.
    /// </summary>
    public class TimelineItemContainer : ExpandableHeaderedItemsContainer
    {
        /// <summary>
        /// Identifies the SelectionRegionControl dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionRegionControlProperty = DependencyPropertyExtensions.Register(nameof(SelectionRegionControl), typeof(SelectionRegion), typeof(TimelineItemContainer), new PropertyMetadata());

        /// <summary>
        /// Item controls marked selected during the current drag. DragMove reconciles this set with
        /// each new rectangle, and CompleteExtendedSelection empties it.
        /// </summary>
        private readonly HashSet<TimelineItemControlBase> pendingContainers;
        /// <summary>
        /// Press position in this control's coordinates, used as one corner of the selection
        /// rectangle.
        /// </summary>
        private Point dragStart;
        /// <summary>
        /// Cached owner, looked up lazily by the Timeline property.
        /// </summary>
        private RadTimeline owner;
        /// <summary>
        /// Lets ClearSelectedItemsState clear the owner's selection at most once per drag;
        /// DragStart resets it in Extended mode.
        /// </summary>
        private bool selectedItemsStateCleared;
        /// <summary>
        /// Set only when a left press captured the mouse in Extended mode, so OnLostMouseCapture
        /// completes a selection only for captures this control started.
        /// </summary>
        private bool isMouseCaptured;
        private SelectionMode selectionMode;
        private bool isSelectionEnabled;
        /// <summary>
        /// Lives from swipe start until swipe inertia finishes; OnSwipe and OnSwipeInertia rely on
        /// OnSwipeStarted having created it.
        /// </summary>
        private TimelineSwipeHelper swipeHelper;
        /// <summary>
        /// Created by OnPinchStarted and dropped by OnPinchFinished; OnPinch relies on it being
        /// set.
        /// </summary>
        private TimeControlPinchHelper pinchHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimelineItemContainer"/> class.
        /// </summary>
        public TimelineItemContainer()
        {
            this.pendingContainers = new HashSet<TimelineItemControlBase>();

            // Touch handlers follow the visual tree lifetime through Loaded and Unloaded rather
            // than being attached at construction.
            this.Loaded += this.TimeLineItemContainerLoaded;
            this.Unloaded += this.TimeLineItemContainerUnloaded;
        }

        static TimelineItemContainer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TimelineItemContainer),
                new FrameworkPropertyMetadata(typeof(TimelineItemContainer)));
        }

        /// <summary>
        /// Gets or sets the element responsible for the selection regions visualization.
        /// </summary>
        public SelectionRegion SelectionRegionControl
        {
            get
            {
                return (SelectionRegion)this.GetValue(TimelineItemContainer.SelectionRegionControlProperty);
            }
            set
            {
                this.SetValue(TimelineItemContainer.SelectionRegionControlProperty, value);
            }
        }

        /// <summary>
        /// Gets the RadTimeline owner for this element.
        /// </summary>
        internal RadTimeline Timeline
        {
            get
            {
                if (this.owner == null)
                {
                    // Found with GetParent and cached; a null result is simply looked up again on
                    // the next read.
                    this.owner = this.GetParent<RadTimeline>(); ;
                }
                return this.owner;
            }
        }

        internal bool IsSelectionEnabled
        {
            get
            {
                return this.isSelectionEnabled;
            }
            set
            {
                if (this.isSelectionEnabled != value)
                {
                    this.isSelectionEnabled = value;
                    // Both this setter and the SelectionMode setter rerun
                    // EstablishTouchDragHandlers, and only on a real change, because touch
                    // dragging depends on both values.
                    this.OnIsSelectionEnabledChanged();
                }
            }
        }

        internal SelectionMode SelectionMode
        {
            get
            {
                return this.selectionMode;
            }
            set
            {
                if (this.selectionMode != value)
                {
                    this.selectionMode = value;
                    this.OnSelectionModeChanged();
                }
            }
        }

        private static bool IsShortcutKeyDown
        {
            get
            {
                return KeyboardModifiers.IsShortcutKeyDown;
            }
        }

        private bool IsDragging
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a TimelineItemGroupControl used to display the specified item.
        /// </summary>
        /// <returns>A TimelineItemGroupControl that round as container.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "item")]
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each item of this container is wrapped in a TimelineItemGroupControl, which hosts
            // the individual item controls.
            return new TimelineItemGroupControl();
        }

        /// <summary>
        /// Overrides the E:System.Windows.FrameworkElement.Initialized event.
        /// </summary>
        /// <param name="e">A<see cref="T:System.Windows.RoutedEventArgs"/> that contains event data.This event data reports details about the Initialized event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(TimelineItemContainer));
        }

        /// <summary>
        /// Override of <see cref="Control.OnCreateAutomationPeer"/>.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Off gives no peer, Basic gives the base peer, and any other mode gives the
            // timeline-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case Automation.Peers.AutomationMode.Off:
                    return null;
                case Automation.Peers.AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new TimelineItemContainerAutomationPeer(this);
            }
        }

        /// <summary>
        /// Prepares the element to display the specified item.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="item">The item.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "item")]
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // Prepared containers take their theme from this control.
            StyleManager.SetThemeFromParent(element, this);
        }

        /// <summary>
        /// Called before the MouseLeftButtonDown event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // If touch input means manipulation then we don't want to trigger a selection.
            if (TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                return;
            }

            // Records the drag start in Extended mode, or otherwise selects the item under the
            // pointer at once.
            this.DragStart(e.GetPosition(this));

            if (this.SelectionMode == SelectionMode.Extended)
            {
                // Capture keeps move and release events coming here after the pointer leaves the
                // control, and the loss of capture is what finishes the extended selection.
                this.isMouseCaptured = true;
                this.CaptureMouse();
            }
        }

        /// <summary>
        /// Called before the MouseMove event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // If touch input means manipulation then we don't want to trigger a selection.
            if (TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                return;
            }

            this.DragMove(e.GetPosition(this));
        }

        /// <summary>
        /// Called before the MouseLeftButtonUp event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            // If touch input means manipulation then we don't want to trigger a selection.
            if (TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                return;
            }

            // DragEnd only hides the rectangle; releasing capture then raises LostMouseCapture,
            // which applies the final selection through CompleteExtendedSelection.
            this.DragEnd();
            this.ReleaseMouseCapture();
        }

        /// <summary>
        /// Occurs when the selector loses mouse capture.
        /// </summary>
        /// <param name="e">The event data for the LostMouseCapture routed event.</param>
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);

            // Any loss of capture, not only the release above, completes the selection at the
            // current pointer position; clearing the flag first makes this run once per capture.
            if (this.isMouseCaptured)
            {
                this.isMouseCaptured = false;
                this.CompleteExtendedSelection(e.GetPosition(this));
            }
        }

        /// <summary>
        /// Hit-tests the rectangle spanned by the two points inside the panel (Rect normalises the
        /// corners, so dragging in any direction works), keeps elements flagged as timeline item
        /// controls, and maps each one through GetSelectedChild.
        /// </summary>
        private static IEnumerable<FrameworkElement> GetSelectedChildren(Point dragStartPoint, Point dragEndPoint, UIElement subtree)
        {
            var source = subtree.GetElementsInHostCoordinates<FrameworkElement>(new Rect(dragStartPoint, dragEndPoint))
                                .Where(item => TimelineItemGroupControl.GetIsTimelineItemControl(item));
            var selected = new List<FrameworkElement>();

            foreach (FrameworkElement child in source)
            {
                var element = GetSelectedChild(child);
                selected.Add(element);
            }

            return selected;
        }
        
        /// <summary>
        /// Returns the element when it is a TimelineItemControlBase, otherwise a descendant of that
        /// type found by FindChildByType, but only if it is bound to a TimelineDataItem; in every
        /// other case the element itself is returned.
        /// </summary>
        private static FrameworkElement GetSelectedChild(FrameworkElement item)
        {
            FrameworkElement container = item as TimelineItemControlBase;

            if (container == null)
            {
                container = item.FindChildByType<TimelineItemControlBase>();
            }

            if (container != null && container.DataContext is TimelineDataItem)
            {
                return container;
            }

            return item;
        }

        private static FrameworkElement GetSelectedChild(Point point, UIElement subtree)
        {
            IEnumerable<FrameworkElement> items = subtree.GetElementsInHostCoordinates<FrameworkElement>(point);

            // Takes the first hit that is either an item control bound to a TimelineDataItem or an
            // element flagged as a timeline item control (&& binds before ||); null when nothing
            // matches.
            FrameworkElement selectedChild = items.FirstOrDefault((item) =>
            {
                return item is TimelineItemControlBase && item.DataContext is TimelineDataItem || TimelineItemGroupControl.GetIsTimelineItemControl(item);
            });

            return selectedChild;
        }

        private void DragStart(Point position)
        {
            if (!this.IsSelectionEnabled)
            {
                return;
            }

            if (this.SelectionMode == SelectionMode.Extended)
            {
                // Resetting the flag lets the first move of this drag clear the owner's previous
                // selection.
                this.IsDragging = true;
                this.dragStart = position;
                this.selectedItemsStateCleared = false;
            }
            else
            {
                // Outside Extended mode no drag state is kept, and the press selects the single
                // item under the pointer.
                var startPoint = position;
                this.ChangeSelection(startPoint);
            }
        }

        private void DragMove(Point position)
        {
            // Ignores moves when no extended drag is running and moves that have not left the
            // start point, so a plain click never draws a rectangle.
            if (!this.IsSelectionEnabled || !this.IsDragging || this.dragStart == position)
            {
                return;
            }

            this.ShowSelectionRegion(this.dragStart, position);
            // Runs once per drag. With the shortcut key held, the existing selection is kept.
            this.ClearSelectedItemsState();
            Panel panel = this.GetItemsPanel();

            // Only hits that resolve to a TimelineItemControlBase become pending; other flagged
            // elements are skipped here.
            FrameworkElement[] elements = GetSelectedChildren(this.dragStart, position, panel).ToArray();
            List<TimelineItemControlBase> newPendingContainers = new List<TimelineItemControlBase>();

            foreach(FrameworkElement element in elements)
            {
                var timelineItemControlBase = element as TimelineItemControlBase;
                if(timelineItemControlBase != null)
                {
                    newPendingContainers.Add(timelineItemControlBase);
                }
            }

            // removedItems is the pendingContainers set itself. After ExceptWith it holds only the
            // controls that left the rectangle, and these are unmarked; the set is then cleared
            // and refilled with the current hits. For example, pending {A,B} with new hits {B,C}
            // leaves A unselected and pending {B,C}, both selected.
            var removedItems = this.pendingContainers;
            removedItems.ExceptWith(newPendingContainers);

            foreach (var item in removedItems)
            {
                item.IsSelected = false;
            }
            removedItems.Clear();

            foreach (var item in newPendingContainers)
            {
                item.IsSelected = true;
                removedItems.Add(item);
            }
        }

        private void DragEnd()
        {
            // Does not apply the selection: mouse release does it through lost capture, and touch
            // finish calls CompleteExtendedSelection directly.
            this.IsDragging = false;
            this.HideSelectionRegion();
        }

        private void CompleteExtendedSelection(Point position)
        {
            // Checked at completion, so if selection was disabled or the mode left Extended during
            // the drag, the owner's selection is not changed.
            if (!this.IsSelectionEnabled || this.SelectionMode != SelectionMode.Extended)
            {
                return;
            }

            this.ChangeExtendedSelection(position);
            // Pending controls are forgotten without resetting their IsSelected.
            this.pendingContainers.Clear();
        }

        private void ClearSelectedItemsState()
        {
            if (!this.selectedItemsStateCleared)
            {
                this.selectedItemsStateCleared = true;

                // Without the shortcut key, every data item in the owner's SelectedTimelineItems
                // is deselected before the rectangle marks new ones.
                if (!TimelineItemContainer.IsShortcutKeyDown)
                {
                    foreach (TimelineDataItem item in this.Timeline.SelectedTimelineItems)
                    {
                        item.IsSelected = false;
                    }
                }
            }
        }

        private void ChangeSelection(Point currentMousePosition)
        {
            // Hit-tests a single point in the items panel and passes the item found to the owner,
            // or null for empty space.
            FrameworkElement child = TimelineItemContainer.GetSelectedChild(currentMousePosition, this.GetItemsPanel());
            FrameworkElement selectedChild = null;

            if (child != null)
            {
                selectedChild = child;
            }

            this.Timeline.ChangeSelection(selectedChild);
        }

        private void ChangeExtendedSelection(Point currentMousePosition)
        {
            // A press and release at the same point is a click, handled as a single-item selection
            // rather than a zero-size rectangle.
            if (this.dragStart == currentMousePosition)
            {
                this.ChangeSelection(currentMousePosition);
                return;
            }
            
            FrameworkElement[] selection = TimelineItemContainer.GetSelectedChildren(this.dragStart, currentMousePosition, this.GetItemsPanel()).ToArray();

            this.Timeline.ChangeExtendedSelection(selection);
        }

        private void ShowSelectionRegion(Point origin, Point current)
        {
            // Without a SelectionRegionControl the drag still selects; no rectangle is shown.
            if (this.SelectionRegionControl != null)
            {
                this.SelectionRegionControl.Visibility = Visibility.Visible;
                this.SelectionRegionControl.OriginPoint = origin;
                this.SelectionRegionControl.CurrentPoint = current;
            }
        }

        private void HideSelectionRegion()
        {
            if (this.SelectionRegionControl != null)
            {
                this.SelectionRegionControl.Visibility = Visibility.Collapsed;
            }
        }

        private void TimeLineItemContainerLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching first keeps a repeated Loaded from adding each handler twice.
            this.DetachTouchHandlers();
            this.AttachTouchHandlers();
        }

        private void TimeLineItemContainerUnloaded(object sender, RoutedEventArgs e)
        {
            this.DetachTouchHandlers();
        }

        private void OnIsSelectionEnabledChanged()
        {
            this.EstablishTouchDragHandlers();
        }

        private void OnSelectionModeChanged()
        {
            this.EstablishTouchDragHandlers();
        }

        private void DetachTouchDragHandlers()
        {
            this.RemoveDragStartedEventHandler(this.OnTouchDragStarted);
            this.RemoveDragEventHandler(this.OnTouchDrag);
            this.RemoveDragFinishedEventHandler(this.OnTouchDragFinished);
        }

        private void DetachTouchHandlers()
        {
            // Removes every touch handler, the drag ones included; this is used on Unloaded and
            // before re-attaching.
            this.DetachTouchDragHandlers();

            this.RemoveSwipeStartedEventHandler(this.OnSwipeStarted);
            this.RemoveSwipeEventHandler(this.OnSwipe);
            this.RemoveSwipeFinishedEventHandler(this.OnSwipeFinished);
            this.RemoveSwipeInertiaStartedEventHandler(this.OnSwipeInertiaStarted);
            this.RemoveSwipeInertiaEventHandler(this.OnSwipeInertia);
            this.RemoveSwipeInertiaFinishedEventHandler(this.OnSwipeInertiaFinished);

            this.RemovePinchStartedEventHandler(this.OnPinchStarted);
            this.RemovePinchEventHandler(this.OnPinch);
            this.RemovePinchFinishedEventHandler(this.OnPinchFinished);

            this.RemoveTapEventHandler(this.OnTap);
        }

        private void AttachTouchHandlers()
        {
            this.EstablishTouchDragHandlers();

            this.AddSwipeStartedEventHandler(this.OnSwipeStarted);
            this.AddSwipeEventHandler(this.OnSwipe);
            this.AddSwipeFinishedEventHandler(this.OnSwipeFinished);
            this.AddSwipeInertiaStartedEventHandler(this.OnSwipeInertiaStarted);
            this.AddSwipeInertiaEventHandler(this.OnSwipeInertia);
            this.AddSwipeInertiaFinishedEventHandler(this.OnSwipeInertiaFinished);

            this.AddPinchStartedEventHandler(this.OnPinchStarted);
            this.AddPinchEventHandler(this.OnPinch);
            this.AddPinchFinishedEventHandler(this.OnPinchFinished);

            this.AddTapEventHandler(this.OnTap);
        }

        private void EstablishTouchDragHandlers()
        {
            // Always removes the drag handlers first, so toggling the mode or enablement never
            // stacks duplicates; they are added back only for enabled Extended selection.
            this.DetachTouchDragHandlers();

            if (this.SelectionMode == SelectionMode.Extended && this.IsSelectionEnabled)
            {
                this.AddDragStartedEventHandler(this.OnTouchDragStarted);
                this.AddDragEventHandler(this.OnTouchDrag);
                this.AddDragFinishedEventHandler(this.OnTouchDragFinished);
            }
        }

        private void OnTouchDragStarted(object sender, TouchEventArgs args)
        {
            // Touch positions are read relative to the sender.
            this.DragStart(args.GetTouchPoint((UIElement)sender).Position);
            args.Handled = true;
        }

        private void OnTouchDrag(object sender, TouchEventArgs args)
        {
            this.DragMove(args.GetTouchPoint((UIElement)sender).Position);
            args.Handled = true;
        }

        private void OnTouchDragFinished(object sender, TouchEventArgs args)
        {
            this.DragEnd();
            // Touch has no mouse capture to lose, so the final selection is applied here directly
            // after the rectangle is hidden.
            this.CompleteExtendedSelection(args.GetTouchPoint((UIElement)sender).Position);
            args.Handled = true;
        }

        private void OnSwipeStarted(object sender, TouchEventArgs args)
        {
            TimelineItemGroupsPanel itemGroupsPanel = this.GetItemsPanel() as TimelineItemGroupsPanel;
            TimelineScrollBar timelineScrollBar = itemGroupsPanel?.VerticalScrollBar;
            // When the panel is not a TimelineItemGroupsPanel, the helper gets a null scroll bar
            // and a NaN height.
            double itemGroupsPanelHeight = itemGroupsPanel == null ? double.NaN : itemGroupsPanel.ActualHeight;

            this.swipeHelper = new TimelineSwipeHelper(args.GetTouchPoint((UIElement)sender).Position, this.Timeline, timelineScrollBar, itemGroupsPanelHeight);
            args.Handled = true;
        }

        private void OnSwipe(object sender, SwipeEventArgs args)
        {
            Point swipePosition = args.GetTouchPoint((UIElement)sender).Position;
            // Each swipe step is applied horizontally against this control's width and also
            // vertically.
            this.swipeHelper.HandleHorizontalSwipe(this.Timeline, swipePosition, this.ActualWidth);
            this.swipeHelper.HandleVerticalSwipe(swipePosition);
            args.Handled = true;
        }

        private void OnSwipeFinished(object sender, TouchEventArgs args)
        {
            args.Handled = true;
        }

        private void OnSwipeInertiaStarted(object sender, RadRoutedEventArgs args)
        {
            args.Handled = true;
        }

        private void OnSwipeInertia(object sender, SwipeInertiaEventArgs args)
        {
            this.swipeHelper.HandleHorizontalSwipe(this.Timeline, args.Position, this.ActualWidth);
            this.swipeHelper.HandleVerticalSwipe(args.Position);

            args.Handled = true;
        }

        private void OnSwipeInertiaFinished(object sender, RadRoutedEventArgs args)
        {
            // The helper is kept through the inertia phase and released only when inertia ends,
            // not in OnSwipeFinished.
            this.swipeHelper = null;
            args.Handled = true;
        }

        private void OnPinchStarted(object sender, PinchEventArgs args)
        {
            // The two touch points form a normalised rectangle whose left and right edges give the
            // horizontal span of the pinch, whatever the finger order.
            var gestureRect = new Rect(args.GetTouchPoint1(this).Position, args.GetTouchPoint2(this).Position);
            this.pinchHelper = new TimeControlPinchHelper(this.Timeline, gestureRect.Left, gestureRect.Right, this.ActualWidth);
            args.Handled = true;
        }

        private void OnPinch(object sender, PinchEventArgs args)
        {
            var gestureRect = new Rect(args.GetTouchPoint1(this).Position, args.GetTouchPoint2(this).Position);
            this.pinchHelper.HandleTwoPointsPinch(this.Timeline, gestureRect.Left, gestureRect.Right);
            args.Handled = true;
        }

        private void OnPinchFinished(object sender, PinchEventArgs args)
        {
            this.pinchHelper = null;
            args.Handled = true;
        }

        private void OnTap(object sender, TapEventArgs args)
        {
            // While selection is disabled, the tap is left unhandled.
            if (!this.IsSelectionEnabled)
            {
                return;
            }

            this.ChangeSelection(args.GetTouchPoint((UIElement)sender).Position);
            args.Handled = true;
        }
    }
}
