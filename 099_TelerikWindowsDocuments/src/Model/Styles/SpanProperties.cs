/*
 * Holds the character formatting of a span, or of a paragraph's symbol: font, colors with their
 * theme counterparts, underline, highlight, baseline, flow direction, strikethrough and a tag.
 * Each public property forwards to a field created in InitProperties; all are StyleProperty
 * instances except Tag, which uses LocalStyleProperty. Writing a different concrete FontFamily,
 * ForeColor or UnderlineColor resets the paired theme enum to none. Font sizes below a minimum are
 * raised to it. ValidateStyleType rejects any non-null style that is not a character style.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Model.Themes;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Aggregates properties for a <see cref="Span" />.
    /// </summary>
    public class SpanProperties : DocumentElementPropertiesBase
    {
        /// <summary>
        /// This is the lower bound for FontSize: two points converted with Unit.PointToDip. Smaller
        /// values written to FontSize are raised to it.
        /// </summary>
        private static readonly double MinFontSize = Unit.PointToDip(2);

        /// <summary>
        /// All of these fields are null until InitProperties assigns them, and every accessor below
        /// uses one without a null check.
        /// </summary>
        internal StyleProperty<FontFamily, SpanProperties> fontFamilyProperty;

        /// <summary>
        /// This is paired with fontFamilyProperty: the FontFamily setter writes ThemeFontsEnum.none
        /// here when an explicit, different family is set.
        /// </summary>
        internal StyleProperty<ThemeFontsEnum?, SpanProperties> themeFontFamilyProperty;

        internal StyleProperty<FontStyle?, SpanProperties> fontStyleProperty;

        internal StyleProperty<FontWeight?, SpanProperties> fontWeightProperty;

        internal StyleProperty<double?, SpanProperties> fontSizeProperty;

        internal StyleProperty<Color?, SpanProperties> foreColorProperty;

        /// <summary>
        /// This is paired with foreColorProperty in the same way; the ForeColor setter resets it to
        /// none on a real color change.
        /// </summary>
        internal StyleProperty<ThemeColorsEnum?, SpanProperties> themeForeColorProperty;

        /// <summary>
        /// Shade and tint are plain strings. Their getters do no .Value unwrap, so whatever the
        /// style property resolves to is returned as is.
        /// </summary>
        internal StyleProperty<string, SpanProperties> themeForeColorShadeProperty;

        internal StyleProperty<string, SpanProperties> themeForeColorTintProperty;

        internal StyleProperty<Color?, SpanProperties> underlineColorProperty;

        internal StyleProperty<ThemeColorsEnum?, SpanProperties> themeUnderlineColorProperty;

        internal StyleProperty<string, SpanProperties> themeUnderlineColorShadeProperty;

        internal StyleProperty<string, SpanProperties> themeUnderlineColorTintProperty;

        internal StyleProperty<Color?, SpanProperties> highlightColorProperty;

        internal StyleProperty<BaselineAlignment?, SpanProperties> baselineAlignmentProperty;

        internal StyleProperty<FlowDirection?, SpanProperties> flowDirectionProperty;

        internal StyleProperty<bool?, SpanProperties> strikethroughProperty;

        /// <summary>
        /// The underline is an interface-typed decoration provider rather than a flag, so the
        /// getter returns the resolved provider object directly.
        /// </summary>
        internal StyleProperty<IUnderlineUIDecorationProvider, SpanProperties> underlineDecorationProperty;

        /// <summary>
        /// Tag alone uses LocalStyleProperty, and its getter calls GetValue rather than the
        /// GetValueOrDefault used everywhere else.
        /// </summary>
        internal LocalStyleProperty<string, SpanProperties> tagProperty;

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        [XamlSerializable]
        public FontFamily FontFamily
        {
            get
            {
                // FontFamily is a reference type, so unlike most getters here there is no .Value
                // unwrap.
                return this.fontFamilyProperty.GetValueOrDefault();
            }

            set
            {
                // The previous family is read before the write so the comparison below can detect
                // a change.
                FontFamily currentFontFamily = this.FontFamily;
                this.fontFamilyProperty.SetValue(value);

                // The theme font is cleared only when the family really changes and a theme font
                // is set. Assigning the same family keeps the theme selection, and a theme that is
                // already none is not written again.
                if (currentFontFamily != value && this.ThemeFontFamily != ThemeFontsEnum.none)
                {
                    this.ThemeFontFamily = ThemeFontsEnum.none;
                }
            }
        }

        /// <summary>
        /// Gets or sets the theme font family.
        /// </summary>
        [XamlSerializable(ThemeFontsEnum.none)]
        public ThemeFontsEnum ThemeFontFamily
        {
            get
            {
                // GetValueOrDefault yields a nullable, and .Value throws InvalidOperationException
                // if it resolves to null. Every struct-typed getter in this class follows this
                // pattern.
                return this.themeFontFamilyProperty.GetValueOrDefault().Value;
            }

            set
            {
                // Writing a theme font does not touch FontFamily; the link between the two runs
                // only through the FontFamily setter.
                this.themeFontFamilyProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        [XamlSerializable]
        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyleProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.fontStyleProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        [XamlSerializable]
        public FontWeight FontWeight
        {
            get
            {
                return this.fontWeightProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.fontWeightProperty.SetValue(value);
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
                return this.fontSizeProperty.GetValueOrDefault().Value;
            }

            set
            {
                // Clamping happens before storage, so a size below MinFontSize is never stored.
                // Writing 1 stores MinFontSize, while a value above the minimum, such as 24, is
                // stored unchanged.
                double newFontSize = System.Math.Max(value, SpanProperties.MinFontSize);
                this.fontSizeProperty.SetValue(newFontSize);
            }
        }

        /// <summary>
        /// Gets or sets the fore color of the text.
        /// </summary>
        [XamlSerializable]
        public Color ForeColor
        {
            get
            {
                return this.foreColorProperty.GetValueOrDefault().Value;
            }

            set
            {
                // This follows the same pattern as FontFamily: read the old color first, then
                // clear ThemeForeColor only on a real change while a theme color is set.
                Color oldForeColor = this.ForeColor;
                this.foreColorProperty.SetValue(value);

                // Only the theme color enum is reset here; ThemeForeColorShade and
                // ThemeForeColorTint are left as they are.
                if (oldForeColor != value && this.ThemeForeColor != ThemeColorsEnum.none)
                {
                    this.ThemeForeColor = ThemeColorsEnum.none;
                }
            }
        }

        /// <summary>
        /// Gets or sets the theme fore color.
        /// </summary>
        [XamlSerializable(ThemeColorsEnum.none)]
        public ThemeColorsEnum ThemeForeColor
        {
            get
            {
                return this.themeForeColorProperty.GetValueOrDefault().Value;
            }

            set
            {
                // Setting a theme color leaves ForeColor untouched; only the ForeColor setter
                // links the two.
                this.themeForeColorProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the theme fore color shade.
        /// </summary>
        [XamlSerializable]
        public string ThemeForeColorShade
        {
            get
            {
                return this.themeForeColorShadeProperty.GetValueOrDefault();
            }

            set
            {
                this.themeForeColorShadeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the theme fore color tint.
        /// </summary>
        [XamlSerializable]
        public string ThemeForeColorTint
        {
            get
            {
                return this.themeForeColorTintProperty.GetValueOrDefault();
            }

            set
            {
                this.themeForeColorTintProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the underline color.
        /// </summary>
        [XamlSerializable]
        public Color UnderlineColor
        {
            get
            {
                return this.underlineColorProperty.GetValueOrDefault().Value;
            }

            set
            {
                // Underline color follows the same rule, resetting ThemeUnderlineColor to none
                // when a different explicit color is written; the underline shade and tint are
                // left unchanged.
                Color oldUnderlineColor = this.UnderlineColor;
                this.underlineColorProperty.SetValue(value);

                if (oldUnderlineColor != value && this.ThemeUnderlineColor != ThemeColorsEnum.none)
                {
                    this.ThemeUnderlineColor = ThemeColorsEnum.none;
                }
            }
        }

        /// <summary>
        /// Gets or sets the theme underline color.
        /// </summary>
        [XamlSerializable(ThemeColorsEnum.none)]
        public ThemeColorsEnum ThemeUnderlineColor
        {
            get
            {
                return this.themeUnderlineColorProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.themeUnderlineColorProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the theme underline color shade.
        /// </summary>
        [XamlSerializable]
        public string ThemeUnderlineColorShade
        {
            get
            {
                return this.themeUnderlineColorShadeProperty.GetValueOrDefault();
            }

            set
            {
                this.themeUnderlineColorShadeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the theme underline color tint.
        /// </summary>
        [XamlSerializable]
        public string ThemeUnderlineColorTint
        {
            get
            {
                return this.themeUnderlineColorTintProperty.GetValueOrDefault();
            }

            set
            {
                this.themeUnderlineColorTintProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the highlight color.
        /// </summary>
        [XamlSerializable]
        public Color HighlightColor
        {
            get
            {
                return this.highlightColorProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.highlightColorProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the baseline offset in half-points above (positive) or below (negative) the default baseline.
        /// </summary>
        [XamlSerializable]
        public BaselineAlignment BaselineAlignment
        {
            get
            {
                return this.baselineAlignmentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.baselineAlignmentProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the flow direction. 
        /// </summary>
        /// <value>
        /// The flow direction.
        /// </value>
        [XamlSerializable]
        public FlowDirection FlowDirection
        {
            get
            {
                return this.flowDirectionProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.flowDirectionProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the strikethrough.
        /// </summary>
        [XamlSerializable]
        public bool Strikethrough
        {
            get
            {
                return this.strikethroughProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.strikethroughProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the underline.
        /// </summary>
        [XamlSerializable]
        public IUnderlineUIDecorationProvider UnderlineDecoration
        {
            get
            {
                return this.underlineDecorationProperty.GetValueOrDefault();
            }

            set
            {
                this.underlineDecorationProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets name of the character style used for this paragraph symbol.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XamlSerializable("")]
        [System.ComponentModel.Browsable(false)]
        public string ParagraphSymbolStyleName
        {
            get
            {
                // The style name is reported only when the owner element is a Paragraph. For any
                // other owner, or none, the getter returns null even if StyleName is set.
                if (this.OwnerDocumentElement != null && this.OwnerDocumentElement is Paragraph)
                {
                    return this.StyleName;
                }
                return null;
            }
            set
            {
                // The setter writes StyleName regardless of the owner, so on a non-paragraph owner
                // a value written here is not read back through this property.
                this.StyleName = value;
            }
        }

        /// <summary>
        /// Gets or sets the tag of the <see cref="Span"/>.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XamlSerializable("")]
        public string Tag
        {
            get
            {
                return this.tagProperty.GetValue();
            }

            set
            {
                this.tagProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpanProperties" /> class.
        /// </summary>
        public SpanProperties(StyleDefinition owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpanProperties" /> class.
        /// </summary>
        public SpanProperties(DocumentElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpanProperties" /> class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public SpanProperties()
        {
        }

        protected override void ValidateStyleType(StyleDefinition value)
        {
            // A null style passes. Any style whose Type is not StyleType.Character throws
            // InvalidOperationException with the offending type in the message.
            if (value != null && value.Type != StyleType.Character)
            {
                throw new System.InvalidOperationException("Unsupported Style type for Span: " + value.Type);
            }
        }

        /// <summary>
        /// Called when this element is being [initialize properties].
        /// </summary>
        protected override void InitProperties()
        {
            // Each field binds this instance to the matching Span property.
            this.fontFamilyProperty = new StyleProperty<FontFamily, SpanProperties>(this, Span.FontFamilyProperty);
            this.themeFontFamilyProperty = new StyleProperty<ThemeFontsEnum?, SpanProperties>(this, Span.ThemeFontFamilyProperty);
            this.fontStyleProperty = new StyleProperty<FontStyle?, SpanProperties>(this, Span.FontStyleProperty);
            this.fontWeightProperty = new StyleProperty<FontWeight?, SpanProperties>(this, Span.FontWeightProperty);
            this.fontSizeProperty = new StyleProperty<double?, SpanProperties>(this, Span.FontSizeProperty);
            this.foreColorProperty = new StyleProperty<Color?, SpanProperties>(this, Span.ForeColorProperty);
            this.themeForeColorProperty = new StyleProperty<ThemeColorsEnum?, SpanProperties>(this, Span.ThemeForeColorProperty);
            this.themeForeColorShadeProperty = new StyleProperty<string, SpanProperties>(this, Span.ThemeForeColorShadeProperty);
            this.themeForeColorTintProperty = new StyleProperty<string, SpanProperties>(this, Span.ThemeForeColorTintProperty);

            this.underlineColorProperty = new StyleProperty<Color?, SpanProperties>(this, Span.UnderlineColorProperty);
            this.themeUnderlineColorProperty = new StyleProperty<ThemeColorsEnum?, SpanProperties>(this, Span.ThemeUnderlineColorProperty);
            this.themeUnderlineColorShadeProperty = new StyleProperty<string, SpanProperties>(this, Span.ThemeUnderlineColorShadeProperty);
            this.themeUnderlineColorTintProperty = new StyleProperty<string, SpanProperties>(this, Span.ThemeUnderlineColorTintProperty);
            this.highlightColorProperty = new StyleProperty<Color?, SpanProperties>(this, Span.HighlightColorProperty);

            this.baselineAlignmentProperty = new StyleProperty<BaselineAlignment?, SpanProperties>(this, Span.BaselineAlignmentProperty);
            this.flowDirectionProperty = new StyleProperty<FlowDirection?, SpanProperties>(this, Span.FlowDirectionProperty);
            this.strikethroughProperty = new StyleProperty<bool?, SpanProperties>(this, Span.StrikethroughProperty);
            this.underlineDecorationProperty = new StyleProperty<IUnderlineUIDecorationProvider, SpanProperties>(this, Span.UnderlineDecorationProperty);

            // Tag is the only field created as a LocalStyleProperty.
            this.tagProperty = new LocalStyleProperty<string, SpanProperties>(this, Span.TagProperty);
        }

        protected override DocumentElementPropertiesBase CreateInstance()
        {
            // Returns a new instance bound to the same owner element. No property values are
            // transferred in this method.
            return new SpanProperties(this.OwnerDocumentElement);
        }
    }
}
