/*
 * Hosts and drives the document view inside a RadRichTextBox. Setting Owner attaches mouse, wheel,
 * scroll-bar and scale handlers to that owner, and caret handlers to its document. Each event is
 * turned into view-point calls on a MouseSelectionHandler, a KeyboardSelectionHandler, the mini
 * toolbar and the context menu. The scroll offsets live in VerticalScrollOffset and
 * HorizontalScrollOffset and are copied into the owner's scroll bars. Layout is invalidated at
 * once, or after a short timer, or by a repeating timer that auto-scrolls while a selection is
 * dragged near an edge. Two nested touch handlers route taps, swipes, pinches and selection-marker
 * drags into the same mouse-handling methods, tagged with SourceType.Touch; subclasses supply
 * coordinate mapping, the caret, paging and the drop marker.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Styles;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI.Adorner;
using Telerik.Windows.Documents.UI.UIProviders;
using Telerik.Windows.Input.Touch;
using TouchEventArgs = System.Windows.Input.TouchEventArgs;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Abstract base shared by concrete presenters; it owns the input, scroll and selection wiring,
    /// while derived classes provide rendering, hit-testing and caret behaviour through the
    /// abstract members.
    /// </summary>
    public abstract class DocumentPresenterBase : ContentControl, IDocumentEditorPresenter
    {
        /// <summary>
        /// Gets or sets a value indicating whether the presenter is focusable.
        /// </summary>
        public abstract bool IsFocusable { get; set; }

        /// <summary>
        /// Gets a value indicating whether the presenter is focused.
        /// </summary>
        public abstract bool IsFocused { get; }

        /// <summary>
        /// Width, in view units, of the band along each edge of the presenter in which a selection
        /// drag starts auto-scrolling; it also caps the step of each auto-scroll tick on each axis.
        /// </summary>
        protected internal static readonly double DragMargin = 32;

        /// <summary>
        /// One-shot 3 ms timer. After scroll events that are not button or page clicks, it defers
        /// the layout invalidation so that a burst of events produces one invalidation.
        /// </summary>
        private DispatcherTimer scrollTimer;

        /// <summary>
        /// Repeating 50 ms timer that keeps scrolling by dragScrollDirection while a selection drag
        /// stays outside the inner viewport rectangle.
        /// </summary>
        private DispatcherTimer dragTimer;

        /// <summary>
        /// Backing field for Owner; assign through the Owner setter so handlers are moved from the
        /// old owner to the new one.
        /// </summary>
        private RadRichTextBox owner;

        /// <summary>
        /// Document-space point of the last mouse or touch move; SetProperCursor hit-tests it to
        /// choose the hyperlink cursor.
        /// </summary>
        private Point lastMousePositionInDocument;
        /// <summary>
        /// View-space point of the last move; dragTimer_Tick replays it to the selection handler
        /// after each auto-scroll step, so the selection follows content that scrolls under a still
        /// pointer.
        /// </summary>
        private Point lastMousePositionInView;
        /// <summary>
        /// Per-tick scroll step set in HandleMouseMoveOnPosition; each component stays within
        /// -DragMargin to DragMargin, and is 0 on an axis where the pointer is inside the inner
        /// rectangle.
        /// </summary>
        private Point dragScrollDirection;

        /// <summary>
        /// Set on a left press the presenter saw; the matching up handler ignores releases whose
        /// press never reached it.
        /// </summary>
        private bool leftBtnDownPressed;
        /// <summary>
        /// Same pairing for the right button, so a context menu or toolbar opens only for a right
        /// press and release seen together.
        /// </summary>
        private bool rightBtnDownPressed;

        /// <summary>
        /// Created per owner for touch swiping and inertia; both are null while there is no owner,
        /// and the touch handler checks for that.
        /// </summary>
        private ExtendedScrollHandler horizontalScrollHandler;
        private ExtendedScrollHandler verticalScrollHandler;

        /// <summary>
        /// Backing field for MouseSelectionHandler; the setter moves the SelectionDragged
        /// subscription, so replace it only through the property.
        /// </summary>
        private MouseSelectionHandler mouseSelectionHandler;


        /// <summary>
        /// Scroll range exposed to the owner; derived classes compute it from their layout.
        /// </summary>
        public abstract double ScrollableHeight { get; }

        public abstract double ScrollableWidth { get; }

        /// <summary>
        /// Invalidates the presenter.
        /// </summary>
        public abstract void RecreateUI();

        /// <summary>
        /// Shows the caret.
        /// </summary>
        public abstract void ShowCaret();

        /// <summary>
        /// Hides the caret.
        /// </summary>
        public abstract void HideCaret();

        /// <summary>
        /// Requests focus of the caret.
        /// </summary>
        public abstract void FocusCaret();

        /// <summary>
        /// Updates the size of the caret.
        /// </summary>
        public abstract void UpdateCaretSize();

        /// <summary>
        /// Gets the document position from view point.
        /// </summary>
        /// <param name="viewPoint">The view point.</param>
        /// <returns></returns>
        public abstract DocumentPosition GetDocumentPositionFromViewPoint(Point viewPoint);

        /// <summary>
        /// Gets the document point from view point.
        /// </summary>
        /// <param name="viewPoint">The view point.</param>
        /// <returns></returns>
        public abstract Point GetDocumentPointFromViewPoint(Point viewPoint);

        /// <summary>
        /// Gets the view point from document position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        public abstract Point GetViewPointFromDocumentPosition(DocumentPosition position);

        /// <summary>
        /// Updates the proofing text decoration.
        /// </summary>
        public abstract void UpdateProofingTextDecoration();

        /// <summary>
        /// Turned off at the start of key handling and turned back on through the dispatcher once
        /// the key has been processed.
        /// </summary>
        protected abstract void SetCaretBlinking(bool isBlinking);

        public abstract void HandlePageUp();

        public abstract void HandlePageDown();

        /// <summary>
        /// Queried on caret moves and owner changes to report the visible page to the owner.
        /// </summary>
        public abstract int GetCurrentPage();

        public abstract void ScrollToNote(Note note);

        public abstract void UpdateScrollOffsetFromDocumentPosition(DocumentPosition position);

        internal ExtendedScrollHandler HorizontalScrollHandler
        {
            get
            {
                return this.horizontalScrollHandler;
            }
        }

        internal ExtendedScrollHandler VerticalScrollHandler
        {
            get
            {
                return this.verticalScrollHandler;
            }
        }

        /// <summary>
        /// Public, read-only view of the protected horizontal offset.
        /// </summary>
        public double HorizontalOffset
        {
            get
            {
                return this.HorizontalScrollOffset;
            }
        }

        public double VerticalOffset
        {
            get
            {
                return this.VerticalScrollOffset;
            }
        }

        /// <summary>
        /// Read from the owner's vertical scroll bar, whose ViewportSize is set by UpdateScrollBar;
        /// 0 when there is no owner or scroll bar.
        /// </summary>
        public double ViewportHeight
        {
            get
            {
                if (this.owner != null && this.owner.VerticalScrollBar != null)
                {
                    return this.owner.VerticalScrollBar.ViewportSize;
                }

                return 0;
            }
        }

        /// <summary>
        /// Horizontal counterpart of ViewportHeight; 0 without an owner or horizontal bar.
        /// </summary>
        public double ViewportWidth
        {
            get
            {
                if (this.owner != null && this.owner.HorizontalScrollBar != null)
                {
                    return this.owner.HorizontalScrollBar.ViewportSize;
                }

                return 0;
            }
        }

        /// <summary>
        /// Current scroll position in view units. ChangeVerticalScrollOffset clamps it to the bar's
        /// range, while scroll-bar events and the mouse wheel write it directly.
        /// </summary>
        protected double VerticalScrollOffset { get; set; }
        protected double HorizontalScrollOffset { get; set; }

        /// <summary>
        /// Starts at 1 by 1; the other assignments in this class pass through GetValidScaleFactor,
        /// so they stay within the owner's scale limits.
        /// </summary>
        public Size ScaleFactor { get; private set; }

        /// <summary>
        /// Selection handler for pointer input; it is replaced each time a document is attached.
        /// </summary>
        internal MouseSelectionHandler MouseSelectionHandler
        {
            get
            {
                return this.mouseSelectionHandler;
            }

            // Does nothing when the same instance is assigned; otherwise it detaches the
            // drag-and-drop handler from the old instance before attaching it to the new one, so a
            // replaced handler raises nothing here.
            set
            {
                if (this.mouseSelectionHandler != value)
                {
                    if (this.mouseSelectionHandler != null)
                    {
                        this.mouseSelectionHandler.SelectionDragged -= this.mouseSelectionHandler_SelectionDragged;
                    }

                    this.mouseSelectionHandler = value;

                    if (this.mouseSelectionHandler != null)
                    {
                        this.mouseSelectionHandler.SelectionDragged += this.mouseSelectionHandler_SelectionDragged;
                    }
                }
            }
        }

        /// <summary>
        /// Selection handler for caret moves made from the keyboard; it is replaced together with
        /// MouseSelectionHandler when a document is attached.
        /// </summary>
        protected internal KeyboardSelectionHandler KeyboardSelectionHandler { get; set; }

        /// <summary>
        /// The document's live caret, not a copy; callers need a non-null Owner and Document, and
        /// changing this object moves the caret.
        /// </summary>
        protected DocumentPosition CaretPosition
        {
            get
            {
                return this.Owner.Document.CaretPosition;
            }
        }

        /// <summary>
        /// The rich text box this presenter renders for and listens to.
        /// </summary>
        public RadRichTextBox Owner
        {
            get
            {
                return this.owner;
            }

            // Order matters: OnOwnerChanging runs while the old owner is still assigned so it can
            // unhook from it, and OnOwnerChanged runs after the new scroll handlers exist.
            set
            {
                if (this.owner == value)
                {
                    return;
                }

                this.OnOwnerChanging();

                this.owner = value;

                if (this.owner != null)
                {
                    // Callback for the touch scroll handler: it scrolls (clamped to the bar range)
                    // and then asks the owner to refresh its editor layout; it reads the owner
                    // field when it runs.
                    Action<double> horizontalScrollAction = (offset) =>
                                                            {
                                                                this.ScrollToHorizontalOffset(offset);
                                                                this.owner.UpdateEditorLayout();
                                                            };

                    Action<double> verticalScrollAction = (offset) =>
                    {
                        this.ScrollToVerticalOffset(offset);
                        this.owner.UpdateEditorLayout();
                    };

                    // Each handler is tied to one of the owner's scroll bars and is driven by
                    // RichTextBoxTouchHandler swipes.
                    this.horizontalScrollHandler = new ExtendedScrollHandler(horizontalScrollAction, this.owner.HorizontalScrollBar);
                    this.verticalScrollHandler = new ExtendedScrollHandler(verticalScrollAction, this.owner.VerticalScrollBar);
                }
                else
                {
                    // With no new owner, the old handlers are stopped before their references are
                    // dropped.
                    if (this.horizontalScrollHandler != null)
                    {
                        this.horizontalScrollHandler.Stop();
                    }
                    if (this.verticalScrollHandler != null)
                    {
                        this.verticalScrollHandler.Stop();
                    }

                    this.horizontalScrollHandler = null;
                    this.verticalScrollHandler = null;
                }

                this.OnOwnerChanged();
            }
        }

        /// <summary>
        /// Dispatches touch gestures to the two nested handlers registered in InitializeTouch.
        /// </summary>
        internal DocumentTouchHandlerManager TouchBehaviour { get; set; }

        /// <summary>
        /// Sets up a presenter with unit scale, no drag direction, both timers idle, and touch
        /// handlers registered.
        /// </summary>
        public DocumentPresenterBase()
        {
            // Keeps the presenter itself out of tab navigation.
            this.IsTabStop = false;
            this.ScaleFactor = new Size(1, 1);
            this.dragScrollDirection = new Point();

            // The scroll timer restarts only when it is idle, so this interval is the longest
            // delay between a thumb move and the layout refresh.
            this.scrollTimer = new DispatcherTimer();
            this.scrollTimer.Interval = TimeSpan.FromMilliseconds(3);
            this.scrollTimer.Tick += this.scrollTimer_Tick;

            // The drag timer sets the auto-scroll rate: one step of up to DragMargin per axis
            // every 50 ms.
            this.dragTimer = new DispatcherTimer();
            this.dragTimer.Interval = TimeSpan.FromMilliseconds(50);
            this.dragTimer.Tick += this.dragTimer_Tick;

            this.InitializeTouch();
        }

        /// <summary>
        /// Hook for derived classes, called right after InvalidateArrange from
        /// InvalidatePresenterArrange.
        /// </summary>
        protected virtual void InvalidatePresenterArrangeOverride()
        {

        }

        /// <summary>
        /// Hook for derived classes, called right after InvalidateMeasure from
        /// InvalidatePresenterMeasure.
        /// </summary>
        protected virtual void InvalidatePresenterMeasureOverride()
        {

        }

        /// <summary>
        /// Stops itself first, so each burst of scroll events started through
        /// VerticalScrollBar_Scroll or HorizontalScrollBar_Scroll ends in one invalidation.
        /// </summary>
        private void scrollTimer_Tick(object sender, EventArgs e)
        {
            this.scrollTimer.Stop();
            this.InvalidateLayout();
        }

        /// <summary>
        /// Auto-scrolls while a drag is in progress and stops the timer once dragging has ended; in
        /// both cases it finishes with a synchronous layout pass.
        /// </summary>
        private void dragTimer_Tick(object sender, EventArgs e)
        {
            if (this.MouseSelectionHandler == null || !this.MouseSelectionHandler.IsDragging)
            {
                this.dragTimer.Stop();
            }
            else
            {
                // Steps both offsets by the stored direction (clamped to the bars), then replays
                // the last view point so the selection end follows the scrolled content.
                this.ChangeVerticalScrollOffset(this.VerticalScrollOffset + this.dragScrollDirection.Y);
                this.ChangeHorizontalScrollOffset(this.HorizontalScrollOffset + this.dragScrollDirection.X);
                this.MouseSelectionHandler.RegisterDocumentMouseMove(this.lastMousePositionInView, SourceType.Mouse);
            }

            this.InvalidateAndUpdateLayout();
        }

        /// <summary>
        /// Clamps to the bar's Maximum first and then to its Minimum, so Minimum wins if the two
        /// cross. With Minimum 0 and Maximum 500, a request of 620 becomes 500 and a request of -20
        /// becomes 0. The clamped value is then written to the bar. It does nothing without an
        /// owner.
        /// </summary>
        private void ChangeVerticalScrollOffset(double newValue)
        {
            if (this.Owner != null)
            {
                this.VerticalScrollOffset = newValue;
                this.VerticalScrollOffset = Math.Min(this.VerticalScrollOffset, this.Owner.VerticalScrollBar.Maximum);
                this.VerticalScrollOffset = Math.Max(this.VerticalScrollOffset, this.Owner.VerticalScrollBar.Minimum);

                this.Owner.VerticalScrollBar.Value = this.VerticalScrollOffset;
            }
        }

        /// <summary>
        /// Horizontal counterpart of ChangeVerticalScrollOffset, with the same clamping order and
        /// the same write to the bar.
        /// </summary>
        private void ChangeHorizontalScrollOffset(double newValue)
        {
            if (this.Owner != null)
            {
                this.HorizontalScrollOffset = newValue;
                this.HorizontalScrollOffset = Math.Min(this.HorizontalScrollOffset, this.Owner.HorizontalScrollBar.Maximum);
                this.HorizontalScrollOffset = Math.Max(this.HorizontalScrollOffset, this.Owner.HorizontalScrollBar.Minimum);

                this.Owner.HorizontalScrollBar.Value = this.HorizontalScrollOffset;
            }
        }

        /// <summary>
        /// Clamps the owner's new factor and invalidates layout only when the clamped value differs
        /// from the stored one, which avoids needless layout passes.
        /// </summary>
        private void Owner_ScaleFactorChanged(object sender, EventArgs e)
        {
            Size scaleFactor = this.GetValidScaleFactor(this.Owner.ScaleFactor.Width, this.Owner.ScaleFactor.Height);

            if (this.ScaleFactor != scaleFactor)
            {
                this.ScaleFactor = scaleFactor;
                this.InvalidateLayout();
            }
        }

        /// <summary>
        /// Stores the bar's new value as the offset. Arrow-button and page clicks repaint at once;
        /// any other scroll type, such as thumb tracking, waits for the short scroll timer.
        /// </summary>
        private void VerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.VerticalScrollOffset = e.NewValue;

            if (e.ScrollEventType == ScrollEventType.SmallIncrement
                || e.ScrollEventType == ScrollEventType.SmallDecrement
                || e.ScrollEventType == ScrollEventType.LargeIncrement
                || e.ScrollEventType == ScrollEventType.LargeDecrement)
            {
                this.InvalidateLayout();
                return;
            }

            if (!this.scrollTimer.IsEnabled)
            {
                this.scrollTimer.Start();
            }
        }

        /// <summary>
        /// Same handling as VerticalScrollBar_Scroll, applied to the horizontal offset.
        /// </summary>
        private void HorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.HorizontalScrollOffset = e.NewValue;

            if (e.ScrollEventType == ScrollEventType.SmallIncrement
                || e.ScrollEventType == ScrollEventType.SmallDecrement
                || e.ScrollEventType == ScrollEventType.LargeIncrement
                || e.ScrollEventType == ScrollEventType.LargeDecrement)
            {
                this.InvalidateLayout();
                return;
            }

            if (!this.scrollTimer.IsEnabled)
            {
                this.scrollTimer.Start();
            }
        }

        /// <summary>
        /// Mouse events promoted from touch are ignored, because the touch handlers call the same
        /// position methods themselves; otherwise this records the press, tells the mini toolbar,
        /// and marks the event handled.
        /// </summary>
        private void Owner_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            this.leftBtnDownPressed = true;
            this.Owner.MiniToolBarManager.RegisterMouseLeftButtonDown();

            Point position = e.GetPosition(this.Owner);
            this.HandleMouseLeftButtonDownOnPosition(position, e.OriginalSource as UIElement);
            e.Handled = true;
        }

        /// <summary>
        /// Shared by mouse presses, touch taps and swipe starts. It reports the layout box under
        /// the point, may take focus, starts selection tracking with the current Ctrl and Shift
        /// state, and finally focuses the caret.
        /// </summary>
        private void HandleMouseLeftButtonDownOnPosition(Point position, UIElement originalSource = null, SourceType source = SourceType.Mouse)
        {
            // position is NOT adjusted by scroll.
            Point pointAdjustedByScroll = new Point(position.X + this.HorizontalScrollOffset, position.Y + this.VerticalScrollOffset);

            // Select layout box at the position adjusted by scroll.
            LayoutBox clickedLayoutBox = this.Owner.Document.GetLayoutBoxByPosition(pointAdjustedByScroll.ToPointF());

            // The layout-box notification is raised only when the hit test finds a box.
            if (clickedLayoutBox != null)
            {
                this.Owner.OnSelectedLayoutBoxChanged(clickedLayoutBox);
            }

            // The presenter takes focus only when keyboard focus is already somewhere inside the
            // owner.
            if (this.Owner.IsKeyboardFocusWithin)
            {
                this.Focus();
            }

            // The selection handler gets the unscrolled view point; modifier keys are read from
            // the keyboard at this moment, not from the event.
            if (this.MouseSelectionHandler != null)
            {
                this.MouseSelectionHandler.RegisterDocumentMouseDown((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control, (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift, position, originalSource, source);
            }

            this.FocusCaret();
        }

        /// <summary>
        /// Ignores touch-promoted events and releases without a matching press seen here, then
        /// clears the press flag.
        /// </summary>
        private void Owner_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            if (!this.leftBtnDownPressed)
            {
                return;
            }

            this.leftBtnDownPressed = false;

            if (this.MouseSelectionHandler != null)
            {
                // The release is marked handled only when a context menu or selection mini toolbar
                // is enabled, so in other cases it keeps routing.
                if (this.Owner.IsContextMenuEnabled || this.Owner.IsSelectionMiniToolBarEnabled)
                {
                    e.Handled = true;
                }

                Point position = e.GetPosition(this.Owner);
                this.HandleMouseLeftButtonUpOnPosition(position, SourceType.Mouse);
            }
        }

        /// <summary>
        /// Selection-changed is read before RegisterDocumentMouseUp, so it reflects the gesture
        /// being ended. It counts only for mouse input, and only when dragging, click-selecting, or
        /// holding Shift; touch releases never trigger the mini toolbar here.
        /// </summary>
        private void HandleMouseLeftButtonUpOnPosition(Point position, SourceType source = SourceType.Mouse)
        {
            if (this.MouseSelectionHandler != null)
            {
                bool selectionChanged = source == SourceType.Mouse && (this.MouseSelectionHandler.IsDragging || this.MouseSelectionHandler.IsClickSelecting || Keyboard.Modifiers.HasFlag(ModifierKeys.Shift));

                this.MouseSelectionHandler.RegisterDocumentMouseUp(source);

                if (selectionChanged)
                {
                    // The mini toolbar is told whether Shift or Ctrl was held, which it uses for
                    // its command status.
                    bool changeMiniToolbarCommandStatus = (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) || Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                    this.Owner.MiniToolBarManager.RegisterMouseLeftButtonUp(position, changeMiniToolbarCommandStatus);
                }
            }
        }

        /// <summary>
        /// Ignores touch-promoted events and owners without a document, then records the press for
        /// pairing with the release.
        /// </summary>
        private void Owner_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }
            if (this.Owner == null || this.Owner.Document == null)
            {
                return;
            }

            this.rightBtnDownPressed = true;

            // As with the left button, the event is marked handled only when a context menu or
            // mini toolbar is enabled.
            if (this.Owner.IsContextMenuEnabled || this.Owner.IsSelectionMiniToolBarEnabled)
            {
                e.Handled = true;
            }

            this.HandleMouseRightBtnDownOnPosition(e.OriginalSource as UIElement);
        }

        /// <summary>
        /// Also used by touch tap-and-hold with no source element; it informs the selection handler
        /// and then the mini toolbar.
        /// </summary>
        internal void HandleMouseRightBtnDownOnPosition(UIElement orignalSource = null)
        {
            this.MouseSelectionHandler.RegisterDocumentMouseRightButtonDown(orignalSource, SourceType.Mouse);
            this.Owner.MiniToolBarManager.RegisterMouseRightButtonDown();
        }

        /// <summary>
        /// Acts only on a right release whose press was seen here; the click point is taken
        /// relative to the owner.
        /// </summary>
        private void Owner_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }
            if (this.Owner == null || this.Owner.Document == null)
            {
                return;
            }
            if (!this.rightBtnDownPressed)
            {
                return;
            }

            this.rightBtnDownPressed = false;

            Point clickPosition = e.GetPosition(this.Owner);

            if (this.Owner.IsContextMenuEnabled || this.Owner.IsSelectionMiniToolBarEnabled)
            {
                e.Handled = true;
            }

            this.HandleMouseRightButtonUpOnPosition(clickPosition);
        }

        /// <summary>
        /// Picks the position handed to the context menu. A click outside the selection uses the
        /// live caret object, so setting its location moves the caret to the click. A click inside
        /// the selection uses a fresh position, so the selection stays. A context menu is shown
        /// when enabled and present; otherwise the mini toolbar is shown at the click.
        /// </summary>
        internal void HandleMouseRightButtonUpOnPosition(Point clickPosition)
        {
            if (this.Owner == null || this.Owner.Document == null)
            {
                return;
            }

            DocumentPosition positionUnderClick;
            DocumentPosition currentPosition = this.GetDocumentPositionFromViewPoint(clickPosition);
            if (!this.Owner.Document.Selection.ContainsPosition(currentPosition))
            {
                positionUnderClick = this.CaretPosition;
            }
            else
            {
                // we set only location if there is a selection at position.
                positionUnderClick = new DocumentPosition(owner.Document);
            }

            // The clicked point is skipped while a click-selection is running, which leaves the
            // chosen position where it already is.
            if (this.MouseSelectionHandler != null && !this.MouseSelectionHandler.IsClickSelecting)
            {
                positionUnderClick.SetPosition(this.GetDocumentPointFromViewPoint(clickPosition).ToPointF());
            }

            if (this.Owner.IsContextMenuEnabled && this.Owner.ContextMenu != null)
            {
                this.Owner.ShowContextMenuAtDocumentPosition(clickPosition, positionUnderClick);
            }
            else
            {
                this.Owner.MiniToolBarManager.ShowRelativeTo(clickPosition);
            }
        }

        /// <summary>
        /// The mini toolbar sees every move, even when no selection handler exists.
        /// </summary>
        internal void Owner_MouseMove(object sender, MouseEventArgs e)
        {
            this.Owner.MiniToolBarManager.RegisterMouseMove(e.GetPosition(this.Owner));
            this.HandleMouseMoveOnPosition(e.GetPosition(this.Owner));
        }

        /// <summary>
        /// Records the point in view and document space, forwards it to the selection handler, and
        /// manages drag auto-scroll. Auto-scroll is considered only when both sides of the
        /// presenter exceed 2 * DragMargin (64).
        /// </summary>
        private void HandleMouseMoveOnPosition(Point position, SourceType source = SourceType.Mouse)
        {
            this.lastMousePositionInView = position;
            this.lastMousePositionInDocument = this.GetDocumentPointFromViewPoint(this.lastMousePositionInView);

            if (this.MouseSelectionHandler != null)
            {
                this.MouseSelectionHandler.RegisterDocumentMouseMove(this.lastMousePositionInView, source);

                if (this.MouseSelectionHandler.IsDragging && this.ActualWidth > 2 * DragMargin && this.ActualHeight > 2 * DragMargin)
                {
                    // Inner rectangle inset by DragMargin on every side. For an 800 by 600
                    // presenter it spans 32 to 768 across and 32 to 568 down.
                    Rect viewPort = new Rect(DragMargin, DragMargin, this.ActualWidth - 2 * DragMargin, this.ActualHeight - 2 * DragMargin);

                    if (!viewPort.Contains(this.lastMousePositionInView))
                    {
                        // The step on each axis is the distance past the inner edge, capped at
                        // DragMargin. In the 800 by 600 case, a pointer at Y 590 gives +22 per
                        // tick, at Y 700 gives +32, and at Y 10 gives -22.
                        if (this.lastMousePositionInView.Y < viewPort.Top)
                        {
                            this.dragScrollDirection.Y = Math.Max(this.lastMousePositionInView.Y - viewPort.Top, -DragMargin);
                        }
                        else if (this.lastMousePositionInView.Y > viewPort.Bottom)
                        {
                            this.dragScrollDirection.Y = Math.Min(this.lastMousePositionInView.Y - viewPort.Bottom, DragMargin);
                        }
                        else
                        {
                            this.dragScrollDirection.Y = 0;
                        }

                        if (this.lastMousePositionInView.X < viewPort.Left)
                        {
                            this.dragScrollDirection.X = Math.Max(this.lastMousePositionInView.X - viewPort.Left, -DragMargin);
                        }
                        else if (this.lastMousePositionInView.X > viewPort.Right)
                        {
                            this.dragScrollDirection.X = Math.Min(this.lastMousePositionInView.X - viewPort.Right, DragMargin);
                        }
                        else
                        {
                            this.dragScrollDirection.X = 0;
                        }

                        // Starting only an idle timer keeps the 50 ms cadence even when many moves
                        // arrive.
                        if (!this.dragTimer.IsEnabled)
                        {
                            this.dragTimer.Start();
                        }
                    }
                    else
                    {
                        // Back inside the inner rectangle, auto-scrolling stops at once.
                        this.dragTimer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl+wheel zooms when scaling is allowed, and a plain wheel scrolls vertically. Nothing
        /// happens while vertical scrolling is disabled, apart from notifying the mini toolbar.
        /// </summary>
        private void Owner_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            this.Owner.MiniToolBarManager.RegisterMouseWheel();

            if (this.Owner.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled)
            {
                return;
            }

            if (IsCtrlOrMacPressed)
            {
                if (this.Owner.AllowScaling)
                {
                    // Each wheel notch changes the scale by Delta/300, so a Delta of 120 adds 0.4
                    // to both dimensions before clamping.
                    double stepFactor = e.Delta / 300.0;

                    this.Owner.ScaleFactor = this.GetValidScaleFactor(this.ScaleFactor.Width + stepFactor, this.ScaleFactor.Height + stepFactor);
                    e.Handled = true;
                }
            }
            else
            {
                // Scrolls by -Delta when the current offset exceeds Delta, otherwise jumps to the
                // top. With offset 300 and Delta +120 the offset becomes 180; with offset 50 and
                // Delta +120 it becomes 0. Scrolling down from 0 with Delta -120 adds 120, unless
                // that passes Maximum.
                if (this.VerticalScrollOffset > e.Delta)
                {
                    double offset = -e.Delta;
                    // Past the bottom, the step is cut to the remaining room and the event stays
                    // unhandled, so the wheel can keep routing to outer elements.
                    if (this.Owner.VerticalScrollBar.Value + offset > this.Owner.VerticalScrollBar.Maximum)
                    {
                        offset = this.Owner.VerticalScrollBar.Maximum - this.Owner.VerticalScrollBar.Value;
                    }
                    else
                    {
                        e.Handled = true;
                    }

                    this.Owner.VerticalScrollBar.Value += offset;
                    this.VerticalScrollOffset += offset;
                }
                else
                {
                    // This branch never marks the event handled, so a wheel-up at or near the top
                    // keeps routing as well.
                    this.Owner.VerticalScrollBar.Value = 0;
                    this.VerticalScrollOffset = 0;
                }

                this.InvalidateLayout();
            }
        }

        /// <summary>
        /// Despite its name, only the Control modifier is tested.
        /// </summary>
        internal static bool IsCtrlOrMacPressed
        {
            get
            {
                return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            }
        }

        /// <summary>
        /// Keys are handled in the preview phase, after the base class.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            this.HandleKeyDown(e);
        }

        /// <summary>
        /// Key pipeline. The owner gets the first look and can suppress all default handling. When
        /// the owner accepts tabs, Tab is swallowed here. When the default action cannot run, Tab
        /// and selection-clear keys are released to keep routing. The remaining keys pause caret
        /// blinking, settle focus on the caret, update the cursor and may cancel a mouse selection.
        /// </summary>
        private void HandleKeyDown(KeyEventArgs e)
        {
            if (this.Owner == null)
            {
                return;
            }

            PreviewEditorKeyEventArgs args = new PreviewEditorKeyEventArgs(e);
            this.Owner.HandlePresenterKeyDown(args);
            if (args.SuppressDefaultAction)
            {
                return;
            }

            bool tabPressed = KeyHandlingHelper.IsTabNavigationCombination(e.Key);

            // When the owner accepts tabs, a Tab is marked handled here and goes no further.
            if (this.Owner.AcceptsTab)
            {
                if (tabPressed)
                {
                    e.Handled = true;
                    return;
                }
            }

            // Clearing Handled lets these keys keep routing when the owner refuses the default
            // action.
            if (!args.CanExecuteDefaultAction)
            {
                if (tabPressed || KeyHandlingHelper.IsSelectionClearCombination(e.Key))
                {
                    e.Handled = false;
                }
            }

            if (e.Handled)
            {
                return;
            }

            this.Owner.MiniToolBarManager.RegisterKeyDown();

            // Blinking is paused for every key except Tab and resumed through the dispatcher at
            // the end.
            if (!tabPressed)
            {
                this.SetCaretBlinking(false);
            }

            // When the presenter itself has focus, a non-modifier key moves focus to the caret. If
            // another element has focus, handling stops unless that element is this presenter's
            // own caret.
            var focusedElement = TelerikHelper.GetFocusedElement(this);
            if (focusedElement == this)
            {
                if (!KeyHandlingHelper.IsControlOrAltOrShift(e.Key))
                {
                    // When the presenter is the focused object request focus for the caret itself
                    this.FocusCaret();
                }
            }
            else if (focusedElement != null)
            {
                if (!(focusedElement is Caret) || ((Caret)focusedElement).GetVisualParent<DocumentPresenterBase>() != this)
                {
                    return;
                }
            }

            this.SetProperCursor();
            // Escape-like selection-clear keys end an in-progress mouse selection; the key counts
            // as handled only when CancelSelection reports that something was cancelled.
            if (KeyHandlingHelper.IsSelectionClearCombination(e.Key) && this.MouseSelectionHandler != null && this.MouseSelectionHandler.CancelSelection())
            {
                e.Handled = true;
            }

            if (this.MouseSelectionHandler != null)
            {
                // While the mouse is tracking or dragging a selection, keys are swallowed so they
                // cannot edit the document mid-gesture.
                if (this.MouseSelectionHandler.IsTracking || this.MouseSelectionHandler.IsDragging)
                {
                    e.Handled = true;
                }
            }

            if (!tabPressed)
            {
                // Queued through the dispatcher so blinking resumes only after the current input
                // has been processed.
                this.Dispatcher.BeginInvoke(new Action(() => { this.SetCaretBlinking(true); }));
            }
        }

        /// <summary>
        /// Re-evaluates the cursor over the last mouse position when a key is released, and
        /// notifies the mini toolbar.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (this.Owner == null)
            {
                return;
            }

            this.Owner.MiniToolBarManager.RegisterKeyUp();

            this.SetProperCursor();
        }

        /// <summary>
        /// Dropping a dragged selection moves it, or copies it when Ctrl is held (the source text
        /// is not deleted).
        /// </summary>
        private void mouseSelectionHandler_SelectionDragged(object sender, SelectionDragEventArgs e)
        {
            bool deleteSelection = !Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            ExcecuteMoveSelection(this.Owner, e.DropPosition, deleteSelection);
        }

        /// <summary>
        /// Gives the keyboard handler the Shift state before the caret moves, and only while
        /// selection is enabled.
        /// </summary>
        private void CaretPosition_PositionChanging(object sender, EventArgs e)
        {
            if (this.KeyboardSelectionHandler != null && this.owner.IsSelectionEnabled)
            {
                this.KeyboardSelectionHandler.HandleDocumentCaretPositionChanging(Keyboard.Modifiers.HasFlag(ModifierKeys.Shift));
            }
        }

        /// <summary>
        /// The drag state is read before the mouse handler processes the change and is then passed
        /// to the keyboard handler, so keyboard logic can tell caret moves caused by mouse
        /// selection; finally the visible page is reported.
        /// </summary>
        private void CaretPosition_PositionChanged(object sender, EventArgs e)
        {
            bool dragging = false;
            if (this.MouseSelectionHandler != null)
            {
                dragging = this.MouseSelectionHandler.IsDragging || this.MouseSelectionHandler.IsClickSelecting;
                this.MouseSelectionHandler.HandleDocumentCaretPositionChanged(Keyboard.Modifiers.HasFlag(ModifierKeys.Control), Keyboard.Modifiers.HasFlag(ModifierKeys.Shift));
            }

            if (this.KeyboardSelectionHandler != null && this.owner.IsSelectionEnabled)
            {
                this.KeyboardSelectionHandler.HandleDocumentCaretPositionChanged(dragging, Keyboard.Modifiers.HasFlag(ModifierKeys.Shift));
            }

            this.UpdateCurrentVisiblePage(this.GetCurrentPage());
        }

        public void InertiaScroll(double initialHorizontalVelocity, double initialVerticalVelocity)
        {
        }

        /// <summary>
        /// NaN throws ArgumentOutOfRangeException; any other value, infinities included, is clamped
        /// to the bar's range, and nothing happens without an owner.
        /// </summary>
        public void ScrollToHorizontalOffset(double offset)
        {
            if (double.IsNaN(offset))
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            this.ChangeHorizontalScrollOffset(offset);
        }

        /// <summary>
        /// Vertical counterpart of ScrollToHorizontalOffset, with the same NaN check and clamping.
        /// </summary>
        public void ScrollToVerticalOffset(double offset)
        {
            if (double.IsNaN(offset))
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            this.ChangeVerticalScrollOffset(offset);
        }

        /// <summary>
        /// Invalidates WPF arrange and then runs the derived hook.
        /// </summary>
        public void InvalidatePresenterArrange()
        {
            this.InvalidateArrange();
            this.InvalidatePresenterArrangeOverride();
        }

        /// <summary>
        /// Invalidates WPF measure and then runs the derived hook.
        /// </summary>
        public void InvalidatePresenterMeasure()
        {
            this.InvalidateMeasure();
            this.InvalidatePresenterMeasureOverride();
        }

        /// <summary>
        /// Runs while the old owner is still assigned and detaches every owner and scroll-bar
        /// handler that OnOwnerChanged attaches, then unhooks the document caret. Overrides that
        /// skip the base call leave those handlers attached to the old owner.
        /// </summary>
        protected virtual void OnOwnerChanging()
        {
            if (this.Owner == null)
            {
                return;
            }

            this.Owner.MouseLeftButtonDown -= this.Owner_MouseLeftButtonDown;
            this.Owner.MouseLeftButtonUp -= this.Owner_MouseLeftButtonUp;

            this.Owner.MouseRightButtonDown -= this.Owner_MouseRightButtonDown;
            this.Owner.MouseRightButtonUp -= this.Owner_MouseRightButtonUp;

            this.Owner.MouseMove -= this.Owner_MouseMove;
            this.Owner.MouseWheel -= this.Owner_MouseWheel;

            this.Owner.HorizontalScrollBar.Scroll -= this.HorizontalScrollBar_Scroll;
            this.Owner.VerticalScrollBar.Scroll -= this.VerticalScrollBar_Scroll;

            this.Owner.ScaleFactorChanged -= this.Owner_ScaleFactorChanged;

            this.DoOnDocumentChanging();
        }

        /// <summary>
        /// Attaches to the new owner and applies its settings. It sets scroll steps of 16 and 320,
        /// though UpdateScrollBar later recomputes LargeChange from the viewport. It syncs the
        /// scale, focusability and visible page, and then attaches the document.
        /// </summary>
        protected virtual void OnOwnerChanged()
        {
            if (this.Owner == null)
            {
                return;
            }

            this.Owner.ScaleFactorChanged += this.Owner_ScaleFactorChanged;

            this.Owner.MouseLeftButtonDown += this.Owner_MouseLeftButtonDown;
            this.Owner.MouseLeftButtonUp += this.Owner_MouseLeftButtonUp;

            this.Owner.MouseRightButtonDown += this.Owner_MouseRightButtonDown;
            this.Owner.MouseRightButtonUp += this.Owner_MouseRightButtonUp;

            this.Owner.MouseMove += this.Owner_MouseMove;
            this.Owner.MouseWheel += this.Owner_MouseWheel;

            this.Owner.HorizontalScrollBar.Scroll += this.HorizontalScrollBar_Scroll;
            this.Owner.VerticalScrollBar.Scroll += this.VerticalScrollBar_Scroll;

            this.Owner.HorizontalScrollBar.SmallChange = 16;
            this.Owner.HorizontalScrollBar.LargeChange = 320;

            this.Owner.VerticalScrollBar.SmallChange = 16;
            this.Owner.VerticalScrollBar.LargeChange = 320;

            this.ScaleFactor = this.GetValidScaleFactor(this.Owner.ScaleFactor.Width, this.Owner.ScaleFactor.Height);

            this.IsFocusable = this.Owner.IsFocusable;
            this.UpdateCurrentVisiblePage(this.GetCurrentPage());
            this.DoOnDocumentChanged();
        }

        /// <summary>
        /// Supplies the current section's bounds in view coordinates for the explicit interface
        /// member below.
        /// </summary>
        protected abstract Rect GetCurrentSectionBoundsInViewOverride();

        /// <summary>
        /// Explicit interface members forward to the protected override or to the inherited WPF
        /// members.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        Rect IDocumentEditorPresenter.GetCurrentSectionBoundsInView()
        {
            return this.GetCurrentSectionBoundsInViewOverride();
        }

        HorizontalAlignment IDocumentEditorPresenter.HorizontalAlignment
        {
            get { return this.HorizontalAlignment; }
            set { this.HorizontalAlignment = value; }
        }

        void IDocumentEditorPresenter.UpdateLayout()
        {
            this.UpdateLayout();
        }

        /// <summary>
        /// When there was change in the owner remove the event handlers before the changes
        /// </summary>
        public virtual void DoOnDocumentChanging()
        {
            // Needs a non-null Owner; it removes the caret handlers from the current document so a
            // replaced document does not keep calling this presenter.
            if (this.Owner.Document != null)
            {
                this.Owner.Document.CaretPosition.PositionChanged -= this.CaretPosition_PositionChanged;
                this.Owner.Document.CaretPosition.PositionChanging -= this.CaretPosition_PositionChanging;
            }
        }

        /// <summary>
        /// Handle the change in the associated owner
        /// </summary>
        public virtual void DoOnDocumentChanged()
        {
            // Only with a document present: it scrolls to the origin, builds new selection
            // handlers bound to this document (the setter moves the drag subscription), and
            // attaches to the caret. With no document, the previous selection handlers stay in
            // place.
            if (this.Owner.Document != null)
            {
                this.ScrollToVerticalOffset(0);
                this.ScrollToHorizontalOffset(0);

                this.MouseSelectionHandler = new MouseSelectionHandler(this.Owner.Document, this);
                this.KeyboardSelectionHandler = new KeyboardSelectionHandler(this.Owner.Document);

                this.Owner.Document.CaretPosition.PositionChanged += this.CaretPosition_PositionChanged;
                this.Owner.Document.CaretPosition.PositionChanging += this.CaretPosition_PositionChanging;
            }
        }

        /// <summary>
        /// Hit-tests the last mouse point in document space. Over a hyperlink, it sets the hand
        /// cursor on the link's UI element when the navigation mode fires link clicks, and the
        /// I-beam cursor otherwise; other spots are left unchanged.
        /// </summary>
        private void SetProperCursor()
        {
            InlineLayoutBox inlineBox = this.Owner.Document.GetLayoutBoxByPosition(this.lastMousePositionInDocument.ToPointF()) as InlineLayoutBox;
            if (inlineBox != null && inlineBox.AssociatedInline.IsInHyperlink)
            {
                HyperlinkUIProviderBase hyperlinkProvider = GetHyperlinkProvider(inlineBox, ((IDocumentEditorPresenterContainer)this.Owner).GetUIProviderRegistry());
                if (hyperlinkProvider != null)
                {
                    hyperlinkProvider.UIElement.Cursor = HyperlinkNavigationModeHelper.ShouldFireHyperlinkClick(this.Owner.HyperlinkNavigationMode) ? Cursors.Hand : Cursors.IBeam;
                }
            }
        }

        /// <summary>
        /// Looks for a hyperlink UI provider for the box first and falls back to an image provider;
        /// the result is null when neither exists.
        /// </summary>
        internal static HyperlinkUIProviderBase GetHyperlinkProvider(InlineLayoutBox inlineBox, UIProviderRegistry registry)
        {
            HyperlinkUIProviderBase provider = registry.GetUIProvider<HyperlinkUIProvider>(inlineBox);
            if (provider == null)
            {
                provider = registry.GetUIProvider<ImageUIProvider>(inlineBox);
            }

            return provider;
        }

        /// <summary>
        /// Shows the drop marker and positions it; this is a no-op when the derived class supplies
        /// no marker.
        /// </summary>
        public void ShowDropMarker(DocumentPosition position)
        {
            DropPositionMarker dropPositionMarker = this.GetDropPositionMarker();
            if (dropPositionMarker == null)
            {
                return;
            }

            dropPositionMarker.Visibility = Visibility.Visible;

            this.MoveDropMarker(position);
        }

        protected abstract DropPositionMarker GetDropPositionMarker();

        /// <summary>
        /// Places the marker at the position's view point and sizes it to a baseline height. A copy
        /// is stepped back one position so the caller's position is never moved. When that previous
        /// box shares the line, the marker takes its baseline height and is shifted by the baseline
        /// difference. With a current baseline of 12 and a previous one of 20, the top moves up 8
        /// and the height is 20. With no inline box the height is 0.
        /// </summary>
        public void MoveDropMarker(DocumentPosition documentPosition)
        {
            DropPositionMarker dropPositionMarker = this.GetDropPositionMarker();
            if (dropPositionMarker == null)
            {
                return;
            }

            Point viewPosition = this.GetViewPointFromDocumentPosition(documentPosition);

            DocumentPosition previousPosition = new DocumentPosition(documentPosition);
            double height = 0;
            if (previousPosition.GetCurrentInlineBox() != null)
            {
                InlineLayoutBox inlineLayoutBox = previousPosition.GetCurrentInlineBox();
                ParagraphLineInfo lineinfo = previousPosition.GetCurrentInlineBox().LineInfo;
                previousPosition.MoveToPrevious();

                InlineLayoutBox previousInlineLayoutBox = previousPosition.GetCurrentInlineBox();
                if (lineinfo == previousInlineLayoutBox.LineInfo)
                {
                    height = previousInlineLayoutBox.BaselineOffset;
                    viewPosition.Y = viewPosition.Y - previousInlineLayoutBox.BaselineOffset + inlineLayoutBox.BaselineOffset;
                }
                else
                {
                    height = inlineLayoutBox.BaselineOffset;
                }
            }

            // The marker is placed through its top-left margin, so it has to sit in a container
            // that positions children by margin.
            dropPositionMarker.Margin = new Thickness(viewPosition.X, viewPosition.Y, 0, 0);
            dropPositionMarker.Height = height;
        }

        /// <summary>
        /// Collapses the marker; a no-op when the derived class has none.
        /// </summary>
        public void HideDropMarker()
        {
            DropPositionMarker dropPositionMarker = this.GetDropPositionMarker();
            if (dropPositionMarker == null)
            {
                return;
            }

            dropPositionMarker.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Leaves read-only owners unchanged; otherwise it resizes the target image through the
        /// document editor.
        /// </summary>
        internal static void ExecuteImageResized(IDocumentEditorPresenterContainer owner, Action updateLayoutAction, ImageResizedEventArgs e)
        {
            if (owner.IsReadOnly)
            {
                return;
            }

            owner.DocumentEditor.ChangeImageSize(e.TargetImageInline, e.NewSize);
        }

        /// <summary>
        /// Same read-only guard as ExecuteImageResized; otherwise it sets the image's rotation
        /// angle through the document editor.
        /// </summary>
        internal static void ExecuteImageRotated(IDocumentEditorPresenterContainer owner, Action updateLayoutAction, ImageRotatedEventArgs e)
        {
            if (owner.IsReadOnly)
            {
                return;
            }

            owner.DocumentEditor.ChangeImageRotateAngle(e.TargetImageInline, e.NewAngle);
        }

        /// <summary>
        /// Runs inside one undo group named after the move-selection command. A single undo then
        /// reverts both the new floating position and the moved content. Read-only owners are left
        /// unchanged.
        /// </summary>
        internal static void ExecuteBlockMoved(IDocumentEditorPresenterContainer owner, Action updateLayoutAction, BlockMovedEventArgs e)
        {
            if (owner.IsReadOnly)
            {
                return;
            }

            using (new UndoGroupScope(owner.Document, LocalizationManager.GetString("Documents_Commands_MoveSelectionCommand_Name")))
            {
                FloatingBlockHorizontalPosition horizontalPosition;
                FloatingBlockVerticalPosition verticalPosition;
                DocumentPosition movePosition;

                // The calculator yields the new horizontal and vertical floating positions and the
                // document position the block's content moves to.
                FloatingBlockMovedCalculator.CalculateFloatingBlockMovedPosition(owner, e, out horizontalPosition, out verticalPosition, out movePosition);

                ChangeFloatingBlockPropertyCommandContext<FloatingBlockHorizontalPosition> horizontalContext = new ChangeFloatingBlockPropertyCommandContext<FloatingBlockHorizontalPosition>(owner.Document, e.TargetFloatingBlock, horizontalPosition);
                DocumentCommands.ChangeFloatingBlockHorizontalPosition.Execute(horizontalContext);

                ChangeFloatingBlockPropertyCommandContext<FloatingBlockVerticalPosition> verticalContext = new ChangeFloatingBlockPropertyCommandContext<FloatingBlockVerticalPosition>(owner.Document, e.TargetFloatingBlock, verticalPosition);
                DocumentCommands.ChangeFloatingBlockVerticalPosition.Execute(verticalContext);

                // A RadRichTextBox goes through its MoveSelectionCommand; other containers call
                // the editor directly. Both move rather than copy.
                RadRichTextBox rtb = owner as RadRichTextBox;
                if (rtb != null)
                {
                    ExcecuteMoveSelection(rtb, movePosition, true);
                }
                else
                {
                    owner.DocumentEditor.MoveSelection(movePosition, true);
                }
            }
        }

        /// <summary>
        /// CanExecute is asked with a null parameter; if it refuses, the move is skipped silently.
        /// </summary>
        private static void ExcecuteMoveSelection(RadRichTextBox rtb, DocumentPosition position, bool deleteSelection)
        {
            MoveSelectionCommand moveSelectionCommand = rtb.Commands.MoveSelectionCommand;
            MoveSelectionCommandParameter parameter = new MoveSelectionCommandParameter(position, deleteSelection);
            if (moveSelectionCommand.CanExecute(null))
            {
                moveSelectionCommand.Execute(parameter);
            }
        }

        /// <summary>
        /// Registers the selection-marker handler before the general scrolling and tap handler;
        /// both receive this presenter as owner.
        /// </summary>
        private void InitializeTouch()
        {
            this.TouchBehaviour = new DocumentTouchHandlerManager(this);
            this.TouchBehaviour.AddTouchHandler(new SelectionTouchHandler(this));
            this.TouchBehaviour.AddTouchHandler(new RichTextBoxTouchHandler(this));
        }

        /// <summary>
        /// Clamps each dimension on its own into the owner's MinScaleFactor to MaxScaleFactor
        /// range; a width below the minimum becomes the minimum, and a width above the maximum
        /// becomes the maximum.
        /// </summary>
        protected Size GetValidScaleFactor(double width, double height)
        {
            return new Size(
                Math.Min(Math.Max(RadRichTextBox.MinScaleFactor, width), RadRichTextBox.MaxScaleFactor),
                Math.Min(Math.Max(RadRichTextBox.MinScaleFactor, height), RadRichTextBox.MaxScaleFactor));
        }

        /// <summary>
        /// True only for the four arrows, Home, End, PageUp and PageDown.
        /// </summary>
        protected bool IsNavigationKey(Key key)
        {
            return key == Key.Right
                   || key == Key.Left
                   || key == Key.Up
                   || key == Key.Down
                   || key == Key.Home
                   || key == Key.End
                   || key == Key.PageDown
                   || key == Key.PageUp;
        }

        /// <summary>
        /// Marks measure and arrange dirty and lets WPF run them on its next layout pass.
        /// </summary>
        protected void InvalidateLayout()
        {
            this.InvalidateMeasure();
            this.InvalidateArrange();
        }

        /// <summary>
        /// Same as InvalidateLayout but also forces the layout pass at once, as drag scrolling
        /// needs before the next tick.
        /// </summary>
        protected void InvalidateAndUpdateLayout()
        {
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.UpdateLayout();
        }

        /// <summary>
        /// Disabled and Hidden collapse the bar, Visible shows it, and any other value shows it
        /// only when max exceeds 0.001. LargeChange is the viewport minus 16, but at least 16: a
        /// viewport of 600 gives 584 and one of 20 gives 16. A negative max is stored as 0.
        /// </summary>
        protected static void UpdateScrollBar(double viewportSize, double max, ScrollBar scrollBar, ScrollBarVisibility suggestedVisibility)
        {
            if (suggestedVisibility == ScrollBarVisibility.Disabled || suggestedVisibility == ScrollBarVisibility.Hidden)
            {
                scrollBar.Visibility = Visibility.Collapsed;
            }
            else if (suggestedVisibility == ScrollBarVisibility.Visible)
            {
                scrollBar.Visibility = Visibility.Visible;
            }
            else
            {
                scrollBar.Visibility = max > 0.001 ? Visibility.Visible : Visibility.Collapsed;
            }

            scrollBar.LargeChange = Math.Max(16, viewportSize - 16);
            scrollBar.ViewportSize = viewportSize;

            if (max > 0)
            {
                scrollBar.Maximum = max;
            }
            else
            {
                scrollBar.Maximum = 0;
            }
        }

        /// <summary>
        /// Forwards the page number to the owner through the container interface; it needs a
        /// non-null Owner.
        /// </summary>
        protected void UpdateCurrentVisiblePage(int newValue)
        {
            ((IDocumentEditorPresenterContainer)this.Owner).UpdateCurrentVisiblePage(newValue);
        }

        /// <summary>
        /// General touch handler: it claims every touch, turns taps into a left click and
        /// tap-and-hold into a right click, turns swipes into scrolling through the presenter's
        /// scroll handlers, and turns pinches into zoom.
        /// </summary>
        internal class RichTextBoxTouchHandler : DocumentTouchHandler
        {
            /// <summary>
            /// The presenter, stored as a UIElement and cast back by Presenter.
            /// </summary>
            private readonly UIElement owner;

            /// <summary>
            /// The owner's scale when the pinch began; each pinch factor is applied to it, not to
            /// the current scale. From 1.0, factors 1.5 and then 1.6 give 1.5 and then 1.6, not
            /// 2.4.
            /// </summary>
            private Size initialScaleFactor;

            public RichTextBoxTouchHandler(UIElement owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Takes part in taps, swipes and pinches.
            /// </summary>
            public override bool CanTap
            {
                get { return true; }
            }

            public override bool CanSwipe
            {
                get { return true; }
            }

            public override bool CanPinch
            {
                get { return true; }
            }

            /// <summary>
            /// The cast assumes the handler was built with a DocumentPresenterBase, as
            /// InitializeTouch does.
            /// </summary>
            private DocumentPresenterBase Presenter
            {
                get
                {
                    return (DocumentPresenterBase)this.owner;
                }
            }

            public override bool ShouldHandleTouch(params Point[] positions)
            {
                return true;
            }

            public override void PinchStarted(PinchEventArgs args)
            {
                this.initialScaleFactor = this.Presenter.Owner.ScaleFactor;
            }

            public override void Pinch(PinchEventArgs args)
            {
                if (this.Presenter.Owner != null)
                {
                    Size newScaleFactor = new Size(this.initialScaleFactor.Width * args.Factor, this.initialScaleFactor.Height * args.Factor);
                    this.Presenter.Owner.ScaleFactor = newScaleFactor;
                }
            }

            /// <summary>
            /// Prepares both scroll handlers and hides the selection markers for the duration of
            /// the swipe.
            /// </summary>
            public override void SwipeStarted(TouchEventArgs args)
            {
                if (this.Presenter.HorizontalScrollHandler != null)
                {
                    this.Presenter.HorizontalScrollHandler.Initialize();
                }

                if (this.Presenter.VerticalScrollHandler != null)
                {
                    this.Presenter.VerticalScrollHandler.Initialize();
                }

                if (this.Presenter.Owner != null)
                {
                    this.Presenter.Owner.HideSelectionMarkers();
                }
            }

            /// <summary>
            /// Changes are negated: a finger moving down by 40 gives VerticalChange +40 and a
            /// scroll of -40, so the content follows the finger.
            /// </summary>
            public override void Swipe(SwipeEventArgs args)
            {
                if (args.VerticalChange != 0)
                {
                    this.VerticalSwipe(-args.VerticalChange);
                }

                if (args.HorizontalChange != 0)
                {
                    this.HorizontalSwipe(-args.HorizontalChange);
                }
            }

            private void HorizontalSwipe(double offset)
            {
                if (this.Presenter.HorizontalScrollHandler != null)
                {
                    this.Presenter.HorizontalScrollHandler.Scroll(offset);
                }
            }

            private void VerticalSwipe(double offset)
            {
                if (this.Presenter.VerticalScrollHandler != null)
                {
                    this.Presenter.VerticalScrollHandler.Scroll(offset);
                }
            }

            /// <summary>
            /// Inertia uses the same sign flip as Swipe.
            /// </summary>
            public override void SwipeInertia(SwipeInertiaEventArgs args)
            {
                if (args.VerticalChange != 0)
                {
                    this.VerticalInertia(-args.VerticalChange);
                }

                if (args.HorizontalChange != 0)
                {
                    this.HorizontalInertia(-args.HorizontalChange);
                }
            }

            private void HorizontalInertia(double offset)
            {
                if (this.Presenter.HorizontalScrollHandler != null)
                {
                    this.Presenter.HorizontalScrollHandler.Inertia(offset);
                }
            }

            private void VerticalInertia(double offset)
            {
                if (this.Presenter.VerticalScrollHandler != null)
                {
                    this.Presenter.VerticalScrollHandler.Inertia(offset);
                }
            }

            /// <summary>
            /// Shows the markers again and resets both scroll handlers after the swipe.
            /// </summary>
            public override void SwipeFinished(TouchEventArgs args)
            {
                if (this.Presenter.Owner != null)
                {
                    this.Presenter.Owner.ShowSelectionMarkers();
                }

                if (this.Presenter.HorizontalScrollHandler != null)
                {
                    this.Presenter.HorizontalScrollHandler.Reset();
                }

                if (this.Presenter.VerticalScrollHandler != null)
                {
                    this.Presenter.VerticalScrollHandler.Reset();
                }
            }

            /// <summary>
            /// A tap is replayed as a left press and release at the same view point with a Touch
            /// source, so it places the caret without opening the mini toolbar.
            /// </summary>
            public override void Tap(TapEventArgs args)
            {
                Point point = args.GetTouchPoint(this.Presenter).Position;
                this.Presenter.HandleMouseLeftButtonDownOnPosition(point, source: SourceType.Touch);
                this.Presenter.HandleMouseLeftButtonUpOnPosition(point, SourceType.Touch);
            }

            /// <summary>
            /// Tap-and-hold acts as a right click at the touch point when a selection handler
            /// exists; the event is marked handled either way.
            /// </summary>
            public override void TapHoldAndRelease(TouchEventArgs args)
            {
                if (this.Presenter.MouseSelectionHandler != null)
                {
                    this.Presenter.HandleMouseRightBtnDownOnPosition();
                    this.Presenter.HandleMouseRightButtonUpOnPosition(args.GetTouchPoint(this.Presenter).Position);
                }

                args.Handled = true;
            }
        }

        /// <summary>
        /// Handles single-finger drags that start on the caret marker or on either selection-end
        /// marker. After a drag starts, it re-anchors the selection at the fixed end and feeds the
        /// finger position to the presenter as mouse moves.
        /// </summary>
        internal class SelectionTouchHandler : DocumentTouchHandler
        {
            /// <summary>
            /// Hit radius, in document units, around a marker point.
            /// </summary>
            private const int TouchDistance = 20;

            private readonly UIElement owner;

            /// <summary>
            /// Set by ShouldHandleTouch from what the finger landed on and read by the swipe
            /// methods.
            /// </summary>
            private SelectionPosition selectionPosition;
            /// <summary>
            /// Copy of the selection end that stays fixed while the other end or the caret is
            /// dragged.
            /// </summary>
            private DocumentPosition anchoredPosition;
            /// <summary>
            /// Toggled by SwipeFinished. The first touch inside the selection opens the mini
            /// toolbar; the next such touch presses at its point instead.
            /// </summary>
            private bool selectionClicked;
            /// <summary>
            /// View point where the current swipe began; the finishing release and the mini toolbar
            /// use it.
            /// </summary>
            private Point lastTapPosition;
            /// <summary>
            /// Becomes true on the first Swipe move, after the selection has been cleared and
            /// re-anchored.
            /// </summary>
            private bool isSelectionStarted;

            public SelectionTouchHandler(UIElement owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Ignores taps and pinches, which the general handler covers.
            /// </summary>
            public override bool CanTap
            {
                get { return false; }
            }

            public override bool CanSwipe
            {
                get { return true; }
            }

            public override bool CanPinch
            {
                get { return false; }
            }

            private DocumentPresenterBase Presenter
            {
                get
                {
                    return (DocumentPresenterBase)this.owner;
                }
            }

            /// <summary>
            /// Gives the marker point below a position in document space: the position's X, and the
            /// bottom of its line. It returns false when there is no inline box or the box's parent
            /// is not a paragraph.
            /// </summary>
            public static bool GetMarkerPositionFromDocumentPosition(DocumentPosition documentPosition, out Point position)
            {
                if (documentPosition == null)
                {
                    position = new Point();
                    return false;
                }

                Model.PointF documentPositionPoint = documentPosition.Location;
                InlineLayoutBox inlineBox = documentPosition.GetCurrentInlineBox();
                ParagraphLayoutBox paragraphBox = inlineBox != null ? inlineBox.Parent as ParagraphLayoutBox : null;
                if (paragraphBox == null || inlineBox == null)
                {
                    position = new Point();
                    return false;
                }

                // The Y value is the line top plus the line height, which places the marker under
                // the text line.
                position = new Point(documentPositionPoint.X,
                    SelectionUiPathBuilder.GetLineY(inlineBox) + SelectionUiPathBuilder.GetLineHeight(paragraphBox, inlineBox.LineInfo));
                return true;
            }

            /// <summary>
            /// Gives the marker point under the caret: the caret's X, and its Y plus a caret height
            /// derived from the span's final font size. It returns false without a span box.
            /// </summary>
            public static bool GetMarkerPositionFromCaretPosition(DocumentPosition caretPosition, out Point position)
            {
                if (caretPosition == null)
                {
                    position = new Point();
                    return false;
                }

                SpanLayoutBox spanBox = caretPosition.GetCurrentSpanBox();
                if (spanBox == null)
                {
                    position = new Point();
                    return false;
                }

                position = new Point(caretPosition.Location.X,
                    caretPosition.Location.Y + Caret.CalculateCaretHeight(spanBox.AssociatedSpan.CalculateFinalFontSize()));
                return true;
            }

           /// <summary>
           /// For a selection end at the start of a line whose previous box is on an earlier line,
           /// the marker goes to the right edge of that previous box at the bottom of its line. The
           /// section box returned is the one that the marker belongs to.
           /// </summary>
           public static bool GetMarkerPositionFromSelectionEnd(DocumentPosition documentPosition, out Point position, out SectionLayoutBox sectionLayoutBox)
            {
                if (documentPosition == null)
                {
                    sectionLayoutBox = null;
                    position = new Point();
                    return false;
                }

                InlineLayoutBox endBox = documentPosition.GetCurrentInlineBox();
                InlineLayoutBox previousBox = documentPosition.GetPreviousInlineBox();

                if (endBox == null)
                {
                    sectionLayoutBox = null;
                    position = new Point();
                    return false;
                }

                if (previousBox != null && previousBox.LineInfo != endBox.LineInfo)
                {
                    ParagraphLayoutBox containingParagraphBox = previousBox.Parent as ParagraphLayoutBox;
                    ParagraphLineInfo previousBoxLineInfo = previousBox.LineInfo;
                    sectionLayoutBox = previousBox.GetCurrentSectionBox();
                    // The section box has already been assigned here, so a false result can still
                    // return a section.
                    if (containingParagraphBox == null)
                    {
                        position = new Point();
                        return false;
                    }

                    position = new Point(previousBox.BoundingRectangle.Right,
                               SelectionUiPathBuilder.GetLineY(previousBox) + SelectionUiPathBuilder.GetLineHeight(containingParagraphBox, previousBoxLineInfo));
                    return true;
                }

                // When the end shares a line with the previous box, or is the first box, the
                // ordinary position marker is used.
                sectionLayoutBox = endBox.GetCurrentSectionBox();
                return GetMarkerPositionFromDocumentPosition(documentPosition, out position);
            }

            /// <summary>
            /// Euclidean distance; for (0,0) and (3,4) it gives 5.
            /// </summary>
            private static double GetDistance(Point p1, Point p2)
            {
                return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
            }

            /// <summary>
            /// Distance from specified point to start document position. DocumentPosition is NOT the location of the marker!
            /// </summary>
            private static double GetDistanceToMarkerPositionFromSelectionStart(Point p1, DocumentPosition p2)
            {
                Point markerPosition;
                if (p2 != null && SelectionTouchHandler.GetMarkerPositionFromDocumentPosition(p2, out markerPosition))
                {
                    return GetDistance(p1, markerPosition);
                }
                // MaxValue stands for no marker, so it can never fall inside TouchDistance.
                return double.MaxValue;
            }

            /// <summary>
            /// Distance from specified point to end document position.
            /// Marker position is not document position (for example when we have more than one line and press End).
            /// </summary>
            private static double GetDistanceToMarkerPositionFromSelectionEnd(Point p1, DocumentPosition p2)
            {
                Point markerPosition;
                SectionLayoutBox sectionBox;
                if (p2 != null && GetMarkerPositionFromSelectionEnd(p2, out markerPosition,out sectionBox))
                {
                    return GetDistance(p1, markerPosition);
                }
                return double.MaxValue;
            }

            /// <summary>
            /// Distance from specified point to caret position.
            /// </summary>
            private static double GetDistanceToMarkerPositionFromCaretPosition(Point p1, DocumentPosition p2)
            {
                Point markerPosition;
                if (p2 != null && GetMarkerPositionFromCaretPosition(p2, out markerPosition))
                {
                    return GetDistance(p1, markerPosition);
                }
                return double.MaxValue;
            }

            /// <summary>
            /// Moves the given position to the document position under the view point; it always
            /// reports success.
            /// </summary>
            private bool MovePositionToViewpoint(DocumentPosition position, Point viewpoint)
            {
                DocumentPosition positionFromPoint = this.Presenter.GetDocumentPositionFromViewPoint(viewpoint);
                position.MoveToPosition(positionFromPoint);
                return true;
            }

            /// <summary>
            /// Claims only single-finger touches that land within TouchDistance of a marker.
            /// Touches on an image-only selection are declined. With an empty selection only the
            /// caret marker counts. Otherwise the last range's start and end markers are tested,
            /// and a touch inside the selection is recorded as Selection without being claimed.
            /// </summary>
            public override bool ShouldHandleTouch(params Point[] positions)
            {
                if (positions.Count() != 1)
                {
                    return false;
                }

                Point point = positions.First();
                this.selectionPosition = SelectionPosition.None;
                // Marker distances are measured in document space, while the containment test
                // below converts the view point again.
                Point docPoint = this.Presenter.GetDocumentPointFromViewPoint(point);

                if (this.Presenter.Owner.Document.Selection.IsOnlyImageSelected)
                {
                    return false;
                }

                if (this.Presenter.Owner.Document.Selection.IsEmpty)
                {
                    double distanceToCaret = GetDistanceToMarkerPositionFromCaretPosition(docPoint, this.Presenter.Owner.Document.CaretPosition);
                    if (distanceToCaret < TouchDistance)
                    {
                        this.selectionPosition = SelectionPosition.Caret;
                        this.anchoredPosition = new DocumentPosition(this.Presenter.Owner.Document.CaretPosition);
                    }
                }
                else
                {
                    // Only the last range is used; the markers of earlier ranges cannot be
                    // grabbed.
                    SelectionRange lastRange = this.Presenter.Owner.Document.Selection.Ranges.InternalLast;

                    double distanceToStart = double.MaxValue;
                    distanceToStart = GetDistanceToMarkerPositionFromSelectionStart(docPoint, lastRange.StartPosition);

                    if (distanceToStart < TouchDistance)
                    {
                        this.selectionPosition = SelectionPosition.Start;
                        // Dragging the start keeps the end fixed, and dragging the end keeps the
                        // start fixed.
                        this.anchoredPosition = new DocumentPosition(lastRange.EndPosition);
                    }

                    double distanceToEnd = GetDistanceToMarkerPositionFromSelectionEnd(docPoint, lastRange.EndPosition);

                    // The end wins only when it is also closer than the start. Distances of 12 to
                    // the start and 8 to the end choose End; 8 and 12 choose Start.
                    if (distanceToEnd < TouchDistance && distanceToEnd < distanceToStart)
                    {
                        this.selectionPosition = SelectionPosition.End;
                        this.anchoredPosition = new DocumentPosition(lastRange.StartPosition);
                    }

                    if (this.selectionPosition == SelectionPosition.None)
                    {
                        DocumentPosition position = new DocumentPosition(this.Presenter.Owner.Document);
                        if (this.MovePositionToViewpoint(position, point) && this.Presenter.Owner.Document.Selection.ContainsPosition(position))
                        {
                            this.selectionPosition = SelectionPosition.Selection;
                        }
                    }
                }

                // The mini toolbar is hidden for every touch that reaches this point.
                this.Presenter.Owner.MiniToolBarManager.HideSelectionMiniToolBar();
                return this.selectionPosition != SelectionPosition.None && this.selectionPosition != SelectionPosition.Selection;
            }

            /// <summary>
            /// Records the start point and resets re-anchoring. It presses at the touch point when
            /// nothing was hit, or when the selection is touched a second time.
            /// </summary>
            public override void SwipeStarted(TouchEventArgs args)
            {
                Point point = args.GetTouchPoint(this.Presenter).Position;
                this.lastTapPosition = point;
                this.isSelectionStarted = false;

                if (this.selectionPosition == SelectionPosition.None || (this.selectionPosition == SelectionPosition.Selection && this.selectionClicked))
                {
                    this.Presenter.HandleMouseLeftButtonDownOnPosition(point, source:SourceType.Touch);
                }
            }

            /// <summary>
            /// Acts only while dragging a caret or end marker. On the first move it clears the
            /// selection and presses at the fixed anchor's view point; every move then goes through
            /// HandleMouseMoveOnPosition, which also drives drag auto-scroll near the edges.
            /// </summary>
            public override void Swipe(SwipeEventArgs args)
            {
                if (this.selectionPosition == SelectionPosition.None || this.selectionPosition == SelectionPosition.Selection)
                {
                    return;
                }

                this.Presenter.Owner.HideSelectionMarkers();

                if (!this.isSelectionStarted)
                {
                    this.Presenter.Owner.Document.Selection.Clear();
                    this.Presenter.HandleMouseLeftButtonDownOnPosition(this.Presenter.GetViewPointFromDocumentPosition(this.anchoredPosition), source:SourceType.Touch);
                    this.isSelectionStarted = true;
                }

                this.Presenter.HandleMouseMoveOnPosition(args.GetTouchPoint(this.Presenter).Position, SourceType.Touch);
            }

            /// <summary>
            /// Toggles selectionClicked for touches inside the selection. A caret-marker touch that
            /// never moved becomes a press at its start point. It always releases at the start
            /// point and shows the markers again.
            /// </summary>
            public override void SwipeFinished(TouchEventArgs args)
            {
                if (this.selectionPosition == SelectionPosition.Selection && !this.selectionClicked)
                {
                    this.Presenter.Owner.MiniToolBarManager.ShowRelativeTo(this.lastTapPosition);
                    this.selectionClicked = true;
                }
                else
                {
                    this.selectionClicked = false;
                }

                if (this.selectionPosition == SelectionPosition.Caret && !this.isSelectionStarted)
                {
                    this.Presenter.HandleMouseLeftButtonDownOnPosition(this.lastTapPosition, source:SourceType.Touch);
                }

                this.Presenter.HandleMouseLeftButtonUpOnPosition(this.lastTapPosition, SourceType.Touch);
                this.Presenter.Owner.ShowSelectionMarkers();
            }

            /// <summary>
            /// What the last accepted touch landed on: nothing, a selection end, the selection
            /// body, or the caret marker.
            /// </summary>
            private enum SelectionPosition
            {
                None,
                Start,
                End,
                Selection,
                Caret
            }
        }
    }
}
