using System;
using System.Drawing;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The document's begin/end counters (updates, structure changes, style updates, command execution, header and footer
    /// updates, span style tracking) and the direct-change rule of the undo history, written from their callers: a change
    /// made outside a command cannot be undone, so it clears the history.
    /// </summary>
    public partial class RadDocument
    {
        public void BeginUpdate()
        {
            this.suspendLayoutCount++;
        }

        public void EndUpdate()
        {
            if (this.suspendLayoutCount == 0)
            {
                throw new InvalidOperationException("EndUpdate without BeginUpdate.");
            }

            this.suspendLayoutCount--;
            if (this.suspendLayoutCount == 0 && this.documentLayoutBox != null && this.documentLayoutBox.AreLayoutBoxesCreatedFromContent)
            {
                this.UpdateLayout();
            }
        }

        public void BeginStructureChange()
        {
            this.structureChangeInProgressCount++;
        }

        /// <summary>
        /// Closes one structure change. When the last one closes, the child indexes are rebuilt (unless the caller
        /// keeps them), the caret is put back on a leaf position, and the presentation and content change events tell
        /// the waiting positions and listeners that the structure is final.
        /// </summary>
        public void EndStructureChange(bool shouldMoveCaret = true, bool notifyListeners = true, bool shouldResynchronizeBlockIndexes = true)
        {
            if (this.structureChangeInProgressCount == 0)
            {
                throw new InvalidOperationException("EndStructureChange without BeginStructureChange.");
            }

            this.structureChangeInProgressCount--;
            if (this.structureChangeInProgressCount > 0)
            {
                return;
            }

            if (shouldResynchronizeBlockIndexes)
            {
                this.UpdateChildIndexes();
            }

            if (shouldMoveCaret && this.documentLayoutBox != null && this.documentLayoutBox.AreLayoutBoxesCreatedFromContent)
            {
                this.CaretPosition.EnsureLeafPosition();
            }

            if (notifyListeners)
            {
                this.RaisePresentationAndContentChange();
            }
            else
            {
                this.RaisePresentationChanged();
            }
        }

        public void BeginStylesUpdate()
        {
            this.stylesUpdateSuspended++;
        }

        public void EndStylesUpdate()
        {
            if (this.stylesUpdateSuspended == 0)
            {
                throw new InvalidOperationException("EndStylesUpdate without BeginStylesUpdate.");
            }

            this.stylesUpdateSuspended--;
            if (this.stylesUpdateSuspended == 0)
            {
                this.UpdateStyles();
            }
        }

        /// <summary>
        /// Every element takes its style again from the repository: after a batch of style changes, once.
        /// </summary>
        internal void UpdateStyles()
        {
            if (this.StylesUpdateSuspended)
            {
                return;
            }

            foreach (DocumentElement element in this.EnumerateChildrenOfType<DocumentElement>())
            {
                element.OnStyleChanged();
            }

            foreach (Section section in this.Sections)
            {
                section.InvalidateAssociatedBoxesLayout();
            }
        }

        internal void BeginModifyingDocument()
        {
            this.modifyingDocumentCounter++;
        }

        internal void EndModifyingDocument()
        {
            if (this.modifyingDocumentCounter > 0)
            {
                this.modifyingDocumentCounter--;
            }
        }

        internal void BeginCommandExecute()
        {
            this.commandsInProgressCount++;
        }

        internal void EndCommandExecute()
        {
            if (this.commandsInProgressCount > 0)
            {
                this.commandsInProgressCount--;
            }
        }

        internal void SuspendCurrentSpanStyleUpdate()
        {
            this.suspendedCurrentSpanStyleUpdateCount++;
        }

        internal void ResumeCurrentSpanStyleUpdate()
        {
            if (this.suspendedCurrentSpanStyleUpdateCount > 0)
            {
                this.suspendedCurrentSpanStyleUpdateCount--;
            }
        }

        internal void BeginUpdateHeaderFooters()
        {
            this.isUpdatingHeaderFooters = true;
        }

        internal void EndUpdateHeaderFooters()
        {
            this.isUpdatingHeaderFooters = false;
            this.HeadersFootersChanged();
        }

        internal void BeginInitialization()
        {
            this.isInitializing = true;
        }

        internal void EndInitialization()
        {
            this.isInitializing = false;
        }

        /// <summary>
        /// A change that no command runs (a public method called on the document) cannot be undone, so the history is
        /// cleared. Inside a command nothing happens; while headers and footers are being updated the change belongs to
        /// the main document's command, unless <paramref name="includeHeaderFooterUpdate"/> asks to clear anyway.
        /// </summary>
        internal void ClearStackIfDirectChange(bool includeHeaderFooterUpdate)
        {
            if (this.commandsInProgressCount > 0 || this.IsModifyingDocument || this.isInitializing)
            {
                return;
            }

            if (this.isUpdatingHeaderFooters && !includeHeaderFooterUpdate)
            {
                return;
            }

            if (this.history != null)
            {
                this.history.Clear();
            }
        }

        /// <summary>
        /// Runs a public change through the editor's commands, which record it in the history; so it is not a direct
        /// change and the history stays.
        /// </summary>
        internal bool ExecuteDirectChange(Func<bool> change)
        {
            this.BeginCommandExecute();
            try
            {
                return change();
            }
            finally
            {
                this.EndCommandExecute();
            }
        }

        internal void ExecuteActionOnAllChildDocuments(Action<RadDocument> action)
        {
            foreach (Section section in this.Sections)
            {
                foreach (HeaderFooterBase headerFooter in new HeaderFooterBase[] { section.Headers.First, section.Headers.Default, section.Headers.Even, section.Footers.First, section.Footers.Default, section.Footers.Even })
                {
                    if (headerFooter != null && headerFooter.Body != null)
                    {
                        action(headerFooter.Body);
                    }
                }
            }
        }

        internal void MeasureAndArrangeInDefaultSize()
        {
            this.Measure(RadDocument.MAX_DOCUMENT_SIZE);
            this.Arrange(new RectangleF(PointF.Empty, this.DesiredSize));
        }

        /// <summary>
        /// Joins the span box with the span boxes after it while they carry the same style: the text of each goes into
        /// the first box and the emptied box is removed. Formatting symbols are never joined.
        /// </summary>
        internal void MergeSpansWithSameStyle(SpanLayoutBox spanBox)
        {
            if (spanBox == null || spanBox.IsFormattingSymbol)
            {
                return;
            }

            SpanLayoutBox next = spanBox.GetNextSibling() as SpanLayoutBox;
            while (next != null && !next.IsFormattingSymbol && next.AssociatedSpan != spanBox.AssociatedSpan
                && spanBox.AssociatedSpan.HasSameStyle(next.AssociatedSpan, true, false))
            {
                LayoutBox previousSibling = spanBox.GetPreviousSibling();
                Span first = spanBox.AssociatedSpan;
                spanBox.Update(spanBox.Text + next.Text);
                next.Remove();

                spanBox = previousSibling != null ? (SpanLayoutBox)previousSibling.GetNextSibling() : (SpanLayoutBox)first.FirstLayoutBox;
                next = spanBox.GetNextSibling() as SpanLayoutBox;
            }
        }

        /// <summary>
        /// As MergeSpansWithSameStyle(spanBox), starting, with <paramref name="includePrevious"/>, from the first of the
        /// span boxes of the same style before it.
        /// </summary>
        internal void MergeSpansWithSameStyle(SpanLayoutBox spanBox, bool includePrevious)
        {
            if (includePrevious && spanBox != null && !spanBox.IsFormattingSymbol)
            {
                SpanLayoutBox previous = spanBox.GetPreviousSibling() as SpanLayoutBox;
                while (previous != null && !previous.IsFormattingSymbol && previous.AssociatedSpan.HasSameStyle(spanBox.AssociatedSpan, true, false))
                {
                    spanBox = previous;
                    previous = spanBox.GetPreviousSibling() as SpanLayoutBox;
                }
            }

            this.MergeSpansWithSameStyle(spanBox);
        }

        /// <summary>
        /// Joins neighbouring spans of the same style in every paragraph (after the first measure of imported content).
        /// </summary>
        internal void MergeSpansWithSameStyles()
        {
            foreach (Span span in new System.Collections.Generic.List<Span>(this.EnumerateChildrenOfType<Span>()))
            {
                SpanLayoutBox box = span.FirstLayoutBox as SpanLayoutBox;
                if (span.Parent != null && box != null)
                {
                    this.MergeSpansWithSameStyle(box);
                }
            }
        }
    }
}
