using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Base for the page and web-layout presenters. Subclasses supply only the root canvas, and
    /// every layer property is resolved beneath it by automation id.
    /// </summary>
    public abstract class DocumentPresenterWrapperBase : Control
    {
        protected abstract Canvas LayersCanvas { get; }

        public DocumentPresenterWrapperBase()
        { }

        #region Properties

        /// <summary>
        /// Both lists are read from the lines layer, so they fail when that layer is missing,
        /// because LinesDocumentLayer is null then.
        /// </summary>
        public IList<TextBlock> Lines
        {
            get
            {
                return LinesDocumentLayer.Find.AllByType<TextBlock>();
            }
        }

        public IList<RadTextBlock> RadTextBlocks
        {
            get
            {
                return LinesDocumentLayer.Find.AllByType<RadTextBlock>();
            }
        }

        /// <summary>
        /// Comments are matched by element name CommentRichTextBox inside the comments layer, which
        /// must exist for this to work.
        /// </summary>
        public IList<RadRichTextBox> Comments
        {
            get
            {
                return this.CommentsLayer.Find.AllByName<RadRichTextBox>("CommentRichTextBox");
            }
        }

        public Canvas AdornerLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("AdornerLayer");
            }
        }

        public Canvas BackgroundsLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("BackgroundsLayer");
            }
        }

        /// <summary>
        /// Several automation ids omit the Layer suffix, for example BordersDecoration, so the
        /// property name cannot be used to form the id.
        /// </summary>
        public Canvas BordersDecorationLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("BordersDecoration");
            }
        }

        public Canvas CommentsLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("CommentsLayer");
            }
        }

        public Canvas DocumentListDecorationLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("DocumentListDecoration");
            }
        }

        public Canvas FloatingBlockAnchorDecorationLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("FloatingBlockAnchorDecoration");
            }
        }

        public Canvas FloatingBlocksBackLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("FloatingBlocksBackLayer");
            }
        }

        public Canvas FloatingBlocksFrontLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("FloatingBlocksFrontLayer");
            }
        }

        public Canvas ForegroundLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("ForegroundLayer");
            }
        }

        public Canvas FormattingSymbolsLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("FormattingSymbolsLayer");
            }
        }

        public Canvas HighlightDecorationLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("HighlightDecoration");
            }
        }

        public Canvas HyperlinksLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("HyperlinksLayer");
            }
        }

        public Canvas ImagesLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("ImagesLayer");
            }
        }

        public Canvas LinesDocumentLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("LinesDocumentLayer");
            }
        }

        public Canvas PagesLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("PagesLayer");
            }
        }

        public Canvas ProofingErrorsDecorationLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("ProofingErrorsDecoration");
            }
        }

        public Canvas SelectionLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("SelectionLayer");
            }
        }

        public Canvas StrikethroughDecorationLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("StrikethroughDecoration");
            }
        }

        public Canvas TableCellBordersResizeLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("TableCellBordersResizeLayer");
            }
        }

        public Canvas UIContainerLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("UIContainerLayer");
            }
        }

        public Canvas UnderlineDecorationLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("UnderlineDecoration");
            }
        }
        #endregion

        /// <summary>
        /// Looks only at direct children of LayersCanvas, not at deeper descendants. It returns the
        /// first match, or null when nothing matches, so callers must check for null.
        /// </summary>
        protected Canvas GetLayerCanvasByAutomationId(string automationId)
        {
            var match = LayersCanvas.Children.FirstOrDefault((layer) => layer.AutomationId == automationId);
            return match == null ? null : match.CastAs<Canvas>();
        }
    }
}
