/*
 * Connects the rich text box control to two collaborators: the presenter that lays out and shows
 * the document, and the RadDocumentEditor that performs edits. The presenter type is chosen from
 * the document's layout mode, and InitActiveEditorPresenter swaps it in, keeping focus. Layout
 * refreshes can be nested with a suspend counter and can be run now or deferred.
 * UpdateCurrentStyles copies the caret's paragraph and span formatting into the control's current
 * styles. It raises change notifications only when something differs. Key-down args are cached
 * while the input handler runs so that clipboard commands can pass them on, and most editing
 * commands forward to documentEditor, which exists only while a document is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Analytics;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Extensibility;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents control for rich text editing.
    /// </summary>
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Only opens dialogs on this control: the insert-symbol window and the find/replace dialog
        /// are shown here when they are open on fromEditor. Dialogs already open here are left as
        /// they are, and nothing is closed.
        /// </summary>
        private void SyncNonModalDialogsWith(RadRichTextBox fromEditor)
        {
            if (fromEditor.insertSymbolWindow != null && fromEditor.insertSymbolWindow.IsOpen)
            {
                this.ShowInsertSymbolWindow();
            }

            if (fromEditor.findReplaceDialog != null && fromEditor.findReplaceDialog.IsOpen)
            {
                this.ShowFindReplaceDialog();
            }
        }

        UIProviderRegistry IDocumentEditorPresenterContainer.GetUIProviderRegistry()
        {
            return this.uiManager;
        }

        /// <summary>
        /// A null document and Paged mode both map to the print layout presenter, and so does any
        /// mode not listed. Flow and FlowNoWrap both map to the web layout presenter.
        /// InitActiveEditorPresenter builds the returned type with Activator.CreateInstance, so an
        /// override must return a type with a public parameterless constructor that implements
        /// IDocumentEditorPresenter.
        /// </summary>
        protected virtual Type GetDocumentEditorPresenterTypeForDocument(RadDocument document)
        {
            if (document == null)
            {
                return typeof(DocumentPrintLayoutPresenter);
            }

            switch (document.LayoutMode)
            {
                case DocumentLayoutMode.Flow:
                    return typeof(DocumentWebLayoutPresenter);
                case DocumentLayoutMode.FlowNoWrap:
                    return typeof(DocumentWebLayoutPresenter);
                case DocumentLayoutMode.Paged:
                    return typeof(DocumentPrintLayoutPresenter);
            }

            return typeof(DocumentPrintLayoutPresenter);
        }

        /// <summary>
        /// Deliberately does nothing; current styles are refreshed through
        /// UpdateCurrentEditingStyle instead.
        /// </summary>
        void IDocumentEditorPresenterContainer.TrackCurrentEditingStyles()
        {
        }

        void IDocumentEditorPresenterContainer.UpdateCurrentEditingStyle()
        {
            this.UpdateCurrentStyles();
        }

        void IDocumentEditorPresenterContainer.UpdateCurrentVisiblePage(int newValue)
        {
            this.CurrentVisiblePage = newValue;
        }

        /// <summary>
        /// Updates the <see cref="CurrentSpanStyle"/>.
        /// </summary>
        internal void UpdateCurrentStyles()
        {
            // While the document suspends span-style updates the current styles are left as they
            // were, and they catch up only on the next call made after the suspension ends.
            if (Document.IsCurrentSpanStyleUpdateSuspended)
            {
                return;
            }

            Span newCurrentSpanStyle = this.Document.GetCurrentSpanStyle();
            Paragraph newCurrentParagraphStyle = this.Document.GetCurrentParagraphStyle();

            // The editing style is rebuilt from scratch. It is cleared, the paragraph values are
            // copied, then the span values are copied on top, so a property set on both ends up
            // with the span's value. The internal-change flag covers only the copy, and the
            // finally resets it even if a copy throws.
            if (this.currentEditingStyle != null)
            {
                this.currentSpanStyleChangesInternally = true;
                try
                {
                    this.currentEditingStyle.Clear();
                    this.currentEditingStyle.CopyPropertiesFrom(newCurrentParagraphStyle.ExtractStyleFromProperties());
                    this.currentEditingStyle.CopyPropertiesFrom(newCurrentSpanStyle.ExtractStyleFromProperties());
                }
                finally
                {
                    this.currentSpanStyleChangesInternally = false;
                }
            }

            bool stylePropertiesHasChanged = false;
            bool baseStyleHasChanged = false;

            // Shared by both passes below; it records any property change raised while
            // CreateExactCopy overwrites a current style.
            StylePropertyChangeEventHandler handler = (s, a) =>
                {
                    stylePropertiesHasChanged = true;
                };

            this.CurrentParagraphStyle.PropertyValueChanged += handler;
            this.suspendStyleChangeEvents = true;

            // The flag ends up true if the local values differ before the copy, or if the copy
            // itself raises a property change through the handler. The style name is compared
            // separately because a switch of base style alone does not show up in the local
            // values.
            stylePropertiesHasChanged = !this.CurrentParagraphStyle.HasSameLocalValues(newCurrentParagraphStyle);
            baseStyleHasChanged = this.CurrentParagraphStyle.StyleName != newCurrentParagraphStyle.StyleName;
            this.CurrentParagraphStyle.CreateExactCopy(newCurrentParagraphStyle);

            this.suspendStyleChangeEvents = false;
            this.CurrentParagraphStyle.PropertyValueChanged -= handler;

            // Fires at most one notification per pass. For example, moving the caret between two
            // paragraphs with the same style name and the same local values raises nothing.
            if (stylePropertiesHasChanged || baseStyleHasChanged)
            {
                this.OnCurrentParagraphStyleChanged();
            }

            // Reset so the paragraph result cannot trigger the span notification;
            // baseStyleHasChanged is overwritten in the span pass anyway.
            stylePropertiesHasChanged = false;
            this.CurrentSpanStyle.PropertyValueChanged += handler;
            this.suspendStyleChangeEvents = true;

            stylePropertiesHasChanged = !this.CurrentSpanStyle.HasSameLocalValues(newCurrentSpanStyle);
            baseStyleHasChanged = this.CurrentSpanStyle.StyleName != newCurrentSpanStyle.StyleName;
            this.CurrentSpanStyle.CreateExactCopy(newCurrentSpanStyle);

            this.suspendStyleChangeEvents = false;
            this.CurrentSpanStyle.PropertyValueChanged -= handler;

            if (stylePropertiesHasChanged || baseStyleHasChanged)
            {
                this.OnCurrentSpanStyleChanged();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SuspendUpdateLayout()
        {
            // Suspension nests. Every call must be matched by one ResumeUpdateLayout, and layout
            // stays suspended while the counter is above zero.
            this.suspendUpdateLayoutCounter++;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResumeUpdateLayout(bool updateLayout = true)
        {
            // Decrements before checking, so a Resume without a matching Suspend throws. Layout
            // runs only when the outermost Resume brings the counter to zero with updateLayout
            // true. For example, Suspend, Suspend, Resume, Resume updates once, at the second
            // Resume; passing false there leaves the refresh to a later call.
            this.suspendUpdateLayoutCounter--;
            if (suspendUpdateLayoutCounter < 0)
            {
                throw new InvalidOperationException("ResumeUpdateLayout called more times than SuspendUpdateLayout.");
            }

            if (updateLayout && this.suspendUpdateLayoutCounter == 0)
            {
                this.UpdateEditorLayout();
            }
        }

        /// <summary>
        /// Read inside the update action when it runs, not when it is queued. A deferred update
        /// that fires while layout is suspended is therefore dropped.
        /// </summary>
        private bool LayoutUpdateSuspended
        {
            get
            {
                return this.suspendUpdateLayoutCounter > 0;
            }
        }

        /// <summary>
        /// Synchronous refresh used after toggling bookmarks and selecting a comment, so the change
        /// is visible before the method returns.
        /// </summary>
        internal void UpdateEditorLayoutCommandCallback()
        {
            this.UpdateEditorLayout(false);
        }

        public void UpdateEditorLayout()
        {
            this.UpdateEditorLayout(false);
        }

        public void UpdateEditorLayout(bool async)
        {
            this.UpdateEditorLayout(focusCarret: false, updateCaretSize: true, async: async);
        }

        /// <summary>
        /// Every public overload lands here with focusCarret false and updateCaretSize true; only
        /// the async flag varies.
        /// </summary>
        private void UpdateEditorLayout(bool focusCarret, bool updateCaretSize, bool async)
        {
            Action updateAction = () =>
            {
                if (this.LayoutUpdateSuspended)
                {
                    return;
                }

                // Without a presenter there is nothing to draw, so the document is at least
                // measured and arranged at its default size, which keeps its layout usable for
                // positions and editing.
                if (this.activeEditorPresenter == null)
                {
                    if (this.document != null)
                    {
                        this.document.MeasureAndArrangeInDefaultSize();
                    }
                    return;
                }

                // The layout is invalidated before the presenter's UpdateLayout call so that the
                // presenter actually re-measures. The caret is then focused or resized against the
                // new layout.
                this.InvalidateEditorLayout();
                this.activeEditorPresenter.UpdateLayout();
                if (focusCarret)
                {
                    this.activeEditorPresenter.FocusCaret();
                }
                if (updateCaretSize)
                {
                    this.activeEditorPresenter.UpdateCaretSize();
                }
             };

            // The deferred path builds its DelayedExecution once, from the first action, and
            // reuses it afterwards. Later async calls therefore run that first closure with its
            // flag values, which is harmless here because every caller in this file passes the
            // same flags.
            if (!async)
            {
                updateAction();
            }
            else
            {
                if (this.updateLayoutDelayedExecution == null)
                {
                    this.updateLayoutDelayedExecution = new DelayedExecution(updateAction, 5);
                }
                this.updateLayoutDelayedExecution.Execute(true);
            }
        }

        /// <summary>
        /// Does nothing until the template's content presenter exists. The presenter type is
        /// computed even when a custom presenter is set, and a custom presenter always wins over
        /// it.
        /// </summary>
        private void InitActiveEditorPresenter(bool clearTextRelatedObjectPools = false)
        {
            if (this.contentPresenter == null)
            {
                return;
            }

            // Focus is recorded before the old presenter is detached, because detaching may move
            // focus away from this control.
            bool isFocused = TelerikHelper.GetFocusedElement(this) == this;
            this.IsTabStop = false;

            Type presenterType = this.GetDocumentEditorPresenterTypeForDocument(this.Document);

            if (this.activeEditorPresenter != null)
            {
                // Focus on either the control or the outgoing presenter counts. The old presenter
                // is told about the change and unhooked from this owner before the new one is
                // created.
                isFocused |= this.ActiveEditorPresenter.IsFocused;
                this.activeEditorPresenter.DoOnDocumentChanging();
                this.activeEditorPresenter.Owner = null;
            }

            // Cleared only on request, and before the new presenter exists, so the new presenter
            // does not pick up pooled text visuals from the old layout.
            if (clearTextRelatedObjectPools)
            {
                this.uiManager.ObjectPool.ClearPool(ObjectPool.PoolId.RunPool);
                this.uiManager.ObjectPool.ClearPool(ObjectPool.PoolId.SpaceRunPool);
                this.uiManager.ObjectPool.ClearPool(ObjectPool.PoolId.TextBlockPool);
            }

            if (this.customEditorPresenter != null)
            {
                this.activeEditorPresenter = this.customEditorPresenter;
            }
            else
            {
                // Requires the presenter type to have a public parameterless constructor.
                this.activeEditorPresenter = (IDocumentEditorPresenter)Activator.CreateInstance(presenterType);
            }

            this.contentPresenter.Content = this.activeEditorPresenter;
            this.activeEditorPresenter.Owner = this;

            // A read-only control hides the caret right after the new presenter is attached.
            if (this.IsReadOnly)
            {
                this.activeEditorPresenter.HideCaret();
            }

            // Focus is restored through the dispatcher, so it runs after the new presenter has
            // been placed into the visual tree.
            if (isFocused)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.Focus();
                    }));
            }
        }

        /// <summary>
        /// With no document, documentEditor becomes null, so the forwarding commands below need a
        /// document to be set. A new editor is created for each document and gets this control's
        /// AcceptsReturn value.
        /// </summary>
        private void InitDocumentEditor()
        {
            if (this.document == null)
            {
                this.documentEditor = null;
                return;
            }

            this.documentEditor = new RadDocumentEditor(this.document);

            this.SynchDocumentEditorProperties();
        }

        /// <summary>
        /// AcceptsReturn is the only property mirrored, and a null editor is skipped.
        /// </summary>
        private void SynchDocumentEditorProperties()
        {
            if (this.documentEditor != null)
            {
                this.documentEditor.AcceptsReturn = this.AcceptsReturn;
            }
        }

        /// <summary>
        /// Finds the inline whose formatting applies at the caret. When the caret's box is an
        /// annotation marker, it first walks back over markers inside the same parent element. If
        /// that runs off the start, it walks forward from the caret's box instead, and a span
        /// reached either way is returned.
        /// </summary>
        private Inline GetCaretInline()
        {
            InlineLayoutBox inlineBox = this.document.CaretPosition.GetCurrentInlineBox();

            if (inlineBox is AnnotationMarkerLayoutBox)
            {
                while (inlineBox is AnnotationMarkerLayoutBox)
                {
                    inlineBox = (InlineLayoutBox)inlineBox.GetPreviousSiblingForDocumentElement(inlineBox.Parent.AssociatedDocumentElement);
                }

                // Reached when only markers precede the caret within the parent element.
                if (inlineBox == null)
                {
                    inlineBox = document.CaretPosition.GetCurrentInlineBox();
                    while (inlineBox is AnnotationMarkerLayoutBox)
                    {
                        inlineBox = (InlineLayoutBox)inlineBox.GetNextSiblingForDocumentElement(inlineBox.Parent.AssociatedDocumentElement);
                    }
                }

                if (inlineBox is SpanLayoutBox)
                {
                    return inlineBox.AssociatedInline;
                }
            }

            SpanLayoutBox spanBox = inlineBox as SpanLayoutBox;

            // A non-span box, or a marker walk that ended on null or on a non-span box, falls back
            // to the inline of the caret's own box.
            if (spanBox == null)
            {
                InlineLayoutBox line = document.CaretPosition.GetCurrentInlineBox();
                return line.AssociatedInline;
            }

            // The span before the caret is preferred when nothing is selected, or the selection
            // ends at the caret, and the caret sits at offset zero of its span. Example: with bold
            // "ab" followed by plain "cd" and the caret before "c", the bold span is returned. A
            // previous sibling that is not a span keeps the current span.
            Span span = (Span)spanBox.AssociatedDocumentElement;

            // NB: For some reason if selection end is exactly at the caret then we get different span styles in Bold? button toggle state 
            if (Document.Selection.IsEmpty || document.Selection.Ranges.Last.EndPosition == Document.CaretPosition)
            {
                SpanLayoutBox previousSpanLayoutBox = spanBox.GetPreviousSiblingForDocumentElement(spanBox.Parent.AssociatedDocumentElement) as SpanLayoutBox;

                if (document.CaretPosition.GetCurrentPositionInSpan() == 0 && previousSpanLayoutBox != null)
                {
                    span = (Span)previousSpanLayoutBox.AssociatedDocumentElement;
                }
            }

            return span;
        }

        /// <summary>
        /// Filled by composition when an export exists. AllowDefault leaves it null otherwise, and
        /// HandlePresenterKeyDown then creates a DefaultInputHandler on first use.
        /// </summary>
        [Import(typeof(IRichTextBoxInputHandler), AllowDefault = true)]
        public IRichTextBoxInputHandler InputHandler { get; set; }

        /// <summary>
        /// Non-null only while a key-down is being processed; Cut, Copy and Paste read it through
        /// GetLastKeyEventArgs.
        /// </summary>
        internal PreviewEditorKeyEventArgs CachedLastPreviewKeyEventArgs { get; private set; }

        internal void HandlePresenterKeyDown(PreviewEditorKeyEventArgs e)
        {
            // NB: This could have been a proper event or command, but at least on key-down it wouldn't work as expected - e.g. if a user uses 'ctrl+c' before we can cache the value, the key-down event will be swalled by Clipboard.SetData. So we must cache it before-hand.
            this.CachedLastPreviewKeyEventArgs = e;

            this.OnPreviewEditorKeyDown(e);

            // Either flag stops default handling. On this early return the cached args are not
            // cleared and stay until the next key-down replaces them.
            if (e.SuppressDefaultAction || e.OriginalArgs.Handled)
            {
                return;
            }

            if (this.InputHandler == null)
            {
                this.InputHandler = new DefaultInputHandler();
            }

            // The handler's result decides whether the original key event counts as handled. The
            // cache is cleared afterwards, so commands called outside key handling see null.
            e.OriginalArgs.Handled = this.InputHandler.HandleInput(this, e);

            this.CachedLastPreviewKeyEventArgs = null;
        }

        /// <summary>
        /// With a selection, the property's value at the start of the first range is copied into
        /// CurrentSpanStyle, so a following toggle flips from the state of that span. An empty
        /// selection, or no span box at that position, leaves the current style untouched.
        /// </summary>
        private void UpdateCurrentSpanStyleBeforeToggleCommand(IStylePropertyDefinition propertyDefinition)
        {
            if (!this.Document.Selection.IsEmpty)
            {
                SpanLayoutBox spanLayoutBox = this.Document.Selection.Ranges.First.StartPosition.GetCurrentSpanBox();

                if (spanLayoutBox != null)
                {
                    object propertyValue = spanLayoutBox.AssociatedSpan.GetStyleProperty(propertyDefinition).GetValueAsObject(null);
                    this.CurrentSpanStyle.SetPropertyValue(propertyDefinition, propertyValue);
                }
            }
        }

        public void ToggleHeaderFooterEditingMode()
        {
            this.IsInHeaderFooterEditMode = !this.IsInHeaderFooterEditMode;
        }

        public void ToggleFormattingSymbols()
        {
            this.ShowFormattingSymbols = !this.ShowFormattingSymbols;
        }

        public void ToggleComments()
        {
            this.ShowComments = !this.ShowComments;
        }

        /// <summary>
        /// Bookmark visibility is a document property, so this method refreshes the layout itself,
        /// synchronously.
        /// </summary>
        public void ToggleBookmarks()
        {
            this.Document.ShowBookmarks = !this.Document.ShowBookmarks;
            this.UpdateEditorLayoutCommandCallback();
        }

        public void Undo()
        {
            this.documentEditor.Undo();
        }

        public void Redo()
        {
            this.documentEditor.Redo();
        }

        /// <summary>
        /// The undo-group calls keep no state on the control; they forward directly to the document
        /// editor.
        /// </summary>
        public void BeginUndoGroup()
        {
            this.documentEditor.BeginUndoGroup();
        }

        public void CancelUndoGroup()
        {
            this.documentEditor.CancelUndoGroup();
        }

        public void EndUndoGroup()
        {
            this.documentEditor.EndUndoGroup();
        }

        public void EndUndoGroup(string groupDisplayText)
        {
            this.documentEditor.EndUndoGroup(groupDisplayText);
        }

        /// <summary>
        /// The cached key args are passed on, or null when the command was not raised during key
        /// handling. Paste also passes CurrentSpanStyle.
        /// </summary>
        public void Cut()
        {
            this.documentEditor.Cut(this.GetLastKeyEventArgs());
        }

        public void Copy()
        {
            this.documentEditor.Copy(this.GetLastKeyEventArgs());
        }

        public void Paste()
        {
            this.documentEditor.Paste(this.CurrentSpanStyle, this.GetLastKeyEventArgs());
        }

        private KeyEventArgs GetLastKeyEventArgs()
        {
            if (this.CachedLastPreviewKeyEventArgs == null)
            {
                return null;
            }

            return this.CachedLastPreviewKeyEventArgs.OriginalArgs;
        }

        public void MoveSelection(DocumentPosition position, bool deleteSelection)
        {
            this.documentEditor.MoveSelection(position, deleteSelection);
        }

        /// <summary>
        /// The bool result of the interface method is discarded here.
        /// </summary>
        public void Delete(bool deletePrevious)
        {
            ((IDocumentEditor)this).Delete(deletePrevious);
        }

        bool IDocumentEditor.Delete(bool deletePrevious)
        {
            bool deleted = false;

            // The delete and both formatting resets go into one undo group named after the
            // localized delete command, so a single undo restores the text and its formatting
            // together.
            if (this.ShouldClearLastParagraphStyle(deletePrevious))
            {
                using (UndoGroupScope undoGroup = new UndoGroupScope(this.documentEditor.Document, LocalizationManager.GetString("Documents_Commands_DeleteCommand_Name")))
                {
                    deleted = this.documentEditor.Delete(deletePrevious);
                    this.documentEditor.ClearParagraphFormatting();

                    var context = new Documents.Commands.Styles.Spans.ChangeSpanStyleCommandBaseContext(this.Document);
                    Documents.Commands.DocumentCommands.ClearSpanFormatting.Execute(context);
                }
            }
            else
            {
                deleted = this.documentEditor.Delete(deletePrevious);
            }

            return deleted;
        }

        /// <summary>
        /// True in two cases. The first is a forward delete in an empty document. The second is
        /// track changes being off with one selection range running from the very start to the very
        /// end of the document, as after select-all then Backspace. With track changes on, a
        /// whole-document selection takes the plain delete path.
        /// </summary>
        private bool ShouldClearLastParagraphStyle(bool deletePrevious)
        {
            if (this.Document.IsEmpty && !deletePrevious)
            {
                return true;
            }

            var selection = this.Document.Selection;
            if (!this.IsTrackChangesEnabled && selection.Ranges.Count == 1 && DocumentPosition.IsAtDocumentStart(selection.Ranges.First.StartPosition) && DocumentPosition.IsAtDocumentEnd(selection.Ranges.First.EndPosition))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The bool result of the interface method is discarded here.
        /// </summary>
        public void Insert(string text)
        {
            ((IDocumentEditor)this).Insert(text);
        }

        bool IDocumentEditor.Insert(string text)
        {
            // Measured and arranged first, then the text is inserted with the current span style
            // and the AcceptsReturn setting.
            this.Document.EnsureDocumentMeasuredAndArranged();
            return this.documentEditor.InsertFromUI(text, this.CurrentSpanStyle, this.AcceptsReturn);
        }

        /// <summary>
        /// Moves the caret to the given position, where it stays afterwards, then inserts through
        /// the plain editor call, which is given neither the current span style nor AcceptsReturn.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Insert(string text, DocumentPosition insertionPosition)
        {
            this.Document.CaretPosition.MoveToPosition(insertionPosition);
            this.documentEditor.Insert(text);
        }

        #region ExplicitInsertion

        /// <summary>
        /// Page, line, column and section breaks are silently ignored when AcceptsReturn is false.
        /// InsertParagraph and InsertLine below forward without this check.
        /// </summary>
        public void InsertPageBreak()
        {
            if (!this.AcceptsReturn)
            {
                return;
            }

            this.documentEditor.InsertPageBreak();
        }

        public void InsertLineBreak()
        {
            if (!this.AcceptsReturn)
            {
                return;
            }

            this.documentEditor.InsertLineBreak();
        }

        public void InsertColumnBreak()
        {
            if (!this.AcceptsReturn)
            {
                return;
            }

            this.documentEditor.InsertColumnBreak();
        }
        
        public void InsertSectionBreak()
        {
            // The parameterless overload inserts a next-page section break.
            this.InsertSectionBreak(SectionBreakType.NextPage);
        }

        public void InsertSectionBreak(SectionBreakType sectionBreakType)
        {
            if (!this.AcceptsReturn)
            {
                return;
            }

            this.documentEditor.InsertSectionBreak(sectionBreakType, this.currentSpanStyle);
        }

        public void InsertInline(Inline inline)
        {
            this.documentEditor.InsertInline(inline);
        }

        public void InsertInline(Inline inline, DocumentPosition documentPosition)
        {
            this.documentEditor.InsertInline(inline, documentPosition);
        }

        public void InsertParagraph()
        {
            this.documentEditor.InsertParagraph();
        }

        public void InsertLine(string text)
        {
            this.documentEditor.InsertLine(text);
        }

        public void InsertFragment(DocumentFragment documentFragment)
        {
            this.documentEditor.InsertFragment(documentFragment);
        }

        public void InsertFragment(DocumentFragment documentFragment, DocumentPosition documentPosition)
        {
            this.documentEditor.InsertFragment(documentFragment, documentPosition);
        }

        #region Hyperlinks

        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, IEnumerable<Inline> inlines)
        {
            this.documentEditor.InsertHyperlink(hyperlinkInfo, inlines);
        }

        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, string hyperlinkText)
        {
            this.documentEditor.InsertHyperlink(hyperlinkInfo, hyperlinkText);
        }

        /// <summary>
        /// The style argument is ignored and the document's hyperlink style applies.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Obsolete("The parameter hyperlinkStyle is not used. The document hyperlink style will be used instead")]
        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, string hyperlinkText, StyleDefinition hyperlinkStyle)
        {
            this.documentEditor.InsertHyperlink(hyperlinkInfo, hyperlinkText);
        }

        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo)
        {
            this.documentEditor.InsertHyperlink(hyperlinkInfo);
        }

        [Obsolete("The parameter hyperlinkStyle is not used. The document hyperlink style will be used instead")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertHyperlink(HyperlinkInfo hyperlinkInfo, StyleDefinition hyperlinkStyle)
        {
            this.documentEditor.InsertHyperlink(hyperlinkInfo);
        }

        public void RemoveHyperlink()
        {
            this.documentEditor.DeleteHyperlink();
        }

        /// <summary>
        /// Routes through RemoveHyperlink, so both entry points run the same editor call.
        /// </summary>
        void IDocumentEditor.DeleteHyperlink()
        {
            this.RemoveHyperlink();
        }

        void IDocumentEditor.DeleteHyperlink(HyperlinkRangeStart rangeStart)
        {
            this.documentEditor.DeleteHyperlink(rangeStart);
        }
        #endregion

        public void InsertImage(Stream imageStream, string extension)
        {
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // SetSourceEx may replace both the stream and the extension, and the returned stream
            // is the one stored in the image inline.
            imageStream = bitmapImage.SetSourceEx(imageStream, ref extension);
            bitmapImage.EndInit();

            Padding documentPageMargin = this.Document.CaretPosition.GetCurrentSectionBox().AssociatedSection.ActualPageMargin;
            double width = bitmapImage.PixelWidth;
            double height = bitmapImage.PixelHeight;

            // An image that reports no pixel size is inserted at 10 by 10.
            if (width == 0 || height == 0)
            {
                width = 10;
                height = 10;
            }

            double resultedWidth = width;
            double resultedHeight = height;

            // In paged mode each side is capped separately to the page size minus the margins of
            // the caret's section. In other modes the natural size is kept.
            if (this.Document.LayoutMode == DocumentLayoutMode.Paged)
            {
                Section section = this.Document.CaretPosition.GetCurrentSectionBox().AssociatedSection;
                var size = section.ActualPageSize;

                var documentPreferedSizeWidth = size.Width - (documentPageMargin.Left + documentPageMargin.Right);
                var documentPreferedSizeHeight = size.Height - (documentPageMargin.Top + documentPageMargin.Bottom);

                resultedWidth = Math.Min(documentPreferedSizeWidth, resultedWidth);
                resultedHeight = Math.Min(documentPreferedSizeHeight, resultedHeight);
            }


            // Restores the aspect ratio after clamping. Example: a 2000x1000 image with a 600x900
            // content area clamps to 600x900. The ratio is 2, so width is min(600, 1800), which is
            // 600, and height is 300. A 500x1500 image clamps to 500x900 with ratio 1/3, giving
            // width min(500, 300), which is 300, and height 900.
            double imageRatio = width / height;
            resultedWidth = Math.Min(resultedWidth, resultedHeight * imageRatio);
            resultedHeight = resultedWidth / imageRatio;

            Size size2 = new Size(resultedWidth, resultedHeight);

            ImageInline imageInline = new ImageInline(imageStream, size2, extension);

            this.documentEditor.InsertInline(imageInline);
        }

        #region Comment

        /// <summary>
        /// After inserting, the comment's range start is looked up. If found, its range is selected
        /// and the insertion traced; otherwise nothing is selected or traced.
        /// </summary>
        public void InsertComment(Comment comment)
        {
            this.documentEditor.InsertComment(comment);

            CommentRangeStart inserted = this.document.GetCommentRangeStartByComment(comment);
            if (inserted != null)
            {
                this.Document.Selection.SelectAnnotationRange(inserted);
                RichTextBoxAnalyticsHelper.TraceCommentInserted(this);
            }
        }

        public void DeleteComment()
        {
            // While a comment is selected, this control is made the active main-document editor
            // before the delete. The deletion is traced whether or not anything was removed.
            if (this.SelectedComment != null)
            {
                this.SetActiveDocumentEditorInternal(this, DocumentEditorType.MainDocument);
            }

            this.documentEditor.DeleteComment();
            RichTextBoxAnalyticsHelper.TraceCommentDeleted(this);
        }

        public void DeleteComment(CommentRangeStart commentRangeStart)
        {
            CommentRangeEnd commentRangeEnd = (CommentRangeEnd)commentRangeStart.End;
            // Switches back to the main document only when the selected comment is the one being
            // deleted; End must be a CommentRangeEnd for the cast.
            if (this.SelectedComment != null && this.SelectedComment == commentRangeEnd.Comment)
            {
                this.SetActiveDocumentEditorInternal(this, DocumentEditorType.MainDocument);
            }

            this.documentEditor.DeleteComment(commentRangeStart);
            RichTextBoxAnalyticsHelper.TraceCommentDeleted(this);
        }

        public void DeleteAllComments()
        {
            // Always switches back, since every comment, including a selected one, is removed.
            this.SetActiveDocumentEditorInternal(this, DocumentEditorType.MainDocument);

            this.documentEditor.DeleteAllComments();
            RichTextBoxAnalyticsHelper.TraceCommentDeleted(this);
        }

        public void SetSelectedComment(CommentRangeStart commentStart)
        {
            // The comment is taken from the range end, and the layout is refreshed at once so the
            // selection shows.
            this.SelectedComment = ((CommentRangeEnd)commentStart.End).Comment;
            this.UpdateEditorLayoutCommandCallback();
        }

        /// <summary>
        /// Each call raises CommentShowing with fresh default settings. Handlers may change them or
        /// assign new ones through the args, and whatever the args hold afterwards is returned.
        /// </summary>
        public CommentAppearanceSettings GetApperanceSettingsForComment(Comment comment)
        {
            CommentAppearanceSettings appearanceSettings = new CommentAppearanceSettings();

            CommentShowingEventArgs e = new CommentShowingEventArgs(comment, appearanceSettings);
            this.OnCommentShowing(e);

            return e.AppearanceSettings;
        }

        public void GoToPreviousComment()
        {
            // NB: go to the previous comment and if no previous comments are found go to the end of the document and search for previous comments
            CommentRangeStart previousComment = this.Document.GoToPreviousComment();

            // The selected comment is cleared before asking. If the user confirms, the search
            // restarts from the document's last position. If they cancel, or nothing is found
            // again, no comment is selected.
            if (previousComment == null)
            {
                this.ClearSelectedComment();

                MessageBoxResult result = MessageBox.Show(LocalizationManager.GetString("Documents_RadRichTextBox_ContinueToPreviousCommentFromEndOfDocument"), string.Empty, MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    this.Document.CaretPosition.MoveToLastPositionInDocument();
                    previousComment = this.Document.GoToPreviousComment();
                }
            }

            if (previousComment != null)
            {
                // Header/footer editing is left before selecting, so the selected comment lies in
                // the main document view.
                if (this.IsInHeaderFooterEditMode)
                {
                    this.IsInHeaderFooterEditMode = false;
                }

                this.SetSelectedComment(previousComment);
            }
        }

        public void GoToNextComment()
        {
            // NB: go to the next comment and if no next comments are found go to the beginning of the document and search for next comments
            CommentRangeStart nextComment = this.Document.GoToNextComment();

            // Mirrors GoToPreviousComment, restarting from the document's first position after
            // confirmation.
            if (nextComment == null)
            {
                this.ClearSelectedComment();

                MessageBoxResult result = MessageBox.Show(LocalizationManager.GetString("Documents_RadRichTextBox_ContinueToNextCommentFromBeginningOfDocument"), string.Empty, MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    this.Document.CaretPosition.MoveToFirstPositionInDocument();
                    nextComment = this.Document.GoToNextComment();
                }
            }

            if (nextComment != null)
            {
                if (this.IsInHeaderFooterEditMode)
                {
                    this.IsInHeaderFooterEditMode = false;
                }

                this.SetSelectedComment(nextComment);
            }
        }

        /// <summary>
        /// Focus returns to the control only when a comment was actually selected.
        /// </summary>
        private void ClearSelectedComment()
        {
            if (this.SelectedComment != null)
            {
                this.SelectedComment = null;
                this.Focus();
            }
        }
        #endregion Comment

        #region Bookmark

        public void DeleteBookmark(BookmarkRangeStart bookmarkRangeStart)
        {
            this.documentEditor.DeleteBookmark(bookmarkRangeStart);
        }

        public void DeleteBookmark(string bookmarkName)
        {
            this.documentEditor.DeleteBookmark(bookmarkName);
        }

        public void InsertBookmark(string bookmarkName)
        {
            this.documentEditor.InsertBookmark(bookmarkName);
        }

        #endregion

        #region Permission

        /// <summary>
        /// The permission and annotation methods in these regions pass their arguments unchanged to
        /// documentEditor.
        /// </summary>
        public void InsertPermissionRange(IEnumerable<PermissionRangeInfo> permissionInfos)
        {
            this.documentEditor.InsertPermissionRange(permissionInfos);
        }

        public void DeletePermissionRange(PermissionRangeStart permissionRangeStart)
        {
            this.documentEditor.DeletePermissionRange(permissionRangeStart);
        }

        void IDocumentEditor.UpdatePermissionRanges(IEnumerable<PermissionRangeInfo> permissionsToAdd, IEnumerable<PermissionRangeInfo> permissionsToRemove)
        {
            this.documentEditor.UpdatePermissionRanges(permissionsToAdd, permissionsToRemove);
        }
        #endregion

        #region Annotation

        public void InsertAnnotationRange(AnnotationRangeStart rangeStart, AnnotationRangeEnd rangeEnd)
        {
            this.documentEditor.InsertAnnotationRange(rangeStart, rangeEnd);
        }

        public void DeleteAnnotationRange(AnnotationRangeStart rangeStart)
        {
            this.documentEditor.DeleteAnnotationRange(rangeStart);
        }

        public void SplitAnnotationRange(AnnotationRangeStart rangeStart, DocumentPosition position)
        {
            this.documentEditor.SplitAnnotationRange(rangeStart, position);
        }

        public void SplitAnnotationRange(AnnotationRangeStart rangeStart)
        {
            this.documentEditor.SplitAnnotationRange(rangeStart);
        }

        #endregion

        #endregion ExplicitInsertion

        public void ChangeLayoutMode(DocumentLayoutMode layoutMode)
        {
            // Sets the LayoutMode property directly and does not go through the document editor.
            this.LayoutMode = layoutMode;
        }

        public void ChangeDocumentElementTag(DocumentElement element, string tag)
        {
            this.documentEditor.ChangeDocumentElementTag(element, tag);
        }

        /// <summary>
        /// Uses the three-argument overload with true and returns its out value.
        /// </summary>
        public string GetContent(string format)
        {
            string content;
            this.GetContent(format, true, out content);
            return content;
        }
    }
}
