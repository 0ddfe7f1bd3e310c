/*
 * Models one paragraph of a flow document: its inline children live in an InlineCollection that
 * wraps the element's DocumentElements, and its formatting lives in a ParagraphProperties
 * instance. The public properties forward to that instance, and the static StylePropertyDefinition
 * fields describe each formatting value with its layout effect and default. Indent, hanging indent
 * and number-skip getters consult the root document's ListManager when the paragraph belongs to a
 * list and the value was not set locally. Tab stop changes from the paragraph's own properties and
 * from its current style funnel into one handler, which invalidates the layout boxes and raises
 * TabStopsChanged. Value changes of ListId and TextAlignment trigger list membership updates and
 * re-measurement. The remaining members cover copying, layout box creation, obsolete indent
 * helpers and cleanup of empty spans.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Cache;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Model.Themes;

namespace Telerik.Windows.Documents.Model
{

    /// <summary>
    /// Signifies a paragraph in the document. Can contain <see cref="Inline"/> children. 
    /// </summary>
    public partial class Paragraph : Block
    {
        #region Fields

        /// <summary>
        /// A view over this element's DocumentElements, created once in the constructor, so it and
        /// the element's children are the same content.
        /// </summary>
        private readonly InlineCollection inlines;
        /// <summary>
        /// Owned by this paragraph and created in the constructor. Nearly every formatting getter
        /// and setter forwards here, and the constructor subscribes to its TabStopsChanged event.
        /// </summary>
        private readonly ParagraphProperties properties;
        /// <summary>
        /// Local override for NumberSkip. Zero means "not set": the getter then asks the
        /// paragraph's DocumentList for the value.
        /// </summary>
        private int numberSkip;

        /// <summary>
        /// Written through the ElementRevisionInfo setter so that the root document's revisions
        /// cache is invalidated on change.
        /// </summary>
        private DocumentElementRevisionInfo elementRevisionInfo;
        /// <summary>
        /// Backing delegate for the TabStopsChanged event, updated without locks by the custom add
        /// and remove accessors.
        /// </summary>
        private EventHandler tabStopsChanged;
        /// <summary>
        /// Per-paragraph cache of child data, cleared whenever the paragraph's measure is
        /// invalidated.
        /// </summary>
        private readonly ParagraphChildrenCache cache;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="P:FlowDirection"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<FlowDirection?, ParagraphProperties> FlowDirectionProperty = new StylePropertyDefinition<FlowDirection?, ParagraphProperties>(
            "FlowDirection",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.flowDirectionProperty,
            FlowDirection.LeftToRight);

        /// <summary>
        /// Identifies the <see cref="P:TextAlignment"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<RadTextAlignment?, ParagraphProperties> TextAlignmentProperty = new StylePropertyDefinition<RadTextAlignment?, ParagraphProperties>(
            "TextAlignment",
            StylePropertyOptions.AffectsArrange,
            (ParagraphProperties p) => p.textAlignmentProperty,
            RadTextAlignment.Left);

        /// <summary>
        /// Identifies the <see cref="SpacingBeforeProperty"/> attached DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, ParagraphProperties> SpacingBeforeProperty = new StylePropertyDefinition<double?, ParagraphProperties>(
            "SpacingBefore",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.spacingBeforeProperty,
            0);

        /// <summary>
        /// Identifies the <see cref="AutomaticSpacingBeforeProperty"/> attached DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<bool?, ParagraphProperties> AutomaticSpacingBeforeProperty = new StylePropertyDefinition<bool?, ParagraphProperties>(
            "AutomaticSpacingBefore",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.automaticSpacingBeforeProperty,
            false);

        /// <summary>
        /// Identifies the <see cref="SpacingAfterProperty"/> attached DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, ParagraphProperties> SpacingAfterProperty = new StylePropertyDefinition<double?, ParagraphProperties>(
            "SpacingAfter",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.spacingAfterProperty,
            0);

        /// <summary>
        /// Identifies the <see cref="AutomaticSpacingAfterProperty"/> attached DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<bool?, ParagraphProperties> AutomaticSpacingAfterProperty = new StylePropertyDefinition<bool?, ParagraphProperties>(
            "AutomaticSpacingAfter",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.automaticSpacingAfterProperty,
            false);

        /// <summary>
        /// Identifies the <see cref="LeftIndentProperty"/> attached DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, ParagraphProperties> LeftIndentProperty = new StylePropertyDefinition<double?, ParagraphProperties>(
            "LeftIndent",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.leftIndentProperty,
            0);

        /// <summary>
        /// Identifies the <see cref="RightIndentProperty"/> attached DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, ParagraphProperties> RightIndentProperty = new StylePropertyDefinition<double?, ParagraphProperties>(
            "RightIndent",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.rightIndentProperty,
            0);

        /// <summary>
        /// Identifies the <see cref="FirstLineIndentProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, ParagraphProperties> FirstLineIndentProperty = new StylePropertyDefinition<double?, ParagraphProperties>(
            "FirstLineIndent",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.firstLineIndentProperty,
            0);

        /// <summary>
        /// Identifies the <see cref="ListLevelProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<int?, ParagraphProperties> ListLevelProperty = new StylePropertyDefinition<int?, ParagraphProperties>(
            "ListLevel",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.listLevelProperty,
            0);

        /// <summary>
        /// Identifies the <see cref="ListIdProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<int?, ParagraphProperties> ListIdProperty = new StylePropertyDefinition<int?, ParagraphProperties>(
            "ListId",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.listIdProperty,
            -1);

        /// <summary>
        /// Identifies the <see cref="OutlineLevelProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<int?, ParagraphProperties> OutlineLevelProperty = new StylePropertyDefinition<int?, ParagraphProperties>(
            "OutlineLevel",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.outlineLevelProperty,
            0);

        /// <summary>
        /// Identifies the <see cref="KeepLinesProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<bool?, ParagraphProperties> KeepLinesProperty = new StylePropertyDefinition<bool?, ParagraphProperties>(
            "KeepLines",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.keepLinesProperty,
            false);

        /// <summary>
        /// Identifies the <see cref="LineSpacingProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, ParagraphProperties> LineSpacingProperty = new StylePropertyDefinition<double?, ParagraphProperties>(
            "LineSpacing",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.lineSpacingProperty,
            1.15);

        /// <summary>
        /// Identifies the <see cref="LineSpacingTypeProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<LineSpacingType?, ParagraphProperties> LineSpacingTypeProperty = new StylePropertyDefinition<LineSpacingType?, ParagraphProperties>(
            "LineSpacingType",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.lineSpacingTypeProperty,
            LineSpacingType.Auto);

        /// <summary>
        /// Identifies the <see cref="BackgroundProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<Color?, ParagraphProperties> BackgroundProperty = new StylePropertyDefinition<Color?, ParagraphProperties>(
            "Background",
            StylePropertyOptions.None,
            (ParagraphProperties p) => p.backgroundProperty,
            Colors.Transparent);

        /// <summary>
        /// Identifies the <see cref="ThemeBackgroundProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<ThemeColorsEnum?, ParagraphProperties> ThemeBackgroundProperty = new StylePropertyDefinition<ThemeColorsEnum?, ParagraphProperties>(
            "ThemeBackground",
            StylePropertyOptions.None,
            (ParagraphProperties p) => p.themeBackgroundProperty,
            ThemeColorsEnum.none);

        /// <summary>
        /// Identifies the <see cref="ThemeFillShadeProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<string, ParagraphProperties> ThemeFillShadeProperty = new StylePropertyDefinition<string, ParagraphProperties>(
            "ThemeFillShade",
            StylePropertyOptions.None,
            (ParagraphProperties p) => p.themeFillShadeProperty,
            string.Empty);

        /// <summary>
        /// Identifies the <see cref="ThemeFillTintProperty"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<string, ParagraphProperties> ThemeFillTintProperty = new StylePropertyDefinition<string, ParagraphProperties>(
            "ThemeFillTint",
            StylePropertyOptions.None,
            (ParagraphProperties p) => p.themeFillTintProperty,
            string.Empty);

        /// <summary>
        /// Identifies the <see cref="IsLineBreakingRuleEnabled"/> DependencyProperty.
        /// </summary>
        public static readonly StylePropertyDefinition<bool?, ParagraphProperties> IsLineBreakingRuleEnabledProperty = new StylePropertyDefinition<bool?, ParagraphProperties>(
            "IsLineBreakingRuleEnabled",
            StylePropertyOptions.AffectsLayout,
            (ParagraphProperties p) => p.isLineBreakingRuleEnabledProperty,
            true);
        #endregion

        #region Properties

        /// <summary>
        /// The same object that Properties returns, exposed with its concrete type for callers
        /// inside the assembly.
        /// </summary>
        internal ParagraphProperties ParagraphProperties
        {
            get
            {
                return this.properties;
            }

        }

        /// <summary>
        /// Set to SizeF.Empty by the constructor; any other writes and reads happen outside this
        /// class.
        /// </summary>
        internal SizeF PreviousMeasureSize { get; set; }

        /// <summary>
        /// Gets the tab stops.
        /// </summary>
        [XamlCompositePropertySerializable]
        public TabStopCollection TabStops
        {
            get
            {
                // Only the paragraph's own stops; the style's stops are merged in by
                // GetActualTabStops.
                return this.properties.TabStops;
            }
            set
            {
                this.properties.TabStops = value;
            }
        }

        /// <summary>
        /// Gets the inlines of this paragraph.
        /// </summary>
        public InlineCollection Inlines
        {
            get
            {
                return this.inlines;
            }
        }

        /// <summary>
        /// Gets boolean value indicating whether this instance is empty - contains only the paragraph symbol.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // A paragraph with no children at all counts as empty even though it has no
                // paragraph-symbol span.
                if (this.Children.IsEmpty)
                {
                    return true;
                }

                // Only the very first inline is examined. If that inline is not a Span, the
                // paragraph is reported as non-empty, unlike IsEmptyIgnoringAnnnotations.
                Span span = this.Inlines.First as Span;
                if (span == null)
                {
                    return false;
                }
                else
                {
                    // The first span is empty only when its first layout box is the paragraph-end
                    // symbol, meaning no text precedes it.
                    return ((SpanLayoutBox)span.FirstLayoutBox).IsParagraphSymbol;
                }
            }
        }

        internal bool IsEmptyIgnoringAnnnotations
        {
            get
            {
                if (this.Children.IsEmpty)
                {
                    return true;
                }

                // Skips any leading non-Span children and tests the first Span found. A paragraph
                // that holds a non-span inline followed only by the paragraph symbol counts as
                // empty here but not in IsEmpty.
                Span span = this.EnumerateChildrenOfType<Span>().FirstOrDefault();
                if (span == null)
                {
                    return false;
                }
                else
                {
                    return ((SpanLayoutBox)span.FirstLayoutBox).IsParagraphSymbol;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is in a list.
        /// </summary>
        public bool IsInList
        {
            get
            {
                bool isInList = false;
                // GetRootDocument can return null, so the parent chain is searched below as a
                // fallback.
                RadDocument document = this.GetRootDocument();

                if (document == null)
                {
                    //// Extract the root RadDocument.
                    DocumentElement element = this.Parent;

                    // Climbs parents until a RadDocument or the top of the tree is reached; the
                    // cast yields null when no document ancestor exists.
                    while (element != null && !(element is RadDocument))
                    {
                        element = element.Parent;
                    }

                    document = element as RadDocument;
                }

                if (document != null && document.ListManager != null)
                {
                    // Membership is decided only by whether the ListManager knows a list with this
                    // ListId. An id that has no registered list gives false, whatever ListLevel
                    // says.
                    isInList = document.ListManager.GetDocumentListById(this.ListId) != null;
                }

                return isInList;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is in heading paragraph.
        /// </summary>
        public bool IsHeading
        {
            get
            {
                // A null StyleName is never a heading; otherwise the name must match the
                // document's heading style pattern.
                return this.StyleName != null && RadDocument.HeadingStyleRegex.IsMatch(this.StyleName);
            }
        }

        /// <summary>
        /// Gets the list item serialization info.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ListItemSerializationData ListItemSerializationData { get; set; }

        /// <summary>
        /// Information storage for docx format.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ListItemSerializationInfo ListItemSerializationInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Information storage for docx format.
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ListItemInfo ListItemInfo
        {
            get
            {
                // Reads yield null and assignments are discarded, so this property holds no state.
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the number skip.
        /// </summary>
        /// <value>
        /// The number skip.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [XamlSerializable(0)]
        public int NumberSkip
        {
            get
            {
                // Outside a list the getter returns 0, even if a nonzero skip was stored.
                if (this.IsInList)
                {
                    // A nonzero local value takes precedence over the list's own computation.
                    if (this.numberSkip != 0)
                    {
                        return this.numberSkip;
                    }
                    else
                    {
                        // IsInList can find the document through the parent walk while
                        // GetRootDocument stays null; in that case control falls through and 0 is
                        // returned.
                        RadDocument document = this.GetRootDocument();

                        if (document != null)
                        {
                            // IsInList has just confirmed that a list exists for this id, so the
                            // lookup is expected to succeed here.
                            DocumentList documentList = document.ListManager.GetDocumentListById(this.ListId);
                            int numberSkip = documentList.GetNumberSkip(this);
                            return numberSkip;
                        }
                    }
                }

                return 0;
            }
            set
            {
                // Storing 0 returns the paragraph to the list-computed skip.
                this.numberSkip = value;
            }
        }

        internal override float LeftMargin
        {
            get
            {
                // Left-to-right paragraphs pull the margin left by the hanging indent. Example:
                // LeftIndent 48 and HangingIndent 24 give LeftMargin 24. Right-to-left paragraphs
                // use RightIndent as the left margin.
                return (float)(this.FlowDirection == FlowDirection.LeftToRight ? this.LeftIndent - this.HangingIndent : this.RightIndent);
            }
        }

        internal override float RightMargin
        {
            get
            {
                // Mirror of LeftMargin. In right-to-left flow the hanging side is on the right.
                // Example: LeftIndent 48, HangingIndent 24 and RightIndent 10 give LeftMargin 10
                // and RightMargin 24.
                return (float)(this.FlowDirection == FlowDirection.LeftToRight ? this.RightIndent : this.LeftIndent - this.HangingIndent);
            }
        }

        internal override bool UseStyleToEvaluateProperties
        {
            get
            {
                return true;
            }
        }

        internal override DocumentElementPropertiesBase Properties
        {
            get
            {
                return this.properties;
            }
        }

        internal double DefaultTabWidth
        {
            get
            {
                // Tab width comes from the root document when the paragraph is attached to one.
                RadDocument rootDoc = this.GetRootDocument();

                if (rootDoc != null)
                {
                    return rootDoc.DefaultTabWidth;
                }

                // Fallback width used only when the paragraph has no root document.
                return 48;
            }
        }

        /// <summary>
        /// Gets the hanging indent of the paragraph.
        /// </summary>
        public double HangingIndent
        {
            get
            {
                RadDocument rootDoc = GetRootDocument();
                // The list level's hanging indent applies only when the paragraph is in a list,
                // has no locally set FirstLineIndent, and has a root document. A local
                // FirstLineIndent switches this path off.
                if (this.IsInList && this.properties.firstLineIndentProperty.ValueSource != RadValueSource.Local && rootDoc != null)
                {
                    DocumentList documentList = rootDoc.ListManager.GetDocumentListById(this.ListId);
                    if (documentList != null)
                    {
                        // Levels is indexed directly by ListLevel, so the level must exist in the
                        // list style.
                        return documentList.ActualStyle.Levels[ListLevel].HangingIndent;
                    }
                }

                // Hanging indent is the negated negative part of the first-line indent. Example:
                // FirstLineIndent -24 gives 24, while 12 or 0 gives 0.
                double firstLineIndent = this.FirstLineIndent;
                if (firstLineIndent < 0)
                {
                    return -firstLineIndent;
                }

                return 0;
            }
            set
            {
                // Setting 24 stores FirstLineIndent -24. Because the value becomes local, later
                // reads skip the list-level path above.
                this.FirstLineIndent = -value;
            }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        [XamlSerializable]
        public double FontSize
        {
            get
            {
                return this.properties.FontSize;
            }
            set
            {
                this.properties.FontSize = value;
            }
        }

        /// <summary>
        /// Gets the paragraph symbol properties.
        /// Can be null, if it is not set.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XamlCompositePropertySerializable]
        public SpanProperties ParagraphSymbolPropertiesStyle
        {
            get
            {
                SpanProperties paragraphSymbolProperties = this.properties.ParagraphSymbolProperties;
                // Returns the properties only when they carry a value or a style name. An
                // untouched set reads as null, which matches the summary's "can be null".
                if (paragraphSymbolProperties != null && (!paragraphSymbolProperties.IsEmpty || !string.IsNullOrEmpty(paragraphSymbolProperties.StyleName)))
                {
                    return paragraphSymbolProperties;
                }

                return null;
            }
            set
            {
                this.properties.ParagraphSymbolProperties = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="ElementRevisionInfo"/>.
        /// </summary>
        [XamlCompositePropertySerializable]
        public DocumentElementRevisionInfo ElementRevisionInfo
        {
            get
            {
                return this.elementRevisionInfo;
            }
            set
            {
                // Only a different value is stored, so assigning the current object again does not
                // invalidate the revisions cache.
                if (this.elementRevisionInfo != value)
                {
                    this.elementRevisionInfo = value;

                    // A detached paragraph has no document cache to invalidate. Attaching it later
                    // does not run this step.
                    RadDocument document = this.GetRootDocument();
                    if (document != null)
                    {
                        document.InvalidateRevisionsCache();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this Paragraph has LocalRevisions.
        /// </summary>
        public bool HasRevisions
        {
            get
            {
                // A revision info object with neither flag set counts as no revision.
                return this.ElementRevisionInfo != null && (this.IsDeleted || this.IsInserted);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this Paragraph has been deleted with revision.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.ElementRevisionInfo != null && this.ElementRevisionInfo.IsDeleted;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this Paragraph has been inserted with revision.
        /// </summary>
        public bool IsInserted
        {
            get
            {
                return this.ElementRevisionInfo != null && this.ElementRevisionInfo.IsInserted;
            }
        }
        #endregion

        #region Attached Properties

        #region FlowDirection

        /// <summary>
        /// Gets or sets the FlowDirection property of this Paragraph.
        /// </summary>
        [XamlSerializable(FlowDirection.LeftToRight)]
        public FlowDirection FlowDirection
        {
            get
            {
                return this.properties.FlowDirection;
            }
            set
            {
                this.properties.FlowDirection = value;
            }
        }

        #endregion

        #region TextAlignment

        /// <summary>
        /// Gets or sets the TextAlignment property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public RadTextAlignment TextAlignment
        {
            get
            {
                return this.properties.TextAlignment;
            }
            set
            {
                this.properties.TextAlignment = value;
            }
        }

        #endregion

        #region SpacingBefore

        /// <summary>
        /// Gets or sets the SpacingBefore property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public double SpacingBefore
        {
            get
            {
                return this.properties.SpacingBefore;
            }
            set
            {
                this.properties.SpacingBefore = value;
            }
        }

        #endregion

        #region AutomaticSpacingBefore

        /// <summary>
        /// Gets or sets the AutomaticSpacingBefore property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public bool AutomaticSpacingBefore
        {
            get
            {
                return this.properties.AutomaticSpacingBefore;
            }
            set
            {
                this.properties.AutomaticSpacingBefore = value;
            }
        }

        #endregion

        #region SpacingAfter

        /// <summary>
        /// Gets or sets the SpacingAfter property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public double SpacingAfter
        {
            get
            {
                return this.properties.SpacingAfter;
            }
            set
            {
                this.properties.SpacingAfter = value;
            }
        }

        #endregion

        #region AutomaticSpacingAfter

        /// <summary>
        /// Gets or sets the AutomaticSpacingAfter property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public bool AutomaticSpacingAfter
        {
            get
            {
                return this.properties.AutomaticSpacingAfter;
            }
            set
            {
                this.properties.AutomaticSpacingAfter = value;
            }
        }

        #endregion

        #region LeftIndent

        /// <summary>
        /// Gets or sets the LeftIndent property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public double LeftIndent
        {
            get
            {
                // The value from the properties reflects local, style or default resolution. The
                // list override below replaces it only when no local value was set.
                double leftIndent = this.properties.LeftIndent;
                if (this.IsInList && this.properties.leftIndentProperty.ValueSource != RadValueSource.Local)
                {
                    RadDocument rootDoc = this.GetRootDocument();
                    if (rootDoc != null)
                    {
                        DocumentList list = rootDoc.ListManager.GetDocumentListById(this.ListId);
                        if (list != null)
                        {
                            // Example: a list level Indent of 48 and no local value gives 48, even
                            // if the style says 0. After LeftIndent = 10 is assigned, the local 10
                            // wins.
                            leftIndent = list.ActualStyle.Levels[this.ListLevel].Indent;
                        }
                    }
                }

                return leftIndent;
            }
            set
            {
                // The value becomes local, so the list level's indent stops applying until the
                // local value is cleared, as the obsolete indent helpers do with ClearValue.
                this.properties.LeftIndent = value;
            }
        }

        #endregion

        #region RightIndent

        /// <summary>
        /// Gets or sets the RightIndent property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public double RightIndent
        {
            get
            {
                return this.properties.RightIndent;
            }
            set
            {
                this.properties.RightIndent = value;
            }
        }

        #endregion

        #region FirstLineIndent

        /// <summary>
        /// Gets or sets the FirstLineIndent property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public double FirstLineIndent
        {
            get
            {
                double firstLineIndent = this.properties.FirstLineIndent;
                // In a list without a local value, the first-line indent comes from the list item
                // size reported by the ListManager, not from stored properties.
                if (this.IsInList && this.properties.firstLineIndentProperty.ValueSource != RadValueSource.Local)
                {
                    RadDocument rootDoc = this.GetRootDocument();
                    SizeF listSize = rootDoc.ListManager.GetListItemSize(this);

                    // The width is negated with a floor of 24. Example: an item 30 wide gives -30,
                    // and one 10 wide gives -24. The result is a hanging indent of at least 24.
                    firstLineIndent = -Math.Max(listSize.Width, 24f);
                }
                return firstLineIndent;
            }
            set
            {
                this.properties.FirstLineIndent = value;
            }
        }

        #endregion

        #region ListLevel

        /// <summary>
        /// Gets or sets the ListLevel property of this Paragraph.
        /// </summary>
        [XamlSerializable(0)]
        public int ListLevel
        {
            get
            {
                return this.properties.ListLevel;
            }
            set
            {
                this.properties.ListLevel = value;
            }
        }

        #endregion

        #region ListId

        /// <summary>
        /// Gets or sets the ListId property of this Paragraph.
        /// </summary>
        [XamlSerializable(-1)]
        public int ListId
        {
            get
            {
                return this.properties.ListId;
            }
            set
            {
                this.properties.ListId = value;
            }
        }

        #endregion

        #region OutlineLevel

        /// <summary>
        /// Gets or sets the OutlineLevel property of this Paragraph.
        /// </summary>
        [XamlSerializable(0)]
        public int OutlineLevel
        {
            get
            {
                return this.properties.OutlineLevel;
            }
            set
            {
                this.properties.OutlineLevel = value;
            }
        }

        #endregion

        #region KeepLines

        /// <summary>
        /// Gets or sets the KeepLines property of this Paragraph.
        /// </summary>
        [XamlSerializable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool KeepLines
        {
            get
            {
                return this.properties.KeepLines;
            }
            set
            {
                this.properties.KeepLines = value;
            }
        }

        #endregion

        #region LineSpacing

        /// <summary>
        /// Gets or sets the LineSpacing property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public double LineSpacing
        {
            get
            {
                return this.properties.LineSpacing;
            }
            set
            {
                this.properties.LineSpacing = value;
            }
        }

        #endregion

        #region LineSpacingType

        /// <summary>
        /// Gets or sets the LineSpacingType property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public LineSpacingType LineSpacingType
        {
            get
            {
                return this.properties.LineSpacingType;
            }
            set
            {
                this.properties.LineSpacingType = value;
            }
        }

        #endregion

        #region Background

        /// <summary>
        /// Gets or sets the Background property of this Paragraph.
        /// </summary>
        [XamlSerializable]
        public Color Background
        {
            get
            {
                return this.properties.Background;
            }
            set
            {
                this.properties.Background = value;
            }
        }

        #endregion

        #region ThemeBackground

        /// <summary>
        /// Gets or sets the ThemeColor.
        /// </summary>
        [XamlSerializable]
        public ThemeColorsEnum ThemeBackground
        {
            get
            {
                return this.properties.ThemeBackground;
            }
            set
            {
                this.properties.ThemeBackground = value;
            }
        }

        /// <summary>
        /// Gets or sets the ThemeFillShade.
        /// </summary>
        [XamlSerializable]
        public string ThemeFillShade
        {
            get
            {
                return this.properties.ThemeFillShade;
            }
            set
            {
                this.properties.ThemeFillShade = value;
            }
        }

        /// <summary>
        /// Gets or sets the ThemeFillTint.
        /// </summary>
        [XamlSerializable]
        public string ThemeFillTint
        {
            get
            {
                return this.properties.ThemeFillTint;
            }
            set
            {
                this.properties.ThemeFillTint = value;
            }
        }

        #endregion

        #region IsLineBreakingRuleEnabled

        /// <summary>
        /// Gets or sets the IsLineBreakingRuleEnabled property of this Paragraph.
        /// </summary>
        [XamlSerializable(true)]
        public bool IsLineBreakingRuleEnabled
        {
            get
            {
                return this.properties.IsLineBreakingRuleEnabled;
            }
            set
            {
                this.properties.IsLineBreakingRuleEnabled = value;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Paragraph"/> class.
        /// </summary>
        public Paragraph()
        {
            // The properties are created first because the subscription on the next line, and the
            // members read during construction, depend on them.
            this.properties = new ParagraphProperties(this);
            this.properties.TabStopsChanged += this.properties_TabStopsChanged;

            this.PreviousMeasureSize = SizeF.Empty;
            this.cache = new ParagraphChildrenCache(this);

            // The collection wraps DocumentElements rather than copying it, so edits through
            // Inlines change the element's children.
            this.inlines = new InlineCollection(this.DocumentElements);
        }

        private void properties_TabStopsChanged(object sender, EventArgs e)
        {
            // Layout is invalidated before handlers run, so listeners see boxes already marked for
            // re-layout. This handler also serves the current style's tab stop events, which
            // OnStyleChanged wires up.
            this.InvalidateAssociatedBoxesLayout();

            this.OnTabStopsChanged();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Paragraph"/> class from another paragraph and clones its contents.
        /// </summary>
        public Paragraph(Paragraph originalParagraph)
            : this()
        {
            // The chained parameterless constructor has already built the properties, cache and
            // inline view before the copy runs.
            this.CopyPropertiesFrom(originalParagraph);
        }

        /// <summary>
        /// Invoked when the <see cref="TabStops"/> collection was changed.
        /// </summary>
        public event EventHandler TabStopsChanged
        {
            add
            {
                // Delegates are immutable, so Combine builds a new one. The field is replaced only
                // if it still holds this snapshot.
                EventHandler handler = this.tabStopsChanged;
                EventHandler expectedHandler;
                do
                {
                    expectedHandler = handler;
                    EventHandler combinedHandler = (EventHandler)Delegate.Combine(expectedHandler, value);
                    // CompareExchange returns the value it found. If that differs from expectedHandler,
                    // another thread won the race and the loop repeats with the fresh delegate.
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.tabStopsChanged, combinedHandler, expectedHandler);
                }
                while (handler != expectedHandler);
            }

            remove
            {
                // Same retry pattern as add. Removing a handler that was never added leaves the
                // delegate as it was, so the exchange simply stores the unchanged value.
                EventHandler handler = this.tabStopsChanged;
                EventHandler expectedHandler;
                do
                {
                    expectedHandler = handler;
                    EventHandler remainingHandlers = (EventHandler)Delegate.Remove(expectedHandler, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.tabStopsChanged, remainingHandlers, expectedHandler);
                }
                while (handler != expectedHandler);
            }
        }

        /// <summary>
        /// Called when the <see cref="TabStops"/> collection was changed.
        /// </summary>
        protected virtual void OnTabStopsChanged()
        {
            // With no subscribers nothing happens, including the second invalidation below.
            if (this.tabStopsChanged != null)
            {
                this.tabStopsChanged(this, EventArgs.Empty);
                // Runs after the handlers, so any layout they marked is invalidated again.
                // properties_TabStopsChanged has already invalidated before calling here.
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        internal TabStopCollection GetActualTabStops()
        {
            // Builds a fresh collection on each call and sets its owner to this paragraph's
            // properties, so callers can read it without touching the stored stops.
            TabStopCollection resultTabStops = new TabStopCollection();
            resultTabStops.SetOwner(this.ParagraphProperties);

            // Own stops of type Clear are left out of the result, but they still take part in the
            // Except filter below.
            resultTabStops.AddRangeCopy(this.TabStops.Where(ts => ts.TabStopType != TabStopType.Clear));
            if (this.Style != null)
            {
                // The style's stops that the overlapping comparer matches against any own stop are
                // dropped, Clear stops included, so a Clear can hide a style stop without
                // appearing itself. Except also drops duplicates within the style's collection.
                resultTabStops.AddRangeCopy(this.Style.ParagraphProperties.TabStops.Except(this.TabStops, new TabStopOverlappingComparer()));
            }

            return resultTabStops;
        }

        internal bool IsInNumberedList(RadDocument document)
        {
            if (document != null)
            {
                DocumentList list = document.ListManager.GetDocumentListById(this.ListId);
                if (list != null)
                {
                    // A paragraph counts as numbered when its level's format is anything but
                    // Bullet. A paragraph with no list, or with a null document, is neither
                    // numbered nor bulleted.
                    return list.ActualStyle.Levels[this.ListLevel].NumberingFormat != ListNumberingFormat.Bullet;
                }
            }
            return false;
        }

        internal bool IsInBulletedList(RadDocument document)
        {
            if (document != null)
            {
                DocumentList list = document.ListManager.GetDocumentListById(this.ListId);
                if (list != null)
                {
                    return list.ActualStyle.Levels[this.ListLevel].NumberingFormat == ListNumberingFormat.Bullet;
                }
            }
            return false;
        }

        internal override void OnPropertyValueChanged(IStylePropertyDefinition propertyDefinition, object oldValue, object newValue)
        {
            // The base class handles the change first; only ListId and TextAlignment need extra
            // work here.
            base.OnPropertyValueChanged(propertyDefinition, oldValue, newValue);
            if (propertyDefinition == ListIdProperty)
            {
                this.OnListIdPropertyValueChanged(oldValue, newValue);
            }
            else if (propertyDefinition == TextAlignmentProperty)
            {
                this.OnTextAlignmentPropertyValueChanged(oldValue, newValue);
            }
        }

        private void OnListIdPropertyValueChanged(object oldValue, object newValue)
        {
            if (oldValue != newValue)
            {
                // A detached paragraph has no ListManager, so no list bookkeeping happens until it
                // is attached.
                RadDocument rootDocument = this.GetRootDocument();
                if (rootDocument != null)
                {
                    if (oldValue != null)
                    {
                        // The old id arrives boxed as object and is unboxed to int before the
                        // lookup.
                        DocumentList oldList = rootDocument.ListManager.GetDocumentListById((int)oldValue);
                        if (oldList != null)
                        {
                            oldList.RemoveParagraph(this, true);
                        }
                    }

                    // The current ListId, which already holds the new value, selects the target
                    // list. The paragraph joins it at its current ListLevel.
                    DocumentList newList = rootDocument.ListManager.GetDocumentListById(this.ListId);
                    if (newList != null)
                    {
                        newList.AddParagraphInternal(this, this.ListLevel);
                    }
                }
            }
        }

        private void OnTextAlignmentPropertyValueChanged(object oldValue, object newValue)
        {
            // Null or non-alignment values are treated as Left. The default, the value from a
            // cleared property and a real Left therefore compare the same.
            RadTextAlignment oldTextAlignment = oldValue is RadTextAlignment ? (RadTextAlignment)oldValue : RadTextAlignment.Left;
            RadTextAlignment newTextAlignment = newValue is RadTextAlignment ? (RadTextAlignment)newValue : RadTextAlignment.Left;

            // Only a switch between justified (Justify or Distribute) and non-justified alignment
            // continues. Example: Left to Center returns here, while Left to Justify goes on.
            // Other changes rely on the property's AffectsArrange option.
            if (Paragraph.IsJustifiedAlignment(oldTextAlignment) == Paragraph.IsJustifiedAlignment(newTextAlignment))
            {
                return;
            }

            if (this.IsLineBreakingRuleEnabled == false)
            {
                return;
            }

            RadDocument document = this.GetRootDocument();
            if (document == null)
            {
                return;
            }

            // Without an overflow line-breaking rule in the document, the switch to or from
            // justification needs no new measure pass.
            if (document.GetLineBreakingRule(LineBreakingRuleType.OverflowRule) == null)
            {
                return;
            }

            // Re-measure is requested only after all four checks pass: justification status
            // changed, line breaking is enabled, the paragraph is attached, and an overflow rule
            // exists.
            this.InvalidateAssociatedBoxesMeasure();
        }

        private static bool IsJustifiedAlignment(RadTextAlignment radTextAlignment)
        {
            return radTextAlignment == RadTextAlignment.Justify || radTextAlignment == RadTextAlignment.Distribute;
        }

        internal double GetFirstLineOffset()
        {
            // Only a positive first-line indent shifts the first line. Example: 12 gives 12, and
            // -24 (a hanging indent) gives 0.
            double firstLineIndent = this.FirstLineIndent;

            if (firstLineIndent < 0)
            {
                return 0.0;
            }
            return firstLineIndent;
        }

        /// <summary>
        /// Creates a deep copy of the element.
        /// </summary>
        /// <returns></returns>
        public override DocumentElement CreateDeepCopy()
        {
            // The copy produced by the base class is cast back to Paragraph, and its properties
            // are then copied from this paragraph.
            Paragraph result = (Paragraph)base.CreateDeepCopy();
            result.Properties.CopyPropertiesFrom(this.Properties);

            return result;
        }

        /// <summary>
        /// Creates a new instance of the document element.
        /// </summary>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new Paragraph();
        }

        /// <summary>
        /// Copies elements from the specified element.
        /// </summary>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            // Throws InvalidCastException if fromElement is not a Paragraph.
            Paragraph originalParagraph = (Paragraph)fromElement;

            // Copies the style-backed property values from the source paragraph.
            this.Properties.CopyPropertiesFrom(originalParagraph.Properties);

            // The revision info is deep-copied so the two paragraphs do not share one object. The
            // setter then invalidates the revisions cache if this paragraph is attached. When the
            // source has none, any existing info on this paragraph is kept.
            if (originalParagraph.ElementRevisionInfo != null)
            {
                this.ElementRevisionInfo = originalParagraph.ElementRevisionInfo.CreateDeepCopy();
            }

            // A new collection is built from the source's stops, so the two paragraphs do not
            // share one collection object.
            this.properties.TabStops = new TabStopCollection(originalParagraph.properties.TabStops);
        }

        /// <summary>
        /// Creates Layout box for the paragraph.
        /// </summary>
        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            return new ParagraphLayoutBox(this, documentCollection);
        }

        /// <summary>
        /// Determines whether two paragraphs has the same style.
        /// </summary>
        /// <param name="other">The other paragraph to check for styles match.</param>
        public virtual bool HasSameStyle(Paragraph other)
        {
            // The same instance is trivially equal; a null argument is never equal.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (other == null)
            {
                return false;
            }

            // Compares each style property of this paragraph by value with the matching property
            // of the other. GetValueAsObject is called with null on both sides, and values are
            // compared with object.Equals.
            foreach (StylePropertyBase property1 in this.properties.StyleProperties)
            {
                StylePropertyBase property2 = other.properties.GetStyleProperty(property1.PropertyDefinition);

                if (!object.Equals(property1.GetValueAsObject(null), property2.GetValueAsObject(null)))
                {
                    return false;
                }
            }

            // List styles are compared only when this paragraph has a root document, which is also
            // used to resolve the other paragraph's list. When detached, lists count as equal.
            RadDocument rootDoc = this.GetRootDocument();
            bool areListsEqual = true;
            if (rootDoc != null)
            {
                // A paragraph outside any list gets a null style. Two paragraphs outside lists
                // therefore match, but a list item never matches a plain paragraph.
                DocumentList list1 = rootDoc.ListManager.GetDocumentListById(this.ListId);
                DocumentList list2 = rootDoc.ListManager.GetDocumentListById(other.ListId);
                ListStyle style1 = list1 != null ? list1.Style : null;
                ListStyle style2 = list2 != null ? list2.Style : null;
                areListsEqual = object.Equals(style1, style2);
            }

            // The tab stop comparison is order-sensitive because SequenceEqual compares position
            // by position.
            return this.StyleName == other.StyleName && this.properties.TabStops.SequenceEqual(other.properties.TabStops) && areListsEqual;
        }

        /// <summary>
        /// Increases the left indent of the paragraph.
        /// </summary>
        [Obsolete("Use Paragraph.LeftIndent or RadDocumentEditor.IncreaseLeftIndent instead.")]
        public void IncreaseLeftIndent()
        {
            // Requires an attached paragraph, because the root document is dereferenced before any
            // other check.
            DocumentList documentList = this.GetRootDocument().ListManager.GetDocumentListById(this.ListId);

            if (this.IsInList)
            {
                // The first item of a list at level 0 shifts the whole list instead of changing
                // its own level.
                if (documentList.GetAbsoluteListItemIndex(this) == 0 && this.ListLevel == 0)
                {
                    documentList.IncreaseLeftIndent();

                    return;
                }

                // Clears any local LeftIndent so that the level's indent applies again after the
                // level change.
                this.ClearValue(LeftIndentProperty);

                int newLevel = this.ListLevel + 1;

                // Levels run from 0 to 8, so a paragraph already at level 8 stays there.
                if (newLevel > 8)
                {
                    newLevel = 8;
                }

                this.ListLevel = newLevel;
            }
            else
            {
                // Outside a list the indent grows by a fixed 24. Because this sets a local value,
                // a later list membership would not override it.
                this.LeftIndent += 24;
            }
        }

        /// <summary>
        /// Decreases the left indent of the paragraph.
        /// </summary>
        [Obsolete("Use Paragraph.LeftIndent or RadDocumentEditor.DecreaseLeftIndent instead.")]
        public void DecreaseLeftIndent()
        {
            // Same precondition as IncreaseLeftIndent: the paragraph must have a root document.
            DocumentList documentList = this.GetRootDocument().ListManager.GetDocumentListById(this.ListId);

            if (this.IsInList)
            {
                // The first item at level 0 moves the whole list back instead of changing its own
                // level.
                if (documentList.GetAbsoluteListItemIndex(this) == 0 && this.ListLevel == 0)
                {
                    documentList.DecreaseLeftIndent();

                    return;
                }

                this.ClearValue(LeftIndentProperty);

                int newLevel = this.ListLevel - 1;

                // The level is clamped at 0. The non-list branch below has no lower bound, so
                // LeftIndent can go negative.
                if (newLevel < 0)
                {
                    newLevel = 0;
                }

                this.ListLevel = newLevel;
            }
            else
            {
                this.LeftIndent -= 24;
            }
        }

        [Obsolete]
        private double ValidateLeftIndent(double newLeftIndent)
        {
            // Clamping applies only when the parent's first layout box is a SectionLayoutBox. For
            // any other parent the value passes through unchanged.
            SectionLayoutBox sectionBox = this.Parent.FirstLayoutBox as SectionLayoutBox;
            if (sectionBox != null)
            {
                Section section = sectionBox.AssociatedSection;
                Padding sectionMargin = sectionBox.GetPageMarginForLayoutMode();

                // Available width is the section box width minus the horizontal page margins for
                // the current layout mode.
                double availableWidth = section.FirstLayoutBox.BoundingRectangle.Width - sectionMargin.Horizontal;

                // Example: width 816 and margins 192 leave 624. With RightIndent 0, the cap is 624
                // minus MIN_SEPARATORS_MARGIN. Only an upper bound is enforced.
                double maximumLeftIndent = availableWidth - this.RightIndent - DocumentDefaultSettings.MIN_SEPARATORS_MARGIN;

                if (newLeftIndent > maximumLeftIndent)
                {
                    return maximumLeftIndent;
                }
            }

            return newLeftIndent;
        }

        /// <summary>
        ///  Changes the left indent of the paragraph to the specified value.
        ///  In case the paragraph is a list item, <paramref name="newLeftIndent"/> will be distributed among all items in the list containing the paragraph.
        /// </summary>
        [Obsolete("Use Paragraph.LeftIndent property or DocumentList.IncreaseLeftIndent method.")]
        public void ChangeLeftIndent(double newLeftIndent)
        {
            if (this.IsInList)
            {
                // List items do not store the value. The difference from the current indent is
                // passed to the list. Example: current 48 and new 72 shift the list by 24, while
                // new 24 passes -24.
                DocumentList list = this.GetRootDocument().ListManager.GetDocumentListById(this.ListId);

                list.IncreaseLeftIndent(newLeftIndent - this.LeftIndent);
            }
            else
            {
                // Plain paragraphs are clamped to the section's width before the value is stored,
                // and it is stored as a local value.
                newLeftIndent = this.ValidateLeftIndent(newLeftIndent);
                this.LeftIndent = newLeftIndent;
            }
        }

        /// <summary>
        /// Removes the paragraph from an existing list.
        /// </summary>
        public void RemoveFromList()
        {
            // Does nothing for a detached paragraph or one whose ListId resolves to no list.
            if (this.GetRootDocument() != null)
            {
                DocumentList list = this.GetRootDocument().ListManager.GetDocumentListById(this.ListId);
                if (list != null)
                {
                    list.RemoveParagraph(this, false);
                }
            }
        }

        internal static void AssociateBoxWithANewParagraph(Paragraph originalParagraph, ParagraphLayoutBox paragraphLayoutBox, bool applyNextParagraphStyle)
        {
            // The new paragraph takes the original's properties, list settings and revision info
            // through CopyPropertiesFrom.
            Paragraph newParagraph = new Paragraph();
            newParagraph.CopyPropertiesFrom(originalParagraph);

            // When requested, and when the original's style names a next style, the copy switches
            // to that style. Style is cleared first so StyleName alone decides it.
            if (applyNextParagraphStyle && originalParagraph.Style != null && !string.IsNullOrEmpty(originalParagraph.Style.NextStyleName))
            {
                newParagraph.Style = null;
                newParagraph.StyleName = originalParagraph.Style.NextStyleName;
            }

            // The new paragraph's first box is read before the reassignment below and is used as
            // the starting point of the walk.
            LayoutBox oldLayoutBox = newParagraph.FirstLayoutBox;
            // Layout boxes are re-pointed to the new paragraph rather than rebuilt, so existing
            // layout is kept.
            paragraphLayoutBox.AssociatedDocumentElement = newParagraph;
            newParagraph.FirstLayoutBox = paragraphLayoutBox;

            LayoutBox layoutBox = DocumentStructureCollection.GetNextAssociatedLayoutBox(oldLayoutBox, originalParagraph);
            // Every further box that GetNextAssociatedLayoutBox reports as belonging to the
            // original paragraph is moved over to the new one.
            while (layoutBox != null)
            {
                layoutBox.AssociatedDocumentElement = newParagraph;
                layoutBox = DocumentStructureCollection.GetNextAssociatedLayoutBox(layoutBox, originalParagraph);
            }
        }

        internal Span GetLastSpanStyle()
        {
            Span lastSpan = null;
            foreach (Inline inline in this.Inlines)
            {
                // lastSpan is overwritten for every inline, so it ends as the final inline cast to
                // Span. It is null when that final inline is not a Span, even if earlier spans
                // exist.
                lastSpan = inline as Span;
            }

            return new Span(lastSpan);
        }

        internal override void CleanEmptyFormattingSpan()
        {
            // Only the last inline is considered, and only when it is a Span with null or empty
            // text.
            Span span = this.Inlines.Last as Span;

            if (span != null && string.IsNullOrEmpty(span.Text))
            {
                ParagraphLayoutBox paragraphLayOutBox = (ParagraphLayoutBox)this.FirstLayoutBox;
                // The span's formatting is handed to the paragraph-end symbol first, while the
                // span's box is still in the collection. Its layout box is removed after that.
                ParagraphLayoutBox.AddParagraphEndFormattingSymbol(span, paragraphLayOutBox);
                paragraphLayOutBox.DocumentCollection.RemoveChild(span.FirstLayoutBox);
            }
        }

        internal void CleanEmptySpans()
        {
            // Unlike CleanEmptyFormattingSpan, this removes the layout box of every empty span and
            // keeps none of their formatting.
            foreach (Inline inline in this.Inlines)
            {
                Span span = inline as Span;
                if (span != null && string.IsNullOrEmpty(span.Text))
                {
                    ParagraphLayoutBox paragraphLayOutBox = (ParagraphLayoutBox)this.FirstLayoutBox;
                    paragraphLayOutBox.DocumentCollection.RemoveChild(span.FirstLayoutBox);
                }
            }
        }

        internal ParagraphChildrenCache Cache
        {
            get
            {
                return this.cache;
            }
        }

        internal override void OnInvalidateMeasure()
        {
            // Any measure invalidation also drops the cached child data, so the next read rebuilds
            // it.
            base.OnInvalidateMeasure();

            this.cache.Invalidate();
        }

        /// <summary>
        /// Called when the <see cref="DocumentElement"/> is child removed from <see cref="DocumentElement.DocumentElements"/> collection of its parent.
        /// </summary>
        protected override void OnRemoved()
        {
            base.OnRemoved();

            // Detaches the handler that the constructor attached to this paragraph's own
            // properties.
            this.properties.TabStopsChanged -= this.properties_TabStopsChanged;
        }

        /// <summary>
        /// Called when the value of <see cref="DocumentElement.Style"/> is to be changed.
        /// </summary>
        protected internal override void OnStyleChanging()
        {
            base.OnStyleChanging();

            // The old style is unhooked before it is replaced, from both its tab stop collection
            // and its TabStopsChanged event. Skipping this would leave the old style notifying
            // this paragraph.
            if (this.Style != null)
            {
                this.Style.ParagraphProperties.TabStops.Changed -= this.properties_TabStopsChanged;
                this.Style.ParagraphProperties.TabStopsChanged -= this.properties_TabStopsChanged;
            }
        }

        /// <summary>
        /// Called when the value of <see cref="DocumentElement.Style"/> is changed.
        /// </summary>
        protected internal override void OnStyleChanged()
        {
            base.OnStyleChanged();

            if (this.Style != null)
            {
                // Subscribes to both of the new style's tab stop events, mirroring the removal in
                // OnStyleChanging so each style is hooked exactly once.
                this.Style.ParagraphProperties.TabStops.Changed += this.properties_TabStopsChanged;
                this.Style.ParagraphProperties.TabStopsChanged += this.properties_TabStopsChanged;

                // GetActualTabStops merges in the style's stops, so a new style can change the
                // effective tab stops. Listeners are notified at once.
                this.OnTabStopsChanged();
            }
        }
    }
}
