/*
 * Names the scroll bars, view presenter, comment box and text block of a document view, then the
 * automation IDs of its canvases, layers and text decorations. Unlike the other name classes this
 * one has no access modifier, so it is internal and only code in the same assembly can reference
 * it. Each of the first five values equals its constant's name without the Name suffix.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    static class DocumentsElementNames
    {
        public const string HorizontalScrollBarName = "HorizontalScrollBar";
        public const string VerticalScrollBarName = "VerticalScrollBar";
        public const string ViewPresenterName = "ViewPresenter";
        public const string CommentRichTextBoxName = "CommentRichTextBox";
        public const string RadTextBlockName = "RadTextBlock";
        /// <summary>
        /// From here on the values are automation IDs rather than element names; each equals its
        /// constant's name without the AutomationId suffix.
        /// </summary>
        public const string PageCanvasAutomationId = "PageCanvas";
        public const string EditorCanvasAutomationId = "EditorCanvas";
        public const string PagesLayerAutomationId = "PagesLayer";
        public const string HeaderFooterLayerAutomationId = "HeaderFooterLayer";
        public const string BackgroundsLayerAutomationId = "BackgroundsLayer";
        /// <summary>
        /// Floating blocks have this back layer and a separate front layer,
        /// FloatingBlocksFrontLayer, further down.
        /// </summary>
        public const string FloatingBlocksBackLayerAutomationId = "FloatingBlocksBackLayer";
        public const string HighlightDecorationAutomationId = "HighlightDecoration";
        public const string StrikethroughDecorationAutomationId = "StrikethroughDecoration";
        public const string ProofingErrorsDecorationAutomationId = "ProofingErrorsDecoration";
        public const string UnderlineDecorationAutomationId = "UnderlineDecoration";
        public const string DocumentListDecorationAutomationId = "DocumentListDecoration";
        public const string BordersDecorationAutomationId = "BordersDecoration";
        public const string FloatingBlockAnchorDecorationAutomationId = "FloatingBlockAnchorDecoration";
        public const string FormattingSymbolsLayerAutomationId = "FormattingSymbolsLayer";
        public const string LinesDocumentLayerAutomationId = "LinesDocumentLayer";
        public const string HyperlinksLayerAutomationId = "HyperlinksLayer";
        public const string ImagesLayerAutomationId = "ImagesLayer";
        public const string UIContainerLayerAutomationId = "UIContainerLayer";
        public const string FloatingBlocksFrontLayerAutomationId = "FloatingBlocksFrontLayer";
        public const string TableCellBordersResizeLayerAutomationId = "TableCellBordersResizeLayer";
        public const string CommentsLayerAutomationId = "CommentsLayer";
        public const string AdornerLayerAutomationId = "AdornerLayer";
        public const string ForegroundLayerAutomationId = "ForegroundLayer";
        public const string SelectionLayerAutomationId = "SelectionLayer";
        public const string HeaderFooterOverlayLayerAutomationId = "HeaderFooterOverlayLayer";
    }
}
