/*
 * Part of the rich text control that keeps the document and any header/footer editors in step with
 * the control's own properties, and opens the spell-check-aware context menu. It also prints the
 * document through a temporary print presenter and switches which editor is active. Font
 * properties reach the document in two hops: a change goes into defaultStyleValues, and from there
 * into the document's style when DocumentInheritsDefaultStyleSettings is on. Most property-change
 * callbacks end by calling CallOnHeaderFooterEditorsSynchronizationNeeded, so header/footer
 * editors follow the main one. Printing swaps in a print presenter, paged layout and read-only
 * mode, then restores the saved state when it completes. Switching the active editor replaces
 * Commands and shares dialogs and spell-checking state between editors.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Controls
{
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Shows the context menu at a specific document location.
        /// </summary>
        /// <param name="proposedLocation">The proposed location.</param>
        /// <param name="position">The position.</param>
        public void ShowContextMenuAtDocumentPosition(Point proposedLocation, DocumentPosition position)
        {
            // wordInfo stays null unless an error word is found at the position; the context menu
            // then gets null and shows no spelling suggestions.
            WordInfo wordInfo = null;
            Point contextMenuLocation = proposedLocation;
            // Proofing is looked up only when spell checking is on and the inline box at the
            // position is a span box; on any other inline box the menu opens at the proposed point
            // with no word.
            if (this.IsSpellCheckingEnabled && position.GetCurrentInlineBox() is SpanLayoutBox)
            {
                // The proofing manager is built fresh on each call from the current document,
                // spell checker and ignored words, so a change to any of these shows up on the
                // next menu request.
                DocumentProofingManager proofingManager = new DocumentProofingManager(this.Document, this.SpellChecker, this.IgnoredWords);

                // The same position is passed as both bounds, which looks for the error word at
                // that spot; a null result leaves the proposed location and the null word as they
                // are.
                WordInfo currentWord = proofingManager.GetNextErrorWord(position, position);
                if (currentWord != null)
                {
                    wordInfo = currentWord;
                    DocumentPosition end = currentWord.WordPosition.EndPosition;
                    // The menu is moved to just below the end of the misspelled word: X comes from
                    // the view point of the word's end position, and Y adds the inline box height
                    // scaled by the vertical zoom. For example, view Y 200, box height 16 and
                    // ScaleFactor.Height 1.5 give Y = 200 + 24 = 224.
                    var p = this.ActiveEditorPresenter.GetViewPointFromDocumentPosition(end);

                    contextMenuLocation.X = p.X;
                    contextMenuLocation.Y = p.Y + end.GetCurrentInlineBox().ControlBoundingRectangle.Height * this.ScaleFactor.Height;
                }
            }
            // The theme is synchronized before Show, so the menu draws with the control's current
            // theme.
            this.SynchronizeTheme(this.ContextMenu);
            this.ContextMenu.Show(contextMenuLocation, this, wordInfo);
        }

        /// <summary>
        /// Adding ignored words can only turn marked errors into accepted words, so only boxes
        /// already marked as errors are cleared. Remove, Replace, Move and Reset can also make
        /// accepted words wrong again, so every cached result is cleared for those.
        /// </summary>
        private void ignoredWords_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.InvalidateProofingErrors(true);
            }
            else
            {
                this.InvalidateProofingErrors(false);
            }
        }

        /// <summary>
        /// Invalidates the proofing errors.
        /// </summary>
        /// <param name="invalidateIncorrectWordsOnly">if set to <c>true</c> [invalidate incorrect words only].</param>
        public void InvalidateProofingErrors(bool invalidateIncorrectWordsOnly)
        {
            // Walks every span in the document and every layout box it was laid out into; a span
            // that wraps across lines has several boxes, and each one keeps its own result.
            foreach (Span span in this.Document.EnumerateChildrenOfType<Span>())
            {
                foreach (LayoutBox item in span.GetAssociatedLayoutBoxes())
                {
                    SpanLayoutBox layoutBox = item as SpanLayoutBox;
                    if (layoutBox != null)
                    {
                        // SpellCheckResult is a nullable bool, and false marks an error. With
                        // invalidateIncorrectWordsOnly true, only false results are reset to null.
                        // With false, both true and false results are reset. Results that are
                        // already null stay as they are.
                        if ((layoutBox.SpellCheckResult == false) || (!invalidateIncorrectWordsOnly))
                        {
                            layoutBox.SpellCheckResult = null;
                        }
                    }
                }
            }

            // Without a presenter the cached results are still cleared, and only the redraw of the
            // proofing decorations is skipped.
            if (this.ActiveEditorPresenter != null)
            {
                this.ActiveEditorPresenter.UpdateProofingTextDecoration();
            }
        }

        #region Synch document default values with RadRichTextBox properties


        /// <summary>
        /// Any change to a default style value is passed on to the document, subject to the
        /// inheritance flag checked below.
        /// </summary>
        private void defaultStyleValues_StylePropertyChanged(object sender, StylePropertyChangeEventArgs args)
        {
            this.SynchDocumentDefaultValues();
        }

        private void SynchDocumentDefaultValues()
        {
            // When DocumentInheritsDefaultStyleSettings is false, control font changes still
            // update defaultStyleValues but never reach the document's style.
            if (this.DocumentInheritsDefaultStyleSettings)
            {
                this.InheritDocumentDefaultSettings();
            }
        }

        private void InheritDocumentDefaultSettings()
        {
            // Copies the properties of defaultStyleValues into the document's own style, so text
            // that takes its formatting from the document style follows the control's font
            // settings.
            this.Document.Style.CopyPropertiesFrom(this.defaultStyleValues);
        }

        /// <summary>
        /// Pushes all four font properties of the control into defaultStyleValues in one pass.
        /// OnApplyTemplate calls this, which picks up values set before the template existed. The
        /// notification callbacks below handle later changes one property at a time.
        /// </summary>
        internal void SynchStyleProperties()
        {
            this.defaultStyleValues.SetPropertyValue(Span.FontSizeProperty, this.FontSize);
            this.defaultStyleValues.SetPropertyValue(Span.FontFamilyProperty, this.FontFamily);
            this.defaultStyleValues.SetPropertyValue(Span.FontWeightProperty, this.FontWeight);
            this.defaultStyleValues.SetPropertyValue(Span.FontStyleProperty, this.FontStyle);
        }

        /// <summary>
        /// Copies the control-level display settings onto the document. It does nothing when there
        /// is no document, so calling it before a document is assigned is harmless.
        /// </summary>
        private void SynchDocumentMiscProperties()
        {
            if (this.Document != null)
            {
                // The control's Padding is converted with ToPadding and becomes the document
                // padding used in flow layout.
                this.Document.FlowModePadding = this.Padding.ToPadding();
                this.Document.HyperlinkToolTipFormatString = this.HyperlinkToolTipFormatString;
                this.Document.HyperlinkNavigationMode = this.HyperlinkNavigationMode;

                // LayoutMode is nullable; null leaves the document's own layout mode unchanged
                // instead of overwriting it.
                if (this.LayoutMode != null)
                {
                    this.Document.LayoutMode = this.LayoutMode.Value;
                }

                this.Document.ShowFormattingSymbols = this.ShowFormattingSymbols;
                this.Document.IsTrackChangesEnabled = this.IsTrackChangesEnabled;
                this.Document.FieldsDisplayMode = this.FieldsDisplayMode;
                this.Document.ShowMergeFieldsHighlight = this.ShowMergeFieldsHighlight;
                this.Document.LineBreakingRuleLanguage = this.LineBreakingRuleLanguage;
            }
        }

        /// <summary>
        /// FontSize, FontFamily, FontWeight, FontStyle, Padding and HorizontalAlignment are watched
        /// by binding each one to an attached property whose metadata carries the callback given
        /// here. Each callback acts on the sender o rather than on this: a name registered once
        /// keeps its first callback for every later instance, so the callback must act on whichever
        /// control raised the change.
        /// </summary>
        private void RegisterForNotifications()
        {
            RegisterForNotification("FontSize", delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                // The null check guards the unboxing cast, which would throw on a null value; a
                // null font value leaves defaultStyleValues unchanged.
                if (e.NewValue != null)
                {
                    double fontSizeCached = (double)e.NewValue;
                    ((RadRichTextBox)o).defaultStyleValues.SetPropertyValue(Span.FontSizeProperty, fontSizeCached);
                }
            }
            );

            RegisterForNotification("FontFamily", delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
                    {
                        if (e.NewValue != null)
                        {
                            ((RadRichTextBox)o).defaultStyleValues.SetPropertyValue(Span.FontFamilyProperty, (FontFamily)e.NewValue);
                        }
                    }
                );

            RegisterForNotification("FontWeight", delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                if (e.NewValue != null)
                {
                    ((RadRichTextBox)o).defaultStyleValues.SetPropertyValue(Span.FontWeightProperty, (FontWeight)e.NewValue);
                }
            }
            );

            RegisterForNotification("FontStyle", delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                if (e.NewValue != null)
                {
                    ((RadRichTextBox)o).defaultStyleValues.SetPropertyValue(Span.FontStyleProperty, (FontStyle)e.NewValue);
                }
            }
            );

            // Padding feeds the document's FlowModePadding, so the document properties are
            // synchronized before the layout is invalidated to use the new padding.
            RegisterForNotification("Padding", delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((RadRichTextBox)o).SynchDocumentMiscProperties();
                ((RadRichTextBox)o).InvalidateEditorLayout();
            }
            );

            // A change of HorizontalAlignment only needs a new layout pass; nothing on the
            // document changes.
            RegisterForNotification("HorizontalAlignment", delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((RadRichTextBox)o).InvalidateEditorLayout();
            }
            );
        }

        /// <summary>
        /// Binds the named property of this control, as source, to a listening attached property.
        /// Every change of the source value then flows into the attached property and runs its
        /// change callback.
        /// </summary>
        private void RegisterForNotification(string propertyName, PropertyChangedCallback callback)
        {
            Binding binding = new Binding(propertyName);
            binding.Source = this;

            DependencyProperty dependencyProperty = null;
            // Double-checked lookup: the first TryGetValue avoids taking the lock once a name
            // exists. The second check, inside the lock, stops two callers from both registering
            // the same name, since RegisterAttached throws on a duplicate name for the same owner
            // type.
            if (!notificationAttachedProperties.TryGetValue(propertyName, out dependencyProperty))
            {
                lock (notificationAttachedProperties)
                {
                    if (!notificationAttachedProperties.TryGetValue(propertyName, out dependencyProperty))
                    {
                        // The "ListenAttached" prefix keeps the attached name apart from the real
                        // property name on the same owner type. Typing it as object lets one
                        // scheme carry double, FontFamily, FontWeight, FontStyle and Thickness
                        // values.
                        dependencyProperty = notificationAttachedProperties[propertyName] =
                            DependencyProperty.RegisterAttached(
                                "ListenAttached" + propertyName,
                                typeof(object),
                                typeof(RadRichTextBox),
                                new PropertyMetadata(callback));
                    }
                }
            }

            // Setting the binding moves the current value into the attached property. That counts
            // as a change from the default null, so each callback also runs once at registration.
            this.SetBinding(dependencyProperty, binding);
        }

        /// <summary>
        /// AcceptsReturn also resynchronizes the editor-level document properties before
        /// header/footer editors are told to follow.
        /// </summary>
        private static void AcceptsReturnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;

            editor.SynchDocumentEditorProperties();
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        /// <summary>
        /// AcceptsTab, SelectionStroke, SelectionFill and CaretColor need no local work here; their
        /// callbacks only tell the header/footer editors to copy the new values.
        /// </summary>
        private static void AcceptsTabPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        private static void SelectionStrokeChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        private static void SelectionFillChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        private static void CaretColorChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        /// <summary>
        /// Read-only hides the caret and editable shows it again. The caret step is skipped while
        /// there is no presenter, but the header/footer sync, the event and the layout update still
        /// run.
        /// </summary>
        private static void OnIsReadOnlyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;

            if (editor.activeEditorPresenter != null)
            {
                if ((bool)e.NewValue)
                {
                    editor.ActiveEditorPresenter.HideCaret();
                }
                else
                {
                    editor.ActiveEditorPresenter.ShowCaret();
                }
            }
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
            editor.OnIsReadOnlyChanged(EventArgs.Empty);
            editor.UpdateEditorLayout(false);
        }

        /// <summary>
        /// Turning selection off clears the current selection; turning it back on changes nothing.
        /// Both cases are skipped while no presenter exists or the document is null.
        /// </summary>
        private static void OnIsSelectionEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;

            if (editor.activeEditorPresenter != null)
            {
                if (!(bool)e.NewValue && editor.Document != null)
                {
                    editor.Document.Selection.Clear();
                }
            }
        }

        /// <summary>
        /// Relayout is requested so that spelling decorations appear or disappear, and then the
        /// event is raised and header/footer editors follow.
        /// </summary>
        private static void OnIsSpellCheckingEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.InvalidateEditorLayout();
            editor.OnIsSpellCheckingEnabledChanged(EventArgs.Empty);
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        private static void OnShowCommentsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.InvalidateEditorLayout();
        }

        /// <summary>
        /// The new value goes straight onto the document before the layout refresh, so the refresh
        /// draws the merge field highlight in its new state.
        /// </summary>
        private static void OnShowMergeFieldsHighlightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.Document.ShowMergeFieldsHighlight = (bool)e.NewValue;
            editor.UpdateEditorLayoutCommandCallback();
            editor.OnShowMergeFieldsHighlightChanged(EventArgs.Empty);
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        /// <summary>
        /// Formatting symbols change the document's layout, so the document flag is set and the
        /// editor layout is refreshed.
        /// </summary>
        private static void OnShowFormattingSymbolsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.Document.ShowFormattingSymbols = (bool)e.NewValue;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
            editor.UpdateEditorLayoutCommandCallback();
        }

        /// <summary>
        /// The line breaking language changes where lines wrap, so the document is updated and then
        /// laid out again.
        /// </summary>
        private static void OnLineBreakingRuleLanguageChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.Document.LineBreakingRuleLanguage = (LineBreakingRuleLanguage)e.NewValue;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
            editor.UpdateEditorLayoutCommandCallback();
        }

        /// <summary>
        /// Only the drawing of enforced permission ranges changes, so header/footer editors are
        /// told and the layout is refreshed.
        /// </summary>
        private static void OnEnforcedPermissionRangeBrushChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
            editor.UpdateEditorLayoutCommandCallback();
        }

        private static void OnIsTrackChangesEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.Document.IsTrackChangesEnabled = (bool)e.NewValue;
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        private static void OnCommentTemplateContentMarginPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.InvalidateEditorLayout();
        }

        /// <summary>
        /// Scroll bar visibility invalidates both the control's own measure and the presenter's
        /// layout.
        /// </summary>
        private static void OnScrollBarVisibilityChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.InvalidateMeasure();
            editor.InvalidateEditorLayout();
        }

        /// <summary>
        /// The new format string is copied to the document through the misc-property sync, then
        /// header/footer editors follow.
        /// </summary>
        private static void OnHyperlinkToolTipFormatStringChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.SynchDocumentMiscProperties();
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        /// <summary>
        /// Only the switch to disabled is registered with MiniToolBarManager; turning the flag back
        /// on has no handler here. The image toolbar callback below works the same way.
        /// </summary>
        private static void OnIsSelectionMiniToolBarEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                RadRichTextBox editor = (RadRichTextBox)o;
                editor.MiniToolBarManager.RegisterDisablingSelectionMiniToolBar();
            }
        }

        private static void OnIsImageMiniToolBarEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                RadRichTextBox editor = (RadRichTextBox)o;
                editor.MiniToolBarManager.RegisterDisablingImageMiniToolBar();
            }
        }

        /// <summary>
        /// The navigation mode is copied to the document through the misc-property sync, then
        /// header/footer editors follow.
        /// </summary>
        private static void HyperlinkNavigationModeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            editor.SynchDocumentMiscProperties();
            editor.CallOnHeaderFooterEditorsSynchronizationNeeded();
        }

        /// <summary>
        /// Header/footer editing is kept only in Paged layout: a null or any other mode leaves that
        /// edit mode first, and only then is the new layout mode copied to the document.
        /// </summary>
        private static void LayoutModePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)o;
            if (e.NewValue == null || ((DocumentLayoutMode)e.NewValue) != DocumentLayoutMode.Paged)
            {
                editor.IsInHeaderFooterEditMode = false;
            }

            editor.SynchDocumentMiscProperties();
        }

        #endregion

        /// <summary>
        /// Single forwarding point that most property callbacks in this file use, so header/footer
        /// editors copy the main editor's settings.
        /// </summary>
        private void CallOnHeaderFooterEditorsSynchronizationNeeded()
        {
            this.headerFooterUIContext.OnHeaderFooterEditorPropertiesSynchronizationNeeded();
        }

        /// <summary>
        /// Occurs whenever the control is loaded and its template is being applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The content presenter part is required and its absence throws. The scroll bars,
            // printing screen and measuring panel are optional and simply stay null when the
            // template lacks them.
            base.OnApplyTemplate();

            this.contentPresenter = this.GetTemplateChild(RadRichTextBox.ViewContentPresenter) as ContentControl;
            if (this.contentPresenter == null)
            {
                throw new InvalidOperationException(string.Format("Required part '{0}' is missing.", RadRichTextBox.ViewContentPresenter));
            }

            this.HorizontalScrollBar = this.GetTemplateChild(RadRichTextBox.HorizontalScrollBarName) as ScrollBar;

            this.VerticalScrollBar = this.GetTemplateChild(RadRichTextBox.VerticalScrollBarName) as ScrollBar;

            this.PrintingScreen = this.GetTemplateChild(RadRichTextBox.PrintingScreenName) as FrameworkElement;
            this.MeasuringPanel = this.GetTemplateChild(RadRichTextBox.MeasuringPanelName) as Panel;

            // The presenter is set up before the font properties are pushed into
            // defaultStyleValues. isTemplateApplied is set last, and printing checks that flag
            // before it starts.
            this.InitActiveEditorPresenter(false);
            this.SynchStyleProperties();
            this.UpdateVisualState(true);
            this.isTemplateApplied = true;
        }

        /// <summary>
        /// Makes the document flow layout again.
        /// </summary>
        public void InvalidateEditorLayout()
        {
            // Both measure and arrange are invalidated so the document flows again; with no
            // presenter yet, the call does nothing.
            if (this.activeEditorPresenter == null)
            {
                return;
            }

            this.activeEditorPresenter.InvalidatePresenterMeasure();
            this.activeEditorPresenter.InvalidatePresenterArrange();
        }

        /// <summary>
        /// The interface versions invalidate only one pass each, and they do nothing without a
        /// presenter.
        /// </summary>
        void IDocumentEditorPresenterContainer.InvalidateEditorMeasure()
        {
            if (this.activeEditorPresenter == null)
            {
                return;
            }

            this.activeEditorPresenter.InvalidatePresenterMeasure();
        }

        void IDocumentEditorPresenterContainer.InvalidateEditorArrange()
        {
            if (this.activeEditorPresenter == null)
            {
                return;
            }

            this.activeEditorPresenter.InvalidatePresenterArrange();
        }

        /// <summary>
        /// Prints this RadRichTextBox with the specified parameters.
        /// </summary>
        public void Print(string documentName, PrintMode mode)
        {
            // Convenience overload: it prints with the given name and mode and always shrinks
            // pages to fit the paper.
            PrintSettings printSettings = new PrintSettings
            {
                DocumentName = documentName,
                PrintMode = mode,
                PrintScaling = PrintScaling.ShrinkToPageSize,
            };
            this.Print(printSettings);
        }

        /// <summary>
        /// Prints this RadRichTextBox with the specified print settings.
        /// </summary>
        public void Print(PrintSettings printSettings)
        {
            // The document is attached to the settings before the dialog is set up, so the page
            // limits come from the current document.
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            printSettings.Document = this.Document;
            // Page selection is offered only in Paged layout, where the number of children of the
            // document's first layout box is used as the highest page number.
            if (printSettings.Document != null && printSettings.Document.LayoutMode == DocumentLayoutMode.Paged)
            {
                printDialog.UserPageRangeEnabled = true;
                printDialog.MinPage = 1;
                printDialog.MaxPage = (uint)printSettings.Document.FirstLayoutBox.Children.Count;
            }

            // With UseDefaultPrinter set, no dialog is shown and printing uses the dialog's
            // default printer and ranges.
            if (!printSettings.UseDefaultPrinter)
            {
                var pageRange = printSettings.PageRange;
                // A PageTo of 0 means no range was given. Any other value preselects it in the
                // dialog; for example, pages 2 to 5 open with "pages 2-5" already chosen.
                if (pageRange.PageTo != 0)
                {
                    printDialog.PageRangeSelection = System.Windows.Controls.PageRangeSelection.UserPages;
                    printDialog.PageRange = printSettings.PageRange;
                }

                bool? showDialog = printDialog.ShowDialog();
                // Cancelling gives false and closing without a choice gives null; both return
                // without printing.
                if (showDialog == false || showDialog == null)
                {
                    return;
                }
            }

            this.Print(printDialog, printSettings);
        }

        /// <summary>
        /// Prints this RadRichTextBox with the specified print dialog and print settings.
        /// </summary>
		public void Print(System.Windows.Controls.PrintDialog printDialog, PrintSettings printSettings)
        {
            // Only PrintMode.Paginate is handled here; any other mode returns without printing.
            if (printSettings.PrintMode == PrintMode.Paginate)
            {
                // Presenter, layout mode, read-only flag and custom presenter are saved before
                // anything changes, because PrintingCompleted restores exactly these.
                IDocumentEditorPresenter prevPresenter = this.activeEditorPresenter;
                DocumentLayoutMode prevLayoutMode = this.Document.LayoutMode;
                bool prevReadOnly = this.IsReadOnly;
                IDocumentEditorPresenter prevCustomPresentor = this.customEditorPresenter;
                printSettings.Document = this.Document;

                // The print presenter stays invisible while it lays out pages; the printing
                // screen, if the template has one, covers the control instead.
                var printPresenter = new DocumentPrintPresenter(printSettings);

                printPresenter.Opacity = 0;
                if (this.PrintingScreen != null)
                {
                    this.PrintingScreen.Visibility = Visibility.Visible;
                }

                // When printing starts, the control must already have its template, or printing
                // throws. The presenter switch is guarded by suppressPresenterChanging, and the
                // layout is forced to Paged before the print presenter becomes active.
                printPresenter.PrintingStarted += delegate(object o, EventArgs e)
                {
                    if (!this.isTemplateApplied)
                    {
                        throw new InvalidOperationException("The RadRichTextBox should be in the visual tree to be printed.");
                    }

                    this.OnPrintStarted(EventArgs.Empty);

                    this.suppressPresenterChanging = true;
                    if (this.PrintingScreen != null)
                    {
                        this.PrintingScreen.Visibility = Visibility.Visible;
                    }

                    // Printing needs paged layout whatever mode the user was in. Read-only is
                    // turned on while printing and restored afterwards.
                    this.Document.LayoutMode = DocumentLayoutMode.Paged;
                    this.ActiveEditorPresenter = printPresenter;
                    this.IsReadOnly = true;
                };

                // Restores the saved state. customEditorPresenter is set back separately from
                // ActiveEditorPresenter, and suppressPresenterChanging is cleared only after
                // read-only is restored; the event fires last.
                printPresenter.PrintingCompleted += delegate(object o, PrintCompletedEventArgs e)
                {
                    this.Document.LayoutMode = prevLayoutMode;
                    this.ActiveEditorPresenter = prevPresenter;
                    this.customEditorPresenter = prevCustomPresentor;

                    if (this.PrintingScreen != null)
                    {
                        this.PrintingScreen.Visibility = Visibility.Collapsed;
                    }

                    this.IsReadOnly = prevReadOnly;
                    this.suppressPresenterChanging = false;

                    this.OnPrintCompleted(e);
                };

                // The finally block hides the printing screen and detaches the document from the
                // settings even when printing throws, so printSettings.Document is null after
                // every call.
                try
                {
                    printPresenter.Print(printDialog, printSettings);
                }
                finally
                {
                    if (this.PrintingScreen != null)
                    {
                        this.PrintingScreen.Visibility = Visibility.Collapsed;
                    }
                    printSettings.Document = null;
                }
            }
        }

        /// <summary>
        /// Explicit interface entry point, forwarded to the internal method also used inside the
        /// control.
        /// </summary>
        void IDocumentEditorPresenterContainer.SetActiveDocumentEditor(IDocumentEditor documentEditor, DocumentEditorType documentEditorType)
        {
            this.SetActiveDocumentEditorInternal(documentEditor, documentEditorType);
        }

        private void SetActiveDocumentEditorInternal(IDocumentEditor documentEditor, DocumentEditorType documentEditorType)
        {
            // MainDocument always means this control: null is read as this, and any other editor
            // throws.
            if (documentEditorType == DocumentEditorType.MainDocument)
            {
                if (documentEditor != null && documentEditor != this)
                {
                    throw new InvalidOperationException("Can not set DocumentEditorType.MainDocument to different RadRichtextBox");
                }

                documentEditor = this;
            }

            // Any editor that is not a RadRichTextBox throws NotSupportedException, including null
            // for non-main types.
            RadRichTextBox newActiveEditor = documentEditor as RadRichTextBox;
            if (newActiveEditor == null)
            {
                throw new NotSupportedException("Active document editor must be of RadRichTextBox type.");
            }

            // Setting the editor that is already active does nothing and raises no event.
            if (this.ActiveEditor != newActiveEditor)
            {
                RadRichTextBox oldActiveEditor = this.ActiveEditor;
                this.ActiveEditor = newActiveEditor;

                // Back on the main editor, the main command set returns and the editing context is
                // cleared. For a header/footer editor, Commands becomes a translator over its
                // commands and the main ones, the editing context follows that editor, and its
                // presenter gets the application command bindings when it supports them.
                if (this == this.ActiveEditor)
                {
                    this.Commands = this.mainEditorCommands;
                    CurrentEditingContext.SetActiveEditorEditingContext(null, documentEditorType);
                }
                else
                {
                    this.Commands = new Documents.RichTextBoxCommands.RichTextBoxCommandsTranslator(ActiveEditor.Commands, this.mainEditorCommands);
                    CurrentEditingContext.SetActiveEditorEditingContext(this.ActiveEditor.CurrentEditingContext, documentEditorType);

                    ISupportApplicationCommands applicationCommandsSupport = this.ActiveEditor.ActiveEditorPresenter as ISupportApplicationCommands;
                    if (applicationCommandsSupport != null)
                    {
                        applicationCommandsSupport.SetApplicationCommandBindings(this.Commands.ApplicationCommandsMapping);
                    }
                }

                // Only deferred state, meaning spell checking and the shared dialogs and toolbars,
                // is passed from the old editor, then non-modal dialogs are synced. The change
                // event is raised last, after the switch is complete.
                this.ActiveEditor.CopyEditorPropertyValuesFrom(oldActiveEditor, true);
                this.ActiveEditor.SyncNonModalDialogsWith(oldActiveEditor);

                this.OnActiveDocumentEditorChanged(new ActiveDocumentEditorChangedEventArgs(oldActiveEditor, this.ActiveEditor, documentEditorType));
            }
        }

        /// <summary>
        /// Copies the editor property values from another editor.
        /// </summary>
        internal void CopyEditorPropertyValuesFrom(RadRichTextBox fromEditor, bool deferredOnly)
        {
            // With deferredOnly false, all the visible editor settings are copied too; with true,
            // this block is skipped and only the sharing below runs.
            if (!deferredOnly)
            {
                this.IsContextMenuEnabled = fromEditor.IsContextMenuEnabled;
                this.IsSelectionMiniToolBarEnabled = fromEditor.IsSelectionMiniToolBarEnabled;
                this.IsImageMiniToolBarEnabled = fromEditor.IsImageMiniToolBarEnabled;
                this.IsSelectionEnabled = fromEditor.IsSelectionEnabled;
                this.ShowFormattingSymbols = fromEditor.ShowFormattingSymbols;
                this.LineBreakingRuleLanguage = fromEditor.LineBreakingRuleLanguage;
                this.IsTrackChangesEnabled = fromEditor.IsTrackChangesEnabled;
                this.EnforcedPermissionRangeBrush = fromEditor.EnforcedPermissionRangeBrush;
                this.FieldsDisplayMode = fromEditor.FieldsDisplayMode;
                this.IsReadOnly = fromEditor.IsReadOnly;
                this.SelectionFill = fromEditor.SelectionFill;
                this.SelectionStroke = fromEditor.SelectionStroke;
                this.CaretColor = fromEditor.CaretColor;
                this.AcceptsTab = fromEditor.AcceptsTab;
                this.AcceptsReturn = fromEditor.AcceptsReturn;
                this.HyperlinkNavigationMode = fromEditor.HyperlinkNavigationMode;
                this.HyperlinkToolTipFormatString = fromEditor.HyperlinkToolTipFormatString;
                this.ShowMergeFieldsHighlight = fromEditor.ShowMergeFieldsHighlight;
                this.IsSpellCheckingEnabled = fromEditor.IsSpellCheckingEnabled;
            }

            // The spell checker and ignored words are shared only when the source has spell
            // checking enabled; otherwise this editor keeps its own.
            if (fromEditor.IsSpellCheckingEnabled)
            {
                this.SpellChecker = fromEditor.SpellChecker;
                this.IgnoredWords = fromEditor.IgnoredWords;
            }

            // Each dialog is taken over only when the source's backing field is set, so a dialog
            // the source never had leaves this editor's own value in place. The same rule holds
            // for every dialog below.
            if (fromEditor.addNewBibliographicSourceDialog != null)
            {
                this.AddNewBibliographicSourceDialog = fromEditor.AddNewBibliographicSourceDialog;
            }

            if (fromEditor.changeEditingPermissionsDialog != null)
            {
                this.ChangeEditingPermissionsDialog = fromEditor.ChangeEditingPermissionsDialog;
            }

            if (fromEditor.editCustomDictionaryDialog != null)
            {
                this.EditCustomDictionaryDialog = fromEditor.editCustomDictionaryDialog;
            }

            if (fromEditor.findReplaceDialog != null)
            {
                this.FindReplaceDialog = fromEditor.findReplaceDialog;
            }

            if (fromEditor.floatingBlockPropertiesDialog != null)
            {
                this.FloatingBlockPropertiesDialog = fromEditor.floatingBlockPropertiesDialog;
            }

            if (fromEditor.fontPropertiesDialog != null)
            {
                this.FontPropertiesDialog = fromEditor.fontPropertiesDialog;
            }

            if (fromEditor.imageEditorDialog != null)
            {
                this.ImageEditorDialog = fromEditor.imageEditorDialog;
            }

            if (fromEditor.insertCaptionDialog != null)
            {
                this.InsertCaptionDialog = fromEditor.insertCaptionDialog;
            }

            if (fromEditor.insertCrossReferenceWindow != null)
            {
                this.InsertCrossReferenceWindow = fromEditor.insertCrossReferenceWindow;
            }

            if (fromEditor.insertDateTimeDialog != null)
            {
                this.InsertDateTimeDialog = fromEditor.InsertDateTimeDialog;
            }

            if (fromEditor.insertHyperlinkDialog != null)
            {
                this.InsertHyperlinkDialog = fromEditor.insertHyperlinkDialog;
            }

            if (fromEditor.insertSymbolWindow != null)
            {
                this.InsertSymbolWindow = fromEditor.insertSymbolWindow;
            }

            if (fromEditor.insertTableDialog != null)
            {
                this.InsertTableDialog = fromEditor.insertTableDialog;
            }

            if (fromEditor.manageBibliographicSourcesDialog != null)
            {
                this.ManageBibliographicSourcesDialog = fromEditor.ManageBibliographicSourcesDialog;
            }

            if (fromEditor.manageBookmarksDialog != null)
            {
                this.ManageBookmarksDialog = fromEditor.manageBookmarksDialog;
            }

            if (fromEditor.manageStylesDialog != null)
            {
                this.ManageStylesDialog = fromEditor.ManageStylesDialog;
            }

            if (fromEditor.notesDialog != null)
            {
                this.NotesDialog = fromEditor.NotesDialog;
            }

            if (fromEditor.paragraphPropertiesDialog != null)
            {
                this.ParagraphPropertiesDialog = fromEditor.paragraphPropertiesDialog;
            }

            if (fromEditor.protectDocumentDialog != null)
            {
                this.ProtectDocumentDialog = fromEditor.ProtectDocumentDialog;
            }

            if (fromEditor.setNumberingValueDialog != null)
            {
                this.SetNumberingValueDialog = fromEditor.SetNumberingValueDialog;
            }

            if (fromEditor.spellCheckingDialog != null)
            {
                this.SpellCheckingDialog = fromEditor.spellCheckingDialog;
            }

            if (fromEditor.styleFormattingPropertiesDialog != null)
            {
                this.StyleFormattingPropertiesDialog = fromEditor.StyleFormattingPropertiesDialog;
            }

            if (fromEditor.tableBordersDialog != null)
            {
                this.TableBordersDialog = fromEditor.tableBordersDialog;
            }

            if (fromEditor.tablePropertiesDialog != null)
            {
                this.TablePropertiesDialog = fromEditor.tablePropertiesDialog;
            }

            if (fromEditor.tabStopsPropertiesDialog != null)
            {
                this.TabStopsPropertiesDialog = fromEditor.TabStopsPropertiesDialog;
            }

            if (fromEditor.unprotectDocumentDialog != null)
            {
                this.UnprotectDocumentDialog = fromEditor.UnprotectDocumentDialog;
            }

            // Mini toolbars, context menu, UI layers builder and caret factory follow the same
            // rule: taken from the source only when its field is set.
            if (fromEditor.selectionMiniToolBar != null)
            {
                this.SelectionMiniToolBar = fromEditor.selectionMiniToolBar;
            }

            if (fromEditor.imageMiniToolBar != null)
            {
                this.ImageMiniToolBar = fromEditor.imageMiniToolBar;
            }

            if (fromEditor.contextMenu != null)
            {
                this.ContextMenu = fromEditor.contextMenu;
            }

            if (fromEditor.uiLayersBuilder != null)
            {
                this.UILayersBuilder = fromEditor.UILayersBuilder;
            }

            if (fromEditor.caretFactory != null)
            {
                this.CaretFactory = fromEditor.CaretFactory;
            }
        }
    }
}
