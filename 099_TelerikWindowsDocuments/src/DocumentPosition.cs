/*
 * Tracks a caret-like position inside a laid-out document. The position is a
 * PositionHandlerWalker, a chain of position handlers that descends from the document layout box
 * to a leaf inline or span handler. Public moves wrap walker changes between
 * CallOnPositionChanging and CallOnPositionChanged. These feed two suspendable counters that raise
 * the PositionChanging/PositionChanged and LocationChanging/LocationChanged events. After a
 * change, validation may push the position off annotation markers and ranges that must be skipped.
 * A position that tracks edits listens to its current inline box's structure events, anchors
 * itself to a later read-only inline before an edit, and counts back from it afterwards. The
 * nested VerticalNavigator moves between lines and table rows toward the last recorded cursor X,
 * the nested Validator searches for the nearest valid position, and equality and ordering come
 * from the leaf handler and hierarchical box indexes.
 */
namespace Telerik.Windows.Documents
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using DocumentStructure;
    using Layout;
    using Model;
    using Selection;
    using Telerik.Windows.Documents.Utils;

    /// <summary>
    /// Represents a position in a rad document block and provides useful methods for the position relative to the block.
    /// </summary>
    #pragma warning disable CS0618 // Type or member is obsolete
    public class DocumentPosition : IComparable<DocumentPosition>, IDisposable
    #pragma warning restore CS0618 // Type or member is obsolete
    {
        /// <summary>
        /// Set only through the internal constructor. Together with EnsureValidPositionCallback it
        /// turns validation on through ShouldValidatePosition.
        /// </summary>
        private readonly bool shouldValidatePosition;
        /// <summary>
        /// Guards every subscribe, unsubscribe and dispose step through
        /// ExecuteSyncActionIfNotDisposed. A finalizer-driven Dispose and a structure event handler
        /// therefore never change the subscriptions at the same moment.
        /// </summary>
        private readonly object lockObject = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPosition"/> class.
        /// </summary>
        /// <param name="documentBox">The document box.</param>
        /// <param name="trackDocumentChangeEvents">Indicates whether document position will automatically 
        /// update its position when the document changes (e.g. when a character is removed before the position).</param>
        /// <param name="ensureValidPositionCallback">An action callback that is used to ensure valid position.
        /// It will be invoked after the position changes.
        /// The first argument is the document position, the second arguments is a callback that can be used to determine whether the forward search should be used.
        /// Return no arguments.
        /// Can't be null.
        /// </param>
        [Obsolete("Use any of the other contstuctors instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DocumentPosition(Layout.DocumentLayoutBox documentBox, bool trackDocumentChangeEvents, Action<DocumentPosition, Func<bool>> ensureValidPositionCallback)
            : this(documentBox, trackDocumentChangeEvents)
        {
            // The callback is assigned only after the chained constructor has reset the position
            // and raised its first change notification. That initial position is therefore not
            // passed through the callback; it applies from the next move on.
            this.EnsureValidPositionCallback = ensureValidPositionCallback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPosition"/> class.
        /// </summary>
        /// <param name="documentBox">The document box.</param>
        /// <param name="trackDocumentChangeEvents">Indicates whether document position will automatically 
        /// update its position when the document changes (e.g. when a character is removed before the position).</param>
        public DocumentPosition(Layout.DocumentLayoutBox documentBox, bool trackDocumentChangeEvents)
        {
            // Init must run before anything else, because Reset below calls CallOnPositionChanging
            // and CallOnPositionChanged, which use the event counters Init creates.
            this.Init();
            this.documentBox = documentBox;
            this.trackDocumentChangeEvents = trackDocumentChangeEvents;

            // Reset's change notifications go into a suspended counter instead of reaching
            // PositionChanging/PositionChanged directly. The resume below passes true so the
            // counter may raise them once the position is fully set up.
            this.SuspendChangeEvents();

            // With this flag set, OnLocationChanging is a no-op during Reset, so the constructor
            // neither measures the document nor raises LocationChanging for the initial position.
            this.locationChangingSuspended = true;
            this.Reset();
            this.locationChangingSuspended = false;

            this.ResumeChangeEvents(shouldRaiseChangeEvent: true);

            // Subscribes only when the leaf handler is an inline-box handler and the tracking
            // rules in SubscribeToInlineBoxEvents allow it.
            this.SubscribeToInlineBoxEvents();

            // Created last, holding a back reference to this position, whose walker it replaces
            // directly when moving up or down.
            this.verticalNavigator = new VerticalNavigator(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPosition"/> class.
        /// </summary>
        /// <param name="documentBox">The document box.</param>
        public DocumentPosition(Layout.DocumentLayoutBox documentBox)
            : this(documentBox, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPosition"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public DocumentPosition(RadDocument document)
            : this(document != null ? document.DocumentLayoutBox : null, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPosition"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="trackDocumentChangeEvents">Indicates whether document position will automatically 
        /// update its position when the document changes (e.g. when a character is removed before the position).</param>
        public DocumentPosition(RadDocument document, bool trackDocumentChangeEvents)
            : this(document != null ? document.DocumentLayoutBox : null, trackDocumentChangeEvents)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPosition"/> class.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <param name="trackDocumentChangeEvents">Indicates whether document position will automatically 
        /// update its position when the document changes (e.g. when a character is removed before the position).</param>
        public DocumentPosition(DocumentPosition documentPosition, bool trackDocumentChangeEvents)
        {
            // Unlike the other constructors, this one neither resets nor raises events. It starts
            // from a new walker built from the source's walker, and the getters below rely on such
            // throwaway copies to probe neighbouring positions.
            this.Init();
            this.documentBox = documentPosition.documentBox;
            this.positionHandlerWalker = new PositionHandlerWalker(documentPosition.positionHandlerWalker);
            this.trackDocumentChangeEvents = trackDocumentChangeEvents;

            this.SubscribeToInlineBoxEvents();

            this.verticalNavigator = new VerticalNavigator(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPosition"/> class.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        public DocumentPosition(DocumentPosition documentPosition)
            : this(documentPosition, false)
        {
        }

        /// <summary>
        /// The readonly flag is set after the chained constructor has already reset the position,
        /// so the initial position is not validated because of it.
        /// </summary>
        internal DocumentPosition(Layout.DocumentLayoutBox documentLayoutBox, bool trackDocumentChangeEvents, bool shouldValidatePosition)
            : this(documentLayoutBox, trackDocumentChangeEvents)
        {
            this.shouldValidatePosition = shouldValidatePosition;
        }

        /// <summary>
        /// Gets whether the document position is anchored to the next formatting symbol.
        /// </summary>
        /// <value><c>true</c> if the document position is anchored; otherwise, <c>false</c>.</value>
        internal bool IsAnchoredToNextFormattingSymbol { get { return this.isAnchoredToNextFormattingSymbol; } }

        /// <summary>
        /// Non-null only when the obsolete constructor was used. When set, it replaces
        /// Validator.EnsureValidPosition both after a move and when validation resumes.
        /// </summary>
        Action<DocumentPosition, Func<bool>> EnsureValidPositionCallback { get; set; }

        #region Position Validator

        /// <summary>
        /// Root layout box the walker starts from. Reset, paging and validation read it, and it is
        /// shared with copies made by the copy constructor.
        /// </summary>
        private Layout.DocumentLayoutBox documentBox;

        /// <summary>
        /// Set only at the end of Dispose. ExecuteSyncActionIfNotDisposed checks it before and
        /// after taking the lock.
        /// </summary>
        private bool disposed;

        #region Event Fields
        /// <summary>
        /// Set by MoveToPoint and read and cleared by the Validator. While it is set, validation
        /// picks the nearest valid position by screen distance instead of searching in the
        /// direction of travel.
        /// </summary>
        private bool movedToPoint;
        /// <summary>
        /// Nested begin/end counter. While an update is in progress, OnPositionChanged skips
        /// validation, and ResumePositionValidation validates once when the outermost update ends.
        /// </summary>
        private BeginEndCounter positionValidationSuspendCounter;
        /// <summary>
        /// Wraps OnPositionChanging/OnPositionChanged so that callers can suspend position
        /// notifications and resume them later.
        /// </summary>
        private SuspendChangingAndChangedActionCounter positionEventsCounter;
        /// <summary>
        /// Wraps the LocationChanging/LocationChanged raisers the same way for location
        /// notifications.
        /// </summary>
        private SuspendChangingAndChangedActionCounter locationEventsCounter;
        /// <summary>
        /// Snapshot taken just before a move when validation is on. ShouldSearchForwardOnValidation
        /// uses it once to decide the search direction and then clears it.
        /// </summary>
        private DocumentPosition positionBeforeChange;
        private DocumentPosition.VerticalNavigator verticalNavigator;

        /// <summary>
        /// Location recorded by moves that pass changesCursorInitialLocation as true. MoveUp and
        /// MoveDown pass false, so a run of vertical moves keeps aiming at the column where the
        /// cursor started.
        /// </summary>
        private PointF lastCursorInitLocation;
        #endregion

        /// <summary>
        /// The walker is the only state that says where the position is; moves, comparisons and
        /// equality all read its current handler.
        /// </summary>
        private PositionHandlerWalker positionHandlerWalker;

        /// <summary>
        /// Inline box whose structure events this position is currently subscribed to, or null when
        /// it is subscribed to none. The code keeps at most one such box.
        /// </summary>
        private InlineLayoutBox attachedToInlineBox = null;
        private bool trackDocumentChangeEvents = false;

        /// <summary>
        /// Number of positions between this position and the anchor box, filled by
        /// AnchorToNextFormattingSymbol and consumed by RemoveAnchorFromNextFormattingSymbol.
        /// </summary>
        private int anchorCharactersOffset;
        /// <summary>
        /// True when the anchor walk managed to leave the starting box. The restore then steps back
        /// one inline before counting.
        /// </summary>
        private bool anchorHasMovedToNext;
        /// <summary>
        /// Box the position is anchored to across a structure change; the restore starts counting
        /// back from it.
        /// </summary>
        private InlineLayoutBox anchorToInlineBox;
        private bool isAnchoredToNextFormattingSymbol;
        /// <summary>
        /// Set when the anchor walk reached the document end without meeting a read-only box. The
        /// restore then simply resets the position.
        /// </summary>
        private bool shouldResetOnRemoveAnchor;
        /// <summary>
        /// Null until AnchorToCurrentBoxIndex stores an index for RestorePositionFromBoxIndex to
        /// resolve again.
        /// </summary>
        private HierarchicalIndex currentBoxHierarchicalIndex = null;

        /// <summary>
        /// Re-entrancy guard for OnLocationChanging, whose call to EnsureDocumentMeasured can Reset
        /// the position and come back into OnLocationChanging.
        /// </summary>
        private bool locationChangingSuspended = false;
        /// <summary>
        /// This is set while a structure change is in progress on a position that tracks edits.
        /// Location changed is then deferred until PresentationChanged fires.
        /// </summary>
        private bool locationChangedSuspended = false;
        /// <summary>
        /// Records whether the PresentationChanged handler is attached, so that detaching happens
        /// at most once per attach.
        /// </summary>
        private bool attachedToPresentationChangedEvent = false;

        /// <summary>
        /// The three handler objects wrap static methods that receive the target position as their
        /// first argument. UnsubscribeFromDocumentChangeEvents and Dispose set them to null, and
        /// SubscribeToDocumentChangeEvents recreates them.
        /// </summary>
        private WeakEventHandler<DocumentPosition, EventArgs> structureChangedWeakEventHandler;
        private WeakEventHandler<DocumentPosition, EventArgs> structureChangingWeakEventHandler;
        private WeakEventHandler<DocumentPosition, EventArgs> presentationChangedWeakEventHandler;

        /// <summary>
        /// Occurs when the document position has been changed.
        /// </summary>
        public event EventHandler PositionChanged;

        /// <summary>
        /// Occurs when the document position is being changed.
        /// </summary>
        public event EventHandler PositionChanging;

        /// <summary>
        /// Occurs when the document location has been changed.
        /// </summary>
        public event EventHandler LocationChanged;

        /// <summary>
        /// Occurs when the document location is being changed.
        /// </summary>
        public event EventHandler LocationChanging;

        /// <summary>
        /// Gets the location of the document position.
        /// </summary>
        /// <value>The location of the document position.</value>
        public PointF Location
        {
            // Reads the leaf handler's location directly; nothing here measures the document
            // first.
            get
            {
                return this.CurrentPositionHandler.Location;
            }
        }

        /// <summary>
        /// Gets the current position handler.
        /// </summary>
        /// <value>The current position handler.</value>
        internal PositionHandler CurrentPositionHandler
        {
            // Null-unsafe callers such as GetCurrentInlineBox dereference this value without
            // checking it.
            get
            {
                return this.positionHandlerWalker.CurrentHandler;
            }
        }

        /// <summary>
        /// Gets the document box associated with the current document position.
        /// </summary>
        /// <value>The document box.</value>
        internal Layout.DocumentLayoutBox DocumentBox
        {
            get
            {
                return this.documentBox;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the position is inside table.
        /// </summary>
        /// <value><c>true</c> if the position is inside table; otherwise, <c>false</c>.</value>
        public bool IsPositionInsideTable
        {
            // True when the paragraph that holds the position has a table cell box as its layout
            // parent.
            get
            {
                return this.GetCurrentTableCellBox() != null;
            }
        }

        private bool ShouldValidatePosition
        {
            // Validation is on if the internal constructor asked for it or a callback was
            // supplied.
            get
            {
                return this.shouldValidatePosition || this.EnsureValidPositionCallback != null;
            }
        }

        /// <summary>
        /// Builds the counters and handler objects that every constructor needs before the first
        /// move. The counters are bound to the virtual On* methods, so overrides take part in the
        /// suspend and resume logic.
        /// </summary>
        private void Init()
        {
            this.positionValidationSuspendCounter = new BeginEndCounter();
            this.positionEventsCounter = new SuspendChangingAndChangedActionCounter(this.OnPositionChanging, this.OnPositionChanged);
            this.locationEventsCounter = new SuspendChangingAndChangedActionCounter(this.RaiseLocationChanging, this.RaiseLocationChanged);
            this.InitializeWeakEventHandlers();
        }

        /// <summary>
        /// Also called again by SubscribeToDocumentChangeEvents, because unsubscribing sets these
        /// fields to null.
        /// </summary>
        private void InitializeWeakEventHandlers()
        {
            this.structureChangingWeakEventHandler = new WeakEventHandler<DocumentPosition, EventArgs>(this, DocumentPosition.CurrentInlineBox_ElementStructureChanging);
            this.structureChangedWeakEventHandler = new WeakEventHandler<DocumentPosition, EventArgs>(this, DocumentPosition.CurrentInlineBox_ElementStructureChanged);
            this.presentationChangedWeakEventHandler = new WeakEventHandler<DocumentPosition, EventArgs>(this, DocumentPosition.DocumentStructureChangeCompletedHandler);
        }

        /// <summary>
        /// Makes this position listen to the inline box it now sits on, so an edit of that box can
        /// anchor and restore the position.
        /// </summary>
        private void SubscribeToInlineBoxEvents()
        {
            InlineBoxPositionHandler positionHandler = this.CurrentPositionHandler as InlineBoxPositionHandler;

            if (positionHandler == null)
            {
                return;
            }

            // On a laid-out document, a position that does not track edits never subscribes. While
            // the boxes are not yet created from content, even untracked positions subscribe.
            if (this.documentBox.AreLayoutBoxesCreatedFromContent && !this.trackDocumentChangeEvents)
            {
                return;
            }

            // Already listening to this box, so a second subscription, which would run the
            // handlers twice, is avoided.
            if (this.attachedToInlineBox == positionHandler.CurrentInline)
            {
                return;
            }

            // Detaches from the previous box first, which keeps the one-box rule behind
            // attachedToInlineBox.
            if (this.attachedToInlineBox != null)
            {
                this.UnsubscribeFromInlineBoxEvents();
            }

            InlineLayoutBox currentInlineBox = positionHandler.CurrentInline;
            this.AttachInlineWeakEventHandlers(currentInlineBox);

            this.attachedToInlineBox = currentInlineBox;
        }

        /// <summary>
        /// Handlers are recreated before subscribing, because an earlier
        /// UnsubscribeFromDocumentChangeEvents may have set them to null. The lock is re-entrant on
        /// one thread, so the nested locked calls inside are fine.
        /// </summary>
        internal void SubscribeToDocumentChangeEvents()
        {
            this.ExecuteSyncActionIfNotDisposed(() =>
            {
                this.trackDocumentChangeEvents = true;
                this.InitializeWeakEventHandlers();
                this.SubscribeToInlineBoxEvents();
            });
        }

        /// <summary>
        /// Detaching runs before the handler fields are set to null, because detaching needs the
        /// same handler instances that were attached.
        /// </summary>
        internal void UnsubscribeFromDocumentChangeEvents()
        {
            this.ExecuteSyncActionIfNotDisposed(() =>
            {
                this.trackDocumentChangeEvents = false;
                this.UnsubscribeFromInlineBoxEvents();
                this.DetachPresentationChangedWeakEventHandler();
                this.structureChangingWeakEventHandler = null;
                this.structureChangedWeakEventHandler = null;
                this.presentationChangedWeakEventHandler = null;
            });
        }

        /// <summary>
        /// Safe to call repeatedly; it returns at once when nothing is attached.
        /// </summary>
        private void UnsubscribeFromInlineBoxEvents()
        {
            if (this.attachedToInlineBox == null)
            {
                return;
            }

            this.DetachInlineWeakEventHandlers(this.attachedToInlineBox);
            this.attachedToInlineBox = null;
        }

        /// <summary>
        /// Cheap check first, then a second check under the lock, because Dispose may finish
        /// between the two. The action never runs after disposal.
        /// </summary>
        private void ExecuteSyncActionIfNotDisposed(Action action)
        {
            if (this.disposed)
            {
                return;
            }

            lock (this.lockObject)
            {
                if (this.disposed)
                {
                    return;
                }

                action.Invoke();
            }
        }

        /// <summary>
        /// Subscribes to both events, so the anchor is taken before the box changes and restored
        /// after it.
        /// </summary>
        private void AttachInlineWeakEventHandlers(InlineLayoutBox currentInlineBox)
        {
            this.ExecuteSyncActionIfNotDisposed(() =>
            {
                currentInlineBox.ElementStructureChanging += this.structureChangingWeakEventHandler.Handler;
                currentInlineBox.ElementStructureChanged += this.structureChangedWeakEventHandler.Handler;
            });
        }

        private void DetachInlineWeakEventHandlers(InlineLayoutBox currentInlineBox)
        {
            this.ExecuteSyncActionIfNotDisposed(() =>
            {
                currentInlineBox.ElementStructureChanging -= this.structureChangingWeakEventHandler.Handler;
                currentInlineBox.ElementStructureChanged -= this.structureChangedWeakEventHandler.Handler;
            });
        }

        /// <summary>
        /// Attached only by OnLocationChanged, for a tracking position whose location event arrives
        /// while the document structure is changing.
        /// </summary>
        private void AttachPresentationChangedWeakEventHandler()
        {
            this.ExecuteSyncActionIfNotDisposed(() =>
            {
                this.documentBox.AssociatedDocument.PresentationChanged += this.presentationChangedWeakEventHandler.Handler;
                this.attachedToPresentationChangedEvent = true;
            });
        }

        /// <summary>
        /// The flag makes a second call a no-op, so both DocumentStructureChangeCompletedHandler
        /// and Dispose can call this.
        /// </summary>
        private void DetachPresentationChangedWeakEventHandler()
        {
            this.ExecuteSyncActionIfNotDisposed(() =>
            {
                if (this.attachedToPresentationChangedEvent)
                {
                    this.documentBox.AssociatedDocument.PresentationChanged -= this.presentationChangedWeakEventHandler.Handler;
                    this.attachedToPresentationChangedEvent = false;
                }
            });
        }

        /// <summary>
        /// Before the box's structure changes, records where the position is relative to a later
        /// read-only inline, because the current box may be rewritten or removed.
        /// </summary>
        private static void CurrentInlineBox_ElementStructureChanging(DocumentPosition position, object sender, EventArgs e)
        {
            position.ExecuteSyncActionIfNotDisposed(() =>
            {
                position.AnchorToNextFormattingSymbol();
            });
        }

        /// <summary>
        /// After the change, moves the position back using the recorded anchor. A position that
        /// subscribed without tracking is then fully unsubscribed; this step runs outside the lock.
        /// </summary>
        private static void CurrentInlineBox_ElementStructureChanged(DocumentPosition position, object sender, EventArgs e)
        {
            position.ExecuteSyncActionIfNotDisposed(() =>
            {
                position.RemoveAnchorFromNextFormattingSymbol();
            });

            if (!position.trackDocumentChangeEvents)
            {
                position.UnsubscribeFromDocumentChangeEvents();
            }
        }

        /// <summary>
        /// Releases the location event held back during a structure change. It passes false, so
        /// lastCursorInitLocation keeps the column recorded before the edit.
        /// </summary>
        private static void DocumentStructureChangeCompletedHandler(DocumentPosition position, object sender, EventArgs e)
        {
            position.DetachPresentationChangedWeakEventHandler();
            position.locationChangedSuspended = false;
            position.OnLocationChanged(false);
        }

        #region Indexes

        /// <summary>
        /// Resets the document position.
        /// </summary>
        public void Reset()
        {
            // Builds a new walker from the document box and descends to the first leaf, the
            // document's first position. Both notifications run with cursor-init true, so the
            // column is reset too.
            this.positionHandlerWalker = new PositionHandlerWalker(this.documentBox);
            this.positionHandlerWalker.MoveToFirstLeafPositionHandler();

            this.CallOnPositionChanging();
            this.CallOnPositionChanged(changesCursorInitialLocation: true);
        }

        /// <summary>
        /// Anchors to the current box index.
        /// </summary>
        public void AnchorToCurrentBoxIndex()
        {
            // GetHierarchicalIndex stores a position at offset 0 as the end of the previous span,
            // if there is one.
            this.currentBoxHierarchicalIndex = this.GetHierarchicalIndex();
        }

        /// <summary>
        /// Restores the position from the box index.
        /// </summary>
        public void RestorePositionFromBoxIndex(bool? raiseEvent = null)
        {
            // Resolves the stored index back to a box. If nothing resolves to an inline layout
            // box, the position stays where it is.
            InlineLayoutBox inlineLayoutBox = HierarchicalIndex.GetBoxByHierarchicalIndex(this.documentBox, this.currentBoxHierarchicalIndex) as InlineLayoutBox;

            if (inlineLayoutBox != null)
            {
                // Example: a span with text "abc", stored at index 3, is the end of that span. It
                // is mapped to offset 0 of the next sibling inline, which is where the anchor was
                // taken.
                int indexInInline = this.currentBoxHierarchicalIndex.IndexInInlineAfterRestore;
                if (indexInInline != -1)
                {
                    if (inlineLayoutBox.Text.Length == indexInInline)
                    {
                        // The next sibling is looked up within the same parent document element,
                        // and the result is cast to an inline layout box.
                        InlineLayoutBox nextInlineLB = (InlineLayoutBox)DocumentStructureCollection.GetNextSiblingForDocumentElement(inlineLayoutBox, inlineLayoutBox.Parent.AssociatedDocumentElement);

                        if (nextInlineLB != null)
                        {
                            inlineLayoutBox = nextInlineLB;
                        }

                        // Offset 0 is used even when there is no next sibling, so the position
                        // lands at the start of the same box.
                        indexInInline = 0;
                    }
                }
                else
                {
                    // -1 is the marker GetHierarchicalIndex writes for offset 0 with no previous
                    // span, which maps to offset 0 here.
                    indexInInline = 0;
                }

                // Passing raiseEvent through means null restores silently, true raises position
                // events and false raises only location events.
                this.MoveToInline(inlineLayoutBox, indexInInline, raiseEvent);
            }
        }
        #endregion

        /// <summary>
        /// Anchors to the next formatting symbol.
        /// </summary>
        public void AnchorToNextFormattingSymbol()
        {
            // Works on a copy, so the walks below leave this position's walker and events
            // untouched.
            DocumentPosition documentPosition = new DocumentPosition(this);

            InlineLayoutBox inlineLayoutBox = documentPosition.GetCurrentInlineBox();

            // Only a laid-out document is walked. Otherwise the current box becomes the anchor and
            // anchorCharactersOffset and anchorHasMovedToNext keep their previous values.
            if (this.documentBox.AreLayoutBoxesCreatedFromContent)
            {
                // Example: a box with 5 positions and a current offset of 2 gives 3 positions left
                // in the box.
                this.anchorCharactersOffset = inlineLayoutBox.PositionsCountInBox - documentPosition.GetCurrentPositionInSpan();
                this.anchorHasMovedToNext = documentPosition.MoveToNextInline();
                inlineLayoutBox = documentPosition.GetCurrentInlineBox();

                // Adds every non-read-only box to the offset until a read-only box is reached.
                // Continuing the example, a next box with 4 positions makes 7, and a read-only box
                // after it ends the loop with that box as the anchor.
                while (!inlineLayoutBox.IsReadonly)
                {
                    this.anchorCharactersOffset += inlineLayoutBox.PositionsCountInBox;

                    bool locationChanged = documentPosition.MoveToNextInline();
                    inlineLayoutBox = documentPosition.GetCurrentInlineBox();

                    // At the document end MoveToNextInline returns false, so the loop stops even
                    // though no read-only box was found.
                    if (!locationChanged)
                    {
                        break;
                    }
                }

                // No read-only anchor exists after the position, so the restore resets the
                // position instead of counting back.
                if (!inlineLayoutBox.IsReadonly)
                {
                    this.shouldResetOnRemoveAnchor = true;
                }
            }

            this.anchorToInlineBox = inlineLayoutBox;
            this.isAnchoredToNextFormattingSymbol = true;
        }

        /// <summary>
        /// Removes the anchor from the next formatting symbol.
        /// </summary>
        public void RemoveAnchorFromNextFormattingSymbol()
        {
            // Without a pending anchor there is nothing to restore, for example when the changed
            // event arrives without a changing event.
            if (!this.isAnchoredToNextFormattingSymbol)
            {
                return;
            }

            // Notifications are suspended for the whole restore. They are resumed with false at
            // the end, so the intermediate moves below do not reach subscribers one by one.
            this.SuspendChangeEvents();

            this.isAnchoredToNextFormattingSymbol = false;
            // Resets when the anchor walk found no read-only box or the edit removed the anchor
            // box itself.
            if (this.shouldResetOnRemoveAnchor || this.anchorToInlineBox.IsRemoved)
            {
                this.shouldResetOnRemoveAnchor = false;

                this.Reset();
                this.SubscribeToInlineBoxEvents();
            }
            else
            {
                // Starts at offset 0 of the anchor. Raising no events keeps the intermediate steps
                // silent.
                this.MoveToInline(this.anchorToInlineBox, 0, null);

                // The offset counts the boxes before the anchor, not the anchor itself, so the
                // count starts one inline back.
                if (this.anchorHasMovedToNext)
                {
                    this.MoveToPreviousInline();
                }

                LayoutBox currentInlineBox = this.GetCurrentInlineBox();

                // Continuing the anchor example with an offset of 7: the box with 4 positions
                // leaves 3, and the loop stops on the box with 5 positions, because 3 does not
                // exceed 5.
                while (currentInlineBox != null && this.anchorCharactersOffset > currentInlineBox.PositionsCountInBox)
                {
                    this.anchorCharactersOffset -= currentInlineBox.PositionsCountInBox;

                    bool hasPrevious = this.MoveToPreviousInline();
                    if (!hasPrevious)
                    {
                        break;
                    }

                    currentInlineBox = this.GetCurrentInlineBox();
                }

                if (currentInlineBox != null)
                {
                    // Negative only when the loop ran out of previous boxes with offset still
                    // larger than the box, so the recorded position can no longer exist.
                    if (currentInlineBox.PositionsCountInBox - this.anchorCharactersOffset < 0)
                    {
                        this.Reset();
                    }
                    else
                    {
                        // 5 - 3 = 2 puts the position back at offset 2 of the box it started in.
                        this.MoveToInline((InlineLayoutBox)currentInlineBox, currentInlineBox.PositionsCountInBox - this.anchorCharactersOffset, null);
                    }

                    // Subscribes to whichever box now holds the position, because the old box may
                    // have been replaced.
                    this.SubscribeToInlineBoxEvents();
                }
            }

            this.ResumeChangeEvents(false);
        }

        /// <summary>
        /// shouldRiseEvents is three-way: true raises position and location events, false raises
        /// only location events, and null raises nothing from this method.
        /// </summary>
        internal void MoveToInline(InlineLayoutBox inlineLayoutBox, int index, bool? shouldRiseEvents)
        {
            if (shouldRiseEvents != null)
            {
                if (shouldRiseEvents.Value)
                {
                    this.CallOnPositionChanging();
                }
                else
                {
                    this.OnLocationChanging();
                }
            }

            // Clearing first drops the old handler chain, so the walker holds only the target
            // box's handler.
            this.positionHandlerWalker.Clear();
            this.positionHandlerWalker.CurrentHandler = inlineLayoutBox.GetPositionHandler();
            SpanBoxPositionHandler currentHandler = this.positionHandlerWalker.CurrentHandler as SpanBoxPositionHandler;
            if (currentHandler != null)
            {
                // An index inside the span's text is taken as is.
                if (currentHandler.CurrentSpanBox.Text.Length > index)
                {
                    currentHandler.CurrentPositionInSpanBox = index;
                }
                else
                {
                    // Otherwise the position moves to the word end, unless the span is a
                    // paragraph-end symbol, where the handler's default offset is kept.
                    // MoveToCurrentWordEnd is public and raises its own notifications.
                    FormattingSymbolLayoutBox formattingSymbolLayout = this.GetCurrentSpanBox() as FormattingSymbolLayoutBox;

                    if (formattingSymbolLayout == null || formattingSymbolLayout.FormattingSymbol != FormattingSymbols.Enter)
                    {
                        this.MoveToCurrentWordEnd();
                    }
                }
            }

            // Drops the old box's subscription. The branches below subscribe again when they
            // should.
            this.UnsubscribeFromInlineBoxEvents();

            // Notifications and resubscription happen only when the new leaf is an inline-box
            // handler.
            if (this.CurrentPositionHandler is InlineBoxPositionHandler)
            {
                if (shouldRiseEvents != null)
                {
                    if (shouldRiseEvents.Value)
                    {
                        this.CallOnPositionChanged(true);
                    }
                    else
                    {
                        this.OnLocationChanged(true);
                    }
                }

                // For true, CallOnPositionChanged has already subscribed. For false or null, only
                // tracking positions subscribe again.
                if (shouldRiseEvents == null || !shouldRiseEvents.Value)
                {
                    if (this.trackDocumentChangeEvents)
                    {
                        this.SubscribeToInlineBoxEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the index that AnchorToCurrentBoxIndex stores and RestorePositionFromBoxIndex
        /// resolves.
        /// </summary>
        internal HierarchicalIndex GetHierarchicalIndex()
        {
            int indexInInline = this.GetCurrentPositionInSpan();
            LayoutBox currentInlineBox = this.GetCurrentInlineBox();

            if (indexInInline == 0)
            {
                // At offset 0 the index is taken from the end of the previous span within the same
                // parent element. The index is then tied to text before the position, which an
                // edit at the position does not move.
                SpanLayoutBox prevSpan = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(currentInlineBox, currentInlineBox.Parent.AssociatedDocumentElement) as SpanLayoutBox;
                if (prevSpan != null)
                {
                    indexInInline = prevSpan.Text.Length;
                    currentInlineBox = prevSpan;
                }
                else
                {
                    // -1 means offset 0 with no previous span in the element;
                    // RestorePositionFromBoxIndex maps it back to 0.
                    indexInInline = -1;
                }
            }

            HierarchicalIndex hi = HierarchicalIndex.GetHierarchicalIndexByBox(currentInlineBox, indexInInline);
            return hi;
        }

        /// <summary>
        /// Each Suspend must be matched by a Resume. Resuming passes true so held location events
        /// may be raised.
        /// </summary>
        internal void SuspendLocationEvents()
        {
            this.locationEventsCounter.Suspend();
        }

        internal void ResumeLocationEvents()
        {
            this.locationEventsCounter.Resume(true);
        }

        /// <summary>
        /// Pairs with ResumeChangeEvents. The constructor, RemoveAnchorFromNextFormattingSymbol and
        /// the Validator bracket several moves this way.
        /// </summary>
        internal void SuspendChangeEvents()
        {
            this.positionEventsCounter.Suspend();
        }

        internal void ResumeChangeEvents(bool shouldRaiseChangeEvent = true)
        {
            this.positionEventsCounter.Resume(shouldRaiseChangeEvent);
        }

        /// <summary>
        /// Location changing runs first, and may measure the document and reset the position,
        /// before the position-changing notification and its snapshot.
        /// </summary>
        void CallOnPositionChanging()
        {
            this.OnLocationChanging();
            this.positionEventsCounter.InvokeChanging();
        }

        /// <summary>
        /// Subscribes to the new box first, then reports the location, then the position change.
        /// OnPositionChanged may move the position again during validation.
        /// </summary>
        void CallOnPositionChanged(bool changesCursorInitialLocation)
        {
            this.SubscribeToInlineBoxEvents();
            this.OnLocationChanged(changesCursorInitialLocation);
            this.positionEventsCounter.InvokeChanged();
        }

        /// <summary>
        /// Called when the position is about to change.
        /// </summary>
        protected virtual void OnPositionChanging()
        {
            // The snapshot is taken before subscribers see PositionChanging, so it reflects the
            // position before any handler reacts.
            this.TrackPreviousPosition();

            var handler = this.PositionChanging;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when the position has changed.
        /// </summary>
        protected virtual void OnPositionChanged()
        {
            // While validation is suspended, the position is left as moved.
            // ResumePositionValidation validates it later.
            if (!this.positionValidationSuspendCounter.IsUpdateInProgress)
            {
                if (this.EnsureValidPositionCallback != null)
                {
                    // The callback receives the direction predicate, so it can ask whether the
                    // move went forward.
                    this.EnsureValidPositionCallback.Invoke(this, this.ShouldSearchForwardOnValidation);
                }
                else if (this.ShouldValidatePosition)
                {
                    Validator.EnsureValidPosition(this, this.ShouldSearchForwardOnValidation);
                }
            }

            var handler = this.PositionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Keeps a copy anchored by hierarchical index instead of by handler, because the handler
        /// chain may change before the snapshot is read.
        /// </summary>
        private void TrackPreviousPosition()
        {
            if (this.ShouldValidatePosition)
            {
                this.positionBeforeChange = null;
                var inlineBox = this.GetCurrentInlineBox();
                // A removed box cannot be indexed, so no snapshot is kept and validation later
                // defaults to searching forward.
                if (inlineBox != null && !inlineBox.IsRemoved)
                {
                    this.positionBeforeChange = new DocumentPosition(this);
                    this.positionBeforeChange.AnchorToCurrentBoxIndex();
                }
            }
        }

        /// <summary>
        /// Called at most once per snapshot, because the snapshot is cleared after use.
        /// </summary>
        private bool ShouldSearchForwardOnValidation()
        {
            if (this.positionBeforeChange == null)
            {
                return true;
            }

            // The snapshot is restored by index against the current layout, so it can be compared
            // with the moved position.
            this.positionBeforeChange.RestorePositionFromBoxIndex();

            // If position was changed remove it and move forward.
            // Otherwise remove it and search in backwards direction.
            bool goForward = this >= this.positionBeforeChange;

            this.positionBeforeChange = null;

            return goForward;
        }

        /// <summary>
        /// During measuring, locations are not final, so both location events are suppressed.
        /// </summary>
        private bool ShouldFireLocationEvents()
        {
            if (this.DocumentBox.IsMeasureInProgress)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called when the location is about to change.
        /// </summary>
        protected virtual void OnLocationChanging()
        {
            // The flag is set around measuring, because EnsureDocumentMeasured can Reset, and
            // Reset comes back here through CallOnPositionChanging.
            if (!this.locationChangingSuspended && this.ShouldFireLocationEvents())
            {
                this.locationChangingSuspended = true;
                this.EnsureDocumentMeasured();
                this.locationChangingSuspended = false;
                this.locationEventsCounter.InvokeChanging();
            }
        }

        /// <summary>
        /// Called when the location has changed.
        /// </summary>
        protected virtual void OnLocationChanged(bool changesCursorInitialLocation)
        {
            // While a change is deferred until PresentationChanged, further location changes are
            // dropped. DocumentStructureChangeCompletedHandler raises one event at the end.
            if (this.locationChangedSuspended)
            {
                return;
            }

            RadDocument document = this.documentBox.AssociatedDocument;
            // While the document structure is changing, locations are not final. The event waits
            // for PresentationChanged, which only a position that tracks edits listens to; one that
            // does not is left unsuspended, so its later moves raise the event again.
            if (document.StructureChangeInProgress)
            {
                if (this.trackDocumentChangeEvents)
                {
                    this.locationChangedSuspended = true;
                    this.AttachPresentationChangedWeakEventHandler();
                }

                return;
            }

            // Only moves other than vertical ones record the new column.
            if (changesCursorInitialLocation)
            {
                this.lastCursorInitLocation = this.Location;
            }

            // No event while measuring or while the document box reports merged containers.
            if (this.ShouldFireLocationEvents() && !this.DocumentBox.ContainersMerged)
            {
                this.locationEventsCounter.InvokeChanged();
            }
        }

        void RaiseLocationChanging()
        {
            var handler = this.LocationChanging;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void RaiseLocationChanged()
        {
            var handler = this.LocationChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only a document whose boxes are not yet created from content is measured and arranged.
        /// The following Reset then discards the previous position and moves to the document's
        /// first position.
        /// </summary>
        private void EnsureDocumentMeasured()
        {
            if (!this.documentBox.AreLayoutBoxesCreatedFromContent)
            {
                this.documentBox.OwnerDocument.EnsureDocumentMeasuredAndArranged();
                this.Reset();
            }
        }

        #endregion

        #region Position Validation

        internal void SuspendPositionValidation()
        {
            // Nesting is allowed; validation resumes only when every BeginUpdate is matched.
            this.positionValidationSuspendCounter.BeginUpdate();
        }

        internal void ResumePositionValidation()
        {
            this.positionValidationSuspendCounter.EndUpdate();

            // Validates once, when the outermost suspension ends.
            if (!this.positionValidationSuspendCounter.IsUpdateInProgress)
            {
                this.OnPositionValidationResumed();
            }
        }

        /// <summary>
        /// After a suspension there is no snapshot to compare against, so validation always
        /// searches forward.
        /// </summary>
        void OnPositionValidationResumed()
        {
            if (this.ShouldValidatePosition)
            {
                if (this.EnsureValidPositionCallback != null)
                {
                    this.EnsureValidPositionCallback.Invoke(this, () => true);
                }
                else
                {
                    Validator.EnsureValidPosition(this, () => true);
                }
            }
        }
        #endregion

        #region Navigation

        /// <summary>
        /// Finds the first box for the current word.
        /// </summary>
        /// <param name="inlineLayoutBox">The inline layout box.</param>
        /// <returns></returns>
        public static InlineLayoutBox FindFirstBoxForWord(InlineLayoutBox inlineLayoutBox)
        {
            // Uses a throwaway position on the box's root document, so no caller's position moves.
            DocumentPosition position = new DocumentPosition(inlineLayoutBox.GetRootDocument());
            position.MoveToInline(inlineLayoutBox, 0);
            position.MoveToCurrentWordStart();
            return position.GetCurrentInlineBox();
        }

        /// <summary>
        /// Finds the last box for the current word.
        /// </summary>
        /// <param name="inlineLayoutBox">The inline layout box.</param>
        /// <returns></returns>
        public static InlineLayoutBox FindLastBoxForWord(InlineLayoutBox inlineLayoutBox)
        {
            // The word end lies on the boundary after the word, so one step back lands on the box
            // that holds the word's last position.
            DocumentPosition position = new DocumentPosition(inlineLayoutBox.GetRootDocument());
            position.MoveToInline(inlineLayoutBox, 0);
            position.MoveToCurrentWordEnd();
            position.MoveToPrevious();
            return position.GetCurrentInlineBox();
        }

        /// <summary>
        /// Gets a value indicating whether [is at paragraph start] [the specified document position].
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <returns></returns>
        public static bool IsAtParagraphStart(DocumentPosition documentPosition)
        {
            // IsFirstBox is needed because a paragraph split across pages has several boxes, and
            // only the first one holds the paragraph start.
            ParagraphLayoutBox paragraphBox = documentPosition.GetCurrentParagraphBox();
            return paragraphBox.IsFirstBox && paragraphBox.ChildLayoutBoxes.First == documentPosition.GetCurrentInlineBox() && documentPosition.GetCurrentPositionInSpan() == 0;
        }

        /// <summary>
        /// Gets a value indicating whether [is at paragraph end] [the specified document position].
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <returns></returns>
        public static bool IsAtParagraphEnd(DocumentPosition documentPosition)
        {
            // Any offset on the paragraph-end symbol counts as the paragraph end.
            FormattingSymbolLayoutBox layoutBox = documentPosition.GetCurrentSpanBox() as FormattingSymbolLayoutBox;
            return layoutBox != null && layoutBox.FormattingSymbol == FormattingSymbols.Enter;
        }

        /// <summary>
        /// Gets a value indicating whether the specified document position is at table cell start.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <returns>If the position is in table cell start - it returns true ; otherwise - returns false.</returns>
        public static bool IsAtCellStart(DocumentPosition documentPosition)
        {
            if (!documentPosition.IsPositionInsideTable)
            {
                return false;
            }

            // Compares with a copy moved to the cell's first position. The copy does not track
            // edits, so it leaves no subscriptions behind.
            DocumentPosition copiedPositionToMoveToTableCellEnd = new DocumentPosition(documentPosition, false);
            copiedPositionToMoveToTableCellEnd.MoveToFirstPositionInTableCell();

            return documentPosition == copiedPositionToMoveToTableCellEnd;
        }

        /// <summary>
        /// Gets a value indicating whether the specified document position is at document start.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <returns>If the position is in document start (the first position of the document) - it returns true ; otherwise - returns false.</returns>
        public static bool IsAtDocumentStart(DocumentPosition documentPosition)
        {
            // Same pattern: the position is at the document start exactly when it equals a copy
            // moved there.
            DocumentPosition copiedPositionToMoveToDocumentStart = new DocumentPosition(documentPosition, trackDocumentChangeEvents: false);
            copiedPositionToMoveToDocumentStart.MoveToFirstPositionInDocument();

            return documentPosition == copiedPositionToMoveToDocumentStart;
        }

        /// <summary>
        /// Gets a value indicating whether the specified document position is at document end.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <returns>If the position is in document end (the last position in the document) - it returns true ; otherwise - returns false.</returns>
        public static bool IsAtDocumentEnd(DocumentPosition documentPosition)
        {
            DocumentPosition copiedPositionToMoveToDocumentEnd = new DocumentPosition(documentPosition, trackDocumentChangeEvents: false);
            copiedPositionToMoveToDocumentEnd.MoveToLastPositionInDocument();

            return documentPosition == copiedPositionToMoveToDocumentEnd;
        }

        /// <summary>
        /// Gets a value indicating whether the specified document position is at table cell end.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <returns>If the position is in table cell end - it returns true ; otherwise - returns false.</returns>
        public static bool IsAtCellEnd(DocumentPosition documentPosition)
        {
            // Looks at the inline box instead of the span box, so an end-of-cell symbol counts
            // whatever the offset.
            FormattingSymbolLayoutBox layoutBox = documentPosition.GetCurrentInlineBox() as FormattingSymbolLayoutBox;
            return layoutBox != null && layoutBox.IsEndOfCell;
        }

        /// <summary>
        /// Gets a value indicating whether the specified document position is at row start.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        /// <returns>If the position is at row start - it returns true ; otherwise - returns false.</returns>
        public static bool IsAtRowStart(DocumentPosition documentPosition)
        {
            // A row starts at its first cell, so the position must be at a cell start and that
            // cell box must be its row box's first child.
            if (!DocumentPosition.IsAtCellStart(documentPosition))
            {
                return false;
            }

            TableCellLayoutBox tableCellLayoutBox = documentPosition.GetCurrentTableCellBox();

            return tableCellLayoutBox.Parent.ChildLayoutBoxes.First == tableCellLayoutBox;
        }

        /// <summary>
        /// Rules that the Validator enforces. The position may not be inside a skip range, past the
        /// box's positions, on a marker that skips the position before it, on the end of a skip
        /// range, or at offset 0 right after a marker that skips the position after it.
        /// </summary>
        internal static bool IsValidPosition(DocumentPosition p)
        {
            if (DocumentPosition.IsPositionInSkipPositionRange(p))
            {
                return false;
            }

            int currentPosition = p.GetCurrentPositionInSpan();
            InlineLayoutBox currentInline = p.GetCurrentInlineBox();

            // The current position in span shouldn't be equal or greater than the number of positions in the current inline (span box count + required formatting symbols).
            if (currentPosition >= currentInline.PositionsCountInBox)
            {
                return false;
            }

            AnnotationMarkerLayoutBox marker = currentInline as AnnotationMarkerLayoutBox;
            if (marker != null)
            {
                if (marker.AssociatedAnnotationMarker.SkipPositionBefore)
                {
                    return false;
                }

                // A range end whose start skips the whole range is never a resting place either.
                AnnotationRangeEnd rangeEnd = p.GetCurrentInline() as AnnotationRangeEnd;
                if (rangeEnd != null && rangeEnd.Start.SkipPositionsInRange)
                {
                    return false;
                }
            }

            if (currentPosition == 0)
            {
                // Offset 0 is the position just after the previous box, so a marker there that
                // skips the position after it makes this position invalid.
                marker = p.GetPreviousInlineBox() as AnnotationMarkerLayoutBox;

                if (marker != null && marker.AssociatedAnnotationMarker.SkipPositionAfter)
                {
                    return false;
                }
            }

            return true;
        }

        internal static bool IsPositionInSkipPositionRange(DocumentPosition position)
        {
            // True if any annotation range containing the current inline asks for its positions to
            // be skipped.
            return position.DocumentBox.AssociatedDocument.GetContainingAnnotationRanges<AnnotationRangeStart>(position.GetCurrentInline(), false).Any(annotationRangeStart => annotationRangeStart.SkipPositionsInRange);
        }

        internal static bool IsAtSectionStart(DocumentPosition documentPosition)
        {
            SectionLayoutBox sectionBox = documentPosition.GetCurrentSectionBox();
            ParagraphLayoutBox paragraphBox = documentPosition.GetCurrentParagraphBox();

            // All five tests must hold: first section box, first paragraph box in it, first box of
            // the paragraph, first inline box, and offset 0.
            bool result = sectionBox.IsFirstBox
                && sectionBox.ChildLayoutBoxes.First == paragraphBox
                && paragraphBox.IsFirstBox
                && paragraphBox.ChildLayoutBoxes.First == documentPosition.GetCurrentInlineBox()
                && documentPosition.GetCurrentPositionInSpan() == 0;
            return result;
        }

        internal static bool IsAtSectionEnd(DocumentPosition documentPosition)
        {
            SectionLayoutBox sectionBox = documentPosition.GetCurrentSectionBox();
            ParagraphLayoutBox paragraphBox = documentPosition.GetCurrentParagraphBox();
            // Mirror of IsAtSectionStart on last boxes, but offset 0 on the last inline box is
            // required, not its last offset.
            bool result = sectionBox.IsLastBox
                && sectionBox.ChildLayoutBoxes.Last == paragraphBox
                && paragraphBox.IsLastBox
                && paragraphBox.ChildLayoutBoxes.Last == documentPosition.GetCurrentInlineBox()
                && documentPosition.GetCurrentPositionInSpan() == 0;

            return result;
        }

        internal static bool IsAtBlockContainerStart(DocumentPosition documentPosition)
        {
            bool isAtCellStart = DocumentPosition.IsAtCellStart(documentPosition);
            bool isAtSectionStart = DocumentPosition.IsAtSectionStart(documentPosition);

            // Sections and cells are the block containers checked here.
            bool result = isAtCellStart || isAtSectionStart;

            return result;
        }

        internal static bool IsAfterTableEnd(DocumentPosition documentPosition)
        {
            DocumentPosition copiedDocumentPosition = new DocumentPosition(documentPosition);

            // Moves a copy one step back. If that step lands in a table cell while the position
            // itself is outside that table, the position is just after the table end.
            var copiedSelection = new DocumentPosition(documentPosition);
            copiedSelection.MoveToPrevious();
            TableCellLayoutBox previousCell = copiedSelection.GetCurrentTableCellBox();

            if (previousCell == null)
            {
                return false;
            }

            TableCellLayoutBox currentCell = copiedDocumentPosition.GetCurrentTableCellBox();
            // Cells are compared by their owning Table, so two tables next to each other still
            // count as a table end.
            return currentCell == null || currentCell.AssociatedTableCell.Row.Table != previousCell.AssociatedTableCell.Row.Table;
        }

        internal static LayoutBox GetNextValidPosition(LayoutBox box)
        {
            // Walks siblings forward until one reports IsValidPosition. It returns null if none
            // does, and the starting box is returned unchanged when it is already valid.
            while (box != null && !box.IsValidPosition)
            {
                box = DocumentStructureCollection.GetNextSibling(box);
            }

            return box;
        }

        internal static LayoutBox GetPreviousValidPosition(LayoutBox box)
        {
            // Backward mirror of GetNextValidPosition.
            while (box != null && !box.IsValidPosition)
            {
                box = DocumentStructureCollection.GetPreviousSibling(box);
            }

            return box;
        }

        internal void EnsureLeafPosition()
        {
            // A walker resting on a container handler is pushed down to its first leaf, so callers
            // can read an inline box.
            if (this.CurrentPositionHandler is ContainerPositionHandler)
            {
                this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            }
        }

        /// <summary>
        /// Climbs until a handler can advance, advances it and descends to its first leaf. When
        /// nothing can advance, it descends to the last leaf and returns false.
        /// </summary>
        private bool MoveToNextInternal()
        {
            if (this.CurrentPositionHandler == null)
            {
                return false;
            }

            while (!this.CurrentPositionHandler.CanMoveToNext && this.positionHandlerWalker.CanMoveUp)
            {
                this.positionHandlerWalker.MoveUp();
            }

            bool result = this.CurrentPositionHandler.CanMoveToNext;
            if (result)
            {
                this.CurrentPositionHandler.MoveToNext();
                this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            }
            else
            {
                this.positionHandlerWalker.MoveToLastLeafPositionHandler();
            }

            // If the new leaf is not an inline box, for example an empty container, the step
            // repeats, and the result of that repeat is returned.
            if (!(this.CurrentPositionHandler is InlineBoxPositionHandler))
            {
                result = this.MoveToNextInternal();
            }

            return result;
        }

        private bool MoveToPreviousInternal()
        {
            if (this.CurrentPositionHandler == null)
            {
                return false;
            }

            // A fresh position on the same document box marks the document start. Each call builds
            // one, and building it resets that new position.
            DocumentPosition firstDocPosition = new DocumentPosition(this.documentBox);

            // Already at the first position: it normalises to the first inline leaf and reports
            // that no move happened.
            if (this == firstDocPosition)
            {
                this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
                if (!(this.CurrentPositionHandler is InlineBoxPositionHandler))
                {
                    this.MoveToNextInternal();
                }

                return false;
            }

            // Mirror of MoveToNextInternal: it climbs, steps back, then descends to the last leaf
            // of the previous branch.
            while (!this.CurrentPositionHandler.CanMoveToPrevious && this.positionHandlerWalker.CanMoveUp)
            {
                this.positionHandlerWalker.MoveUp();
            }

            bool result = this.CurrentPositionHandler.CanMoveToPrevious;
            if (result)
            {
                this.CurrentPositionHandler.MoveToPrevious();
                this.positionHandlerWalker.MoveToLastLeafPositionHandler();
            }
            else
            {
                this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            }

            if (!(this.CurrentPositionHandler is InlineBoxPositionHandler))
            {
                result = this.MoveToPreviousInternal();
            }

            return result;
        }

        /// <summary>
        /// Unlike MoveToNextInternal, it descends exactly as many levels as it climbed. The
        /// position therefore ends at the depth it started from, not necessarily at a leaf.
        /// </summary>
        private bool MoveToNextSameLevelInternal()
        {
            if (this.CurrentPositionHandler == null)
            {
                return false;
            }

            int stepsUp = 0;
            while (!this.CurrentPositionHandler.CanMoveToNext && this.positionHandlerWalker.CanMoveUp)
            {
                stepsUp++;
                this.positionHandlerWalker.MoveUp();
            }

            bool result = this.CurrentPositionHandler.CanMoveToNext;
            if (result)
            {
                this.CurrentPositionHandler.MoveToNext();
                this.positionHandlerWalker.MoveDownFirst(stepsUp);
            }
            else
            {
                this.positionHandlerWalker.MoveDownLast(stepsUp);
            }

            return result;
        }

        /// <summary>
        /// Mirror of MoveToNextSameLevelInternal for the backward direction.
        /// </summary>
        private bool MoveToPreviousSameLevelInternal()
        {
            if (this.CurrentPositionHandler == null)
            {
                return false;
            }

            int stepsUp = 0;

            while (!this.CurrentPositionHandler.CanMoveToPrevious && this.positionHandlerWalker.CanMoveUp)
            {
                stepsUp++;
                this.positionHandlerWalker.MoveUp();
            }

            bool result = this.CurrentPositionHandler.CanMoveToPrevious;
            if (result)
            {
                this.CurrentPositionHandler.MoveToPrevious();
                this.positionHandlerWalker.MoveDownLast(stepsUp);
            }
            else
            {
                this.positionHandlerWalker.MoveDownFirst(stepsUp);
            }

            return result;
        }

        /// <summary>
        /// This method is called right before a change in PositionHandlerWalker is made.
        /// </summary>
        private void ValidateHandlerWalkerState()
        {
        }

        /// <summary>
        /// paragraphBox trails currentParagraphBox. Example: for boxes P1 and P2 of one paragraph
        /// followed by Q of another, the loop stops on Q and returns P2.
        /// </summary>
        private ParagraphLayoutBox GetLastParagraphBox(ParagraphLayoutBox paragraphBox)
        {
            for (ParagraphLayoutBox currentParagraphBox = paragraphBox;
                currentParagraphBox != null && currentParagraphBox.AssociatedParagraph == paragraphBox.AssociatedParagraph;
                paragraphBox = currentParagraphBox, currentParagraphBox = DocumentStructureCollection.GetNextSiblingForDocumentElementOnSameLevel(currentParagraphBox, null) as ParagraphLayoutBox)
            {
            }

            return paragraphBox;
        }

        /// <summary>
        /// Same trailing loop as GetLastParagraphBox, here for a cell split into several boxes.
        /// </summary>
        private TableCellLayoutBox GetLastCellBox(TableCellLayoutBox cellBox)
        {
            for (TableCellLayoutBox currentCellBox = cellBox;
                currentCellBox != null && currentCellBox.AssociatedTableCell == cellBox.AssociatedTableCell;
                cellBox = currentCellBox, currentCellBox = DocumentStructureCollection.GetNextSiblingForDocumentElementOnSameLevel(currentCellBox, null) as TableCellLayoutBox)
            {
            }

            return cellBox;
        }
        #endregion

        #region Getters

        /// <summary>
        /// Gets the index of the position in span.
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPositionInSpan()
        {
            // Non-span leaves have no character offset, so they report 0.
            SpanBoxPositionHandler currrentSpanBoxCursorHandler = this.CurrentPositionHandler as SpanBoxPositionHandler;

            if (currrentSpanBoxCursorHandler == null)
            {
                return 0;
            }

            return currrentSpanBoxCursorHandler.CurrentPositionInSpanBox;
        }

        /// <summary>
        /// Gets the current word.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentWord()
        {
            // Non-span leaves have no word, so the result is an empty string.
            if (!(this.CurrentPositionHandler is SpanBoxPositionHandler))
            {
                return string.Empty;
            }

            DocumentPosition copiedPosition = new DocumentPosition(this);

            FormattingSymbolLayoutBox fsBox = copiedPosition.GetCurrentSpanBox() as FormattingSymbolLayoutBox;
            // A formatting symbol has no word, so its own text is returned instead.
            if (fsBox != null)
            {
                return Telerik.Windows.Documents.Layout.InlineLayoutBox.GetInlineBoxText(fsBox, true);
            }

            // One copy moves back to the word start and a second copy moves from this position
            // forward to the word end. The text between them is then read through a selection on
            // the owner document.
            copiedPosition.MoveToCurrentWordStart();
            DocumentPosition copiedPosition2 = new DocumentPosition(this);
            copiedPosition2.MoveToCurrentWordEnd();

            DocumentSelection documentSelection = new DocumentSelection(this.DocumentBox.OwnerDocument);
            documentSelection.SetSelectionStart(copiedPosition);
            documentSelection.AddSelectionEnd(copiedPosition2);

            string selectedText = documentSelection.GetSelectedText();
            return selectedText;
        }

        /// <summary>
        /// Gets the span box.
        /// </summary>
        /// <returns></returns>
        public SpanLayoutBox GetCurrentSpanBox()
        {
            // May Reset this position if the document was not yet laid out, so the returned box
            // can belong to the document's first position.
            this.EnsureDocumentMeasured();
            SpanBoxPositionHandler currrentSpanBoxCursorHandler = this.CurrentPositionHandler as SpanBoxPositionHandler;

            if (currrentSpanBoxCursorHandler == null)
            {
                return null;
            }

            return currrentSpanBoxCursorHandler.CurrentSpanBox;
        }

        /// <summary>
        /// Gets the current layout box.
        /// </summary>
        /// <returns></returns>
        public InlineLayoutBox GetCurrentInlineBox()
        {
            // Null when the leaf is a container handler, not an inline box.
            InlineLayoutBox inlineBox = this.CurrentPositionHandler.Box as InlineLayoutBox;
            return inlineBox;
        }

        /// <summary>
        /// Gets the current table box.
        /// </summary>
        /// <returns></returns>
        public TableLayoutBox GetCurrentTableBox()
        {
            // Goes from the cell box to its row box to its table box, and returns null as soon as
            // a link is missing.
            TableRowLayoutBox rowBox = this.GetCurrentTableRowBox();

            if (rowBox == null)
            {
                return null;
            }

            return rowBox.Parent as TableLayoutBox;
        }

        /// <summary>
        /// Gets the current table row box.
        /// </summary>
        /// <returns></returns>
        public TableRowLayoutBox GetCurrentTableRowBox()
        {
            TableCellLayoutBox cellBox = this.GetCurrentTableCellBox();

            if (cellBox == null)
            {
                return null;
            }

            return cellBox.Parent as TableRowLayoutBox;
        }

        /// <summary>
        /// Gets the current table cell box.
        /// </summary>
        /// <returns></returns>
        public TableCellLayoutBox GetCurrentTableCellBox()
        {
            // A paragraph whose parent is not a table cell box, such as one in a section, yields
            // null.
            ParagraphLayoutBox paragraphBox = this.GetCurrentParagraphBox();

            if (paragraphBox != null && paragraphBox.Parent != null)
            {
                return this.GetCurrentParagraphBox().Parent as TableCellLayoutBox;
            }

            return null;
        }

        /// <summary>
        /// Gets the current paragraph box.
        /// </summary>
        /// <returns></returns>
        public ParagraphLayoutBox GetCurrentParagraphBox()
        {
            // The copy descends to the first leaf, so a walker resting on a container still yields
            // a paragraph.
            DocumentPosition copy = new DocumentPosition(this);
            copy.positionHandlerWalker.MoveToFirstLeafPositionHandler();

            if (copy.CurrentPositionHandler.Box is InlineLayoutBox)
            {
                InlineLayoutBox inlineLayoutBox = copy.GetCurrentInlineBox();
                // ValidParent is cast to a paragraph box; this assumes the inline box's valid
                // parent is always one.
                return (ParagraphLayoutBox)inlineLayoutBox.ValidParent;
            }
            else
            {
                return copy.CurrentPositionHandler.Box as ParagraphLayoutBox;
            }
        }

        /// <summary>
        /// Gets the current section box.
        /// </summary>
        /// <returns></returns>
        public SectionLayoutBox GetCurrentSectionBox()
        {
            // Walks parent handlers, not layout boxes, and returns null if no ancestor handler
            // holds a section box.
            SectionLayoutBox sectionBox = null;
            PositionHandler currentHandler = this.positionHandlerWalker.CurrentHandler;
            while (currentHandler != null && !(currentHandler.Box is SectionLayoutBox))
            {
                currentHandler = currentHandler.GetParentHandler();
            }

            if (currentHandler != null)
            {
                sectionBox = (SectionLayoutBox)currentHandler.Box;
            }

            return sectionBox;
        }

        /// <summary>
        /// Gets the previous inline box or null if the current inline box is the first inline box.
        /// </summary>
        /// <returns></returns>
        public InlineLayoutBox GetPreviousInlineBox()
        {
            // The getters from here to GetNextInline work on copies, so probing a neighbour never
            // moves this position or raises its events.
            DocumentPosition copy = new DocumentPosition(this);

            if (!copy.MoveToPreviousInline())
            {
                return null;
            }

            return copy.GetCurrentInlineBox();
        }

        /// <summary>
        /// Gets the next inline box or null if the current inline box is the last one.
        /// </summary>
        /// <returns></returns>
        public InlineLayoutBox GetNextInlineBox()
        {
            DocumentPosition copy = new DocumentPosition(this);

            if (!copy.MoveToNextInline())
            {
                return null;
            }

            return copy.GetCurrentInlineBox();
        }

        /// <summary>
        /// Gets the previous span box or null if the current span box is the first span box.
        /// </summary>
        /// <returns></returns>
        public SpanLayoutBox GetPreviousSpanBox()
        {
            DocumentPosition copy = new DocumentPosition(this);

            if (!copy.MoveToPreviousSpanBox())
            {
                return null;
            }

            return copy.GetCurrentSpanBox();
        }

        /// <summary>
        /// Gets the next span box or null if the current span box is the last one.
        /// </summary>
        /// <returns></returns>
        public SpanLayoutBox GetNextSpan()
        {
            DocumentPosition copy = new DocumentPosition(this);

            if (!copy.MoveToNextSpanBox())
            {
                return null;
            }

            return copy.GetCurrentSpanBox();
        }

        /// <summary>
        /// Gets the previous inline or null if the current inline is the first inline.
        /// </summary>
        /// <returns></returns>
        public Inline GetPreviousInline()
        {
            DocumentPosition copy = new DocumentPosition(this);

            if (!copy.MoveToPreviousInline())
            {
                return null;
            }

            return copy.GetCurrentInline();
        }

        /// <summary>
        /// Gets the next inline or null if the current inline is the last one.
        /// </summary>
        /// <returns></returns>
        public Inline GetNextInline()
        {
            DocumentPosition copy = new DocumentPosition(this);

            if (!copy.MoveToNextInline())
            {
                return null;
            }

            return copy.GetCurrentInline();
        }

        /// <summary>
        /// Gets the current inline.
        /// </summary>
        /// <returns></returns>
        public Inline GetCurrentInline()
        {
            // Null when the leaf is not an inline box.
            InlineLayoutBox layoutBox = this.CurrentPositionHandler.Box as InlineLayoutBox;

            if (layoutBox != null)
            {
                return layoutBox.AssociatedInline;
            }

            return null;
        }

        /// <summary>
        /// Gets block layout box that contains the current position.
        /// </summary>
        /// <returns></returns>
        internal Layout.LayoutBox GetCurrentBlockLayoutBox()
        {
            // The block container is the paragraph's parent, such as a cell or section box.
            Layout.ParagraphLayoutBox paragraphBox = this.GetCurrentParagraphBox();

            if (paragraphBox != null)
            {
                return paragraphBox.Parent;
            }

            return null;
        }
        #endregion

        #region Setter

        internal Model.RadDocument GetRadDocument()
        {
            return this.documentBox.GetRootDocument();
        }

        /// <summary>
        /// Moves the current position to the new position.
        /// </summary>
        /// <param name="newPosition"></param>
        public void MoveToPosition(DocumentPosition newPosition)
        {
            // Only the walker is taken from newPosition; this position keeps its own document box,
            // subscriptions and flags.
            this.CallOnPositionChanging();

            this.positionHandlerWalker = new PositionHandlerWalker(newPosition.positionHandlerWalker);

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves to the next position in the document.
        /// </summary>
        /// <returns></returns>
        public bool MoveToNext()
        {
            // Returns false at the document end. The notifications still run, and validation may
            // move the position afterwards.
            this.CallOnPositionChanging();
            bool result = this.MoveToNextInternal();
            this.CallOnPositionChanged(true);

            return result;
        }

        /// <summary>
        /// Moves to the previous position in the document.
        /// </summary>
        /// <returns></returns>
        public bool MoveToPrevious()
        {
            this.CallOnPositionChanging();
            bool result = this.MoveToPreviousInternal();
            this.CallOnPositionChanged(true);

            return result;
        }

        /// <summary>
        /// Sets the current position to the document position that is closest to the point (in layout unit).
        /// </summary>
        /// <param name="point"></param>
        public void SetPosition(PointF point)
        {
            // Does not step past a box edge to the next position; see MoveToPoint.
            this.MoveToPoint(point, false);
        }

        internal void MoveToPoint(PointF point, bool moveToNextIfOutOfBox)
        {
            // No box at the point means no move and no notifications.
            LayoutBox resultLayout = DocumentPositionLocationHelper.GetLayoutBoxByPosition(point, this.documentBox);

            if (resultLayout == null)
            {
                return;
            }

            this.CallOnPositionChanging();

            if (!moveToNextIfOutOfBox)
            {
                FormattingSymbolLayoutBox fsl = resultLayout as FormattingSymbolLayoutBox;
                if (fsl != null)
                {
                    // On an end-of-line symbol, the target moves back to the earliest of any
                    // annotation markers directly before it, so the position lands before those
                    // markers, not after them.
                    if (fsl.IsEndOfLineFormattingSymbol())
                    {
                        LayoutBox previousSibling = DocumentStructureCollection.GetPreviousSibling(resultLayout);
                        while (previousSibling != null && previousSibling is AnnotationMarkerLayoutBox)
                        {
                            resultLayout = previousSibling;
                            previousSibling = DocumentStructureCollection.GetPreviousSibling(resultLayout);
                        }
                    }
                }
            }

            // The walker is cleared before the handler is set, so only the hit box's handler
            // remains.
            this.positionHandlerWalker.Clear();
            this.positionHandlerWalker.CurrentHandler = resultLayout.GetPositionHandler();

            SpanBoxPositionHandler spanHandler = this.positionHandlerWalker.CurrentHandler as SpanBoxPositionHandler;
            if (spanHandler != null)
            {
                bool positionChanged = spanHandler.MoveToLocation(point);

                FormattingSymbolLayoutBox fsb = this.GetCurrentSpanBox() as FormattingSymbolLayoutBox;
                bool isEndOfCell = fsb != null && fsb.IsEndOfCell;

                bool isEOL = spanHandler.CurrentSpanBox.IsEndOfLineFormattingSymbol();

                // If the location inside the span did not change, the position steps to the next
                // one, except on an end-of-cell symbol and except on an end-of-line symbol when
                // stepping was not requested.
                if (moveToNextIfOutOfBox || !isEOL)
                {
                    if (!positionChanged && !isEndOfCell)
                    {
                        this.MoveToNextInternal();
                    }
                }
            }

            // Set before the change notification, so the Validator picks the nearest valid
            // position by distance.
            this.movedToPoint = true;

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the position in the inline at the specified index.
        /// </summary>
        /// <param name="inlineLayoutBox">The inline layout box.</param>
        /// <param name="index">The index.</param>
        public void MoveToInline(InlineLayoutBox inlineLayoutBox, int index)
        {
            // The public overload always raises the full position events.
            this.MoveToInline(inlineLayoutBox, index, shouldRiseEvents: true);
        }

        /// <summary>
        /// Moves the current position to the position in the inline at the specified index.
        /// </summary>
        /// <param name="inline">The inline.</param>
        public void MoveToInline(Inline inline)
        {
            // Starts at offset 0 of the inline's first layout box; the cast assumes that box is an
            // inline layout box.
            this.MoveToInline((InlineLayoutBox)inline.FirstLayoutBox, 0, shouldRiseEvents: true);
        }

        /// <summary>
        /// Moves the current position to the start of the specified document element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void MoveToStartOfDocumentElement(DocumentElement element)
        {
            this.CallOnPositionChanging();

            LayoutBox box = element.FirstLayoutBox;
            // Unlike MoveToInline, this does not clear the walker first; it replaces the current
            // handler and descends to the first leaf.
            this.positionHandlerWalker.CurrentHandler = box.GetPositionHandler();
            this.positionHandlerWalker.MoveToFirstLeafPositionHandler();

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the end of the specified document element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void MoveToEndOfDocumentElement(DocumentElement element)
        {
            this.CallOnPositionChanging();
            this.MoveToEndOfDocumentElementInternal(element);
            this.CallOnPositionChanged(true);
        }

        internal void MoveToStartOfNextDocumentElement(DocumentElement element)
        {
            // Goes to the element's end and then takes one more step, which is the first position
            // after the element.
            this.CallOnPositionChanging();
            this.MoveToEndOfDocumentElementInternal(element);
            this.MoveToNextInternal();
            this.CallOnPositionChanged(true);
        }

        private void MoveToEndOfDocumentElementInternal(DocumentElement element)
        {
            LayoutBox box = element.LastLayoutBox;
            this.positionHandlerWalker.CurrentHandler = box.GetPositionHandler();
            // The last leaf of the element's last box may be a container. The public
            // MoveToPrevious then steps back and raises its own nested notifications.
            this.positionHandlerWalker.MoveToLastLeafPositionHandler();

            if (!(this.CurrentPositionHandler is InlineBoxPositionHandler))
            {
                this.MoveToPrevious();
            }

            // Puts the leaf handler at its own last position.
            this.positionHandlerWalker.CurrentHandler.MoveToLast();
        }

        /// <summary>
        /// Forward, it scans from currentIndex to the end and returns the first split index, or
        /// text.Length if there is none. Backward, it scans down to 0 and returns -1 if there is
        /// none. Example: in "ab cd", forward from 0 gives 2, and backward from 4 gives 2.
        /// </summary>
        private static int GetIndexOfNextWordSplitChar(string text, int currentIndex, Func<char, bool> shouldSplitCallback, bool forward)
        {
            if (forward)
            {
                for (int i = currentIndex, length = text.Length; i < length; i++)
                {
                    if (shouldSplitCallback.Invoke(text[i]))
                    {
                        return i;
                    }
                }
            }
            else
            {
                for (int i = currentIndex; i >= 0; i--)
	            {
                    if (shouldSplitCallback.Invoke(text[i]))
                    {
                        return i;
                    }                    
	            }
            }

            if (!forward)
            {
                return -1;
            }

            return text.Length;
        }

        private bool IsWordBoundaryCharacter(char c)
        {
            // Apostrophes count as word characters, so "don't" stays one word.
            return !Char.IsLetterOrDigit(c) && !PunctuationSymbols.Apostrophes.Contains(c);
        }


        /// <summary>
        /// Moves the current position to the beginning of the current word.
        /// </summary>
        public void MoveToCurrentWordStart()
        {
            // Each public move is bracketed by the changing and changed notifications. The
            // internal variant is reused by MoveToPreviousWordStart, which brackets it itself.
            this.ValidateHandlerWalkerState();

            this.CallOnPositionChanging();
            this.MoveToCurrentWordStartInternal();
            this.CallOnPositionChanged(true);
        }

        private void MoveToCurrentWordStartInternal()
        {
            bool moveToPreviousWord = false;

            SpanLayoutBox currentSpanBox = this.GetCurrentSpanBox();

            FormattingSymbolLayoutBox fsb = currentSpanBox as FormattingSymbolLayoutBox;
            bool takeWhitespaces = true;

            // Steps back over space symbols first, so that from a space the search starts in the
            // word before it. It stops at the document start.
            while (takeWhitespaces && fsb != null && fsb.IsSpace)
            {
                takeWhitespaces = this.MoveToPreviousInternal();
                fsb = this.GetCurrentSpanBox() as FormattingSymbolLayoutBox;
            }
            #region Word

            currentSpanBox = this.GetCurrentSpanBox();
            if (currentSpanBox != null)
            {
                string text = currentSpanBox.Text;
                SpanBoxPositionHandler positionHandler = (SpanBoxPositionHandler)this.CurrentPositionHandler;
                if (text.Length > 1)
                {
                    // Example: in "ab cd" at offset 4, the backward scan finds the space at 2 and
                    // the position moves there. In "ab" at offset 1, nothing is found and the
                    // fallback below is used.
                    int newIndex = GetIndexOfNextWordSplitChar(text, positionHandler.CurrentPositionInSpanBox, (c) => this.IsWordBoundaryCharacter(c), false);
                    if (newIndex >= 0 && newIndex <= positionHandler.CurrentPositionInSpanBox)
                    {
                        positionHandler.CurrentPositionInSpanBox = newIndex;
                    }
                    else
                    {
                        moveToPreviousWord = true;
                    }
                }
                else
                {
                    // One-character spans are not searched; they always take the fallback.
                    moveToPreviousWord = true;
                }
            }
            else
            {
                moveToPreviousWord = true;
            }

            if (moveToPreviousWord)
            {
                // The fallback climbs one level, moves that parent handler to its first child and
                // descends. This assumes the leaf has a parent handler.
                this.positionHandlerWalker.MoveUp();
                this.positionHandlerWalker.CurrentHandler.MoveToFirst();
                this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            }

            #endregion
        }

        /// <summary>
        /// Moves the current position to the end of the current word.
        /// </summary>
        public void MoveToCurrentWordEnd()
        {
            bool moveToNextWord = false;

            this.ValidateHandlerWalkerState();

            this.CallOnPositionChanging();

            SpanLayoutBox currentSpanBox = this.GetCurrentSpanBox();
            if (currentSpanBox != null)
            {
                string text = currentSpanBox.Text;
                if (text.Length > 1)
                {
                    SpanBoxPositionHandler positionHandler = (SpanBoxPositionHandler)this.CurrentPositionHandler;
                    // Example: in "ab cd" at offset 0, the forward scan finds the space at 2,
                    // which becomes the word end.
                    int newIndex = GetIndexOfNextWordSplitChar(text, positionHandler.CurrentPositionInSpanBox, (c) => this.IsWordBoundaryCharacter(c), true);

                    if (newIndex < text.Length)
                    {
                        positionHandler.CurrentPositionInSpanBox = newIndex;
                    }
                    else
                    {
                        moveToNextWord = true;
                    }
                }
                else
                {
                    moveToNextWord = true;
                }
            }
            else
            {
                moveToNextWord = true;
            }

            if (moveToNextWord)
            {
                // No boundary was found in this span, so the parent is cast to WordPositionHandler
                // and placed on its last non-formatting position before descending.
                this.positionHandlerWalker.MoveUp();
                ((WordPositionHandler)this.positionHandlerWalker.CurrentHandler).MoveToLastNonFormatting();
                this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            }

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the beginning of the next word.
        /// </summary>
        /// <returns>True if the movement is successful, false if the position is at the end of the document.</returns>
        public bool MoveToNextWordStart()
        {
            bool moveToNextLevel = false;
            bool moved = false;
            this.ValidateHandlerWalkerState();

            this.CallOnPositionChanging();
            SpanLayoutBox currentSpanBox = this.GetCurrentSpanBox();
            if (currentSpanBox != null)
            {
                string text = currentSpanBox.Text;
                if (text.Length > 1)
                {
                    SpanBoxPositionHandler positionHandler = (SpanBoxPositionHandler)this.CurrentPositionHandler;
                    // The scan starts one past the current offset and splits only on
                    // non-whitespace boundaries, such as punctuation. Example: in "ab,cd" from 0
                    // it stops at the comma at 2, while in "ab cd" it finds nothing.
                    int newIndex = GetIndexOfNextWordSplitChar(text, positionHandler.CurrentPositionInSpanBox + 1, (c) => !char.IsWhiteSpace(c) && this.IsWordBoundaryCharacter(c), true);

                    if (newIndex > positionHandler.CurrentPositionInSpanBox && newIndex < text.Length)
                    {
                        positionHandler.CurrentPositionInSpanBox = newIndex;
                        moved = true;
                    }
                    else
                    {
                        moveToNextLevel = true;
                    }
                }
                else
                {
                    moveToNextLevel = true;
                }
            }
            else
            {
                moveToNextLevel = true;
            }

            if (moveToNextLevel)
            {
                // Without a split inside the span, the parent handler is moved to its last child,
                // and one internal step then crosses into the next word.
                this.positionHandlerWalker.MoveUp();
                this.positionHandlerWalker.CurrentHandler.MoveToLast();
                moved = this.MoveToNextInternal();
            }

            this.CallOnPositionChanged(true);

            return moved;
        }

        /// <summary>
        /// Moves the current position to the beginning of the previous word.
        /// </summary>
        /// <returns>True if the movement is successful, false if the position is at the first position in the document.</returns>
        public bool MoveToPreviousWordStart()
        {
            this.ValidateHandlerWalkerState();
            this.CallOnPositionChanging();

            // Word start, then one step back, then word start again, so a position already at a
            // word start still moves to the previous word.
            this.MoveToCurrentWordStartInternal();
            bool result = this.MoveToPreviousInternal();
            if (result)
            {
                this.MoveToCurrentWordStartInternal();
            }

            this.CallOnPositionChanged(true);

            return result;
        }

        /// <summary>
        /// Moves the current position to the next span box.
        /// 
        /// If there are no any span boxes, the movement is performed to the next inline box.
        /// </summary>
        /// <returns>
        /// True if the movement is successful, false if the position is at the end of the document.
        /// </returns>
        public bool MoveToNextSpanBox()
        {
            bool result = false;
            // The type is read before the changing notification, which can reset the position when
            // the document is measured.
            InlineBoxPositionHandler inlineBoxPos = this.positionHandlerWalker.CurrentHandler as InlineBoxPositionHandler;

            this.CallOnPositionChanging();
            if (inlineBoxPos != null)
            {
                this.positionHandlerWalker.MoveUp();
            }

            // Steps until a span handler is reached or the end is hit. If the loop never runs,
            // result stays false.
            while (!(this.positionHandlerWalker.CurrentHandler is SpanBoxPositionHandler))
            {
                result = this.MoveToNextInternal();

                if (!result)
                {
                    break;
                }
            }

            this.CallOnPositionChanged(true);

            return result;
        }

        /// <summary>
        /// Moves the current position to the previous span box.
        /// 
        /// If there are no any span boxes, the movement is performed to the previous inline box.
        /// </summary>
        /// <returns>True if the movement is successful, false if the position is at the beginning of the document.</returns>
        public bool MoveToPreviousSpanBox()
        {
            bool result = false;
            InlineBoxPositionHandler inlineBoxPos = this.positionHandlerWalker.CurrentHandler as InlineBoxPositionHandler;

            this.CallOnPositionChanging();
            if (inlineBoxPos != null)
            {
                this.positionHandlerWalker.MoveUp();
            }

            // Backward mirror of MoveToNextSpanBox. On success it also moves to the span's first
            // position, so the result is the start of that span.
            while (!(this.positionHandlerWalker.CurrentHandler is SpanBoxPositionHandler))
            {
                result = this.MoveToPreviousInternal();

                if (!result)
                {
                    break;
                }
            }

            if (result)
            {
                ((SpanBoxPositionHandler)this.positionHandlerWalker.CurrentHandler).MoveToFirst();
            }

            this.CallOnPositionChanged(true);

            return result;
        }

        /// <summary>
        /// Moves the current position to the next inline box.
        /// </summary>
        /// <returns>True if the movement is successful, false if the position is at the end of the document.</returns>
        public bool MoveToNextInline()
        {
            // The type is read before notifications. Climbing out of an inline leaf makes the next
            // step move to the next box instead of the next offset.
            PositionHandler oldHandler = this.positionHandlerWalker.CurrentHandler;

            this.CallOnPositionChanging();
            if (oldHandler is InlineBoxPositionHandler)
            {
                this.positionHandlerWalker.MoveUp();
            }

            bool result = this.MoveToNextInternal();
            this.CallOnPositionChanged(true);

            return result;
        }

        /// <summary>
        /// Moves the current position to the previous inline box.
        /// </summary>
        /// <returns>True if the movement is successful, false if the position is at the beginning of the document.</returns>
        public bool MoveToPreviousInline()
        {
            PositionHandler oldHandler = this.positionHandlerWalker.CurrentHandler;

            this.CallOnPositionChanging();

            // Unlike MoveToNextInline, this checks the box type rather than the handler type
            // before climbing.
            if (oldHandler.Box is InlineLayoutBox)
            {
                this.positionHandlerWalker.MoveUp();
            }

            bool result = this.MoveToPreviousInternal();

            // Keep in mind... InlineBoxPositionHandlers should be left in the end position while the SpanBoxPositionHandlers are kept in the start position.
            if (result && this.positionHandlerWalker.CurrentHandler.CanMoveToPrevious)
            {
                this.positionHandlerWalker.CurrentHandler.MoveToFirst();
            }

            this.CallOnPositionChanged(true);

            return result;
        }

        /// <summary>
        /// Moves the current position to the beginning of the current line.
        /// </summary>
        /// <returns></returns>
        public bool MoveToCurrentLineStart()
        {
            this.CallOnPositionChanging();

            InlineLayoutBox startInlineBox = this.GetCurrentInlineBox();
            InlineLayoutBox inlineBox = startInlineBox;
            bool moved = true;
            // Steps back while still on the starting line, so the loop overshoots by one position
            // onto the previous line or stops at the document start.
            while (moved && inlineBox.LineInfo == startInlineBox.LineInfo)
            {
                moved = this.MoveToPreviousInternal();
                inlineBox = this.GetCurrentInlineBox();
            }

            if (inlineBox == null || inlineBox.LineInfo != startInlineBox.LineInfo)
            {
                // The snapshot is taken at the overshoot point, so the final forward step is
                // judged a forward move when validation picks a direction.
                this.TrackPreviousPosition();
                this.MoveToNextInternal();
            }

            this.CallOnPositionChanged(true);

            // Always reports true, even when the position was already at the line start.
            return true;
        }

        /// <summary>
        /// Moves the current position to the end of the current line.
        /// </summary>
        /// <returns></returns>
        public bool MoveToCurrentLineEnd()
        {
            this.CallOnPositionChanging();

            InlineLayoutBox startInlineBox = this.GetCurrentInlineBox();
            InlineLayoutBox inlineBox = startInlineBox;
            bool moved = true;
            // Mirror of MoveToCurrentLineStart: it overshoots onto the next line, snapshots there
            // and steps back.
            while (moved && inlineBox.LineInfo == startInlineBox.LineInfo)
            {
                moved = this.MoveToNextInternal();
                inlineBox = this.GetCurrentInlineBox();
            }

            if (inlineBox == null || inlineBox.LineInfo != startInlineBox.LineInfo)
            {
                this.TrackPreviousPosition();
                this.MoveToPreviousInternal();
            }

            this.CallOnPositionChanged(true);

            return true;
        }

        /// <summary>
        /// Moves the current position one line up in the same column.
        /// </summary>
        /// <returns></returns>
        public bool MoveUp()
        {
            this.CallOnPositionChanging();
            bool result = this.verticalNavigator.MoveUp();
            // false keeps lastCursorInitLocation, so repeated up moves aim at the same column.
            this.CallOnPositionChanged(false);

            return result;
        }

        /// <summary>
        /// Moves the current position one line down in the same column.
        /// </summary>
        /// <returns></returns>
        public bool MoveDown()
        {
            this.CallOnPositionChanging();
            bool result = this.verticalNavigator.MoveDown();
            // Same as MoveUp: false keeps the column across repeated down moves.
            this.CallOnPositionChanged(false);

            return result;
        }

        /// <summary>
        /// Moves the current position vertically with specified offset
        /// </summary>
        /// <param name="verticalOffset">Vertical offset</param>
        public void MoveVertically(float verticalOffset)
        {
            // Goes through SetPosition, so the offset is resolved by hit testing; a point outside
            // every box leaves the position unchanged.
            PointF newPosition = new PointF(this.Location.X, this.Location.Y);
            newPosition.Y += verticalOffset;

            this.SetPosition(newPosition);
        }

        /// <summary>
        /// Moves the current position to the end of the current paragraph.
        /// </summary>
        public void MoveToLastPositionInParagraph()
        {
            this.CallOnPositionChanging();
            // Climbs to the enclosing paragraph handler. If none is found, the last leaf of
            // whatever the walker rests on is used.
            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is ParagraphLayoutBox);

            ParagraphLayoutBox paragraphBox = this.positionHandlerWalker.CurrentHandler.Box as ParagraphLayoutBox;
            if (paragraphBox != null)
            {
                // A paragraph split across pages ends in its last box, not the one that holds the
                // position.
                paragraphBox = this.GetLastParagraphBox(paragraphBox);
                this.positionHandlerWalker.CurrentHandler = paragraphBox.GetPositionHandler();
            }

            this.positionHandlerWalker.MoveToLastLeafPositionHandler();
            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the beginning of the current paragraph.
        /// </summary>
        public void MoveToFirstPositionInParagraph()
        {
            this.CallOnPositionChanging();
            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is ParagraphLayoutBox);

            ParagraphLayoutBox paragraphBox = this.positionHandlerWalker.CurrentHandler.Box as ParagraphLayoutBox;
            if (paragraphBox != null)
            {
                // The paragraph's first layout box is used, so a paragraph continued from an
                // earlier page goes back to its true start.
                paragraphBox = (ParagraphLayoutBox)paragraphBox.AssociatedParagraph.FirstLayoutBox;
                this.positionHandlerWalker.CurrentHandler = paragraphBox.GetPositionHandler();
            }

            this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the first position in the next paragraph.
        /// </summary>
        public void MoveToFirstPositionInNextParagraph()
        {
            this.CallOnPositionChanging();

            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is ParagraphLayoutBox);

            ParagraphLayoutBox currentParagraphBox = this.positionHandlerWalker.CurrentHandler.Box as ParagraphLayoutBox;
            if (currentParagraphBox != null)
            {
                // The last leaf of the paragraph's last box plus one step is the first position of
                // the next paragraph.
                currentParagraphBox = this.GetLastParagraphBox(currentParagraphBox);
                this.positionHandlerWalker.CurrentHandler = currentParagraphBox.GetPositionHandler();
                this.positionHandlerWalker.MoveToLastLeafPositionHandler();
                this.MoveToNextInternal();
            }
            else
            {
                this.positionHandlerWalker.MoveToLastLeafPositionHandler();
            }

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the beginning of the previous paragraph.
        /// </summary>
        public void MoveToFirstPositionInPreviousParagraph()
        {
            this.CallOnPositionChanging();

            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is ParagraphLayoutBox);

            ParagraphLayoutBox currentParagraphBox = this.positionHandlerWalker.CurrentHandler.Box as ParagraphLayoutBox;
            if (currentParagraphBox != null)
            {
                // Starts from the current paragraph's first box, so the previous paragraph is
                // looked up before the whole paragraph, not before a continuation box.
                currentParagraphBox = (ParagraphLayoutBox)currentParagraphBox.AssociatedParagraph.FirstLayoutBox;
                ParagraphLayoutBox prevParagraph = DocumentStructureCollection.GetPreviousElementOfSameType(currentParagraphBox) as ParagraphLayoutBox;
                if (prevParagraph != null)
                {
                    // Jumps to the first box of the previous paragraph. Without one, it stays at
                    // the start of the current paragraph.
                    currentParagraphBox = (ParagraphLayoutBox)prevParagraph.AssociatedParagraph.FirstLayoutBox;
                }

                this.positionHandlerWalker.CurrentHandler = currentParagraphBox.GetPositionHandler();
            }

            this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the last position in the previous paragraph.
        /// </summary>
        public void MoveToLastPositionInPreviousParagraph()
        {
            this.CallOnPositionChanging();
            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is ParagraphLayoutBox);

            ParagraphLayoutBox currentParagraphBox = this.positionHandlerWalker.CurrentHandler.Box as ParagraphLayoutBox;
            if (currentParagraphBox != null)
            {
                currentParagraphBox = (ParagraphLayoutBox)currentParagraphBox.AssociatedParagraph.FirstLayoutBox;
                ParagraphLayoutBox prevParagraph = DocumentStructureCollection.GetPreviousElementOfSameType(currentParagraphBox) as ParagraphLayoutBox;
                if (prevParagraph != null)
                {
                    // Takes the last leaf of the box found before the current paragraph. Without a
                    // previous paragraph, it falls back to the current paragraph's first position.
                    this.positionHandlerWalker.CurrentHandler = prevParagraph.GetPositionHandler();
                    this.positionHandlerWalker.MoveToLastLeafPositionHandler();
                }
                else
                {
                    this.positionHandlerWalker.CurrentHandler = currentParagraphBox.GetPositionHandler();
                    this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
                }
            }
            else
            {
                this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            }

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the beginning of the current table cell.
        /// </summary>
        public void MoveToFirstPositionInTableCell()
        {
            this.CallOnPositionChanging();
            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is TableCellLayoutBox);

            TableCellLayoutBox cellBox = this.positionHandlerWalker.CurrentHandler.Box as TableCellLayoutBox;
            if (cellBox != null)
            {
                // Uses the cell's first layout box, so a cell split across pages goes to its true
                // start.
                cellBox = (TableCellLayoutBox)cellBox.AssociatedDocumentElement.FirstLayoutBox;
                this.positionHandlerWalker.CurrentHandler = cellBox.GetPositionHandler();
            }

            this.positionHandlerWalker.MoveToFirstLeafPositionHandler();
            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the end of the current table cell.
        /// </summary>
        public void MoveToLastPositionInTableCell()
        {
            this.CallOnPositionChanging();

            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is TableCellLayoutBox);

            TableCellLayoutBox cellBox = this.positionHandlerWalker.CurrentHandler.Box as TableCellLayoutBox;
            if (cellBox != null)
            {
                // Uses the cell's last box, so a split cell ends in its last part.
                cellBox = this.GetLastCellBox(cellBox);
                this.positionHandlerWalker.CurrentHandler = cellBox.GetPositionHandler();
            }

            this.positionHandlerWalker.MoveToLastLeafPositionHandler();
            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the first position on the next page.
        /// </summary>
        public void MoveToFirstPositionOnNextPage()
        {
            this.CallOnPositionChanging();

            // The document-level handler steps between pages, so one step moves to the first leaf
            // of the next page. On the last page the step fails and the position lands on the
            // document's last leaf.
            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is DocumentLayoutBox);
            this.MoveToNextInternal();

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the first position on the previous page.
        /// </summary>
        public void MoveToLastPositionOnPreviousPage()
        {
            this.CallOnPositionChanging();

            this.positionHandlerWalker.MoveUpUntil((handler) => handler.Box is DocumentLayoutBox);
            // The backward step descends to the last leaf of the previous page. The position is
            // therefore that page's last position, not its first.
            this.MoveToPreviousInternal();

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the start of the specified page.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        public void MoveToPage(int pageNumber)
        {
            this.CallOnPositionChanging();

            // Page numbers are 1-based and clamped. Example: with 3 pages, 5 becomes 4 and then 2
            // (the third page), and 0 becomes -1 and then 0 (the first page).
            pageNumber--;

            pageNumber = Math.Min(pageNumber, this.documentBox.ChildLayoutBoxes.Count - 1);
            pageNumber = Math.Max(pageNumber, 0);
            LayoutBox pageBox = this.documentBox.ChildLayoutBoxes.First;
            for (int i = 0; i < pageNumber; i++)
            {
                pageBox = DocumentStructureCollection.GetNextSibling(pageBox);
            }

            this.positionHandlerWalker.CurrentHandler = pageBox.GetPositionHandler();
            this.positionHandlerWalker.MoveToFirstLeafPositionHandler();

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the first position in the document.
        /// </summary>
        public void MoveToFirstPositionInDocument()
        {
            this.CallOnPositionChanging();
            // Climbs to the root handler, places it on its first child and descends to the first
            // leaf.
            while (this.positionHandlerWalker.CanMoveUp)
            {
                this.positionHandlerWalker.MoveUp();
            }

            this.positionHandlerWalker.CurrentHandler.MoveToFirst();
            this.positionHandlerWalker.MoveToFirstLeafPositionHandler();

            this.CallOnPositionChanged(true);
        }

        /// <summary>
        /// Moves the current position to the last position in the document.
        /// </summary>
        public void MoveToLastPositionInDocument()
        {
            this.CallOnPositionChanging();
            // Same climb as above, ending on the last child and the last leaf.
            while (this.positionHandlerWalker.CanMoveUp)
            {
                this.positionHandlerWalker.MoveUp();
            }

            this.positionHandlerWalker.CurrentHandler.MoveToLast();
            this.positionHandlerWalker.MoveToLastLeafPositionHandler();

            this.CallOnPositionChanged(true);
        }

        internal bool MoveToSkipPositionsRangeEnd()
        {
            Inline currentInline = this.GetCurrentInline();
            // Among skip ranges that contain the current inline, it picks the end with the largest
            // hierarchical index, which is the outermost end when ranges nest. It then moves there
            // through the public MoveToInline, raising events.
            AnnotationRangeEnd rangeEnd = this.DocumentBox.AssociatedDocument.GetContainingAnnotationRanges<AnnotationRangeStart>(currentInline, (annotationStart) => annotationStart.SkipPositionsInRange, false)
                .Select((r) => r.End)
                .OrderByDescending((e) => HierarchicalIndex.GetHierarchicalIndexByBox(e.FirstLayoutBox, 0))
                .FirstOrDefault();

            if (rangeEnd == null)
            {
                return false;
            }

            MoveToInline(rangeEnd);
            return true;
        }

        internal bool MoveToSkipPositionsRangeStart()
        {
            Inline currentInline = this.GetCurrentInline();
            // Takes the first containing skip range start the document returns, and moves to it
            // through the public method, raising events.
            AnnotationRangeStart rangeStart = this.DocumentBox.AssociatedDocument.GetContainingAnnotationRanges<AnnotationRangeStart>(currentInline, annotationStart => annotationStart.SkipPositionsInRange, false).FirstOrDefault();

            if (rangeStart == null)
            {
                return false;
            }

            this.MoveToStartOfDocumentElement(rangeStart);
            return true;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Determines whether the specified object is equal to this instance. 
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// true if the specified <paramref name="obj"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality is delegated to the leaf handlers, so two positions with distinct walkers
            // are equal when their current handlers are equal. An uninitialised position equals
            // only another uninitialised one.
            DocumentPosition other = obj as DocumentPosition;
            if (other == null)
            {
                return false;
            }

            PositionHandler cursor = this.positionHandlerWalker.CurrentHandler;
            PositionHandler otherCursor = other.positionHandlerWalker.CurrentHandler;

            if (cursor != null)
            {
                return cursor.Equals(otherCursor);
            }

            return otherCursor == null;
        }

        /// <summary>
        /// Determines whether two <see cref="DocumentPosition"/> instances point to the same position.
        /// </summary>
        /// <param name="position1">The left operand.</param>
        /// <param name="position2">The right operand.</param>
        /// <returns>
        /// true if both positions are equal; otherwise, false.
        /// </returns>
        public static bool operator ==(DocumentPosition position1, DocumentPosition position2)
        {
            if (object.ReferenceEquals(position1, position2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ((object.ReferenceEquals(position1, null)) ^ object.ReferenceEquals(position2, null))
            {
                return false;
            }

            return position1.Equals(position2);
        }

        /// <summary>
        /// Determines whether two <see cref="DocumentPosition"/> instances point to different positions.
        /// </summary>
        /// <param name="position1">The left operand.</param>
        /// <param name="position2">The right operand.</param>
        /// <returns>
        /// true if the positions are not equal; otherwise, false.
        /// </returns>
        public static bool operator !=(DocumentPosition position1, DocumentPosition position2)
        {
            return !(position1 == position2);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the same handler that Equals compares, and uses 0 for an uninitialised
            // position.
            if (this.CurrentPositionHandler == null)
            {
                return 0;
            }

            return this.CurrentPositionHandler.GetHashCode();
        }

        /// <summary>
        /// Determines whether the first position is located after the second one.
        /// </summary>
        /// <param name="position1">The first position.</param>
        /// <param name="position2">The second position.</param>
        /// <returns></returns>
        public static bool operator >(DocumentPosition position1, DocumentPosition position2)
        {
            // A null left operand is never greater. CompareTo returns 1 for a null right operand,
            // so any position is greater than null.
            if (position1 == null)
            {
                return false;
            }

            return position1.CompareTo(position2) > 0;
        }

        /// <summary>
        /// Determines whether the first position is located before the second one.
        /// </summary>
        /// <param name="position1">The first position.</param>
        /// <param name="position2">The second position.</param>
        /// <returns></returns>
        public static bool operator <(DocumentPosition position1, DocumentPosition position2)
        {
            if (position1 == null)
            {
                return false;
            }

            return position1.CompareTo(position2) < 0;
        }

        /// <summary>
        /// Determines whether the first position is located after or at the same position as the second one.
        /// </summary>
        /// <param name="position1">The first position.</param>
        /// <param name="position2">The second position.</param>
        /// <returns></returns>
        public static bool operator >=(DocumentPosition position1, DocumentPosition position2)
        {
            // Built from == and >, so null >= null is true, while null >= x is false for non-null
            // x.
            return position1 == position2 || position1 > position2;
        }

        /// <summary>
        /// Determines whether the first position is located before or at the same position as the second one.
        /// </summary>
        /// <param name="position1">The first position.</param>
        /// <param name="position2">The second position.</param>
        /// <returns></returns>
        public static bool operator <=(DocumentPosition position1, DocumentPosition position2)
        {
            return position1 == position2 || position1 < position2;
        }
        #endregion

        /// <summary>
        /// Returns a string that represents the current position.
        /// </summary>
        /// <returns>A string that represents the current position.</returns>
        public override string ToString()
        {
            if (this.CurrentPositionHandler != null)
            {
                return this.CurrentPositionHandler.ToString();
            }

            return "Position not initialized";
        }

        #region IComparable

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates 
        /// whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. <br />
        /// The return value has these meanings:  <br />
        /// Value Meaning Less than zero This instance precedes other in the sort order.  <br />
        /// Zero This instance occurs in the same position in the sort order as other. <br />
        /// Greater than zero This instance follows other in the sort order.
        /// </returns>
        public int CompareTo(DocumentPosition other)
        {
            // Null sorts before every position.
            if (other == null)
            {
                return 1;
            }

            LayoutBox thisBox = this.GetCurrentInlineBox();
            LayoutBox otherBox = other.GetCurrentInlineBox();

            // In the same box, the order is the offset difference. Example: offsets 5 and 2 give
            // 3, so this follows other.
            if (thisBox == otherBox)
            {
                return this.GetCurrentPositionInSpan() - other.GetCurrentPositionInSpan();
            }

            // In different boxes, both are indexed at offset 0, so only box order decides and the
            // offsets do not matter.
            HierarchicalIndex thisIndex = HierarchicalIndex.GetHierarchicalIndexByBox(thisBox, 0);
            HierarchicalIndex otherIndex = HierarchicalIndex.GetHierarchicalIndexByBox(otherBox, 0);
            return thisIndex.CompareTo(otherIndex);
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // Everything runs under the lock. disposed is set last, so the nested detach calls,
            // which take the same re-entrant lock, still run.
            this.ExecuteSyncActionIfNotDisposed(() =>
            {
                this.UnsubscribeFromInlineBoxEvents();
                this.DetachPresentationChangedWeakEventHandler();

                this.structureChangingWeakEventHandler = null;
                this.structureChangedWeakEventHandler = null;
                this.presentationChangedWeakEventHandler = null;
                this.disposed = true;
            });

            // Suppressing finalisation outside the lock is enough, because a second Dispose call
            // is a no-op.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Default finalizer
        /// </summary>
        ~DocumentPosition()
        {
            // Detaches from inline box and document events if the position was never disposed.
            this.Dispose();
        }
        #endregion

        /// <summary>
        /// Replaces the owning position's walker directly and uses only the internal moves. The
        /// owner's MoveUp and MoveDown bracket each call with the single pair of notifications.
        /// </summary>
        private class VerticalNavigator
        {
            private readonly DocumentPosition position;

            public VerticalNavigator(DocumentPosition position)
            {
                this.position = position;
            }

            public bool MoveDown()
            {
                // Tries the next line in the same flow first, then a jump into or out of a table.
                // If neither works, the position is left unchanged.
                if (!this.MoveToFirstPositionOfNextLine())
                {
                    if (!this.MoveToBelowTableCellBox())
                    {
                        return false;
                    }
                }

                // Slides along the new line toward the recorded column.
                this.MoveToHorizontalOffsetOfLastCursorLocationUsingMoveToNext();

                return true;
            }

            public bool MoveUp()
            {
                if (!this.MoveToLastPositionOnPreviousLine())
                {
                    if (!this.MoveToAboveTableCellBox())
                    {
                        return false;
                    }
                }

                this.MoveToHorizontalOffsetOfLastCursorLocationUsingMoveToPrevious();

                return true;
            }

            private bool MoveToBelowTableCellBox()
            {
                DocumentPosition copiedPosition = new DocumentPosition(this.position);

                // A table that directly follows the current paragraph is entered at its first
                // layout box.
                DocumentElement nextDocumentElement = this.position.GetCurrentParagraphBox().AssociatedParagraph.NextSibling;

                if (nextDocumentElement != null && nextDocumentElement is Table)
                {
                    this.position.positionHandlerWalker = new PositionHandlerWalker((nextDocumentElement).FirstLayoutBox);
                }
                else
                {
                    TableCellLayoutBox cellBox = this.position.GetCurrentTableCellBox();

                    if (cellBox != null)
                    {
                        TableCell cell = cellBox.AssociatedTableCell;
                        // Example: a cell at grid row 1 with row span 2 targets row 3. If the
                        // table has only 3 rows, 3 is not below the count, so the position leaves
                        // the table through its next sibling.
                        int moveToRowIndex = cell.GridRowIndex + cell.RowSpan;
                        Table parentTable = cellBox.AssociatedTableCell.Row.Table;
                        if (moveToRowIndex < parentTable.Rows.Count)
                        {
                            TableRow cellBellowRow = parentTable.Rows.First(r => r.GridRowIndex == moveToRowIndex);
                            this.position.positionHandlerWalker = new PositionHandlerWalker(cellBellowRow.FirstLayoutBox);
                        }
                        else
                        {
                            this.position.positionHandlerWalker = new PositionHandlerWalker(parentTable.NextSibling.FirstLayoutBox);
                        }
                    }
                    else
                    {
                        // Outside any table with no table below, the walker is restored from the
                        // copy and the move fails.
                        this.position.positionHandlerWalker = new PositionHandlerWalker(copiedPosition.positionHandlerWalker);
                        return false;
                    }
                }

                // Read before descending. When the jump lands on a paragraph, such as the one
                // after a table, no cell needs choosing.
                bool oldHandlerIsParagraphHandler = this.position.CurrentPositionHandler is ParagraphPositionHandler;

                this.position.positionHandlerWalker.MoveToFirstLeafPositionHandler();

                if (!oldHandlerIsParagraphHandler)
                {
                    TableRowLayoutBox rowBox = this.position.GetCurrentTableRowBox();

                    if (rowBox != null)
                    {
                        // Picks the cell of the target row under the recorded column, entering it
                        // at its first position.
                        this.MoveToTableCellOnLastCursorLocation(rowBox.AssociatedTableRow, forward: true);
                    }
                }

                return true;
            }

            private bool MoveToAboveTableCellBox()
            {
                DocumentPosition copiedPosition = new DocumentPosition(this.position);

                DocumentElement previousDocumentElement = this.position.GetCurrentParagraphBox().AssociatedParagraph.PreviousSibling;

                if (previousDocumentElement != null && previousDocumentElement is Table)
                {
                    this.position.positionHandlerWalker = new PositionHandlerWalker((previousDocumentElement).LastLayoutBox);
                }
                else
                {
                    TableCellLayoutBox cellBox = this.position.GetCurrentTableCellBox();

                    if (cellBox != null)
                    {
                        TableCell cell = cellBox.AssociatedTableCell;
                        // Moving up ignores row span: the row directly above the cell's first grid
                        // row is used. Cells spanning into that row are still found by
                        // GetTableCellOnLastCursorLocation.
                        int moveToRowIndex = cell.GridRowIndex - 1;
                        Table parentTable = cellBox.AssociatedTableCell.Row.Table;
                        if (moveToRowIndex >= 0)
                        {
                            TableRow cellUnderRow = parentTable.Rows.First(r => r.GridRowIndex == moveToRowIndex);
                            this.position.positionHandlerWalker = new PositionHandlerWalker(cellUnderRow.LastLayoutBox);
                        }
                        else
                        {
                            this.position.positionHandlerWalker = new PositionHandlerWalker(parentTable.PreviousSibling.LastLayoutBox);
                        }
                    }
                    else
                    {
                        this.position.positionHandlerWalker = new PositionHandlerWalker(copiedPosition.positionHandlerWalker);
                        return false;
                    }
                }

                bool oldHandlerIsParagraphHandler = this.position.CurrentPositionHandler is ParagraphPositionHandler;
                this.position.positionHandlerWalker.MoveToLastLeafPositionHandler();

                if (!oldHandlerIsParagraphHandler)
                {
                    TableRowLayoutBox rowBox = this.position.GetCurrentTableRowBox();

                    // If the last leaf is a cell box itself, for example an empty one, its row is
                    // taken from the cell's parent.
                    if (rowBox == null && this.position.CurrentPositionHandler.Box is TableCellLayoutBox)
                    {
                        rowBox = (TableRowLayoutBox)this.position.CurrentPositionHandler.Box.Parent;
                    }

                    if (rowBox != null)
                    {
                        this.MoveToTableCellOnLastCursorLocation(rowBox.AssociatedTableRow, forward: false);
                    }
                }

                return true;
            }

            private void MoveToTableCellOnLastCursorLocation(TableRow fromTableRow, bool forward)
            {
                TableCell cell = this.GetTableCellOnLastCursorLocation(fromTableRow, forward);

                if (forward)
                {
                    this.position.positionHandlerWalker = new PositionHandlerWalker(cell.FirstLayoutBox);
                    this.position.positionHandlerWalker.MoveToFirstLeafPositionHandler();
                }
                else
                {
                    // Moving up enters the cell at the end of its last non-empty layout box, so an
                    // empty trailing part of a split cell is skipped.
                    TableCellLayoutBox lastCellLayoutBox = cell.GetLastNonEmptyLayoutBox();

                    this.position.positionHandlerWalker = new PositionHandlerWalker(lastCellLayoutBox);
                    this.position.positionHandlerWalker.MoveToLastLeafPositionHandler();
                }
            }

            private TableCell GetTableCellOnLastCursorLocation(TableRow tableRow, bool forward)
            {
                // The candidates are cells from earlier rows that span into this row, plus the
                // row's own cells.
                List<TableCell> cells = tableRow.Table.GetCellsIntersectingWithRow(tableRow);

                foreach (TableCell cell in tableRow.Cells)
                {
                    cells.Add(cell);
                }

                TableCell prevCell = null;
                IEnumerable<TableCell> orderedEnumerable = forward ? cells.OrderBy(tableCell => tableCell.GridColumnIndex) : cells.OrderByDescending(tableCell => tableCell.GridColumnIndex);
                foreach (TableCell cell in orderedEnumerable)
                {
                    RectangleF cellBox = cell.FirstLayoutBox.ControlBoundingRectangle;
                    // The left edge is excluded and the right edge included. Example: for cells
                    // spanning 0–100 and 100–200, X = 100 picks the first cell.
                    if (cellBox.Left < this.position.lastCursorInitLocation.X && this.position.lastCursorInitLocation.X <= cellBox.Right)
                    {
                        return cell;
                    }

                    prevCell = cell;
                }

                // If no cell covers X, the last one examined is used: the rightmost when moving
                // forward, the leftmost when moving back.
                return prevCell;
            }

            private void MoveToHorizontalOffsetOfLastCursorLocationUsingMoveToNext()
            {
                ParagraphLineInfo initialLineInfo = this.position.GetCurrentInlineBox().LineInfo;
                float prevDistance = float.MaxValue;
                bool hasMoved = false;
                while (true)
                {
                    // Greedy: stepping continues while the distance to the target column shrinks
                    // and the position stays on the starting line. Example: for a target X of 50
                    // and stops at 10, 30, 48 and 60, the step to 60 makes the distance grow from
                    // 2 to 10, so the position steps back to 48.
                    float currDistance = Math.Abs(this.position.Location.X - this.position.lastCursorInitLocation.X);
                    if (currDistance < prevDistance && initialLineInfo == this.position.GetCurrentInlineBox().LineInfo)
                    {
                        prevDistance = currDistance;
                    }
                    else
                    {
                        // The first check always improves on float.MaxValue. A break therefore
                        // always follows a real step that landed worse or on another line, and
                        // that step is undone.
                        if (!hasMoved)
                        {
                            break;
                        }
                        else
                        {
                            // Move back
                            this.position.MoveToPreviousInternal();
                            break;
                        }
                    }

                    hasMoved = this.position.MoveToNextInternal();
                    if (!hasMoved)
                    {
                        break;
                    }
                }
            }

            private void MoveToHorizontalOffsetOfLastCursorLocationUsingMoveToPrevious()
            {
                ParagraphLineInfo initialLineInfo = this.position.GetCurrentInlineBox().LineInfo;
                float prevDistance = float.MaxValue;
                bool hasMoved = false;
                while (true)
                {
                    // Mirror of the forward slide: it steps back while the distance shrinks and
                    // undoes the last step forward.
                    float currDistance = Math.Abs(this.position.Location.X - this.position.lastCursorInitLocation.X);
                    if (currDistance < prevDistance && initialLineInfo == this.position.GetCurrentInlineBox().LineInfo)
                    {
                        prevDistance = currDistance;
                    }
                    else
                    {
                        if (!hasMoved)
                        {
                            break;
                        }
                        else
                        {
                            // Move back
                            this.position.MoveToNextInternal();
                            break;
                        }
                    }

                    hasMoved = this.position.MoveToPreviousInternal();
                    if (!hasMoved)
                    {
                        break;
                    }
                }
            }

            private bool MoveToFirstPositionOfNextLine()
            {
                DocumentPosition positionOfNextLine = this.GetFirstPositionOnNextLine();

                if (positionOfNextLine != null)
                {
                    // Takes a copy of the probe's walker, so the probe can be discarded.
                    this.position.positionHandlerWalker = new PositionHandlerWalker(positionOfNextLine.positionHandlerWalker);

                    return true;
                }

                return false;
            }

            private bool MoveToLastPositionOnPreviousLine()
            {
                DocumentPosition positionOnPreviousLine = this.GetLastPositionOnPreviousLine();

                if (positionOnPreviousLine != null)
                {
                    // Same as for the next line: the probe's walker is copied into the position.
                    this.position.positionHandlerWalker = new PositionHandlerWalker(positionOnPreviousLine.positionHandlerWalker);

                    return true;
                }

                return false;
            }

            private DocumentPosition GetLastPositionOnPreviousLine()
            {
                DocumentPosition copiedPosition = new DocumentPosition(this.position);
                bool moveResult = true;

                InlineLayoutBox currentLayoutBox = copiedPosition.GetCurrentInlineBox();
                InlineLayoutBox newLayoutBox = currentLayoutBox;

                var currentCell = copiedPosition.GetCurrentTableCellBox();
                int currentLevel = copiedPosition.CurrentPositionHandler.Box.TreeLevel;
                // Steps back on a copy until the line changes. The first position reached on the
                // new line is the last position of the previous line.
                while (moveResult && newLayoutBox.LineInfo == currentLayoutBox.LineInfo)
                {
                    moveResult = copiedPosition.MoveToPreviousInternal();
                    newLayoutBox = copiedPosition.GetCurrentInlineBox();
                }

                int newLevel = copiedPosition.CurrentPositionHandler.Box.TreeLevel;
                // Landing deeper in the tree, such as inside a nested table, is rejected, so the
                // table code handles it.
                if (newLevel > currentLevel)
                {
                    return null;
                }

                var newCell = copiedPosition.GetCurrentTableCellBox();
                // A different cell at the same depth is a neighbouring cell, not the line above,
                // so it is rejected too.
                if (currentCell != null && newCell != null && currentCell.AssociatedTableCell != newCell.AssociatedTableCell && currentCell.TreeLevel == newCell.TreeLevel)
                {
                    return null;
                }

                // Still on the same line means the document start was reached.
                if (newLayoutBox == null || newLayoutBox.LineInfo == currentLayoutBox.LineInfo)
                {
                    return null;
                }

                return copiedPosition;
            }

            private DocumentPosition GetFirstPositionOnNextLine()
            {
                DocumentPosition copiedPosition = new DocumentPosition(this.position);
                bool moveResult = true;

                InlineLayoutBox currentLayoutBox = copiedPosition.GetCurrentInlineBox();
                InlineLayoutBox newLayoutBox = currentLayoutBox;

                var currentCell = copiedPosition.GetCurrentTableCellBox();
                int currentLevel = copiedPosition.CurrentPositionHandler.Box.TreeLevel;
                // Forward mirror: it stops on the first position of the next line, with the same
                // rejections for deeper levels and neighbouring cells.
                while (moveResult && newLayoutBox.LineInfo == currentLayoutBox.LineInfo)
                {
                    moveResult = copiedPosition.MoveToNextInternal();
                    newLayoutBox = copiedPosition.GetCurrentInlineBox();
                }

                int newLevel = copiedPosition.CurrentPositionHandler.Box.TreeLevel;
                if (newLevel > currentLevel)
                {
                    return null;
                }

                var newCell = copiedPosition.GetCurrentTableCellBox();

                if (currentCell != null && newCell != null && currentCell.AssociatedTableCell != newCell.AssociatedTableCell && currentCell.TreeLevel == newCell.TreeLevel)
                {
                    return null;
                }

                if (newLayoutBox == null || newLayoutBox.LineInfo == currentLayoutBox.LineInfo)
                {
                    return null;
                }

                return copiedPosition;
            }
        }

        internal static class Validator
        {
            public static void EnsureValidPosition(DocumentPosition position, Func<bool> isMoveForwardFunc)
            {
                // Positions on a document whose boxes are not yet created from content are not
                // corrected.
                if (position.DocumentBox == null || !position.DocumentBox.AreLayoutBoxesCreatedFromContent)
                {
                    // Ignore when document is not initialized yet.
                    return;
                }

                if (IsValidPosition(position))
                {
                    return;
                }

                // Intermediate moves are held in the suspended counter. The finally block resumes
                // with false even if a move throws.
                position.SuspendChangeEvents();

                try
                {
                    if (position.movedToPoint)
                    {
                        // Searches both ways: first is the nearest valid position backward and
                        // last the nearest forward.
                        DocumentPosition first = FindFirstValidPosition(position, false);
                        DocumentPosition last = FindFirstValidPosition(position, true);

                        // Arguments are passed as (after, before). Example: at X 100, a backward
                        // candidate at 90 and a forward one at 110 are both 10 away, and the tie
                        // goes to the backward one.
                        DocumentPosition result = GetClosestPosition(position, last, first);

                        if (result != null)
                        {
                            position.MoveToPosition(result);
                        }

                        position.movedToPoint = false;
                    }
                    else
                    {
                        var inPreviousMove = false;
                        // The direction is asked once, which consumes the snapshot taken before
                        // the move.
                        var goForward = isMoveForwardFunc();

                        while (!IsValidPosition(position))
                        {
                            // Inside a skip range, it jumps past the range end and one more step
                            // forward, or to the range start when going back, and then re-checks.
                            if (IsPositionInSkipPositionRange(position))
                            {
                                if (goForward)
                                {
                                    position.MoveToSkipPositionsRangeEnd();
                                    position.MoveToNext();
                                }
                                else
                                {
                                    position.MoveToSkipPositionsRangeStart();
                                }

                                continue;
                            }

                            if (goForward)
                            {
                                // On reaching one end, the direction flips. inPreviousMove records
                                // the flip, so a second failure at the other end stops the loop
                                // instead of cycling forever.
                                if (!position.MoveToNext())
                                {
                                    goForward = false;
                                    if (inPreviousMove)
                                    {
                                        break;
                                    }

                                    inPreviousMove = true;
                                }
                            }
                            else
                            {
                                if (!position.MoveToPrevious())
                                {
                                    goForward = true;
                                    if (inPreviousMove)
                                    {
                                        break;
                                    }

                                    inPreviousMove = true;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    position.ResumeChangeEvents(false);
                }
            }

            /// <summary>
            /// Prefers whichever candidate exists. When both exist, the one nearer on screen wins,
            /// with ties going to the backward candidate.
            /// </summary>
            private static DocumentPosition GetClosestPosition(DocumentPosition fromPosition, DocumentPosition firstValidPositionAfter, DocumentPosition firstValidPositionBefore)
            {
                if (firstValidPositionBefore == null && firstValidPositionAfter == null)
                {
                    return null;
                }

                if (firstValidPositionAfter == null && firstValidPositionBefore != null)
                {
                    return firstValidPositionBefore;
                }

                if (firstValidPositionAfter != null && firstValidPositionBefore == null)
                {
                    return firstValidPositionAfter;
                }

                double distance1 = GetDistance(fromPosition.Location, firstValidPositionAfter.Location);
                double distance2 = GetDistance(fromPosition.Location, firstValidPositionBefore.Location);

                if (distance2 <= distance1)
                {
                    return firstValidPositionBefore;
                }

                return firstValidPositionAfter;
            }

            private static double GetDistance(PointF p1, PointF p2)
            {
                // Euclidean distance, e.g. (0,0) to (3,4) gives 5.
                return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
            }

            private static DocumentPosition FindFirstValidPosition(DocumentPosition position, bool searchForward)
            {
                // Searches on a copy and returns null when a document edge is reached before any
                // valid position.
                DocumentPosition result = new DocumentPosition(position);

                while (!(IsValidPosition(result)))
                {
                    if (IsPositionInSkipPositionRange(result))
                    {
                        // Skip ranges are crossed as a whole, in the same way as in
                        // EnsureValidPosition.
                        if (searchForward)
                        {
                            result.MoveToSkipPositionsRangeEnd();
                            result.MoveToNext();
                        }
                        else
                        {
                            result.MoveToSkipPositionsRangeStart();
                        }

                        continue;
                    }

                    if (searchForward)
                    {
                        if (!result.MoveToNext())
                        {
                            return null;
                        }
                    }
                    else
                    {
                        if (!result.MoveToPrevious())
                        {
                            return null;
                        }
                    }
                }

                return result;
            }
        }
    }
}
