using System;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Themes;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Aggregates properties for a <see cref="Paragraph" />: its style properties, its tab stops
    /// and the properties of its paragraph mark.
    /// </summary>
    public class ParagraphProperties : DocumentElementPropertiesBase
    {
        internal StyleProperty<FlowDirection?, ParagraphProperties> flowDirectionProperty;

        internal StyleProperty<RadTextAlignment?, ParagraphProperties> textAlignmentProperty;

        internal StyleProperty<double?, ParagraphProperties> spacingBeforeProperty;

        internal StyleProperty<bool?, ParagraphProperties> automaticSpacingBeforeProperty;

        internal StyleProperty<double?, ParagraphProperties> spacingAfterProperty;

        internal StyleProperty<bool?, ParagraphProperties> automaticSpacingAfterProperty;

        internal StyleProperty<double?, ParagraphProperties> leftIndentProperty;

        internal StyleProperty<double?, ParagraphProperties> rightIndentProperty;

        internal StyleProperty<double?, ParagraphProperties> firstLineIndentProperty;

        internal StyleProperty<int?, ParagraphProperties> listLevelProperty;

        internal StyleProperty<int?, ParagraphProperties> listIdProperty;

        internal StyleProperty<int?, ParagraphProperties> outlineLevelProperty;

        internal StyleProperty<bool?, ParagraphProperties> keepLinesProperty;

        internal StyleProperty<double?, ParagraphProperties> lineSpacingProperty;

        internal StyleProperty<LineSpacingType?, ParagraphProperties> lineSpacingTypeProperty;

        internal StyleProperty<Color?, ParagraphProperties> backgroundProperty;

        internal StyleProperty<ThemeColorsEnum?, ParagraphProperties> themeBackgroundProperty;

        internal StyleProperty<string, ParagraphProperties> themeFillShadeProperty;

        internal StyleProperty<string, ParagraphProperties> themeFillTintProperty;

        internal StyleProperty<bool?, ParagraphProperties> isLineBreakingRuleEnabledProperty;

        private TabStopCollection tabStops;

        private SpanProperties paragraphSymbolProperties;

        /// <summary>
        /// Occurs when the tab stops change or are replaced.
        /// </summary>
        public event EventHandler TabStopsChanged;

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

        [XamlSerializable]
        public RadTextAlignment TextAlignment
        {
            get
            {
                return this.textAlignmentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.textAlignmentProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public double SpacingBefore
        {
            get
            {
                return this.spacingBeforeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.spacingBeforeProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public bool AutomaticSpacingBefore
        {
            get
            {
                return this.automaticSpacingBeforeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.automaticSpacingBeforeProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public double SpacingAfter
        {
            get
            {
                return this.spacingAfterProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.spacingAfterProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public bool AutomaticSpacingAfter
        {
            get
            {
                return this.automaticSpacingAfterProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.automaticSpacingAfterProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public double LeftIndent
        {
            get
            {
                return this.leftIndentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.leftIndentProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public double RightIndent
        {
            get
            {
                return this.rightIndentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.rightIndentProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public double FirstLineIndent
        {
            get
            {
                return this.firstLineIndentProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.firstLineIndentProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public int ListLevel
        {
            get
            {
                return this.listLevelProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.listLevelProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public int ListId
        {
            get
            {
                return this.listIdProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.listIdProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public int OutlineLevel
        {
            get
            {
                return this.outlineLevelProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.outlineLevelProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public bool KeepLines
        {
            get
            {
                return this.keepLinesProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.keepLinesProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public double LineSpacing
        {
            get
            {
                return this.lineSpacingProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.lineSpacingProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public LineSpacingType LineSpacingType
        {
            get
            {
                return this.lineSpacingTypeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.lineSpacingTypeProperty.SetValue(value);
            }
        }

        [XamlSerializable]
        public Color Background
        {
            get
            {
                return this.backgroundProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.backgroundProperty.SetValue(value);
            }
        }

        [XamlSerializable]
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

        [XamlSerializable]
        public bool IsLineBreakingRuleEnabled
        {
            get
            {
                return this.isLineBreakingRuleEnabledProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.isLineBreakingRuleEnabledProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the tab stops. Setting them replaces the collection; both raise
        /// <see cref="TabStopsChanged"/>.
        /// </summary>
        public TabStopCollection TabStops
        {
            get
            {
                return this.tabStops;
            }

            set
            {
                if (this.tabStops != null)
                {
                    this.tabStops.Changed -= this.TabStops_Changed;
                }

                this.tabStops = value ?? new TabStopCollection();
                this.tabStops.SetOwner(this);
                this.tabStops.Changed += this.TabStops_Changed;
                this.OnTabStopsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the properties of the paragraph mark.
        /// </summary>
        public SpanProperties ParagraphSymbolProperties
        {
            get
            {
                return this.paragraphSymbolProperties;
            }

            set
            {
                this.paragraphSymbolProperties = value;
            }
        }

        /// <summary>
        /// Gets or sets the font size of the paragraph mark.
        /// </summary>
        public double FontSize
        {
            get
            {
                return this.paragraphSymbolProperties.FontSize;
            }

            set
            {
                this.paragraphSymbolProperties.FontSize = value;
            }
        }

        public ParagraphProperties(StyleDefinition owner)
            : base(owner)
        {
            this.paragraphSymbolProperties = new SpanProperties(owner);
        }

        public ParagraphProperties(DocumentElement owner)
            : base(owner)
        {
            this.paragraphSymbolProperties = new SpanProperties(owner);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public ParagraphProperties()
        {
            this.paragraphSymbolProperties = new SpanProperties();
        }

        /// <summary>
        /// Copies the local values and the style name of <paramref name="fromProperties"/> onto
        /// the paragraph mark.
        /// </summary>
        internal void CopyParagraphSymbolProperties(SpanProperties fromProperties)
        {
            if (fromProperties == null)
            {
                return;
            }

            this.paragraphSymbolProperties.ClearProperties();
            this.paragraphSymbolProperties.CopyPropertiesFrom(fromProperties);
            if (this.paragraphSymbolProperties.OwnerDocumentElement != null)
            {
                this.paragraphSymbolProperties.StyleName = fromProperties.StyleName;
            }
        }

        /// <summary>
        /// Copies the local values and the tab stops.
        /// </summary>
        public override void CopyPropertiesFrom(DocumentElementPropertiesBase fromProperties)
        {
            base.CopyPropertiesFrom(fromProperties);
            ParagraphProperties fromParagraphProperties = fromProperties as ParagraphProperties;
            if (fromParagraphProperties != null && fromParagraphProperties.GetType() == this.GetType())
            {
                this.TabStops = new TabStopCollection(fromParagraphProperties.TabStops);
            }
        }

        protected override void ValidateStyleType(StyleDefinition value)
        {
            // Only paragraph styles may be applied to paragraph properties; null clears the style.
            if (value != null && value.Type != StyleType.Paragraph)
            {
                throw new InvalidOperationException("Unsupported Style type for Paragraph: " + value.Type);
            }
        }

        protected override void InitProperties()
        {
            this.flowDirectionProperty = new StyleProperty<FlowDirection?, ParagraphProperties>(this, Paragraph.FlowDirectionProperty);
            this.textAlignmentProperty = new StyleProperty<RadTextAlignment?, ParagraphProperties>(this, Paragraph.TextAlignmentProperty);
            this.spacingBeforeProperty = new StyleProperty<double?, ParagraphProperties>(this, Paragraph.SpacingBeforeProperty);
            this.automaticSpacingBeforeProperty = new StyleProperty<bool?, ParagraphProperties>(this, Paragraph.AutomaticSpacingBeforeProperty);
            this.spacingAfterProperty = new StyleProperty<double?, ParagraphProperties>(this, Paragraph.SpacingAfterProperty);
            this.automaticSpacingAfterProperty = new StyleProperty<bool?, ParagraphProperties>(this, Paragraph.AutomaticSpacingAfterProperty);
            this.leftIndentProperty = new StyleProperty<double?, ParagraphProperties>(this, Paragraph.LeftIndentProperty);
            this.rightIndentProperty = new StyleProperty<double?, ParagraphProperties>(this, Paragraph.RightIndentProperty);
            this.firstLineIndentProperty = new StyleProperty<double?, ParagraphProperties>(this, Paragraph.FirstLineIndentProperty);
            this.listLevelProperty = new StyleProperty<int?, ParagraphProperties>(this, Paragraph.ListLevelProperty);
            this.listIdProperty = new StyleProperty<int?, ParagraphProperties>(this, Paragraph.ListIdProperty);
            this.outlineLevelProperty = new StyleProperty<int?, ParagraphProperties>(this, Paragraph.OutlineLevelProperty);
            this.keepLinesProperty = new StyleProperty<bool?, ParagraphProperties>(this, Paragraph.KeepLinesProperty);
            this.lineSpacingProperty = new StyleProperty<double?, ParagraphProperties>(this, Paragraph.LineSpacingProperty);
            this.lineSpacingTypeProperty = new StyleProperty<LineSpacingType?, ParagraphProperties>(this, Paragraph.LineSpacingTypeProperty);
            this.backgroundProperty = new StyleProperty<Color?, ParagraphProperties>(this, Paragraph.BackgroundProperty);
            this.themeBackgroundProperty = new StyleProperty<ThemeColorsEnum?, ParagraphProperties>(this, Paragraph.ThemeBackgroundProperty);
            this.themeFillShadeProperty = new StyleProperty<string, ParagraphProperties>(this, Paragraph.ThemeFillShadeProperty);
            this.themeFillTintProperty = new StyleProperty<string, ParagraphProperties>(this, Paragraph.ThemeFillTintProperty);
            this.isLineBreakingRuleEnabledProperty = new StyleProperty<bool?, ParagraphProperties>(this, Paragraph.IsLineBreakingRuleEnabledProperty);
            this.TabStops = new TabStopCollection();
        }

        protected override DocumentElementPropertiesBase CreateInstance()
        {
            return this.OwnerDocumentElement != null ? new ParagraphProperties(this.OwnerDocumentElement) : new ParagraphProperties();
        }

        private void TabStops_Changed(object sender, EventArgs e)
        {
            this.OnTabStopsChanged();
        }

        private void OnTabStopsChanged()
        {
            if (this.TabStopsChanged != null)
            {
                this.TabStopsChanged(this, EventArgs.Empty);
            }
        }
    }
}
