namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// It is not supported to be used oustide Telerik.Windows.Documents.Layout.
    /// </summary>
    internal class LayoutSpecialSymbols
    {
        internal const string Space = " ";
        /// <summary>
        /// The space variants are kept apart because each one has its own width in layout.
        /// </summary>
        internal const string EnSpace = "\u2002";
        internal const string EmSpace = "\u2003";
        internal const string FourPerEmSpace = "\u2005";
        internal const string IdeographicSpace = "\u3000";

        /// <summary>
        /// This holds one zero-width character, so it is one char long.
        /// </summary>
        internal const string ZeroWidthSpace = "\u200b";

        internal const string Lozenge = "◊";
        internal const string NotSign = "¬";
        internal const string HorizontalTabulation = "\t";
        internal const string PilcrowSign = "¶";
        internal const string RightwardsArrow = "→";
        internal const string CurrencySign = "¤";

        /// <summary>
        /// The tokenizer reads index 0 and index 1 of this string to spot a CR LF pair across two
        /// chars.
        /// </summary>
        internal const string NewLine = "\r\n";
        internal const string VerticalTabulation = "\u000b";
    }
}
