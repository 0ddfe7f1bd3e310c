/*
 * Models a run of text together with its character formatting. Every formatting value, such as
 * font, size, colors, theme colors, underline, highlight, baseline, flow direction, strikethrough
 * and tag, lives in one SpanProperties object, and each public property forwards to it. The static
 * StylePropertyDefinition fields give each property its name, whether it affects layout, its
 * accessor on SpanProperties and its default. The text sits in a field until the first layout box
 * is initialized; after that it is read from, and written through, the span's layout boxes.
 * HasSameStyle compares formatting, revision state, URL, target and style name. CopyPartOfSpan and
 * AssociateBoxWithANewSpan walk layout boxes to extract text or move boxes onto a copied span.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Model.Themes;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents simple formatted and styled data. This is the smallest piece of text that can be added to the document.
    /// </summary>
    public class Span : Inline
    {
        /// <summary>
        /// Scale applied to FontSize for superscript and subscript in CalculateFinalFontSize, so a
        /// 16 pt span renders at 16 * 0.66 = 10.56.
        /// </summary>
        internal static readonly double SUBSCRIPT_FONT_SIZE_FACTOR = 0.66;
        internal static readonly double SUBSCRIPT_BASELINEOFFSET_FACTOR = 0.14;

        #region Dependency properties

        /// <summary>
        /// Identifies the <see cref="FontFamily" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<FontFamily, SpanProperties> FontFamilyProperty =
            new StylePropertyDefinition<FontFamily, SpanProperties>(
            "FontFamily",
            StylePropertyOptions.AffectsLayout,
            p => p.fontFamilyProperty,
            new FontFamily("Verdana"));

        /// <summary>
        /// Identifies the <see cref="ThemeFontFamily" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<ThemeFontsEnum?, SpanProperties> ThemeFontFamilyProperty =
            new StylePropertyDefinition<ThemeFontsEnum?, SpanProperties>(
            "ThemeFontFamily",
            StylePropertyOptions.AffectsLayout,
            p => p.themeFontFamilyProperty,
            ThemeFontsEnum.none);

        /// <summary>
        /// Identifies the <see cref="FontStyle" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<FontStyle?, SpanProperties> FontStyleProperty =
            new StylePropertyDefinition<FontStyle?, SpanProperties>(
            "FontStyle",
            StylePropertyOptions.AffectsLayout,
            p => p.fontStyleProperty,
            FontStyles.Normal);

        /// <summary>
        /// Identifies the <see cref="FontWeight" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<FontWeight?, SpanProperties> FontWeightProperty =
            new StylePropertyDefinition<FontWeight?, SpanProperties>(
            "FontWeight",
            StylePropertyOptions.AffectsLayout,
            p => p.fontWeightProperty,
            FontWeights.Normal);

        /// <summary>
        /// Identifies the <see cref="FontSize" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, SpanProperties> FontSizeProperty =
            new StylePropertyDefinition<double?, SpanProperties>(
            "FontSize",
            StylePropertyOptions.AffectsLayout,
            p => p.fontSizeProperty,
            16d);

        /// <summary>
        /// Identifies the <see cref="ForeColor" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<Color?, SpanProperties> ForeColorProperty =
            new StylePropertyDefinition<System.Windows.Media.Color?, SpanProperties>(
            "ForeColor",
            StylePropertyOptions.None,
            p => p.foreColorProperty,
            Colors.Black);

        /// <summary>
        /// Identifies the <see cref="ThemeForeColor" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<ThemeColorsEnum?, SpanProperties> ThemeForeColorProperty =
            new StylePropertyDefinition<ThemeColorsEnum?, SpanProperties>(
            "ThemeForeColor",
            StylePropertyOptions.None,
            p => p.themeForeColorProperty,
            ThemeColorsEnum.none);

        /// <summary>
        /// Identifies the <see cref="ThemeForeColorShade" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<string, SpanProperties> ThemeForeColorShadeProperty =
            new StylePropertyDefinition<string, SpanProperties>(
            "ThemeForeColorShade",
            StylePropertyOptions.None,
            p => p.themeForeColorShadeProperty,
            string.Empty);

        /// <summary>
        /// Identifies the <see cref="ThemeForeColorTint" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<string, SpanProperties> ThemeForeColorTintProperty =
            new StylePropertyDefinition<string, SpanProperties>(
            "ThemeForeColorTint",
            StylePropertyOptions.None,
            p => p.themeForeColorTintProperty,
            string.Empty);

        /// <summary>
        /// Identifies the <see cref="UnderlineColor" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<Color?, SpanProperties> UnderlineColorProperty =
            new StylePropertyDefinition<Color?, SpanProperties>(
            "UnderlineColor",
            StylePropertyOptions.None,
            p => p.underlineColorProperty,
            Colors.Black);

        /// <summary>
        /// Identifies the <see cref="ThemeUnderlineColor" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<ThemeColorsEnum?, SpanProperties> ThemeUnderlineColorProperty =
            new StylePropertyDefinition<ThemeColorsEnum?, SpanProperties>(
            "ThemeUnderlineColor",
            StylePropertyOptions.None,
            p => p.themeUnderlineColorProperty,
            ThemeColorsEnum.none);

        /// <summary>
        /// Identifies the <see cref="ThemeUnderlineColorShade" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<string, SpanProperties> ThemeUnderlineColorShadeProperty =
            new StylePropertyDefinition<string, SpanProperties>(
            "ThemeUnderlineColorShade",
            StylePropertyOptions.None,
            p => p.themeUnderlineColorShadeProperty,
            string.Empty);

        /// <summary>
        /// Identifies the <see cref="ThemeUnderlineColorTint" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<string, SpanProperties> ThemeUnderlineColorTintProperty =
            new StylePropertyDefinition<string, SpanProperties>(
            "ThemeUnderlineColorTint",
            StylePropertyOptions.None,
            p => p.themeUnderlineColorTintProperty,
            string.Empty);

        /// <summary>
        /// Identifies the <see cref="HighlightColor" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<Color?, SpanProperties> HighlightColorProperty =
            new StylePropertyDefinition<System.Windows.Media.Color?, SpanProperties>(
            "HighlightColor",
            StylePropertyOptions.None,
            p => p.highlightColorProperty,
            Colors.Transparent);

        /// <summary>
        /// Identifies the <see cref="BaselineAlignment" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<BaselineAlignment?, SpanProperties> BaselineAlignmentProperty =
            new StylePropertyDefinition<BaselineAlignment?, SpanProperties>(
            "BaselineAlignment",
            StylePropertyOptions.AffectsLayout,
            p => p.baselineAlignmentProperty,
            BaselineAlignment.Baseline);

        /// <summary>
        /// Identifies the <see cref="FlowDirection" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<FlowDirection?, SpanProperties> FlowDirectionProperty =
            new StylePropertyDefinition<FlowDirection?, SpanProperties>(
            "FlowDirection",
            StylePropertyOptions.AffectsLayout,
            p => p.flowDirectionProperty,
            FlowDirection.LeftToRight);

        /// <summary>
        /// Identifies the <see cref="Strikethrough" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<bool?, SpanProperties> StrikethroughProperty =
            new StylePropertyDefinition<bool?, SpanProperties>(
            "Strikethrough",
            StylePropertyOptions.None,
            p => p.strikethroughProperty,
            false);

        /// <summary>
        /// Identifies the <see cref="UnderlineDecoration" /> property.
        /// </summary>
        public static readonly StylePropertyDefinition<IUnderlineUIDecorationProvider, SpanProperties> UnderlineDecorationProperty =
            new StylePropertyDefinition<IUnderlineUIDecorationProvider, SpanProperties>(
            "UnderlineDecoration",
            StylePropertyOptions.None,
            p => p.underlineDecorationProperty,
            UnderlineTypes.None);

        /// <summary>
        /// Identifies the <see cref="Tag"/> property.
        /// </summary>
        public static readonly StylePropertyDefinition<string, SpanProperties> TagProperty =
            new StylePropertyDefinition<string, SpanProperties>(
            "Tag",
            StylePropertyOptions.None,
            (string)null);

        #endregion

        /// <summary>
        /// Newline-normalized text written by SetText on every assignment; GetText returns it only
        /// until the first layout box is initialized, and CreateLayoutBox always hands it to the
        /// new box.
        /// </summary>
        private string text;
        /// <summary>
        /// Created once in the constructor with this span as owner, so it is never null; Properties
        /// and SpanProperties both return this same instance.
        /// </summary>
        private readonly SpanProperties properties;

        /// <summary>
        /// Gets or sets the text stored in this <see cref="Span"/>.
        /// </summary>
        [XamlSerializable]
        public string Text
        {
            // Routed through the virtual GetText, so derived inline types can supply their own
            // text.
            get
            {
                return this.GetText();
            }
            // Routed through SetText, which normalizes newlines, may throw for an attached span,
            // and keeps existing layout boxes in step.
            set
            {
                this.SetText(value);
            }
        }

        /// <summary>
        /// Gets or sets the cursor that displays when the mouse pointer is over this instance.
        /// <remarks>Code example shows how to set a property.</remarks>
        /// </summary>
        /// <example>
        ///     <code language="XAML">
        ///         <![CDATA[
        ///         <telerikDocument:Span Text="This span has a Demo cursor">
        ///             <telerikDocument:Span.Cursor>
        ///                 <CursorCollection>
        ///                     <Cursor Source="happy-mouse.cur"/>
        ///                     <Cursor Source="Help.cur"/>
        ///                     <CursorCollection.DefaultCursor>
        ///                         <Cursor Source="test.cur"/>
        ///                     </CursorCollection.DefaultCursor>
        ///                 </CursorCollection>
        ///             </telerikDocument:Span.Cursor>
        ///         </telerikDocument:Span >]]>
        ///  </code>             
        /// </example>
        /// <seealso cref="System.Windows.Input.Cursor"/>
        public override System.Windows.Input.Cursor Cursor
        {
            get
            {
                // Inside a hyperlink the hand cursor wins over any value assigned through the
                // setter.
                if (this.IsInHyperlink)
                {
                    return System.Windows.Input.Cursors.Hand;
                }

                return base.Cursor;
            }
            set
            {
                // The value is stored even while the span is in a hyperlink; the getter returns it
                // again once IsInHyperlink is false.
                base.Cursor = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is underlined.
        /// </summary>
        public bool Underline
        {
            get
            {
                // Read-only and derived: any decoration other than UnderlineTypes.None counts as
                // underlined, so the underline is set or cleared through UnderlineDecoration.
                return this.UnderlineDecoration != UnderlineTypes.None;
            }
        }

        internal override bool UseStyleToEvaluateProperties
        {
            get
            {
                // Spans always resolve their properties with the help of their style.
                return true;
            }
        }

        internal bool AreLayoutBoxesCreatedFromContent
        {
            get;
            set;
        }

        /// <summary>
        /// Typed as the base properties class for shared element code; CopyPropertiesFromOverride
        /// and the revision checks in HasSameStyle use this view.
        /// </summary>
        internal override DocumentElementPropertiesBase Properties
        {
            get
            {
                return this.properties;
            }
        }

        internal SpanProperties SpanProperties
        {
            get
            {
                return this.properties;
            }
        }

        /// <summary>
        /// False for plain spans. HasSameStyle never matches a span whose value is true, and
        /// AssociateBoxWithANewSpan builds a Break instead of a Span when it is true.
        /// </summary>
        internal virtual bool IsBreak
        {
            get
            {
                return false;
            }
        }

        #region Span properties
        /// <summary>
        /// Each formatting property below holds no state of its own; reads and writes go straight
        /// to SpanProperties, which resolves local and style values.
        /// </summary>
        [XamlSerializable]
        public FontFamily FontFamily
        {
            get
            {
                return this.properties.FontFamily;
            }
            set
            {
                this.properties.FontFamily = value;
            }
        }

        /// <summary>
        /// The attribute argument matches the ThemeFontFamilyProperty default of none.
        /// </summary>
        [XamlSerializable(ThemeFontsEnum.none)]
        public ThemeFontsEnum ThemeFontFamily
        {
            get
            {
                return this.properties.ThemeFontFamily;
            }
            set
            {
                this.properties.ThemeFontFamily = value;
            }
        }

        [XamlSerializable]
        public FontStyle FontStyle
        {
            get
            {
                return this.properties.FontStyle;
            }
            set
            {
                this.properties.FontStyle = value;
            }
        }

        [XamlSerializable]
        public FontWeight FontWeight
        {
            get
            {
                return this.properties.FontWeight;
            }
            set
            {
                this.properties.FontWeight = value;
            }
        }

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

        [XamlSerializable]
        public Color ForeColor
        {
            get
            {
                return this.properties.ForeColor;
            }
            set
            {
                this.properties.ForeColor = value;
            }
        }

        /// <summary>
        /// The attribute argument equals the ThemeForeColorProperty default of none.
        /// </summary>
        [XamlSerializable(ThemeColorsEnum.none)]
        public ThemeColorsEnum ThemeForeColor
        {
            get
            {
                return this.properties.ThemeForeColor;
            }
            set
            {
                this.properties.ThemeForeColor = value;
            }
        }

        [XamlSerializable]
        public string ThemeForeColorShade
        {
            get
            {
                return this.properties.ThemeForeColorShade;
            }
            set
            {
                this.properties.ThemeForeColorShade = value;
            }
        }

        [XamlSerializable]
        public string ThemeForeColorTint
        {
            get
            {
                return this.properties.ThemeForeColorTint;
            }
            set
            {
                this.properties.ThemeForeColorTint = value;
            }
        }

        [XamlSerializable]
        public System.Windows.Media.Color UnderlineColor
        {
            get
            {
                return this.properties.UnderlineColor;
            }
            set
            {
                this.properties.UnderlineColor = value;
            }
        }

        [XamlSerializable(ThemeColorsEnum.none)]
        public ThemeColorsEnum ThemeUnderlineColor
        {
            get
            {
                return this.properties.ThemeUnderlineColor;
            }
            set
            {
                this.properties.ThemeUnderlineColor = value;
            }
        }

        [XamlSerializable]
        public string ThemeUnderlineColorShade
        {
            get
            {
                return this.properties.ThemeUnderlineColorShade;
            }
            set
            {
                this.properties.ThemeUnderlineColorShade = value;
            }
        }

        [XamlSerializable]
        public string ThemeUnderlineColorTint
        {
            get
            {
                return this.properties.ThemeUnderlineColorTint;
            }
            set
            {
                this.properties.ThemeUnderlineColorTint = value;
            }
        }

        [XamlSerializable]
        public System.Windows.Media.Color HighlightColor
        {
            get
            {
                return this.properties.HighlightColor;
            }
            set
            {
                this.properties.HighlightColor = value;
            }
        }

        /// <summary>
        /// Superscript and Subscript also reduce the rendered size through CalculateFinalFontSize.
        /// </summary>
        [XamlSerializable]
        public BaselineAlignment BaselineAlignment
        {
            get
            {
                return this.properties.BaselineAlignment;
            }
            set
            {
                this.properties.BaselineAlignment = value;
            }
        }

        /// <summary>
        /// HasSameStyle skips this property unless compareFlowDirection is true.
        /// </summary>
        [XamlSerializable(System.Windows.FlowDirection.LeftToRight)]
        public System.Windows.FlowDirection FlowDirection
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

        [XamlSerializable]
        public bool Strikethrough
        {
            get
            {
                return this.properties.Strikethrough;
            }
            set
            {
                this.properties.Strikethrough = value;
            }
        }

        /// <summary>
        /// The Underline property is derived from this value.
        /// </summary>
        [XamlSerializable]
        public IUnderlineUIDecorationProvider UnderlineDecoration
        {
            get
            {
                return this.properties.UnderlineDecoration;
            }
            set
            {
                this.properties.UnderlineDecoration = value;
            }
        }

        /// <summary>
        /// Gets a value that contains arbitrary data for this property.
        /// This can be used to store a custom value in this property
        /// </summary>
        [XamlSerializable("")]
        public override string Tag
        {
            // Unlike the other definitions, TagProperty has no accessor lambda and defaults to
            // null; HasSameStyle compares Tag before any other property.
            get
            {
                return this.properties.Tag;
            }
            set
            {
                this.properties.Tag = value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the Span class.
        /// </summary>
        public Span()
        {
            // Every other constructor chains here, so properties exists before any text or
            // formatting is assigned.
            this.properties = new SpanProperties(this);
        }

        /// <summary>
        /// Initializes a new instance of the Span class.
        /// </summary>
        public Span(string text)
            : this()
        {
            // Goes through SetText; a new span has no Parent yet, so an empty string is accepted
            // here.
            this.Text = text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Span"/> class.
        /// </summary>
        /// <param name="originalSpan">The original span.</param>
        public Span(Span originalSpan)
            : this()
        {
            // Only formatting is copied here; Text is not assigned, so the copy's text stays unset
            // until content or layout boxes are attached, as AssociateBoxWithANewSpan does.
            this.CopyPropertiesFrom(originalSpan);
        }

        /// <summary>
        /// Creates an instance of the <see cref="Span"/> class.
        /// </summary>
        /// <returns>An instance of the <see cref="Span"/> class.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new Span();
        }

        /// <summary>
        /// Copies the properties from the source to the current instance.
        /// </summary>
        /// <param name="fromElement">The source element.</param>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            // Base properties are copied first, then the span-specific ones.
            base.CopyPropertiesFromOverride(fromElement);

            // The cast throws InvalidCastException when the source is not a Span.
            Span from = (Span)fromElement;
            this.Properties.CopyPropertiesFrom(from.Properties);
        }

        /// <summary>
        /// Copies the inner child elements from the source to the current instance.
        /// </summary>
        /// <param name="fromElement">The source element.</param>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            Span from = (Span)fromElement;
            // Assigning through Text applies newline cleanup, the empty-text check for attached
            // spans and any layout box update; the source text itself may come from its layout
            // boxes.
            this.Text = from.Text;
        }

        /// <summary>
        /// Passes false for both flags, so flow direction is skipped and the style name is still
        /// compared.
        /// </summary>
        internal bool HasSameStyleIgnoreStyle(Span other)
        {
            return this.HasSameStyle(other, false, false);
        }

        /// <summary>
        /// Determines whether this instance has the same style with the specified <see cref="Span"/>.
        /// </summary>
        /// <param name="other">The other span to compare to.</param>
        /// <param name="compareFlowDirection">Indicates whether the <see cref="Span.FlowDirection"/> property should be considered when comparing.</param>
        /// <param name="ignoreStyle">Indicates whether the <see cref="Span.StyleName"/> property should be considered when comparing.</param>
        /// <returns>True if the specified <see cref="Span"/> has the same style, otherwise false.</returns>
        public virtual bool HasSameStyle(Span other, bool compareFlowDirection = false, bool ignoreStyle = false)
        {
            // Same instance matches at once, before the null and break checks.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // A null or break argument never matches; only the argument, not this span, is checked
            // for IsBreak.
            if (other == null || other.IsBreak)
            {
                return false;
            }

            // Ordinal string comparison, so a null Tag and an empty Tag differ.
            if (other.Tag != this.Tag)
            {
                return false;
            }

            // Iterates only this span's style properties; each one is looked up on the other span
            // by the same definition.
            foreach (StylePropertyBase stylePropertyBase in this.properties.StyleProperties)
            {
                // Definitions are static singletons, so reference comparison identifies the flow
                // direction entry.
                bool isFlowDirectionProperty = stylePropertyBase.PropertyDefinition == FlowDirectionProperty;

                if (isFlowDirectionProperty && !compareFlowDirection)
                {
                    continue;
                }

                StylePropertyBase otherStylePropertyBase = other.GetStyleProperty(stylePropertyBase.PropertyDefinition);
                // Only locally set values are compared directly; values that come from a style are
                // covered by the StyleName check at the end.
                bool isPropertyLocal = stylePropertyBase.ValueSource == RadValueSource.Local;
                bool isOtherPropertyLocal = otherStylePropertyBase.ValueSource == RadValueSource.Local;

                // One side local and the other not fails the match, except for flow direction,
                // which reaches this point only when compareFlowDirection is true. For example, a
                // local FontSize of 12 against a style-supplied 12 returns false here.
                if (isPropertyLocal != isOtherPropertyLocal && !isFlowDirectionProperty)
                {
                    return false;
                }

                if (isPropertyLocal)
                {
                    // Values are compared only when both are local, using object.Equals, so two
                    // local FontSize values of 12 match and 12 against 14 fails.
                    if (isOtherPropertyLocal && !object.Equals(stylePropertyBase.GetValueAsObject(null), otherStylePropertyBase.GetValueAsObject(null)))
                    {
                        return false;
                    }
                }
            }

            // Both spans must either carry revision data or both lack it.
            bool hasRevisions = this.Properties.HasRevisions;
            bool otherHasRevisions = other.Properties.HasRevisions;

            if (hasRevisions != otherHasRevisions)
            {
                return false;
            }

            if (hasRevisions)
            {
                // Revision info must be mergeable according to RevisionInfo.ShouldMerge.
                if (!RevisionInfo.ShouldMerge(this.Properties.RevisionInfo, other.Properties.RevisionInfo))
                {
                    return false;
                }

                // The pre-revision formatting must also agree, first by real style name and then
                // by local values.
                if (this.Properties.OriginalProperties.RealStyleName != other.Properties.OriginalProperties.RealStyleName)
                {
                    return false;
                }

                if (!this.Properties.OriginalProperties.HasSameLocalValues(other.Properties.OriginalProperties))
                {
                    return false;
                }
            }

            // The chain returns false when URLs differ, then false when targets differ, and
            // otherwise compares StyleName unless ignoreStyle is true.
            return this.URLInternal != other.URLInternal ? false : this.TargetInternal != other.TargetInternal ? false : ignoreStyle || this.StyleName == other.StyleName;
        }

        /// <summary>
        /// Copies part of the inline from the start position till <paramref name="endPosition"/>.
        /// </summary>
        /// <param name="endPosition">The end position.</param>
        /// <returns>The new inline.</returns>
        public override Inline CopyFromStartOfInlineToEndPosition(DocumentPosition endPosition)
        {
            // A null start with the from-beginning flag makes copying start at the first layout
            // box of the span that owns the end position's box; the result is null when no text
            // falls in range.
            Span span = this.CopyPartOfSpan(null, endPosition, true);
            return span;
        }

        /// <summary>
        /// Copies the inline from the start position till the end position.
        /// </summary>
        /// <param name="documentPosition">The start position.</param>
        /// <param name="endPosition">The end position.</param>
        /// <returns>The new inline.</returns>
        public override Inline CopyFromPositionToEndOfInline(DocumentPosition documentPosition, DocumentPosition endPosition)
        {
            // Copying starts at the layout box and offset of documentPosition; the result is null
            // when the range holds no text.
            Span span = this.CopyPartOfSpan(documentPosition, endPosition, false);
            return span;
        }

        /// <summary>
        /// Builds a new span holding the text between the two positions by walking consecutive
        /// layout boxes of a single document element. endPosition must not be null, and
        /// startPosition must not be null when shouldCopyFromTheBeginning is false.
        /// </summary>
        private Span CopyPartOfSpan(DocumentPosition startPosition, DocumentPosition endPosition, bool shouldCopyFromTheBeginning)
        {
            // The text of this copy is overwritten at the end, so only the element type and
            // non-text data of the copy are kept.
            Span rightPart = (Span)this.CreateElementCopy();
            StringBuilder builder = new StringBuilder();
            LayoutBox currentSpanLayoutBox;

            LayoutBox endSpanLayoutBox = endPosition.GetCurrentSpanBox();
            if (!shouldCopyFromTheBeginning)
            {
                currentSpanLayoutBox = startPosition.GetCurrentSpanBox();
            }
            else
            {
                // The start is the first box of the element that owns the end box, so the whole
                // leading part of that span is included.
                currentSpanLayoutBox = endSpanLayoutBox.AssociatedDocumentElement.FirstLayoutBox;
            }

            // The walk stops as soon as the next sibling box belongs to a different element.
            DocumentElement documentElementStart = currentSpanLayoutBox.AssociatedDocumentElement;
            do
            {
                SpanLayoutBox slb = currentSpanLayoutBox as SpanLayoutBox;
                if (slb != null)
                {
                    // Each span layout box holds one slice of the span's text; boxes that are not
                    // SpanLayoutBox add nothing but are still stepped over.
                    string boxText = InlineLayoutBox.GetInlineBoxText(slb, false);
                    int start = 0;
                    int end = boxText.Length;
                    if (currentSpanLayoutBox == endSpanLayoutBox)
                    {
                        // In the end box only the text before the end offset is kept.
                        end = endPosition.GetCurrentPositionInSpan();
                        if (end == 0)
                        {
                            // An end offset of 0 adds nothing from this box and ends the walk at
                            // once, so with the end at the start of the second box only the first
                            // box's text is kept.
                            break;
                        }
                    }

                    if (!shouldCopyFromTheBeginning && slb == startPosition.GetCurrentSpanBox())
                    {
                        // In the start box, text before the start offset is dropped.
                        start = startPosition.GetCurrentPositionInSpan();
                    }

                    // Substring runs only when trimming is needed. For box text "Hello" with start
                    // 1 and end 4 the kept part is "ell".
                    if (start != 0 || end < boxText.Length)
                    {
                        boxText = boxText.Substring(start, end - start);
                    }

                    builder.Append(boxText);
                }

                if (currentSpanLayoutBox == endSpanLayoutBox)
                {
                    // The end box is always the last box visited.
                    break;
                }

                // Moves to the next sibling in the layout structure; a null result also ends the
                // loop.
                currentSpanLayoutBox = DocumentStructureCollection.GetNextSiblingForDocumentElement(currentSpanLayoutBox, null);
            }
            while (currentSpanLayoutBox != null && currentSpanLayoutBox.AssociatedDocumentElement == documentElementStart);

            rightPart.Text = builder.ToString();

            if (string.IsNullOrEmpty(rightPart.Text))
            {
                // An empty range gives null rather than an empty span.
                return null;
            }

            return rightPart;
        }

        /// <summary>
        /// Calculate the final font size that will be applied when rendering of the span.
        /// </summary>
        /// <returns>The final font size that will be applied when rendering the span.</returns>
        public double CalculateFinalFontSize()
        {
            // Superscript and Subscript scale the size by SUBSCRIPT_FONT_SIZE_FACTOR, so 12
            // becomes 7.92; every other alignment returns FontSize unchanged.
            BaselineAlignment baselineAlignmentValue = this.BaselineAlignment;
            if (baselineAlignmentValue == BaselineAlignment.Superscript || baselineAlignmentValue == BaselineAlignment.Subscript)
            {
                return this.FontSize * SUBSCRIPT_FONT_SIZE_FACTOR;
            }
            else
            {
                return this.FontSize;
            }
        }

        /// <summary>
        /// Creates an instance of the <see cref="LayoutBox"/> corresponding to this instance 
        /// with the specified <see cref="DocumentStructureCollection"/> that will contain it.
        /// </summary>
        /// <param name="documentCollection">The document collection to contain the created instance.</param>
        /// <returns>An instance of a class inheriting <see cref="LayoutBox"/>.</returns>
        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            // Passes the stored field rather than GetText, so the new box starts from the last
            // text assigned through SetText.
            return SpanLayoutBox.CreateSpanLayoutBox(this, documentCollection, this.text);
        }

        internal virtual string GetText()
        {
            // Before layout exists, the stored field is the only source of text.
            if (!this.IsFirstLayoutBoxInitialized)
            {
                return this.text;
            }

            StringBuilder builder = new StringBuilder();

            // Once laid out, the span's text is the concatenation, in order, of the text of every
            // associated layout box, since the text may be split across several boxes.
            foreach (SpanLayoutBox layoutBox in this.GetAssociatedLayoutBoxes())
            {
                builder.Append(InlineLayoutBox.GetInlineBoxText(layoutBox, false));
            }

            return builder.ToString();
        }

        internal virtual void SetText(string value)
        {
            // Newlines are normalized first, so the empty check, the box update and the stored
            // field all see the same string.
            string cleanedUpText = TelerikHelper.CleanUpNewLines(value);

            if (this.Parent != null && cleanedUpText == string.Empty)
            {
                // A span already in a document may not become empty; a detached span may.
                throw new InvalidOperationException("Span, which is already added to document cannot be set to string.Empty.");
            }

            // Layout boxes are updated only when the span is attached and laid out; otherwise only
            // the field changes.
            if (this.Parent != null && this.IsFirstLayoutBoxInitialized)
            {
                // A snapshot array is taken because boxes are removed from the live collection
                // inside the loop.
                LayoutBox[] boxes = this.GetAssociatedLayoutBoxes().ToArray();

                // Do not use foreach because the collection should be changed!
                for (int i = 1; i < boxes.Length; i++)
                {
                    FormattingSymbolLayoutBox fsl = boxes[i] as FormattingSymbolLayoutBox;
                    if (fsl == null || fsl.FormattingSymbol != FormattingSymbols.Enter)
                    {
                        // Everything after the first box is removed except paragraph-end Enter
                        // symbol boxes, so the new text goes into a single box.
                        boxes[0].DocumentCollection.RemoveChild(boxes[i]);
                    }
                }

                FormattingSymbolLayoutBox symbolLayoutBox = boxes[0] as FormattingSymbolLayoutBox;
                if (symbolLayoutBox == null)
                {
                    ((SpanLayoutBox)boxes[0]).Update(cleanedUpText);
                }
                else
                {
                    SpanLayoutBox sl = new SpanLayoutBox(this, this.FirstLayoutBox.DocumentCollection);
                    // A formatting symbol at the front is replaced by a new span box; it is
                    // inserted before the symbol so that it takes the symbol's position, then the
                    // symbol is removed and the new box is filled.
                    symbolLayoutBox.DocumentCollection.AddSiblingBefore(symbolLayoutBox, sl);
                    symbolLayoutBox.DocumentCollection.RemoveChild(symbolLayoutBox);

                    sl.Update(cleanedUpText);
                }
            }

            // The field is always updated, so GetText before layout and CreateLayoutBox both see
            // the new text.
            this.text = cleanedUpText;
        }

        /// <summary>
        /// Moves the given layout box, and each later box still associated with originalSpan, onto
        /// a new span with the same formatting, built as a Break with the same BreakType when the
        /// original is a break. The copy's text then comes from those boxes. Returns true only when
        /// at least one box beyond the given one was moved.
        /// </summary>
        public static bool AssociateBoxWithANewSpan(Span originalSpan, SpanLayoutBox spanLayoutBox)
        {
            Span spanCopy;
            if (originalSpan.IsBreak)
            {
                spanCopy = new Break(((Break)originalSpan).BreakType);
            }
            else
            {
                spanCopy = new Span(originalSpan);
            }

            spanLayoutBox.AssociatedDocumentElement = spanCopy;
            // The given box becomes the copy's first box, so later GetText calls on the copy read
            // from it.
            spanCopy.FirstLayoutBox = spanLayoutBox;

            bool isAssociated = false;
            SpanLayoutBox additionalSpanLayoutBox = (SpanLayoutBox)DocumentStructureCollection.GetNextAssociatedLayoutBox(spanLayoutBox, originalSpan);
            while (additionalSpanLayoutBox != null)
            {
                additionalSpanLayoutBox.AssociatedDocumentElement = spanCopy;

                // The lookup still passes originalSpan, so after each box is reassigned the next
                // box still linked to the original is found, until none remain.
                additionalSpanLayoutBox = (SpanLayoutBox)DocumentStructureCollection.GetNextAssociatedLayoutBox(additionalSpanLayoutBox, originalSpan);
                isAssociated = true;
            }

            // The original may have pointed at a box that now belongs to the copy, so it is asked
            // to drop that first-box link when needed.
            originalSpan.UnassociateFromFirstLayoutBoxIfNecessary();

            return isAssociated;
        }

        /// <summary>
        /// Removes the hyperlink style from the current instance.
        /// </summary>
        internal void RemoveHyperlinkStyle()
        {
            // Both the URL and the style name are compared in HasSameStyle, so after clearing them
            // this span can match neighbours with no URL and an empty style name.
            this.URLInternal = null;
            this.StyleName = string.Empty;
        }
    }
}
