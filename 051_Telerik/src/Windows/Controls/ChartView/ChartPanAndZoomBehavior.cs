/*
 * Turns mouse, wheel and touch input over a chart's adorner canvas into changes of the chart's
 * zoom ranges, Zoom and PanOffset. Mouse down, move and up drive two parallel states:
 * drag-to-zoom, which draws a rubber-band Border and applies the selected fraction of the plot on
 * release, and drag-to-pan, which moves the pan offset relative to the offset saved at the start.
 * Each state is gated by the mode caches, the set of pressed mouse buttons and the optional key
 * combinations. Touch pinch saves the zoom ranges and finger rectangle at its start and recomputes
 * the ranges from that snapshot on every move. Swipe and its inertia pan, and a touch drag starts
 * drag-to-zoom. The dependency-property callbacks copy values into cache fields that every handler
 * reads.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Charting;
    using Telerik.Windows.Data;
    using Telerik.Windows.Input.Touch;

    /// <summary>
    /// Represents a chart behavior that allows for dynamically panning and zooming in a chart instance.
    /// </summary>
    public class ChartPanAndZoomBehavior : ChartBehavior
    {
        /// <summary>Identifies the <see cref="ZoomMode" /> dependency property.</summary>
        public static readonly DependencyProperty ZoomModeProperty =
            DependencyProperty.Register(nameof(ZoomMode), typeof(ChartPanZoomMode), typeof(ChartPanAndZoomBehavior), new PropertyMetadata(ChartPanZoomMode.Horizontal, OnZoomModeChanged));

        /// <summary>Identifies the <see cref="PanMode" /> dependency property.</summary>
        public static readonly DependencyProperty PanModeProperty =
            DependencyProperty.Register(nameof(PanMode), typeof(ChartPanZoomMode), typeof(ChartPanAndZoomBehavior), new PropertyMetadata(ChartPanZoomMode.Horizontal, OnPanModeChanged));

        /// <summary>Identifies the <see cref="DragMode" /> dependency property.</summary>
        public static readonly DependencyProperty DragModeProperty =
      DependencyProperty.Register(nameof(DragMode), typeof(ChartDragMode), typeof(ChartPanAndZoomBehavior), new PropertyMetadata(ChartDragMode.Zoom, OnDragModeChanged));

        /// <summary>Identifies the <see cref="MouseWheelMode" /> dependency property.</summary>
        public static readonly DependencyProperty MouseWheelModeProperty =
            DependencyProperty.Register(nameof(MouseWheelMode), typeof(ChartMouseWheelMode), typeof(ChartPanAndZoomBehavior), new PropertyMetadata(ChartMouseWheelMode.Default, OnMouseWheelModeChanged));

        /// <summary>
        /// Each wheel notch multiplies or divides the zoom by this factor, so a zoom of 2 becomes
        /// 2.2 on a positive delta or about 1.818 on a negative one, before clamping to the min and
        /// max zoom.
        /// </summary>
        private const double ZoomFactor = 1.1;

        /// <summary>
        /// These caches mirror the dependency properties and are written only by the change
        /// callbacks. Their initial values match the registered metadata defaults, so they agree
        /// with the property before any callback has run.
        /// </summary>
        private ChartPanZoomMode zoomModeCache = ChartPanZoomMode.Horizontal;
        private ChartPanZoomMode panModeCache = ChartPanZoomMode.Horizontal;
        private ChartDragMode dragModeCache = ChartDragMode.Zoom;
        /// <summary>
        /// Mouse buttons currently held over the adorner canvas, added on each non-touch MouseDown
        /// and removed on MouseUp. Being a set, a repeated press of the same button is stored once.
        /// The default start rules and the key-combination checks all read it.
        /// </summary>
        private HashSet<MouseButton> mousePressedButtons = new HashSet<MouseButton>();
        /// <summary>
        /// When either list is non-empty, its combinations replace the default left-button rule for
        /// starting and continuing that drag.
        /// </summary>
        private List<ChartKeyCombination> dragToZoomKeyCombinations = new List<ChartKeyCombination>();
        private List<ChartKeyCombination> dragToPanKeyCombinations = new List<ChartKeyCombination>();
        /// <summary>
        /// Non-null only between a valid pinch start and pinch finish. While set, mouse down starts
        /// no drag, and OnPinch and the pinch math read their starting values from it.
        /// </summary>
        private PinchContext pinchContext;
        /// <summary>
        /// Set when a swipe ends while panning and cleared when inertia finishes. It lets the
        /// inertia handlers act only on inertia that follows a real pan swipe.
        /// </summary>
        private bool swipeWasValid;

        /// <summary>
        /// Fractions in the range 0 to 1 of the plot clip covered by the rubber band, with Y
        /// measured from the top. They are rewritten on every rectangle update and read by
        /// UpdatePanAndZoom when the drag finishes.
        /// </summary>
        private double rangeStartY;
        private double rangeEndY;
        private double rangeStartX;
        private double rangeEndX;
        /// <summary>
        /// The rubber-band Border, created once and reused across templates. It is collapsed
        /// whenever no drag-to-zoom is active.
        /// </summary>
        private Border dragSelectionVisual;
        private bool isDragToZoom;
        /// <summary>
        /// Adorner-canvas coordinates of the point where the zoom drag began, the fixed corner of
        /// the selection rectangle.
        /// </summary>
        private Point dragToZoomStartPosition;

        // state for the pan flow
        private bool isDragToPan;
        /// <summary>
        /// The pan is computed absolutely from this start point and start offset rather than by
        /// adding up per-move deltas, so repeated moves cannot drift. The wheel handlers reset both
        /// when they change the offset mid-drag.
        /// </summary>
        private Point dragToPanStartPosition;
        private Point dragToPanStartPanOffset;
        private ChartMouseWheelMode mouseWheelModeCache;

        /// <summary>
        /// Gets or sets the dimension (ex. vertical, horizontal, both) in which the <see cref="RadCartesianChart"/> can be zoomed in or out.
        /// </summary>
        public ChartPanZoomMode ZoomMode
        {
            get
            {
                // Returns the cache rather than calling GetValue. The setter goes through
                // SetValue, and the change callback then refreshes the cache.
                return this.zoomModeCache;
            }

            set
            {
                this.SetValue(ZoomModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the dimension (ex. vertical, horizontal, both) in which the <see cref="RadCartesianChart"/> can be panned.
        /// </summary>
        public ChartPanZoomMode PanMode
        {
            get
            {
                return this.panModeCache;
            }

            set
            {
                this.SetValue(PanModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the dimension (ex. vertical, horizontal, both) in which the <see cref="RadCartesianChart"/> can be dragged (zoom/pan mode).
        /// </summary>
        public ChartDragMode DragMode
        {
            get
            {
                return this.dragModeCache;
            }

            set
            {
                this.SetValue(DragModeProperty, value);
            }
        }

        /// <summary>
        /// True when either the pan mode or the zoom mode has the horizontal bit set.
        /// </summary>
        internal bool IsHorizontalPanOrZoomEnabled
        {
            get
            {
                return this.IsHorizontalPanEnabled || this.IsHorizontalZoomEnabled;
            }
        }

        internal bool IsVerticalPanOrZoomEnabled
        {
            get
            {
                return this.IsVerticalPanEnabled || this.IsVerticalZoomEnabled;
            }
        }

        /// <summary>
        /// A bit test, so any mode value whose bits include Horizontal counts, not only Horizontal
        /// itself.
        /// </summary>
        private bool IsHorizontalZoomEnabled => (this.zoomModeCache & ChartPanZoomMode.Horizontal) == ChartPanZoomMode.Horizontal;

        private bool IsVerticalZoomEnabled => (this.zoomModeCache & ChartPanZoomMode.Vertical) == ChartPanZoomMode.Vertical;

        private bool IsHorizontalPanEnabled => (this.panModeCache & ChartPanZoomMode.Horizontal) == ChartPanZoomMode.Horizontal;

        private bool IsVerticalPanEnabled => (this.panModeCache & ChartPanZoomMode.Vertical) == ChartPanZoomMode.Vertical;

        /// <inheritdoc />
        protected override void OnChartTemplateChanged(Canvas oldAdornerContainer, Canvas adornerContainer)
        {
            // Unsubscribing from the old canvas first keeps the handlers from firing twice after a
            // template change.
            this.DetachAdornerContainerEvents(oldAdornerContainer);
            this.InitializeDragSelectionVisual();

            // A WPF element can have only one visual parent, so the reused Border is taken off any
            // earlier canvas before it is added to the new one.
            adornerContainer.Children.Add(this.dragSelectionVisual.DisconnectIfChildOfAnotherCanvas());
            this.AttachAdornerContainerEvents(adornerContainer);
        }

        /// <inheritdoc />
        protected override void OnDetached()
        {
            // Removes the rubber band and unsubscribes from both the canvas and the touch events.
            // A detached behavior then reacts to no further input.
            base.OnDetached();

            if (this.AdornerContainer != null)
            {
                this.AdornerContainer.Children.Remove(this.dragSelectionVisual);
                this.DetachAdornerContainerEvents(this.AdornerContainer);
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ChartPanAndZoomBehavior"/> class.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable requires this override so clones are of this type. The copy starts with
            // default field state.
            return new ChartPanAndZoomBehavior();
        }

        /// <summary>
        /// The zoom mode decides whether touch drag handlers exist at all, so they are rebuilt. The
        /// chart area is then invalidated so it redraws with the new mode. Before the behavior is
        /// attached, chart is null and only the cache is updated.
        /// </summary>
        private static void OnZoomModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            if (target is ChartPanAndZoomBehavior @this)
            {
                @this.zoomModeCache = (ChartPanZoomMode)args.NewValue;

                @this.EstablishDragHandlers();

                if (@this.chart != null)
                {
                    @this.chart.chartArea.Invalidate(ChartAreaInvalidateFlags.All);
                }
            }
        }

        /// <summary>
        /// Pan mode does not affect the touch drag handlers, so unlike the zoom callback this one
        /// only refreshes the cache and invalidates the chart.
        /// </summary>
        private static void OnPanModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            if (target is ChartPanAndZoomBehavior @this)
            {
                @this.panModeCache = (ChartPanZoomMode)args.NewValue;

                if (@this.chart != null)
                {
                    @this.chart.chartArea.Invalidate(ChartAreaInvalidateFlags.All);
                }
            }
        }

        /// <summary>
        /// The drag mode picks the touch trigger in EstablishDragHandlers, so the handlers are
        /// rebuilt. No invalidation is done here.
        /// </summary>
        private static void OnDragModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            if (target is ChartPanAndZoomBehavior @this)
            {
                @this.dragModeCache = (ChartDragMode)args.NewValue;

                @this.EstablishDragHandlers();
            }
        }

        /// <summary>
        /// Mouse events promoted from touch are ignored because touch reaches this behavior through
        /// the TouchManager handlers. The button is recorded before the start checks run, so the
        /// default rule sees the left button as held.
        /// </summary>
        private void AdornerContainerMouseDown(object sender, MouseButtonEventArgs e)
        {
            var isTouchInput = TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement);
            if (isTouchInput)
            {
                return;
            }

            this.mousePressedButtons.Add(e.ChangedButton);
            this.OnAdornerContainerMouseDown(e.GetPosition(this.AdornerContainer));
        }
        private void AdornerContainerMouseUp(object sender, MouseButtonEventArgs e)
        {
            var isTouchInput = TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement);
            if (isTouchInput)
            {
                return;
            }

            // The button is removed before the finishing checks. IsStillDragToZoom and
            // IsStillDragToPan then see it released and end the gesture.
            this.mousePressedButtons.Remove(e.ChangedButton);
            this.OnAdornerContainerMouseUp(e.GetPosition(this.AdornerContainer));
        }


        private void OnAdornerContainerMouseDown(Point position)
        {
            // Presses outside the plot area's layout slot, or during a pinch, start nothing.
            if (!this.plotArea.layoutSlot.Contains(position.X, position.Y))
            {
                return;
            }

            if (this.pinchContext != null)
            {
                return;
            }

            // Both starts are tried on the same press. If the key combinations or modes allow
            // both, a zoom and a pan can run together.
            this.HandleDragToZoomStarting(position, false);
            this.HandleDragToPanStarting(position, false);

            if (this.isDragToZoom || this.isDragToPan)
            {
                // Capturing the mouse keeps move and up events coming even when the pointer leaves
                // the canvas, so a drag always gets its finishing call.
                this.AdornerContainer.CaptureMouse();
            }
        }

        private void OnAdornerContainerMouseUp(Point position)
        {
            // A finish call can leave a drag active while another of its combinations is still
            // held. Capture is released only once neither drag remains.
            this.HandleDragToZoomFinishing(position);
            this.HandleDragToPanFinishing();

            if (!this.isDragToZoom && !this.isDragToPan)
            {
                this.AdornerContainer.ReleaseMouseCapture();
            }
        }

        private void AdornerContainerMouseMove(object sender, MouseEventArgs e)
        {
            var isTouchInput = TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement);
            if (isTouchInput)
            {
                return;
            }

            Point currentPosition = e.GetPosition(this.AdornerContainer);

            // Both handlers run on every move and each returns at once when its drag is inactive.
            this.HandleDragToZoom(currentPosition);
            this.HandleDragToPan(currentPosition);
        }

        /// <summary>
        /// Turns a selection, given as fractions 0 to 1 of the visible plot (from
        /// UpdateRelativePosition), into new zoom ranges. An axis is only changed while its zoom is
        /// below MaxZoom. For example, with a horizontal range of 0.2 to 0.6 (span 0.4) and a
        /// selection of 0.25 to 0.5, the new range is 0.3 to 0.4.
        /// </summary>
        private void UpdatePanAndZoom(double startX, double endX, double startY, double endY)
        {
            RadCartesianChart cartesianChart = (RadCartesianChart)this.chart;

            if (this.IsHorizontalZoomEnabled)
            {
                if (cartesianChart.Zoom.Width < cartesianChart.MaxZoom.Width)
                {
                    double zoomRange = (double)(this.chart.horizontalZoomRange.Maximum - this.chart.horizontalZoomRange.Minimum);
                    double rangeStart = cartesianChart.HorizontalZoomRangeStart + startX * zoomRange;
                    double rangeEnd = cartesianChart.HorizontalZoomRangeStart + endX * zoomRange;
                    // A selection narrower than 1/MaxZoom would zoom past the limit. It is
                    // replaced by a span exactly 1/MaxZoom wide. That span is placed at
                    // zoomCenterMultiplier, the selection start as a share of the space left
                    // outside the selection, times zoomDiff, the current span minus the minimal
                    // span. For example, with Zoom 2, MaxZoom 10, startX 0.2 and endX 0.25,
                    // zoomDiff is 0.4 and the multiplier is 0.2/0.95 ≈ 0.21. The range starts
                    // about 0.084 past the current start and is 0.1 wide.
                    if (rangeEnd - rangeStart < 1 / cartesianChart.MaxZoom.Width)
                    {
                        var zoomDiff = 1 / cartesianChart.Zoom.Width - 1 / cartesianChart.MaxZoom.Width;
                        var zoomCenterMultiplier = startX / (1 - (endX - startX));
                        rangeStart = cartesianChart.HorizontalZoomRangeStart + zoomCenterMultiplier * zoomDiff;
                        rangeEnd = rangeStart + 1 / cartesianChart.MaxZoom.Width;
                    }

                    cartesianChart.HorizontalZoomRangeStart = rangeStart;
                    cartesianChart.HorizontalZoomRangeEnd = rangeEnd;
                }
            }

            if (this.IsVerticalZoomEnabled)
            {
                if (cartesianChart.Zoom.Height < cartesianChart.MaxZoom.Height)
                {
                    double zoomRange = (double)(this.chart.verticalZoomRange.Maximum - this.chart.verticalZoomRange.Minimum);
                    // Screen Y grows downward while the range grows upward, so the selection's
                    // bottom (endY) sets the range start. A selection from 0.1 to 0.3 of the
                    // height maps to 0.7 to 0.9 of the current span.
                    double rangeStart = cartesianChart.VerticalZoomRangeStart + (1 - endY) * zoomRange;
                    double rangeEnd = cartesianChart.VerticalZoomRangeStart + (1 - startY) * zoomRange;
                    if (rangeEnd - rangeStart < 1 / cartesianChart.MaxZoom.Height)
                    {
                        var zoomDiff = 1 / cartesianChart.Zoom.Height - 1 / cartesianChart.MaxZoom.Height;
                        // Same clamping as the horizontal case, with the distance below the
                        // selection, 1 - endY, as the share of the remaining space.
                        var zoomCenterMultiplier = (1 - endY) / (1 - (endY - startY));
                        rangeStart = cartesianChart.VerticalZoomRangeStart + zoomCenterMultiplier * zoomDiff;
                        rangeEnd = rangeStart + 1 / cartesianChart.MaxZoom.Height;
                    }

                    cartesianChart.VerticalZoomRangeStart = rangeStart;
                    cartesianChart.VerticalZoomRangeEnd = rangeEnd;
                }
            }
        }

        private void AttachAdornerContainerEvents(Canvas adornerContainer)
        {
            if (adornerContainer == null)
            {
                return;
            }

            adornerContainer.MouseDown += this.AdornerContainerMouseDown;
            adornerContainer.MouseUp += this.AdornerContainerMouseUp;
            adornerContainer.MouseMove += this.AdornerContainerMouseMove;
            adornerContainer.MouseWheel += this.AdornerContainerMouseWheel;

            // Touch handlers are registered on the chart rather than the canvas, so touch points
            // are later read relative to the chart.
            this.AttachTouchHandlers();
        }

        private void DetachAdornerContainerEvents(Canvas adornerContainer)
        {
            if (adornerContainer == null)
            {
                return;
            }

            adornerContainer.MouseDown -= this.AdornerContainerMouseDown;
            adornerContainer.MouseUp -= this.AdornerContainerMouseUp;
            adornerContainer.MouseMove -= this.AdornerContainerMouseMove;
            adornerContainer.MouseWheel -= this.AdornerContainerMouseWheel;

            this.DetachTouchHandlers();
        }

        /// <summary>
        /// Works on one axis. All four finger coordinates are normalized to fractions of the plot
        /// length, and the new finger span is divided by the initial one. A factor above 1 means
        /// the fingers spread, which divides the initial zoom span and so zooms in. Because the
        /// result always derives from the pinch-start snapshot, repeated moves do not compound.
        /// </summary>
        private static CartesianPinchZoomResult CalculatePinchZoomResult(CartesianPinchZoomContext context)
        {
            double normalizedInitialTopLeft = (context.initialTopLeft - context.plotAreaTopLeft) / context.plotAreaLength;
            double normalizedInitialBottomRight = (context.initialBottomRight - context.plotAreaTopLeft) / context.plotAreaLength;
            double normalizedtopLeft = (context.newTopLeft - context.plotAreaTopLeft) / context.plotAreaLength;
            double normalizedBottomRight = (context.newBottomRight - context.plotAreaTopLeft) / context.plotAreaLength;

            double rescaleFactor = (normalizedBottomRight - normalizedtopLeft) / (normalizedInitialBottomRight - normalizedInitialTopLeft);

            // no zoom
            if (rescaleFactor == 1)
            {
                // An unchanged finger span restores the initial zoom span with no offset, so the
                // range snaps back to where the pinch began.
                return new CartesianPinchZoomResult
                {
                    isValid = true,
                    offset = 0,
                    newZoomRange = (double)(context.initialZoomRange.maximum - context.initialZoomRange.minimum)
                };
            }

            // NaN or infinity comes from a zero starting span, for example when both touches share
            // this coordinate. A result is also rejected if it would zoom in when the pinch already
            // began at MaxZoom, or zoom out when it began at MinZoom.
            bool resultIsInvalid = !LinearAxisModel.IsValidDouble(rescaleFactor) || (rescaleFactor > 1 && context.initialZoom >= context.maxZoom) ||
               (rescaleFactor < 1 && context.initialZoom <= context.minZoom);
            if (resultIsInvalid)
            {
                // The caller leaves the axis unchanged when the result is invalid.
                return CartesianPinchZoomResult.InvalidResult;
            }

            double startingZoomRange = (double)(context.initialZoomRange.maximum - context.initialZoomRange.minimum);
            double newZoomRange = startingZoomRange / rescaleFactor;
            // Clamping the span to between 1/maxZoom and 1/minZoom keeps the zoom within its
            // limits even when the fingers move far.
            newZoomRange = RadMath.Coerce(newZoomRange, 1 / context.maxZoom, 1 / context.minZoom);

            // The initial finger midpoint, scaled by the zoom change, is where that point would
            // land without panning. The shift of the current midpoint from it becomes a pan. For
            // example, on a 0 to 1 range with fingers going from 0.4–0.6 to 0.3–0.7, the factor is
            // 2 and the span 0.5. The fixed point is 1.0 and the current point 0.5, so the offset
            // is -0.5 × 0.5 = -0.25, and the caller sets the range 0.25 to 0.75.
            double normalizedFixedPoint = (normalizedInitialTopLeft + normalizedInitialBottomRight) / 2 * rescaleFactor; // where the panning origin transforms
            double normalizedCurrentPoint = (normalizedtopLeft + normalizedBottomRight) / 2;
            double offset = normalizedCurrentPoint - normalizedFixedPoint;
            offset *= newZoomRange;

            return new CartesianPinchZoomResult
            {
                isValid = true,
                offset = offset,
                newZoomRange = newZoomRange,
            };
        }

        private void AttachTouchHandlers()
        {
            TouchManager.AddPinchStartedEventHandler(this.chart, this.OnPinchStarted);
            TouchManager.AddPinchEventHandler(this.chart, this.OnPinch);
            TouchManager.AddPinchFinishedEventHandler(this.chart, this.OnPinchFinished);

            TouchManager.AddSwipeStartedEventHandler(this.chart, this.OnSwipeStarted, false);
            TouchManager.AddSwipeEventHandler(this.chart, this.OnSwipe);
            TouchManager.AddSwipeFinishedEventHandler(this.chart, this.OnSwipeFinished);
            TouchManager.AddSwipeInertiaStartedEventHandler(this.chart, this.OnSwipeInertiaStarted, false);
            TouchManager.AddSwipeInertiaEventHandler(this.chart, this.OnSwipeInertia);
            TouchManager.AddSwipeInertiaFinishedEventHandler(this.chart, this.OnSwipeInertiaFinished);
            // Touch drag handlers are set up separately because they are rebuilt whenever the zoom
            // mode or drag mode changes.
            this.EstablishDragHandlers();
        }

        private void DetachTouchHandlers()
        {
            TouchManager.RemovePinchStartedEventHandler(this.chart, this.OnPinchStarted);
            TouchManager.RemovePinchEventHandler(this.chart, this.OnPinch);
            TouchManager.RemovePinchFinishedEventHandler(this.chart, this.OnPinchFinished);

            TouchManager.RemoveSwipeStartedEventHandler(this.chart, this.OnSwipeStarted);
            TouchManager.RemoveSwipeEventHandler(this.chart, this.OnSwipe);
            TouchManager.RemoveSwipeFinishedEventHandler(this.chart, this.OnSwipeFinished);
            TouchManager.RemoveSwipeInertiaStartedEventHandler(this.chart, this.OnSwipeInertiaStarted);
            TouchManager.RemoveSwipeInertiaEventHandler(this.chart, this.OnSwipeInertia);
            TouchManager.RemoveSwipeInertiaFinishedEventHandler(this.chart, this.OnSwipeInertiaFinished);
            // The drag handlers are detached here too, so detaching leaves no touch handler
            // registered.
            this.DetachDragHandlers();
        }

        /// <summary>
        /// Detaching first keeps repeated calls from stacking handlers. No drag handlers exist when
        /// the zoom mode or drag mode is None. A touch drag always feeds drag-to-zoom. DragMode
        /// only picks the starting gesture, and swipes carry touch panning.
        /// </summary>
        private void EstablishDragHandlers()
        {
            if (this.chart == null)
            {
                return;
            }

            this.DetachDragHandlers();

            if (this.zoomModeCache == ChartPanZoomMode.None || this.dragModeCache == ChartDragMode.None)
            {
                return;
            }

            TouchDragStartTrigger trigger = this.dragModeCache == ChartDragMode.Pan ?
                TouchDragStartTrigger.TapAndHold :
                TouchDragStartTrigger.TapHoldAndMove;

            TouchManager.SetDragStartTrigger(this.chart, trigger);
            TouchManager.AddDragStartedEventHandler(this.chart, this.OnDragStarted);
            TouchManager.AddDragEventHandler(this.chart, this.OnDrag);
            TouchManager.AddDragFinishedEventHandler(this.chart, this.OnDragFinished);
        }

        private void DetachDragHandlers()
        {
            if (this.chart == null)
            {
                return;
            }

            TouchManager.RemoveDragStartedEventHandler(this.chart, this.OnDragStarted);
            TouchManager.RemoveDragEventHandler(this.chart, this.OnDrag);
            TouchManager.RemoveDragFinishedEventHandler(this.chart, this.OnDragFinished);
        }

        /// <summary>
        /// A pinch starts only on a Cartesian chart with both fingers inside the panned plot clip.
        /// Any mouse or touch drag in progress is cancelled first so it cannot fight the pinch. The
        /// zoom ranges and zoom are snapshotted for CalculatePinchZoomResult.
        /// </summary>
        private void OnPinchStarted(object sender, PinchEventArgs args)
        {
            if (!this.IsPinchValid(args))
            {
                return;
            }

            this.CeaseActiveActions();

            this.pinchContext = new PinchContext
            {
                initialHorizontalZoomRange = this.chart.horizontalZoomRange,
                initialVerticalZoomRange = this.chart.verticalZoomRange,
                initialPinchZoom = this.chart.zoomCache,
            };

            UIElement target = (UIElement)sender;
            // A Rect built from two points spans both whatever the finger order, so X and Top are
            // always the smaller coordinates.
            Rect touches = new Rect(
                args.GetTouchPoint1(target).Position,
                args.GetTouchPoint2(target).Position);

            this.pinchContext.initialTopLeft = new Point(touches.X, touches.Top);
            this.pinchContext.initialBottomRight = new Point(touches.Right, touches.Bottom);

            args.Handled = true;
        }

        private void CeaseActiveActions()
        {
            this.CeaseDragToZoomAction();
            this.CeaseDragToPanAction();
        }

        private void OnPinch(object sender, PinchEventArgs args)
        {
            // Moves are ignored when the pinch was rejected at its start, because no context was
            // created.
            if (this.pinchContext == null)
            {
                return;
            }

            UIElement target = (UIElement)sender;
            Rect touches = new Rect(
                args.GetTouchPoint1(target).Position,
                args.GetTouchPoint2(target).Position);

            this.HandleTwoPointsPinch(
                       new Point(touches.X, touches.Top),
                       new Point(touches.Right, touches.Bottom));

            args.Handled = true;
        }

        private void OnPinchFinished(object sender, PinchEventArgs args)
        {
            if (this.pinchContext == null)
            {
                return;
            }

            // Clearing the context ends the pinch and lets mouse presses start drags again.
            this.pinchContext = null;
            args.Handled = true;
        }

        private void OnSwipeStarted(object sender, TouchEventArgs args)
        {
            // A swipe pans only when DragMode is Pan and the pan mode is not None. It is handled
            // only when the pan actually started, so other handlers still see swipes this behavior
            // ignores.
            Point touchPoint = args.GetTouchPoint(this.chart).Position;
            if (!this.plotArea.layoutSlot.Contains(touchPoint.X, touchPoint.Y))
            {
                return;
            }

            this.HandleDragToPanStarting(touchPoint, true);

            if (this.isDragToPan)
            {
                args.Handled = true;
            }
        }

        private void OnSwipe(object sender, SwipeEventArgs args)
        {
            Point touchPoint = args.GetTouchPoint(this.chart).Position;
            // With no pan active, HandleDragToPan returns and the swipe passes through unhandled.
            this.HandleDragToPan(touchPoint);

            if (this.isDragToPan)
            {
                args.Handled = true;
            }
        }

        private void OnSwipeFinished(object sender, TouchEventArgs args)
        {
            // mark higher level handlers as handled after pan is done
            if (this.isDragToPan)
            {
                args.Handled = true;
                this.swipeWasValid = true;
            }

            this.HandleDragToPanFinishing();
        }

        private void OnSwipeInertiaStarted(object sender, RadRoutedEventArgs args)
        {
            // Inertia is claimed only in Pan drag mode after a swipe that really panned.
            if (this.panModeCache == ChartPanZoomMode.None || this.dragModeCache != ChartDragMode.Pan || !this.swipeWasValid)
            {
                return;
            }

            args.Handled = true;
        }

        private void OnSwipeInertia(object sender, SwipeInertiaEventArgs args)
        {
            if (this.panModeCache == ChartPanZoomMode.None || this.dragModeCache != ChartDragMode.Pan || !this.swipeWasValid)
            {
                return;
            }

            // Inertia deltas are added to the current offset one step at a time, unlike the drag
            // pan, which is computed from a saved start.
            Point panOffset = this.chart.panOffsetCache;
            if (this.IsHorizontalPanEnabled)
            {
                panOffset.X += args.HorizontalChange;
            }
            if (this.IsVerticalPanEnabled)
            {
                panOffset.Y += args.VerticalChange;
            }

            this.chart.PanOffset = panOffset;
            args.Handled = true;
        }

        private void OnSwipeInertiaFinished(object sender, RadRoutedEventArgs args)
        {
            if (this.panModeCache == ChartPanZoomMode.None || this.dragModeCache != ChartDragMode.Pan || !this.swipeWasValid)
            {
                return;
            }

            args.Handled = true;
            // Clearing the flag stops later inertia of an unrelated swipe from panning.
            this.swipeWasValid = false;
        }

        private void OnDragStarted(object sender, TouchEventArgs args)
        {
            // A touch drag starts drag-to-zoom with isDragGesture set. That skips the mouse-button
            // and key-combination rules, leaving only the zoom mode check.
            Point touchPoint = args.GetTouchPoint(this.chart).Position;
            if (!this.plotArea.layoutSlot.Contains(touchPoint.X, touchPoint.Y))
            {
                return;
            }

            this.HandleDragToZoomStarting(touchPoint, true);

            if (this.isDragToZoom)
            {
                args.Handled = true;
            }
        }

        private void OnDrag(object sender, TouchEventArgs args)
        {
            Point touchPoint = args.GetTouchPoint(this.chart).Position;
            this.HandleDragToZoom(touchPoint);

            if (this.isDragToZoom)
            {
                args.Handled = true;
            }
        }

        private void OnDragFinished(object sender, TouchEventArgs args)
        {
            // mark higher level handlers as handled after zoom is done
            if (this.isDragToZoom)
            {
                args.Handled = true;
            }

            Point touchPoint = args.GetTouchPoint(this.chart).Position;
            // For touch, no mouse button is held, so with the default rule IsStillDragToZoom is
            // false and the selection is applied here.
            this.HandleDragToZoomFinishing(touchPoint);
        }

        private bool IsPinchValid(PinchEventArgs args)
        {
            // Non-Cartesian charts never start a pinch.
            RadCartesianChart cartesianChart = this.chart as RadCartesianChart;
            if (cartesianChart == null)
            {
                return false;
            }

            Point first = args.GetTouchPoint1(cartesianChart).Position;
            Point second = args.GetTouchPoint2(cartesianChart).Position;
            RadRect graphClipArea = cartesianChart.PlotAreaClip;
            // PlotAreaClip is shifted by the pan offset before the containment test, so both
            // fingers must lie inside the plot as currently panned.
            graphClipArea.X += this.chart.panOffsetCache.X;
            graphClipArea.Y += this.chart.panOffsetCache.Y;

            bool resultIsValid = graphClipArea.Contains(first.X, first.Y) && graphClipArea.Contains(second.X, second.Y);
            return resultIsValid;
        }

        private void HandleTwoPointsPinch(Point newTopLeft, Point newBottomRight)
        {
            RadCartesianChart cartesianChart = this.chart as RadCartesianChart;
            if (cartesianChart == null)
            {
                return;
            }

            // The same panned clip is the reference the finger positions are normalized against.
            RadRect plotArea = this.chart.PlotAreaClip;
            plotArea.X += this.chart.panOffsetCache.X;
            plotArea.Y += this.chart.panOffsetCache.Y;

            if (this.IsHorizontalZoomEnabled)
            {
                CartesianPinchZoomContext context = this.CreateHorizontalPinchGestureContext(cartesianChart, newTopLeft, newBottomRight, plotArea);
                CartesianPinchZoomResult result = CalculatePinchZoomResult(context);
                if (result.isValid)
                {
                    // The horizontal range is anchored at the initial minimum, less the offset,
                    // and extended by the new span.
                    cartesianChart.HorizontalZoomRangeStart = (double)this.pinchContext.initialHorizontalZoomRange.minimum - result.offset;
                    cartesianChart.HorizontalZoomRangeEnd = cartesianChart.HorizontalZoomRangeStart + result.newZoomRange;
                }
            }

            if (this.IsVerticalZoomEnabled)
            {
                CartesianPinchZoomContext context = this.CreateVerticalPinchGestureContext(cartesianChart, newTopLeft, newBottomRight, plotArea);
                CartesianPinchZoomResult result = CalculatePinchZoomResult(context);
                if (result.isValid)
                {
                    // The vertical range is anchored at its initial maximum and extends downward
                    // by the new span, because screen Y runs opposite to the value axis.
                    cartesianChart.VerticalZoomRangeEnd = (double)this.pinchContext.initialVerticalZoomRange.maximum + result.offset;
                    cartesianChart.VerticalZoomRangeStart = cartesianChart.VerticalZoomRangeEnd - result.newZoomRange;
                }
            }
        }

        private CartesianPinchZoomContext CreateHorizontalPinchGestureContext(RadCartesianChart cartesianChart, Point newTopLeft, Point newBottomRight, RadRect plotArea)
        {
            // Fills the context with the X components and the width limits, so
            // CalculatePinchZoomResult can work on one axis only.
            CartesianPinchZoomContext result = new CartesianPinchZoomContext
            {
                cartesianChart = cartesianChart,
                initialTopLeft = this.pinchContext.initialTopLeft.X,
                initialBottomRight = this.pinchContext.initialBottomRight.X,
                newTopLeft = newTopLeft.X,
                newBottomRight = newBottomRight.X,
                plotAreaTopLeft = plotArea.X,
                plotAreaLength = plotArea.Width,
                initialZoomRange = this.pinchContext.initialHorizontalZoomRange,
                initialZoom = this.pinchContext.initialPinchZoom.Width,
                minZoom = cartesianChart.minZoomCache.Width,
                maxZoom = cartesianChart.maxZoomCache.Width,
            };

            return result;
        }

        private CartesianPinchZoomContext CreateVerticalPinchGestureContext(RadCartesianChart cartesianChart, Point newTopLeft, Point newBottomRight, RadRect plotArea)
        {
            // Same as the horizontal context but with Y components, plot height and height zoom
            // limits.
            CartesianPinchZoomContext result = new CartesianPinchZoomContext
            {
                cartesianChart = cartesianChart,
                initialTopLeft = this.pinchContext.initialTopLeft.Y,
                initialBottomRight = this.pinchContext.initialBottomRight.Y,
                newTopLeft = newTopLeft.Y,
                newBottomRight = newBottomRight.Y,
                plotAreaTopLeft = plotArea.Y,
                plotAreaLength = plotArea.Height,
                initialZoomRange = this.pinchContext.initialVerticalZoomRange,
                initialZoom = this.pinchContext.initialPinchZoom.Height,
                minZoom = cartesianChart.minZoomCache.Height,
                maxZoom = cartesianChart.maxZoomCache.Height,
            };

            return result;
        }

        /// <summary>
        /// Rescales each enabled axis about the centre of its pinch-start range. For example, a
        /// range of 0.2 to 0.6 with factor 2 becomes a span of 0.2 around 0.4, that is 0.3 to 0.5.
        /// It reads pinchContext, so it needs an active pinch.
        /// </summary>
        private void HandleNoPointsPinch(double factor)
        {
            RadCartesianChart cartesianChart = this.chart as RadCartesianChart;
            if (cartesianChart == null)
            {
                return;
            }

            if (this.IsHorizontalZoomEnabled)
            {
                double initialZoomRange = (double)(this.pinchContext.initialHorizontalZoomRange.maximum - this.pinchContext.initialHorizontalZoomRange.minimum);
                double newZoomRange = initialZoomRange / factor;
                double zoomCenter = (double)(this.pinchContext.initialHorizontalZoomRange.minimum + this.pinchContext.initialHorizontalZoomRange.maximum) / 2;
                cartesianChart.HorizontalZoomRangeStart = zoomCenter - newZoomRange / 2;
                cartesianChart.HorizontalZoomRangeEnd = cartesianChart.HorizontalZoomRangeStart + newZoomRange;
            }

            if (this.IsVerticalZoomEnabled)
            {
                double initialZoomRange = (double)(this.pinchContext.initialVerticalZoomRange.maximum - this.pinchContext.initialVerticalZoomRange.minimum);
                double newZoomRange = initialZoomRange / factor;
                double zoomCenter = (double)(this.pinchContext.initialVerticalZoomRange.minimum + this.pinchContext.initialVerticalZoomRange.maximum) / 2;
                cartesianChart.VerticalZoomRangeStart = zoomCenter - newZoomRange / 2;
                cartesianChart.VerticalZoomRangeEnd = cartesianChart.VerticalZoomRangeStart + newZoomRange;
            }
        }

        /// <summary>
        /// Gets all the key combinations for which the drag to zoom will be enabled.
        /// </summary>
        public List<ChartKeyCombination> DragToZoomKeyCombinations
        {
            get
            {
                return this.dragToZoomKeyCombinations;
            }
        }

        /// <summary>
        /// Gets or sets a double that represents a threshold that must be overcome before the zoom is applied.
        /// In pixel length.
        /// </summary>
        public double DragToZoomThreshold { get; set; }

        /// <summary>
        /// Cancels the effect of drag to zoom.
        /// </summary>
        public void CancelDragToZoom()
        {
            // Hides the rubber band and ends the drag without applying any zoom.
            this.CeaseDragToZoomAction();
        }

        private void HandleDragToZoomStarting(Point position, bool isDragGesture)
        {
            // A second button press during an active zoom drag does not move its start point.
            if (this.isDragToZoom)
            {
                return;
            }

            this.isDragToZoom = this.ShouldStartDragToZoom(isDragGesture);
            if (!this.isDragToZoom)
            {
                return;
            }

            // The rectangle is placed at zero size on the start point before it is shown, so the
            // previous selection never flashes.
            this.dragToZoomStartPosition = position;
            this.UpdateZoomRectanglePosition(this.dragToZoomStartPosition);
            this.dragSelectionVisual.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The checks run in order: a zoom mode of None blocks everything, a touch drag always
        /// starts, custom combinations replace the default, and otherwise DragMode must be Zoom
        /// with the left button held.
        /// </summary>
        private bool ShouldStartDragToZoom(bool isDragGesture)
        {
            if (this.zoomModeCache == ChartPanZoomMode.None)
            {
                return false;
            }

            if (isDragGesture)
            {
                return true;
            }

            // Check if there are any custom modifier keys
            if (this.dragToZoomKeyCombinations.Count != 0)
            {
                return this.IsAnyKeyCombinationSatisfied(this.dragToZoomKeyCombinations);
            }

            // Default
            return this.dragModeCache == ChartDragMode.Zoom &&
                   this.mousePressedButtons.Contains(MouseButton.Left);
        }

        private bool IsStillDragToZoom()
        {
            // The handler is still valid
            if (this.zoomModeCache == ChartPanZoomMode.None)
            {
                // Invalid zoom mode
                return false;
            }

            // We have custom modifier keys, so check if they are still pressed
            if (this.dragToZoomKeyCombinations.Count != 0)
            {
                // Only the combinations' mouse buttons are checked here, not their keys. Releasing
                // a modifier key mid-drag does not end it, but releasing the buttons does.
                return this.IsAnyMouseButtonCombinationSatisfied(this.dragToZoomKeyCombinations);
            }

            // Default behavior
            return this.dragModeCache == ChartDragMode.Zoom &&
                   this.mousePressedButtons.Contains(MouseButton.Left);
        }

        private void HandleDragToZoom(Point position)
        {
            if (!this.isDragToZoom)
            {
                return;
            }

            // The rectangle is updated first, and the opacity then reflects whether the drag has
            // passed the threshold.
            this.UpdateZoomRectanglePosition(position);
            this.UpdateZoomRectangleOpacity(position);
        }

        private void HandleDragToZoomFinishing(Point position)
        {
            if (this.isDragToZoom)
            {
                // The drag ends only when its buttons are no longer held. Releasing an unrelated
                // button leaves it running.
                if (!this.IsStillDragToZoom())
                {
                    this.CeaseDragToZoomAction();

                    // The zoom uses the fractions stored by the last rectangle update. The release
                    // position only decides whether the threshold was passed.
                    if (this.IsSelectionValid(position))
                    {
                        this.UpdatePanAndZoom(this.rangeStartX, this.rangeEndX, this.rangeStartY, this.rangeEndY);
                    }
                }
            }
        }

        private void CeaseDragToZoomAction()
        {
            if (this.isDragToZoom)
            {
                this.isDragToZoom = false;
                this.dragSelectionVisual.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Measures the raw rectangle from the start point, before expanding or trimming. The
        /// threshold is compared with a strict "less than", so with the default of 0 a click
        /// without movement is never valid. In Horizontal mode only the width counts: with a
        /// threshold of 10, a drag 15 px wide and 2 px tall passes. Any mode other than Horizontal,
        /// Vertical or Both is rejected.
        /// </summary>
        private bool IsSelectionValid(Point currentPosition)
        {
            Rect positionRectangle = new Rect(this.dragToZoomStartPosition, currentPosition);

            if (this.ZoomMode == ChartPanZoomMode.Horizontal)
            {
                return this.DragToZoomThreshold < positionRectangle.Width;
            }
            else if (this.ZoomMode == ChartPanZoomMode.Vertical)
            {
                return this.DragToZoomThreshold < positionRectangle.Height;
            }

            return this.ZoomMode == ChartPanZoomMode.Both && this.DragToZoomThreshold < positionRectangle.Width && this.DragToZoomThreshold < positionRectangle.Height;
        }

        private void UpdateZoomRectanglePosition(Point currentPosition)
        {
            Rect positionRectangle = new Rect(this.dragToZoomStartPosition, currentPosition);

            // In Horizontal mode the band always spans the whole plot height, and in Vertical mode
            // the whole width. In Both mode it follows the pointer on both axes.
            if (this.zoomModeCache == ChartPanZoomMode.Horizontal)
            {
                positionRectangle = this.ExpandToVerticalRect(positionRectangle);
            }
            else if (this.zoomModeCache == ChartPanZoomMode.Vertical)
            {
                positionRectangle = this.ExpandToHorizontalRect(positionRectangle);
            }

            // Trimming keeps the band inside the plot even when the pointer goes outside under
            // mouse capture.
            positionRectangle = this.TrimSelectionRectangle(positionRectangle);

            this.UpdateRelativePosition(positionRectangle);

            this.SetSelectionRectanglePosition(positionRectangle);
        }

        private void UpdateZoomRectangleOpacity(Point position)
        {
            // The opacity changes only when a threshold is set. Below it the band is dimmed to
            // 0.33; once past it, ClearValue restores the opacity from the style or the default.
            if (this.DragToZoomThreshold != 0)
            {
                if (this.IsSelectionValid(position))
                {
                    this.dragSelectionVisual.ClearValue(UIElement.OpacityProperty);
                }
                else
                {
                    this.dragSelectionVisual.Opacity = 0.33;
                }
            }
        }

        private Rect ExpandToVerticalRect(Rect positionRectangle)
        {
            // Takes the top from the plot layout slot and the height from the plot clip.
            positionRectangle.Y = this.chart.plotAreaLayoutSlot.Y;
            positionRectangle.Height = this.chart.PlotAreaClip.Height;
            return positionRectangle;
        }

        private Rect ExpandToHorizontalRect(Rect positionRectangle)
        {
            positionRectangle.X = this.chart.plotAreaLayoutSlot.X;
            positionRectangle.Width = this.chart.PlotAreaClip.Width;
            return positionRectangle;
        }

        private Rect TrimSelectionRectangle(Rect positionRectangle)
        {
            Rect trimedRectangle = new Rect();
            // Clamps each edge into the plot layout slot. For example, with a slot from 50 to 450
            // and a rectangle at X 30 with width 100, X becomes 50 and the width becomes 130 - 50
            // = 80.
            trimedRectangle.X = RadMath.Coerce(positionRectangle.X, this.chart.plotAreaLayoutSlot.X, this.chart.plotAreaLayoutSlot.Right);
            trimedRectangle.Width = Math.Min(positionRectangle.Right, this.chart.plotAreaLayoutSlot.Right) - trimedRectangle.X;
            trimedRectangle.Y = RadMath.Coerce(positionRectangle.Y, this.chart.plotAreaLayoutSlot.Y, this.chart.plotAreaLayoutSlot.Bottom);
            trimedRectangle.Height = Math.Min(positionRectangle.Bottom, this.chart.plotAreaLayoutSlot.Bottom) - trimedRectangle.Y;

            return trimedRectangle;
        }

        private void SetSelectionRectanglePosition(Rect positionRectangle)
        {
            // The band lives on a Canvas, so it is positioned with the Canvas attached properties.
            this.dragSelectionVisual.Height = positionRectangle.Height;
            this.dragSelectionVisual.Width = positionRectangle.Width;
            this.dragSelectionVisual.SetValue(Canvas.TopProperty, positionRectangle.Y);
            this.dragSelectionVisual.SetValue(Canvas.LeftProperty, positionRectangle.X);
        }

        /// <summary>
        /// Converts the trimmed rectangle from pixels into fractions of the plot clip, after
        /// removing the clip origin and the pan offset. The results are then clamped to 0 to 1. For
        /// example, with the clip at X 50 and width 400, no pan, and a band at X 150 with width
        /// 100, the fractions are 0.25 and 0.5.
        /// </summary>
        private void UpdateRelativePosition(Rect positionRectangle)
        {
            // subtract the zoom area within the plot area
            double startXpx = positionRectangle.X - this.chart.PlotAreaClip.X - this.chart.panOffsetCache.X;
            double startYpx = positionRectangle.Y - this.chart.PlotAreaClip.Y - this.chart.panOffsetCache.Y;
            double startY = startYpx / this.chart.PlotAreaClip.Height;
            double endY = (startYpx + positionRectangle.Height) / this.chart.PlotAreaClip.Height;
            double startX = startXpx / this.chart.PlotAreaClip.Width;
            double endX = (startXpx + positionRectangle.Width) / this.chart.PlotAreaClip.Width;

            this.rangeStartY = Math.Max(0, startY);
            this.rangeEndY = Math.Min(1, endY);

            this.rangeStartX = Math.Max(0, startX);
            this.rangeEndX = Math.Min(1, endX);
        }

        private void InitializeDragSelectionVisual()
        {
            // The chart's DragZoomBorderStyle is read only when the Border is first created.
            if (this.dragSelectionVisual == null)
            {
                this.dragSelectionVisual = new Border();
                if (this.chart.DragZoomBorderStyle != null)
                {
                    this.dragSelectionVisual.Style = this.chart.DragZoomBorderStyle;
                }

                this.dragSelectionVisual.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets all the key combinations for which the drag to pan will be enabled.
        /// </summary>
        public List<ChartKeyCombination> DragToPanKeyCombinations
        {
            get
            {
                return this.dragToPanKeyCombinations;
            }
        }

        private static bool IsKeyDown(Key key)
        {
            // Reads the live keyboard state when called, not the state recorded with an event.
            return Keyboard.IsKeyDown(key);
        }

        private void HandleDragToPanStarting(Point position, bool isTouchInput)
        {
            // A second start during an active pan keeps the original start point.
            if (this.isDragToPan)
            {
                return;
            }

            this.isDragToPan = this.ShouldStartDragToPan(isTouchInput);

            if (!this.isDragToPan)
            {
                return;
            }

            // Saves the offset and position this pan is computed from.
            this.dragToPanStartPanOffset = this.chart.panOffsetCache;
            this.dragToPanStartPosition = position;
        }

        private bool ShouldStartDragToPan(bool isTouchInput)
        {
            if (this.panModeCache == ChartPanZoomMode.None)
            {
                return false;
            }

            // Touch panning depends only on DragMode being Pan. The key combinations apply to the
            // mouse only.
            if (isTouchInput)
            {
                return this.dragModeCache == ChartDragMode.Pan;
            }

            // Check if there are any custom modifier keys
            if (this.dragToPanKeyCombinations.Count != 0)
            {
                return this.IsAnyKeyCombinationSatisfied(this.dragToPanKeyCombinations);
            }

            // Default
            return this.dragModeCache == ChartDragMode.Pan &&
                   this.mousePressedButtons.Contains(MouseButton.Left);
        }

        private bool IsStillDragToPan()
        {
            // The handler is still valid
            if (this.panModeCache == ChartPanZoomMode.None)
            {
                // Invalid pan mode
                return false;
            }

            // We have custom modifier keys, so check if they are still pressed
            if (this.dragToPanKeyCombinations.Count != 0)
            {
                // As with zoom, only the buttons of the combinations keep the pan alive.
                return this.IsAnyMouseButtonCombinationSatisfied(this.dragToPanKeyCombinations);
            }

            // Default behavior
            return this.dragModeCache == ChartDragMode.Pan &&
                   this.mousePressedButtons.Contains(MouseButton.Left);
        }

        private void HandleDragToPan(Point position)
        {
            if (!this.isDragToPan)
            {
                return;
            }

            // A disabled axis contributes no movement. For example, with a start offset of (-40,
            // 0), a start at (100, 100), the pointer at (130, 90) and only horizontal pan enabled,
            // the new offset is (-10, 0).
            double deltaX = this.IsHorizontalPanEnabled ? position.X - this.dragToPanStartPosition.X : 0;
            double deltaY = this.IsVerticalPanEnabled ? position.Y - this.dragToPanStartPosition.Y : 0;

            Point newPanOffset = new Point(this.dragToPanStartPanOffset.X + deltaX, this.dragToPanStartPanOffset.Y + deltaY);
            this.chart.PanOffset = newPanOffset;
        }

        private void HandleDragToPanFinishing()
        {
            // A pan that is still held by its buttons continues after an unrelated release.
            if (this.isDragToPan && !this.IsStillDragToPan())
            {
                this.CeaseDragToPanAction();
            }
        }

        private void CeaseDragToPanAction()
        {
            this.isDragToPan = false;
        }

        /// <summary>
        /// A combination matches when all its keys are down and all its mouse buttons are in the
        /// pressed set. The first match returns true, and an empty list gives false.
        /// </summary>
        private bool IsAnyKeyCombinationSatisfied(List<ChartKeyCombination> keyCombinations)
        {
            foreach (ChartKeyCombination keyCombination in keyCombinations)
            {
                bool isAllPushed = keyCombination.Keys.All(key => IsKeyDown(key)) && keyCombination.MouseButtons.All(mouseButton => this.mousePressedButtons.Contains(mouseButton));

                if (isAllPushed)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsAnyMouseButtonCombinationSatisfied(List<ChartKeyCombination> keyCombinations)
        {
            foreach (ChartKeyCombination keyCombination in keyCombinations)
            {
                bool isAllPushed = keyCombination.MouseButtons.All(mouseButton => this.mousePressedButtons.Contains(mouseButton));

                if (isAllPushed)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets or sets the mouse wheel behavior which defines what is the final result from rotating the mouse wheel.
        /// </summary>
        public ChartMouseWheelMode MouseWheelMode
        {
            get
            {
                // Reads the cache that OnMouseWheelModeChanged keeps in step with the dependency
                // property.
                return this.mouseWheelModeCache;
            }

            set
            {
                this.SetValue(MouseWheelModeProperty, value);
            }
        }

        private static void OnMouseWheelModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            if (target is ChartPanAndZoomBehavior @this)
            {
                @this.mouseWheelModeCache = (ChartMouseWheelMode)args.NewValue;
            }
        }

        private void AdornerContainerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A plot of zero size is skipped because CalculateNewPanOffset divides by the plot
            // length. Wheel events outside the plot slot are also ignored.
            if (this.mouseWheelModeCache == ChartMouseWheelMode.None ||
                this.plotArea.layoutSlot.Width == 0 ||
                this.plotArea.layoutSlot.Height == 0)
            {
                return;
            }

            Point currentPosition = e.GetPosition(this.AdornerContainer);

            if (!this.plotArea.layoutSlot.Contains(currentPosition.X, currentPosition.Y))
            {
                return;
            }

            // Zoom and scroll both run on every notch, and the mode decides which one has any
            // effect. In a pan mode the zoom is unchanged, and the pan computed from an unchanged
            // zoom equals the current one.
            this.HandleMouseWheelToZoom(currentPosition, e.Delta);
            this.HandleMouseWheelToScroll(e.Delta);
        }

        private void HandleMouseWheelToZoom(Point position, int mouseWheelDelta)
        {
            Size newZoom = this.CalculateNewZoom(mouseWheelDelta);
            Point newPan = this.CalculateNewPanOffset(position, newZoom);

            // The new pan is computed against the old zoom before either value is set, so the
            // point under the cursor stays fixed.
            this.chart.Zoom = newZoom;
            this.chart.PanOffset = newPan;

            // Re-basing an active drag pan keeps the next mouse move from undoing the wheel
            // change.
            if (this.isDragToPan)
            {
                this.dragToPanStartPosition = position;
                this.dragToPanStartPanOffset = this.chart.panOffsetCache;
            }
        }

        /// <summary>
        /// Keeps the content under the cursor in place. The cursor's distance into the zoomed plot
        /// is taken as a share of the current length, then projected onto the new length. For
        /// example, with a slot from 0 to 400 wide, zoom 1, no pan, the cursor at 100 and a new
        /// zoom of 1.1, the share is 0.25 of 440, which is 110. That gives xOffset 10 and a pan of
        /// -10.
        /// </summary>
        private Point CalculateNewPanOffset(Point position, Size newZoom)
        {
            double referenceX = position.X - this.plotArea.layoutSlot.X - this.chart.panOffsetCache.X;
            double currentHorizontalPlotAreaLength = this.plotArea.layoutSlot.Width * this.chart.Zoom.Width;
            double referenceRelativeX = referenceX / currentHorizontalPlotAreaLength;
            double horizontalPlotAreaLength = this.plotArea.layoutSlot.Width * newZoom.Width;
            double xOffset = horizontalPlotAreaLength * referenceRelativeX - (position.X - this.plotArea.layoutSlot.X);

            double referenceY = position.Y - this.plotArea.layoutSlot.Y - this.chart.panOffsetCache.Y;
            double currentVerticalPlotAreaLength = this.plotArea.layoutSlot.Height * this.chart.Zoom.Height;
            double referenceRelativeY = referenceY / currentVerticalPlotAreaLength;
            double verticalPlotAreaLength = this.plotArea.layoutSlot.Height * newZoom.Height;
            double yOffset = verticalPlotAreaLength * referenceRelativeY - (position.Y - this.plotArea.layoutSlot.Y);

            Point newPan = new Point(-xOffset, -yOffset);

            return newPan;
        }

        private Size CalculateNewZoom(int mouseWheelDelta)
        {
            // An axis zooms in Zoom mode, in its own single-axis mode, or in Default mode when the
            // zoom mode enables it. Otherwise it keeps its current zoom. A negative delta zooms
            // out, and zero or positive zooms in.
            double newZoomWidth = this.chart.zoomCache.Width;
            if (this.mouseWheelModeCache == ChartMouseWheelMode.Zoom ||
                this.mouseWheelModeCache == ChartMouseWheelMode.ZoomHorizontally ||
                (this.mouseWheelModeCache == ChartMouseWheelMode.Default && this.IsHorizontalZoomEnabled))
            {
                newZoomWidth = mouseWheelDelta < 0 ? this.chart.zoomCache.Width / ZoomFactor : this.chart.zoomCache.Width * ZoomFactor;
            }

            double newZoomHeight = this.chart.zoomCache.Height;
            if (this.mouseWheelModeCache == ChartMouseWheelMode.Zoom ||
                this.mouseWheelModeCache == ChartMouseWheelMode.ZoomVertically ||
                (this.mouseWheelModeCache == ChartMouseWheelMode.Default && this.IsVerticalZoomEnabled))
            {
                newZoomHeight = mouseWheelDelta < 0 ? this.chart.zoomCache.Height / ZoomFactor : this.chart.zoomCache.Height * ZoomFactor;
            }

            // Clamping runs on both axes every time. For example, a width of 9.5 with a maximum of
            // 10 becomes 10.45 and then 10.
            newZoomWidth = RadMath.Coerce(newZoomWidth, this.chart.minZoomCache.Width, this.chart.maxZoomCache.Width);
            newZoomHeight = RadMath.Coerce(newZoomHeight, this.chart.minZoomCache.Height, this.chart.maxZoomCache.Height);

            Size newZoom = new Size(newZoomWidth, newZoomHeight);
            return newZoom;
        }

        private void HandleMouseWheelToScroll(int mouseWheelDelta)
        {
            // A zero delta counts as negative here. Each notch shifts by a fifth of the plot clip,
            // so a 500 px wide clip moves 100 px per notch.
            int deltaSign = mouseWheelDelta > 0 ? 1 : -1;
            int precisionFactor = 5; // so the speed of the scroll is nice

            Point panOffset = this.chart.panOffsetCache;

            if (this.mouseWheelModeCache == ChartMouseWheelMode.PanHorizontally)
            {
                panOffset.X += deltaSign * (this.chart.PlotAreaClip.Width / precisionFactor);
            }

            if (this.mouseWheelModeCache == ChartMouseWheelMode.PanVertically)
            {
                panOffset.Y += deltaSign * (this.chart.PlotAreaClip.Height / precisionFactor);
            }
            // The offset is written back even when neither pan mode applies, in which case it is
            // unchanged.
            this.chart.PanOffset = panOffset;

            // Keeps an active drag pan in step with the scrolled offset.
            if (this.isDragToPan)
            {
                this.dragToPanStartPanOffset = this.chart.panOffsetCache;
            }
        }

        /// <summary>
        /// The offset and new span are in zoom-range units. The invalid result carries NaN, and
        /// callers check isValid before using either value.
        /// </summary>
        private struct CartesianPinchZoomResult
        {
            internal bool isValid;
            internal double offset;
            internal double newZoomRange;

            internal static CartesianPinchZoomResult InvalidResult = new CartesianPinchZoomResult
            {
                isValid = false,
                offset = double.NaN,
                newZoomRange = double.NaN
            };
        }

        /// <summary>
        /// The state saved at pinch start that each pinch move is recomputed from.
        /// </summary>
        private class PinchContext
        {
            internal Point initialTopLeft;
            internal Point initialBottomRight;
            internal ValueRange<decimal> initialHorizontalZoomRange;
            internal ValueRange<decimal> initialVerticalZoomRange;
            internal Size initialPinchZoom;
        }

        /// <summary>
        /// One axis's inputs for CalculatePinchZoomResult: finger coordinates at start and now,
        /// plot origin and length on that axis, the starting range and zoom, and the zoom limits.
        /// </summary>
        private struct CartesianPinchZoomContext
        {
            internal RadCartesianChart cartesianChart;
            internal ValueRange<decimal> initialZoomRange;
            internal double initialTopLeft;
            internal double initialBottomRight;
            internal double newTopLeft;
            internal double newBottomRight;
            internal double plotAreaTopLeft;
            internal double plotAreaLength;
            internal double initialZoom;
            internal double minZoom;
            internal double maxZoom;
        }
    }
}
