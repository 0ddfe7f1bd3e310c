/*
 * Exposes the rich text box's document-editing operations and the entry points that open its
 * editing dialogs. Section-column and line-breaking changes are forwarded to the shared
 * documentEditor field. The sections that column changes target come from the header/footer
 * editing context or from the current selection. Most Show methods do nothing when their dialog
 * property is null; otherwise they synchronize the dialog's theme with the control, build a
 * context or callbacks bound to this control, and hand them to the dialog. The document then
 * changes only when the dialog invokes those callbacks. The last helpers add or update custom
 * style and list style definitions in the document's style repository and list manager.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Extensibility;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.BibliographicReferences;

#endregion

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Represents a rich text editor that cones the Office 2010 (Word) functionality.
	/// </summary>
	public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
	{
        #region Document Editor

        /// <summary>
        /// Changes the Section's column layout.
        /// </summary>
        /// <param name="sectionColumns">The new Section column layout</param>
        public void ChangeSectionColumns(SectionColumnCollection sectionColumns)
        {
            // The target sections come from GetCurrentSections. In header/footer edit mode only
            // the section that owns the header or footer being edited changes; otherwise every
            // section touched by the selection changes.
            this.documentEditor.ChangeSectionColumns(sectionColumns, this.GetCurrentSections());
        }

        /// <summary>
        /// Changes the Section's column layout.
        /// </summary>
        /// <param name="sectionColumnsLayout">The new Section column layout</param>
        public void ChangeSectionColumns(SectionColumnsLayout sectionColumnsLayout)
        {
            // This overload passes a layout value instead of an explicit column collection, and
            // picks its target sections in the same way as the overload above.
            this.documentEditor.ChangeSectionColumns(sectionColumnsLayout, this.GetCurrentSections());
        }

        /// <summary>
        /// Resolves one section. In header/footer edit mode the header context is checked before
        /// the footer context, so the header's section wins when both are set. In every other case
        /// it uses the section box at the caret, and it returns null when the caret has no section
        /// box.
        /// </summary>
        internal Section GetCurrentSection()
        {
            if (this.IsInHeaderFooterEditMode)
            {
                if (this.CurrentEditingContext.HeaderContext != null)
                {
                    return this.CurrentEditingContext.HeaderContext.CurrentSection;
                }

                if (this.CurrentEditingContext.FooterContext != null)
                {
                    return this.CurrentEditingContext.FooterContext.CurrentSection;
                }
            }

            // This caret-based lookup also runs in header/footer edit mode when neither the header
            // context nor the footer context is set.
            SectionLayoutBox sectionBox = this.Document.CaretPosition.GetCurrentSectionBox();
            if (sectionBox != null)
            {
                return sectionBox.AssociatedSection;
            }

            return null;
        }

        /// <summary>
        /// Gives the column-change methods a single shape of result whether the control is editing
        /// a header/footer or the main body.
        /// </summary>
        internal IEnumerable<Section> GetCurrentSections()
        {
            if (this.IsInHeaderFooterEditMode)
            {
                Section section = this.GetCurrentSection();
                // Wraps the single section in a one-element sequence. That element is null when
                // GetCurrentSection found nothing, so callers can receive a sequence containing
                // null rather than an empty one.
                return Enumerable.Repeat(section, 1);
            }

            // Outside header/footer mode every section that the selection spans is returned, not
            // just the caret's section.
            return this.Document.GetSelectedSections();
        }

        /// <summary>
        /// Changes the IsStrictLineBreakingRuleEnabled of the document.
        /// </summary>
        /// <param name="value">The new value of the IsStrictLineBreakingRuleEnabled property.</param>
        public void ChangeDocumentIsStrictLineBreakingRuleEnabled(bool value)
        {
            // The line-breaking setters here and below act on document-wide settings, so unlike
            // the column changes they do not depend on the caret or the selection.
            this.documentEditor.ChangeDocumentIsStrictLineBreakingRuleEnabled(value);
        }

        /// <summary>
        /// Changes the document LineBreakingRuleLanguage value.
        /// </summary>
        /// <param name="lineBreakingRuleLanguage">The new LineBreakingRuleLanguage value.</param>
        public void ChangeDocumentLineBreakingRuleLanguage(LineBreakingRuleLanguage lineBreakingRuleLanguage)
        {
            this.documentEditor.ChangeDocumentLineBreakingRuleLanguage(lineBreakingRuleLanguage);
        }

        /// <summary>
        /// Changes the document NoLineBreaksAfterRule in the current document.
        /// </summary>
        /// <param name="lineBreakingCharacterRule">The new NoLineBreaksAfterRule value.</param>
        public void ChangeDocumentNoLineBreaksAfterRule(LineBreakingRule lineBreakingCharacterRule)
        {
            this.documentEditor.ChangeDocumentNoLineBreaksAfterRule(lineBreakingCharacterRule);
        }

        /// <summary>
        /// Changes the document NoLineBreaksBeforeRule in the current document.
        /// </summary>
        /// <param name="lineBreakingCharacterRule">The new NoLineBreaksBeforeRule value.</param>
        public void ChangeDocumentNoLineBreaksBeforeRule(LineBreakingRule lineBreakingCharacterRule)
        {
            this.documentEditor.ChangeDocumentNoLineBreaksBeforeRule(lineBreakingCharacterRule);
        }

        #endregion

        #region Dialog Support

        #region Exports

        /// <summary>
        /// Satisfies the imports of the UI extensibility manager and, when spell checking is enabled, of the spell checker.
        /// </summary>
        public void SatisfyImports()
        {
            // The UI extensibility manager's imports are ensured first. The spell checker is
            // composed only while spell checking is enabled; when it is disabled this call leaves
            // the spell checker's imports untouched.
            this.uiExtensibilityManager.AssureImportsAreSatisfied();

            if (this.IsSpellCheckingEnabled)
            {
                RadCompositionInitializer.SatisfyImports(this.SpellChecker);
            }
        }

        #endregion

        #region Paragraph Properties

        /// <summary>
        /// Shows the paragraph properties dialog.
        /// </summary>
        public void ShowParagraphPropertiesDialog()
        {
            // Needs both the dialog and a document, because the starting values are read from the
            // paragraph box at the caret. That box's associated element is cast directly to
            // Paragraph.
            if (this.ParagraphPropertiesDialog != null && this.Document != null)
            {
                Paragraph currentParagraph = (Paragraph)this.Document.CaretPosition.GetCurrentParagraphBox().AssociatedDocumentElement;
                // The style extracted from the paragraph's own properties supplies the values the
                // dialog opens with.
                StyleDefinition paragraphStyle = currentParagraph.ExtractStyleFromProperties();

                // For a paragraph in a list, the paragraph's current LeftIndent and
                // FirstLineIndent are written into the style explicitly. The dialog therefore
                // opens with the indents the paragraph reports, not only those
                // ExtractStyleFromProperties produced.
                if (currentParagraph.IsInList)
                {
                    paragraphStyle.SetPropertyValue(Paragraph.LeftIndentProperty, currentParagraph.LeftIndent);
                    paragraphStyle.SetPropertyValue(Paragraph.FirstLineIndentProperty, currentParagraph.FirstLineIndent);
                }

                this.SynchronizeTheme(this.ParagraphPropertiesDialog);

                // ChangeParagraphStyle is the apply callback. ShowTabStopsPropertiesDialog is
                // passed so the tab stops dialog can be opened from inside this dialog.
                ParagraphPropertiesDialogContext settings = new ParagraphPropertiesDialogContext(paragraphStyle, this.ChangeParagraphStyle, this.ShowTabStopsPropertiesDialog, this);
                this.ParagraphPropertiesDialog.ShowDialog(settings);
            }
        }

        #endregion

        #region Font Properties

        /// <summary>
        /// Shows the Font Properties dialog.
        /// </summary>
        public void ShowFontPropertiesDialog()
        {
            if (this.FontPropertiesDialog != null)
            {
                SynchronizeTheme(this.FontPropertiesDialog);

                // ChangeSpanStyle applies the chosen font settings. The Normal style from the
                // document's repository is given to the context along with the callback.
                FontPropertiesDialogContext settings = new FontPropertiesDialogContext(this.ChangeSpanStyle, this.Document.StyleRepository[RadDocumentDefaultStyles.NormalStyleName], this);
                this.FontPropertiesDialog.ShowDialog(settings);
            }
        }

        #endregion

        #region Table Properties

        /// <summary>
        /// Shows the table properties dialog.
        /// </summary>
        public void ShowTablePropertiesDialog()
        {
            if (this.TablePropertiesDialog != null)
            {
                this.SynchronizeTheme(this.TablePropertiesDialog);

                // A new TablePropertiesEditor bound to this control is created on each opening.
                // The table borders dialog below uses the same kind of editor.
                TablePropertiesEditor editor = new TablePropertiesEditor(this);
                this.TablePropertiesDialog.ShowDialog(editor, this);
            }
        }

        /// <summary>
        /// Shows the table borders dialog.
        /// </summary>
        public void ShowTableBordersDialog()
        {
            if (this.TableBordersDialog != null)
            {
                this.SynchronizeTheme(this.TableBordersDialog);

                TablePropertiesEditor editor = new TablePropertiesEditor(this);
                this.TableBordersDialog.ShowDialog(editor, this);
            }
        }

        #endregion

        /// <summary>
        /// Shows the insert symbol window.
        /// </summary>
        public void ShowInsertSymbolWindow()
        {
            if (this.InsertSymbolWindow != null && this.Document != null)
            {
                // Builds the inserted symbol from the current span style. When that style
                // references a named style, the named style's properties are copied onto the span
                // and the reference is cleared, so the symbol keeps its formatting as local
                // properties. The chosen font then overrides the family, and the text is the
                // single chosen character.
                Action<char, FontFamily> insertSymbolCallback = (symbol, font) =>
                    {
                        Span span = new Span(this.CurrentSpanStyle);
                        if (this.CurrentSpanStyle.Style != null)
                        {
                            span.CopyPropertiesFromStyle(this.CurrentSpanStyle.Style);
                            span.Style = null;
                        }

                        span.FontFamily = font;
                        span.Text = symbol.ToString();

                        this.InsertInline(span);
                    };

                this.SynchronizeTheme(this.InsertSymbolWindow);
                // The window opens with the current span's font family as its starting font.
                this.InsertSymbolWindow.Show(insertSymbolCallback, this.CurrentSpanStyle.FontFamily, this);
            }
        }

        #region Hyperlink Dialog

        /// <summary>
        /// Shows the insert hyperlink dialog.
        /// </summary>
        public void ShowInsertHyperlinkDialog()
        {
            if (this.InsertHyperlinkDialog == null || this.Document == null)
            {
                return;
            }

            // A separate DocumentPosition is taken from the caret before the dialog opens, so
            // cancelling can move the caret back to where it was.
            var initialCaretPosition = new DocumentPosition(this.Document.CaretPosition, false);

            // The existing hyperlink info and the selected text pre-fill the dialog. selectedText
            // is captured now and compared with the dialog's result in the callback.
            HyperlinkInfo currentHyperlinkInfo = HyperlinkDialogSelectionHelper.GetCurrentHyperlinkInfo(this.Document);
            string selectedText = HyperlinkDialogSelectionHelper.GetSelectedTextForHyperlinkDialog(this.Document);

            Action<string, HyperlinkInfo> insertHyperlinkCallback = (linkText, linkInfo) =>
                {
                    // When the link text comes back empty or unchanged, the hyperlink is applied
                    // to the existing content. Otherwise a new span holding the typed text becomes
                    // the hyperlink's content.
                    if (string.IsNullOrEmpty(linkText) || linkText == selectedText)
                    {
                        this.InsertHyperlink(linkInfo);
                    }
                    else
                    {
                        // The new text is placed at the caret when nothing is selected, and at the
                        // start of the first selection range otherwise.
                        DocumentPosition startPosition = null;
                        if (this.Document.Selection.IsEmpty)
                        {
                            startPosition = this.Document.CaretPosition;
                        }
                        else
                        {
                            startPosition = this.Document.Selection.Ranges.First.StartPosition;
                        }

                        Span currentSpan = startPosition.GetCurrentInline() as Span;
                        Span previousSpan = startPosition.GetPreviousInline() as Span;

                        Span source = new Span(linkText);
                        // The new span copies formatting from the preceding span only when that
                        // span is in the same paragraph as the start position; otherwise it copies
                        // from the span at the position. For example, at the start of a paragraph
                        // the previous inline belongs to the earlier paragraph, so the current
                        // span's formatting is used. With neither span available, the text stays
                        // unformatted.
                        if (previousSpan != null && Object.ReferenceEquals(startPosition.GetCurrentParagraphBox().AssociatedParagraph, previousSpan.Parent))
                        {
                            source.CopyPropertiesFrom(previousSpan);
                        }
                        else if (currentSpan != null)
                        {
                            source.CopyPropertiesFrom(currentSpan);
                        }
                        
                        this.InsertHyperlink(linkInfo, new List<Inline> { source });
                    }
                };

            Action onCancelled = () =>
                {
                    this.Document.CaretPosition.MoveToPosition(initialCaretPosition);
                };

            // The bookmark names are captured once when the dialog opens, as the list of
            // in-document link targets.
            List<string> bookmarkNames = this.Document.GetAllBookmarks().Select(b => b.Name).ToList();

            this.SynchronizeTheme(this.InsertHyperlinkDialog);
            this.InsertHyperlinkDialog.ShowDialog(selectedText, currentHyperlinkInfo, bookmarkNames, insertHyperlinkCallback, onCancelled, this);
        }

        #endregion

		/// <summary>
		/// Shows the manage bookmarks dialog.
		/// </summary>
		public void ShowManageBookmarksDialog()
		{
			// Does not open while the selection has more than one range.
			if (this.ManageBookmarksDialog == null || this.Document == null || this.Document.Selection.Ranges.Count > 1)
			{
				return;
			}

			// Re-reads all bookmarks on every call, so the dialog sees inserts and deletes made
			// through the other callbacks. Alphabetical sorting orders by name. Any other sorting
			// type orders by an index derived from each bookmark's first layout box.
			Func<BookmarksSortingType, IEnumerable<BookmarkRangeStart>> getBookmarksCallback = (sortingType) =>
				{
					var bookmarks = document.GetAllBookmarks().ToList();

					IOrderedEnumerable<BookmarkRangeStart> orderedBookmars;
					if (sortingType == BookmarksSortingType.Alphabetically)
					{
						orderedBookmars = bookmarks.OrderBy(b => b.Name);
					}
					else
					{
						orderedBookmars = bookmarks.OrderBy(b => HierarchicalIndex.GetHierarchicalIndexByBox(b.FirstLayoutBox, 0));
					}

					return orderedBookmars;
				};

			// Bookmark insertion goes straight to the document editor at the current caret or
			// selection.
			Action<string> insertNewBookmark = (bookmarkName) =>
			{
				this.documentEditor.InsertBookmark(bookmarkName);
			};
			     
			Action<string> deleteBookmark = this.DeleteBookmark;
			
			// Unknown names are ignored. The caret first goes to the bookmark; then either its
			// content is selected, or for an empty bookmark the caret is placed just past the end
			// marker.
			Action<string> selectBookmarkContents = (bookmarkName) =>
			{
				var bookmarkRangeStart = this.document.GetBookmarkByName(bookmarkName);
				if (bookmarkRangeStart != null)
				{
					this.Document.GoToBookmark(bookmarkRangeStart);

					// The bookmark is empty
					if (bookmarkRangeStart.NextSibling == bookmarkRangeStart.End)
					{
						// A copy of the caret is moved to the end marker and then one step forward
						// before the caret itself is moved there.
						var position = new DocumentPosition(this.Document.CaretPosition);

						position.MoveToStartOfDocumentElement(bookmarkRangeStart.End);
						position.MoveToNext();

						this.Document.CaretPosition.MoveToPosition(position);
					}
					else
					{
						this.Document.Selection.SelectAnnotationRange(bookmarkRangeStart);
					}

				}
			};

			SynchronizeTheme(this.ManageBookmarksDialog);
			this.ManageBookmarksDialog.ShowDialog(getBookmarksCallback, insertNewBookmark, deleteBookmark, selectBookmarkContents, this);
		}

        #region Find Replace Dialog

        /// <summary>
        /// Shows the find replace dialog.
        /// </summary>
        public virtual void ShowFindReplaceDialog()
        {
            // Also requires an active editor presenter; without one the dialog is not shown.
            if (this.FindReplaceDialog == null || this.Document == null)
            {
                return;
            }

            IDocumentEditorPresenter activePresenter = this.ActiveEditorPresenter;
            if (activePresenter == null)
            {
                return;
            }

            string findWhat = null;
            if (!this.Document.Selection.IsEmpty)
            {
                // The selection becomes the initial search term. It is trimmed first and then has
                // its line breaks removed, so "  a" + NewLine + "b  " becomes "ab" and a
                // multi-paragraph selection collapses to one line.
                findWhat = this.Document.Selection.GetSelectedText(false).Trim().Replace(Environment.NewLine, string.Empty);
            }

            this.SynchronizeTheme(this.FindReplaceDialog);
            // The replace callback acts on the current selection through the editor interface. An
            // empty replacement deletes the selection; anything else is inserted over it. The
            // editor's result is returned to the dialog.
            Func<string, bool> functionReplace = (s) =>
            {
                if (string.IsNullOrEmpty(s))
                {
                    return ((IDocumentEditor)this).Delete(false);
                }
                else
                {
                    return ((IDocumentEditor)this).Insert(s);
                }
    
            };

                    this.FindReplaceDialog.Show(this, functionReplace, findWhat);
	    }

	    #endregion

		#region Insert Table Dialog

		/// <summary>
		/// Shows the insert table dialog.
		/// </summary>
		public void ShowInsertTableDialog()
		{
			if (this.InsertTableDialog != null && this.Document != null)
			{
				this.SynchronizeTheme(this.InsertTableDialog);

			    // InsertTable is the callback the dialog calls with the chosen table size.
			    var dialogContext = new InsertTableDialogContext(this.InsertTable, this);
			    this.InsertTableDialog.ShowDialog(dialogContext);
			}
		}

        #endregion

        #region Spell Checking Dialog

        /// <summary>
        /// A new SpellCheckingUIManager bound to this control is created for each opening.
        /// </summary>
        public void ShowSpellCheckingDialog()
        {
            if (this.SpellCheckingDialog != null)
            {
                SynchronizeTheme(this.SpellCheckingDialog);
                this.SpellCheckingDialog.ShowDialog(new SpellCheckingUIManager(this), this);
            }
        }

        public void ShowEditCustomDictionaryDialog()
        {
            if (this.EditCustomDictionaryDialog != null)
            {
                SynchronizeTheme(this.EditCustomDictionaryDialog);
                // The custom dictionary is fetched from the spell checker at the moment the dialog
                // opens.
                this.EditCustomDictionaryDialog.ShowDialog(this.SpellChecker.GetCustomDictionary(), this);
            }
        }

        #endregion

        #region Floating Block Properties Dialog

        /// <summary>
        /// Shows the floating block properties dialog.
        /// </summary>
        public void ShowFloatingBlockPropertiesDialog()
        {
            // Opens only when image context commands can run on the document and the selection is
            // exactly one ImageInline or FloatingImageBlock. ReplaceCurrentImageOrFloatingBlock
            // applies the dialog's result.
            if (this.FloatingBlockPropertiesDialog != null && ImageContextCommandBase.CanExecuteImageContextCommand(this.Document))
            {
                Inline inline = this.Document.Selection.GetSelectedSingleInline();

                if (inline != null)
                {
                    if (inline is ImageInline || inline is FloatingImageBlock)
                    {
                        this.SynchronizeTheme(this.FloatingBlockPropertiesDialog);
                        this.FloatingBlockPropertiesDialog.ShowDialog(inline, this.ReplaceCurrentImageOrFloatingBlock, this);
                    }
                }
            }
        }

        #endregion

        #region Tab Stops Dialog

        /// <summary>
        /// Shows the tab stops properties dialog.
        /// </summary>
        public void ShowTabStopsPropertiesDialog()
        {
            if (this.TabStopsPropertiesDialog != null)
            {
                SynchronizeTheme(this.TabStopsPropertiesDialog);

                // The tab stops shared by all selected paragraphs seed the dialog. The callback
                // replaces both the tab stops and the document's default tab width, whose current
                // value is passed in.
                TabStopCollection commonTabStops = this.GetCommonTabStopsOfSelectedParagraphs();

                TabStopsPropertiesDialogContext context = new TabStopsPropertiesDialogContext(commonTabStops, this.ReplaceTabStopsAndDefaultTabWidth, this.Document.DefaultTabWidth, this);

                this.TabStopsPropertiesDialog.ShowDialog(context);
            }
        }

        #endregion

        #region Image Editor Dialog

        /// <summary>
        /// Shows the image editor dialog.
        /// </summary>
        /// <param name="executeToolName">Name of the tool to execute.</param>
        public void ShowImageEditorDialog(string executeToolName)
        {
            if (this.ImageEditorDialog != null && ImageContextCommandBase.CanExecuteImageContextCommand(this.Document))
            {
                // Unlike the floating block dialog, this falls back to the inline at the caret
                // when no single inline is selected.
                Inline inline = this.Document.Selection.GetSelectedSingleInline();

                // If there is no selection and we are using shortcuts
                if (inline == null)
                {
                    // When the caret inline is an image, it is selected so that the replacement
                    // callback acts on it. Any other inline at the caret is left unselected and
                    // the dialog is not shown.
                    inline = this.document.CaretPosition.GetCurrentInline();
                    if (inline != null && (inline is ImageInline || inline is FloatingImageBlock))
                    {
                        // Select the inline
                        this.document.Selection.Clear();
                        this.document.Selection.AddDocumentElementToSelection(inline);
                    }
                }

                // If something is selected
                if (inline != null)
                {
                    if (inline is ImageInline || inline is FloatingImageBlock)
                    {
                        this.SynchronizeTheme(this.ImageEditorDialog);
                        // The mini toolbar's disabling registration happens before the dialog is
                        // shown.
                        this.MiniToolBarManager.RegisterDisablingImageMiniToolBar();
                        this.ImageEditorDialog.ShowDialog(inline, this.ReplaceCurrentImageOrFloatingBlock, executeToolName, this);
                    }
                }
            }
        }

        #endregion

        #region Style Formatting Dialog

        /// <summary>
        /// Shows the style formatting properties dialog.
        /// </summary>
        public void ShowStyleFormattingPropertiesDialog()
        {
            // This overload and the StyleDefinition, list-style and numbering entry points only
            // build settings. They all route through the settings overload, which holds the dialog
            // null check.
            StyleFormattingPropertiesDialogSettings settings = new StyleFormattingPropertiesDialogSettings(true);
            ShowStyleFormattingPropertiesDialog(settings);
        }

        /// <summary>
        /// Shows the style formatting properties dialog.
        /// </summary>
        public void ShowStyleFormattingPropertiesDialog(StyleDefinition styleDefinition)
        {
            StyleFormattingPropertiesDialogSettings settings = new StyleFormattingPropertiesDialogSettings(styleDefinition);
            ShowStyleFormattingPropertiesDialog(settings);
        }

        /// <summary>
        /// Shows the style formatting properties dialog.
        /// </summary>
        public void ShowStyleFormattingPropertiesDialog(StyleFormattingPropertiesDialogSettings settings)
        {
            if (this.StyleFormattingPropertiesDialog != null)
            {
                SynchronizeTheme(this.StyleFormattingPropertiesDialog);
                SynchronizeTheme(this.InsertSymbolWindow);

                StyleFormattingPropertiesDialogContext context;
                // There are four cases. A new list/numbering style uses the numbering context with
                // the define-new header. An existing list style uses settings.ListStyle with the
                // modify header. A new non-list style uses the paragraph constructor for
                // StyleType.Paragraph, or otherwise the typed constructor; for example, Character
                // goes to the typed one. An existing non-list style uses settings.StyleDefinition
                // with the modify header.
                if (settings.IsListStyle || settings.StyleType == StyleType.Numbering)
                {
                    if (settings.CreateNew)
                    {
                        context = new StyleFormattingPropertiesDialogContext(LocalizationManager.GetString("Documents_StyleFormattingPropertiesDialog_DefineNewListStyle"), StyleType.Numbering, this);
                    }
                    else
                    {
                        context = new StyleFormattingPropertiesDialogContext(LocalizationManager.GetString("Documents_StyleFormattingPropertiesDialog_ModifyStyleHeader"), settings.ListStyle, this);
                    }
                }
                else
                {
                    if (settings.CreateNew)
                    {
                        context = settings.StyleType == StyleType.Paragraph ? new StyleFormattingPropertiesDialogContext(LocalizationManager.GetString("Documents_StyleFormattingPropertiesDialog_CreateStyleHeader"), this) : new StyleFormattingPropertiesDialogContext(LocalizationManager.GetString("Documents_StyleFormattingPropertiesDialog_CreateStyleHeader"), settings.StyleType, this);
                    }
                    else
                    {
                        context = new StyleFormattingPropertiesDialogContext(LocalizationManager.GetString("Documents_StyleFormattingPropertiesDialog_ModifyStyleHeader"), settings.StyleDefinition, this);
                    }
                }

                this.StyleFormattingPropertiesDialog.ShowDialog(context);
            }
        }

        #endregion

        #region Manage Styles Dialog

        /// <summary>
        /// Shows the manage styles dialog.
        /// </summary>
        public void ShowManageStylesDialog()
        {
            if (this.ManageStylesDialog != null)
            {
                SynchronizeTheme(this.ManageStylesDialog);
                // The style-formatting method group is passed twice, and the compiler binds each
                // to the overload matching that constructor parameter's delegate type. Removing a
                // custom style and making a style name active are also handed to the dialog.
                ManageStylesDialogContext context = new ManageStylesDialogContext(this.Document.StyleRepository, this.ShowStyleFormattingPropertiesDialog, this.ShowStyleFormattingPropertiesDialog, this.RemoveCustomStyleDefinition, this.ChangeStyleNameToActiveEditor, this);
                this.ManageStylesDialog.Show(context);
            }
        }

        /// <summary>
        /// Shows the dialog from manage list style dialog for creating new list style.
        /// </summary>
        public void ShowDefineNewListStyleDialog()
        {
            // Numbering settings lead into the list/numbering branch of the settings overload.
            StyleFormattingPropertiesDialogSettings settings = new StyleFormattingPropertiesDialogSettings(StyleType.Numbering);
            ShowStyleFormattingPropertiesDialog(settings);
        }

        #endregion

        #region Insert Cross Reference

        /// <summary>
        /// Shows the insert cross reference window.
        /// </summary>
        public void ShowInsertCrossReferenceWindow()
        {
            if (this.InsertCrossReferenceWindow != null)
            {
                SynchronizeTheme(this.InsertCrossReferenceWindow);
                // The cross reference context is built only from the document.
                InsertCrossReferenceWindowContext settings = new InsertCrossReferenceWindowContext(this.Document);
                this.InsertCrossReferenceWindow.Show(settings, this);
            }
        }

        #endregion

        #region Table of Contents Dialog

        /// <summary>
        /// Shows the insert table of contents dialog.
        /// </summary>
        public void ShowInsertTableOfContentsDialog()
        {
            if (InsertTableOfContentsDialog != null)
            {
                SynchronizeTheme(this.InsertTableOfContentsDialog);
                var settings = new InsertTableOfContentsDialogContext(this.Document);
                InsertTableOfContentsDialog.Show(settings, this);
            }
        }
        #endregion

        #region AddNewBibliographicSourceDialog

        /// <summary>
        /// Shows the dialog for adding a bibliography source.
        /// </summary>
        /// <param name="sourceName">The 'Tag name' value that will be preloaded in the dialog.</param>
        /// <param name="insertFieldOnClose">Whether to insert the created bibliographic source as a field. This can be used for quickly edditing the sources.</param>
        /// <param name="callBackOnClosed">Callback for when the source is succesfully created.</param>
        public void ShowAddNewBibliographicSourceDialog(string sourceName = null, bool insertFieldOnClose = true, Action<BibliographicSource> callBackOnClosed = null)
        {
            if (this.AddNewBibliographicSourceDialog != null)
            {
                SynchronizeTheme(this.AddNewBibliographicSourceDialog);
                var settings = new AddNewBibliographicSourceDialogContext(this.Document, sourceName, insertFieldOnClose, callBackOnClosed);
                AddNewBibliographicSourceDialog.Show(settings, this);
            }
        }
        #endregion

        #region SetNumberingValueDialog

        public void ShowSetNumberingValueDialog()
        {
            if (this.SetNumberingValueDialog != null)
            {
                SynchronizeTheme(this.SetNumberingValueDialog);
                var settings = new SetNumberingValueDialogContext(this);
                SetNumberingValueDialog.Show(settings);
            }
        }
        #endregion

        #region ManageBibliographicSourcesDialog
        public void ShowManageBibliographicSourcesDialog()
        {
            if (this.ManageBibliographicSourcesDialog != null)
            {
                SynchronizeTheme(this.ManageBibliographicSourcesDialog);
                var settings = new ManageBibliographicSourcesDialogContext(this);
                ManageBibliographicSourcesDialog.Show(settings);
            }
        }
        #endregion

        #region Caption Dialog

        /// <summary>
        /// Shows the insert caption dialog.
        /// </summary>
        public void ShowInsertCaptionDialog()
        {
            if (InsertCaptionDialog != null)
            {
                SynchronizeTheme(InsertCaptionDialog);
                bool createdSelection = false;
                // With no selection and the caret inside a table, the whole table is selected so
                // the caption applies to it. createdSelection tells the context that this method
                // made that selection.
                if (this.Document.Selection.IsEmpty && this.Document.CaretPosition.IsPositionInsideTable)
                {
                    this.Document.Selection.AddDocumentElementToSelection(this.Document.CaretPosition.GetCurrentTableCellBox().AssociatedTableCell.Row.Table);
                    createdSelection = true;
                }

                InsertCaptionDialogContext settings = new InsertCaptionDialogContext(this.Document, createdSelection);
                InsertCaptionDialog.Show(settings, this);
            }
        }

        #endregion

        #region Watermark Dialog

        /// <summary>
        /// Shows the watermark settings dialog.
        /// </summary>
        public void ShowWatermarkSettingsDialog()
        {
            if (this.WatermarkSettingsDialog != null)
            {
                this.SynchronizeTheme(this.WatermarkSettingsDialog);
                // The current watermark settings are read from the header of the section box at
                // the caret. SetWatermark applies the dialog's result.
                this.WatermarkSettingsDialog.ShowDialog(
                    this.document.CaretPosition.GetCurrentSectionBox().GetHeader().WatermarkSettings, 
                    this.SetWatermark,
                    this);
            }
        }

        #endregion

        #region Section Columns Dialog

        /// <summary>
        /// Shows the insert section columns dialog.
        /// </summary>
        public void ShowSectionColumnsDialog()
        {
            if (this.SectionColumnsDialog != null)
            {
                SynchronizeTheme(this.SectionColumnsDialog);
                // ChangeSectionColumns is bound to whichever overload matches the context's
                // callback type. Either way, the target sections are chosen by GetCurrentSections.
                SectionColumnsDialogContext context = new SectionColumnsDialogContext(this, this.ChangeSectionColumns);
                this.SectionColumnsDialog.ShowDialog(context);
            }
        }

        #endregion

        #region Note Dialog

        /// <summary>
        /// Shows the notes dialog.
        /// </summary>
        public void ShowNotesDialog()
        {
            if (this.NotesDialog != null)
            {
                this.SynchronizeTheme(this.NotesDialog);
                NotesDialogContext settings = new NotesDialogContext(this);
                this.NotesDialog.ShowDialog(settings, this);
            }
        }

        #endregion

        #region Code Dialog
        /// <summary>
        /// Shows the code formatting dialog.
        /// </summary>
        public void ShowCodeFormattingDialog()
        {
            // Opens with a default context unless the caret is in a fixed-structure table that
            // holds a code block. In that case the existing code, language and line options
            // pre-fill the dialog.
            if (this.CodeFormattingDialog == null || this.Document == null)
            {
                return;
            }

            CodeFormattingDialogContext context = new CodeFormattingDialogContext(this);

            if (this.Document.CaretPosition.IsPositionInsideTable)
            {
                TableLayoutBox tableLayout = this.Document.CaretPosition.GetCurrentTableBox();

                if (tableLayout != null && tableLayout.AssociatedTable != null && tableLayout.AssociatedTable.HasFixedStructure)
                {
                    // Only the first code annotation start found in the table is used, and only
                    // when it has a matching end.
                    CodeAnnotationRangeStart codedAnnotationStart = tableLayout.AssociatedTable.EnumerateChildrenOfType<CodeAnnotationRangeStart>().FirstOrDefault();

                    if (codedAnnotationStart != null && codedAnnotationStart.End != null)
                    {
                        DocumentPosition startPosition = new DocumentPosition(this.Document);
                        DocumentPosition endPosition = new DocumentPosition(this.Document);

                        startPosition.MoveToInline(codedAnnotationStart);
                        endPosition.MoveToInline(codedAnnotationStart.End);

                        // The code text is read by selecting from the start marker to the end
                        // marker. The selection is then cleared, so any selection the user had
                        // before is not restored.
                        this.Document.Selection.SetSelection(startPosition, endPosition);

                        string codeFromSelection = this.Document.Selection.GetSelectedText(false);

                        context.Code = codeFromSelection;

                        // An empty stored language leaves the context's own language value in
                        // place.
                        if (!string.IsNullOrEmpty(codedAnnotationStart.Language))
                        {
                            context.Language = codedAnnotationStart.Language;
                        }

                        context.IsAlternatingLinesEnabled = codedAnnotationStart.IsAlternatingLinesEnabled;
                        context.IsLineNumberingEnabled = codedAnnotationStart.IsLineNumberingEnabled;
                        this.Document.Selection.Clear();
                    }
                }
            } 
            
            this.SynchronizeTheme(this.CodeFormattingDialog);
            this.CodeFormattingDialog.ShowDialog(context);
        }

        #endregion

        #region List Style Manage
        /// <summary>
        /// Shows the style formating dialog. The dialog gets initalized with the specified list style.
        /// </summary>
        /// <param name="listStyle">Style that is beeing editted</param>
        public void EditListStyleInDialog(ListStyle listStyle)
        {
            // Routes through the settings overload, so nothing happens when the style formatting
            // dialog is null.
            StyleFormattingPropertiesDialogSettings settings = new StyleFormattingPropertiesDialogSettings(listStyle);
            ShowStyleFormattingPropertiesDialog(settings);
        }

        /// <summary>
        /// Adds a custome style definition to document.
        /// </summary>
        /// <param name="parameter">Paramter from ICommand. Should be StyleDefinition or ListStyle</param>
        internal void AddCustomStyleDefinition(object parameter)
        {
            // The parameter is tested against StyleDefinition and ListStyle independently; null or
            // any other type adds nothing. A style definition needs a non-empty name. It is marked
            // custom, gets UIPriority 99 for table styles and 0 for all others, is added to the
            // repository, and then becomes the active editor's style name.
            StyleDefinition styleDefinition = parameter as StyleDefinition;
            if (styleDefinition != null && !String.IsNullOrEmpty(styleDefinition.Name))
            {
                styleDefinition.IsCustom = true;
                if (styleDefinition.Type == StyleType.Table)
                {
                    styleDefinition.UIPriority = 99;
                }
                else
                {
                    styleDefinition.UIPriority = 0;
                }

                this.Document.StyleRepository.Add(styleDefinition);
                this.ChangeStyleNameToActiveEditor(styleDefinition.Name);
            }

            ListStyle listStyle = parameter as ListStyle;
            if (listStyle != null)
            {
                // A list style parameter is added to the document's custom list styles.
                this.Document.AddCustomListStyle(listStyle);
            }
        }

        /// <summary>
        /// Updates an existing list style with the values of the given one.
        /// </summary>
        /// <param name="parameter">List style holding the new values</param>
        internal void EditCustomStyleDefinition(object parameter)
        {
            // Finds the stored list style with the same ID as the updated one and copies the new
            // values onto it in place. Non-list parameters and unknown IDs change nothing.
            ListStyle updatedListStyle = parameter as ListStyle; 
            if(updatedListStyle != null)
            {
                ListStyle editableListStyle = this.Document.ListManager.GetListStyleById(updatedListStyle.ID);

                if (editableListStyle != null)
                {
                    // The updated StyleLink is kept as the display name, and its stripped form
                    // becomes the style's name and link. For example, an updated link "My List"
                    // becomes the DisplayName, and TelerikUtils.StripString("My List") becomes the
                    // Name, StyleLink and NumStyleLink.
                    string styleName = updatedListStyle.StyleLink;
                    string styleLink = TelerikUtils.StripString(styleName);

                    StyleDefinition styleDef = this.Document.StyleRepository.GetValueOrNull(editableListStyle.StyleLink, true);
                    ListStyle numStyle = this.Document.ListManager.GetListSyleByNumStyleLink(editableListStyle.StyleLink);

                    // The rename happens only when both the style definition and the
                    // numbering-linked list style exist for the stored style's current link.
                    // Otherwise the links keep their old values.
                    if (styleDef != null && numStyle!=null ) 
                    {
                        styleDef.Name = styleLink;
                        styleDef.DisplayName = styleName;

                        numStyle.NumStyleLink = styleLink;
                        
                        editableListStyle.StyleLink = styleLink;
                        
                        editableListStyle.NumStyleLink = updatedListStyle.NumStyleLink;
                    }

                    // IsDefault and the level values are copied whether or not the rename ran.
                    editableListStyle.IsDefault = updatedListStyle.IsDefault;

                    // Levels are paired by index over the stored style's level count, so the
                    // updated style needs at least that many levels.
                    for (int i = 0; i < editableListStyle.Levels.Count; i++)
                    {
                        editableListStyle.Levels[i].HangingIndent = updatedListStyle.Levels[i].HangingIndent;
                        editableListStyle.Levels[i].Indent = updatedListStyle.Levels[i].Indent;
                        editableListStyle.Levels[i].LevelText = updatedListStyle.Levels[i].LevelText;
                        editableListStyle.Levels[i].NumberingFormat = updatedListStyle.Levels[i].NumberingFormat;
                        editableListStyle.Levels[i].StartingIndex = updatedListStyle.Levels[i].StartingIndex;
                        editableListStyle.Levels[i].StyleName = updatedListStyle.Levels[i].StyleName;

                        // The level's span properties are copied into its existing SpanProperties
                        // instead of being replaced by the updated style's instance.
                        editableListStyle.Levels[i].SpanProperties.CopyPropertiesFrom(updatedListStyle.Levels[i].SpanProperties);
                    }
                }                
            }
            
            // Presentation and content change notification and the layout update run on every
            // call, even when the parameter was not a list style or no match was found.
            this.Document.RaisePresentationAndContentChange(true);
            this.UpdateEditorLayoutCommandCallback();
        }

        #endregion
        #endregion
    }
}
