namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.UI.UIProviders;

    /// <summary>
    /// Represents a <see cref="IUILayer"/> that displays images.
    /// </summary>
    public class ImagesUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the Layer's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.ImagesLayer;
            }
        }

        /// <summary>
        /// Enumerates the visible UIProviders.
        /// </summary>
        /// <returns>The enumerable of visible UIProviders.</returns>
        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            UILayerUpdateContext updateContext = this.CurrentUpdateContext;
            // With no update context there is nothing visible, so an empty sequence is returned
            // instead of failing.
            if (updateContext == null)
            {
                return Enumerable.Empty<IUIProvider>();
            }

            // The query is deferred, so providers are fetched or created only when the caller
            // enumerates the result.
            return updateContext.GetVisibleLayoutBoxes()
                .Where(box => box is ImageLayoutBox)
                .Select(box => this.GetAssociatedUIProvider((ImageLayoutBox)box));
        }

        /// <summary>
        /// Gets the associated UIProvider.
        /// </summary>
        /// <param name="imageBox">The image box.</param>
        /// <returns>The associated UIProvider.</returns>
        protected IUIProvider GetAssociatedUIProvider(ImageLayoutBox imageBox)
        {
            // An existing provider registered for this image box is reused; otherwise one is
            // created and registered under the box.
            ImageUIProvider uiProvider = UIRegistry.GetUIProvider<ImageUIProvider>(imageBox);
            if (uiProvider == null)
            {
                uiProvider = new ImageUIProvider(imageBox);
                UIRegistry.RegisterUIProvider<ImageUIProvider>(imageBox, uiProvider);
            }

            return uiProvider;
        }

        /// <summary>
        /// Removes the UIProvider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            // Removal releases the registry entry keyed by the image box, so a provider is never
            // reused after it leaves this layer.
            this.RemoveUIProviderNoRecycle(provider);
            UIRegistry.ReleaseUIProvider<ImageUIProvider>(((ImageUIProvider)provider).ImageBox);
        }
    }
}
