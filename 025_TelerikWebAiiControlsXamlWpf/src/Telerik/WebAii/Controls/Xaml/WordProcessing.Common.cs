/*
 * Collects element names for the word processing control in two groups. The first five are element
 * names for the scroll bars, the view presenter, the comment box and a text block. The rest are
 * automation ids for canvases, layers and decorations. Every value repeats its member name without
 * the Name or AutomationId suffix; for example, PageCanvasAutomationId is PageCanvas. New entries
 * should follow the same pattern and go in the matching group.
 */
namespace Telerik.WebAii.Controls.Xaml
{

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Controls.Xaml;

    /// <summary>
	/// The <c>DocumentsElementNames</c> class contains default names for the WordProcessing control.
	/// </summary>
	internal static class DocumentsElementNames
	{
        // They must not be moved in the inner class 
        public const string HorizontalScrollBarName = "HorizontalScrollBar";
        public const string VerticalScrollBarName = "VerticalScrollBar";
        public const string ViewPresenterName = "ViewPresenter";
        public const string CommentRichTextBoxName = "CommentRichTextBox";
        public const string RadTextBlockName = "RadTextBlock";

        // They must not be moved in the inner class 
        public const string PageCanvasAutomationId = "PageCanvas";
        public const string EditorCanvasAutomationId = "EditorCanvas";
        public const string PagesLayerAutomationId = "PagesLayer";
        public const string HeaderFooterLayerAutomationId = "HeaderFooterLayer";
        public const string BackgroundsLayerAutomationId = "BackgroundsLayer";
        public const string FloatingBlocksBackLayerAutomationId = "FloatingBlocksBackLayer";
        /// <summary>
        /// The decoration ids, from HighlightDecoration through FloatingBlockAnchorDecoration, sit
        /// between the back floating blocks layer and the formatting symbols layer in this list.
        /// </summary>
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
        /// <summary>
        /// HeaderFooterOverlayLayer is a separate id from HeaderFooterLayer above, and the two
        /// values must stay distinct.
        /// </summary>
        public const string HeaderFooterOverlayLayerAutomationId = "HeaderFooterOverlayLayer";
	}
}
