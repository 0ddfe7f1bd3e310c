/*
 * Turns left-button presses, moves and releases into text selection while the viewer is in
 * text-selection mode and the document supports text operations. A single press starts tracking;
 * moving more than the threshold turns it into a drag that extends the selection to the pointer,
 * and the release settles the caret. Repeated presses select a word or a line instead. The handler
 * also listens to caret moves so that Shift can extend the selection from the old caret, and runs
 * a timer that scrolls the view while a drag holds the pointer near the presenter's edges.
 * Initialize attaches these event subscriptions and Release removes them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using SynoNia.Xaml.Controls.Primitives;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Editing.Flow;
using Telerik.Windows.Documents.Fixed.Text;
using Telerik.Windows.Documents.Utilities;
using Windows.Foundation;
using Microsoft.UI.Xaml;

namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers
{
    /// <summary>
    /// A mouse handler that allows selecting text in the document area.
    /// </summary>
    internal class SelectionHandler : PointerHandlerBase
    {
        /// <summary>
        /// A press becomes a drag only when the pointer moves more than this on either axis. For
        /// example, a move of (2, 3) stays a click and a move of (4, 0) starts a drag.
        /// </summary>
        const int MouseMoveThreshold = 3;
        /// <summary>
        /// Milliseconds allowed between two button-downs for CheckMultipleClick to count the second
        /// one as a repeat click.
        /// </summary>
        const double ClickTimespan = 400;
        /// <summary>
        /// Width of the band along each edge of the presenter where a drag starts auto-scrolling;
        /// it also caps the scroll step per tick.
        /// </summary>
        const double DragMargin = 32;

        /// <summary>
        /// Ticks every 50 ms only while a drag holds the pointer in the edge band, and scrolls by
        /// dragScrollDirection on each tick.
        /// </summary>
        readonly DispatcherTimer dragTimer;

        /// <summary>
        /// Copy of the caret taken just before each caret move, used as the anchor when Shift
        /// extends an empty selection; it is null while no document is attached.
        /// </summary>
        TextPosition lastCaretPosition;

        /// <summary>
        /// True from a single press until the pointer passes the move threshold or the button is
        /// released.
        /// </summary>
        bool isTracking;
        /// <summary>
        /// Set by a double or triple press; any move to a new point clears it.
        /// </summary>
        bool isClickSelecting;
        /// <summary>
        /// True while a drag selection is running; caret-change events leave the selection alone
        /// during that time.
        /// </summary>
        bool isSelectDragging;
        /// <summary>
        /// Set when the press lands inside the current selection: the caret move is held back, and
        /// on release the caret goes to the press point and the selection is cleared.
        /// </summary>
        bool moveCaretOnMouseUp;

        /// <summary>
        /// Pointer location in scroll-adjusted document coordinates; it holds the press point until
        /// a drag starts, then follows each move.
        /// </summary>
        Point lastTrackingPosition;
        TextPosition dragStartPosition;

        /// <summary>
        /// Shift state captured at the single press; with it a drag extends the existing selection
        /// instead of anchoring a new one.
        /// </summary>
        bool shiftPressed;

        /// <summary>
        /// Number of repeat presses after the first one: odd selects a word and even selects a
        /// line, so a double press gives 1 (word) and a triple press gives 2 (line).
        /// </summary>
        int subsequentClicks = 0;
        /// <summary>
        /// Set to DateTime.MinValue on every move, so a press after a move can never count as a
        /// repeat click.
        /// </summary>
        DateTime lastRegisteredButtonDown;

        /// <summary>
        /// Raw pointer position relative to the presenter, without scroll offset, as needed for the
        /// edge-band test.
        /// </summary>
        private Point lastMousePositionInView;
        /// <summary>
        /// Scroll step per timer tick on each axis, kept between -DragMargin and DragMargin.
        /// </summary>
        private Point dragScrollDirection;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionHandler"/> class.
        /// </summary>
        public SelectionHandler(PointerHandlersController controller, IFixedDocumentPresenter presenter)
            : base(controller, presenter)
        {
            Guard.ThrowExceptionIfNull(controller, "controller");
            Guard.ThrowExceptionIfNull(presenter, "presenter");

            this.dragScrollDirection = new Point();
            // The timer is only created and wired here; UpdateSelection(Point) starts and stops
            // it.
            this.dragTimer = new DispatcherTimer();
            this.dragTimer.Interval = TimeSpan.FromMilliseconds(50);
            this.dragTimer.Tick += this.DragTimer_Tick;
        }

        /// <summary>
        /// Gets the type of the mouse handler.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultMouseHandlers.SelectionHandler;
            }
        }

        /// <summary>
        /// Every input entry point checks this first, so switching the viewer out of text-selection
        /// mode makes the handler ignore the pointer.
        /// </summary>
        private bool IsSelectionEnabled
        {
            get
            {
                return this.Presenter.Owner.Mode == FixedDocumentViewerMode.TextSelection &&
                       UIHelper.AreTextOperationsSupported(this.Document);
            }
        }

        private bool IsDragging
        {
            get
            {
                return this.isSelectDragging;
            }
        }

        /// <inheritdoc/>
        public override void Initialize()
        {
            base.Initialize();

            // Subscribing to the owner's DocumentChanged lets the handler move its caret
            // subscriptions to each new document.
            this.AttachToDocumentEvents(this.Presenter.Owner.Document);

            this.AttachToOwnerEvents(this.Presenter.Owner);
        }

        /// <inheritdoc/>
        public override void Release()
        {
            base.Release();

            // The flags are cleared before detaching, so a drag in progress cannot continue after
            // release.
            this.ClearStateFlags();
            this.DetachFromOwnerEvents(this.Presenter.Owner);
            this.DetachFromDocumentEvents(this.Presenter.Owner.Document);
        }

        /// <inheritdoc/>
        public override Microsoft.UI.Input.InputSystemCursorShape GetCursor(Point position, SourceType source)
        {
            // The hit test uses lastCaretPosition as a probe, so the text cursor shows only when
            // the point maps to a text location on a page.
            if (this.IsSelectionEnabled && this.IsPositionOverText(this.GetPositionWithScrollOffset(position)))
            {
                return this.Presenter.Owner.Cursors[CursorMode.Text];
            }

            return base.GetCursor(position, source);
        }

        /// <inheritdoc/>
        public override bool ShouldHandle(Point position, SourceType source)
        {
            // The position is ignored: the handler accepts all input whenever selection is
            // enabled.
            return this.IsSelectionEnabled;
        }

        /// <inheritdoc/>
        public override void RegisterLeftButtonDown(PointerLeftButtonDownArgs args)
        {
            if (!this.IsSelectionEnabled)
            {
                return;
            }

            // The press point, stored in document coordinates, is the origin for the move
            // threshold and for the drag anchor.
            Point positionInView = this.GetPositionWithScrollOffset(args.Position);
            this.lastTrackingPosition = positionInView;

            // CheckMultipleClick always runs first and updates the timestamp and the counter; a
            // platform click count above 1 overrides the counter, so Clicks = 3 gives
            // subsequentClicks = 2 and a line selection.
            if (this.CheckMultipleClick() || args.Clicks > 1)
            {
                if (args.Clicks > 1)
                {
                    this.subsequentClicks = args.Clicks - 1;
                }

                this.RegisterMultipleMouseDown(args.CtrlPressed, args.ShiftPressed, positionInView);
            }
            else
            {
                this.RegisterDocumentSingleMouseDown(args.CtrlPressed, args.ShiftPressed, positionInView);

                // A press outside the selection moves the caret at once. While isTracking is true,
                // the caret-change handler does not cancel the selection, so the caret move alone
                // leaves the selection in place.
                if (!this.isClickSelecting && !this.moveCaretOnMouseUp)
                {
                    this.MoveTextPositionToPositionInView(this.Document.CaretPosition, positionInView);
                }
            }

            args.IsHandled = true;
        }

        /// <inheritdoc/>
        public override void RegisterLeftButtonUp(PointerLeftButtonUpArgs args)
        {
            if (!this.IsSelectionEnabled)
            {
                return;
            }

            this.MouseLeftButtonUp();
            args.IsHandled = true;
        }

        /// <inheritdoc/>
        public override void RegisterMove(PointerMoveArgs args)
        {
            if (!this.IsSelectionEnabled)
            {
                return;
            }

            // The selection logic uses the scroll-adjusted point, while UpdateSelection gets the
            // raw position because the edge band is measured in presenter coordinates.
            Point movePositionInView = this.GetPositionWithScrollOffset(args.Position);

            this.UpdateSelection(args.Position);

            // Any move to a new point ends click counting and word or line selection.
            if (this.lastTrackingPosition != movePositionInView)
            {
                this.lastRegisteredButtonDown = DateTime.MinValue;
                this.subsequentClicks = 0;
                this.isClickSelecting = false;

                if (this.isTracking && !this.isSelectDragging)
                {
                    double horizontalDelta =
                        Math.Abs(this.lastTrackingPosition.X - movePositionInView.X);
                    double verticalDelta =
                        Math.Abs(this.lastTrackingPosition.Y - movePositionInView.Y);

                    // Only the larger axis delta is compared. For example, with the press at (100,
                    // 100), a move to (102, 104) gives max(2, 4) = 4 > 3 and starts the drag.
                    if (Math.Max(horizontalDelta, verticalDelta) > MouseMoveThreshold)
                    {
                        this.isTracking = false;
                        this.moveCaretOnMouseUp = false;

                        // The drag anchor is resolved from the original press point, since
                        // lastTrackingPosition has not been updated yet.
                        this.dragStartPosition = new TextPosition(this.Document.TextDocument);

                        if (this.MoveTextPositionToPositionInView(this.dragStartPosition, this.lastTrackingPosition))
                        {
                            // A drag that begins inside the current selection, or off any page,
                            // never becomes a select drag; tracking is already off, so later moves
                            // do nothing to the selection.
                            if (!this.Document.Selection.ContainsPosition(this.dragStartPosition))
                            {
                                this.isSelectDragging = true;

                                // Without Shift, a new selection is anchored at the drag start;
                                // with Shift, the existing selection's end is moved straight to
                                // the current pointer.
                                if (!this.shiftPressed)
                                {
                                    if (!this.isClickSelecting)
                                    {
                                        this.Document.Selection.SetSelectionStart(this.dragStartPosition);
                                    }

                                    this.lastTrackingPosition = movePositionInView;
                                }
                                else
                                {
                                    this.lastTrackingPosition = movePositionInView;
                                    this.UpdateSelectionAndCaretPosition();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // During a select drag, each move extends the selection end to the pointer.
                    this.lastTrackingPosition = movePositionInView;
                    this.UpdateSelectionAndCaretPosition();
                }
            }

            args.IsHandled = true;
        }

        /// <summary>
        /// Maps a document point to a page and a page-local point, then moves textPosition in place
        /// into that page's text. PageNumber is 1-based while text pages are indexed from 0.
        /// Returns false when the point is on no page or the move fails.
        /// </summary>
        bool MoveTextPositionToPositionInView(TextPosition textPosition, Point positionInView)
        {
            RadFixedPage page;
            
            if (UIExtensions.TryGetLocationFromDocumentPoint(this.Presenter, positionInView, out page, out var result))
            {
                TextPage textPage =
                    (page.Parent as RadFixedDocument).TextDocument.GetTextPage(page.PageNumber - 1);

                return textPosition.MoveToLocation(textPage, UIExtensions.ToPoint(result));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resets every flag, then clears the selection, and reports whether there was anything to
        /// clear.
        /// </summary>
        bool CancelSelection()
        {
            this.ClearStateFlags();

            if (!this.Document.Selection.IsEmpty)
            {
                this.Document.Selection.Clear();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts tracking a single press. A press that arrives during a drag ends the drag the way
        /// a release would.
        /// </summary>
        void RegisterDocumentSingleMouseDown(
            bool ctrlPressed, bool shiftPressed, Point position)
        {
            if (!this.IsSelectionEnabled)
            {
                return;
            }

            this.isClickSelecting = false;

            if (this.isTracking)
            {
                return;
            }

            if (this.isSelectDragging)
            {
                this.MouseLeftButtonUp();
                return;
            }

            this.isTracking = true;
            this.shiftPressed = shiftPressed;

            TextPosition textPosition = new TextPosition(this.Document.TextDocument);

            this.MoveTextPositionToPositionInView(textPosition, position);

            // A press inside the selection keeps it. A plain press outside clears it, while Ctrl
            // or Shift keep it so that it can be extended.
            if (this.Document.Selection.ContainsPosition(textPosition))
            {
                this.moveCaretOnMouseUp = true;
            }
            else
            {
                if (!ctrlPressed && !shiftPressed)
                {
                    this.Document.Selection.Clear();
                }
            }
        }

        /// <summary>
        /// Handles a double or triple press by replacing the selection with a word or a line, or
        /// adding to it when Ctrl is held.
        /// </summary>
        void RegisterMultipleMouseDown(
            bool ctrlPressed, bool shiftPressed, Point position)
        {
            if (!this.IsSelectionEnabled)
            {
                return;
            }

            if (!ctrlPressed)
            {
                this.Document.Selection.Clear();
            }

            this.isClickSelecting = true;
            this.isTracking = true;
            this.isSelectDragging = false;

            if (this.subsequentClicks % 2 == 1)
            {
                this.SelectWord(position);
            }
            else
            {
                this.SelectLine(position);
            }
        }

        /// <summary>
        /// Compares the current press with the previous one. The first press ever is measured
        /// against DateTime.MinValue, so it never counts. For example, presses at 0 ms and 250 ms
        /// give a delta of 250 &lt; 400, so the counter goes up by one and the method returns true.
        /// </summary>
        bool CheckMultipleClick()
        {
            DateTime clickTime = this.lastRegisteredButtonDown;
            this.lastRegisteredButtonDown = DateTime.Now;

            TimeSpan delta = this.lastRegisteredButtonDown - clickTime;

            if (delta < TimeSpan.FromMilliseconds(ClickTimespan))
            {
                this.subsequentClicks++;
                return true;
            }
            else
            {
                this.subsequentClicks = 0;
                return false;
            }
        }

        /// <summary>
        /// Used for caret moves with Shift: an empty selection is spanned from the pre-move caret
        /// to the new caret, otherwise only the selection end follows the caret.
        /// </summary>
        void UpdateSelection()
        {
            if (this.Document.Selection.IsEmpty)
            {
                this.Document.Selection.SetSelection(
                    this.lastCaretPosition, this.Document.CaretPosition);
            }
            else
            {
                this.Document.Selection.SetSelectionEnd(this.Document.CaretPosition);
            }
        }

        /// <summary>
        /// Hit-tests the last tracked point and skips the update when it maps to the current caret.
        /// The caret moves before the selection end; isSelectDragging is true at this point, so the
        /// caret event that follows does not touch the selection.
        /// </summary>
        void UpdateSelectionAndCaretPosition()
        {
            if (this.isSelectDragging)
            {
                TextPosition textPosition = new TextPosition(this.Document.TextDocument);

                if (this.MoveTextPositionToPositionInView(textPosition, this.lastTrackingPosition) && textPosition != this.Document.CaretPosition)
                {
                    this.Document.CaretPosition.MoveToPosition(textPosition);
                    this.Document.Selection.SetSelectionEnd(textPosition);
                }
            }
        }

        void ClearStateFlags()
        {
            this.isTracking = false;
            this.isSelectDragging = false;
            this.isClickSelecting = false;
            this.moveCaretOnMouseUp = false;
        }

        /// <summary>
        /// Selects the word under the point and leaves the caret at the word end; the selection is
        /// unchanged when the point is not over text.
        /// </summary>
        void SelectWord(Point position)
        {
            TextPosition textPosition = new TextPosition(this.Document.TextDocument);

            if (this.MoveTextPositionToPositionInView(textPosition, position))
            {
                TextPosition wordStart = new TextPosition(textPosition);
                wordStart.MoveToCurrentWordStart();

                TextPosition wordEnd = new TextPosition(textPosition);
                wordEnd.MoveToCurrentWordEnd();

                this.Document.CaretPosition.MoveToPosition(wordEnd);

                this.Document.Selection.SetSelection(wordStart, wordEnd);
            }
        }

        /// <summary>
        /// Same as SelectWord, but spans the text line under the point and leaves the caret at the
        /// line end.
        /// </summary>
        void SelectLine(Point position)
        {
            TextPosition textPosition = new TextPosition(this.Document.TextDocument);

            if (this.MoveTextPositionToPositionInView(textPosition, position))
            {
                TextPosition lineStart = new TextPosition(textPosition);
                lineStart.MoveToLineStart();

                TextPosition lineEnd = new TextPosition(textPosition);
                lineEnd.MoveToLineEnd();

                this.Document.CaretPosition.MoveToPosition(lineEnd);

                this.Document.Selection.SetSelection(lineStart, lineEnd);
            }
        }

        /// <summary>
        /// Sets the auto-scroll step from how far the pointer is outside the inner rectangle,
        /// during a drag only and only when the presenter is larger than 64 on both sides. For
        /// example, with a height of 500 the inner band is 32–468 on Y: a pointer at y = 10 gives
        /// max(10 − 32, −32) = −22, and a pointer at y = −100 is capped at −32.
        /// </summary>
        private void UpdateSelection(Point position)
        {
            FrameworkElement uiElement = this.Presenter as FrameworkElement;
            if (uiElement != null)
            {
                // Stored even when no drag is running.
                this.lastMousePositionInView = position;

                if (this.IsDragging && uiElement.ActualWidth > DragMargin * 2 && uiElement.ActualHeight > DragMargin * 2)
                {
                    Rect innerRectangle = new Rect(
                        DragMargin,
                        DragMargin,
                        uiElement.ActualWidth - (DragMargin * 2),
                        uiElement.ActualHeight - (DragMargin * 2));

                    if (!innerRectangle.Contains(this.lastMousePositionInView))
                    {
                        #region vertical
                        if (this.lastMousePositionInView.Y < innerRectangle.Top)
                        {
                            this.dragScrollDirection.Y = Math.Max(this.lastMousePositionInView.Y - innerRectangle.Top, -DragMargin);
                        }
                        else if (this.lastMousePositionInView.Y > innerRectangle.Bottom)
                        {
                            this.dragScrollDirection.Y = Math.Min(this.lastMousePositionInView.Y - innerRectangle.Bottom, DragMargin);
                        }
                        else
                        {
                            this.dragScrollDirection.Y = 0;
                        }
                        #endregion

                        #region horizontal
                        if (this.lastMousePositionInView.X < innerRectangle.Left)
                        {
                            this.dragScrollDirection.X = Math.Max(this.lastMousePositionInView.X - innerRectangle.Left, -DragMargin);
                        }
                        else if (this.lastMousePositionInView.X > innerRectangle.Right)
                        {
                            this.dragScrollDirection.X = Math.Min(this.lastMousePositionInView.X - innerRectangle.Right, DragMargin);
                        }
                        else
                        {
                            this.dragScrollDirection.X = 0;
                        }
                        #endregion

                        if (!this.dragTimer.IsEnabled)
                        {
                            this.dragTimer.Start();
                        }
                    }
                    else
                    {
                        this.dragTimer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Ends a press. A press inside the selection that never became a drag moves the caret to
        /// the press point and drops the selection; otherwise the drag's final point is applied.
        /// All flags are reset in both cases.
        /// </summary>
        private void MouseLeftButtonUp()
        {
            if (this.moveCaretOnMouseUp)
            {
                this.MoveTextPositionToPositionInView(this.Document.CaretPosition, this.lastTrackingPosition);
                this.CancelSelection();
            }
            else
            {
                this.UpdateSelectionAndCaretPosition();
            }

            this.ClearStateFlags();
        }

        #region Text Operation Support

        /// <summary>
        /// Attaches only to documents that support text operations, and gives each document a fresh
        /// copy of its caret.
        /// </summary>
        void AttachToDocumentEvents(RadFixedDocument document)
        {
            if (UIHelper.AreTextOperationsSupported(document))
            {
                document.CaretPosition.PositionChanging += this.CaretPosition_PositionChanging;
                document.CaretPosition.PositionChanged += this.CaretPosition_PositionChanged;
                this.lastCaretPosition = new TextPosition(document);
            }
        }

        /// <summary>
        /// Uses the same support check as the attach step, so only documents that were subscribed
        /// are detached.
        /// </summary>
        void DetachFromDocumentEvents(RadFixedDocument document)
        {
            if (UIHelper.AreTextOperationsSupported(document))
            {
                document.CaretPosition.PositionChanging -= this.CaretPosition_PositionChanging;
                document.CaretPosition.PositionChanged -= this.CaretPosition_PositionChanged;
                this.lastCaretPosition = null;
            }
        }

        #endregion

        #region Owner

        void AttachToOwnerEvents(IFixedDocumentViewer owner)
        {
            if (owner != null)
            {
                owner.DocumentChanged += this.Owner_DocumentChanged;
            }
        }

        void DetachFromOwnerEvents(IFixedDocumentViewer owner)
        {
            if (owner != null)
            {
                owner.DocumentChanged -= this.Owner_DocumentChanged;
            }
        }

        #endregion

        #region Position

        /// <summary>
        /// Determines whether the position is over a text.
        /// </summary>
        bool IsPositionOverText(Point position)
        {
            // This moves lastCaretPosition to the hit location as a side effect; the next caret
            // PositionChanging resets it to the caret.
            return this.MoveTextPositionToPositionInView(this.lastCaretPosition, position);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Saves the caret before it moves, so that UpdateSelection can use it as the anchor of a
        /// Shift extension.
        /// </summary>
        void HandleCaretPositionChanging(bool isShiftPressed)
        {
            if (this.IsSelectionEnabled)
            {
                this.lastCaretPosition.MoveToPosition(this.Document.CaretPosition);
            }
        }

        /// <summary>
        /// After the caret moves: Shift extends the selection, and a plain move outside a press
        /// clears it. During a drag or while a press is tracked, the selection is left alone.
        /// </summary>
        void HandleCaretPositionChanged(bool isCtrlPressed, bool isShiftPressed)
        {
            if (this.IsSelectionEnabled && !this.isSelectDragging)
            {
                if (isShiftPressed)
                {
                    this.UpdateSelection();
                }
                else
                {
                    if (!this.isTracking)
                    {
                        this.CancelSelection();
                    }
                }
            }
        }

        /// <summary>
        /// Modifier state is read from the keyboard at the moment of the event, not from pointer
        /// arguments.
        /// </summary>
        void CaretPosition_PositionChanging(object sender, EventArgs e)
        {
            this.HandleCaretPositionChanging(KeyboardHelper.IsModifierKeyDownLocked(global::Windows.System.VirtualKey.Shift));
        }

        void CaretPosition_PositionChanged(object sender, EventArgs e)
        {
            this.HandleCaretPositionChanged(
                KeyboardHelper.IsModifierKeyDownLocked(global::Windows.System.VirtualKey.Control),
                KeyboardHelper.IsModifierKeyDownLocked(global::Windows.System.VirtualKey.Shift));
        }

        /// <summary>
        /// Stops itself once the drag has ended; otherwise it scrolls both axes by the current step
        /// on each tick.
        /// </summary>
        private void DragTimer_Tick(object sender, object e)
        {
            if (!this.IsDragging)
            {
                this.dragTimer.Stop();
                return;
            }

            this.Presenter.Owner.ScrollToHorizontalOffset(
                this.Presenter.Owner.HorizontalScrollOffset + this.dragScrollDirection.X);

            this.Presenter.Owner.ScrollToVerticalOffset(
                this.Presenter.Owner.VerticalScrollOffset + this.dragScrollDirection.Y);
        }

        /// <summary>
        /// Moves the caret subscriptions from the replaced document to the new one.
        /// </summary>
        private void Owner_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            this.DetachFromDocumentEvents(e.OldDocument);
            this.AttachToDocumentEvents(e.NewDocument);
        }

        #endregion
    }
}
