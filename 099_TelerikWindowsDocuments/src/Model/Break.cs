using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A line, page or column break: a span whose text is the break's character (a line break by default, as HTML's
    /// br gives it), laid out as the break's formatting symbol.
    /// </summary>
    public class Break : Span
    {
        public Break()
            : this(BreakType.LineBreak)
        {
        }

        public Break(BreakType breakType)
            : base(GetText(breakType))
        {
            this.BreakType = breakType;
        }

        public BreakType BreakType { get; private set; }

        internal override bool IsBreak
        {
            get
            {
                return true;
            }
        }

        public static FormattingSymbols GetFormattingSymbolForBreakType(BreakType breakType)
        {
            switch (breakType)
            {
                case BreakType.PageBreak:
                    return FormattingSymbols.PageBreak;
                case BreakType.ColumnBreak:
                    return FormattingSymbols.ColumnBreak;
                default:
                    return FormattingSymbols.LineBreak;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new Break(this.BreakType);
        }

        private static string GetText(BreakType breakType)
        {
            switch (breakType)
            {
                case BreakType.PageBreak:
                    return "\f";
                case BreakType.ColumnBreak:
                    return "\u000e";
                default:
                    return LayoutSpecialSymbols.VerticalTabulation;
            }
        }
    }
}
