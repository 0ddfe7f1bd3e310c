/*
 * Shows a rich text document as pages in a scrollable viewport. Each measure pass measures and
 * arranges the owner's document, asks a PagesLayoutManager which page or slice boxes fall inside
 * the current scroll viewport, and keeps one DocumentPagePresenter per visible box on a clipped
 * canvas, creating, moving and removing presenters as needed. Caret, focus and proofing calls go
 * to the page presenter whose SectionBoxIndex matches the caret's section box. Scrolling changes
 * the scroll offsets, clamps them against the content size, copies them to the owner's scroll bars
 * and then triggers a layout update. Document event handlers are attached in DoOnDocumentChanged
 * and detached in DoOnDocumentChanging, which also empties the canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Represents the Letter layout of <see cref="RichTextBox"/>.
    /// </summary>
    public class DocumentPrintLayoutPresenter : DocumentPresenterBase, ISupportApplicationCommands
    {
        /// <summary>
        /// Template part name looked up in OnApplyTemplate; if the template has no element with
        /// this name, or it is not a DropPositionMarker, the marker field stays null.
        /// </summary>
        private static readonly string DropPositionMarkerName = "DropPositionMarker";

        /// <summary>
        /// Layout manager - positions <see cref="DocumentPagePresenter"/> presenters
        /// and transforms points between the document and viewport coordinates.
        /// </summary>
        private PagesLayoutManager pagesLayoutManager;

        /// <summary>
        /// The canvas that stores the pages shown in the viewport.
        /// </summary>
        private Canvas editorCanvas;

        /// <summary>
        /// Null until OnApplyTemplate runs; GetDropPositionMarker returns it unchanged, so callers
        /// may receive null.
        /// </summary>
        private DropPositionMarker dropPositionMarker;

        /// <summary>
        /// Size from the last MeasureOverride, with infinite dimensions replaced by the document's
        /// rounded-up size; GetViewport and the layout manager use it as the visible area.
        /// </summary>
        private Size viewportSize;

        /// <summary>
        /// Gets the height of the scrollable content.
        /// </summary>
        public override double ScrollableHeight
        {
            get
            {
                // Taken from the layout manager's content size, not from the canvas, because
                // MeasureOverride sizes the canvas to the viewport.
                return this.pagesLayoutManager.ContentSize.Height;
            }
        }

        /// <summary>
        /// Gets the width of the scrollable content.
        /// </summary>
        public override double ScrollableWidth
        {
            get
            {
                return this.pagesLayoutManager.ContentSize.Width;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the element can be focused.
        /// </summary>
        /// <returns>
        /// True if the element is focused; false if the element is not focused.
        /// </returns>
        public override bool IsFocusable
        {
            get
            {
                // Only the first page presenter is read, on the basis that the setter gives every
                // existing page the same value; with an empty canvas the getter returns true.
                foreach (DocumentPagePresenter child in this.editorCanvas.Children)
                {
                    return child.IsFocusable;
                }
                return true;
            }
            set
            {
                // Reaches only the pages on the canvas right now; InitPagePresenter copies
                // Owner.IsFocusable, not this value, into pages it creates later.
                foreach (DocumentPagePresenter child in this.editorCanvas.Children)
                {
                    child.IsFocusable = value;
                }
            }
        }

        /// <summary>
        /// The margin of page presenters.
        /// </summary>
        public SizeF PagePresentersMargin
        {
            get
            {
                return this.pagesLayoutManager.PagePresentersMargin;
            }
            set
            {
                this.pagesLayoutManager.PagePresentersMargin = value;
                // A new margin moves every page, so layout is invalidated and recomputed right
                // away.
                this.InvalidateAndUpdateLayout();
            }
        }

        /// <summary>
        /// Assigned once in the constructor, so it is not null after construction.
        /// </summary>
        internal TableAdornerInfo TableAdornerInfo { get; private set; }

        internal virtual void SetDefaultStyleKey()
        {
            // The style key depends on the theme that StyleManager has attached to this instance
            // at the time of the call.
            Theme theme = StyleManager.GetTheme(this);
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(DocumentPrintLayoutPresenter));
        }

        /// <summary>
        /// Raises the OnInitialized event.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Registers the type-based default style key with StyleManager after base
            // initialization has run.
            StyleManager.SetDefaultStyleKey(this, typeof(DocumentPrintLayoutPresenter));
        }

        /// <summary>
        /// Initializes the <see cref="DocumentPrintLayoutPresenter"/> class.
        /// </summary>
        static DocumentPrintLayoutPresenter()
        {
            // Overrides the default style key metadata so that implicit style lookup uses this
            // type and not the base presenter type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentPrintLayoutPresenter), new FrameworkPropertyMetadata(typeof(DocumentPrintLayoutPresenter)));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DocumentPrintLayoutPresenter()
        {
            // The canvas is the presenter's only content and the sole host of page presenters;
            // VisiblePages, CleanUI and the invalidation overrides all enumerate its children.
            this.editorCanvas = new Canvas();
            this.Content = this.editorCanvas;

            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            // Created in the constructor and never replaced, so ScrollableHeight, ScrollableWidth
            // and the point-mapping methods can use it before the first measure.
            this.pagesLayoutManager = new PagesLayoutManager(this);

            this.TableAdornerInfo = new TableAdornerInfo();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as-cast returns null when the part is missing or has another type.
            this.dropPositionMarker = this.GetTemplateChild(DropPositionMarkerName) as DropPositionMarker;
        }

        private void CarretPosition_LocationChanged(object sender, EventArgs e)
        {
            this.DoOnCaretLocationChanged();
        }

        private void Document_PresentationChanged(object sender, EventArgs e)
        {
            // A presentation change needs a new measure, which re-measures the document and
            // rebuilds the page presenters, and a new arrange, which refreshes the scroll bars.
            this.InvalidateMeasure();
            this.InvalidateArrange();
        }

        private void Document_Arranged(object sender, EventArgs e)
        {
            // The caret height follows the line it sits in, so it is refreshed each time the
            // document is arranged.
            this.UpdateCaretSize();
        }

        /// <summary>
        /// Scrolls one page down.
        /// </summary>
        public override void HandlePageDown()
        {
            Size pageSize = this.GetScaledPageSize();
            // Step height is the viewport height less 16 scaled units, capped at one scaled page.
            // With ActualHeight 800, scale 1 and page height 1056 the step is min(784, 1056) =
            // 784; at scale 2 with a 2112 page it is min(768, 2112) = 768.
            float height = Math.Min((float)this.ActualHeight - (float)(16 * this.ScaleFactor.Height), (float)pageSize.Height);
            Point viewPoint;
            DocumentPosition documentPosition;
            // Nothing happens when the caret location cannot be mapped to a view point.
            if (this.GetViewPointFromDocumentPoint(this.Owner.Document.CaretPosition.Location, out viewPoint, out documentPosition))
            {
                viewPoint.Y += height;
                PointF documentPoint;
                // The target is one step below the caret; if that point cannot be mapped back to a
                // document point, the method returns without scrolling.
                if (!this.pagesLayoutManager.GetDocumentPointFromViewPoint(viewPoint, out documentPoint, false))
                {
                    return;
                }

                Size contentSize = this.pagesLayoutManager.ContentSize;
                // Scrolling and caret movement take place only when the content is taller than the
                // viewport.
                if (contentSize.Height > this.ActualHeight)
                {
                    // A copy is moved so that the real caret changes only after the scroll offset
                    // has been updated.
                    DocumentPosition caretPositionClone = new DocumentPosition(this.Owner.Document.CaretPosition);
                    caretPositionClone.SetPosition(documentPoint);

                    // If the target resolves to the caret's current position, the caret would not
                    // advance. When the caret's paragraph ends in a section or page break symbol,
                    // the copy is moved past that symbol so the caret can reach the next page.
                    if (this.Owner.Document.CaretPosition == caretPositionClone)
                    {
                        var children = caretPositionClone.GetCurrentParagraphBox().Children;
                        FormattingSymbolLayoutBox fsLayoutBox = children.ElementAt(children.Count - 1) as FormattingSymbolLayoutBox;
                        if (fsLayoutBox != null)
                        {
                            if (fsLayoutBox.IsSectionBreak || fsLayoutBox.IsPageBreak)
                            {
                                caretPositionClone.MoveToInline(fsLayoutBox, 0);
                                caretPositionClone.MoveToNext();
                            }
                        }
                    }

                    this.VerticalScrollOffset += height;
                    // The offset advances by the step and is then clamped so it never passes
                    // content height minus viewport height. For example, content 5000, viewport
                    // 800 and offset 4000 + 784 give 4200.
                    this.VerticalScrollOffset = Math.Min(this.VerticalScrollOffset, this.pagesLayoutManager.ContentSize.Height - this.ActualHeight);
                    this.Owner.VerticalScrollBar.Value = this.VerticalScrollOffset;
                    this.InvalidateAndUpdateLayout();

                    // The caret is set after scrolling, so its LocationChanged handler maps it
                    // against the new offset, where ScrollToPointInView finds it already inside
                    // the viewport.
                    this.Owner.Document.CaretPosition.SetPosition(caretPositionClone.Location);
                }
            }
        }

        /// <summary>
        /// Scrolls one page up.
        /// </summary>
        public override void HandlePageUp()
        {
            Size pageSize = this.GetScaledPageSize();
            // Uses the same step as HandlePageDown: viewport height less 16 scaled units, capped
            // at one scaled page.
            float height = Math.Min((float)this.ActualHeight - (float)(16 * this.ScaleFactor.Height), (float)pageSize.Height);
            Point viewPoint;
            DocumentPosition documentPosition;
            if (this.GetViewPointFromDocumentPoint(this.Owner.Document.CaretPosition.Location, out viewPoint, out documentPosition))
            {
                viewPoint.Y -= height;
                PointF documentPoint;
                if (!this.pagesLayoutManager.GetDocumentPointFromViewPoint(viewPoint, out documentPoint, false))
                {
                    return;
                }

                if (this.pagesLayoutManager.ContentSize.Height > this.ActualHeight)
                {
                    // Clamped at zero. Unlike HandlePageDown, there is no special handling for
                    // break symbols.
                    this.VerticalScrollOffset -= height;
                    this.VerticalScrollOffset = Math.Max(this.VerticalScrollOffset, 0);
                    this.Owner.VerticalScrollBar.Value = this.VerticalScrollOffset;
                    this.InvalidateAndUpdateLayout();

                    // The caret goes to the document point computed before the offset changed.
                    this.Owner.Document.CaretPosition.SetPosition(documentPoint);
                }
            }
        }

        public override void UpdateProofingTextDecoration()
        {
            // Only presenters currently on the canvas are updated; pages created later build their
            // own decorations.
            foreach (DocumentPagePresenter page in this.VisiblePages)
            {
                page.UpdateProofingTextDecoration();
            }
        }

        /// <summary>
        /// Cleans all layers for the current presenter and invokes layout update from the owner.
        /// </summary>
        public override void RecreateUI()
        {
            // Emptying the canvas and asking the owner for a new layout makes the next measure
            // create fresh presenters through UpdateVisiblePagePresenters.
            this.CleanUI();
            this.Owner.UpdateEditorLayout();
        }

        /// <summary>
        /// Raises the OwnerChanging event.
        /// </summary>
        protected override void OnOwnerChanging()
        {
            base.OnOwnerChanging();
            // CleanUI runs only while an owner is set, since it reads Owner.Document through the
            // page presenters.
            if (this.Owner == null)
            {
                return;
            }
            this.CleanUI();
        }

        /// <summary>
        /// Occurs on document changing.
        /// </summary>
        public override void DoOnDocumentChanging()
        {
            base.DoOnDocumentChanging();

            if (this.Owner.Document != null)
            {
                // These three removals mirror the subscriptions in DoOnDocumentChanged; without
                // them the old document would keep calling into this presenter and keep it
                // referenced.
                this.Owner.Document.PresentationChanged -= this.Document_PresentationChanged;
                this.Owner.Document.DocumentArranged -= Document_Arranged;
                this.Owner.Document.CaretPosition.LocationChanged -= this.CarretPosition_LocationChanged;
            }
            this.CleanUI();
        }

        /// <summary>
        /// Occurs after Document is changed.
        /// </summary>
        public override void DoOnDocumentChanged()
        {
            base.DoOnDocumentChanged();
            if (this.Owner.Document == null)
            {
                return;
            }

            // Subscriptions are added only for a non-null document and are removed again in
            // DoOnDocumentChanging.
            this.Owner.Document.PresentationChanged += this.Document_PresentationChanged;
            this.Owner.Document.DocumentArranged += Document_Arranged;
            this.Owner.Document.CaretPosition.LocationChanged += this.CarretPosition_LocationChanged;

            if (this.Owner.Document != null)
            {
                // The first caret update is queued on the dispatcher so it runs after the current
                // work. The lambda checks Owner and Document again because either may have been
                // replaced or cleared before it runs.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (this.Owner != null && this.Owner.Document != null)
                    {
                        this.DoOnCaretLocationChanged();
                    }
                }));
            }

        }

        /// <summary>
        /// Shows the caret.
        /// </summary>
        public override void ShowCaret()
        {
            // Goes only to the page holding the caret's section box; if that page is scrolled out
            // of view, the call does nothing.
            var presenter = this.GetFocusedPresenter();
            if (presenter != null)
            {
                presenter.ShowCaret();
            }
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        public override void HideCaret()
        {
            var presenter = this.GetFocusedPresenter();
            if (presenter != null)
            {
                presenter.HideCaret();
            }
        }

        /// <summary>
        /// Sets the caret blinking.
        /// </summary>
        /// <param name="isBlinking">If set to true the caret will be visible and blinking in its associated <see cref="DocumentPagePresenter"/> presenter; hides the caret otherwise.</param>
        protected override void SetCaretBlinking(bool isBlinking)
        {
            // Blinking changes only while the caret element itself has focus, as IsFocused
            // reports.
            if (this.IsFocused)
            {
                var presenter = this.GetFocusedPresenter();
                if (presenter != null)
                {
                    presenter.SetCaretBlinking(isBlinking);
                }
            }
        }

        /// <summary>
        /// Gets a collection for the document pages.
        /// </summary>
        internal IEnumerable<DocumentPagePresenter> VisiblePages
        {
            get
            {
                // Lazy iterator over the live canvas children that skips any child that is not a
                // page presenter; callers must not add or remove children while enumerating it.
                foreach (var child in this.editorCanvas.Children)
                {
                    var page = child as DocumentPagePresenter;

                    if (page != null)
                    {
                        yield return page;
                    }
                }
            }
        }

        public override int GetCurrentPage()
        {
            // Returns a 1-based page number. With visible pages 3, 4 and 5 and the caret in
            // section box 4, the minimum becomes 3, then the match sets 4 and breaks, giving 5. If
            // the caret's box is not visible, the smallest visible index wins: 3 gives 4.
            int topPageIndex = int.MaxValue;

            foreach (DocumentPagePresenter page in this.VisiblePages)
            {
                if (this.Owner.Document.CaretPosition.GetCurrentSectionBox() != null)
                {
                    topPageIndex = Math.Min(topPageIndex, page.SectionBoxIndex);
                    if (page.SectionBoxIndex == this.Owner.Document.CaretPosition.GetCurrentSectionBox().ChildIndex)
                    {
                        topPageIndex = page.SectionBoxIndex;
                        break;
                    }
                }
            }
            return topPageIndex + 1;
        }

        /// <summary>
        /// Gets the document position that corresponds to the specified point in the editor's coordinate system.
        /// </summary>
        /// <param name="viewPoint">The point in the editor's coordinate system.</param>
        /// <returns>The document position that corresponds to the specified point in the editor's coordinate system.</returns>
        public override DocumentPosition GetDocumentPositionFromViewPoint(Point viewPoint)
        {
            DocumentPosition documentPosition = new DocumentPosition(this.Owner.Document);
            PointF documentPoint;
            // If the point falls outside every page, the returned position is left as freshly
            // constructed for the document.
            if (this.pagesLayoutManager.GetDocumentPointFromViewPoint(viewPoint, out documentPoint, true))
            {
                documentPosition.SetPosition(documentPoint);
            }

            return documentPosition;
        }

        /// <summary>
        /// Gets the point in the document that corresponds to the specified point in the editor's coordinate system.
        /// </summary>
        /// <param name="viewPoint">The point in the editor's coordinate system.</param>
        /// <returns>The document position that corresponds to the specified point in the editor's coordinate system.</returns>
        public override Point GetDocumentPointFromViewPoint(Point viewPoint)
        {
            PointF documentPoint;
            // The success flag is ignored, so an unmappable point returns whatever the layout
            // manager wrote to the out value.
            this.pagesLayoutManager.GetDocumentPointFromViewPoint(viewPoint, out documentPoint, true);
            return documentPoint.ToPoint();
        }

        /// <summary>
        /// Gets the point in the editor's coordinate system that corresponds to the specified document position.
        /// </summary>
        /// <param name="position">The document position.</param>
        /// <returns>The point in the editor's coordinate system that corresponds to the specified document position.</returns>
        public override Point GetViewPointFromDocumentPosition(DocumentPosition position)
        {
            Point viewPoint;
            // As above, the mapping result is ignored and the out value is returned as-is.
            this.pagesLayoutManager.GetViewPointFromDocumentPoint(position, out viewPoint, true);
            return viewPoint;
        }

        public override bool IsFocused
        {
            get
            {
                // True only when the element with focus is the caret element of the caret's page;
                // focus on this presenter or on another page's caret counts as not focused.
                var focused = TelerikHelper.GetFocusedElement(this);
                var presenter = this.GetFocusedPresenter();
                if (presenter != null && focused == presenter.GetCaretUI())
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Focuses the caret element.
        /// </summary>
        public override void FocusCaret()
        {
            this.FocusCaret(true);
        }

        internal void FocusCaret(bool forceFocus)
        {
            var presenter = this.GetFocusedPresenter();
            if (presenter == null)
            {
                // When the caret's page has no presenter, the view scrolls to the caret and
                // UpdateLayout runs synchronously, so the measure pass creates that presenter
                // before the second lookup.
                this.UpdateScrollOffsetFromDocumentPosition(this.CaretPosition);
                this.UpdateLayout();
                presenter = this.GetFocusedPresenter();
            }

            if (presenter != null)
            {
                presenter.FocusCaret(forceFocus);
            }

            // Reset whether or not a page was found; RemovePresenter turns IsTabStop on so this
            // presenter can hold focus for a while.
            this.IsTabStop = false;
        }

        public override void UpdateCaretSize()
        {
            DocumentPagePresenter focusedPresenter = this.GetFocusedPresenter();
            if (focusedPresenter != null)
            {
                focusedPresenter.UpdateCaretSize();
            }

            // Every visible page except the caret's hides its caret, so at most one page shows a
            // caret.
            foreach (DocumentPagePresenter page in this.VisiblePages)
            {
                if (page != focusedPresenter)
                {
                    page.HideCaret();
                }
            }
        }

        private void DoOnCaretLocationChanged()
        {
            // Returns early during a mouse drag, so caret moves caused by drag selection do not
            // scroll or refocus here.
            if (this.MouseSelectionHandler.IsDragging)
            {
                return;
            }

            // Before the canvas has a laid-out height there are no page positions to map the caret
            // against.
            if (this.editorCanvas.ActualHeight == 0)
            {
                return;
            }

            // The layout manager is refreshed with the current viewport first, because the scroll
            // calculation below maps the caret through it.
            this.pagesLayoutManager.UpdateLayout(this.ViewportSize);
            this.UpdateScrollOffsetFromDocumentPosition(this.CaretPosition);
            this.Owner.UpdateCurrentStyles();

            if (this.IsFocused)
            {
                // Refocuses without forcing, and only when the caret already had focus, so a caret
                // change does not take focus from other controls.
                this.FocusCaret(false);
            }

            this.UpdateCaretSize();
        }

        private void CleanUI()
        {
            if (this.Owner == null)
            {
                return;
            }

            foreach (DocumentPagePresenter page in this.VisiblePages)
            {
                // Each page releases its layers and resets its caret before the canvas is emptied.
                page.CleanUI();
                page.InitializeCaret();
            }

            this.editorCanvas.Children.Clear();
        }

        /// <summary>
        /// Widens a page so a comments column fits beside it. Hidden comments leave the width
        /// unchanged. In Paged mode with width 816, right margin 96 and minimum column 200, the
        /// column is max(96, 200) = 200 and the width becomes 816 + 104 = 920. In flow modes the
        /// margin counts as 0, giving 1016. A right margin of 250 leaves 816.
        /// </summary>
        internal static float CalculatePageRectangleWidth(RadDocument document, SectionLayoutBox sectionBox, float currentWidth, float commentsColumnMinWidth, bool showComments)
        {
            if (!showComments)
            {
                return currentWidth;
            }

            float width = currentWidth;
            //in flow layout, page width is dependent only to the content, that is being displayed in it.
            float pageRightMargin = 0;
            if (document.LayoutMode == DocumentLayoutMode.Paged)
            { 
                //in page layout, page width is dependent only to the set page size
                pageRightMargin = sectionBox.AssociatedSection.PageMargin.Right;
            }
            float commentsWidth = Math.Max(pageRightMargin, commentsColumnMinWidth);

            width = width + (commentsWidth - pageRightMargin);

            return width;
        }

        private System.Windows.Size GetScaledPageSize()
        {
            // Only the first section box is read, so every paging step uses the first page's size.
            SectionLayoutBox sectionBox = (SectionLayoutBox)this.Owner.Document.DocumentLayoutBox.ChildLayoutBoxes.First;
            SizeF sizeDip = this.Owner.Document.DocumentLayoutBox.ChildLayoutBoxes.First.ControlBoundingRectangle.Size;

            if (sizeDip == SizeF.Empty)
            {
                // A box with no size gives Size.Empty rather than a scaled value.
                return Size.Empty;
            }

            float width = CalculatePageRectangleWidth(this.Owner.Document, sectionBox, (float)sizeDip.Width, (float)this.Owner.CommentPaneMinWidth, this.Owner.ShowComments);
            sizeDip.Width = width;

            System.Windows.Size size = sizeDip.ToSize();

            // With a widened 920 by 1056 page and scale 1.5, the result is 1380 by 1584.
            Size scaledSize = new Size(size.Width * this.ScaleFactor.Width,
                                          size.Height * this.ScaleFactor.Height);
            return scaledSize;
        }

        /// <summary>
        /// Updates the scroll offset so that the provided DocumentPosition is visible.
        /// </summary>
        /// <param name="documentPosition">The document position.</param>
        public override void UpdateScrollOffsetFromDocumentPosition(DocumentPosition documentPosition)
        {
            // No caret-driven scroll happens while a note is selected; ScrollToNote positions the
            // view for notes instead.
            if (this.Owner.SelectedNote != null)
            {
                return;
            }

            Point positionInView;
            if (!this.pagesLayoutManager.GetViewPointFromDocumentPoint(documentPosition, out positionInView, false))
            {
                return;
            }

            this.UpdateScrollOffsetFromPositionInView(documentPosition, positionInView);
        }

        private bool UpdateScrollOffsetFromPositionInView(DocumentPosition position, Point positionInView)
        {
            // In header/footer edit mode, or right after a header/footer click, no scroll happens.
            // The click flag is cleared on this path, so the next caret move scrolls normally.
            if (this.Owner.IsInHeaderFooterEditMode || 
                ((IDocumentEditorPresenterContainer)this.Owner).HeaderFooterUIContext.IsHeaderFooterLastClickSource)
            {
                ((IDocumentEditorPresenterContainer)this.Owner).HeaderFooterUIContext.SetLastClickSource(false);
                return false;
            }

            // 16 is the line height used when the caret's inline box has no line information.
            float height = 16;
            var inlineBox = position.GetCurrentInlineBox();
            if (inlineBox != null && inlineBox.LineInfo != null)
            {
                // Example of the baseline shift: inline baseline 20, line baseline 12 and scale 1
                // move the point down 8.
                height = inlineBox.LineInfo.Height;
                // Adjust the position to fit image inside lineInfo boundaries.
                positionInView.Y += (inlineBox.BaselineOffset - inlineBox.LineInfo.BaselineOffset) * this.ScaleFactor.Height;
            }

            return this.ScrollToPointInView(positionInView, height);
        }

        private bool ScrollToPointInView(Point positionInView, float lineHeight)
        {
            float height = (float)(lineHeight * this.ScaleFactor.Height);
            Point bottomLeft = new Point(positionInView.X, positionInView.Y + height);
            // The check uses the actual rendered size, not ViewportSize. Both the top of the caret
            // line and its bottom-left must lie inside the rectangle; otherwise the view scrolls.
            Rect viewport = new Rect(this.HorizontalScrollOffset, this.VerticalScrollOffset, this.ActualWidth, this.ActualHeight);
            if (viewport.Contains(positionInView) && viewport.Contains(bottomLeft))
            {
                return false;
            }

            // We need to update the offsets first, because we want to scroll at least to the point it there is more space around the text.
            this.VerticalScrollOffset = Math.Min(this.VerticalScrollOffset, positionInView.Y);
            this.VerticalScrollOffset = Math.Max(this.VerticalScrollOffset, bottomLeft.Y - viewport.Height);

            this.HorizontalScrollOffset = Math.Min(this.HorizontalScrollOffset, positionInView.X);
            // Horizontally an extra 8 scaled units are kept to the right of the point. Offset 0,
            // width 800 and x 900 give max(0, 900 - 800 + 8) = 108.
            this.HorizontalScrollOffset = Math.Max(this.HorizontalScrollOffset, positionInView.X - viewport.Width + 8 * this.ScaleFactor.Width);

            // Infinite offsets are not copied to the scroll bars, but the offsets themselves keep
            // them.
            if (!double.IsInfinity(this.VerticalScrollOffset))
            {
                this.Owner.VerticalScrollBar.Value = this.VerticalScrollOffset;
            }
                
            if (!double.IsInfinity(this.HorizontalScrollOffset))
            {
                this.Owner.HorizontalScrollBar.Value = this.HorizontalScrollOffset;
            }

            // Returns true only after offsets were changed and a layout update was requested.
            this.Owner.UpdateEditorLayout();

            return true;
        }

        private bool GetViewPointFromDocumentPoint(PointF location, out Point positionInView, out DocumentPosition position)
        {
            // Builds a new position from a raw location so the caller gets both the position and
            // its view point.
            position = new DocumentPosition(this.Owner.Document);
            position.SetPosition(location);
            return this.pagesLayoutManager.GetViewPointFromDocumentPoint(position, out positionInView, false);
        }

        internal Size ViewportSize 
        {
            get
            {
                return this.viewportSize;
            }
            set
            {
                // Assigns only when a dimension differs; no other work depends on the change.
                if (this.viewportSize.Width != value.Width || this.viewportSize.Height != value.Height)
                {
                    this.viewportSize = value;
                }
            } 
        }
        
        /// <summary>
        /// Measures the child elements.
        /// </summary>
        /// <remarks>
        /// This is done by measuring the contents of all visible pages.
        /// </remarks>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Flow mode limits the width to the available width and lets the height grow, so text
            // wraps to the viewport. FlowNoWrap and Paged measure against the maximum document
            // size in both directions. Other modes skip the measure call.
            switch (this.Owner.Document.LayoutMode)
            {
                case DocumentLayoutMode.Flow:
                    this.Owner.Document.Measure(new SizeF((float)availableSize.Width, Model.RadDocument.MAX_DOCUMENT_SIZE.Height));
                    break;

                case DocumentLayoutMode.FlowNoWrap:
                case DocumentLayoutMode.Paged:
                    this.Owner.Document.Measure(Model.RadDocument.MAX_DOCUMENT_SIZE);
                    break;
            }

            // The document is arranged at the origin with its desired size before any page mapping
            // takes place.
            this.Owner.Document.Arrange(new RectangleF(PointF.Empty, this.Owner.Document.DesiredSize));

            System.Windows.Size docSize = this.Owner.Document.DesiredSize.ToSize();

            // An unbounded constraint is replaced by the document size rounded up, so a height of
            // 1023.4 becomes 1024.
            if (double.IsPositiveInfinity(availableSize.Height))
            {
                availableSize.Height = Math.Ceiling(docSize.Height);
            }

            if (double.IsPositiveInfinity(availableSize.Width))
            {
                availableSize.Width = Math.Ceiling(docSize.Width);
            }

            // Order matters: store the viewport, lay out pages for it, then create or move
            // presenters, then report the current page, which reads those presenters.
            this.ViewportSize = availableSize;
            this.pagesLayoutManager.UpdateLayout(this.ViewportSize);
            this.UpdateVisiblePagePresenters();
            this.UpdateCurrentVisiblePage(this.GetCurrentPage());

            this.editorCanvas.VerticalAlignment = VerticalAlignment.Top;
            this.editorCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            // The canvas is sized and clipped to the viewport so pages that stick past it draw
            // nothing outside.
            this.editorCanvas.Width = availableSize.Width;
            this.editorCanvas.Height = availableSize.Height;

            RectangleGeometry clipRect = new RectangleGeometry();
            clipRect.Rect = new Rect(default(Point), new Point(availableSize.Width, availableSize.Height));
            editorCanvas.Clip = clipRect;

            base.MeasureOverride(new Size(availableSize.Width, availableSize.Height));

            // The base result is discarded; the presenter always asks for the full available size.
            return availableSize;
        }

        private DocumentPagePresenter GetFocusedPresenter()
        {
            // Returns null when there is no owner, as for a presenter taken out of the visual
            // tree.
            if (this.Owner == null)
            {
                // The scenario is for DocumentElement, it is removed from the visual tree.
                return null;
            }

            SectionLayoutBox caretSectionBox = this.Owner.Document.CaretPosition.GetCurrentSectionBox();
            if (caretSectionBox == null)
            {
                return null;
            }

            // The first presenter in canvas order whose SectionBoxIndex equals the caret section
            // box's ChildIndex is used; null if none is on the canvas.
            foreach (DocumentPagePresenter page in this.VisiblePages)
            {
                if (page.SectionBoxIndex == caretSectionBox.ChildIndex)
                {
                    return page;
                }
            }

            return null;
        }

        private Rect GetViewport()
        {
            // Built from the measured ViewportSize, while ScrollToPointInView uses ActualWidth and
            // ActualHeight.
            return new Rect(new Point(this.HorizontalScrollOffset, this.VerticalScrollOffset), this.ViewportSize);
        }

        private void UpdateVisiblePagePresenters()
        {
            RectangleF viewPortBounds = (RectangleF)this.GetViewport();
            // Presenters to drop are collected first, so the canvas's children are not changed
            // while VisiblePages is enumerating them.
            List<DocumentPagePresenter> presentersToRemove = new List<DocumentPagePresenter>();

            IEnumerable<PageLayoutInfo> visiblePages = this.pagesLayoutManager.GetVisiblePageInfos(viewPortBounds);
            foreach (DocumentPagePresenter presenter in this.VisiblePages)
            {
                PageLayoutInfo pageInfo = visiblePages.FirstOrDefault(info=>info.PageIndex == presenter.SectionBoxIndex);
                // A presenter is dropped when its page is no longer visible, or when the page
                // changed between full page and slice, so a new presenter of the right kind is
                // built below.
                if (pageInfo == null || pageInfo.IsPageSlice != presenter.IsSlice)
                {
                    presentersToRemove.Add(presenter);
                }
            }

            foreach (var presenter in presentersToRemove)
            {
                this.RemovePresenter(presenter);
            }

            // One scale transform is shared by every page placed in this pass.
            ScaleTransform scaleTransform = new ScaleTransform() { ScaleX = this.ScaleFactor.Width, ScaleY = this.ScaleFactor.Height };
            double leftPageOffset = 0, topPageOffset = 0;
            foreach (var info in visiblePages)
            {
                // Existing presenters are matched by SectionBoxIndex alone; a missing one is
                // created from the layout info's section box.
                DocumentPagePresenter presenter = this.VisiblePages.FirstOrDefault(p => p.SectionBoxIndex == info.PageIndex);
                if (presenter == null)
                {
                    presenter = this.InitPagePresenter(info.SectionBox);
                }

                presenter.RenderTransform = scaleTransform;
                presenter.InvalidateMeasure();
                presenter.InvalidateArrange();
                var pageViewBounds = info.SectionViewBounds;
                double leftPageOffsetInView = pageViewBounds.Left - this.HorizontalScrollOffset;
                double topPageOffsetInView = info.SectionViewBounds.Top - this.VerticalScrollOffset;
                if (!presenter.IsSlice)
                {
                    // Full pages go to their view bounds minus the scroll offsets, and that
                    // position is remembered for any slices that follow.
                    presenter.SetCanvasPosition(leftPageOffsetInView, topPageOffsetInView);
                    leftPageOffset = leftPageOffsetInView;
                    topPageOffset = topPageOffsetInView;
                }
                else
                {
                    // A slice is placed relative to the last full page placed in this loop, plus
                    // its scaled OffsetY. With a page top of -200, OffsetY 500 and scale 1, the
                    // slice top is 300. A slice met before any full page uses origin 0, 0.
                    presenter.SetCanvasPosition(leftPageOffset, topPageOffset + info.OffsetY * this.ScaleFactor.Height);
                }

                presenter.ViewportRectangle = (RectangleF)info.ViewportRectangle;
            }
        }

        internal System.Windows.Point GetCurrentScrollOffsets()
        {
            return new Point(this.HorizontalScrollOffset, this.VerticalScrollOffset);
        }

        internal void AdjustScrollOffsets()
        {
            // Clamps each offset into its scroll bar's range and writes it back; a vertical offset
            // of 1200 with Maximum 900 becomes 900.
            this.HorizontalScrollOffset = Math.Max(this.HorizontalScrollOffset, this.Owner.HorizontalScrollBar.Minimum);
            this.HorizontalScrollOffset = Math.Min(this.HorizontalScrollOffset, this.Owner.HorizontalScrollBar.Maximum);

            this.VerticalScrollOffset = Math.Max(this.VerticalScrollOffset, this.Owner.VerticalScrollBar.Minimum);
            this.VerticalScrollOffset = Math.Min(this.VerticalScrollOffset, this.Owner.VerticalScrollBar.Maximum);

            this.Owner.HorizontalScrollBar.Value = this.HorizontalScrollOffset;
            this.Owner.VerticalScrollBar.Value = this.VerticalScrollOffset;
        }

        private void RemovePresenter(DocumentPagePresenter child)
        {
            // If the removed page holds caret focus, focus moves to this presenter, which becomes
            // a tab stop for that, so focus does not vanish with the element; FocusCaret turns
            // IsTabStop off again.
            if (child.CaretIsFocused())
            {
                this.IsTabStop = true;
                this.Focus();
            }
            child.ClearLayers();
            // The presenter is detached from the owner and its layers cleared before it leaves the
            // canvas.
            child.Owner = null;
            this.editorCanvas.Children.Remove(child);
        }

        private DocumentPagePresenter InitPagePresenter(SectionLayoutBox sectionBox)
        {
            DocumentPagePresenter pagePresenter = new DocumentPagePresenter();
            // The presenter is added to the canvas before its properties are set.
            this.editorCanvas.Children.Add(pagePresenter);

            pagePresenter.IsSlice = sectionBox.IsSlice;
            pagePresenter.SectionBoxIndex = sectionBox.ChildIndex;
            pagePresenter.Owner = this.Owner;
            pagePresenter.IsFocusable = this.Owner.IsFocusable;

            // All pages share this presenter's selection handlers, so a selection can span several
            // pages.
            pagePresenter.SetMouseSelectionHandler(this.MouseSelectionHandler);
            pagePresenter.SetKeyboardSelectionHandler(this.KeyboardSelectionHandler);

            return pagePresenter;
        }

        protected override void InvalidatePresenterMeasureOverride()
        {
            // Iterates over a copy of the children and skips presenters with no parent.
            foreach (var child in this.editorCanvas.Children.Cast<UIElement>().ToList())
            {
                var presenter = child as DocumentPagePresenter;
                if (presenter != null && presenter.Parent != null)
                {
                    presenter.InvalidatePresenterMeasure();
                }
            }
        }

        protected override void InvalidatePresenterArrangeOverride()
        {
            foreach (var child in this.editorCanvas.Children)
            {
                var presenter = child as DocumentPagePresenter;
                if (presenter != null)
                {
                    presenter.InvalidatePresenterArrange();
                }
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            finalSize = base.ArrangeOverride(finalSize);

            double delta;

            Size contentSize = this.pagesLayoutManager.ContentSize;
            // The scroll range is content size minus final size; content 5000 and viewport 800
            // give 4200. A scroll bar is updated only on the first pass or when its range changes.
            delta = contentSize.Height - finalSize.Height;

            if (!this.VerticalScrollHandler.IsInitialized || this.VerticalScrollHandler.Maximum != delta)
            {
                System.Windows.Controls.ScrollBarVisibility verticalScrollBarVisibility = this.Owner.VerticalScrollBarVisibility;
                DocumentPresenterBase.UpdateScrollBar(finalSize.Height, delta, this.Owner.VerticalScrollBar, verticalScrollBarVisibility);
            }

            delta = this.pagesLayoutManager.ContentSize.Width - finalSize.Width;

            if (!this.HorizontalScrollHandler.IsInitialized || this.HorizontalScrollHandler.Maximum != delta)
            {
                System.Windows.Controls.ScrollBarVisibility horizontalScrollBarVisibility = this.Owner.HorizontalScrollBarVisibility;
                DocumentPresenterBase.UpdateScrollBar(finalSize.Width, delta, this.Owner.HorizontalScrollBar, horizontalScrollBarVisibility);
            }

            return finalSize;
        }

        protected override Rect GetCurrentSectionBoundsInViewOverride()
        {
            Panel caretSectionPageCanvas = null;
            SectionLayoutBox caretSection = null;

            SectionLayoutBox caretSectionBox = this.Owner.Document.CaretPosition.GetCurrentSectionBox();
            Stack<DocumentPagePresenter> presenters = new Stack<DocumentPagePresenter>();

            foreach (DocumentPagePresenter page in this.VisiblePages)
            {
                presenters.Push(page);

                // Throws if the caret has no section box, since ChildIndex is read directly.
                if (page.SectionBoxIndex == caretSectionBox.ChildIndex)
                {
                    // A slice has no page canvas of its own. Presenters are popped in reverse
                    // canvas order, starting with the slice itself, until a full page is found. If
                    // only slices were pushed, the earliest one is used.
                    if (page.IsSlice)
                    {
                        DocumentPagePresenter realPage = page;
                        while (realPage.IsSlice && presenters.Count > 0)
                        {
                            realPage = presenters.Pop();
                        }

                        caretSectionPageCanvas = realPage.PageCanvas;
                    }
                    else
                    {
                        caretSectionPageCanvas = page.PageCanvas;
                    }

                    caretSection = caretSectionBox;
                    break;
                }
            }

            // Returns an empty rectangle when the caret's page is not on the canvas.
            if (caretSectionPageCanvas == null)
            {
                return default(Rect);
            }

            GeneralTransform caretPageCanvasTransform = caretSectionPageCanvas.TransformToVisualSafe(this.editorCanvas);
            Point caretSectionTopLeftInEditorCanvas = caretPageCanvasTransform.Transform(default(Point));
            // The top-left corner is in editor-canvas coordinates, while the size is the section's
            // actual page size.
            SizeF caretSectionSize = new SizeF((float)caretSection.AssociatedSection.ActualPageSize.Width, (float)caretSection.AssociatedSection.ActualPageSize.Height);

            return new Rect(caretSectionTopLeftInEditorCanvas.X, caretSectionTopLeftInEditorCanvas.Y, caretSectionSize.Width, caretSectionSize.Height);
        }

        protected override DropPositionMarker GetDropPositionMarker()
        {
            return this.dropPositionMarker;
        }

        public override void ScrollToNote(Note note)
        {
            // Finds the note's layout, maps its top-left corner inside its section box to a view
            // point, and scrolls so a box as tall as the note body is shown.
            NoteLayoutInfo noteLayoutInfo = this.GetNoteLayoutInfo(note);

            if (noteLayoutInfo == null)
            {
                return;
            }

            Point viewPoint;
            if (this.pagesLayoutManager.GetViewPointFromPointInSection(noteLayoutInfo.BoundingRectangle.Location.ToPoint(), noteLayoutInfo.ContainingSectionBox, false, out viewPoint))
            {
                float lineHeight = note.Body.DesiredSize.Height;
                this.ScrollToPointInView(viewPoint, lineHeight);
            }
        }

        private NoteLayoutInfo GetNoteLayoutInfo(Note note)
        {
            // Returns null for a null note or one without an associated range start.
            if (note == null ||
                note.AssociatedRangeEnd == null ||
                note.AssociatedRangeEnd.Start == null)
            {
                return null;
            }

            NoteLayoutInfo noteLayoutInfo;
            EndnoteRangeStart endnoteStart = note.AssociatedRangeEnd.Start as EndnoteRangeStart;
            FootnoteRangeStart footnoteStart = note.AssociatedRangeEnd.Start as FootnoteRangeStart;
            noteLayoutInfo = null;
            if (endnoteStart != null)
            {
                // Searches every layout box of every section in order and takes the first one that
                // has layout for this endnote start; footnotes are searched the same way below,
                // and any other start type gives null.
                noteLayoutInfo = this.Owner.Document.Sections.SelectMany(section => section.GetAssociatedLayoutBoxes()).
                    Select(sb => ((SectionLayoutBox)sb).GetEndnoteLayoutInfo(endnoteStart)).FirstOrDefault(info => info != null);
            }
            else if (footnoteStart != null)
            {
                noteLayoutInfo = this.Owner.Document.Sections.SelectMany(section => section.GetAssociatedLayoutBoxes()).
                    Select(sb => ((SectionLayoutBox)sb).GetFootnoteLayoutInfo(footnoteStart)).FirstOrDefault(info => info != null);
            }

            return noteLayoutInfo;
        }

        void ISupportApplicationCommands.SetApplicationCommandBindings(Dictionary<RoutedUICommand, RichTextBoxCommandBase> commandMappings)
        {
            // Only pages on the canvas at call time get bindings; InitPagePresenter does not set
            // them on pages it creates later.
            foreach (DocumentPagePresenter page in this.VisiblePages)
            {
                page.SetApplicationCommandBindings();
            }
        }
    }
}
