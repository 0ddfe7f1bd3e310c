/*
 * Draws red wavy underlines under misspelled words in the visible part of the document. Update
 * requests are coalesced by a 50 ms DelayedExecution. Each run removes the old marks, resets the
 * results of words that have an unchecked box, and redraws the boxes already known to be wrong. It
 * then schedules a proofing pass over the range from the first to the last visible box. The pass
 * runs after 300 ms, a follow-up 10 ms later builds underlines into finalUIElements, and a last 0
 * ms step adds them to the layer and clears curretlyExecuting. The underlineRectangles buffer is
 * shared: AddNextBlock fills it and FlushRectangles empties it, so boxes must be flushed at every
 * line or subscript change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.Utils;
using BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    /// <summary>
    /// Takes care for painting the proofing error marks.
    /// </summary>
    public class ProofingErrorsDecorationUILayer : DecorationUILayerBase
    {
        /// <summary>
        /// Default cap handed to DocumentProofingManager.MaximumIncorrectWordsNumber through the
        /// virtual property, so a derived layer can change it.
        /// </summary>
        private const int DefaultMaximumIncorrectWordsNumber = 256;
        /// <summary>
        /// Boxes of the underline run being built; always empty again after FlushRectangles.
        /// </summary>
        private readonly List<SpanLayoutBox> underlineRectangles;
        /// <summary>
        /// Underlines built by the proofing follow-up through FlushRectangles(false); they reach
        /// the layer only in the final step, and the list is cleared at the start of each
        /// follow-up.
        /// </summary>
        private readonly List<UIElement> finalUIElements = new List<UIElement>();

        /// <summary>
        /// Offset and viewport of the last started pass, compared with a new request to detect
        /// scrolling or resizing while a pass is running.
        /// </summary>
        private PointF lastViewOffset;
        private RectangleF lastViewPort;
        /// <summary>
        /// Non-null from the start of a proofing pass until its final step sets it back to null;
        /// while set, new requests either halt the pass or are dropped.
        /// </summary>
        private DelayedExecution curretlyExecuting;
        /// <summary>
        /// Set by the PresentationChanged handler and by ForceUpdateUIViewPort, reset when a new
        /// pass starts; when true, a new request restarts the running pass instead of being
        /// dropped.
        /// </summary>
        private bool documentChanged;
        private IDocumentEditorPresenterContainer editor;
        private UILayerUpdateContext currentUpdateContext;
        private RadDocument currentDocument;
        /// <summary>
        /// Time of the first request that arrived while a pass was running; once more than one
        /// second has passed, the next pass runs synchronously. The follow-up resets it to null.
        /// </summary>
        private DateTime? firstRefreshRequest = null;
        /// <summary>
        /// Created on the first update and reused, so rapid calls restart the same 50 ms delay.
        /// </summary>
        private DelayedExecution updateDelayedAction;
        /// <summary>
        /// Latest context passed in; the delayed action reads this field when it fires, so only the
        /// last of several quick requests is used.
        /// </summary>
        private UILayerUpdateContext cachedContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProofingErrorsDecorationUILayer" /> class.
        /// </summary>
        public ProofingErrorsDecorationUILayer()
        {
            this.underlineRectangles = new List<SpanLayoutBox>();
        }

        /// <summary>
        /// Gets Name of layer.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get
            {
                return DefaultUILayers.ProofingErrorsDecoration;
            }
        }

        /// <summary>
        /// Gets the maximum incorrect words number, 
        /// proofing errors will be detected on.
        /// </summary>
        protected virtual int MaximumIncorrectWordsNumber
        {
            get
            {
                return DefaultMaximumIncorrectWordsNumber;
            }
        }

        /// <summary>
        /// Removes the Children of the Layer UIElement.
        /// </summary>
        public override void ClearChildren()
        {
            base.ClearChildren();
            // Unsubscribing keeps a cleared layer from reacting to changes in a document it no
            // longer shows.
            if (this.currentDocument != null)
            {
                this.currentDocument.PresentationChanged -= this.currentDocument_PresentationChanged;
            }
        }

        /// <summary>
        /// Marks the document as changed so that a running pass is halted and restarted; if no
        /// update has happened yet, only the flag is set.
        /// </summary>
        internal void ForceUpdateUIViewPort()
        {
            this.documentChanged = true;
            if (this.currentUpdateContext != null)
            {
                this.UpdateViewPort(this.currentUpdateContext);
            }
        }

        /// <summary>
        /// Underline thickness grows with the font: 16 gives 1, 32 gives 2.
        /// </summary>
        private static double GetUnderlineHeightByFontSize(double fontSize)
        {
            return fontSize / 16.0;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        protected override void Clear()
        {
        }

        /// <summary>
        /// Updates the UI of the Layer based on the text box layout boxes. <see cref="UILayerUpdateContext" />.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            // The lambda is built on every call, but only the one from the first call is stored in
            // updateDelayedAction; it reads fields, not locals, so it still sees the newest
            // context.
            Action action = () =>
                {
                    if (this.cachedContext == null || this.cachedContext.Presenter == null || this.cachedContext.Presenter.Owner == null)
                    {
                        // Spell checking has been disabled, there is no meaning to update further.
                        return;
                    }

                    this.currentUpdateContext = this.cachedContext;
                    this.currentDocument = this.Document;
                    this.editor = this.cachedContext.Presenter.Owner;

                    // Spell checking off or no document: old marks are removed and nothing is
                    // redrawn.
                    if (!editor.IsSpellCheckingEnabled || this.currentDocument == null)
                    {
                        base.Clear();
                        return;
                    }

                    // Old marks are removed, and boxes with a known result are redrawn at once, so
                    // existing errors stay visible while the new pass runs.
                    base.Clear();

                    // Copied into a list because the count, the indexed lookups and both passes
                    // below need a stable collection.
                    IList<SpanLayoutBox> visibleBoxes = new List<SpanLayoutBox>(this.cachedContext.GetVisibleTextLayoutBoxes());
                    if (visibleBoxes.Count == 0)
                    {
                        return;
                    }

                    // Must run before the redraw. Otherwise a word with one freshly edited box
                    // would keep a stale mark on its other boxes.
                    this.InvalidateAllBoxesOfPartiallyChangedWords(visibleBoxes);

                    this.UpdateUiWithMarkedSpellingErrors(visibleBoxes);

                    // The proofing pass covers only the visible range and adds the new results
                    // later through the DelayedExecution chain.
                    this.MarkBoxesWithSpellingErrorsAsynch(this.currentUpdateContext.ViewOffset, this.currentUpdateContext.ViewPort, visibleBoxes);
                };

            if (this.updateDelayedAction == null)
            {
                this.updateDelayedAction = new DelayedExecution(action, 50);
            }

            this.cachedContext = context;
            this.updateDelayedAction.Execute();
        }

        /// <summary>
        /// A box without a spell-check result belongs to an edited word. Every box from the first
        /// to the last box of that word is reset to null, so the whole word is checked again.
        /// Example: "hel" marked false and a new "lo" with null both end up null.
        /// </summary>
        private void InvalidateAllBoxesOfPartiallyChangedWords(IList<SpanLayoutBox> visibleBoxes)
        {
            // Seeds are collected first, so boxes reset by one word are not treated as new seeds
            // themselves.
            var boxesWithEmptyResult = new List<SpanLayoutBox>();
            foreach (var box in visibleBoxes)
            {
                if (!box.SpellCheckResult.HasValue)
                {
                    boxesWithEmptyResult.Add(box);
                }
            }

            foreach (var box in boxesWithEmptyResult)
            {
                if (!box.IsRemoved && !box.IsClone) // If not we won't be able to extract document element properties
                {
                    // Both positions start at the same box; one is moved back to the start of the
                    // word and the other forward to its end.
                    var pos1 = new DocumentPosition(this.currentDocument);
                    pos1.MoveToInline(box, 0);

                    var pos2 = new DocumentPosition(this.currentDocument);
                    pos2.MoveToInline(box, 0);

                    DocumentTextMap.MoveToFirstBoxInWord(pos1);
                    DocumentTextMap.MoveToLastBoxInWord(pos2);

                    Action<DocumentPosition> resetSpellCheckingResult = (DocumentPosition pos) =>
                    {
                        var box2 = pos.GetCurrentInlineBox() as SpanLayoutBox;
                        if (box2 != null)
                        {
                            box2.SpellCheckResult = default(bool?);
                        }
                    };

                    // Walks inline by inline; the loop stops on the last box, so that box is reset
                    // after the loop.
                    while (pos1.GetCurrentInlineBox() != pos2.GetCurrentInlineBox())
                    {
                        resetSpellCheckingResult(pos1);
                        pos1.MoveToNextInline();
                    }
                    resetSpellCheckingResult(pos1);
                }
            }
        }

        /// <summary>
        /// Groups visible boxes whose result is false into underline runs. A run is flushed at each
        /// line change, at a switch between subscript and other text, at each formatting symbol,
        /// and at the end. Boxes outside the viewport are skipped.
        /// </summary>
        private void UpdateUiWithMarkedSpellingErrors(IList<SpanLayoutBox> visibleBoxes)
        {
            ParagraphLineInfo lineInfo = null;
            bool? lastIsSubscript = null;
            foreach (SpanLayoutBox spanBox in visibleBoxes)
            {
                if (spanBox.ControlBoundingRectangle.IntersectsWith(this.currentUpdateContext.ViewPort))
                {
                    bool currentIsSubscript = spanBox.AssociatedSpan.BaselineAlignment == BaselineAlignment.Subscript;

                    // The first visible box only sets the starting state, so it never causes an
                    // empty flush decision.
                    if (lastIsSubscript == null)
                    {
                        lastIsSubscript = currentIsSubscript;
                    }

                    // If there is line change, the rectangle must be flushed because it can't be expanded to the next line.
                    // The next check is to prevent subscript to be appended to non subscript boxes and the opposite.
                    // The next check isformatting symbol is to prevent paragraph mark in the middle of the paragraph to be included
                    if (lineInfo != spanBox.LineInfo || lastIsSubscript.Value != currentIsSubscript || spanBox.IsFormattingSymbol)
                    {
                        this.FlushRectangles();
                        lineInfo = spanBox.LineInfo;
                        lastIsSubscript = currentIsSubscript;
                    }

                    // Formatting symbols end a run but are never underlined themselves.
                    if (!spanBox.IsFormattingSymbol)
                    {
                        var spellCheckResult = spanBox.SpellCheckResult;
                        if (spellCheckResult == false && spellCheckResult != null)
                        {
                            this.AddNextBlock(spanBox);
                        }
                    }
                }
            }

            this.FlushRectangles();
        }

        /// <summary>
        /// Starts a proofing pass for the range between the first and last visible boxes, or
        /// decides to drop or restart it when another pass is still running. The results are drawn
        /// later by the uiFlashback step, not by this method.
        /// </summary>
        private void MarkBoxesWithSpellingErrorsAsynch(PointF viewOffset, RectangleF viewPort, IList<SpanLayoutBox> visibleLayoutBoxes)
        {
            if (this.currentDocument == null)
            {
                // We cannot highlight spelling errors
                return;
            }

            // These are captured by the highlight lambda and carry over from one incorrect word to
            // the next, but they only decide when to flush.
            ParagraphLineInfo lineInfo = null;
            bool? lastIsSubscript = null;

            // A new manager for each pass, limited to the incorrect-word cap.
            DocumentProofingManager proofingManager = new DocumentProofingManager(this.currentDocument, this.editor.SpellChecker, this.editor.IgnoredWords)
            {
                MaximumIncorrectWordsNumber = this.MaximumIncorrectWordsNumber
            };

            // The start is the first box that is not a clone; if every visible box is a clone, no
            // pass starts.
            InlineLayoutBox inlineOnStart = FindFirstVisibleInlineBox(visibleLayoutBoxes);
            if (inlineOnStart == null)
            {
                return;
            }

            DocumentPosition startPosition = new DocumentPosition(this.currentDocument);
            startPosition.MoveToInline(inlineOnStart, 0);

            // The end box is taken as is, without skipping clones.
            InlineLayoutBox inlineOnEnd = FindLastVisibleInlineBox(visibleLayoutBoxes);
            DocumentPosition endPosition = new DocumentPosition(this.currentDocument);
            endPosition.MoveToInline(inlineOnEnd, 0);

            bool executeAsynch = true;

            this.DebugWriteLine("Proofing: MarkBoxesWithSpellingErrorsAsynch");

            // A pass is still pending or running.
            if (this.curretlyExecuting != null) // Find if we are in the middle of a check.
            {
                if (this.firstRefreshRequest == null)
                {
                    this.firstRefreshRequest = DateTime.Now;
                    this.DebugWriteLine("Proofing: Update - First Refresh Request.");
                }
                else if ((DateTime.Now - this.firstRefreshRequest).Value > new TimeSpan(TimeSpan.TicksPerSecond))
                {
                    // We do not want to execute for longer than 1 second asynchroniously.
                    executeAsynch = false;
                    this.DebugWriteLine("Proofing: executeAsynch = false");
                }

                // If the document, viewport or offset changed, the running pass is halted and
                // restarted below. Otherwise this request is dropped and the running pass paints
                // its results.
                if (this.documentChanged || this.lastViewPort != viewPort || this.lastViewOffset != viewOffset) 
                {
                    // Something changed, update in bad time. Halt current update and start again.
                    this.DebugWriteLine("Proofing: Update - execution halted.");
                    this.curretlyExecuting.Halt();
                }
                else
                {
                    // Drop current execution action, wait until current execution is completed.
                    this.DebugWriteLine("Proofing: Update - execution continued.");
                    return;
                }
            }

            // Records what this pass covers, for the comparison above in the next request.
            this.lastViewOffset = viewOffset;
            this.lastViewPort = viewPort;
            this.documentChanged = false;

            // Removing before adding keeps exactly one subscription, even when a halted pass never
            // reached its own unsubscribe.
            this.currentDocument.PresentationChanged -= this.currentDocument_PresentationChanged;
            this.currentDocument.PresentationChanged += this.currentDocument_PresentationChanged;

            // The caller's culture is captured here and applied when the action runs off the
            // presenter's thread, so checking there uses the same culture as the UI thread.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

            Action proofingAction = () =>
            {
                if (!((DependencyObject)this.currentUpdateContext.Presenter).CheckAccess())
                {
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }

                // An edit during the 300 ms delay may have removed the start or end box; the check
                // is then skipped.
                if (startPosition.CurrentPositionHandler.Box.IsRemoved || endPosition.CurrentPositionHandler.Box.IsRemoved)
                {
                    return;
                }

                proofingManager.UpdateIncorrectWordsList(startPosition, endPosition);
            };

            // Dictionaries are loaded before the pass is scheduled rather than inside the proofing
            // action.
            DocumentSpellChecker spellChecker = this.editor.SpellChecker as DocumentSpellChecker;

            if (spellChecker != null)
            {
                spellChecker.EnsureDictionariesAreLoaded();
            }

            // Runs the check after 300 ms, asynchronously unless the one-second limit forced
            // synchronous execution; the editor's dispatcher is passed in.
            this.curretlyExecuting = new DelayedExecution(proofingAction, 300, executeAsynch, ((UIElement)this.editor).Dispatcher);
            this.DebugWriteLine("Proofing: BEGIN Update");

            // Runs 10 ms after the proofing action and turns the incorrect words into underline
            // elements in finalUIElements.
            Action uiFlashback = () =>
                {
                    this.firstRefreshRequest = null;
                    this.finalUIElements.Clear();
                    if (this.curretlyExecuting == null)
                    {
                        return;
                    }

                    this.DebugWriteLine("Proofing: Get Incorrect Words List");
                    IList<WordInfo> incorrectWords = proofingManager.GetIncorrectWordList();
                    // Read before highlighting so the final step can be chained after whatever
                    // follows this action.
                    DelayedExecution nextActionToDo = this.curretlyExecuting.NextAction;

                    if (incorrectWords.Count == 0)
                    {
                        return;
                    }

                    Action executeSpanBoxAppendingAction = null;
                    // The highlight lambda is built once and called right away on each pass of the
                    // loop; it reads incorrectWords[i] when called, so each call handles the
                    // current word.
                    for (int i = 0; i < incorrectWords.Count; i++)
                    {
                        if (incorrectWords[i].WordPosition != null)
                        {
                            if (executeSpanBoxAppendingAction == null)
                            {
                                executeSpanBoxAppendingAction = () =>
                                {
                                    WordInfo info = incorrectWords[i];
                                    foreach (SpanLayoutBox spanBox in GetSpanBoxesBetween(info.WordPosition.StartPosition, info.WordPosition.EndPosition))
                                    {
                                        // Only visible parts of a word are marked; a word partly
                                        // scrolled out gets a shorter underline.
                                        if (spanBox.ControlBoundingRectangle.IntersectsWith(this.currentUpdateContext.ViewPort)
                                          && !spanBox.IsFormattingSymbol) // don't highlight the paragraph mark
                                        {
                                            this.DebugWriteLine("Marking SpanBox: '" + spanBox.Text + "'");
                                            var currentIsSubscript = spanBox.AssociatedSpan.BaselineAlignment == BaselineAlignment.Subscript;

                                            if (lastIsSubscript == null)
                                            {
                                                lastIsSubscript = currentIsSubscript;
                                            }

                                            // A word that wraps onto another visual line, or mixes
                                            // subscript with normal boxes, is split into several
                                            // underlines.
                                            if (lineInfo != spanBox.LineInfo || lastIsSubscript.Value != currentIsSubscript)
                                            {
                                                // Don't append if we are on another visual line
                                                // don't append if we have subscript and base boxes
                                                this.FlushRectangles(false);
                                                lineInfo = spanBox.LineInfo;
                                                lastIsSubscript = currentIsSubscript;
                                            }

                                            this.AddNextBlock(spanBox);
                                        }
                                    }

                                    // Flushing after every word gives each word its own underline;
                                    // passing false routes the elements to finalUIElements.
                                    this.FlushRectangles(false);
                                    this.DebugWriteLine("Proofing: Highlighted next error - " + info.WordPosition.StartPosition.GetCurrentSpanBox().Text);
                                };
                            }

                            Action highlightAction = executeSpanBoxAppendingAction;
                            highlightAction();
                        }
                    }

                    // Final step with no delay: adds the collected underlines, marks the pass
                    // finished and unsubscribes from document changes.
                    nextActionToDo.NextAction = new DelayedExecution(() =>
                    {
                        this.CopyFinalElementsToDecoration();
                        this.DebugWriteLine("END Update");

                        this.curretlyExecuting = null;

                        this.currentDocument.PresentationChanged -= this.currentDocument_PresentationChanged;
                    }, 0);
                };
                
            // The follow-up is attached before Execute so it runs after the proofing action.
            this.curretlyExecuting.NextAction = new DelayedExecution(uiFlashback, 10);
            this.curretlyExecuting.Execute(executeAsynch);
            executeAsynch = true;
        }        

        /// <summary>
        /// Only raises the flag; the next request compares it and restarts the pass.
        /// </summary>
        private void currentDocument_PresentationChanged(object sender, EventArgs e)
        {
            this.DebugWriteLine("Proofing: Document changed during update.");
            this.documentChanged = true;
        }

        /// <summary>
        /// Yields the span box at pos1, each span box reached by stepping inline by inline, and the
        /// span box at pos2. Inlines that are not span boxes give null and are skipped. If both
        /// positions share a box, it is yielded once. If stepping ends before pos2, the end box is
        /// still yielded.
        /// </summary>
        private static IEnumerable<SpanLayoutBox> GetSpanBoxesBetween(DocumentPosition pos1, DocumentPosition pos2)
        {
            SpanLayoutBox lastAdded = pos1.GetCurrentSpanBox();
            SpanLayoutBox last = pos2.GetCurrentSpanBox();
            if (lastAdded == last)
            {
                if (lastAdded != null)
                {
                    yield return lastAdded;
                }

                yield break;
            }

            DocumentPosition position = new DocumentPosition(pos1);

            while (lastAdded != last)
            {
                if (lastAdded != null)
                {
                    yield return lastAdded;
                }

                if (!position.MoveToNextInline())
                {
                    break;
                }

                lastAdded = position.GetCurrentSpanBox();
            }

            if (last != null)
            {
                yield return last;
            }
        }

        /// <summary>
        /// Walks back from the end until it finds a non-null element; in practice that is the last
        /// element. Returns null for an empty list. Clones are not skipped here.
        /// </summary>
        private static InlineLayoutBox FindLastVisibleInlineBox(IList<SpanLayoutBox> layoutBoxes)
        {
            int i = layoutBoxes.Count - 1;
            InlineLayoutBox inline = null;
            for (; inline == null && i >= 0; inline = layoutBoxes[i], i--)
            {
            }

            return inline;
        }

        /// <summary>
        /// Clones are skipped so the start position is placed on a box that is not a clone; returns
        /// null if there is none.
        /// </summary>
        private static InlineLayoutBox FindFirstVisibleInlineBox(IList<SpanLayoutBox> layoutBoxes)
        {
            return layoutBoxes.FirstOrDefault(b => !b.IsClone);
        }

        private void AddNextBlock(SpanLayoutBox spanBox)
        {
            this.underlineRectangles.Add(spanBox);
        }

        private void FlushRectangles()
        {
            this.FlushRectangles(true);
        }

        /// <summary>
        /// Turns the buffered boxes into wave rectangles. Each run of boxes with the same direction
        /// becomes one rectangle, and a direction change emits the current one and starts a new
        /// one. Left-to-right runs grow their right edge; right-to-left runs keep the first box's
        /// right edge and move X left. True adds the waves to the layer at once; false collects
        /// them in finalUIElements.
        /// </summary>
        private void FlushRectangles(bool addToChildren)
        {
            if (this.underlineRectangles.Count == 0)
            {
                return;
            }

            float lineHeight = 0;

            // All waves in one flush share the thickest value: sizes 12 and 24 give 0.75 and 1.5,
            // so 1.5 is used.
            foreach (var rect in this.underlineRectangles) // Find maximum height
            {
                Span content = rect.AssociatedSpan;
                lineHeight = (float)Math.Max(lineHeight, GetUnderlineHeightByFontSize(content.CalculateFinalFontSize()));
            }

            // Alpha 200 of 255 makes the red partly transparent.
            Color foreColor = Colors.Red; // We use Red in a default Layout.
            foreColor.A = 200;
            IUnderlineUIDecorationProvider decorationProvider = new WaveDecoration();

            // Produce one specific wave per set of boxes in the same line
            RectangleF rectangle = RectangleF.Empty;
            // Right edge of the first right-to-left box in the current rectangle; it anchors the
            // width as boxes to its left are added.
            float baselineRightEdge = 0;
            bool? lastWasRtl = null;

            foreach (var spanBox in this.underlineRectangles)
            {
                if (lastWasRtl == null)
                {
                    lastWasRtl = spanBox.IsRtl;
                }

                if (spanBox.IsRtl == lastWasRtl)
                {
                    RectangleF existingRect = spanBox.ControlBoundingRectangle;
                    // If they are on the same line.
                    if (rectangle == RectangleF.Empty)
                    {
                        if (spanBox.IsRtl)
                        {
                            baselineRightEdge = existingRect.Right;
                        }

                        rectangle = spanBox.ControlBoundingRectangle; // we need specific width and height.
                        // The rectangle starts at the box's baseline, so the wave sits under the
                        // glyphs.
                        rectangle.Y = existingRect.Top + spanBox.BaselineOffset; // We need height
                        rectangle.Height = lineHeight;
                    }
                    else if (!spanBox.IsRtl)
                    {
                        // Left-to-right example: boxes at X=10, W=20 and X=30, W=15 give X=10,
                        // W=35.
                        rectangle.Width = existingRect.X + existingRect.Width - rectangle.X;
                    }
                    else
                    {
                        rectangle.X = existingRect.X;
                        // Right-to-left example: the first box at X=50, W=20 sets the edge to 70;
                        // the next box at X=30 gives X=30, W=40.
                        rectangle.Width = baselineRightEdge - existingRect.X;
                    }
                }
                else
                {
                    if (rectangle != RectangleF.Empty) // Flush
                    {
                        UIElement uiElement = decorationProvider.CreateDecorationUI(rectangle, foreColor);
                        if (addToChildren)
                        {
                            this.AddDecorationElement(uiElement);
                        }
                        else
                        {
                            this.finalUIElements.Add(uiElement);
                        }
                    }

                    rectangle = RectangleF.Empty;
                    RectangleF existingRect = spanBox.ControlBoundingRectangle;
                    if (spanBox.IsRtl)
                    {
                        baselineRightEdge = existingRect.Right;
                    }

                    rectangle = spanBox.ControlBoundingRectangle; // we need specific width and height.
                    rectangle.Y = existingRect.Top + spanBox.BaselineOffset; // We need height
                    rectangle.Height = lineHeight;
                }

                lastWasRtl = spanBox.IsRtl;
            }

            // Emits the last rectangle, which the loop never flushes itself.
            if (rectangle != RectangleF.Empty) // Flush
            {
                UIElement uiElement = decorationProvider.CreateDecorationUI(rectangle, foreColor);
                if (addToChildren)
                {
                    this.AddDecorationElement(uiElement);
                }
                else
                {
                    this.finalUIElements.Add(uiElement);
                }
            }

            // Emptied so the next run starts fresh.
            this.underlineRectangles.Clear();
        }

        /// <summary>
        /// Copies the final elements from the temporary list to decoration.
        /// </summary>
        private void CopyFinalElementsToDecoration()
        {
            // Called only from the final step of a proofing pass, after the follow-up has filled
            // the list.
            foreach (var element in this.finalUIElements)
            {
                this.AddDecorationElement(element);
            }
        }

        private void DebugWriteLine(string message)
        {
        }
    }
}
