using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using Telerik.Windows.Documents.Cache;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.BibliographicReferences;
using Telerik.Windows.Documents.Model.Code;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Model.Themes;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.Utils;
using LocalizationManager = Telerik.Windows.Controls.LocalizationManager;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a single document - contains sections and style repository.
    /// Its content is the root part of the rich text box hierarchy.
    /// </summary>
    public partial class RadDocument : DocumentElement, ISupportShouldSerialize, ISupportInitialize, INotifyPropertyChanged
    {
        internal object spellCheckSynchRoot = new object();

        HashSet<string> generatedUnusedBookmarkNames = new HashSet<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RadDocument"/> class.
        /// </summary>
        public RadDocument()
        {
            this.ListStyles = new List<ListStyle>();
            this.ListStylesInUse = new Dictionary<int, ListStyle>();

            this.DocumentLists = new Dictionary<int, DocumentList>();

            this.properties = new DocumentProperties(this);

            this.documentLayoutBox = new DocumentLayoutBox(this);

            this.cache = new RadDocumentChildrenCache(this);
            this.sections = new SectionCollection(this.DocumentElements);
            this.styleRepository = new StyleCollection(this);
            // The handler is attached before the built-in style definitions are added, so adding
            // them raises it.
            this.styleRepository.CollectionChanged += this.StyleRepository_CollectionChanged;
            this.AddStyleDefinitions();

            this.EnsureDocumentDefaultValues();

            this.history = new DocumentHistory(this);
            this.FlowModePadding = new Padding(DocumentDefaultSettings.FLOW_MODE_PAGE_MARGIN);
            this.HyperlinkNavigationMode = HyperlinkNavigationMode.CtrlClick;
            this.HyperlinkToolTipFormatString = LocalizationManager.GetString("Documents_RadRichTextBox_HyperlinkToolTipFormatString");
            this.documentContentChangedInterval = TimeSpan.FromMilliseconds(defaultContentChangedInterval);
            this.bookmarksCache = new Dictionary<string, BookmarkRangeStart>();
            this.revisionsCache = new RevisionCollection(this);
            this.notesCache = new NotesCache(this);

            this.Lists = new List<ListSerializationData>();
            this.Styles = new List<StyleDefinition>();
            this.Captions = new List<CaptionDefinition>();            
            this.ProtectionSettings = new DocumentProtectionSettings();
            this.ProtectionSettings.PropertyChanged += this.ProtectionSettings_PropertyChanged;
            this.documentVariables = new DocumentVariableCollection(this);
            this.DocumentVariableList = new List<DocumentVariableInfo>();

            this.InitializeCaptionDefinitions();

            this.BibliographicSources = new NotifiableCollection<BibliographicSource>();

            this.documentEditor = new RadDocumentEditor(this);
            // The document's own editor ignores protection and read-only ranges so internal edits
            // are not blocked by them.
            this.documentEditor.RespectDocumentProtection = false;
            this.documentEditor.RespectReadOnlyRanges = false;
        }

        /// <summary>
        /// The event accessors do nothing; handlers added through the interface are never called.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        #region Properties        

        /// <summary>
        /// Gets the registered at the document <see cref="ListStyle"/>s.
        /// </summary>
        [Browsable(false)]
        [XamlCompositePropertySerializable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<ListStyle> ListStyles { get; set; }

        /// <summary>
        /// Gets the <see cref="ListStyle"/>s, that are used in the document.
        /// The key is the list style UniqueId.
        /// </summary>
        internal Dictionary<int, ListStyle> ListStylesInUse { get; private set; }

        internal Dictionary<int, DocumentList> DocumentLists { get; private set; }

        internal bool HasBeenMeasured
        {
            get
            {
                return this.documentLayoutBox != null && this.documentLayoutBox.AreLayoutBoxesCreatedFromContent;
            }
        }

        /// <summary>
        /// Provides access to the <see cref="ListManager"/> associated with this document.
        /// </summary>
        public ListManager ListManager
        {
            get
            {
                if (this.listManager == null)
                {
                    this.listManager = new ListManager(this);
                }
                return this.listManager;
            }
        }

        /// <summary>
        /// Gets the bibliographic styles.
        /// </summary>
        public Dictionary<string, BibliographicReferenceStyleBase> BibliographicStyles
        {
            get
            {
                this.EnsureBibliographicReferenceStyles();
                return bibliographicStyles;
            }
            set
            {
                bibliographicStyles = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the selected bibliographic style.
        /// </summary>
        [Browsable(false)]
        [XamlSerializable("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string SelectedBibliographicStyleName
        {
            get
            {
                return this.selectedBibliographicStyleName;
            }
            set
            {
                if (this.selectedBibliographicStyleName != value)
                {
                    // The name must be a key of the bibliographic styles dictionary; reading the
                    // dictionary indexer with an unknown key throws.
                    BibliographicReferenceStyleBase style = this.BibliographicStyles[value];
                    if (style != null)
                    {
                        this.SelectedBibliographicStyle = style;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected bibliographic style.
        /// </summary>
        public BibliographicReferenceStyleBase SelectedBibliographicStyle
        {
            get
            {
                if (this.selectedBibliographicStyle == null)
                {
                    this.EnsureBibliographicReferenceStyles();
                }

                return this.selectedBibliographicStyle;
            }
            set
            {
                if (this.selectedBibliographicStyle != value)
                {
                    this.selectedBibliographicStyle = value;
                    // Keeps the name in step with the style; the name setter only looks up the
                    // style and routes through here.
                    this.selectedBibliographicStyleName = this.SelectedBibliographicStyle.Key;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="ProtectionSettings"/> of the document.
        /// </summary>
        [XamlCompositePropertySerializable]
        public DocumentProtectionSettings ProtectionSettings
        {
            get
            {
                return this.protectionSettings;
            }
            set
            {
                // The settings may never be null; the handler on the old settings is detached
                // before attaching to the new ones so changes are not reported twice.
                Guard.ThrowExceptionIfNull(value, "value");

                if (this.protectionSettings == value)
                {
                    return;
                }

                if (this.protectionSettings != null)
                {
                    this.protectionSettings.PropertyChanged -= this.ProtectionSettings_PropertyChanged;
                }

                this.protectionSettings = value;
                this.protectionSettings.PropertyChanged += this.ProtectionSettings_PropertyChanged;
                this.OnProtectionSettingsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the bibliographic sources defined in the document.
        /// </summary>
        [XamlCompositePropertySerializable]
        public NotifiableCollection<BibliographicSource> BibliographicSources { get; set; }

        /// <summary>
        /// Gets or sets the serialization data for the document paragraph lists.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XamlCompositePropertySerializable]
        public List<ListSerializationData> Lists { get; set; }

        /// <summary>
        /// Gets the styles, provided by user.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XamlCompositePropertySerializable]
        public List<StyleDefinition> Styles { get; set; }

        /// <summary>
        /// Gets the <see cref="LayoutMode"/> of the document.
        /// </summary>
        [XamlSerializable]
        public DocumentLayoutMode LayoutMode
        {
            get
            {
                return this.layoutMode;
            }
            set
            {
                if (this.layoutMode == value)
                {
                    return;
                }

                // The caret is anchored to its box index before the layout is invalidated and
                // restored afterwards, so it stays on the same content after the mode change; this
                // is done only when layout boxes already exist.
                bool hasBeenMeasured = this.documentLayoutBox.AreLayoutBoxesCreatedFromContent;

                if (hasBeenMeasured)
                {
                    this.CaretPosition.AnchorToCurrentBoxIndex();
                }

                this.layoutMode = value;
                // A layout mode change invalidates both measure and arrange because box sizes and
                // positions both depend on the mode.
                this.documentLayoutBox.InvalidateMeasure();
                this.documentLayoutBox.InvalidateArrange();

                this.OnLayoutModeChanged();

                if (hasBeenMeasured)
                {
                    this.CaretPosition.RestorePositionFromBoxIndex();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ParagraphProperties"/> and <see cref="SpanProperties"/> of the current document.
        /// </summary>
        /// <remarks>
        /// <para>It is not recommended to change value of this property after the document has been added in the
        /// <see cref="Sections"/> collection. Please use <see cref="RadDocumentEditor.SetDefaultStyle"/> method in such cases.</para>
        /// <para>If set to <see cref="ParagraphProperties"/> or <see cref="SpanProperties"/> no longer represent
        /// the default values of the document and this property should not be set.</para>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use RadDocument's Style property instead.")]
        [Browsable(false)]
        public override StyleDefinition DefaultStyleSettings
        {
            get
            {
                return this.Style;
            }
            internal set
            {
                Guard.ThrowExceptionIfNull(value, "DefaultStyleSettings");
                this.Style = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show formatting symbols.
        /// </summary>
        public bool ShowFormattingSymbols { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show bookmarks.
        /// </summary>
        public bool ShowBookmarks { get; set; }

        /// <summary>
        /// Gets a value indicating whether structure change is in progress.
        /// </summary>
        public bool StructureChangeInProgress
        {
            get
            {
                // Structure changes can nest; the count is above zero while any Begin is not yet
                // matched by an End.
                return this.structureChangeInProgressCount > 0;
            }
        }

        /// <summary>
        /// Gets the layout box.
        /// </summary>
        /// <value>The layout box.</value>
        public DocumentLayoutBox DocumentLayoutBox
        {
            get
            {
                return this.documentLayoutBox;
            }
        }

        /// <summary>
        /// Gets a collection containing all sections in the document.
        /// </summary>
        public SectionCollection Sections
        {
            get
            {
                return this.sections;
            }
        }

        /// <summary>
        /// Gets the caret position.
        /// </summary>
        public DocumentPosition CaretPosition
        {
            get
            {
                if (this.caretPosition == null)
                {
                    this.caretPosition = new DocumentPosition(this.documentLayoutBox, true, true);
                }

                return this.caretPosition;
            }
        }

        /// <summary>
        /// Gets the size of the measured document.
        /// </summary>
        public SizeF DesiredSize
        {
            get
            {
                return this.documentLayoutBox.DesiredSize;
            }
        }

        /// <summary>
        /// Gets the <see cref="DocumentHistory"/>.
        /// </summary>
        public DocumentHistory History
        {
            get
            {
                return this.history;
            }
        }

        /// <summary>
        /// Gets the current <see cref="DocumentSelection"/>.
        /// </summary>
        public DocumentSelection Selection
        {
            get
            {
                if (this.documentSelection == null)
                {
                    this.documentSelection = new DocumentSelection(this);
                }

                return this.documentSelection;
            }
        }

        /// <summary>
        /// Gets or sets the delay interval between the time <see cref="DocumentContentChanged"/> event is
        /// suspended and when the event is raised. During this interval all potential logging events are ignored.
        /// </summary>
        public TimeSpan DocumentContentChangedInterval
        {
            get
            {
                return this.documentContentChangedInterval;
            }
            set
            {
                this.documentContentChangedInterval = value;
                if (this.contentChangedExecutor != null)
                {
                    this.contentChangedExecutor.WaitInterval = this.documentContentChangedInterval;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the document has different even and odd headers and footers. 
        /// </summary>
        [XamlSerializable(false)]
        public bool HasDifferentEvenAndOddHeadersFooters
        {
            get
            {
                return this.hasDifferentEvenAndOddHeadersFooters;
            }
            set
            {
                if (this.hasDifferentEvenAndOddHeadersFooters != value)
                {
                    this.hasDifferentEvenAndOddHeadersFooters = value;

                    foreach (Section section in this.Sections)
                    {
                        section.InvalidateAssociatedBoxesLayout();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether track changes is enabled. 
        /// </summary>
        [XamlSerializable(false)]
        public bool IsTrackChangesEnabled { get; set; }

        internal bool IsModifyingDocument
        {
            get
            {
                return this.modifyingDocumentCounter > 0;
            }
        }


        internal bool IsCurrentSpanStyleUpdateSuspended
        {
            get
            {
                return this.suspendedCurrentSpanStyleUpdateCount > 0;
            }
        }

        internal bool IsPaginationSuspended
        {
            get
            {
                return this.isPagenationSuspended;
            }
            set
            {
                if (this.isPagenationSuspended != value)
                {
                    this.isPagenationSuspended = value;

                    foreach (Section section in this.Sections)
                    {
                        section.InvalidateAssociatedBoxesLayout();
                    }
                }
            }
        }

        internal bool IsInHeaderFooterEditMode
        {
            get
            {
                return this.isInHeaderFooterEditMode;
            }
            set
            {
                if (this.isInHeaderFooterEditMode != value)
                {
                    // Presentation change notifications surround the switch, because entering or
                    // leaving header and footer edit mode changes the layout of every section.
                    this.OnPresentationChanging();

                    this.isInHeaderFooterEditMode = value;

                    foreach (Section section in this.Sections)
                    {
                        section.InvalidateAssociatedBoxesLayout();
                    }

                    this.OnPresentationChanged(new PresentationChangedEventArgs());
                }
            }
        }

        internal string HyperlinkToolTipFormatString { get; set; }

        internal HyperlinkNavigationMode HyperlinkNavigationMode { get; set; }

        internal Padding FlowModePadding
        {
            get
            {
                return this.flowModePadding;
            }
            set
            {
                if (this.flowModePadding != value)
                {
                    this.flowModePadding = value;

                    foreach (Section section in this.sections)
                    {
                        section.InvalidateAssociatedBoxesLayout();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="FieldDisplayMode"/> of the document. If the value is <see cref="FieldDisplayMode.Preview"/>  and there
        /// are fields in the content it requires re-layout of most of the document so there should not be unnecessary changes.
        /// </summary>
        public FieldDisplayMode FieldsDisplayMode
        {
            get
            {
                // A document that belongs to a main document, such as a header or note part, reads
                // this setting and several others below from the main document so they agree
                // across all parts.
                if (this.MainDocument != null)
                {
                    return this.MainDocument.FieldsDisplayMode;
                }

                return this.fieldsDisplayMode;
            }
            set
            {
                this.fieldsDisplayMode = value;
            }
        }

        internal bool IsLayoutSuspended
        {
            get
            {
                return this.suspendLayoutCount > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the document or the section is has no content.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // A document with no children is empty; with more than one section it is never
                // empty; with exactly one section the section decides.
                if (this.Children.IsEmpty)
                {
                    return true;
                }

                Section firstSection = this.Sections.First;

                if (firstSection == null || firstSection.NextSibling != null)
                {
                    return false;
                }

                return firstSection.IsEmpty;
            }
        }

        /// <summary>
        /// Gets the Mail Merge data source associated with this <see cref="RadDocument"/> instance.
        /// </summary>
        public MailMergeDataSource MailMergeDataSource
        {
            get
            {
                if (this.MainDocument != null)
                {
                    return this.MainDocument.MailMergeDataSource;
                }

                // Created lazily and only for a document that is not a part; the handler is
                // attached once, at creation.
                if (this.mailMergeDataSource == null)
                {
                    this.mailMergeDataSource = new MailMergeDataSource();
                    this.mailMergeDataSource.CurrentItemChanged += this.MailMergeDataSource_CurrentItemChanged;
                }

                return this.mailMergeDataSource;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether range borders should be shown.
        /// </summary>
        public bool ShowReadOnlyRangesHighlight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether merge fields should be highlighted.
        /// </summary>
        public bool ShowMergeFieldsHighlight { get; set; }

        internal override DocumentElementPropertiesBase Properties
        {
            get
            {
                // The main document's properties are used only when this part is linked to a main
                // document and told to use its style properties.
                if (this.MainDocument != null && this.ShouldUseMainDocumentStyleProperties)
                {
                    return this.MainDocument.Properties;
                }

                return this.properties;
            }
        }

        internal bool ShouldUseMainDocumentStyleProperties
        {
            get
            {
                return this.MainDocument != null && this.shouldUseMainDocumentStyleProperties;
            }
            set
            {
                this.shouldUseMainDocumentStyleProperties = value;
            }
        }

        internal override bool UseStyleToEvaluateProperties
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the style repository.
        /// </summary>
        /// <value>The style repository.</value>
        public StyleCollection StyleRepository
        {
            get
            {
                if (this.MainDocument != null)
                {
                    return this.MainDocument.StyleRepository;
                }

                return this.styleRepository;
            }
        }

        bool StylesUpdateSuspended
        {
            get
            {
                return this.stylesUpdateSuspended > 0;
            }
        }

        /// <summary>
        /// Gets or sets the theme associated with this <see cref="RadDocument"/>.
        /// </summary>
        [XamlCompositePropertySerializable]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Themes.Theme Theme
        {
            get
            {
                if (this.theme == null)
                {
                    this.theme = new Themes.Theme("Office Theme");
                }

                return this.theme;
            }
            set
            {
                this.theme = value;
            }
        }

        /// <summary>
        /// Gets a dictionary containing <see cref="CaptionDefinition"/>s in the document.
        /// </summary>
        public Dictionary<string, CaptionDefinition> CaptionDefinitions { get; private set; }

        /// <summary>
        /// Provides access to the <see cref="DocumentVariable"/>s associated to this document.
        /// </summary>
        public DocumentVariableCollection DocumentVariables
        {
            get
            {
                if (this.MainDocument != null)
                {
                    return this.MainDocument.DocumentVariables;
                }

                return this.documentVariables;
            }
        }
                
        /// <summary>
        /// Gets the caption labels.
        /// </summary>
        [XamlCompositePropertySerializable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<CaptionDefinition> Captions { get; set; }

        /// <summary>
        /// Represents the serialization data for the document variables contained in this document.
        /// </summary>
        [XamlCompositePropertySerializable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<DocumentVariableInfo> DocumentVariableList { get; set; }

        /// <summary>
        /// Gets or sets the type of generated linebreaks.
        /// </summary>
        public LineBreakingRuleLanguage LineBreakingRuleLanguage
        {
            get
            {
                if (this.MainDocument != null)
                {
                    return this.MainDocument.LineBreakingRuleLanguage;
                }

                return lineBreakingRuleLanguage;
            }
            set
            {
                if (this.lineBreakingRuleLanguage != value)
                {
                    this.lineBreakingRuleLanguage = value;
                    this.InvalidateAllParagraphsLayout();                   
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether strict line breaking rule should be used.
        /// Strict line breaking rule considers the first and the last line characters of a preceding and
        /// following lines respectively. If setting is disabled the <see cref="RadDocument" /> will
        /// follow the <see cref="LineBreakingRule" /> handling of the first and the last line characters. 
        /// </summary>
        [XamlSerializable(false)]
        public bool IsStrictLineBreakingRuleEnabled
        {
            get
            {
                if (this.MainDocument != null)
                {
                    return this.MainDocument.IsStrictLineBreakingRuleEnabled;
                }

                return this.isStrictLineBreakingRuleEnabled;
            }
            set
            {
                if (this.isStrictLineBreakingRuleEnabled != value)
                {
                    this.isStrictLineBreakingRuleEnabled = value;
                    this.InvalidateAllParagraphsLayout();
                }
            }
        }

        /// <summary>
        /// Gets or sets the rules to detirmine position of paragraph line breaks.
        /// </summary>
        [XamlCompositePropertySerializable]
        public LineBreakingRule NoLineBreaksBeforeRule
        {
            get
            {
                if (this.MainDocument != null)
                {
                    return this.MainDocument.NoLineBreaksBeforeRule;
                }

                return this.noLineBreaksBeforeRule;
            }
            set
            {

                if (this.noLineBreaksBeforeRule != value)
                {
                    this.noLineBreaksBeforeRule = value;
                    this.InvalidateAllParagraphsLayout();
                }
            }
        }

        /// <summary>
        /// Gets or sets the rules to detirmine position of paragraph line breaks.
        /// </summary>
        [XamlCompositePropertySerializable]
        public LineBreakingRule NoLineBreaksAfterRule
        {
            get
            {
                if (this.MainDocument != null)
                {
                    return this.MainDocument.NoLineBreaksAfterRule;
                }

                return this.noLineBreaksAfterRule;
            }
            set
            {
                if (this.noLineBreaksAfterRule != value)
                {
                    this.noLineBreaksAfterRule = value;
                    this.InvalidateAllParagraphsLayout();
                }
            }
        }

        /// <summary>
        /// Gets or initializes the <see cref="CodeFormatter" /> used in the document.
        /// </summary>
        public CodeFormatter CodeFormatter
        {
            get
            {
                if (this.codeFormatter == null)
                {
                    this.codeFormatter = new CodeFormatter();
                }

                return this.codeFormatter;
            }
            set
            {
                this.codeFormatter = value;
            }
        }

        /// <summary>
        /// Gets or sets the reference to the document part layout box.
        /// </summary>
        internal LayoutBox AssociatedLayoutBoxInMainDocument { get; set; }

        /// <summary>
        /// Gets or sets the main document that this document belongs to.
        /// </summary>
        internal RadDocument MainDocument
        {
            get
            {
                return this.mainDocument;
            }
            set
            {
                if (this.mainDocument != value)
                {
                    this.OnMainDocumentChanging();
                    this.mainDocument = value;
                    this.OnMainDocumentChanged();
                }
            }
        }

        internal bool IsDocumentDefaultStyleLoad { get; private set; }

        internal StyleDefinition HyperlinkStyle
        {
            get
            {
                return this.StyleRepository.GetValueOrNull(RadDocumentDefaultStyles.HyperlinkStyleName, true);
            }
        }
                
        #region Properties serialization

        /// <summary>
        /// Gets or sets the default tab width.
        /// </summary>
        [XamlSerializable]
        public double DefaultTabWidth
        {
            get
            {
                return this.properties.DefaultTabWidth;
            }
            set
            {
                double oldValue = this.properties.DefaultTabWidth;
                this.properties.DefaultTabWidth = value;
                // Paragraph layout is invalidated only when the tab width really changed, since it
                // forces every paragraph to be laid out again.
                if (oldValue != value)
                {
                    this.InvalidateAllParagraphsLayout();
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the section default page.
        /// </summary>
        [XamlSerializable]
        public Size SectionDefaultPageSize
        {
            get
            {
                return this.properties.SectionDefaultPageSize;
            }
            set
            {
                this.properties.SectionDefaultPageSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the section default page margin.
        /// </summary>
        [XamlSerializable]
        public Padding SectionDefaultPageMargin
        {
            get
            {
                return this.properties.SectionDefaultPageMargin;
            }
            set
            {
                this.properties.SectionDefaultPageMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the document default section page orientation.
        /// </summary>
        [XamlSerializable]
        public PageOrientation SectionDefaultPageOrientation
        {
            get
            {
                return this.properties.SectionDefaultPageOrientation;
            }
            set
            {
                this.properties.SectionDefaultPageOrientation = value;
            }
        }

        /// <summary>
        /// Gets or sets the default before spacing.
        /// </summary>
        [XamlSerializable]
        public double ParagraphDefaultSpacingBefore
        {
            get
            {
                return this.Style.ParagraphProperties.SpacingBefore;
            }
            set
            {
                this.Style.ParagraphProperties.SpacingBefore = value;
            }
        }

        /// <summary>
        /// Gets or sets the default after spacing.
        /// </summary>
        [XamlSerializable]
        public double ParagraphDefaultSpacingAfter
        {
            get
            {
                return this.Style.ParagraphProperties.SpacingAfter;
            }
            set
            {
                this.Style.ParagraphProperties.SpacingAfter = value;
            }
        }

        /// <summary>
        /// Gets or sets the line spacing.
        /// </summary>
        [XamlSerializable]
        public double LineSpacing
        {
            get 
            {
                return this.Style.ParagraphProperties.LineSpacing;
            }
            set
            {
                this.Style.ParagraphProperties.LineSpacing = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the line spacing is multiply or exact. 
        /// </summary>
        [XamlSerializable]
        public LineSpacingType LineSpacingType
        {
            get
            {
                return this.Style.ParagraphProperties.LineSpacingType;
            }
            set
            {
                this.Style.ParagraphProperties.LineSpacingType = value;
            }
        }

        /// <summary>
        /// Gets or sets the footnotes numbering format.
        /// </summary>
        [XamlSerializable(ListNumberingFormat.Decimal)]
        public ListNumberingFormat FootnotesNumberingFormat
        {
            get
            {
                return this.properties.FootnotesNumberingFormat;
            }
            set
            {
                this.properties.FootnotesNumberingFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the first footnote number.
        /// </summary>
        [XamlSerializable(1)]
        public int FootnotesFirstNumber
        {
            get
            {
                return this.properties.FootnotesFirstNumber;
            }
            set
            {
                this.properties.FootnotesFirstNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the footnotes numbering restart type.
        /// </summary>
        [XamlSerializable(NumberingRestartType.Continuous)]
        public NumberingRestartType FootnotesNumberingRestartType
        {
            get
            {
                return this.properties.FootnotesNumberingRestartType;
            }
            set
            {
                this.properties.FootnotesNumberingRestartType = value;
            }
        }

        /// <summary>
        /// Gets or sets the footnotes position.
        /// </summary>
        [XamlSerializable(FootnotesPosition.PageBottom)]
        public FootnotesPosition FootnotesPosition
        {
            get
            {
                return this.properties.FootnotesPosition;
            }
            set
            {
                this.properties.FootnotesPosition = value;
            }
        }

        /// <summary>
        /// Gets or sets the endnotes numbering format.
        /// </summary>
        [XamlSerializable(ListNumberingFormat.LowerRoman)]
        public ListNumberingFormat EndnotesNumberingFormat
        {
            get
            {
                return this.properties.EndnotesNumberingFormat;
            }
            set
            {
                this.properties.EndnotesNumberingFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the first endnote number.
        /// </summary>
        [XamlSerializable(1)]
        public int EndnotesFirstNumber
        {
            get
            {
                return this.properties.EndnotesFirstNumber;
            }
            set
            {
                this.properties.EndnotesFirstNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the endnotes numbering reset type.
        /// </summary>
        [XamlSerializable(NumberingRestartType.Continuous)]
        public NumberingRestartType EndnotesNumberingRestartType
        {
            get
            {
                return this.properties.EndnotesNumberingRestartType;
            }
            set
            {
                this.properties.EndnotesNumberingRestartType = value;
            }
        }

        /// <summary>
        /// Gets or sets the endnotes position in the document.
        /// </summary>
        [XamlSerializable(EndnotesPosition.DocumentEnd)]
        public EndnotesPosition EndnotesPosition
        {
            get
            {
                return this.properties.EndnotesPosition;
            }
            set
            {
                this.properties.EndnotesPosition = value;
            }
        } 
       
        #endregion
        #endregion

        #region Methods

        static internal Regex HeadingStyleRegex
        {
            get
            {
                if (headingStyleRegex == null)
                {
                    // Matches style names containing Heading followed by a single digit 1 to 9;
                    // the pattern is not anchored, so longer names that contain it also match.
                    headingStyleRegex = new Regex("Heading[1-9]");
                }

                return headingStyleRegex;
            }
        }

        [Obsolete("Use RadDocumentEditor.InsertSectionBreak method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InsertSectionBreak(DocumentPosition position, Styles.StyleDefinition style, SectionBreakType sectionBreakType)
        {
#pragma warning disable 612, 618
            this.InsertSectionPublicSubstitute(position, style, sectionBreakType);
#pragma warning restore 612, 618
        }

        /// <summary>
        /// Any change in the protection settings is handled as if the whole settings object
        /// changed.
        /// </summary>
        void ProtectionSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnProtectionSettingsChanged();
        }

        /// <summary>
        /// Header and footer content may show merge field values, so moving to another data item
        /// refreshes them in every section.
        /// </summary>
        void MailMergeDataSource_CurrentItemChanged(object sender, EventArgs e)
        {
            foreach (Section section in this.Sections)
            {
                section.DoOnHeadersFootersChanged();
            }
        }

        /// <summary>
        /// Measures the document.
        /// </summary>
        public void Measure(SizeF measureSize)
        {
            this.measuring = true;

            try
            {
                // Measuring under the children cache lock keeps the cache from changing while the
                // layout boxes are built from it.
                lock (this.cache.SyncRoot)
                {
                    // Captured before measuring, because Measure itself sets the flag; the merge
                    // and caret reset run only on the first measure of the content.
                    bool hasBeenMeasured = this.documentLayoutBox.AreLayoutBoxesCreatedFromContent;

                    this.documentLayoutBox.Measure(measureSize);

                    if (!hasBeenMeasured)
                    {
                        this.MergeSpansWithSameStyles();

                        //Invalidate layout after merge
                        this.documentLayoutBox.Measure(measureSize);

                        this.CaretPosition.Reset();
                    }
                }
            }
            finally
            {
                // Cleared in finally so an exception during measuring does not leave the document
                // marked as measuring.
                this.measuring = false;
            }
        }

        /// <summary>
        /// Arranges the document.
        /// </summary>
        /// <param name="arrangeRect">The arrange rect.</param>
        public void Arrange(RectangleF arrangeRect)
        {
            this.documentLayoutBox.Arrange(arrangeRect);
        }

        /// <summary>
        /// Updates the page layout.
        /// </summary>
        public void UpdateLayout()
        {
            this.DocumentLayoutBox.UpdateLayout();
        }

        /// <summary>
        /// Format each selected text by applying the specified span properties.
        /// </summary>
        /// <param name="updateSpan">Delegate that sets the span properties.</param>
        internal void UpdateSelectedSpansStylePublicSubstitute(UpdateDocumentElementDelegate<Span> updateSpan)
        {
            // Called with false; formatting the selection clears the stack only when the change is
            // a direct one.
            this.ClearStackIfDirectChange(false);

            InlineLayoutBox firstBox = null;
            InlineLayoutBox lastBox = null;

            if (this.Selection.IsEmpty)
            {
                InlineLayoutBox inlineBox = this.CaretPosition.GetCurrentInlineBox();
                if (inlineBox == null)
                {
                    return;
                }

                if (inlineBox is FormattingSymbolLayoutBox)
                {
                    firstBox = inlineBox;
                    lastBox = inlineBox;
                }
                else
                {
                    firstBox = DocumentPosition.FindFirstBoxForWord(inlineBox);
                    lastBox = DocumentPosition.FindLastBoxForWord(inlineBox); 
                }

              

                // With an empty selection, a caret at offset 0 of the first box of the word is not
                // inside the word; only when it is also at the paragraph end is the formatting
                // applied to the span there and to the paragraph symbol.
                if (inlineBox == firstBox && this.CaretPosition.GetCurrentPositionInSpan() == 0)
                {
                    if (DocumentPosition.IsAtParagraphEnd(this.CaretPosition))
                    {
                        this.BeginStructureChange();

                        Span span = inlineBox.AssociatedDocumentElement as Span;
                        if (span != null)
                        {
                            updateSpan(span);

                            Paragraph associatedParagraph = CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
                            if (!associatedParagraph.IsInList)
                            {
                                // Paragraphs in a list keep their paragraph symbol properties; for
                                // the others the symbol follows the new span formatting so text
                                // typed at the end picks it up.
                                associatedParagraph.ParagraphProperties.CopyParagraphSymbolProperties(span.SpanProperties);
                            }
                        }

                        // Both early returns close the structure change opened above; every
                        // BeginStructureChange here is paired with EndStructureChange before
                        // leaving.
                        this.EndStructureChange(notifyListeners: false);
                        return;
                    }
                }
                else
                {
                    this.BeginStructureChange();
                    
                    // Merging long words can remove boxes, so the last box of the word is checked
                    // afterwards and falls back to the first box when it is gone.
                    firstBox.DocumentCollection.MergeLongWordsFromBox(firstBox, firstBox.AssociatedDocumentElement);

                    if (lastBox.IsRemoved)
                    {
                        lastBox = firstBox;
                    }

                    // The whole word is reformatted, from offset 0 of the first box to the end of
                    // the text of the last box.
                    this.CreateNewSpan(updateSpan, firstBox, 0, lastBox, lastBox.Text.Length);

                    this.EndStructureChange(notifyListeners: false);                    
                    return;
                }
            }
            else
            {                

                this.BeginStructureChange();

                foreach (SelectionRange range in this.Selection.Ranges)
                {
                    if (range.IsEmpty)
                    {
                        continue;
                    }
                    DocumentPosition startPosition = range.StartPosition;
                    DocumentPosition endPosition = range.EndPosition;

                    DocumentPosition selectionStart = new DocumentPosition(startPosition);
                    DocumentPosition selectionEnd = new DocumentPosition(endPosition);

                    // A range that selects a whole element, such as an inline image, is widened to
                    // cover that element, and the end moves one past it so the element itself
                    // falls inside the range.
                    if (range.SelectedElement != null)
                    {
                        selectionStart.MoveToStartOfDocumentElement(range.SelectedElement);
                        selectionEnd.MoveToEndOfDocumentElement(range.SelectedElement);
                        selectionEnd.MoveToNext();
                    }

                    Paragraph handledSpanParagraph = null;
                    // The loop visits only last positions of paragraphs, where the paragraph
                    // symbol box sits, to update each paragraph symbol once.
                    selectionStart.MoveToLastPositionInParagraph();
                    while (selectionStart < selectionEnd)
                    {
                        SpanLayoutBox spanBox = selectionStart.GetCurrentSpanBox();
                        if (spanBox != null && spanBox.IsParagraphSymbol)
                        {
                            Paragraph span = (Paragraph)spanBox.AssociatedSpan.Parent;
                            if (span != null && handledSpanParagraph != span)
                            {
                                Span updatedProperties = new Span();
                                SpanProperties spanProperties = span.ParagraphProperties.ParagraphSymbolProperties;
                                updateSpan(updatedProperties);
                                // A local font size coming from the delegate is replaced by the
                                // symbol's current font size before the delegate runs again, so
                                // applying it to the paragraph symbol does not set a font size on
                                // it.
                                if (updatedProperties.SpanProperties.fontSizeProperty.ValueSource == RadValueSource.Local)
                                {
                                    updatedProperties = new Span();
                                    updatedProperties.FontSize = spanProperties.FontSize;
                                    updateSpan(updatedProperties);
                                }
                                // When the update yields no properties, the paragraph symbol is
                                // reset to carry no local properties and no style name.
                                if (updatedProperties.Properties.IsEmpty)
                                {
                                    spanProperties.ClearProperties();
                                    spanProperties.StyleName = null;
                                }
                                else
                                {
                                    span.ParagraphProperties.CopyParagraphSymbolProperties(updatedProperties.SpanProperties);
                                }
                            }

                            handledSpanParagraph = span;
                        }

                        DocumentPosition oldPosition = new DocumentPosition(selectionStart);
                        selectionStart.MoveToNext();
                        selectionStart.MoveToLastPositionInParagraph();

                        // If moving forward does not change the position, the end of the document
                        // has been reached, and breaking here stops the loop from spinning.
                        if (oldPosition == selectionStart)
                        {
                            break;
                        }
                      
                    }

                    // Anchoring to the next formatting symbol keeps the range ends valid while
                    // spans are split and merged below; the anchors are removed once the new span
                    // is created.
                    startPosition.AnchorToNextFormattingSymbol();
                    endPosition.AnchorToNextFormattingSymbol();


                    firstBox = startPosition.GetCurrentInlineBox();
                    firstBox.DocumentCollection.MergeLongWordsFromBox(firstBox, firstBox.AssociatedDocumentElement);

                    lastBox = endPosition.GetCurrentInlineBox();

                    // Offsets are taken inside the current spans, so the new span starts and ends
                    // at the selection edges rather than at word boundaries.
                    int startIndex = startPosition.GetCurrentPositionInSpan();
                    int endIndex = endPosition.GetCurrentPositionInSpan();

                    this.CreateNewSpan(updateSpan, firstBox, startIndex, lastBox, endIndex);

                    startPosition.RemoveAnchorFromNextFormattingSymbol();
                    endPosition.RemoveAnchorFromNextFormattingSymbol();
                }

                this.EndStructureChange(notifyListeners: false);
            }
        }

        /// <summary>
        /// Gets LayoutBox to a given point.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        public LayoutBox GetLayoutBoxByPosition(PointF position)
        {
            return DocumentPositionLocationHelper.GetLayoutBoxByPosition(position, this.documentLayoutBox);
        }

        /// <summary>
        /// Gets the bibliographic source.
        /// </summary>
        /// <param name="tagName">Name of the tag.</param>
        /// <returns></returns>
        public BibliographicSource GetBibliographicSource(string tagName)
        {
            // Returns the first source with a matching tag name, or null when none matches.
            return this.BibliographicSources.Where(source => source.TagName == tagName).FirstOrDefault();
        }

        /// <summary>
        /// Allows to retrieve statistical information about the document.
        /// </summary>
        /// <returns>Instance of <see cref="DocumentStatisticsInfo"/> class.</returns>
        public DocumentStatisticsInfo GetStatisticsInfo()
        {
            return new DocumentStatisticsInfo(this);
        }

        /// <summary>
        /// Inserts a text
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="style">The style.</param>
        internal void InsertPublicSubstitute(string text, StyleDefinition style)
        {
            this.ClearStackIfDirectChange(false);

            // Text is always inserted at the caret, not at the selection.
            this.InsertInternal(text, style, this.CaretPosition);
        }

        #endregion
    }
}
