/*
 * Registers the editor control's dependency properties and builds the control in its constructor:
 * default style values, the document, command set, validation list, header/footer context,
 * permission data and the mini toolbar. Static callbacks cast the sender back to the control and
 * forward to instance methods. Document, selection, caret and header/footer events pass through
 * small handlers that first refresh caret visibility or current styles and then raise the
 * control's own events. Visual state is recomputed from enabled, layout, read-only, mouse-over and
 * focus state whenever one of them changes. The file ends with scrolling helpers, validation-error
 * tracking and a wrap-around search for the next spelling error that opens the context menu on it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Licensing;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Analytics;
using Telerik.Windows.Documents.Core.Fonts;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Extensibility;
using Telerik.Windows.Documents.UI.TextBlocks;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents RichTextBox control.
    /// </summary>
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Gets or sets or sets the text rendering mode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public TextBlockRenderingMode TextRenderingMode
        {
            // Reads the mode straight from the UI provider registry, so it reflects whatever was
            // last set there.
            get
            {
                return this.uiManager.TextBlockRenderingMode;
            }
            set
            {
                // Equal values return early, so setting the current mode never rebuilds the
                // presenter.
                if (this.uiManager.TextBlockRenderingMode != value)
                {
                    this.uiManager.TextBlockRenderingMode = value;
                    // With no presenter yet, the new mode is only stored in the registry and is
                    // picked up when a presenter is created later.
                    if (this.ActiveEditorPresenter != null)
                    {
                        // The existing presenter is reinitialized with true so the new text block
                        // rendering mode takes effect in the content already shown.
                        this.InitActiveEditorPresenter(true);
                    }
                }
            }
        }

        internal virtual void SetDefaultStyleKey()
        {
            // The key depends on the theme attached to this control, so the style picked follows
            // the control's current theme.
            Theme theme = StyleManager.GetTheme(this);
            DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(RadRichTextBox));
        }

        /// <summary>
        /// Called when the initialization is complete.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after base initialization so the style manager sees a fully initialized element
            // when it assigns the default style key.
            StyleManager.SetDefaultStyleKey(this, typeof(RadRichTextBox));
        }

        /// <summary>
        /// MinScaleFactor value.
        /// </summary>
        public static readonly double MinScaleFactor = 0.25;
        /// <summary>
        /// MaxScaleFactor value.
        /// </summary>
        public static readonly double MaxScaleFactor = 8;

        /// <summary>
        /// Static, so one dictionary keyed by name is shared by every instance of the control.
        /// </summary>
        static Dictionary<string, DependencyProperty> notificationAttachedProperties = 
            new Dictionary<string, DependencyProperty>();
        /// <summary>
        /// Identifies the IsInPagedLayoutMode dependency property for internal use.
        /// </summary>
        public static readonly DependencyProperty IsInPagedLayoutModeProperty = DependencyProperty.Register(
            "IsInPagedLayoutMode",
            typeof(bool),
            typeof(RadRichTextBox),
            new PropertyMetadata(true));

        /// <summary>
        /// Identifies the HasValidationErrors dependency property.
        /// </summary>
        public static readonly DependencyProperty HasValidationErrorsProperty = DependencyProperty.Register(
            "HasValidationErrors",
            typeof(bool),
            typeof(RadRichTextBox),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies the MouseOverBorderThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty MouseOverBorderThicknessProperty = DependencyProperty.Register(
            "MouseOverBorderThickness",
            typeof(Thickness),
            typeof(RadRichTextBox),
            new PropertyMetadata(new Thickness()));

        /// <summary>
        /// Identifies the SelectionFill dependency property.
        /// </summary>
        public static DependencyProperty SelectionFillProperty = DependencyProperty.Register("SelectionFill", typeof(Brush), typeof(RadRichTextBox),
            new PropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromArgb(100, 119, 185, 223)), SelectionFillChangedCallback));

        /// <summary>
        /// Identifies the SelectionStroke dependency property.
        /// </summary>
        public static DependencyProperty SelectionStrokeProperty = DependencyProperty.Register("SelectionStroke", typeof(Brush), typeof(RadRichTextBox),
            new PropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 119, 185, 223)), SelectionStrokeChangedCallback));

        /// <summary>
        /// Identifies the CaretColor dependency property.
        /// </summary>
        public static DependencyProperty CaretColorProperty = DependencyProperty.Register("CaretColor", typeof(System.Windows.Media.Color), typeof(RadRichTextBox),
         new PropertyMetadata(System.Windows.Media.Colors.Black, CaretColorChangedCallback));

        /// <summary>
        /// Identifies the IsFocusable dependency property.
        /// </summary>
        public static DependencyProperty IsFocusableProperty = DependencyProperty.Register("IsFocusable", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(true, IsFocusableChangedCallback));

        /// <summary>
        /// Identifies the AcceptsReturn dependency property.
        /// </summary>
        public static DependencyProperty AcceptsReturnProperty = DependencyProperty.Register("AcceptsReturn", typeof(bool), typeof(RadRichTextBox),
          new PropertyMetadata(true, AcceptsReturnPropertyChanged));

        /// <summary>
        /// Identifies the AcceptsTab dependency property.
        /// </summary>
        public static DependencyProperty AcceptsTabProperty = DependencyProperty.Register("AcceptsTab", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(true, AcceptsTabPropertyChanged));

        /// <summary>
        /// Identifies the AllowScaling dependency property.
        /// </summary>
        public static DependencyProperty AllowScalingProperty = DependencyProperty.Register("AllowScaling", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(true));

        /// <summary>
        /// Identifies the ScaleFactor dependency property.
        /// </summary>
        public static DependencyProperty ScaleFactorProperty = DependencyProperty.Register("ScaleFactor", typeof(Size), typeof(RadRichTextBox),
            new PropertyMetadata(new Size(1, 1), ScaleFactorPropertyChanged));

        /// <summary>
        /// Identifies the HorizontalScrollBarVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.RegisterAttached("HorizontalScrollBarVisibility",
            typeof(ScrollBarVisibility), typeof(RadRichTextBox),
            new PropertyMetadata(ScrollBarVisibility.Auto, OnScrollBarVisibilityChanged));

        /// <summary>
        /// Identifies the VerticalScrollBarVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.RegisterAttached("VerticalScrollBarVisibility",
            typeof(ScrollBarVisibility), typeof(RadRichTextBox),
            new PropertyMetadata(ScrollBarVisibility.Auto, OnScrollBarVisibilityChanged));

        /// <summary>
        /// Identifies the IsReadOnly dependency property.
        /// </summary>
        public static DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(RadRichTextBox), new PropertyMetadata(false, OnIsReadOnlyChanged));

        /// <summary>
        /// Identifies the IsSelectionEnabled dependency property.
        /// </summary>
        public static DependencyProperty IsSelectionEnabledProperty = DependencyProperty.Register("IsSelectionEnabled", typeof(bool), typeof(RadRichTextBox), 
            new PropertyMetadata(true, OnIsSelectionEnabledChanged));

        /// <summary>
        /// Identifies the HyperlinkNavigationMode dependency property.
        /// </summary>
        public static DependencyProperty HyperlinkNavigationModeProperty = DependencyProperty.Register("HyperlinkNavigationMode", typeof(HyperlinkNavigationMode),
            typeof(RadRichTextBox), new PropertyMetadata(HyperlinkNavigationMode.CtrlClick, HyperlinkNavigationModeChanged));

        /// <summary>
        /// Identifies the LayoutMode dependency property.
        /// </summary>
        public static DependencyProperty LayoutModeProperty = DependencyProperty.Register("LayoutMode", typeof(DocumentLayoutMode?), typeof(RadRichTextBox),
            new PropertyMetadata(null, LayoutModePropertyChanged));

        /// <summary>
        /// Identifies the HyperlinkToolTipFormatString dependency property.
        /// </summary>
        public static DependencyProperty HyperlinkToolTipFormatStringProperty = DependencyProperty.Register("HyperlinkToolTipFormatString", typeof(string),
            typeof(RadRichTextBox), new PropertyMetadata(LocalizationManager.GetString("Documents_RadRichTextBox_HyperlinkToolTipFormatString"), OnHyperlinkToolTipFormatStringChanged));

        /// <summary>
        /// Identifies the IsSelectionMiniToolBarEnabled dependency property.
        /// </summary>
        public static DependencyProperty IsSelectionMiniToolBarEnabledProperty = DependencyProperty.Register("IsSelectionMiniToolBarEnabled", typeof(bool),
            typeof(RadRichTextBox), new PropertyMetadata(true, OnIsSelectionMiniToolBarEnabledChanged));

        /// <summary>
        /// Identifies the IsImageMiniToolBarEnabled dependency property.
        /// </summary>
        public static DependencyProperty IsImageMiniToolBarEnabledProperty = DependencyProperty.Register("IsImageMiniToolBarEnabled", typeof(bool),
            typeof(RadRichTextBox), new PropertyMetadata(true, OnIsImageMiniToolBarEnabledChanged));

        /// <summary>
        /// Identifies the IsContextMenuEnabled dependency property.
        /// </summary>
        public static DependencyProperty IsContextMenuEnabledProperty = DependencyProperty.Register("IsContextMenuEnabled", typeof(bool), typeof(RadRichTextBox), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the ShowComments dependency property.
        /// </summary>
        public static DependencyProperty ShowCommentsProperty = DependencyProperty.Register("ShowComments", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(false, OnShowCommentsChanged));

        /// <summary>
        /// Identifies the ShowFormattingSymbolsProperty dependency property.
        /// </summary>
        public static DependencyProperty ShowFormattingSymbolsProperty = DependencyProperty.Register("ShowFormattingSymbols", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(false, OnShowFormattingSymbolsChanged));

        /// <summary>
        /// Identifies the IsTrackChangesEnabled dependency property.
        /// </summary>
        public static DependencyProperty IsTrackChangesEnabledProperty = DependencyProperty.Register("IsTrackChangesEnabled", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(false, OnIsTrackChangesEnabledChanged));

        /// <summary>
        /// Identifies the ShowMergeFieldsHighlight dependency property.
        /// </summary>
        public static DependencyProperty ShowMergeFieldsHighlightProperty = DependencyProperty.Register("ShowMergeFieldsHighlight", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(false, OnShowMergeFieldsHighlightChanged));

        /// <summary>
        /// Idetities the CommentTemplateContentMargin dependency property.
        /// </summary>
        public static DependencyProperty CommentTemplateContentMarginProperty = DependencyProperty.Register("CommentTemplateContentMargin", typeof(Thickness), typeof(RadRichTextBox),
            new PropertyMetadata(DocumentDefaultSettings.COMMENT_TEMPLATE_DEFAULT_CONTENT_MARGIN, OnCommentTemplateContentMarginPropertyChanged));

        /// <summary>
        /// Identifies the IsSpellCheckingEnabled dependency property.
        /// </summary>
        public static DependencyProperty IsSpellCheckingEnabledProperty = DependencyProperty.Register("IsSpellCheckingEnabled", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(true, OnIsSpellCheckingEnabledChanged));

        /// <summary>
        /// Identifies the DocumentInheritsDefaultStyleSettings dependency property.
        /// </summary>
        public static DependencyProperty DocumentInheritsDefaultStyleSettingsProperty = DependencyProperty.Register("DocumentInheritsDefaultStyleSettings", typeof(bool), typeof(RadRichTextBox),
            new PropertyMetadata(false, DocumentInheritsDefaultStyleSettingsProperty_Changed));

        /// <summary>
        /// Identifies the Commands dependency property.
        /// </summary>
        public static DependencyProperty CommandsProperty = DependencyProperty.Register("Commands",
            typeof(RichTextBoxCommands),
            typeof(RadRichTextBox),
            new PropertyMetadata());

        /// <summary>
        /// Identifies the EnforcedPermissionRangeBrush dependency property.
        /// </summary>
        public static DependencyProperty EnforcedPermissionRangeBrushProperty = DependencyProperty.Register("EnforcedPermissionRangeBrush",
            typeof(Brush), typeof(RadRichTextBox),
            new PropertyMetadata(new SolidColorBrush(DocumentDefaultSettings.PERMISSION_RANGE_ENFORCED_COLOR), OnEnforcedPermissionRangeBrushChanged));

        /// <summary>
        /// Identifies the LineBreakingRuleLanguage dependency property.
        /// </summary>
        public static DependencyProperty LineBreakingRuleLanguageProperty = DependencyProperty.Register("LineBreakingRuleLanguage",
            typeof(LineBreakingRuleLanguage), typeof(RadRichTextBox),
            new PropertyMetadata(LineBreakingRuleLanguage.None, OnLineBreakingRuleLanguageChanged));

        /// <summary>
        /// Identifies the CurrentUser dependency property.
        /// </summary>
        public static DependencyProperty CurrentUserProperty = DependencyProperty.Register("CurrentUser",
            typeof(UserInfo),
            typeof(RadRichTextBox),
            new PropertyMetadata(null, CurrentUserChangedCallback));

        /// <summary>
        /// Identifies the ProtectionAuthenticationProvider dependency property.
        /// </summary>
        public static DependencyProperty ProtectionAuthenticationProviderProperty = DependencyProperty.Register("ProtectionAuthenticationProvider",
            typeof(IProtectionAuthenticationProvider),
            typeof(RadRichTextBox),
            new PropertyMetadata(null, ProtectionAuthenticationProviderChangedCallback));

        /// <summary>
        /// Static field initializers, including every dependency property registration above, run
        /// before this body.
        /// </summary>
        static RadRichTextBox()
        {
            // Overrides the default style key metadata so that implicit styles keyed by this
            // control's type are applied to it.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRichTextBox), new FrameworkPropertyMetadata(typeof(RadRichTextBox)));

            // Font warm-up starts here, so it begins when the type is first used rather than once
            // per instance.
            LoadStaticResources();
        }

        /// <summary>
        /// Initial minimum width for the comment pane, in device-independent pixels.
        /// </summary>
        private double commentPaneMinWidth = 290d;
        /// <summary>
        /// Automatic hyperlink insertion starts enabled.
        /// </summary>
        private bool autoInsertHyperlinks = true;
        private string hyperlinkPattern = @"^(((http|https|ftp|file)://)|(mailto:)|(\\\\)|(onenote:)|(www\.))(\S+)$";
        /// <summary>
        /// Matches a whole string of lower-case letters, digits and a few symbols, then @, then a
        /// domain whose last segment has two to four letters.
        /// </summary>
        private string emailPattern = @"^[a-z0-9\._%-]+@[a-z0-9\.-]+\.[a-z]{2,4}$";

        /// <summary>
        /// Initializes a new instance of the RadRichTextBox class.
        /// </summary>
        public RadRichTextBox()
        {
            // The default style is seeded from the control's own font settings, so the document's
            // default text follows FontSize, FontFamily, FontWeight and FontStyle as they are at
            // construction.
            this.defaultStyleValues = new StyleDefinition(StyleType.Default);
            this.defaultStyleValues.IsCustom = false;

            this.defaultStyleValues.SetPropertyValue(Span.FontSizeProperty, this.FontSize);
            this.defaultStyleValues.SetPropertyValue(Span.FontFamilyProperty, this.FontFamily);
            this.defaultStyleValues.SetPropertyValue(Span.FontWeightProperty, this.FontWeight);
            this.defaultStyleValues.SetPropertyValue(Span.FontStyleProperty, this.FontStyle);

            // Subscribed after the four seed values are set, so seeding does not raise the change
            // handler.
            this.defaultStyleValues.StylePropertyChanged += this.defaultStyleValues_StylePropertyChanged;

            // Registers for change notifications before any handler below can depend on them.
            this.RegisterForNotifications();

            this.Loaded += this.RadRichTextBox_Loaded;
            this.Unloaded += this.RadRichTextBox_Unloaded;

            this.MouseLeave += this.OnMouseLeave;
            this.MouseEnter += this.OnMouseEnter;

            this.IsEnabledChanged += this.RadRichTextBox_IsEnabledChanged;

            // Flow layout is the mode chosen below, so the padding starts equal to the flow-mode
            // page margin on all four sides.
            this.Padding = new Thickness(DocumentDefaultSettings.FLOW_MODE_PAGE_MARGIN.Left,
                DocumentDefaultSettings.FLOW_MODE_PAGE_MARGIN.Top,
                DocumentDefaultSettings.FLOW_MODE_PAGE_MARGIN.Right,
                DocumentDefaultSettings.FLOW_MODE_PAGE_MARGIN.Bottom);

            // The control starts as its own active editor.
            this.ActiveEditor = this;

            // Both UI managers must exist before the document is assigned, because later steps
            // such as presenter initialization read the UI provider registry.
            this.uiExtensibilityManager = new UIExtensibilityManager();
            this.uiManager = new UIProviderRegistry();

            // Every new control begins with an empty document in flow layout.
            this.Document = new RadDocument();
            this.Document.LayoutMode = DocumentLayoutMode.Flow;

            // Span and Paragraph instances hold the formatting at the caret; their change events
            // are forwarded so listeners learn when the current formatting changes.
            this.currentSpanStyle = new Span();
            this.currentSpanStyle.PropertyValueChanged += this.CurrentSpanStyle_PropertyValueChanged;
            this.currentParagraphStyle = new Paragraph();
            this.currentParagraphStyle.PropertyValueChanged += this.CurrentParagraphStyle_PropertyValueChanged;

            this.miniToolBarManager = new MiniToolBarManager(this);

            // The first command set is also kept as the main editor's commands, so the control can
            // still reach it if Commands is replaced later.
            this.Commands = new RichTextBoxCommands(this);
            this.mainEditorCommands = this.Commands;

            this.validationErrors = new ObservableCollection<ValidationError>();
            // The read-only wrapper views the same collection, so errors added or removed in
            // validationErrors appear in it without copying.
            this.readOnlyValidationErrors = new ReadOnlyObservableCollection<ValidationError>(this.validationErrors);

            this.headerFooterUIContext = new HeaderFooterUIContext();
            // Header and footer update requests from the context are routed to UpdateHeader and
            // UpdateFooter.
            this.AttachToHeaderFooterUIContextEvents();

            this.CurrentEditingContext = new EditingContext(this);

            this.Users = new PermissionInfoCollection();
            // The permission list starts with a single entry for everyone.
            this.Users.Add(PermissionInfo.CreateEveryonePermissionInfo());

            // The default provider receives this control; Document_UserAuthenticationRequest asks
            // it whether a permission range can be edited.
            this.ProtectionAuthenticationProvider = new DefaultCredentialsValidator(this);

            this.ImageSelectionAdornerSettings = new ImageSelectionAdornerSettings();

            // License verification is the last step of construction, once the control is fully set
            // up.
            TelerikLicense.Verify(this);
        }

        private void RadRichTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The guard together with the unsubscribe below makes this setup run once, even if the
            // control is loaded several times.
            if (!this.isLoaded)
            {
                this.SynchStyleProperties();

                // Dictionary loading is skipped in the designer.
                if (!this.IsInDesignMode())
                {
                    // The work is queued on the dispatcher rather than done here, so the Loaded
                    // handling finishes first; the spell-checking flag and dictionary settings are
                    // read when the queued action runs, not when it is queued.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (this.IsSpellCheckingEnabled)
                        {
                            DocumentSpellChecker spellTermChecker = this.SpellChecker as DocumentSpellChecker;
                            if (spellTermChecker != null && spellTermChecker.AutomaticallyLoadDefaultDictionaries)
                            {
                                // Default dictionaries are composed into the spell checker only
                                // when it is a DocumentSpellChecker that asks for them; other
                                // spell checker types are left alone.
                                RadCompositionInitializer.SatisfyImports(this.SpellChecker);
                            }
                        }
                    }));
                }
                this.Loaded -= this.RadRichTextBox_Loaded;
                this.isLoaded = true;
            }
        }

        private void RadRichTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unlike the Loaded handler, this one stays subscribed, so the mini toolbar manager is
            // told on every unload.
            this.MiniToolBarManager.RegisterParentUnload();
        }

        #region HeaderFooterUIContext
        private void AttachToHeaderFooterUIContextEvents()
        {
            this.headerFooterUIContext.HeaderUpdateNeeded += this.HeaderFooterUIContext_HeaderUpdateNeeded;
            this.headerFooterUIContext.FooterUpdateNeeded += this.HeaderFooterUIContext_FooterUpdateNeeded;
        }

        private void HeaderFooterUIContext_HeaderUpdateNeeded(object sender, HeaderUpdateNeededEventArgs e)
        {
            // Passes the section, header/footer type and header content from the event straight to
            // UpdateHeader.
            this.UpdateHeader(e.Section, e.HeaderFooterType, e.HeaderFooter);
        }

        private void HeaderFooterUIContext_FooterUpdateNeeded(object sender, FooterUpdateNeededEventArgs e)
        {
            // Passes the section, header/footer type and footer content from the event straight to
            // UpdateFooter.
            this.UpdateFooter(e.Section, e.HeaderFooterType, e.HeaderFooter);
        }
        #endregion

        #region Callbacks
        private static void ScaleFactorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;
            // Any change of ScaleFactor goes to the instance method; the new value is not passed
            // and is read there from the property.
            editor.OnScaleFactorChanged();
        }

        private static void CurrentPagePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadRichTextBox editor = (RadRichTextBox)sender;
            int pagesCount = editor.Document.DocumentLayoutBox.ChildLayoutBoxes.Count;
            // With no page layout boxes there is nothing to move to, so the request is ignored.
            if (pagesCount == 0)
            {
                return;
            }

            int pageIndex = (int)args.NewValue;
            // The requested index is clamped between zero and the page count; with 5 pages, 9
            // becomes 5 and -2 becomes 0.
            pageIndex = Math.Min(pageIndex, pagesCount);
            pageIndex = Math.Max(pageIndex, 0);
            editor.Document.CaretPosition.MoveToPage(pageIndex);
        }

        private void Document_LayoutModeChanged(object sender, EventArgs e)
        {
            // While presenter changes are suppressed, the presenter is kept as it is, but the
            // layout-mode event below is still raised.
            if (!this.suppressPresenterChanging)
            {
                this.InitActiveEditorPresenter(false);

                // Layout is refreshed only when reinitialization left a presenter in place.
                if (this.activeEditorPresenter != null)
                {
                    this.UpdateEditorLayout();
                }
            }

            this.OnDocumentLayoutModeChanged();
        }

        private void Document_DocumentContentChanged(object sender, EventArgs e)
        {
            // Content edits can change whether the selection is empty, so caret visibility is
            // refreshed before listeners are notified.
            this.UpdateCaretVisibility();
            this.OnDocumentContentChanged();
        }

        private void Document_StreamFromUriResolving(object sender, StreamFromUriResolvingEventArgs e)
        {
            this.OnStreamFromUriResolving(e);
        }

        private void Document_DocumentArranged(object sender, EventArgs e)
        {
            // The formatting at the caret is refreshed before the arranged event, so handlers read
            // styles that match the new arrangement.
            this.UpdateCurrentStyles();
            this.OnDocumentArranged();
        }

        private void Selection_SelectionChanged(object sender, EventArgs e)
        {
            // Caret visibility and current styles are updated first, so selection-changed handlers
            // see the caret state and formatting of the new selection.
            this.UpdateCaretVisibility();
            this.UpdateCurrentStyles();
            this.OnSelectionChanged(EventArgs.Empty);
        }

        private void CaretPosition_PositionChanged(object sender, EventArgs e)
        {
            // Re-raised with the control as sender, not the caret position object.
            if (this.CaretPositionChanged != null)
            {
                this.CaretPositionChanged(this, EventArgs.Empty);
            }
        }

        private void UpdateCaretVisibility()
        {
            // With no presenter, or in read-only mode, the caret is left in whatever state it
            // already had.
            if (this.ActiveEditorPresenter != null && !this.IsReadOnly)
            {
                // The caret is shown only for an empty selection, when there is just an insertion
                // point; any selected range hides it.
                if (this.Document.Selection.IsEmpty)
                {
                    this.ActiveEditorPresenter.ShowCaret();
                }
                else
                {
                    this.ActiveEditorPresenter.HideCaret();
                }
            }
        }

        private void CurrentSpanStyle_PropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
        {
            // Only signals that the current span formatting changed; the details in the event
            // arguments are not passed on.
            this.OnCurrentSpanStyleChanged();
        }

        private void CurrentParagraphStyle_PropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
        {
            this.OnCurrentParagraphStyleChanged();
        }

        private void Document_PresentationChanged(object sender, PresentationChangedEventArgs e)
        {
            this.OnDocumentPresentationChanged(e);
        }

        private void Document_HyperlinkClicked(object sender, HyperlinkClickedEventArgs eventArgs)
        {
            // Subscribers get the click first; analytics record a navigation only when none of
            // them marked the event handled.
            this.OnHyperlinkClicked(sender, eventArgs);
            if (!eventArgs.Handled)
            {
                RichTextBoxAnalyticsHelper.TraceHyperlinkNavigation(this);
            }
        }

        private void Document_MergeFieldToStringConverting(object sender, MergeFieldToStringConvertingEventArgs e)
        {
            this.OnMergeFieldToStringConverting(sender, e);
        }

        private void Document_RequestCurrentUserInfo(object sender, RequestCurrentUserInfoEventArgs e)
        {
            // A user supplied by an earlier handler is kept, and a null CurrentUser leaves the
            // request unanswered.
            if (!e.Handled && this.CurrentUser != null)
            {
                e.CurrentUser = this.CurrentUser;
            }
        }
        #endregion

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // The flag feeds UpdateVisualState, which only shows MouseOver when no state with
            // higher priority applies.
            this.isMouseOver = false;
            this.UpdateVisualState(true);
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            this.isMouseOver = true;
            this.UpdateVisualState(true);
        }

        private static void LoadStaticResources()
        {
            // Started without being awaited, so system fonts warm up on a worker thread while
            // construction goes on; any failure stays inside the task.
            Task warmUpFontsTask = new Task(() => SystemFontsManager.WarmUp());
            warmUpFontsTask.Start();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no automation peer, Basic gives the default control peer, and both
            // Advanced and TestStudio give the editor's own peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                case AutomationMode.Advanced:
                case AutomationMode.TestStudio:
                    return new RadRichTextBoxAutomationPeer(this);
                default:
                    // Any other mode value ends peer creation with an exception.
                    throw new NotSupportedException("Not supported AutomationMode.");
            }
        }

        private void Document_CommandError(object sender, DocumentCommandErrorEventArgs e)
        {
            // The document's exception is wrapped in the control's own event arguments before the
            // command error event is raised.
            CommandErrorEventArgs commandErrorEventArgs = new CommandErrorEventArgs(e.Exception);
            this.OnCommandError(commandErrorEventArgs);
        }

        private void Document_ProtectionSettingsChanged(object sender, EventArgs e)
        {
            // Any change to the document's protection settings is raised as a protection state
            // change on the control.
            this.OnProtectionStateChanged();
        }

        private void Document_UserAuthenticationRequest(object sender, UserAuthenticationRequestEventArgs e)
        {
            // A request already approved by an earlier handler stays approved; otherwise the
            // provider decides, and without a provider the result stays false.
            e.IsAuthenticated = e.IsAuthenticated || (this.ProtectionAuthenticationProvider != null && this.ProtectionAuthenticationProvider.CanEdit(e.PermissionInfo));
        }

        private void ProtectionAuthenticationProvider_AuthenticationDataChanged(object sender, EventArgs e)
        {
            // Permissions are invalidated before the event is raised, so handlers querying
            // protection state get values recomputed from the new authentication data.
            this.document.InvalidatePermissions();
            this.OnProtectionStateChanged();
        }

        /// <summary>
        /// Scrolls the content to the specified horizontal offset.
        /// </summary>
        public void ScrollToHorizontalOffset(double offset)
        {
            // Without a presenter the call does nothing.
            if (this.activeEditorPresenter != null)
            {
                // Ensure that the editor has valid sizes.
                this.UpdateLayout();

                this.activeEditorPresenter.ScrollToHorizontalOffset(offset);
                // The editor layout is refreshed after the offset changes, so the visible content
                // matches the new scroll position.
                this.UpdateEditorLayout();
            }
        }

        /// <summary>
        /// Scrolls the content to the specified vertical offset.
        /// </summary>
        public void ScrollToVerticalOffset(double offset)
        {
            // Without a presenter the call does nothing.
            if (this.activeEditorPresenter != null)
            {
                // Ensure that the editor has valid sizes.
                this.UpdateLayout();

                this.activeEditorPresenter.ScrollToVerticalOffset(offset);
                // The editor layout is refreshed after the offset changes, so the visible content
                // matches the new scroll position.
                this.UpdateEditorLayout();
            }
        }

        /// <summary>
        /// Scrolls the document to the top of the specified note. If the note is in the visible area it will not scroll.
        /// </summary>
        public void ScrollToNote(Note note)
        {
            // Without a presenter the call does nothing.
            if (this.ActiveEditorPresenter != null)
            {
                this.ActiveEditorPresenter.ScrollToNote(note);
            }
        }

        private bool IsValid()
        {
            // A missing list counts as valid, the same as an empty one.
            return this.validationErrors == null || this.validationErrors.Count == 0;
        }

        private void UpdateVisualState(bool useTransitions)
        {
            // Only one state of this first group applies, chosen in priority order: Disabled, then
            // PagedMode, ReadOnly, MouseOver and Normal. For example, a read-only control in paged
            // layout shows PagedMode, and a disabled control never shows MouseOver.
            if (!this.IsEnabled)
            {
                VisualStateManager.GoToState(this, "Disabled", useTransitions);
            }
            else if (this.Document.LayoutMode == DocumentLayoutMode.Paged)
            {
                VisualStateManager.GoToState(this, "PagedMode", useTransitions);
            }
            else if (this.IsReadOnly)
            {
                VisualStateManager.GoToState(this, "ReadOnly", useTransitions);
            }
            else if (this.isMouseOver)
            {
                VisualStateManager.GoToState(this, "MouseOver", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", useTransitions);
            }

            // Focus is set independently of the group above, so a control can be both ReadOnly and
            // Focused.
            if (this.isFocused)
            {
                VisualStateManager.GoToState(this, "Focused", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Unfocused", useTransitions);
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Base handling runs first, then the flag is cleared so the Unfocused state is
            // applied.
            this.isFocused = false;
            this.UpdateVisualState(true);
        }

        private void RadRichTextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Enabling or disabling switches between Disabled and the next applicable state.
            this.UpdateVisualState(true);
        }

        #region Interface Implementations
        /// <summary>
        /// Triggered when the binding of element is updated
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Register the validation errors.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                // Each added error is kept, so the flag stays true until all errors are removed.
                this.validationErrors.Add(e.Error);
                this.HasValidationErrors = true;
            }

            // Unregister the validation errors.
            if (e.Action == ValidationErrorEventAction.Removed)
            {
                // After a removal the flag is recomputed from the count: with two errors, removing
                // one leaves it true. Removing an error that is not in the list leaves the count
                // and the flag as they were.
                this.validationErrors.Remove(e.Error);
                this.HasValidationErrors = this.validationErrors.Count > 0;
            }
        }
        #endregion

        #region Commands
        public void OpenContextMenuOnNextSpellingError()
        {
            // Any open menu is closed before searching, so it can be reopened on the next error.
            this.ContextMenu.Hide();

            bool startOfDocument = false;
            // When the previous call found an error, the caret moves on to the next word so the
            // same error is not found again; if there is no next word the caret wraps to the start
            // of the document.
            if (this.selectReplaceService != null && this.selectReplaceService.IsLastFoundSuccessful)
            {
                if (!this.document.CaretPosition.MoveToNextWordStart())
                {
                    startOfDocument = true;
                    this.document.CaretPosition.MoveToFirstPositionInDocument();
                }
            }

            DocumentProofingManager proofingManager = new DocumentProofingManager(this.Document, this.SpellChecker, this.IgnoredWords);
            // The search starts at the current caret position and skips words in IgnoredWords.
            TextRange nextError = proofingManager.GetNextError(this.document.CaretPosition);

            // If the caret search found nothing and has not already wrapped, the success flag is
            // cleared and the search is repeated from a new position created for the document.
            if (nextError == null && !startOfDocument)
            {
                if (this.selectReplaceService != null)
                {
                    this.selectReplaceService.IsLastFoundSuccessful = false;
                }
                nextError = proofingManager.GetNextError(new DocumentPosition(this.document));
            }

            if (nextError != null)
            {
                // The first found error creates the selection service; later ones reuse it and
                // subscribe it to document events again, since it unsubscribes when the menu
                // closes.
                if (this.selectReplaceService == null)
                {
                    this.selectReplaceService = new DocumentSelectReplaceStateService(this.Document, null);
                }
                else
                {
                    this.selectReplaceService.SubscribeForDocumentEvents();
                }

                this.selectReplaceService.SelectFoundRange(nextError);

                // The handler is first set to null so the lambda can refer to itself and detach
                // after the first close, which also unsubscribes the service from document events.
                EventHandler closedHandler = null;
                closedHandler = delegate (object o, EventArgs e)
                {
                    this.selectReplaceService.UnsubscribeFromDocumentEvents();
                    this.ContextMenu.Closed -= closedHandler;
                };
                this.ContextMenu.Closed += closedHandler;

                // The menu opens at the caret position after the found range is selected, and only
                // then is the search marked successful for the next call.
                this.ShowContextMenuAtDocumentPosition(this.Document.CaretPosition);
                this.selectReplaceService.IsLastFoundSuccessful = true;
            }

            // If no error was found, a finished message is shown and the service is dropped, so
            // the next call starts from the caret without skipping a word.
            if (this.selectReplaceService == null || !this.selectReplaceService.IsLastFoundSuccessful)
            {
                MessageBox.Show(LocalizationManager.GetString("Documents_RadRichTextBox_FinishedSpellChecking"));
                this.selectReplaceService = null;
            }
        }

        public void ShowContextMenuAtDocumentPosition(DocumentPosition position)
        {
            // The document position is turned into a point in the active presenter's view, and the
            // overload that takes both values opens the menu.
            Point point = this.ActiveEditorPresenter.GetViewPointFromDocumentPosition(position);
            this.ShowContextMenuAtDocumentPosition(point, position);
        }
        #endregion
    }
}
