/*
 * Fills a layer container with its layers, first the predefined ones and then any added by a
 * subclass. The predefined layers are appended with AddLast in a fixed sequence, so the order of
 * the calls is the order in which the layers sit in the container. Each layer is created at its
 * call site and is only kept when the container reports it as supported. Subclasses add their own
 * layers by overriding BuildUILayersOverride.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Annotations;
using Telerik.Windows.Documents.UI.Layers.ParagraphDecorationLayers;
using Telerik.Windows.Documents.UI.Layers.Revisions;
using Telerik.Windows.Documents.UI.Layers.SectionDecorationLayers;
using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableMovement;
using Telerik.Windows.Documents.UI.Layers.TextDecorationLayers;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Contains methods and properties that are responsible for creating the pre-defined document layers.
    /// </summary>
    public class UILayersBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UILayersBuilder" /> class.
        /// </summary>
        public UILayersBuilder()
        {
        }

        internal void BuildUILayers(IUILayerContainer uiLayerContainer)
        {
           // The defaults go in first, so the override runs when all supported default layers are
           // already in the container.
           this.BuildDefaultUILayers(uiLayerContainer);
           this.BuildUILayersOverride(uiLayerContainer);
        }

        private void BuildDefaultUILayers(IUILayerContainer layerContainer)
        {
            // One object pool from the UI provider registry is shared by the tooltip layers and
            // the notes separator layer.
            var objectPool = layerContainer.Owner.GetUIProviderRegistry().ObjectPool;

            // Pages and the header/footer element layer come first, placing them at the front of
            // the list.
            this.AddLayerLastIfSupported(layerContainer, new PagesUILayer());
            this.AddLayerLastIfSupported(layerContainer, new UIElementsLayer(DefaultUILayers.HeaderFooterLayer) { ShouldClip = false });

            this.AddLayerLastIfSupported(layerContainer, new WatermarkUILayer() { IsHitTestVisible = false });
            this.AddLayerLastIfSupported(layerContainer, new BackgroundsUILayer() { IsHitTestVisible = false });

            // The same floating blocks layer type is also added again near the end with true; the
            // two instances are separate entries at different positions.
            this.AddLayerLastIfSupported(layerContainer, new FloatingBlocksUILayer(false));

            this.AddLayerLastIfSupported(layerContainer, new RevisionChangedLinesDecoration());
            this.AddLayerLastIfSupported(layerContainer, new TableRevisionRangesDecoration());

            this.AddLayerLastIfSupported(layerContainer, new HighlightingFieldsDecorationUILayer());
            this.AddLayerLastIfSupported(layerContainer, new HighlightingTextDecorationUILayer());
            this.AddLayerLastIfSupported(layerContainer, new BookmarksDecoration());

            this.AddLayerLastIfSupported(layerContainer, new StrikethroughTextDecorationUILayer());
            this.AddLayerLastIfSupported(layerContainer, new PermissionRangesDecoration());
            this.AddLayerLastIfSupported(layerContainer, new ProofingErrorsDecorationUILayer());
            // The underline layer comes after the strikethrough, permission range and proofing
            // error layers.
            this.AddLayerLastIfSupported(layerContainer, new UnderlineTextDecorationUILayer());

            this.AddLayerLastIfSupported(layerContainer, new DocumentListDecoration());
            this.AddLayerLastIfSupported(layerContainer, new BordersUILayer() { IsHitTestVisible = false });

            this.AddLayerLastIfSupported(layerContainer, new AnchorFloatingBlockDecorationUILayer() { IsHitTestVisible = false });

            this.AddLayerLastIfSupported(layerContainer, new FormattingSymbolsUILayer());
            this.AddLayerLastIfSupported(layerContainer, new TabLeaderUILayer());

            this.AddLayerLastIfSupported(layerContainer, new LineDocumentUILayer());

            this.AddLayerLastIfSupported(layerContainer, new SectionColumnsSeparatorLayer());

            // The revision and notes tooltip layers take the shared pool.
            this.AddLayerLastIfSupported(layerContainer, new RevisionsToolTipLayer(objectPool));
            this.AddLayerLastIfSupported(layerContainer, new NotesTooltipLayer(objectPool));

            this.AddLayerLastIfSupported(layerContainer, new HyperlinksUILayer());
            this.AddLayerLastIfSupported(layerContainer, new ImagesUILayer());

            this.AddLayerLastIfSupported(layerContainer, new UIContainerUILayer());

            this.AddLayerLastIfSupported(layerContainer, new NotesSeparatorLayer(objectPool));
            this.AddLayerLastIfSupported(layerContainer, new FootnotesUILayer());
            this.AddLayerLastIfSupported(layerContainer, new EndnotesUILayer());

            // The behind floating blocks must be drawn over the text runs and underlines but before the floating blocks that are in front of the text.
            this.AddLayerLastIfSupported(layerContainer, new FloatingBlocksUILayer(true));

            // The table resize layers follow the second floating blocks layer.
            this.AddLayerLastIfSupported(layerContainer, new TableColumnBordersResizeLayer());
            this.AddLayerLastIfSupported(layerContainer, new TableRowBordersResizeLayer());

            // The comments layer is given the container itself.
            this.AddLayerLastIfSupported(layerContainer, new CommentsUILayer(layerContainer));

            // Adorner and foreground element layers sit near the end; the foreground and selection
            // layers are excluded from hit testing.
            this.AddLayerLastIfSupported(layerContainer, new UIElementsLayer(DefaultUILayers.AdornerLayer, true));
            this.AddLayerLastIfSupported(layerContainer, new UIElementsLayer(DefaultUILayers.ForegroundLayer, true) { IsHitTestVisible = false });
            this.AddLayerLastIfSupported(layerContainer, new SelectionUILayer(layerContainer.Owner) { IsHitTestVisible = false });

            this.AddLayerLastIfSupported(layerContainer, new UIElementsLayer(DefaultUILayers.HeaderFooterOverlayLayer));
            // Table movement is appended last, so it ends the default sequence.
            this.AddLayerLastIfSupported(layerContainer, new TableMovementUILayer());
        }
        
        private void AddLayerLastIfSupported(IUILayerContainer layerContainer, IUILayer layer)
        {
            // An unsupported layer is dropped without notice, and the instance made at the call
            // site is discarded.
            if (layerContainer.IsLayerSupported(layer))
            {
                layerContainer.UILayers.AddLast(layer);
            }
        }

        /// <summary>
        /// Provides an extensibility point for adding custom layers.
        /// </summary>
        /// <param name="uiLayerContainer">The UI layer container.</param>
        protected virtual void BuildUILayersOverride(IUILayerContainer uiLayerContainer)
        {
        }
    }
}
