/*
 * Turns mouse and touch press, move and release events into several results: caret moves, word,
 * paragraph and image selections, drag-selection, and drag-and-drop of the selected content.
 * RegisterDocumentMouseDown counts presses that fall within CLICK_TIMESPAN of each other and sets
 * tracking flags. RegisterDocumentMouseMove waits until the pointer passes MOUSE_MOVE_THRESHOLD,
 * then chooses between extending the selection and dragging it. RegisterDocumentMouseUp finishes
 * the gesture and resets the flags through ClearStateFlags. The flags, lastTrackingPosition and
 * dragStartPosition are shared across these calls, so they expect a down, move, up order. View
 * points are mapped to document points through the presenter when one is set and used as given
 * otherwise.
 */
using System;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using System.Windows;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.Selection
{
    public class MouseSelectionHandler
    {
        /// <summary>
        /// Pixels that a tracked press must move, measured as the larger of the X and Y distances,
        /// before it becomes a drag. A move of (2, 3) stays a click; a move of (4, 1) starts a
        /// drag.
        /// </summary>
        static readonly int MOUSE_MOVE_THRESHOLD = 3;
        /// <summary>
        /// Milliseconds allowed between two button-downs for the second one to count as a repeated
        /// click.
        /// </summary>
        internal static readonly double CLICK_TIMESPAN = 400;

        RadDocument document;
        IDocumentEditorPresenter presenter;
        internal bool isTableDragging;

        /// <summary>
        /// True from a press until the pointer passes the threshold or the gesture ends. While
        /// true, moves are measured against lastTrackingPosition instead of extending the
        /// selection.
        /// </summary>
        bool isTracking;

        bool isSelectDragging;
        bool isMoveSelectionDragging;
        /// <summary>
        /// True while the current selection came from a click on an image or from a multiple click.
        /// It stops RegisterDocumentMouseDown from also moving the caret to the pressed point.
        /// </summary>
        bool isClickSelecting;
        /// <summary>
        /// Set when a press lands inside the existing selection. The caret is then placed only on
        /// release, so a drag of that selection can still begin.
        /// </summary>
        bool moveCaretOnMouseUp;

        Point lastTrackingPosition;
        DocumentPosition dragStartPosition;
        DocumentPosition dropPosition;
        bool shiftPressed;

        /// <summary>
        /// Number of extra presses in the current rapid series: 0 for a single click, 1 for a
        /// double, 2 for a triple. It is reset by a slow press or by any move that changes the
        /// point.
        /// </summary>
        int subsequentClicks;
        DateTime lastRegisteredButtonDown;
        /// <summary>
        /// Source of the last press. Only a move from this same source resets the click timer.
        /// </summary>
        SourceType lastRegisteredSource;

        public event EventHandler<SelectionDragEventArgs> SelectionDragged;

        #region  Properties

        public bool IsDragging
        {
            get { return this.isSelectDragging || this.isMoveSelectionDragging || this.isTableDragging; }
        }

        public bool IsMoveSelectionDragging
        {
            get { return this.isMoveSelectionDragging; }
        }

        public bool IsTracking
        {
            get { return this.isTracking; }
        }

        public bool IsClickSelecting
        {
            get { return this.isClickSelecting; }
        }

        public DocumentPosition DropPosition
        {
            get { return this.dropPosition; }
        }


        /// <summary>
        /// With no presenter or owner the editor counts as read-only, which rules out dragging the
        /// selection when the handler was built from a document alone.
        /// </summary>
        private bool IsReadOnly
        {
            get
            {
                return this.presenter == null || this.presenter.Owner == null || this.presenter.Owner.IsReadOnly;
            }
        }

        #endregion

        #region Constructors

        public MouseSelectionHandler( RadDocument document )
        {
            this.document = document;
            // Created once and moved in place during each selection drag. It is the value handed
            // to SelectionDragged.
            this.dropPosition = new DocumentPosition( this.document.DocumentLayoutBox, false, true );
        }

        public MouseSelectionHandler( RadDocument document, IDocumentEditorPresenter presenter )
            : this( document )
        {
            this.presenter = presenter;
        }

        #endregion

        protected virtual void OnSelectionDragged( SelectionDragEventArgs e )
        {
            if( this.SelectionDragged != null )
            {
                this.SelectionDragged( this, e );
            }
        }

        /// <summary>
        /// Stamps the current time and reports whether it is within CLICK_TIMESPAN of the previous
        /// press. Presses at 0, 250 and 500 ms give subsequentClicks 1 and then 2. A further press
        /// at 900 ms is exactly 400 ms later, which is not less than the limit, so the count resets
        /// to 0 and false is returned. The first press ever compares against the default DateTime,
        /// so it is single.
        /// </summary>
        bool CheckMultipleClick()
        {
            DateTime cacheLast = this.lastRegisteredButtonDown;
            this.lastRegisteredButtonDown = DateTime.Now;
            if( this.lastRegisteredButtonDown - cacheLast < TimeSpan.FromMilliseconds( CLICK_TIMESPAN ) )
            {
                this.subsequentClicks++;
                return true;
            }

            this.subsequentClicks = 0;
            return false;
        }


        /// <summary>
        /// Ignored when the owner has selection disabled. The mouse is captured so later moves and
        /// the release reach this handler, then the press is dispatched by click count. The caret
        /// jumps to the point at once, unless a click selection was made or the press landed inside
        /// the selection.
        /// </summary>
        public void RegisterDocumentMouseDown( bool ctrlPressed, bool shiftPressed, Point position, UIElement originalSource = null, SourceType source = SourceType.Mouse )
        {
            if( this.presenter != null && this.presenter.Owner != null && !this.presenter.Owner.IsSelectionEnabled )
            {
                return;
            }

            this.lastRegisteredSource = source;

            if( this.presenter != null && this.presenter.Owner != null )
            {
                this.presenter.Owner.HideSelectionMarkers();
            }
            this.CaptureMouse();
            this.lastTrackingPosition = position;

            if( !this.CheckMultipleClick() )
            {
                this.RegisterDocumentSingleMouseDown( ctrlPressed, shiftPressed, position, originalSource );
            }
            else
            {
                this.RegisterDocumentMultipleMouseDown( ctrlPressed, shiftPressed, position );
            }

            if( !this.IsClickSelecting && !this.moveCaretOnMouseUp )
            {
                this.SetDocumentPosition( this.document.CaretPosition, position, false );
            }
        }

        /// <summary>
        /// Images come first. A hit on a non-clone inline image or floating image selects it. An
        /// inline image keeps tracking so a drag can follow, while a floating image releases the
        /// capture. Otherwise, a press during a drag ends that drag, a press inside the selection
        /// is deferred to release, and a plain press clears the selection unless Ctrl or Shift is
        /// held.
        /// </summary>
        private void RegisterDocumentSingleMouseDown( bool ctrlPressed, bool shiftPressed, Point position, UIElement originalSource )
        {
            if( this.presenter != null && this.presenter.Owner != null && !this.presenter.Owner.IsSelectionEnabled )
            {
                return;
            }

            this.DebugWrite( "Registered single click" );

            InlineLayoutBox imageBox = null;

            if( originalSource != null )
            {
                // The element under the pointer is tried first; a hit test on the point is the
                // fallback.
                imageBox = originalSource.GetAssociatedLayoutBox() as InlineLayoutBox;
            }

            if( imageBox == null )
            {
                imageBox = this.GetLayoutBox( position ) as InlineLayoutBox;
            }

            if( imageBox != null && !imageBox.IsClone && ( imageBox.AssociatedInline is ImageInline || imageBox.AssociatedInline is FloatingImageBlock ) )
            {
                this.SelectImage( imageBox );
                this.isClickSelecting = true;

                if( imageBox.AssociatedInline is ImageInline )
                {
                    this.isTracking = true;
                }
                else if( imageBox.AssociatedInline is FloatingImageBlock )
                {
                    this.ReleaseMouseCapture();
                }

                return;
            }

            this.isClickSelecting = false;

            // A press while an earlier press is still tracked keeps that state unchanged.
            if( this.isTracking )
            {
                return;
            }

            // A press that arrives during a drag is handled as the release of that drag.
            if( this.isSelectDragging || this.isMoveSelectionDragging )
            {
                this.RegisterDocumentMouseUp();
                return;
            }

            this.isTracking = true;
            this.shiftPressed = shiftPressed;

            DocumentPosition tempPosition = new DocumentPosition( this.document );
            // lastTrackingPosition was set to this press point by RegisterDocumentMouseDown just
            // before this call.
            this.SetDocumentPosition( tempPosition, this.lastTrackingPosition, useMarker: true );

            if( this.document.Selection.ContainsPosition( tempPosition ) )
            {
                this.DebugWrite( "Clicked in selection - postpone caret moving for MouseUp" );
                this.moveCaretOnMouseUp = true;
                return;
            }

            if( !ctrlPressed && !shiftPressed )
            {
                this.document.Selection.Clear();
            }
        }

        /// <summary>
        /// Chooses between word and paragraph selection by parity. A double click (count 1) selects
        /// a word, a triple (2) a paragraph, and a fourth (3) a word again. With Ctrl the count is
        /// shifted by one, so Ctrl plus a double click selects a paragraph; the existing selection
        /// is also kept, so the new range is added to it.
        /// </summary>
        private void RegisterDocumentMultipleMouseDown( bool ctrlPressed, bool shiftPressed, Point position )
        {
            if( this.presenter != null && this.presenter.Owner != null && !this.presenter.Owner.IsSelectionEnabled )
            {
                return;
            }
            this.DebugWrite( "Registered multiple click. SubsequentClicks = " + this.subsequentClicks );

            if( !ctrlPressed )
            {
                this.document.Selection.Clear();
            }

            this.isClickSelecting = true;
            this.isTracking = true;
            // Any drag in progress is dropped so that this click selection stands alone.
            this.isSelectDragging = false;
            this.isMoveSelectionDragging = false;

            int countToCompair = ctrlPressed ? this.subsequentClicks + 1 : this.subsequentClicks;
            int moduleResult = countToCompair % 2;

            if( moduleResult == 1 )
            {
                this.SelectWord( position );
            }
            else
            {
                this.SelectParagraph( position );
            }
        }


        /// <summary>
        /// Ignores moves that do not change the point, and any real move cancels multi-click
        /// counting. While tracking, the first move past the threshold decides the gesture. If the
        /// press point lies in the only selection range and the editor is writable, the selection
        /// is dragged; otherwise a selection drag starts. Once dragging, every move updates the
        /// selection or the drop marker.
        /// </summary>
        public void RegisterDocumentMouseMove( Point position, SourceType source = SourceType.Mouse )
        {
            if( this.presenter != null && this.presenter.Owner != null && !this.presenter.Owner.IsSelectionEnabled )
            {
                return;
            }

            if( this.lastTrackingPosition == position )
            {
                this.DebugWrite( "Discarding MouseMove because position was not changed." );
                return;
            }

            // A move from another source leaves the timer alone. The count is still zeroed below,
            // but a press within CLICK_TIMESPAN will then count as a double click.
            if( source == this.lastRegisteredSource )
            {
                this.lastRegisteredButtonDown = DateTime.MinValue;
            }

            this.subsequentClicks = 0;
            this.isClickSelecting = false;

            if( this.isTracking && !this.isSelectDragging && !this.isMoveSelectionDragging )
            {
                double xDiff = Math.Abs( this.lastTrackingPosition.X - position.X );
                double yDiff = Math.Abs( this.lastTrackingPosition.Y - position.Y );

                if( Math.Max( xDiff, yDiff ) > MOUSE_MOVE_THRESHOLD )
                {
                    this.isTracking = false;
                    this.moveCaretOnMouseUp = false;
                    // The drag starts at the original press point, not at the point where the
                    // threshold was crossed.
                    this.dragStartPosition = new DocumentPosition( this.document.DocumentLayoutBox );
                    this.SetDocumentPosition( this.dragStartPosition, this.lastTrackingPosition, useMarker: true );

                    // Dragging the selection needs exactly one range that contains the press
                    // point, and an editor that is not read-only.
                    if( this.document.Selection.Ranges.Count == 1 && this.document.Selection.ContainsPosition( this.dragStartPosition ) && !this.IsReadOnly )
                    {
                        this.DebugWrite( "Started MoveSelectionDragging" );
                        this.isMoveSelectionDragging = true;
                        this.lastTrackingPosition = position;

                        if( this.presenter != null )
                        {
                            this.presenter.ShowDropMarker( this.dragStartPosition );
                        }
                        this.UpdateSelectionAndCaretPosition();
                    }
                    else
                    {
                        this.DebugWrite( "Started selecting" );
                        this.isSelectDragging = true;
                        if( !this.shiftPressed )
                        {
                            if( !this.isClickSelecting )
                            {
                                // A copy is validated and used as the anchor, so dragStartPosition
                                // itself stays at the raw press point.
                                DocumentPosition tempDragStartPosition = new DocumentPosition( this.dragStartPosition );
                                DocumentPosition.Validator.EnsureValidPosition( tempDragStartPosition, () => false );
                                this.document.Selection.AddSelectionStart( tempDragStartPosition );
                            }
                            this.lastTrackingPosition = position;
                        }
                        else
                        {
                            // With Shift held, no new anchor is set: the existing selection is
                            // extended straight to the current point.
                            this.lastTrackingPosition = position;
                            this.UpdateSelectionAndCaretPosition();
                        }
                    }
                }
            }
            else
            {
                // When not tracking, this only records the point, because
                // UpdateSelectionAndCaretPosition acts only while a drag is active.
                this.lastTrackingPosition = position;
                this.UpdateSelectionAndCaretPosition();
            }
        }


        /// <summary>
        /// Right-clicking an image selects it as a left click would, but without capturing the
        /// mouse or starting tracking. Any other target leaves the selection and the flags as they
        /// are.
        /// </summary>
        public void RegisterDocumentMouseRightButtonDown( UIElement originalSource, SourceType source = SourceType.Mouse )
        {
            if( this.presenter != null && this.presenter.Owner != null && !this.presenter.Owner.IsSelectionEnabled )
            {
                return;
            }

            InlineLayoutBox imageBox = null;

            if( originalSource != null )
            {
                imageBox = originalSource.GetAssociatedLayoutBox() as InlineLayoutBox;
            }

            if( imageBox != null && !imageBox.IsClone && ( imageBox.AssociatedInline is ImageInline || imageBox.AssociatedInline is FloatingImageBlock ) )
            {
                this.isClickSelecting = true;
                this.SelectImage( imageBox );
                this.isClickSelecting = true;
            }
        }

        /// <summary>
        /// Releases capture and, for touch, shows the selection markers again. A press inside the
        /// selection that never became a drag now moves the caret there. A selection drag instead
        /// goes through MoveSelectedDocument. The final point is applied to any ongoing drag before
        /// all flags are cleared.
        /// </summary>
        public void RegisterDocumentMouseUp( SourceType source = SourceType.Mouse )
        {
            if( this.presenter != null && this.presenter.Owner != null && !this.presenter.Owner.IsSelectionEnabled )
            {
                return;
            }

            this.ReleaseMouseCapture();
            if( this.presenter != null && this.presenter.Owner != null && source == SourceType.Touch )
            {
                this.presenter.Owner.ShowSelectionMarkers();
            }

            if( this.moveCaretOnMouseUp )
            {
                this.DebugWrite( "Moving caret on MouseUp" );
                // Flags are cleared first, so the UpdateSelectionAndCaretPosition call below does
                // nothing in this case.
                this.ClearStateFlags();
                this.SetDocumentPosition( this.document.CaretPosition, this.lastTrackingPosition, false );
            }
            else if( this.isMoveSelectionDragging )
            {
                this.MoveSelectedDocument();
            }
            this.UpdateSelectionAndCaretPosition();

            this.ClearStateFlags();
        }

        void CaptureMouse()
        {
            UIElement element = this.presenter as UIElement;
            if( element != null )
            {
                element.CaptureMouse();
            }
        }

        void ReleaseMouseCapture()
        {
            UIElement element = this.presenter as UIElement;
            if( element != null )
            {
                element.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Hides the drop marker. SelectionDragged is raised only when the drop position is on an
        /// inline box and outside the current selection; dropping onto the selection itself does
        /// nothing.
        /// </summary>
        void MoveSelectedDocument()
        {
            if( this.presenter != null )
            {
                this.presenter.HideDropMarker();
            }

            if( !( this.dropPosition.CurrentPositionHandler is InlineBoxPositionHandler ) )
            {
                return;
            }

            if( this.document.Selection.ContainsPosition( this.dropPosition ) )
            {
                return;
            }

            this.OnSelectionDragged( new SelectionDragEventArgs( this.dropPosition ) );
        }

        /// <summary>
        /// A caret move made outside a mouse gesture and without Shift clears the selection and the
        /// flags. Moves during document edits, tracking or dragging are left alone.
        /// </summary>
        public void HandleDocumentCaretPositionChanged( bool ctrlPressed, bool shiftPressed )
        {
            if( this.document.IsModifyingDocument || this.isTracking || this.isSelectDragging || this.isMoveSelectionDragging || shiftPressed )
            {
                return;
            }

            this.CancelSelection();
        }

        /// <summary>
        /// Hit-tests lastTrackingPosition. During a selection drag, the point is validated against
        /// the anchor of the last range, which is its end position when the range is reversed. The
        /// caret and selection end then move there, and the caret is set again to the position
        /// AddSelectionEndInternal returns. During a move drag, the drop position and marker follow
        /// the point instead.
        /// </summary>
        void UpdateSelectionAndCaretPosition()
        {
            if( this.isSelectDragging || this.isMoveSelectionDragging )
            {
                DocumentPosition pos = new DocumentPosition( this.document );
                this.SetDocumentPosition( pos, this.lastTrackingPosition, useMarker: true );

                if( this.isSelectDragging && pos != this.document.CaretPosition )
                {
                    DocumentPosition lastStartPosition;
                    SelectionRange lastRange = this.document.Selection.Ranges.InternalLast;
                    if( lastRange != null )
                    {
                        lastStartPosition = lastRange.IsReversed ? lastRange.EndPosition : lastRange.StartPosition;
                    }
                    else
                    {
                        // With no range yet, the point itself serves as the anchor for validation.
                        lastStartPosition = pos;
                    }

                    DocumentPosition.Validator.EnsureValidPosition( pos, () => pos >= lastStartPosition );

                    this.document.CaretPosition.MoveToPosition( pos );

                    pos = this.document.Selection.AddSelectionEndInternal( pos, shouldExpandRanges: true, isLastParagraphSymbolSelected: false );

                    this.document.CaretPosition.MoveToPosition( pos );
                }

                if( this.isMoveSelectionDragging && pos != this.dropPosition )
                {
                    this.dropPosition.MoveToPosition( pos );
                    if( this.presenter != null )
                    {
                        this.presenter.MoveDropMarker( pos );
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether anything was cleared. The flags are reset even when the selection was
        /// already empty.
        /// </summary>
        public bool CancelSelection()
        {
            this.ClearStateFlags();

            if( this.document.Selection.IsEmpty )
            {
                return false;
            }

            this.document.Selection.Clear();

            return true;
        }

        void ClearStateFlags()
        {
            this.isTracking = false;

            this.isSelectDragging = false;
            this.isMoveSelectionDragging = false;
            this.isClickSelecting = false;

            this.moveCaretOnMouseUp = false;
        }

        /// <summary>
        /// Hit-tests in document coordinates, mapping the view point through the presenter when one
        /// exists.
        /// </summary>
        LayoutBox GetLayoutBox( Point position )
        {
            LayoutBox result;
            if( this.presenter == null )
            {
                result = this.document.GetLayoutBoxByPosition( position.ToPointF() );
            }
            else
            {
                result = this.document.GetLayoutBoxByPosition( this.presenter.GetDocumentPointFromViewPoint( position ).ToPointF() );
            }
            return result;
        }

        /// <summary>
        /// Both branches move the position by a PointF. Only the presenter branch first maps the
        /// view point into document coordinates.
        /// </summary>
        void SetDocumentPosition( DocumentPosition documentPosition, Point position, bool useMarker = true )
        {
            if( this.presenter == null )
            {
                PointF point = position.ToPointF();
                documentPosition.MoveToPoint( point, useMarker );
            }
            else
            {
                Point viewPoint = this.presenter.GetDocumentPointFromViewPoint( position );
                PointF point = viewPoint.ToPointF();
                documentPosition.MoveToPoint( point, useMarker );
            }
        }

        /// <summary>
        /// Replaces the selection with one range that runs from the start of the image's inline to
        /// the start of the next inline. The caret is left just after the image.
        /// </summary>
        void SelectImage( InlineLayoutBox inlineBox )
        {
            this.document.Selection.Clear();

            DocumentPosition startPosition = new DocumentPosition( this.document );
            startPosition.MoveToInline( inlineBox, 0 );

            DocumentPosition endPosition = new DocumentPosition( startPosition );
            endPosition.MoveToNextInline();

            this.document.CaretPosition.MoveToPosition( endPosition );
            this.document.Selection.AddSelectionStart( startPosition );
            this.document.Selection.AddSelectionEndInternal( endPosition, shouldExpandRanges: true, isLastParagraphSymbolSelected: false );
        }

        /// <summary>
        /// Selects from the start of the word under the point up to the start of the following
        /// word. The temporary positions do not track document changes.
        /// </summary>
        void SelectWord( Point position )
        {
            DocumentPosition tempPosition = new DocumentPosition( this.document.DocumentLayoutBox, trackDocumentChangeEvents: false );
            this.SetDocumentPosition( tempPosition, position, useMarker: false );
            DocumentPosition startPosition = new DocumentPosition( tempPosition );
            startPosition.MoveToCurrentWordStart();
            DocumentPosition.Validator.EnsureValidPosition( startPosition, () => true );

            DocumentPosition endPosition = new DocumentPosition( tempPosition );
            endPosition.MoveToNextWordStart();
            DocumentPosition.Validator.EnsureValidPosition( endPosition, () => false );

            this.AddToSelectionRespectingSkipPositionRanges( startPosition, endPosition );
        }

        /// <summary>
        /// Selects from the first position of the paragraph under the point to the first position
        /// of the next paragraph, so the paragraph end is inside the range.
        /// </summary>
        void SelectParagraph( Point position )
        {
            DocumentPosition tempPosition = new DocumentPosition( this.document.DocumentLayoutBox, trackDocumentChangeEvents: false );
            this.SetDocumentPosition( tempPosition, position, useMarker: false );

            DocumentPosition startPosition = new DocumentPosition( tempPosition, trackDocumentChangeEvents: false );
            startPosition.MoveToFirstPositionInParagraph();

            DocumentPosition endPosition = new DocumentPosition( tempPosition, trackDocumentChangeEvents: false );
            endPosition.MoveToFirstPositionInNextParagraph();

            this.AddToSelectionRespectingSkipPositionRanges( startPosition, endPosition );
        }

        /// <summary>
        /// When the start is in a table and the range reaches beyond its cell, the start's whole
        /// cell is selected instead. Otherwise both ends are widened to cover any skip-position
        /// range they fall in. The caret then goes to the end and the range is added to the
        /// selection.
        /// </summary>
        void AddToSelectionRespectingSkipPositionRanges( DocumentPosition start, DocumentPosition end )
        {
            if( start.IsPositionInsideTable && !this.PositionsAreInSameCell( start, end ) )
            {
                this.document.Selection.AddTableCellToSelection( start.GetCurrentTableCellBox().AssociatedTableCell );
            }
            else
            {
                start.MoveToSkipPositionsRangeStart();
                end.MoveToSkipPositionsRangeEnd();

                this.document.CaretPosition.MoveToPosition( end );
                this.document.Selection.AddSelectionStart( start );
                this.document.Selection.AddSelectionEndInternal( end, shouldExpandRanges: true, isLastParagraphSymbolSelected: false );
            }
        }

        /// <summary>
        /// A position outside any cell yields null, so two positions outside tables count as not in
        /// the same cell.
        /// </summary>
        bool PositionsAreInSameCell( DocumentPosition start, DocumentPosition end )
        {
            TableCellLayoutBox startCell = start.GetCurrentTableCellBox();
            TableCellLayoutBox endCell = end.GetCurrentTableCellBox();

            return startCell != null && endCell != null && startCell.AssociatedTableCell == endCell.AssociatedTableCell;
        }

        private void DebugWrite( string msg )
        {
        }
    }
}
