using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Extensibility;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a feature-rich formatting platform that makes it painless to create applications
    /// that display, edit and print high-quality rich text documents. RadRichTextBox features all common
    /// rich text formatting options found in other popular editors and all standard editing commands are
    /// available through its API.
    /// </summary>
#pragma warning disable CS0618 // Obsolete
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
#pragma warning restore CS0618 // Obsolete
    {
        /// <summary>
        /// Represents the field display mode of the document.
        /// </summary>
        internal FieldDisplayMode FieldsDisplayMode
        {
            get
            {
                return this.fieldsDisplayMode;
            }
            set
            {
                if (this.fieldsDisplayMode != value)
                {
                    this.fieldsDisplayMode = value;
                    // Without a document editor only the stored mode changes, and the document and
                    // its fields keep their current mode. Header/footer editors are asked to
                    // synchronise in both cases.
                    if (this.documentEditor != null)
                    {
                        this.Document.FieldsDisplayMode = value;
                        this.documentEditor.ChangeAllFieldsDisplayMode(value);
                    }
                    this.CallOnHeaderFooterEditorsSynchronizationNeeded();
                }
            }
        }

        internal RadRichTextBox ActiveEditor { get; private set; }

        /// <inheritdoc/>
        public IDocumentEditor ActiveDocumentEditor
        {
            get
            {
                // ActiveEditor is reset to this control, as the main document editor, whenever
                // header/footer editing ends or the document changes.
                return this.ActiveEditor;
            }
        }

        /// <summary>
        /// Determines whether edit mode is entered in header/footer.
        /// </summary>
        public bool IsInHeaderFooterEditMode
        {
            get
            {
                return this.isInHeaderFooterEditMode;
            }
            set
            {
                if (this.isInHeaderFooterEditMode != value)
                {
                    if (value)
                    {
                        // The comment selection is dropped and paged layout is forced before
                        // header/footer editing starts.
                        this.SelectedComment = null;
                        this.LayoutMode = DocumentLayoutMode.Paged;
                    }
                    else
                    {
                        // ActiveEditor still points to the header/footer editor here. It is
                        // switched back to the main document only further down, so its mini
                        // toolbars must be hidden first.
                        this.ActiveEditor.MiniToolBarManager.HideMiniToolBars();
                    }

                    // The flag has to be stored before the update call below, because
                    // UpdateEditorPropertiesByHeaderFooterEditorMode reads
                    // IsInHeaderFooterEditMode to decide whether to save or to restore.
                    this.isInHeaderFooterEditMode = value;
                    this.Document.IsInHeaderFooterEditMode = value;
                    this.UpdateEditorPropertiesByHeaderFooterEditorMode();
                    this.InvalidateEditorLayout();

                    // On exit, focus returns to this control, the editing context drops its header
                    // and footer, and the main document editor becomes active again, in that
                    // order.
                    if (value == false)
                    {
                        this.Focus();
                        this.CurrentEditingContext.ResetHeaderAndFooter();
                        ((IDocumentEditorPresenterContainer)this).SetActiveDocumentEditor(this, DocumentEditorType.MainDocument);
                    }

                    // Raised last, after the flag, the document, the editor properties and the
                    // layout have all been updated.
                    this.OnIsInHeaderFooterEditModeChanged(EventArgs.Empty);
                }
            }
        }

        /// <inheritdoc/>
        HeaderFooterUIContext IDocumentEditorPresenterContainer.HeaderFooterUIContext
        {
            get
            {
                return this.headerFooterUIContext;
            }
        }

        /// <summary>
        /// Saves the focus and selection settings when header/footer editing starts and restores
        /// them when it ends. It relies on running once per real transition, which the change check
        /// in IsInHeaderFooterEditMode ensures. A second entry call would overwrite the saved
        /// values with false.
        /// </summary>
        private void UpdateEditorPropertiesByHeaderFooterEditorMode()
        {
            if (this.IsInHeaderFooterEditMode)
            {
                this.isFocusableOldValue = this.IsFocusable;
                this.isSelectionEnabledOldValue = this.IsSelectionEnabled;
                this.IsFocusable = false;
                this.IsSelectionEnabled = false;
            }
            else
            {
                this.IsFocusable = this.isFocusableOldValue;
                this.IsSelectionEnabled = this.isSelectionEnabledOldValue;
            }
        }

        /// <summary>
        /// Gets the distance that is currently scrolled horizontally. This value is usually between 0 and ScrollableWidth.
        /// </summary>
        public double HorizontalOffset
        {
            get
            {
                // Until a presenter exists, whether set manually or created from the template,
                // every scroll and viewport metric reports 0.
                if (this.activeEditorPresenter == null)
                {
                    return 0;
                }

                return this.activeEditorPresenter.HorizontalOffset;
            }
        }

        /// <summary>
        /// Gets the distance that is currently scrolled vertically. This value is usually between 0 and ScrollableHeight.
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                if (this.activeEditorPresenter == null)
                {
                    return 0;
                }

                return this.activeEditorPresenter.VerticalOffset;
            }
        }

        /// <summary>
        /// Gets the distance that can be vertically scrolled by. ViewportHeight / ExtentHeight. 
        /// </summary>
        public double ScrollableHeight
        {
            get
            {
                if (this.activeEditorPresenter == null)
                {
                    return 0;
                }

                return this.activeEditorPresenter.ScrollableHeight;
            }
        }

        /// <summary>
        /// Gets the horizontal distance that can be scrolled by. ViewportWidth / ExtentHeight.
        /// </summary>
        public double ScrollableWidth
        {
            get
            {
                if (this.activeEditorPresenter == null)
                {
                    return 0;
                }

                return this.activeEditorPresenter.ScrollableWidth;
            }
        }

        /// <summary>
        /// Gets the vertical distance that can be scrolled.
        /// </summary>
        public double ViewportHeight
        {
            get
            {
                if (this.activeEditorPresenter == null)
                {
                    return 0;
                }

                return this.activeEditorPresenter.ViewportHeight;
            }
        }

        /// <summary>
        /// Gets the horizontal distance that can be scrolled.
        /// </summary>
        public double ViewportWidth
        {
            get
            {
                if (this.activeEditorPresenter == null)
                {
                    return 0;
                }

                return this.activeEditorPresenter.ViewportWidth;
            }
        }

        /// <summary>
        /// Gets or sets the selected comment.
        /// </summary>
        public Comment SelectedComment
        {
            get
            {
                return this.selectedComment;
            }
            set
            {
                // The selection is cleared first, even for null or for a comment that then fails
                // the check. After the exception the selection is empty and selectedComment keeps
                // its previous value.
                this.document.Selection.Clear();

                if (value != null)
                {
                    // A comment with no range start in this document is rejected rather than
                    // selected.
                    CommentRangeStart commentRangeStart = this.document.GetCommentRangeStartByComment(value);

                    if (commentRangeStart == null)
                    {
                        throw new InvalidOperationException("Comment does not belong to this document.");
                    }

                    this.document.Selection.SelectAnnotationRange(commentRangeStart);
                }

                this.selectedComment = value;
                ((IDocumentEditorPresenterContainer)this).InvalidateEditorArrange();
            }
        }

        /// <summary>
        /// Gets or sets the selected note.
        /// </summary>
        public Telerik.Windows.Documents.Model.Notes.Note SelectedNote
        {
            get
            {
                return this.selectedNote;
            }
            set
            {
                // Only the field changes. Unlike SelectedComment, the document selection is left
                // untouched and no membership check is made.
                this.selectedNote = value;
            }
        }

        /// <summary>
        /// Gets the current editing context of the editor.
        /// </summary>
        public EditingContext CurrentEditingContext { get; private set; }

        /// <summary>
        /// Exposes information about the document validation errors that occurred after the last document change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ReadOnlyObservableCollection<ValidationError> ValidationErrors
        {
            get
            {
                return this.readOnlyValidationErrors;
            }
        }

        /// <summary>
        /// Gets or sets the collection of words that are to be ignored during spell checking.
        /// </summary>
        public IIgnoredWordDictionary IgnoredWords
        {
            get
            {
                // The lazily created dictionary is subscribed the same way as an assigned one, so
                // the change handler sees both.
                if (this.ignoredWords == null)
                {
                    this.ignoredWords = new IgnoredWordDictionary();
                    this.ignoredWords.CollectionChanged += this.ignoredWords_CollectionChanged;
                }

                return this.ignoredWords;
            }
            set
            {
                // Re-assigning the same instance returns early so the handler is not subscribed
                // twice.
                if (this.ignoredWords == value)
                {
                    return;
                }

                if (this.ignoredWords != null)
                {
                    this.ignoredWords.CollectionChanged -= this.ignoredWords_CollectionChanged;
                }

                // Null is accepted. The getter then creates and subscribes a new empty dictionary
                // on the next read.
                this.ignoredWords = value;

                if (this.ignoredWords != null)
                {
                    this.ignoredWords.CollectionChanged += this.ignoredWords_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Gets the default styles settings for all elements of the document. Modifying specific 
        /// properties of the default style is equivalent to modifying the same properties on each element 
        /// of the document that do not have explicit local settings for the property.
        /// </summary>
        public StyleDefinition DefaultStyleSettings
        {
            get
            {
                return this.defaultStyleValues;
            }
        }

        /// <summary>
        /// Gets or sets the spell checker used by the editor.
        /// </summary>
        public ISpellChecker SpellChecker
        {
            get
            {
                if (this.spellChecker == null)
                {
                    ICustomWordDictionary dictionary;

                    // In the designer no custom dictionary is created, so isolated storage is not
                    // touched there.
                    if (!this.IsInDesignMode())
                    {
                        // If isolated storage cannot be used, the checker falls back to
                        // RadNonPersistentCustomDictionary instead of failing.
                        try
                        {
                            dictionary = new Documents.Proofing.RadIsolatedStorageCustomDictionary();
                        }
                        catch (System.IO.IsolatedStorage.IsolatedStorageException)
                        {
                            dictionary = new RadNonPersistentCustomDictionary();
                        }
                    }
                    else
                    {
                        dictionary = null;
                    }

                    // Assigned through the property rather than the field so that the DataChanged
                    // subscription is made.
                    this.SpellChecker = new DocumentSpellChecker(dictionary);
                }

                return this.spellChecker;
            }
            set
            {
                // There is no same-instance check. Assigning the current checker again
                // unsubscribes and then resubscribes, so the handler stays attached only once.
                // Null is accepted, and the next read builds a new default checker.
                if (this.spellChecker != null)
                {
                    this.spellChecker.DataChanged -= this.spellChecker_DataChanged;
                }

                this.spellChecker = value;

                if (this.spellChecker != null)
                {
                    this.spellChecker.DataChanged += this.spellChecker_DataChanged;
                }
            }
        }

        private void spellChecker_DataChanged(object sender, EventArgs e)
        {
            // Any change to the spell checker's data invalidates the current proofing errors.
            this.InvalidateProofingErrors(false);
        }

        private bool IsInDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(this);
        }

        /// <summary>
        /// Gets the horizontal scroll bar of this editor. The scroll bar is owned by the editor and will be removed from 
        /// visual tree if the editor template is changed or the editor is detached from visual and logical trees.
        /// </summary>
        public ScrollBar HorizontalScrollBar { get; private set; }

        /// <summary>
        /// Gets the vertical scroll bar of this editor. The scroll bar is owned by the editor and will be removed from
        /// visual tree if the editor template is changed or the editor is detached from visual and logical trees.
        /// </summary>
        public ScrollBar VerticalScrollBar { get; private set; }

        /// <summary>
        /// Gets or sets the document assigned for editing.
        /// </summary>
        public RadDocument Document
        {
            get
            {
                return this.document;
            }
            set
            {
                // The same reference returns early, so no events are raised and no handlers are
                // subscribed twice.
                if (this.document == value)
                {
                    return;
                }

                // Change notifications go out while the old document is still in place.
                this.OnDocumentChanging();

                if (this.activeEditorPresenter != null)
                {
                    this.activeEditorPresenter.DoOnDocumentChanging();
                }

                // Clearing the selected comment goes through its setter, which clears the
                // selection of this.document. It must therefore run before the document field is
                // replaced.
                if (this.SelectedComment != null)
                {
                    this.SelectedComment = null;
                }

                if (this.SelectedNote != null)
                {
                    this.SelectedNote = null;
                }

                // The main document editor is made active again before the old document is
                // detached.
                this.SetActiveDocumentEditorInternal(this, DocumentEditorType.MainDocument);

                // Every handler attached below must also be removed here. Otherwise the old
                // document keeps calling into this control and holds a reference to it through the
                // delegates.
                if (this.document != null)
                {
                    this.document.StreamFromUriResolving -= this.Document_StreamFromUriResolving;
                    this.document.Selection.SelectionChanged -= this.Selection_SelectionChanged;
                    this.document.CaretPosition.PositionChanged -= this.CaretPosition_PositionChanged;
                    this.document.LayoutModeChanged -= this.Document_LayoutModeChanged;
                    this.document.DocumentContentChanged -= this.Document_DocumentContentChanged;
                    this.document.DocumentArranged -= this.Document_DocumentArranged;
                    this.document.PresentationChanged -= this.Document_PresentationChanged;
                    this.document.HyperlinkClicked -= this.Document_HyperlinkClicked;
                    this.document.MergeFieldToStringConverting -= this.Document_MergeFieldToStringConverting;
                    this.document.UserAuthenticationRequest -= this.Document_UserAuthenticationRequest;
                    this.document.ProtectionSettingsChanged -= this.Document_ProtectionSettingsChanged;
                    this.document.CommandError -= Document_CommandError;
                    this.document.RequestCurrentUserInfo -= this.Document_RequestCurrentUserInfo;

                    if (this.selectReplaceService != null)
                    {
                        this.selectReplaceService.UnsubscribeFromDocumentEvents();
                        // Dropped together with the old document so it is not reused for the new
                        // one.
                        this.selectReplaceService = null;
                    }
                }

                // Header/footer mode is left while the old document is still assigned. The setter
                // writes the flag on this.Document and restores the saved focus and selection
                // settings.
                this.IsInHeaderFooterEditMode = false;
                this.document = value;
                // Runs after the field is assigned, so the editor is built for the new document,
                // and before the handlers are attached.
                this.InitDocumentEditor();

                if (this.document != null)
                {
                    this.document.StreamFromUriResolving += this.Document_StreamFromUriResolving;
                    this.document.Selection.SelectionChanged += this.Selection_SelectionChanged;
                    this.document.CaretPosition.PositionChanged += this.CaretPosition_PositionChanged;
                    this.document.LayoutModeChanged += this.Document_LayoutModeChanged;
                    this.document.DocumentContentChanged += this.Document_DocumentContentChanged;
                    this.document.DocumentArranged += this.Document_DocumentArranged;
                    this.document.PresentationChanged += this.Document_PresentationChanged;
                    this.document.HyperlinkClicked += this.Document_HyperlinkClicked;
                    this.document.MergeFieldToStringConverting += this.Document_MergeFieldToStringConverting;
                    this.document.UserAuthenticationRequest += this.Document_UserAuthenticationRequest;
                    this.document.ProtectionSettingsChanged += this.Document_ProtectionSettingsChanged;
                    this.document.CommandError += Document_CommandError;
                    this.document.RequestCurrentUserInfo += this.Document_RequestCurrentUserInfo;

                    // Document-level properties and default style values are synchronised only
                    // when a document is present.
                    this.SynchDocumentMiscProperties();
                    this.SynchDocumentDefaultValues();
                }

                this.InitActiveEditorPresenter(false);

                // These three notifications are raised even when the new document is null. Layout
                // mode, arrange and dialog synchronisation below need a document.
                this.OnDocumentChanged();
                this.OnProtectionStateChanged();
                this.OnSelectionChanged(EventArgs.Empty);

                if (this.document != null)
                {
                    this.OnDocumentLayoutModeChanged();
                    this.OnDocumentArranged();
                    this.SyncNonModalDialogsWith(this);
                }
            }
        }

        /// <summary>
        /// Gets the document editor presenter that will be initialized at the end of template application.
        /// If there is no document editor presenter template it can be set to non-null value manually.
        /// </summary>
        public IDocumentEditorPresenter ActiveEditorPresenter
        {
            get
            {
                return this.activeEditorPresenter;
            }
            set
            {
                // The getter reads activeEditorPresenter, not customEditorPresenter. What it
                // returns after this assignment is whatever the reinitialisation left there.
                // Layout is updated only if that is not null.
                if (this.customEditorPresenter != value)
                {
                    this.customEditorPresenter = value;
                    this.InitActiveEditorPresenter(false);

                    if (this.activeEditorPresenter != null)
                    {
                        this.UpdateEditorLayout();
                    }
                }
            }
        }

        /// <summary>
        /// If ActiveEditorPresenter is null tries to get the presenter from current presenter 
        /// client area if apllied, else tries to apply the template.
        /// </summary>
        public bool EnsureActiveEditorPresenter()
        {
            // Returns true only when no presenter exists yet and either the content presenter is
            // already there or ApplyTemplate applied a template. It returns false when a presenter
            // is already active. ApplyTemplate is called only when contentPresenter is null.
            return this.activeEditorPresenter == null && (this.contentPresenter != null || this.ApplyTemplate());
        }

        /// <summary>
        /// Gets or sets the dialog for editing paragraph properties. By default new 
        /// <see cref="ParagraphSettingsDialog">ParagraphSettingsDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IParagraphPropertiesDialog ParagraphPropertiesDialog
        {
            get
            {
                // Like the other dialogs and toolbars below, this is created on first read from
                // the UI extensibility manager. Assigning null makes the next read create a
                // default one again.
                if (this.paragraphPropertiesDialog == null)
                {
                    this.paragraphPropertiesDialog = this.uiExtensibilityManager.GetParagraphPropertiesDialog();
                }

                return this.paragraphPropertiesDialog;
            }
            set
            {
                this.paragraphPropertiesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting symbols. By default new 
        /// <see cref="InsertSymbolWindowManager">InsertSymbolWindow</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IInsertSymbolWindow InsertSymbolWindow
        {
            get
            {
                if (this.insertSymbolWindow == null)
                {
                    this.insertSymbolWindow = this.uiExtensibilityManager.GetInsertSymbolWindow();
                }

                return this.insertSymbolWindow;
            }
            set
            {
                this.insertSymbolWindow = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting hyperlinks. By default new 
        /// <see cref="InsertHyperlinkDialog">InsertHyperlinkDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IInsertHyperlinkDialog InsertHyperlinkDialog
        {
            get
            {
                if (this.insertHyperlinkDialog == null)
                {
                    this.insertHyperlinkDialog = this.uiExtensibilityManager.GetInsertHyperlinkDialog();
                }

                return this.insertHyperlinkDialog;
            }
            set
            {
                this.insertHyperlinkDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for managing bookmarks. By default new 
        /// <see cref="ManageBookmarksDialog">ManageBookmarksDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IManageBookmarksDialog ManageBookmarksDialog
        {
            get
            {
                if (this.manageBookmarksDialog == null)
                {
                    this.manageBookmarksDialog = this.uiExtensibilityManager.GetManageBookmarksDialog();
                }

                return this.manageBookmarksDialog;
            }
            set
            {
                this.manageBookmarksDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting/replacing content in the document. By default new 
        /// <see cref="FindReplaceDialog">FindReplaceDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IFindReplaceDialog FindReplaceDialog
        {
            get
            {
                if (this.findReplaceDialog == null)
                {
                    this.findReplaceDialog = this.uiExtensibilityManager.GetFindReplaceDialog();
                }

                return this.findReplaceDialog;
            }
            set
            {
                this.findReplaceDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting a table. By default new 
        /// <see cref="InsertTableDialog">InsertTableDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IInsertTableDialog InsertTableDialog
        {
            get
            {
                if (this.insertTableDialog == null)
                {
                    this.insertTableDialog = this.uiExtensibilityManager.GetInsertTableDialog();
                }

                return this.insertTableDialog;
            }
            set
            {
                this.insertTableDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for modify the properties of a table. By default new 
        /// <see cref="TablePropertiesDialog">TablePropertiesDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.ITablePropertiesDialog TablePropertiesDialog
        {
            get
            {
                if (this.tablePropertiesDialog == null)
                {
                    this.tablePropertiesDialog = this.uiExtensibilityManager.GetTablePropertiesDialog();
                }

                return this.tablePropertiesDialog;
            }
            set
            {
                this.tablePropertiesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for editing borders of a table. By default new 
        /// <see cref="TableBordersDialog">TableBordersDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.ITableBordersDialog TableBordersDialog
        {
            get
            {
                if (this.tableBordersDialog == null)
                {
                    this.tableBordersDialog = this.uiExtensibilityManager.GetTableBordersDialog();
                }

                return this.tableBordersDialog;
            }
            set
            {
                this.tableBordersDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for editing floating block settings. By default new 
        /// <see cref="FloatingBlockPropertiesDialog">FloatingBlockPropertiesDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IFloatingBlockPropertiesDialog FloatingBlockPropertiesDialog
        {
            get
            {
                if (this.floatingBlockPropertiesDialog == null)
                {
                    this.floatingBlockPropertiesDialog = this.uiExtensibilityManager.GetFloatingBlockPropertiesDialog();
                }

                return this.floatingBlockPropertiesDialog;
            }
            set
            {
                this.floatingBlockPropertiesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for editing tab stop settings of a paragraph. By default new 
        /// <see cref="TabStopsPropertiesDialog">TabStopsPropertiesDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.ITabStopsPropertiesDialog TabStopsPropertiesDialog
        {
            get
            {
                if (this.tabStopsPropertiesDialog == null)
                {
                    this.tabStopsPropertiesDialog = this.uiExtensibilityManager.GetTabStopsPropertiesDialog();
                }

                return this.tabStopsPropertiesDialog;
            }
            set
            {
                this.tabStopsPropertiesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for editing character properties. By default new 
        /// <see cref="FontPropertiesDialog">FontPropertiesDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IFontPropertiesDialog FontPropertiesDialog
        {
            get
            {
                if (this.fontPropertiesDialog == null)
                {
                    this.fontPropertiesDialog = this.uiExtensibilityManager.GetFontPropertiesDialog();
                }

                return this.fontPropertiesDialog;
            }
            set
            {
                this.fontPropertiesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for adding, removing and editing words in the custom dictionary. By default new 
        /// <see cref="EditCustomDictionaryDialog">EditCustomDictionaryDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IEditCustomDictionaryDialog EditCustomDictionaryDialog
        {
            get
            {
                if (this.editCustomDictionaryDialog == null)
                {
                    this.editCustomDictionaryDialog = this.uiExtensibilityManager.GetEditCustomDictionaryDialog();
                }

                return this.editCustomDictionaryDialog;
            }
            set
            {
                this.editCustomDictionaryDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for spell checking. By default new 
        /// <see cref="SpellCheckingDialog">SpellCheckingDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.ISpellCheckingDialog SpellCheckingDialog
        {
            get
            {
                if (this.spellCheckingDialog == null)
                {
                    this.spellCheckingDialog = this.uiExtensibilityManager.GetSpellCheckingDialog();
                }

                return this.spellCheckingDialog;
            }
            set
            {
                this.spellCheckingDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for editing section columns. By default new 
        /// <see cref="SectionColumnsDialog">SectionColumnsDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.ISectionColumnsDialog SectionColumnsDialog
        {
            get
            {
                if (this.sectionColumnsDialog == null)
                {
                    this.sectionColumnsDialog = this.uiExtensibilityManager.GetSectionColumnsDialog();
                }

                return this.sectionColumnsDialog;
            }
            set
            {
                this.sectionColumnsDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the mini toolbar that is to appear on selection of text in order to format it. By default new 
        /// <see cref="SelectionMiniToolBarLayout">SelectionMiniToolBarLayout</see> is created.
        /// </summary>
        public Telerik.Windows.Documents.UI.Extensibility.ISelectionMiniToolBar SelectionMiniToolBar
        {
            get
            {
                if (this.selectionMiniToolBar == null)
                {
                    this.selectionMiniToolBar = this.uiExtensibilityManager.GetSelectionMiniToolBar();
                }

                return this.selectionMiniToolBar;
            }
            set
            {
                this.selectionMiniToolBar = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for editing images. By default new 
        /// <see cref="ImageEditorDialog">ImageEditorDialog</see> is created.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IImageEditorDialog ImageEditorDialog
        {
            get
            {
                if (this.imageEditorDialog == null)
                {
                    this.imageEditorDialog = this.uiExtensibilityManager.GetImageEditorDialog();
                }

                return this.imageEditorDialog;
            }
            set
            {
                this.imageEditorDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the mini toolbar that is to appear on selection of image inside the document. By default new 
        /// <see cref="ImageMiniToolBarLayout">ImageMiniToolBarLayout</see> is created.
        /// </summary>
        public Telerik.Windows.Documents.UI.Extensibility.IImageMiniToolBar ImageMiniToolBar
        {
            get
            {
                if (this.imageMiniToolBar == null)
                {
                    this.imageMiniToolBar = this.uiExtensibilityManager.GetImageMiniToolBar();
                }

                return this.imageMiniToolBar;
            }
            set
            {
                this.imageMiniToolBar = value;
            }
        }

        /// <summary>
        /// Gets or sets the UI layers builder.
        /// </summary>
        public UILayersBuilder UILayersBuilder
        {
            get
            {
                if (this.uiLayersBuilder == null)
                {
                    this.uiLayersBuilder = this.uiExtensibilityManager.GetLayersBuilder();
                }

                return this.uiLayersBuilder;
            }
            set
            {
                // Unlike the dialogs, null is rejected. Replacing the builder recreates the
                // presenter's UI only if a presenter exists.
                Documents.Utils.Guard.ThrowExceptionIfNull(value, "UILayersBuilder");

                if (this.uiLayersBuilder != value)
                {
                    this.uiLayersBuilder = value;

                    if (this.ActiveEditorPresenter != null)
                    {
                        this.ActiveEditorPresenter.RecreateUI();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the CaretFactory.
        /// </summary>
        public ICaretFactory CaretFactory
        {
            get
            {
                if (this.caretFactory == null)
                {
                    this.caretFactory = new CaretFactory();
                }

                return this.caretFactory;
            }
            set
            {
                // Null is rejected. When the factory changes, an existing presenter is
                // reinitialised; without a presenter only the field is replaced.
                Documents.Utils.Guard.ThrowExceptionIfNull(value, "CaretFactory");

                if (this.caretFactory != value)
                {
                    this.caretFactory = value;

                    if (this.ActiveEditorPresenter != null)
                    {
                        this.InitActiveEditorPresenter(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets item that controls the context menu layout of the RadRichTextBox control. 
        /// By defualt <see cref="ContextMenuLayout">ContextMenuLayout</see> is used.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get
            {
                if (this.contextMenu == null)
                {
                    this.contextMenu = this.uiExtensibilityManager.GetContextMenu();
                }

                return this.contextMenu;
            }
            set
            {
                this.contextMenu = value;
            }
        }

        /// <summary>
        /// Gets the current style that is to be applied to new content inserted by the user.
        /// </summary>
        public StyleDefinition CurrentEditingStyle
        {
            get
            {
                if (this.currentEditingStyle == null)
                {
                    // Built once from the local properties of the current span style. Every later
                    // change to it is copied into both the span and the paragraph style.
                    this.currentEditingStyle = this.CurrentSpanStyle.ExtractStyleFromLocalProperties();
                    this.currentEditingStyle.StylePropertyChanged += (o, e) =>
                    {
                        // While the span style is being changed internally, edits reaching this
                        // style are not copied back. Without the check, those internal updates
                        // would be written again into the span and paragraph styles.
                        if (this.currentSpanStyleChangesInternally)
                        {
                            return;
                        }

                        this.currentSpanStyle.CopyPropertiesFromStyle(this.currentEditingStyle);
                        this.currentParagraphStyle.CopyPropertiesFromStyle(this.currentEditingStyle);
                    };
                }
                return this.currentEditingStyle;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting date-time.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IInsertDateTimeDialog InsertDateTimeDialog
        {
            get
            {
                if (this.insertDateTimeDialog == null)
                {
                    this.insertDateTimeDialog = this.uiExtensibilityManager.GetInsertDateTimeDialog();
                }

                return this.insertDateTimeDialog;
            }
            set
            {
                this.insertDateTimeDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for protecting a document.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IProtectDocumentDialog ProtectDocumentDialog
        {
            get
            {
                if (this.protectDocumentDialog == null)
                {
                    this.protectDocumentDialog = this.uiExtensibilityManager.GetProtectDocumentDialog();
                }

                return this.protectDocumentDialog;
            }
            set
            {
                this.protectDocumentDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for unprotecting a document.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IUnprotectDocumentDialog UnprotectDocumentDialog
        {
            get
            {
                if (this.unprotectDocumentDialog == null)
                {
                    this.unprotectDocumentDialog = this.uiExtensibilityManager.GetUnprotectDocumentDialog();
                }

                return this.unprotectDocumentDialog;
            }
            set
            {
                this.unprotectDocumentDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for changing editing permissions of the document.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IChangeEditingPermissionsDialog ChangeEditingPermissionsDialog
        {
            get
            {
                if (this.changeEditingPermissionsDialog == null)
                {
                    this.changeEditingPermissionsDialog = this.uiExtensibilityManager.GetChangeEditingPermissionsDialog();
                }

                return this.changeEditingPermissionsDialog;
            }
            set
            {
                this.changeEditingPermissionsDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for editing style formatting properties.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IStyleFormattingPropertiesDialog StyleFormattingPropertiesDialog
        {
            get
            {
                if (this.styleFormattingPropertiesDialog == null)
                {
                    this.styleFormattingPropertiesDialog = this.uiExtensibilityManager.GetStyleFormattingPropertiesDialog();
                }
                return this.styleFormattingPropertiesDialog;
            }
            set
            {
                this.styleFormattingPropertiesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for managing styles in the document.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IManageStylesDialog ManageStylesDialog
        {
            get
            {
                if (this.manageStylesDialog == null)
                {
                    this.manageStylesDialog = this.uiExtensibilityManager.GetManageStylesDialog();
                }
                return this.manageStylesDialog;
            }
            set
            {
                this.manageStylesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for insert cross reference.
        /// </summary>
        public Telerik.Windows.Documents.UI.Extensibility.IInsertCrossReferenceWindow InsertCrossReferenceWindow
        {
            get
            {
                if (this.insertCrossReferenceWindow == null)
                {
                    this.insertCrossReferenceWindow = this.uiExtensibilityManager.GetInsertCrossReferenceWindow();
                }
                return this.insertCrossReferenceWindow;
            }
            set
            {
                this.insertCrossReferenceWindow = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting table of contents.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IInsertTableOfContentsDialog InsertTableOfContentsDialog
        {
            get
            {
                if (this.insertTableOfContentsDialog == null)
                {
                    this.insertTableOfContentsDialog = this.uiExtensibilityManager.GetInsertTableOfContentsDialog();
                }
                return this.insertTableOfContentsDialog;
            }
            set
            {
                this.insertTableOfContentsDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for adding new bibliographic source.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IAddNewBibliographicSourceDialog AddNewBibliographicSourceDialog
        {
            get
            {
                if (this.addNewBibliographicSourceDialog == null)
                {
                    this.addNewBibliographicSourceDialog = this.uiExtensibilityManager.GetAddNewBibliographicSourceDialog();
                }
                return this.addNewBibliographicSourceDialog;
            }
            set
            {
                this.addNewBibliographicSourceDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting numbering value.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.ISetNumberingValueDialog SetNumberingValueDialog
        {
            get
            {
                if (this.setNumberingValueDialog == null)
                {
                    this.setNumberingValueDialog = this.uiExtensibilityManager.GetSetNumberingValueDialog();
                }
                return this.setNumberingValueDialog;
            }
            set
            {
                this.setNumberingValueDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for managing bibliographic source.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IManageBibliographicSourcesDialog ManageBibliographicSourcesDialog
        {
            get
            {
                if (this.manageBibliographicSourcesDialog == null)
                {
                    this.manageBibliographicSourcesDialog = this.uiExtensibilityManager.GetManageBibliographicSourcesDialog();
                }
                return this.manageBibliographicSourcesDialog;
            }
            set
            {
                this.manageBibliographicSourcesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for inserting caption.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IInsertCaptionDialog InsertCaptionDialog
        {
            get
            {
                if (this.insertCaptionDialog == null)
                {
                    this.insertCaptionDialog = this.uiExtensibilityManager.GetInsertCaptionDialog();
                }
                return this.insertCaptionDialog;
            }
            set
            {
                this.insertCaptionDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for adding watermark setting.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.IWatermarkSettingsDialog WatermarkSettingsDialog
        {
            get
            {
                if (this.watermarkSettingsDialog == null)
                {
                    this.watermarkSettingsDialog = this.uiExtensibilityManager.GetWatermarkSettingsDialog();
                }
                return this.watermarkSettingsDialog;
            }
            set
            {
                this.watermarkSettingsDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for adding new note or editing existing one.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.INotesDialog NotesDialog
        {
            get
            {
                if (this.notesDialog == null)
                {
                    this.notesDialog = this.uiExtensibilityManager.GetNotesDialog();
                }
                return this.notesDialog;
            }
            set
            {
                this.notesDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog for code formatting.
        /// </summary>
        [Browsable(false)]
        public Telerik.Windows.Documents.UI.Extensibility.ICodeFormattingDialog CodeFormattingDialog
        {
            get
            {
                if (this.codeFormattingDialog == null)
                {
                    this.codeFormattingDialog = this.uiExtensibilityManager.GeCodeFormattingDialog();
                }
                return this.codeFormattingDialog;
            }
            set
            {
                this.codeFormattingDialog = value;
            }
        }

        /// <summary>
        /// Gets the current visible page in the editor.
        /// </summary>
        public int CurrentVisiblePage
        {
            get
            {
                return this.currentVisiblePage;
            }
            private set
            {
                // The change event is raised only when the page number actually changes.
                if (this.currentVisiblePage != value)
                {
                    this.currentVisiblePage = value;
                    this.OnCurrentVisiblePageChanged();
                }
            }
        }

        internal FrameworkElement PrintingScreen { get; set; }

        internal Telerik.Windows.Documents.UI.Extensibility.MiniToolBarManager MiniToolBarManager
        {
            get
            {
                return this.miniToolBarManager;
            }
        }

        internal Telerik.Windows.Documents.Model.Span CurrentSpanStyle
        {
            get
            {
                return this.currentSpanStyle;
            }
        }

        internal Telerik.Windows.Documents.Model.Paragraph CurrentParagraphStyle
        {
            get
            {
                return this.currentParagraphStyle;
            }
        }

        internal Panel MeasuringPanel { get; private set; }

        internal bool DisableClipping { get; set; }

        /// <summary>
        /// When comments are visible in RadRichTextBox, the comment pane 
        /// might takes a part of the control. Use this property if you want 
        /// to set the minimal width for the comment pane.
        /// For example, if you want RadRichTextBox to show comments in hidden margins, 
        /// you can set the width to 0.
        /// </summary>
        public double CommentPaneMinWidth
        {
            get
            {
                return this.commentPaneMinWidth;
            }
            set
            {
                // There is no range or equality check, so every assignment invalidates the layout,
                // even with an unchanged value.
                this.commentPaneMinWidth = value;
                this.InvalidateEditorLayout();
            }
        }

        /// <summary>
        /// Retrieves a <see cref="DocumentStatisticsInfo"/> instance representing the statistic info of the inner document.
        /// </summary>
        public DocumentStatisticsInfo GetStatisticsInfo()
        {
            // Returns null when no document is assigned.
            if (this.Document != null)
            {
                return this.Document.GetStatisticsInfo();
            }

            return null;
        }

        /// <summary>
        /// Gets or sets the DefaultTextRenderingMode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static Telerik.Windows.Documents.UI.TextBlocks.TextBlockRenderingMode DefaultTextRenderingMode { get; set; }
    }
}
