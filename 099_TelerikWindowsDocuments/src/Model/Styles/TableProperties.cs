namespace Telerik.Windows.Documents.Model.Styles
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model.Themes;

    /// <summary>
    /// Represents the properties applied to a specific <see cref="Table"/> (value that are provided by a style).
    /// </summary>
    /// <seealso cref="Telerik.Windows.Documents.Model.Styles.DocumentElementPropertiesBase" />
    public class TableProperties : DocumentElementPropertiesBase
    {
        internal StyleProperty<TableWidthUnit, TableProperties> preferredWidthProperty;

        /// <summary>
        /// The flow direction of a <see cref="Table"/>. This is a style property.
        /// </summary>
        internal StyleProperty<FlowDirection?, TableProperties> flowDirectionProperty;

        /// <summary>
        /// The layout mode of a <see cref="Table"/>. This is a style property.
        /// </summary>
        internal StyleProperty<TableLayoutMode?, TableProperties> layoutModeProperty;

        /// <summary>
        /// The borders of a <see cref="Table"/>. This is a style property.
        /// </summary>
        internal StyleProperty<TableBorders, TableProperties> bordersProperty;

        /// <summary>
        /// The default cell padding of a <see cref="Table"/>. This is a style property.
        /// </summary>
        internal StyleProperty<Padding?, TableProperties> cellPaddingProperty;

        /// <summary>
        /// The default cell spacing of a <see cref="Table"/>. This is a style property.
        /// </summary>
        internal StyleProperty<double?, TableProperties> cellSpacingProperty;

        /// <summary>
        /// The background of a table cell. This is a style property.
        /// </summary>
        internal StyleProperty<Color?, TableProperties> backgroundProperty;

        /// <summary>
        /// The table cell theme background. This is a style property.
        /// </summary>
        internal StyleProperty<ThemeColorsEnum?, TableProperties> themeBackgroundProperty;

        /// <summary>
        /// Gets the Fill Shade of the <see cref="TableCell"/>. This property is only for roundtrip support of the original Fill Shade applied only. Its values are not correct - please refer to the Mode property for the correct values.
        /// </summary>
        /// <value>The Fill Shade of the <see cref="TableCell"/>.</value>
        internal StyleProperty<string, TableProperties> themeFillShadeProperty;

        /// <summary>
        /// Gets the Fill Tint of the <see cref="TableCell"/>. This property is only for roundtrip support of the original Fill Tint applied only. Its values are not correct - please refer to the Mode property for the correct values.
        /// </summary>
        /// <value>The Fill Tint of the <see cref="TableCell"/>.</value>
        internal StyleProperty<string, TableProperties> themeFillTintProperty;

        /// <summary>
        /// The indentation of table cells. This is a style property.
        /// </summary>
        internal StyleProperty<double?, TableProperties> tableIndentProperty;

        /// <summary>
        /// The horizontal alignment a <see cref="Table"/>. This is a style property.
        /// </summary>
        internal StyleProperty<RadHorizontalAlignment?, TableProperties> horizontalAlignmentProperty;

        /// <summary>
        /// The band size for banded table styles. This is a style property.
        /// </summary>
        internal StyleProperty<int?, TableProperties> rowBandSizeProperty;

        /// <summary>
        /// The band size for banded table styles. This is a style property.
        /// </summary>
        internal StyleProperty<int?, TableProperties> columnBandSizeProperty;

        /// <summary>
        /// The DOCX TableLook options. This is a style property.
        /// </summary>
        internal StyleProperty<TableLook, TableProperties> tableLookProperty;

        /// <summary>
        /// Cached types used to classify which container a changed property belongs to when
        /// propagating style changes.
        /// </summary>
        private static readonly Type spanPropertiesType = typeof(SpanProperties);
        private static readonly Type paragraphPropertiesType = typeof(ParagraphProperties);
        private static readonly Type tableCellPropertiesType = typeof(TableCellProperties);

        /// <summary>
        /// Gets a value indicating the preferred width of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public TableWidthUnit PreferredWidth
        {
            get
            {
                return this.preferredWidthProperty.GetValueOrDefault();
            }

            set
            {
                this.preferredWidthProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the flow direction of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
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
        /// Gets a value indicating the layout mode of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public TableLayoutMode LayoutMode
        {
            get
            {
                return this.layoutModeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.layoutModeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the borders of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public TableBorders Borders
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
        /// Gets a value indicating the padding of a <see cref="Table"/>.
        /// This is a style property.
        /// </summary>
        /// <value>The <see cref="Table"/> padding value.</value>
        [XamlSerializable]
        public Padding CellPadding
        {
            get
            {
                // .Value throws if no padding resolves; a default value is expected to exist for
                // this property.
                return this.cellPaddingProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.cellPaddingProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the cell spacing of a <see cref="Table"/>.
        /// This is a style property.
        /// </summary>
        /// <value>The cell spacing of the <see cref="Table"/>.</value>
        [XamlSerializable]
        public double CellSpacing
        {
            get
            {
                return this.cellSpacingProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.cellSpacingProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the background color of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public Color Background
        {
            get
            {
                return this.backgroundProperty.GetValueOrDefault().Value;
            }

            set
            {
                // The old color is compared so the theme background is cleared only on an actual
                // change; unlike the cell, shade and tint are left as they are.
                Color temp = this.Background;
                this.backgroundProperty.SetValue(value);

                if (temp != value)
                {
                    if (this.ThemeBackground != ThemeColorsEnum.none)
                    {
                        this.ThemeBackground = ThemeColorsEnum.none;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Theme background of a <see cref="Table"/>.
        /// </summary>
        /// <value>The theme background of the <see cref="Table"/>.</value>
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
        /// Gets or sets the Fill Shade of the <see cref="Table"/>. This property is only for roundtrip support of the original Fill Shade applied only. Its values are not correct - please refer to the Mode property for the correct values.
        /// </summary>
        /// <value>The Fill Shade of the <see cref="Table"/>.</value>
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
        /// Gets the Fill Tint of the <see cref="Table"/>. This property is only for roundtrip support of the original Fill Tint applied only. Its values are not correct - please refer to the Mode property for the correct values.
        /// </summary>
        /// <value>The Fill Tint of the <see cref="Table"/>.</value>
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
        /// Gets a value indicating the table indent of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public double TableIndent
        {
            get
            {
                return this.tableIndentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.tableIndentProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the horizontal alignment of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public RadHorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignmentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.horizontalAlignmentProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the row band size of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public int RowBandSize
        {
            get
            {
                return this.rowBandSizeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.rowBandSizeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the column band size of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlSerializable]
        public int ColumnBandSize
        {
            get
            {
                return this.columnBandSizeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.columnBandSizeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the table look of a <see cref="Table" />.
        /// This is a style property.
        /// </summary>
        [XamlCompositePropertySerializable]
        public TableLook TableLook
        {
            get
            {
                return this.tableLookProperty.GetValueOrDefault();
            }

            set
            {
                this.tableLookProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableProperties"/> class.
        /// </summary>
        /// <param name="owner">The owner of the properties class.</param>
        public TableProperties(StyleDefinition owner)
            : base (owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableProperties"/> class.
        /// </summary>
        /// <param name="owner">The owner of the properties class.</param>
        public TableProperties(DocumentElement owner)
            : base (owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableProperties" /> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public TableProperties()
        {
        }

        /// <summary>
        /// Initializes the style properties.
        /// </summary>
        protected override void InitProperties()
        {
            this.cellPaddingProperty = new StyleProperty<Padding?, TableProperties>(this, Table.CellPaddingProperty);
            this.cellSpacingProperty = new StyleProperty<double?, TableProperties>(this, Table.CellSpacingProperty);
            this.backgroundProperty = new StyleProperty<Color?, TableProperties>(this, Table.BackgroundProperty);
            this.themeBackgroundProperty = new StyleProperty<ThemeColorsEnum?, TableProperties>(this, Table.ThemeBackgroundProperty);
            this.themeFillShadeProperty = new StyleProperty<string, TableProperties>(this, Table.ThemeFillShadeProperty);
            this.themeFillTintProperty = new StyleProperty<string, TableProperties>(this, Table.ThemeFillTintProperty);
            this.bordersProperty = new StyleProperty<TableBorders, TableProperties>(this, Table.BordersProperty);
            this.layoutModeProperty = new StyleProperty<TableLayoutMode?, TableProperties>(this, Table.LayoutModeProperty);
            this.flowDirectionProperty = new StyleProperty<FlowDirection?, TableProperties>(this, Table.FlowDirectionProperty);
            this.tableIndentProperty = new StyleProperty<double?, TableProperties>(this, Table.TableIndentProperty);
            this.horizontalAlignmentProperty = new StyleProperty<RadHorizontalAlignment?, TableProperties>(this, Table.HorizontalAlignmentProperty);
            this.preferredWidthProperty = new StyleProperty<TableWidthUnit, TableProperties>(this, Table.PreferredWidthProperty);
            this.rowBandSizeProperty = new StyleProperty<int?, TableProperties>(this, Table.RowBandSizeProperty);
            this.columnBandSizeProperty = new StyleProperty<int?, TableProperties>(this, Table.ColumnBandSizeProperty);
            this.tableLookProperty = new StyleProperty<TableLook, TableProperties>(this, Table.TableLookProperty);
        }

        /// <summary>
        /// Validates the style property value based on some custom logic defined in the derived classes.
        /// </summary>
        /// <param name="value">The value to check.</param>
        protected override void ValidateStyleType(StyleDefinition value)
        {
            // A null style is allowed and means no style; any non-table style type is rejected.
            if (value != null && value.Type != StyleType.Table)
            {
                throw new InvalidOperationException ("Unsupported Style type for Table: " + value.Type);
            }
        }

        /// <summary>
        /// Handles the notification when a style property has changed.
        /// This method updates the <see cref="SpanProperties"/>/<see cref="ParagraphProperties"/>
        /// and <see cref="TableCellProperties"/> in the child elements based on the style property changed.
        /// </summary>
        /// <param name="args"> The arguments that hold the information about the style property change: the old value and the style property definition.</param>
        protected override void OnStylePropertyChangedOverride(StylePropertyChangeEventArgs args)
        {
            // Original properties have no live table to propagate changes to, so nothing is pushed
            // to cells.
            if (this.IsOriginalProperties)
            {
                return;
            }

            bool isSpanOrParagraphProperty = spanPropertiesType.IsAssignableFrom(args.PropertyDefinition.PropertyContainerType) || paragraphPropertiesType.IsAssignableFrom(args.PropertyDefinition.PropertyContainerType);
            bool isTableCellProperty = tableCellPropertiesType.IsAssignableFrom(args.PropertyDefinition.PropertyContainerType);

            // Assumes the owner is a Table whenever this is not original properties.
            Table table = (Table)this.OwnerDocumentElement;
            foreach (var row in table.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    // A conditional change (for example a first-row style) reaches only cells
                    // whose formatting mask matches that condition.
                    bool shouldUpdateStyleProperty = ConditionalFormatingHelper.ShouldUpdateStyleProperty(cell.ConditionalFormatingMask, args.ConditionalTableStyleType);

                    // Cell properties are updated for unconditional changes, or for conditional
                    // ones only when the cell matches.
                    if (args.ConditionalTableStyleType == null && isTableCellProperty || args.ConditionalTableStyleType != null && shouldUpdateStyleProperty && isTableCellProperty)
                    {
                        cell.Properties.ParentStylePropertyChangedCallback(args.PropertyDefinition, args.OldValue);
                    }

                    // Falls through to the paragraphs only for span or paragraph properties, and
                    // for conditional changes only when the cell matches; all other cases skip to
                    // the next cell.
                    if (args.ConditionalTableStyleType != null || !isSpanOrParagraphProperty)
                    {
                        if (args.ConditionalTableStyleType == null || !shouldUpdateStyleProperty || !isSpanOrParagraphProperty)
                        {
                            continue;
                        }
                    }

                    foreach (Block blockInCell in cell.Blocks)
                    {
                        if (blockInCell is Paragraph)
                        {
                            // replicate the unusual behavior of TextAlignment not being affected by theming and from Word (the text alignment is specified in the cell level)
                            if (args.PropertyDefinition == Paragraph.TextAlignmentProperty)
                            {
                                // The cell's TextAlignment is notified too, since
                                // TableCellTextAlignmentProperty derives its value from this
                                // paragraph property.
                                cell.Properties.ParentStylePropertyChangedCallback(TableCell.TextAlignmentProperty, args.OldValue);
                            }

                            blockInCell.Properties.ParentStylePropertyChangedCallback(args.PropertyDefinition, args.OldValue);
                            // Only paragraphs directly in the cell are updated; nested tables and
                            // other block types are not visited here.
                            blockInCell.OnStylePropertyChanged(args);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TableProperties"/> class.
        /// </summary>
        /// <returns>The created instance.</returns>
        protected override DocumentElementPropertiesBase CreateInstance()
        {
            return new TableProperties(this.OwnerDocumentElement);
        }
    }
}
