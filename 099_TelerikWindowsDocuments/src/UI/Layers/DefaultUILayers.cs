namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Defines most used UILayer names.
    /// </summary>
    public static class DefaultUILayers
    {
        /// <summary>
        /// Represents the name of the <see cref="PagesUILayer"/>.
        /// </summary>
        public static readonly string PagesLayer = "PagesLayer";

        /// <summary>
        /// Represents the name of the <see cref="HeaderFooterLayer"/>.
        /// </summary>
        public static readonly string HeaderFooterLayer = "HeaderFooterLayer";

        /// <summary>
        /// Represents the name of the <see cref="BackgroundsLayer"/>.
        /// </summary>
        public static readonly string BackgroundsLayer = "BackgroundsLayer";

        /// <summary>
        /// Represents the name of the <see cref="FloatingBlocksUILayer"/> for floating blocks below the text.
        /// </summary>
        public static readonly string FloatingBlocksBackLayer = "FloatingBlocksBackLayer";

        /// <summary>
        /// Represents the name of the <see cref="WatermarkLayer"/>.
        /// </summary>
        public static readonly string WatermarkLayer = "WatermarkLayer";

        /// <summary>
        /// Represents the name of the <see cref="TableRevisionRangesDecoration"/>.
        /// </summary>
        public static readonly string TableRevisionRangesDecoration = "TableRevisionRangesDecoration";

        /// <summary>
        /// Represents the name of the <see cref="RevisionChangedLinesDecoration"/>.
        /// </summary>
        public static readonly string RevisionChangedLinesDecoration = "RevisionChangedLinesDecoration";

        /// <summary>
        /// Represents the name of the <see cref="HighlightDecoration"/>.
        /// </summary>
        public static readonly string HighlightDecoration = "HighlightDecoration";

        /// <summary>
        /// Represents the name of the <see cref="HighlightFieldsDecoration"/>.
        /// </summary>
        public static readonly string HighlightFieldsDecoration = "HighlightFieldsDecoration";

        /// <summary>
        /// Represents the name of the <see cref="StrikethroughDecorationLayer"/>.
        /// </summary>
        public static readonly string StrikethroughDecoration = "StrikethroughDecoration";

        /// <summary>
        /// Represents the name of the <see cref="ProofingErrorsDecorationLayer"/>.
        /// </summary>
        public static readonly string ProofingErrorsDecoration = "ProofingErrorsDecoration";

        /// <summary>
        /// Represents the name of the <see cref="UnderlineDecorationLayer"/>.
        /// </summary>
        public static readonly string UnderlineDecoration = "UnderlineDecoration";

        /// <summary>
        /// Represents the name of the <see cref="DocumentListDecoration"/>.
        /// </summary>
        public static readonly string DocumentListDecoration = "DocumentListDecoration";

        /// <summary>
        /// Represents the name of the <see cref="BordersDecorationLayer"/>.
        /// </summary>
        public static readonly string BordersDecoration = "BordersDecoration";

        /// <summary>
        /// Represents the name of the <see cref="FloatingBlockAnchorDecoration"/>.
        /// </summary>
        public static readonly string FloatingBlockAnchorDecoration = "FloatingBlockAnchorDecoration";

        /// <summary>
        /// Represents the name of the <see cref="FormattingSymbolsLayer"/>.
        /// </summary>
        public static readonly string FormattingSymbolsLayer = "FormattingSymbolsLayer";

        /// <summary>
        /// Represents the name of the <see cref="TabLeaderUILayer"/>.
        /// </summary>
        public static readonly string TabLeaderUILayer = "TabLeaderUILayer";

        /// <summary>
        /// Represents the name of the <see cref="LinesDocumentLayer"/>.
        /// </summary>
        public static readonly string LinesDocumentLayer = "LinesDocumentLayer";

        /// <summary>
        /// Represents the name of the <see cref="HyperlinksLayer"/>.
        /// </summary>
        public static readonly string HyperlinksLayer = "HyperlinksLayer";

        /// <summary>
        /// Represents the name of the <see cref="ImagesLayer"/>.
        /// </summary>
        public static readonly string ImagesLayer = "ImagesLayer";

        /// <summary>
        /// Represents the name of the <see cref="UIContainerLayer"/>.
        /// </summary>
        public static readonly string UIContainerLayer = "UIContainerLayer";

        /// <summary>
        /// Represents the name of the <see cref="SectionColumnsSeparatorLayer"/>.
        /// </summary>
        public static readonly string SectionColumnsSeparatorLayer = "SectionColumnsSeparatorLayer";

        /// <summary>
        /// Represents the name of the <see cref="NotesSeparatorLayer"/>.
        /// </summary>
        public static readonly string NotesSeparatorLayer = "NotesSeparatorLayer";

        /// <summary>
        /// Represents the name of the <see cref="FootnotesLayer"/>.
        /// </summary>
        public static readonly string FootnotesLayer = "FootnotesLayer";

        /// <summary>
        /// Represents the name of the <see cref="EndnotesLayer"/>.
        /// </summary>
        public static readonly string EndnotesLayer = "EndnotesLayer";

        /// <summary>
        /// Represents the name of the <see cref="FloatingBlocksUILayer"/> for floating blocks above the text.
        /// </summary>
        public static readonly string FloatingBlocksFrontLayer = "FloatingBlocksFrontLayer";

        /// <summary>
        /// Represents the name of the <see cref="TableColumnBordersResizeLayer"/>.
        /// </summary>
        public static readonly string TableColumnBordersResizeLayer = "TableColumnBordersResizeLayer";

        /// <summary>
        /// Represents the name of the <see cref="TableRowBordersResizeLayer"/>.
        /// </summary>
        public static readonly string TableRowBordersResizeLayer = "TableRowBordersResizeLayer";

        /// <summary>
        /// Represents the name of the <see cref="CommentsLayer"/>.
        /// </summary>
        public static readonly string CommentsLayer = "CommentsLayer";

        /// <summary>
        /// Represents the name of the <see cref="AdornerLayer"/>.
        /// </summary>
        public static readonly string AdornerLayer = "AdornerLayer";

        /// <summary>
        /// Represents the name of the <see cref="ForegroundLayer"/>.
        /// </summary>
        public static readonly string ForegroundLayer = "ForegroundLayer";

        /// <summary>
        /// Represents the name of the <see cref="SelectionLayer"/>.
        /// </summary>
        public static readonly string SelectionLayer = "SelectionLayer";

        /// <summary>
        /// Represents the name of the <see cref="HeaderFooterOverlayLayer"/>.
        /// </summary>
        public static readonly string HeaderFooterOverlayLayer = "HeaderFooterOverlayLayer";

        /// <summary>
        /// Represents the name of the <see cref="TableMovementLayer"/>.
        /// </summary>
        public static readonly string TableMovementLayer = "TableMovementUILayer";

        /// <summary>
        /// Represents the name of the <see cref="ToolTipLayer"/>.
        /// </summary>
        public static readonly string ToolTipLayer = "ToolTipLayer";

        /// <summary>
        /// Represents the name of the <see cref="NotesTooltipLayer"/>.
        /// </summary>
        public static readonly string NotesTooltipLayer = "NotesTooltipLayer";

        /// <summary>
        /// Represents the name of the <see cref="RevisionRangesDecoration"/>.
        /// </summary>
        internal static readonly string RevisionRangesDecoration = "RevisionRangesDecoration";

        /// <summary>
        /// Represents the name of the <see cref="DebugTextDecorationLayer"/>.
        /// </summary>
        internal static readonly string DebugTextDecoration = "DebugTextDecoration";

        /// <summary>
        /// Represents the name of the <see cref="DebugFloatingBox"/>.
        /// </summary>
        internal static readonly string FloatingBoxDecoration = "FloatingBoxDecoration";

        /// <summary>
        /// Represents the name of the <see cref="TextBoundariesDecorationLayer"/>.
        /// </summary>
        internal static readonly string TextBoundariesDecoration = "TextBoundariesDecoration";

        /// <summary>
        /// Represents the name of the <see cref="DebugLineSegmentDecoration"/>.
        /// </summary>
        internal static readonly string DebugLineSegmentDecoration = "DebugLineSegmentDecoration";

        /// <summary>
        /// Represents the name of the <see cref="ParagraphBackgroundDecorationUILayer"/>.
        /// </summary>
        internal static readonly string ParagraphBackgroundLayer = "ParagraphBackgroundLayer";

        /// <summary>
        /// Represents the name of the <see cref="TableRowBorderLayer"/>.
        /// </summary>
        internal static readonly string TableRowBorderLayer = "TableRowBorderLayer";

        /// <summary>
        /// Represents the name of the <see cref="TableCellBorderDecorationLayer"/>.
        /// </summary>
        internal static readonly string TableCellBorderDecoration = "TableCellBorderDecoration";

        /// <summary>
        /// Represents the name of the <see cref="TableCellBordersResizeLayer"/>.
        /// </summary>
        [System.Obsolete("Use TableRowBordersResizeLayer and TableColumnBordersResizeLayer instead.")]
        public static readonly string TableCellBordersResizeLayer = "TableCellBordersResizeLayer";

        /// <summary>
        /// Represents the name of the <see cref="TableBorderDecorationLayer"/>.
        /// </summary>
        internal static readonly string TableBorderDecoration = "TableBorderDecoration";

        /// <summary>
        /// Represents the name of the <see cref="ParagraphBorderDecoration"/>.
        /// </summary>
        internal static readonly string ParagraphBorderDecoration = "ParagraphBorderDecoration";

        /// <summary>
        /// Represents the name of the <see cref="BookmarksDecorationLayer"/>.
        /// </summary>
        internal static readonly string BookmarksDecoration = "BookmarksDecoration";

        /// <summary>
        /// Represents the name of the code decoration layer.
        /// </summary>
        internal static readonly string CodeDecoration = "CodeDecoration";

        /// <summary>
        /// Represents the name of the <see cref="FieldsDecorationLayer"/>.
        /// </summary>
        internal static readonly string FieldsDecoration = "FieldsDecoration";

        /// <summary>
        /// Represents the name of the <see cref="HyperlinkDecorationLayer"/>.
        /// </summary>
        internal static readonly string HyperlinkDecoration = "HyperlinkDecoration";

        /// <summary>
        /// Represents the name of the <see cref="ReadOnlyRangesDecorationLayer"/>.
        /// </summary>
        internal static readonly string ReadOnlyRangesDecoration = "ReadOnlyRangesDecoration";

        /// <summary>
        /// Represents the name of the <see cref="FormattingRevisionDecorationUILayer"/>.
        /// </summary>
        internal static readonly string FormattingRevisionDecorationUILayer = "FormattingRevisionDecorationUILayer";
    }
}
