namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI.UIProviders;

    /// <summary>
    /// Represents a <see cref="IUILayer"/> that displays UIElements added to the document.
    /// </summary>
    public class UIContainerUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the Layer's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.UIContainerLayer;
            }
        }

        /// <summary>
        /// Enumerates the visible UIProviders.
        /// </summary>
        /// <returns>The enumerable of visible UIProviders.</returns>
        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            UILayerUpdateContext updateContext = this.CurrentUpdateContext;
            if (updateContext == null)
            {
                return Enumerable.Empty<IUIProvider>();
            }

            // Only UI element boxes get providers here, and each one is fetched or created when
            // the result is enumerated.
            return updateContext.GetVisibleLayoutBoxes()
                .Where(box => box is UIElementLayoutBox)
                .Select(box => this.GetAssociatedUIProvider((UIElementLayoutBox)box));
        }

        /// <summary>
        /// Gets the associated UIProvider.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns>The associated UIProvider.</returns>
        protected IUIProvider GetAssociatedUIProvider(UIElementLayoutBox box)
        {
            // The provider is reused from the registry while its box stays visible, so the hosted
            // element is not created again on each update.
            UIContainerUIProvider uiProvider = UIRegistry.GetUIProvider<UIContainerUIProvider>(box);
            if (uiProvider == null)
            {
                uiProvider = new UIContainerUIProvider(box);
                UIRegistry.RegisterUIProvider<UIContainerUIProvider>(box, uiProvider);
            }

            return uiProvider;
        }

        /// <summary>
        /// Removes the UIProvider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            // Removal releases the registry entry keyed by the element box, so a box that comes
            // back into view gets a new provider.
            this.RemoveUIProviderNoRecycle(provider);
            UIContainerUIProvider uiProvider = (UIContainerUIProvider)provider;
            UIRegistry.ReleaseUIProvider<UIContainerUIProvider>(uiProvider.UIElementBox);
        }
    }
}
