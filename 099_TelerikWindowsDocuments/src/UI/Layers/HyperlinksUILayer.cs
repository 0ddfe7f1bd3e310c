namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI.UIProviders;

    /// <summary>
    /// Represents a <see cref="IUILayer"/> that displays hyperlinks.
    /// </summary>
    public class HyperlinksUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the Layer's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.HyperlinksLayer;
            }
        }

        /// <summary>
        /// Enumerates the visible UIProviders.
        /// </summary>
        /// <returns>The enumerable of visible UIProviders.</returns>
        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            // Only span boxes whose span lies inside a hyperlink are kept, so plain text spans
            // never get a hyperlink provider.
            IEnumerable<LayoutBox> hyperlinkBoxes = this.CurrentUpdateContext.GetVisibleLayoutBoxes()
                .Where(layoutBox => layoutBox is SpanLayoutBox && ((SpanLayoutBox)layoutBox).AssociatedSpan.IsInHyperlink);

            foreach (LayoutBox box in hyperlinkBoxes)
            {
                SpanLayoutBox spanBox = (SpanLayoutBox)box;
                IUIProvider provider = this.GetAssociatedUIProvider(spanBox);
                yield return provider;
            }
        }

        /// <summary>
        /// Gets the associated UIProvider.
        /// </summary>
        /// <param name="spanBox">The span box.</param>
        /// <returns>The associated UIProvider.</returns>
        protected HyperlinkUIProvider GetAssociatedUIProvider(SpanLayoutBox spanBox)
        {
            // One provider per span box is kept in the registry and reused while the span stays
            // visible.
            HyperlinkUIProvider uiProvider = UIRegistry.GetUIProvider<HyperlinkUIProvider>(spanBox);
            if (uiProvider == null)
            {
                uiProvider = new HyperlinkUIProvider(spanBox);
                UIRegistry.RegisterUIProvider<HyperlinkUIProvider>(spanBox, uiProvider);
            }

            return uiProvider;
        }

        /// <summary>
        /// Removes the UIProvider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            // The provider is removed without recycling and its registry entry is released by span
            // box, so the next lookup builds a new one.
            this.RemoveUIProviderNoRecycle(provider);
            UIRegistry.ReleaseUIProvider<HyperlinkUIProvider>(((HyperlinkUIProvider)provider).SpanBox);
        }
    }
}
