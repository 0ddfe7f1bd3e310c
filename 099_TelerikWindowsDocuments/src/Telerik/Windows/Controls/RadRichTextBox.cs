using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Licensing;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Extensibility;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.Utils;
using SetNumberingValueOption = Telerik.Windows.Documents.Commands.SetNumberingValueOption;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// RadRichTextBox is used for editing and displaying RadDocument.
    /// </summary>
    [ContentProperty("Document")]
    [TelerikToolboxCategory("Input")]
    [TemplatePart(Name = RadRichTextBox.HorizontalScrollBarName, Type = typeof(ScrollBar))]
    [TemplatePart(Name = RadRichTextBox.VerticalScrollBarName, Type = typeof(ScrollBar))]
    [TemplatePart(Name = RadRichTextBox.ViewContentPresenter, Type = typeof(ContentControl))]
    [TemplatePart(Name = RadRichTextBox.PrintingScreenName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = RadRichTextBox.MeasuringPanelName, Type = typeof(Panel))]
    [TemplateVisualState(Name = "PagedMode", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "ReadOnly", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [Telerik.Windows.Controls.GridView.GridViewEditorProvider(typeof(RadRichTextBoxGridViewEditor))]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        #region Static fields

        /// <summary>
        /// The name of the part that represents the horizontal scroll bar.
        /// </summary>
        public const string HorizontalScrollBarName = "HorizontalScrollBar";

        /// <summary>
        /// The name of the part that represents the vertical scroll bar.
        /// </summary>
        public const string VerticalScrollBarName = "VerticalScrollBar";

        /// <summary>
        /// The name of the part that represents the content presenter.
        /// </summary>
        public const string ViewContentPresenter = "ViewPresenter";

        /// <summary>
        /// The name of the overlay that represents the printing screen.
        /// </summary>
        public const string PrintingScreenName = "PrintingScreen";

        /// <summary>
        /// The name of the grid for measuring the TextBoxes size.
        /// </summary>
        public const string MeasuringPanelName = "MeasuringPanel";

        private readonly UIProviderRegistry uiManager;
        private readonly Telerik.Windows.Documents.UI.Extensibility.UIExtensibilityManager uiExtensibilityManager;
        private ContentControl contentPresenter;
        /// <summary>
        /// A presenter supplied from outside. When set, it can replace the built-in one.
        /// </summary>
        private IDocumentEditorPresenter customEditorPresenter;
        /// <summary>
        /// The presenter currently used to display the document; it may be either the built-in one
        /// or customEditorPresenter.
        /// </summary>
        private IDocumentEditorPresenter activeEditorPresenter;
        private RadDocument document;
        private IParagraphPropertiesDialog paragraphPropertiesDialog;
        private IInsertSymbolWindow insertSymbolWindow;
        private IInsertHyperlinkDialog insertHyperlinkDialog;
        private IManageBookmarksDialog manageBookmarksDialog;
        private IFindReplaceDialog findReplaceDialog;
        private IInsertTableDialog insertTableDialog;
        private ITablePropertiesDialog tablePropertiesDialog;
        private ITableBordersDialog tableBordersDialog;
        private IFloatingBlockPropertiesDialog floatingBlockPropertiesDialog;
        private ITabStopsPropertiesDialog tabStopsPropertiesDialog;
        private IFontPropertiesDialog fontPropertiesDialog;
        private ISpellCheckingDialog spellCheckingDialog;
        private IEditCustomDictionaryDialog editCustomDictionaryDialog;
        private IContextMenu contextMenu;
        private ISelectionMiniToolBar selectionMiniToolBar;
        private IImageEditorDialog imageEditorDialog;
        private IImageMiniToolBar imageMiniToolBar;
        private MiniToolBarManager miniToolBarManager;
        private IInsertDateTimeDialog insertDateTimeDialog;
        private IProtectDocumentDialog protectDocumentDialog;
        private IUnprotectDocumentDialog unprotectDocumentDialog;
        private IChangeEditingPermissionsDialog changeEditingPermissionsDialog;
        private IStyleFormattingPropertiesDialog styleFormattingPropertiesDialog;
        private IManageStylesDialog manageStylesDialog;
        private IInsertCrossReferenceWindow insertCrossReferenceWindow;
        private IInsertTableOfContentsDialog insertTableOfContentsDialog;
        private IAddNewBibliographicSourceDialog addNewBibliographicSourceDialog;
        private IManageBibliographicSourcesDialog manageBibliographicSourcesDialog;
        private IInsertCaptionDialog insertCaptionDialog;
        private IWatermarkSettingsDialog watermarkSettingsDialog;
        private INotesDialog notesDialog;
        private ISetNumberingValueDialog setNumberingValueDialog;
        private ICodeFormattingDialog codeFormattingDialog;
        private ISectionColumnsDialog sectionColumnsDialog;
        private UILayersBuilder uiLayersBuilder;
        private ICaretFactory caretFactory;
        private bool isLoaded;
        private bool isTemplateApplied;

        /// <summary>
        /// Set while the control changes the presenter itself, so the resulting change
        /// notifications are not handled again.
        /// </summary>
        private bool suppressPresenterChanging;

        /// <summary>
        /// Set while style values are changed in bulk, so CurrentStyleChanged is not raised once
        /// per change.
        /// </summary>
        private bool suspendStyleChangeEvents;
        /// <summary>
        /// These instances hold the style at the caret. They are fixed for the control's lifetime
        /// and updated in place, never replaced.
        /// </summary>
        private readonly Span currentSpanStyle;
        private readonly Paragraph currentParagraphStyle;
        private StyleDefinition defaultStyleValues;

        private ISpellChecker spellChecker;
        private IIgnoredWordDictionary ignoredWords;
        private DocumentSelectReplaceStateService selectReplaceService;

        private FieldDisplayMode fieldsDisplayMode;

        private ReadOnlyObservableCollection<ValidationError> readOnlyValidationErrors;
        private ObservableCollection<ValidationError> validationErrors;

        private Comment selectedComment;
        private Telerik.Windows.Documents.Model.Notes.Note selectedNote;

        private readonly HeaderFooterUIContext headerFooterUIContext;

        private Telerik.Windows.Documents.RichTextBoxCommands.RichTextBoxCommands mainEditorCommands;

        /// <summary>
        /// A nesting counter, not a flag. Layout updates stay suspended while it is above zero, so
        /// each suspend needs exactly one matching resume.
        /// </summary>
        private int suspendUpdateLayoutCounter;

        private bool isMouseOver;
        private bool isFocused;

        private RadDocumentEditor documentEditor;
        #endregion

        #region Dependency properties

        /// <summary>
        /// Backs FieldShadingMode. It is a plain field, not a dependency property, so it cannot be
        /// bound or styled.
        /// </summary>
        private FieldShadingType fieldShadingType;

        /// <summary>
        /// Stays null until TrackChangesOptions is first read.
        /// </summary>
        private TrackChangesOptions trackChangesOptions = null;

        #endregion

        #region Fields

        /// <summary>
        /// True while the header or footer is being edited instead of the body.
        /// </summary>
        private bool isInHeaderFooterEditMode;

        /// <summary>
        /// Saved values from before a temporary change, restored when that state ends.
        /// </summary>
        private bool isFocusableOldValue;
        private bool isSelectionEnabledOldValue;

        private StyleDefinition currentEditingStyle;

        /// <summary>
        /// Set while the control updates currentSpanStyle itself, so the handlers can tell internal
        /// changes from user changes.
        /// </summary>
        private bool currentSpanStyleChangesInternally;
        private int currentVisiblePage;
        /// <summary>
        /// Batches layout requests so that several changes made close together cause a single
        /// update.
        /// </summary>
        private DelayedExecution updateLayoutDelayedExecution;

        /// <summary>
        /// ThreadStatic gives each UI thread its own default bindings. Instances on separate
        /// dispatcher threads then never share one InputBindingCollection, since WPF objects cannot
        /// cross threads.
        /// </summary>
        [ThreadStatic]
        private static InputBindingCollection defaultInputBindings;
        private ApplicationCommandsCollection registeredApplicationCommands;
        private bool shouldShowSelectionMarkers;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the user provider has changed and new user provider instances have been registered.
        /// </summary>
        public event EventHandler UserProvidersChanged;

        /// <summary>
        /// Occurs when a current style has changed.
        /// </summary>
        public event EventHandler CurrentStyleChanged;

        /// <summary>
        /// Fires when the result of <see cref="RadRichTextBox.GetCaretPosition" /> has been changed.
        /// </summary>
        public event EventHandler CaretPositionChanged;

        /// <summary>
        /// Fires after changed to all <see cref="ApplicationCommandsCollection"/> have been commited. 
        /// Changes to the ApplicationCommands can be enqueued using the <see cref="ApplicationCommandsCollection"/> API.
        /// </summary>
        public event EventHandler ApplicationCommandsChanged;

        /// <summary>
        /// Fires when current spell checker has changed.
        /// </summary>
        public event EventHandler SpellCheckerChanged;

        /// <summary>
        /// Fires when current custom dictionaries has changed.
        /// </summary>
        public event EventHandler CustomDictionariesChanged;

        /// <summary>
        /// Occurs when the selected comment has been changed.
        /// </summary>
        public event EventHandler SelectedCommentChanged;

        /// <summary>
        /// Fires when a <see cref="RichTextBoxClipboard.CopyText" /> or <see cref="RichTextBoxClipboard.CutText" /> command has been executed.
        /// </summary>
        public event EventHandler<CommandErrorEventArgs> CopyTextCommandError;

        /// <summary>
        /// Fires when the selected note has been changed.
        /// </summary>
        public event EventHandler SelectedNoteChanged;

        /// <summary>
        /// Fires when the page size of the page with the current visible page number is changed.
        /// </summary>
        public event EventHandler VisiblePageSizeChanged;

        /// <summary>
        /// Fires when the spell check is completed.
        /// </summary>
        public event EventHandler SpellCheckCompleted;

        /// <summary>
        /// Occurs when the preview editor <see cref="KeyDown" /> event is fired.
        /// </summary>
        public event PreviewEditorKeyEventHandler PreviewKeyDown;

        /// <summary>
        /// Occurs when a command that cannot be tracked is executing while track changes mode is enabled.
        /// </summary>
        public event EventHandler<UntrackableCommandExecutingEventArgs> UntrackableCommandExecutingWhenTrackingIsOn;

        /// <summary>
        /// Occurs when the user left-clicked the document. At this point the caret layout box is not yet placed in its place.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> LeftLeftButtonMouseDownHandled;

        #endregion

        #region Properties

        /// <summary>
        /// For internal usage only!
        /// </summary>
        /// <param name="rangeStart">The <see cref="AnnotationRangeStart" />.</param>
        /// <param name="rangeEnd">The <see cref="AnnotationRangeEnd" />.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Use InsertAnnotationRange instead.")]
        public void InsertCustomAnnotationRange(AnnotationRangeStart rangeStart, AnnotationRangeEnd rangeEnd)
        {
            // Kept for existing callers; it forwards to InsertAnnotationRange unchanged.
            this.InsertAnnotationRange(rangeStart, rangeEnd);
        }

        /// <summary>
        /// Adds or replaces the specified tab stop in the rit text box. 
        /// </summary>
        /// <param name="oldTabStop">The old tab stop.</param>
        /// <param name="newTabStop">The new tab stop.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Use ReplaceTabStop instead.")]
        public void AddOrReplaceTabStop(TabStop oldTabStop, TabStop newTabStop)
        {
            // Forwards to ReplaceTabStop with the same arguments, in the same order.
            this.ReplaceTabStop(oldTabStop, newTabStop);
        }

        /// <summary>
        /// Resizes the specified table column.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="columnNewWidth">New width of the column.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Use ResizeTableColumn instead.")]
        public void ResizeColumn(Table table, int columnIndex, double columnNewWidth)
        {
            // Forwards to ResizeTableColumn; the width is passed through without checks here.
            this.ResizeTableColumn(table, columnIndex, columnNewWidth);
        }

        /// <summary>
        /// Changes the layout mode of the table.
        /// This determines the type of the width of the table and the width of the columns.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="tableLayoutMode">The new layout mode.</param>
        [Obsolete("Use ChangeTableLayoutMode instead.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void ChangeTableColumnsLayoutMode(Table table, TableLayoutMode tableLayoutMode)
        {
            // Forwards to ChangeTableLayoutMode.
            this.ChangeTableLayoutMode(table, tableLayoutMode);
        }

        /// <summary>
        /// For internal usage only!
        /// </summary>
        /// <param name="option"> The skip option. </param>
        /// <param name="skipWith"> The number of skipped. </param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Use ContinueListNumbering() and RestartListNumbering() methods instead.")]
        public void SetNumberingValue(SetNumberingValueOption option, int skipWith = 1)
        {
            // Maps the old option to the new editor calls. Restart and Continue ignore skipWith;
            // every other option passes skipWith to SetListNumbering, which defaults to 1.
            if (option == SetNumberingValueOption.Restart)
            {
                this.documentEditor.RestartListNumbering();
            }
            else if (option == SetNumberingValueOption.Continue)
            {
                this.documentEditor.ContinueListNumbering();
            }
            else
            {
                // Reached for any option that is neither Restart nor Continue, including values
                // outside the declared ones.
                this.documentEditor.SetListNumbering(skipWith);
            }
        }

        /// <summary>
        /// For internal usage only!
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Use RestartListNumbering() method instead.")]
        public void RestartNumbering()
        {
            // Same effect as calling RestartListNumbering directly.
            this.documentEditor.RestartListNumbering();
        }

        /// <summary>
        /// For internal usage only!
        /// </summary>
        [Obsolete("Use ContinueListNumbering() method instead.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void ContinueNumbering()
        {
            // Same effect as calling ContinueListNumbering directly.
            this.documentEditor.ContinueListNumbering();
        }

        /// <summary>
        /// Gets a value indicating whether the RadRichTextBox is in paged layout mode; otherwise false.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public bool IsInPagedLayoutMode
        {
            get
            {
                // The value is read from the dependency property store, so bindings and styles can
                // set it as well.
                return (bool)this.GetValue(IsInPagedLayoutModeProperty);
            }
            set
            {
                this.SetValue(IsInPagedLayoutModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RadRichTextBox has validation errors.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool HasValidationErrors
        {
            get
            {
                return (bool)this.GetValue(HasValidationErrorsProperty);
            }
            set
            {
                this.SetValue(HasValidationErrorsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the border thickness shown when the mouse is over the control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Thickness MouseOverBorderThickness
        {
            get
            {
                return (Thickness)this.GetValue(MouseOverBorderThicknessProperty);
            }
            set
            {
                this.SetValue(MouseOverBorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the fill of the document selection.
        /// </summary>
        public Brush SelectionFill
        {
            get { return (Brush)this.GetValue(SelectionFillProperty); }
            set { this.SetValue(SelectionFillProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stroke of the document selection.
        /// </summary>
        public Brush SelectionStroke
        {
            get { return (Brush)this.GetValue(SelectionStrokeProperty); }
            set { this.SetValue(SelectionStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the caret.
        /// </summary>
        public Color CaretColor
        {
            get { return (Color)this.GetValue(CaretColorProperty); }
            set{ this.SetValue(CaretColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RadRichTextBox is focusable.
        /// </summary>
        public bool IsFocusable
        {
            get
            {
                return (bool)this.GetValue(IsFocusableProperty);
            }
            set
            {
                this.SetValue(IsFocusableProperty, value);
            }
        }

        /// <summary>
        /// Applies IsFocusable to the three places that must agree: WPF Focusable, IsTabStop and
        /// the active presenter. If IsTabStop were left unchanged, Tab navigation could stop on a
        /// control that refuses focus.
        /// </summary>
        private static void IsFocusableChangedCallback(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox radRichTextBox = (RadRichTextBox)sender;
            bool isFocusable = (bool)e.NewValue;

            // Focusable is the framework's own flag. IsFocusable adds tab-stop and presenter
            // handling on top of it.
            radRichTextBox.Focusable = isFocusable;
            radRichTextBox.IsTabStop = isFocusable;

            // The active presenter may not exist yet, for example before the template is applied.
            // In that case only the control's own flags change here.
            if (radRichTextBox.ActiveEditorPresenter != null)
            {
                radRichTextBox.ActiveEditorPresenter.IsFocusable = isFocusable;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether new line can be inserted in the RadRichTextBox by pressing Enter.
        /// </summary>
        public bool AcceptsReturn
        {
            get
            {
                return (bool)this.GetValue(AcceptsReturnProperty);
            }
            set
            {
                this.SetValue(AcceptsReturnProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tab characters are included in the content of the RadRichTextBox
        /// or the focus is moved to the next control in the tab order.
        /// </summary>
        public bool AcceptsTab
        {
            get
            {
                return (bool)this.GetValue(AcceptsTabProperty);
            }
            set
            {
                this.SetValue(AcceptsTabProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether scaling is enabled.
        /// </summary>
        public bool AllowScaling
        {
            get
            {
                return (bool)this.GetValue(AllowScalingProperty);
            }
            set
            {
                this.SetValue(AllowScalingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the scale factor.
        /// </summary>
        public Size ScaleFactor
        {
            get
            {
                return (Size)this.GetValue(ScaleFactorProperty);
            }
            // Values set while AllowScaling is false are silently dropped, and ScaleFactor keeps
            // its previous value, which starts at (1, 1). To scale, set AllowScaling to true first
            // and ScaleFactor second; the reverse order loses the scale. The value is not clamped
            // here to MinScaleFactor and MaxScaleFactor.
            set
            {
                // This check lives in the CLR wrapper only. A binding, style or direct SetValue on
                // ScaleFactorProperty skips it and can change the scale even while AllowScaling is
                // false.
                if (!this.AllowScaling)
                {
                    return;
                }

                this.SetValue(ScaleFactorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the horizontal scroll bar of the rich text box.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)this.GetValue(HorizontalScrollBarVisibilityProperty);
            }
            set
            {
                this.SetValue(HorizontalScrollBarVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the vertical scroll bar of the rich text box.
        /// </summary>
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)this.GetValue(VerticalScrollBarVisibilityProperty);
            }
            set
            {
                this.SetValue(VerticalScrollBarVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all content of the document is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)this.GetValue(IsReadOnlyProperty);
            }
            set
            {
                this.SetValue(IsReadOnlyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document content can be selected.
        /// </summary>
        public bool IsSelectionEnabled
        {
            get
            {
                return (bool)this.GetValue(IsSelectionEnabledProperty);
            }
            set
            {
                this.SetValue(IsSelectionEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the behavior mode when a Hyperlink is clicked.
        /// </summary>
        public HyperlinkNavigationMode HyperlinkNavigationMode
        {
            get
            {
                return (HyperlinkNavigationMode)this.GetValue(HyperlinkNavigationModeProperty);
            }
            set
            {
                this.SetValue(HyperlinkNavigationModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the layout mode.
        /// </summary>
        public DocumentLayoutMode? LayoutMode
        {
            get
            {
                return (DocumentLayoutMode?)this.GetValue(LayoutModeProperty);
            }
            set
            {
                this.SetValue(LayoutModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the format string used to format the ToolTip of the hyperlink (by default "{0} ({1})").
        /// </summary>
        public string HyperlinkToolTipFormatString
        {
            get
            {
                return (string)this.GetValue(HyperlinkToolTipFormatStringProperty);
            }
            set
            {
                this.SetValue(HyperlinkToolTipFormatStringProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether selection mini tool bar is enabled.
        /// </summary>
        public bool IsSelectionMiniToolBarEnabled
        {
            get
            {
                return (bool)this.GetValue(IsSelectionMiniToolBarEnabledProperty);
            }
            set
            {
                this.SetValue(IsSelectionMiniToolBarEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether image mini tool bar is enabled.
        /// </summary>
        public bool IsImageMiniToolBarEnabled
        {
            get
            {
                return (bool)this.GetValue(IsImageMiniToolBarEnabledProperty);
            }
            set
            {
                this.SetValue(IsImageMiniToolBarEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether context menu is enabled.
        /// </summary>
        public bool IsContextMenuEnabled
        {
            get
            {
                return (bool)this.GetValue(IsContextMenuEnabledProperty);
            }
            set
            {
                this.SetValue(IsContextMenuEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether comments are shown.
        /// </summary>
        public bool ShowComments
        {
            get
            {
                return (bool)this.GetValue(ShowCommentsProperty);
            }
            set
            {
                this.SetValue(ShowCommentsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether formatting symbols are shown.
        /// </summary>
        public bool ShowFormattingSymbols
        {
            get
            {
                return (bool)this.GetValue(ShowFormattingSymbolsProperty);
            }
            set
            {
                this.SetValue(ShowFormattingSymbolsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether track changes mode is enabled.
        /// </summary>
        public bool IsTrackChangesEnabled
        {
            get
            {
                return (bool)this.GetValue(IsTrackChangesEnabledProperty);
            }
            set
            {
                this.SetValue(IsTrackChangesEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="MergeField"/> element will be highlighted in the different colors.
        /// </summary>
        public bool ShowMergeFieldsHighlight
        {
            get
            {
                return (bool)this.GetValue(ShowMergeFieldsHighlightProperty);
            }
            set
            {
                this.SetValue(ShowMergeFieldsHighlightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the content margin of the comment template.
        /// </summary>
        public Thickness CommentTemplateContentMargin
        {
            get
            {
                return (Thickness)this.GetValue(CommentTemplateContentMarginProperty);
            }
            set
            {
                this.SetValue(CommentTemplateContentMarginProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the spell checking is enabled.
        /// </summary>
        public bool IsSpellCheckingEnabled
        {
            get
            {
                return (bool)this.GetValue(IsSpellCheckingEnabledProperty);
            }
            set
            {
                this.SetValue(IsSpellCheckingEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document inherits the default style settings, such as font size, alignment, spacing before, spacing after, font family, etc.
        /// </summary>
        public bool DocumentInheritsDefaultStyleSettings
        {
            get
            {
                return (bool)this.GetValue(DocumentInheritsDefaultStyleSettingsProperty);
            }
            set
            {
                this.SetValue(DocumentInheritsDefaultStyleSettingsProperty, value);
            }
        }

        /// <summary>
        /// Switching inheritance on copies the default settings into the document. Switching it off
        /// clears the document style and then restores document defaults. Clear comes first so that
        /// no inherited value survives into the defaults pass.
        /// </summary>
        private static void DocumentInheritsDefaultStyleSettingsProperty_Changed(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            RadRichTextBox radRichTextBox = (RadRichTextBox)sender;

            // The new value arrives boxed as object. true.Equals gives false for any value that is
            // not a boxed true, so only true takes the inherit branch.
            if (true.Equals(args.NewValue))
            {
                radRichTextBox.InheritDocumentDefaultSettings();
            }
            else
            {
                // Clear alone would leave the document style empty. EnsureDocumentDefaultValues
                // runs right after it so layout still has base values for font, spacing and the
                // like.
                radRichTextBox.Document.Style.Clear();
                radRichTextBox.Document.EnsureDocumentDefaultValues();
            }
        }

        /// <summary>
        /// Gets or sets the object used to accept and process CommandInputEvents sent by the RadRichTextBox.
        /// </summary>
        public Telerik.Windows.Documents.RichTextBoxCommands.RichTextBoxCommands Commands
        {
            get
            {
                return (Telerik.Windows.Documents.RichTextBoxCommands.RichTextBoxCommands)this.GetValue(CommandsProperty);
            }
            set
            {
                this.SetValue(CommandsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the border brush of the permission ranges.
        /// </summary>
        public Brush EnforcedPermissionRangeBrush
        {
            get
            {
                return (Brush)this.GetValue(EnforcedPermissionRangeBrushProperty);
            }
            set
            {
                this.SetValue(EnforcedPermissionRangeBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the collection of users who can edit given document.
        /// </summary>
        public PermissionInfoCollection Users { get; set; }

        /// <summary>
        /// Gets or sets the language for the line breaking rule of the line layouting. 
        /// </summary>
        public LineBreakingRuleLanguage LineBreakingRuleLanguage
        {
            get
            {
                // Defaults to NotApplicable until it is set.
                return (LineBreakingRuleLanguage)GetValue(LineBreakingRuleLanguageProperty);
            }

            set
            {
                SetValue(LineBreakingRuleLanguageProperty, value);
            }
        }

        /// <summary>
        /// Explicit implementation: presenters reach the editor API through this control, so the
        /// container and the editor are the same object.
        /// </summary>
        IDocumentEditor IDocumentEditorPresenterContainer.DocumentEditor
        {
            get
            {
                // Always returns this control; no separate editor object is created.
                return this;
            }
        }

        /// <summary>
        /// Gets or sets the field shading mode of the RadDocument.
        /// </summary>
        public FieldShadingType FieldShadingMode
        {
            get
            {
                return this.fieldShadingType;
            }
            // Storing the new mode alone does not repaint the fields. The layout refresh below
            // makes the new shading visible, and it runs even when the value has not changed.
            set
            {
                this.fieldShadingType = value;
                this.UpdateEditorLayoutCommandCallback();
            }
        }
        /// <summary>
        /// Gets the image selection adorner adorner settings.
        /// </summary>
        public ImageSelectionAdornerSettings ImageSelectionAdornerSettings { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether automatic detection and formatting of hyperlinks is enabled. When enabled URLs, FILE PATHS AND EMAIL ADDRESSES appearing in the document are shown as hyperlinks. By default the property is set to false.
        /// </summary>
        public bool AutoInsertHyperlinks
        {
            // A plain field, not a dependency property, so changes raise no notification and
            // cannot be bound.
            get
            {
                return this.autoInsertHyperlinks;
            }
            set
            {
                this.autoInsertHyperlinks = value;
            }
        }

        /// <summary>
        /// Gets or sets the string pattern used to detect URLs and file URIs. By default hyperlinks are detected by the <see cref="RichTextBoxHyperlinksHelper.HyperlinkRegexPattern"/> string.
        /// </summary>
        public string HyperlinkPattern
        {
            // A null or empty pattern is stored as given; nothing is validated here.
            get { return this.hyperlinkPattern; }
            set { this.hyperlinkPattern = value; }
        }

        /// <summary>
        /// Gets or sets the string pattern used to detect email addresses. By default email addresses are detected by the <see cref="RichTextBoxHyperlinksHelper.EmailRegexPattern"/> string.
        /// </summary>
        public string EmailPattern
        {
            get { return this.emailPattern; }
            set { this.emailPattern = value; }
        }

        /// <summary>
        /// Internal. It records the element that owns this control when the control is hosted
        /// inside another one.
        /// </summary>
        internal UIElement OwnerUIElement { get; set; }

        /// <summary>
        /// Gets or sets the current user providing permissions.
        /// </summary>
        public UserInfo CurrentUser
        {
            get
            {
                return (UserInfo)this.GetValue(RadRichTextBox.CurrentUserProperty);
            }
            set
            {
                this.SetValue(RadRichTextBox.CurrentUserProperty, value);
            }
        }

        /// <summary>
        /// Runs after CurrentUser has been stored, so every step below reads the new user.
        /// User-dependent state is refreshed first, then protection state, because permissions
        /// depend on who the user is.
        /// </summary>
        private static void CurrentUserChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = sender as RadRichTextBox;

            // User info is raised before protection state so that protection handlers see the
            // updated user.
            editor.OnUserInfoChanged();
            editor.OnProtectionStateChanged();

            // TrackChangesOptions is told about the new user only while a document is attached.
            // Changing the user with no document therefore skips this step, and the options keep
            // the previous user until the next change.
            if (editor.Document != null)
            {
                editor.TrackChangesOptions.OnUserChanged(editor.CurrentUser);
            }
        }

        /// <summary>
        /// Gets the track changes options of the editor.
        /// </summary>
        public TrackChangesOptions TrackChangesOptions
        {
            // Created lazily on first read and then reused. Every caller therefore shares one
            // instance and the getter never returns null.
            get
            {
                if (this.trackChangesOptions == null)
                {
                    this.trackChangesOptions = new TrackChangesOptions();
                }

                return this.trackChangesOptions;
            }
        }

        /// <summary>
        /// Gets or sets the provider responsible for authenticating the user responsible for protecting the document.
        /// </summary>
        public IProtectionAuthenticationProvider ProtectionAuthenticationProvider
        {
            get
            {
                return (IProtectionAuthenticationProvider)this.GetValue(RadRichTextBox.ProtectionAuthenticationProviderProperty);
            }
            set
            {
                this.SetValue(RadRichTextBox.ProtectionAuthenticationProviderProperty, value);
            }
        }

        /// <summary>
        /// Moves the AuthenticationDataChanged subscription from the old provider to the new one,
        /// so only the current provider can notify this editor. The old handler is detached first;
        /// without that, a replaced provider would keep the editor reachable and keep raising
        /// protection updates. Either value may be null: null on the old side means nothing was
        /// attached, and null on the new side means nothing is attached now.
        /// </summary>
        private static void ProtectionAuthenticationProviderChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;
            IProtectionAuthenticationProvider oldProvider = (IProtectionAuthenticationProvider)e.OldValue;
            IProtectionAuthenticationProvider newProvider = (IProtectionAuthenticationProvider)e.NewValue;

            if (oldProvider != null)
            {
                // The handler is removed with the same method group it was added with, so the
                // unsubscribe matches the earlier subscribe.
                oldProvider.AuthenticationDataChanged -= editor.ProtectionAuthenticationProvider_AuthenticationDataChanged;
            }

            if (newProvider != null)
            {
                newProvider.AuthenticationDataChanged += editor.ProtectionAuthenticationProvider_AuthenticationDataChanged;
            }

            // Permissions are recomputed and the protection state raised after every provider
            // change, even when only one side is null. A different provider can authenticate a
            // different user, so permission ranges computed under the previous provider cannot be
            // reused.
            editor.Document.InvalidatePermissions();
            editor.OnProtectionStateChanged();
        }

        #endregion
    }
}
