/*
 * Draws background visuals for the visible table, table cell and paragraph layout boxes, one
 * BackgroundUIProvider per box. Providers are looked up in UIRegistry by their box, and are
 * created and registered when missing. They are released from the registry when the layer removes
 * them, so a box that becomes visible again gets a new provider.
 */
namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.UI.UIProviders;

    /// <summary>
    /// Represents <see cref="IUILayer"/> that displays paragraph background.
    /// </summary>
    public class BackgroundsUILayer : ProviderUILayerBase
    {
        public BackgroundsUILayer()
        {
            // Turning off layout rounding keeps backgrounds at the fractional positions and sizes
            // the layout computes, instead of snapping them to whole pixels.
            this.Container.UseLayoutRounding = false;
        }

        public override string Name
        {
            get
            {
                return DefaultUILayers.BackgroundsLayer;
            }
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            if (this.CurrentUpdateContext == null)
            {
                return Enumerable.Empty<IUIProvider>();
            }

            // Deferred LINQ: the filtering and provider lookup run only when the caller enumerates
            // the result. Boxes without a visual representation get no provider.
            return this.CurrentUpdateContext.GetVisibleLayoutBoxes()
                                            .Where(box => (box is TableLayoutBox || box is TableCellLayoutBox || box is ParagraphLayoutBox) && 
                                                          box.HasVisualRepresentation)
                                            .Select(box => this.GetAssociatedUIProvider(box));
        }

        protected IUIProvider GetAssociatedUIProvider(LayoutBox box)
        {
            BackgroundUIProvider provider = UIRegistry.GetUIProvider<BackgroundUIProvider>(box);

            if (provider == null)
            {
                provider = new BackgroundUIProvider(box);
                UIRegistry.RegisterUIProvider(box, provider);
            }

            return provider;
        }

        protected override void RemoveUIProvider(IUIProvider provider)
        {
            this.RemoveUIProviderNoRecycle(provider);
            UIRegistry.ReleaseUIProvider<BackgroundUIProvider>(((BackgroundUIProvider)provider).LayoutBox);
        }
    }
}
