namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    /// <summary>
    /// A class that can be used to build the layers of the <see cref="RadPdfViewer" />.
    /// </summary>
    public class UILayersBuilder
    {
        internal void BuildUILayers(IUILayerContainer uiLayerContainer)
        {
            // Defaults are added first so an override sees the full default stack and can place
            // its own layers relative to them.
            this.BuildDefaultUILayers(uiLayerContainer);
            this.BuildUILayersOverride(uiLayerContainer);
        }

        private void BuildDefaultUILayers(IUILayerContainer layerContainer)
        {
            // Order fixes stacking, bottom to top: pages, annotations (true), content elements,
            // annotations (false), selection. Reordering these lines changes what draws over what.
            this.AddLayerLastIfSupported(layerContainer, new PagesUILayer());
            this.AddLayerLastIfSupported(layerContainer, new AnnotationsUILayer(true));
            this.AddLayerLastIfSupported(layerContainer, new ContentElementsUILayer());
            this.AddLayerLastIfSupported(layerContainer, new AnnotationsUILayer(false));
            this.AddLayerLastIfSupported(layerContainer, new SelectionUILayer());
        }

        /// <summary>
        /// The container decides support, so a container, such as one used for printing, can reject
        /// a layer and it is skipped without error.
        /// </summary>
        private void AddLayerLastIfSupported(IUILayerContainer layerContainer, IUILayer layer)
        {
            if (layerContainer.IsLayerSupported(layer))
            {
                layerContainer.UILayers.AddLast(layer);
            }
        }

        /// <summary>
        /// Called when the build process is appending its default UI layer list. Override this method to inject your own layers to the existing list.
        /// </summary>
        /// <param name="uiLayerContainer">The UI layer.</param>
        protected virtual void BuildUILayersOverride(IUILayerContainer uiLayerContainer)
        {            
        }
    }
}
