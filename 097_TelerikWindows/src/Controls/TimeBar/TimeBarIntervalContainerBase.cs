/*
 * Turns mouse drags, touch drags and taps on a row of interval controls into a period selection on
 * the owning RadTimeBar, and hands swipes and pinches to helpers that scroll and zoom that time
 * bar. StartDragging records the anchor point and marks the children under it. DoDragging
 * recomputes the covered children on each move, updates their IsDragSelected flags and pushes the
 * covered period as the hovered period. StopDragging clears the marks and commits that period.
 * Derived containers decide which children a point or span covers by overriding the two
 * GetHoveredChildren overloads. The Selection, SelectionStart and SelectionEnd properties are kept
 * in step by change callbacks that share the isSelecting flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls.TimeControlsCommon;
using Telerik.Windows.Input.Touch;
using TouchEventArgs = System.Windows.Input.TouchEventArgs;

namespace Telerik.Windows.Controls.TimeBar
{
    /// <summary>
    /// A base class for all scrollViewer controls that contain a list of <see cref="TimeBarIntervalControlBase"/>-derived controls.
    /// </summary>
    public abstract class TimeBarIntervalContainerBase : TimeIntervalContainerBase, IRangeSelector<DateTime>
    {
        #region Fields

        /// <summary>
        /// Identifies the <see cref="SelectionChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged",
            RoutingStrategy.Bubble,
            typeof(RadRoutedEventHandler),
            typeof(TimeBarIntervalContainerBase));

        /// <summary>
        /// Identifies the <see cref="Selection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionProperty = DependencyProperty.Register(
            "Selection",
            typeof(SelectionRange<DateTime>),
            typeof(TimeBarIntervalContainerBase),
            new PropertyMetadata(OnSelectionPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="SelectionEnd"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionEndProperty = DependencyProperty.Register(
            "SelectionEnd",
            typeof(DateTime),
            typeof(TimeBarIntervalContainerBase),
            new PropertyMetadata(OnSelectionEndPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="SelectionStart"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionStartProperty = DependencyProperty.Register(
            "SelectionStart",
            typeof(DateTime),
            typeof(TimeBarIntervalContainerBase),
            new PropertyMetadata(OnSelectionStartPropertyChanged));

        /// <summary>
        /// Created when a swipe starts and reused by both the swipe and inertia events; it is
        /// cleared only when inertia finishes.
        /// </summary>
        private TimeControlSwipeHelper swipeHelper;
        /// <summary>
        /// Created at pinch start from the initial finger span and used for every pinch update;
        /// cleared when the pinch finishes.
        /// </summary>
        private TimeControlPinchHelper pinchHelper;
        /// <summary>
        /// True while OnSelectionPropertyChanged copies Selection into SelectionStart and
        /// SelectionEnd. It stops their callbacks from rebuilding Selection and re-entering the
        /// copy.
        /// </summary>
        private bool isSelecting;
        /// <summary>
        /// The anchor point of the current drag, in this control's coordinates. The move and stop
        /// steps measure the covered span from it.
        /// </summary>
        private Point dragStart;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the Selection changes.
        /// </summary>
        [Description("Occurs when the Selection changes.")]
        public event RadRoutedEventHandler SelectionChanged
        {
            // Handlers are stored through AddHandler as routed-event handlers, so SelectionChanged
            // bubbles up the element tree rather than living in a delegate field.
            add
            {
                lock (this)
                {
                    this.AddHandler(SelectionChangedEvent, value);
                }
            }

            remove
            {
                lock (this)
                {
                    this.RemoveHandler(SelectionChangedEvent, value);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeBarIntervalContainerBase"/> class.
        /// </summary>
        protected TimeBarIntervalContainerBase()
        {
            // Touch handlers are attached on every Loaded and removed on Unloaded. A container
            // taken out of the tree stops reacting to gestures, and one added again gets them
            // back.
            this.Loaded += TimeBarIntervalContainerLoaded;
            this.Unloaded += TimeBarIntervalContainerUnloaded;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected period.
        /// </summary>
        [Description("Gets or sets the selected period.")]
        public SelectionRange<DateTime> Selection
        {
            get
            {
                return (SelectionRange<DateTime>)this.GetValue(SelectionProperty);
            }
            set
            {
                this.SetValue(SelectionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the end of the selected period.
        /// </summary>
        [Description("Gets or sets the end of the selected period.")]
        public DateTime SelectionEnd
        {
            get
            {
                return (DateTime)this.GetValue(SelectionEndProperty);
            }
            set
            {
                this.SetValue(SelectionEndProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the start of the selected period.
        /// </summary>
        [Description("Gets or sets the start of the selected period.")]
        public DateTime SelectionStart
        {
            get
            {
                return (DateTime)this.GetValue(SelectionStartProperty);
            }
            set
            {
                this.SetValue(SelectionStartProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether a drag selection is in progress.
        /// </summary>
        protected bool IsDragging { get; private set; }

        /// <summary>
        /// Gets the TimeBarBase as RadTimeBar.
        /// </summary>
        private RadTimeBar TimeBar
        {
            // Null when the base TimeBarBase is not a RadTimeBar. DoDragging checks for this
            // before pushing a hovered period.
            get { return this.TimeBarBase as RadTimeBar; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Mouse-down, touch drag start and tap all begin here. Only the children under the start
        /// point are marked; later moves recompute the set.
        /// </summary>
        internal void StartDragging(Point position)
        {
            this.IsDragging = true;
            this.dragStart = position;

            var panel = this.GetItemsPanel();
            var hoveredChildren = this.GetHoveredChildren(this.dragStart, panel);

            foreach (var child in hoveredChildren)
            {
                child.IsDragSelected = true;
            }
        }

        internal void DoDragging(Point position)
        {
            if (!this.IsDragging)
                return;

            var panel = this.GetItemsPanel();
            IEnumerable<TimeBarIntervalControlBase> hoveredChildren = null;

            // When the pointer is still at the anchor, the single-point overload is used; the span
            // overload is used only once the pointer has moved.
            if (this.dragStart == position)
            {
                hoveredChildren = this.GetHoveredChildren(position, panel);
            }
            else
            {
                hoveredChildren = this.GetHoveredChildren(this.dragStart, position, panel);
            }

            foreach (var child in hoveredChildren)
            {
                child.IsDragSelected = true;
            }

            // Every panel child not in the covered set is unmarked, so shrinking a drag clears the
            // children it has left. The cast expects every panel child to be a
            // TimeBarIntervalControlBase.
            var childrenNotInHoveredList = panel.Children.Cast<TimeBarIntervalControlBase>().Except(hoveredChildren);
            foreach (var child in childrenNotInHoveredList)
            {
                child.IsDragSelected = false;
            }

            // The hovered period is updated only when the host is a RadTimeBar and the drag covers
            // at least one child. GetHoveredPeriodRange needs a non-empty set.
            if (this.TimeBar != null && hoveredChildren != null && hoveredChildren.Any())
            {
                var range = GetHoveredPeriodRange(hoveredChildren);

                // Both ends are clamped to the time bar's period, because the first or last
                // interval can extend past it. For example, with PeriodStart at day 10 and a
                // covered interval from day 1 to day 31, the hovered start becomes day 10.
                range.Start = range.Start.CoerceToBounds(this.TimeBar.PeriodStart, this.TimeBar.PeriodEnd);
                range.End = range.End.CoerceToBounds(this.TimeBar.PeriodStart, this.TimeBar.PeriodEnd);

                this.TimeBar.ChangeHoveredPeriod(range);
            }
        }

        /// <summary>
        /// Ends the drag. It clears the drag marks on the final covered children and passes their
        /// combined period to SetSelection, without the clamping that DoDragging applies to the
        /// hovered period.
        /// </summary>
        internal void StopDragging(Point position)
        {
            if (!this.IsDragging)
                return;

            // The flag is cleared first, so any move arriving after the release is ignored by
            // DoDragging.
            this.IsDragging = false;
            var panel = this.GetItemsPanel();
            IEnumerable<TimeBarIntervalControlBase> hoveredChildren = null;

            if (this.dragStart == position)
            {
                hoveredChildren = this.GetHoveredChildren(position, panel);
            }
            else
            {
                hoveredChildren = GetHoveredChildren(this.dragStart, position, panel);
            }

            foreach (var child in hoveredChildren)
            {
                child.IsDragSelected = false;
            }

            // A drag that covers no child leaves the existing selection unchanged.
            if (hoveredChildren != null && hoveredChildren.Any())
            {
                this.SetSelection(GetHoveredPeriodRange(hoveredChildren));
            }
        }

        /// <summary>
        /// Gets the hovered children.
        /// </summary>
        /// <param name="dragStartPoint">The point where dragging start or was hovered.</param>
        /// <param name="dragEndPoint">The point where dragging end.</param>
        /// <param name="subtree">The subtree used to search in.</param>
        /// <returns><see cref="IEnumerable{T}"/> with hovered children.</returns>
        protected virtual IEnumerable<TimeBarIntervalControlBase> GetHoveredChildren(Point dragStartPoint, Point dragEndPoint, UIElement subtree)
        {
            // The base returns null; derived containers override this to hit-test the children
            // between the two points in their own layout.
            return null;
        }

        /// <summary>
        /// Gets the hovered children.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="subtree">The subtree used to search in.</param>
        /// <returns><see cref="IEnumerable{T}"/> with hovered children.</returns>
        protected virtual IEnumerable<TimeBarIntervalControlBase> GetHoveredChildren(Point point, UIElement subtree)
        {
            // The base returns null; derived containers override this to find the children under
            // one point.
            return null;
        }

        /// <inheritdoc />
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Mouse events raised for touch input are skipped here, because touch drags arrive
            // through the TouchManager handlers and would otherwise be processed twice.
            if (TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                return;
            }

            this.StartDragging(e.GetPosition(this));
            // Capture keeps move and button-up events coming to this container even after the
            // pointer leaves it, so the drag always ends here. The capture is released after
            // StopDragging.
            this.CaptureMouse();
        }

        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                return;
            }

            this.DoDragging(e.GetPosition(this));
        }

        /// <inheritdoc />
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            if (TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                return;
            }

            this.StopDragging(e.GetPosition(this));
            this.ReleaseMouseCapture();
        }

        /// <summary>
        /// Raises the <see cref="E:SelectionChanged" /> event.
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
            // The event bubbles from this container. It is raised for changes made through any of
            // the three selection properties, because Start and End changes are routed through
            // Selection.
            this.RaiseEvent(new RadRoutedEventArgs(SelectionChangedEvent));
        }

        /// <summary>
        /// Copies the new Selection into SelectionStart and SelectionEnd while isSelecting is set,
        /// so their callbacks do not build another range. SelectionChanged is raised only after the
        /// flag is reset.
        /// </summary>
        private static void OnSelectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var container = sender as TimeBarIntervalContainerBase;
            if (container.isSelecting)
                return;

            container.isSelecting = true;

            var selection = container.Selection;
            container.SelectionStart = selection.Start;
            container.SelectionEnd = selection.End;

            container.isSelecting = false;

            (sender as TimeBarIntervalContainerBase).OnSelectionChanged();
        }

        private static void OnSelectionEndPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var container = sender as TimeBarIntervalContainerBase;
            if (!container.isSelecting)
            {
                // Builds a range from the current start and the new end. Assigning Selection then
                // runs OnSelectionPropertyChanged, which writes the same bounds back and raises
                // SelectionChanged. For example, with Selection at day 3 to day 6, setting
                // SelectionEnd to day 8 yields Selection day 3 to day 8.
                container.Selection = new SelectionRange<DateTime>(container.Selection.Start, container.SelectionEnd);
            }
        }

        private static void OnSelectionStartPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var container = sender as TimeBarIntervalContainerBase;
            if (!container.isSelecting)
            {
                // Mirrors the end callback: the new start is paired with the current Selection
                // end, and the Selection callback then raises the event.
                container.Selection = new SelectionRange<DateTime>(container.SelectionStart, container.Selection.End);
            }
        }

        /// <summary>
        /// Reads each child's DataContext as a PeriodSpan and sorts the spans with their default
        /// comparison. It then takes the first span's StartDate and the last span's EndDate. For
        /// example, spans of days 5 to 6 and days 3 to 4 give a range from day 3 to day 6. Callers
        /// pass only non-empty sets, since First would throw on an empty list.
        /// </summary>
        private static SelectionRange<DateTime> GetHoveredPeriodRange(IEnumerable<TimeBarIntervalControlBase> hoveredChildren)
        {
            var dateRangeList = hoveredChildren.Select(child => child.DataContext).Cast<PeriodSpan>().ToList();
            dateRangeList.Sort();

            DateTime start = dateRangeList.First().StartDate;
            DateTime end = dateRangeList.Last().EndDate;

            var selection = new SelectionRange<DateTime>(start, end);

            return selection;
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private static void VerifyHoveredChildren(IEnumerable<TimeBarIntervalControlBase> result)
        {
        }

        /// <summary>
        /// The selection is committed on the RadTimeBar rather than on this container's own
        /// Selection property.
        /// </summary>
        private void SetSelection(SelectionRange<DateTime> selection)
        {
            this.TimeBar.SetSelection(selection);
        }

        private void TimeBarIntervalContainerLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching before attaching keeps a container that is loaded more than once from
            // ending up with duplicate gesture handlers.
            this.DetachTouchHandlers();
            this.AttachTouchHandlers();
        }

        private void TimeBarIntervalContainerUnloaded(object sender, RoutedEventArgs e)
        {
            this.DetachTouchHandlers();
        }

        private void DetachTouchHandlers()
        {
            TouchManager.RemoveDragStartedEventHandler(this, this.OnTouchDragStarted);
            TouchManager.RemoveDragEventHandler(this, this.OnTouchDrag);
            TouchManager.RemoveDragFinishedEventHandler(this, this.OnTouchDragFinished);
            TouchManager.RemoveSwipeStartedEventHandler(this, this.OnSwipeStarted);
            TouchManager.RemoveSwipeEventHandler(this, this.OnSwipe);
            TouchManager.RemoveSwipeFinishedEventHandler(this, this.OnSwipeFinished);
            TouchManager.RemoveSwipeInertiaStartedEventHandler(this, this.OnSwipeInertiaStarted);
            TouchManager.RemoveSwipeInertiaEventHandler(this, this.OnSwipeInertia);
            TouchManager.RemoveSwipeInertiaFinishedEventHandler(this, this.OnSwipeInertiaFinished);
            TouchManager.RemovePinchStartedEventHandler(this, this.OnPinchStarted);
            TouchManager.RemovePinchEventHandler(this, this.OnPinch);
            TouchManager.RemovePinchFinishedEventHandler(this, this.OnPinchFinished);
            TouchManager.RemoveTapEventHandler(this, this.OnTap);
        }

        private void AttachTouchHandlers()
        {
            TouchManager.AddDragStartedEventHandler(this, this.OnTouchDragStarted, false);
            TouchManager.AddDragEventHandler(this, this.OnTouchDrag, false);
            TouchManager.AddDragFinishedEventHandler(this, this.OnTouchDragFinished, false);
            TouchManager.AddSwipeStartedEventHandler(this, this.OnSwipeStarted, false);
            TouchManager.AddSwipeEventHandler(this, this.OnSwipe, false);
            TouchManager.AddSwipeFinishedEventHandler(this, this.OnSwipeFinished, false);
            TouchManager.AddSwipeInertiaStartedEventHandler(this, this.OnSwipeInertiaStarted, false);
            TouchManager.AddSwipeInertiaEventHandler(this, this.OnSwipeInertia, false);
            TouchManager.AddSwipeInertiaFinishedEventHandler(this, this.OnSwipeInertiaFinished, false);
            TouchManager.AddPinchStartedEventHandler(this, this.OnPinchStarted, false);
            TouchManager.AddPinchEventHandler(this, this.OnPinch, false);
            TouchManager.AddPinchFinishedEventHandler(this, this.OnPinchFinished, false);
            TouchManager.AddTapEventHandler(this, this.OnTap, false);
        }

        private void OnTouchDragStarted(object sender, TouchEventArgs args)
        {
            // Touch drags follow the same start, move and stop path as mouse drags. Marking each
            // event handled stops it from being processed further.
            this.StartDragging(args.GetTouchPoint(this).Position);
            args.Handled = true;
        }

        private void OnTouchDrag(object sender, TouchEventArgs args)
        {
            this.DoDragging(args.GetTouchPoint(this).Position);
            args.Handled = true;
        }

        private void OnTouchDragFinished(object sender, TouchEventArgs args)
        {
            this.StopDragging(args.GetTouchPoint(this).Position);
            args.Handled = true;
        }

        private void OnSwipeStarted(object sender, TouchEventArgs args)
        {
            // The helper starts from the finger position relative to the element that raised the
            // event, and it holds the time bar it will scroll.
            this.swipeHelper = new TimeControlSwipeHelper(args.GetTouchPoint((UIElement)sender).Position, this.TimeBar);
            args.Handled = true;
        }

        private void OnSwipe(object sender, SwipeEventArgs args)
        {
            // Each swipe step passes the current finger position and this container's width to the
            // helper.
            this.swipeHelper.HandleHorizontalSwipe(this.TimeBar, args.GetTouchPoint((UIElement)sender).Position, this.ActualWidth);
            args.Handled = true;
        }

        /// <summary>
        /// The helper is kept after the swipe ends, because inertia events still use it. It is
        /// dropped in OnSwipeInertiaFinished.
        /// </summary>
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
            this.swipeHelper.HandleHorizontalSwipe(this.TimeBar, args.Position, this.ActualWidth);
            args.Handled = true;
        }

        private void OnSwipeInertiaFinished(object sender, RadRoutedEventArgs args)
        {
            this.swipeHelper = null;
            args.Handled = true;
        }

        private void OnPinchStarted(object sender, PinchEventArgs args)
        {
            // A Rect built from the two points normalizes their order. Fingers at x=300 and x=100
            // give Left 100 and Right 300, whichever finger is which.
            var pinchRect = new Rect(args.GetTouchPoint1(this).Position, args.GetTouchPoint2(this).Position);
            this.pinchHelper = new TimeControlPinchHelper(this.TimeBar, pinchRect.Left, pinchRect.Right, this.ActualWidth);
            args.Handled = true;
        }

        private void OnPinch(object sender, PinchEventArgs args)
        {
            var pinchRect = new Rect(args.GetTouchPoint1(this).Position, args.GetTouchPoint2(this).Position);
            // Each update passes the current left and right finger x positions to the helper
            // created at pinch start.
            this.pinchHelper.HandleTwoPointsPinch(this.TimeBar, pinchRect.Left, pinchRect.Right);
            args.Handled = true;
        }

        private void OnPinchFinished(object sender, PinchEventArgs args)
        {
            this.pinchHelper = null;
            args.Handled = true;
        }

        private void OnTap(object sender, TapEventArgs args)
        {
            // A tap is handled as a zero-length drag. Start and stop at the same point, so the
            // single-point overload picks the child under the finger, and that child's period
            // becomes the selection.
            var position = args.GetTouchPoint(this).Position;
            this.StartDragging(position);
            this.StopDragging(position);
            args.Handled = true;
        }

        #endregion
    }
}
