namespace Telerik.Windows.Documents.Model.Styles
{
    using System.ComponentModel;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model.Themes;

    /// <summary>
    /// Represents the properties applied to a specific <see cref="TableCell"/> (value that are provided by a style).
    /// </summary>
    /// <seealso cref="Telerik.Windows.Documents.Model.Styles.DocumentElementPropertiesBase" />
    public class TableCellProperties : DocumentElementPropertiesBase
    {
        /// <summary>
        /// Each field is created in InitProperties; the properties below read through them, so
        /// using one before InitProperties runs would throw.
        /// </summary>
        internal StyleProperty<TableCellBorders, TableCellProperties> bordersProperty;
        /// <summary>
        /// The horizontal text alignment of a <see cref="TableCell"/> (a style property).
        /// </summary>
        internal StyleProperty<RadTextAlignment?, TableCellProperties> textAlignmentProperty;

        /// <summary>
        /// The <see cref="TableCell"/> vertical alignment (a style property).
        /// </summary>
        internal StyleProperty<RadVerticalAlignment?, TableCellProperties> verticalAlignmentProperty;

        /// <summary>
        /// The <see cref="TableCell"/> padding (a style property).
        /// </summary>
        internal StyleProperty<Padding?, TableCellProperties> paddingProperty;

        /// <summary>
        /// The <see cref="TableCell"/> background color (a style property).
        /// </summary>
        internal StyleProperty<Color?, TableCellProperties> backgroundProperty;

        /// <summary>
        /// The <see cref="TableCell"/> theme background (a style property).
        /// </summary>
        internal StyleProperty<ThemeColorsEnum?, TableCellProperties> themeBackgroundProperty;

        /// <summary>
        /// The <see cref="TableCell"/> theme Fill Shade (a style property).
        /// </summary>
        internal StyleProperty<string, TableCellProperties> themeFillShadeProperty;

        /// <summary>
        /// The <see cref="TableCell"/> theme Fill Tint (a style property).
        /// </summary>
        internal StyleProperty<string, TableCellProperties> themeFillTintProperty;

        /// <summary>
        /// The <see cref="TableCell"/> borders (a style property).
        /// </summary>
        [XamlSerializable]
        public TableCellBorders Borders
        {
            get
            {
                return this.bordersProperty.GetValueOrDefault();
            }

            set
            {
                this.bordersProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the horizontal text alignment of all paragraphs in a table cell.
        /// </summary>
        /// <value>The text alignment of the table cell.</value>
        [XamlSerializable]
        internal RadTextAlignment TextAlignment
        {
            get
            {
                // GetValueOrDefault is expected to yield a value here; .Value throws if the
                // resolved alignment is null.
                return this.textAlignmentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.textAlignmentProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the vertical text alignment of all the paragraphs in a <see cref="TableCell"/>.
        /// </summary>
        /// <value> The <see cref="TableCell"/> vertical alignment value.</value>
        [XamlSerializable]
        public RadVerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignmentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.verticalAlignmentProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the padding of a <see cref="TableCell"/>.
        /// </summary>
        /// <value> The <see cref="TableCell"/> padding value.</value>
        [XamlSerializable]
        public Padding Padding
        {
            get
            {
                return this.paddingProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.paddingProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the background color of a <see cref="TableCell"/>.
        /// </summary>
        /// <value>The background color of the <see cref="TableCell"/>.</value>
        [XamlSerializable]
        public Color Background
        {
            get
            {
                return this.backgroundProperty.GetValueOrDefault().Value;
            }

            set
            {
                // The old value is read first so theme fields are reset only when the color
                // actually changes.
                Color temp = this.Background;
                this.backgroundProperty.SetValue(value);

                if (temp != value)
                {
                    // An explicit color overrides the theme color, so the theme background and its
                    // shade and tint are cleared; otherwise the theme color could win when
                    // resolved.
                    if (this.ThemeBackground != ThemeColorsEnum.none)
                    {
                        this.ThemeBackground = ThemeColorsEnum.none;
                        this.ThemeFillShade = string.Empty;
                        this.ThemeFillTint = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating the Theme background of a <see cref="TableCell"/>.
        /// </summary>
        /// <value>The theme background of the <see cref="TableCell"/>.</value>
        [XamlSerializable(ThemeColorsEnum.none)]
        public ThemeColorsEnum ThemeBackground
        {
            get
            {
                return this.themeBackgroundProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.themeBackgroundProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets the Fill Shade of the <see cref="TableCell"/>. This property is only for roundtrip support of the original Fill Shade applied only. Its values are not correct - please refer to the Mode property for the correct values.
        /// </summary>
        /// <value>The Fill Shade of the <see cref="TableCell"/>.</value>
        [XamlSerializable]
        public string ThemeFillShade
        {
            get
            {
                return this.themeFillShadeProperty.GetValueOrDefault();
            }

            set
            {
                this.themeFillShadeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets the Fill Tint of the <see cref="TableCell"/>. This property is only for roundtrip support of the original Fill Tint applied only. Its values are not correct - please refer to the Mode property for the correct values.
        /// </summary>
        /// <value>The Fill Tint of the <see cref="TableCell"/>.</value>
        [XamlSerializable]
        public string ThemeFillTint
        {
            get
            {
                return this.themeFillTintProperty.GetValueOrDefault();
            }

            set
            {
                this.themeFillTintProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellProperties" /> class.
        /// </summary>
        /// <param name="owner">The owner of the properties class.</param>
        public TableCellProperties(StyleDefinition owner)
            : base (owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellProperties"/> class.
        /// </summary>
        /// <param name="owner">The owner of the properties class.</param>
        public TableCellProperties(DocumentElement owner)
            : base (owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellProperties" /> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public TableCellProperties()
        {
        }

        /// <summary>
        /// Initializes the style properties.
        /// </summary>
        protected override void InitProperties()
        {
            // Text alignment and padding use specialised properties that inherit from the parent
            // table; the rest are plain style properties.
            this.textAlignmentProperty = new TableCellTextAlignmentProperty(this, TableCell.TextAlignmentProperty);
            this.verticalAlignmentProperty = new StyleProperty<RadVerticalAlignment?, TableCellProperties>(this, TableCell.VerticalAlignmentProperty);
            this.paddingProperty = new TableCellPaddingProperty(this, TableCell.PaddingProperty);
            this.backgroundProperty = new StyleProperty<Color?, TableCellProperties>(this, TableCell.BackgroundProperty);
            this.themeBackgroundProperty = new StyleProperty<ThemeColorsEnum?, TableCellProperties>(this, TableCell.ThemeBackgroundProperty);
            this.themeFillShadeProperty = new StyleProperty<string, TableCellProperties>(this, TableCell.ThemeFillShadeProperty);
            this.themeFillTintProperty = new StyleProperty<string, TableCellProperties>(this, TableCell.ThemeFillTintProperty);
            this.bordersProperty = new StyleProperty<TableCellBorders, TableCellProperties>(this, TableCell.BordersProperty);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TableCellProperties"/> class.
        /// </summary>
        /// <returns>The created instance.</returns>
        protected override DocumentElementPropertiesBase CreateInstance()
        {
            // The copy keeps the same owner element, so the specialised properties re-wire to that
            // cell.
            return new TableCellProperties(this.OwnerDocumentElement);
        }
    }
}
