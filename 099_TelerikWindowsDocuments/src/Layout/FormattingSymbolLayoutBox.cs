using System.Windows.Media;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The box of a formatting symbol of a span: a space, a tab, the paragraph end (Enter) or a
    /// break. It measures as its text, unless the paragraph gives it a width (a tab reaching its
    /// tab stop, a break label).
    /// </summary>
    public class FormattingSymbolLayoutBox : SpanLayoutBox
    {
        private float? explicitWidth;

        public FormattingSymbolLayoutBox(DocumentElement parentElement, DocumentStructureCollection collection, FormattingSymbols formattingSymbol)
            : base(parentElement, collection, GetText(formattingSymbol))
        {
            this.FormattingSymbol = formattingSymbol;
            this.IsSingleSymbolBox = true;
        }

        /// <summary>
        /// The text that ends a paragraph when text is inserted.
        /// </summary>
        public static readonly string ENTER = LayoutSpecialSymbols.NewLine;

        public FormattingSymbols FormattingSymbol { get; private set; }

        /// <summary>
        /// Gets or sets the tab stop a tab reached in the last measure; null for a default stop.
        /// </summary>
        public TabStop TabStop { get; set; }

        /// <summary>
        /// Gets the font size a break label is measured with, when the paragraph set one.
        /// </summary>
        internal double? ExplicitFontSize { get; private set; }

        internal FontFamily ExplicitFontFamily { get; private set; }

        public override bool IsFormattingSymbol
        {
            get
            {
                return true;
            }
        }

        public bool IsTab
        {
            get
            {
                return this.FormattingSymbol == FormattingSymbols.Tab;
            }
        }

        public bool IsSpace
        {
            get
            {
                switch (this.FormattingSymbol)
                {
                    case FormattingSymbols.Space:
                    case FormattingSymbols.EnSpace:
                    case FormattingSymbols.EmSpace:
                    case FormattingSymbols.FourPerEmSpace:
                    case FormattingSymbols.IdeographicSpace:
                    case FormattingSymbols.ZeroWidthSpace:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsLineBreak
        {
            get
            {
                return this.FormattingSymbol == FormattingSymbols.LineBreak || this.FormattingSymbol == FormattingSymbols.VerticalTab;
            }
        }

        public bool IsPageBreak
        {
            get
            {
                return this.FormattingSymbol == FormattingSymbols.PageBreak;
            }
        }

        public bool IsColumnBreak
        {
            get
            {
                return this.FormattingSymbol == FormattingSymbols.ColumnBreak;
            }
        }

        /// <summary>
        /// Gets whether the box ends its paragraph.
        /// </summary>
        public bool IsParagraphEnd
        {
            get
            {
                return this.FormattingSymbol == FormattingSymbols.Enter || this.FormattingSymbol == FormattingSymbols.ParagraphEndMark;
            }
        }

        /// <summary>
        /// Gets whether the box ends the last paragraph of a table cell.
        /// </summary>
        public bool IsEndOfCell
        {
            get
            {
                Paragraph paragraph = this.GetParagraph();
                return this.IsParagraphEnd && paragraph != null && paragraph.Parent is TableCell && paragraph.NextSibling == null;
            }
        }

        /// <summary>
        /// Gets whether the box ends the last paragraph of a section that another section follows.
        /// </summary>
        public bool IsSectionBreak
        {
            get
            {
                Paragraph paragraph = this.GetParagraph();
                Section section = paragraph != null ? paragraph.Parent as Section : null;
                return this.IsParagraphEnd && section != null && paragraph.NextSibling == null && section.NextSibling != null;
            }
        }

        /// <summary>
        /// Gets the text of the symbol: the characters it stands for, or with
        /// <paramref name="useActualText"/> false the sign that shows it when formatting symbols
        /// are shown.
        /// </summary>
        public string GetFormattingSymbolTextRepresentation(bool useActualText)
        {
            if (useActualText)
            {
                return GetText(this.FormattingSymbol);
            }

            switch (this.FormattingSymbol)
            {
                case FormattingSymbols.Tab:
                    return LayoutSpecialSymbols.RightwardsArrow;
                case FormattingSymbols.Enter:
                case FormattingSymbols.ParagraphEndMark:
                    return this.IsEndOfCell ? LayoutSpecialSymbols.CurrencySign : LayoutSpecialSymbols.PilcrowSign;
                case FormattingSymbols.LineBreak:
                case FormattingSymbols.VerticalTab:
                    return LayoutSpecialSymbols.NotSign;
                case FormattingSymbols.ZeroWidthSpace:
                    return LayoutSpecialSymbols.Lozenge;
                case FormattingSymbols.PageBreak:
                case FormattingSymbols.ColumnBreak:
                    return string.Empty;
                default:
                    return "\u00b7";
            }
        }

        /// <summary>
        /// Makes the box as wide as <paramref name="width"/> whatever its text measures.
        /// </summary>
        internal void SetExplicitDesiredWidth(float width)
        {
            this.explicitWidth = width;
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Makes the box as wide as its break label, measured in the given font.
        /// </summary>
        internal void SetExplicitDesiredSettings(float width, double fontSize, FontFamily fontFamily)
        {
            this.ExplicitFontSize = fontSize;
            this.ExplicitFontFamily = fontFamily;
            this.SetExplicitDesiredWidth(width);
        }

        internal void ClearExplicitDesiredSettings()
        {
            this.explicitWidth = null;
            this.ExplicitFontSize = null;
            this.ExplicitFontFamily = null;
            this.InvalidateMeasure();
        }

        internal override bool IsEndOfLineFormattingSymbol()
        {
            return this.IsParagraphEnd || this.IsLineBreak || this.IsPageBreak || this.IsColumnBreak;
        }

        public override LayoutElement CreateLayoutElement()
        {
            return new FormattingSymbolLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, this.FormattingSymbol);
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            SizeF size = base.MeasureOverride(availableSize);
            if (this.explicitWidth.HasValue)
            {
                size.Width = this.explicitWidth.Value;
            }

            return size;
        }

        private static string GetText(FormattingSymbols formattingSymbol)
        {
            switch (formattingSymbol)
            {
                case FormattingSymbols.Enter:
                case FormattingSymbols.ParagraphEndMark:
                    return LayoutSpecialSymbols.NewLine;
                case FormattingSymbols.Tab:
                    return LayoutSpecialSymbols.HorizontalTabulation;
                case FormattingSymbols.VerticalTab:
                case FormattingSymbols.LineBreak:
                    return LayoutSpecialSymbols.VerticalTabulation;
                case FormattingSymbols.PageBreak:
                    return "\f";
                case FormattingSymbols.ColumnBreak:
                    return "\u000e";
                case FormattingSymbols.EnSpace:
                    return LayoutSpecialSymbols.EnSpace;
                case FormattingSymbols.EmSpace:
                    return LayoutSpecialSymbols.EmSpace;
                case FormattingSymbols.FourPerEmSpace:
                    return LayoutSpecialSymbols.FourPerEmSpace;
                case FormattingSymbols.ZeroWidthSpace:
                    return LayoutSpecialSymbols.ZeroWidthSpace;
                case FormattingSymbols.IdeographicSpace:
                    return LayoutSpecialSymbols.IdeographicSpace;
                default:
                    return LayoutSpecialSymbols.Space;
            }
        }

        private Paragraph GetParagraph()
        {
            Inline inline = this.AssociatedDocumentElement as Inline;
            return inline != null ? inline.Parent as Paragraph : null;
        }
    }
}
