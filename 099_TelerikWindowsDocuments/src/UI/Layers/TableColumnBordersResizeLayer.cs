using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Represents a specialized ProviderUILayerBase that holds <see cref="TableColumnBordersResizeUIProvider" /> objects.
    /// </summary>
    public class TableColumnBordersResizeLayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the name of the layer. The name should be unique within one <see cref="IUIProvidersManager" /> instance.
        /// It is used to distinguish this layer from other layers when looking up for a specific one.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.TableColumnBordersResizeLayer;
            }
        }

        /// <summary>
        /// Enumerate the <see cref="IUIProvider" /> objects that should be displayed.
        /// </summary>
        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            if (this.CurrentUpdateContext == null)
            {
                return Enumerable.Empty<IUIProvider>();
            }

            // Right-to-left tables and cloned layout boxes get no column resize handles.
            return from box in this.CurrentUpdateContext.GetVisibleLayoutBoxes<TableLayoutBox>()
                   where box.AssociatedTable.FlowDirection != System.Windows.FlowDirection.RightToLeft && box.IsClone == false
                   select this.GetAssociatedUIProvider(box);
        }

        /// <summary>
        /// Providers are cached per layout box in the registry, so repeated updates reuse one
        /// provider instead of creating a new one each pass.
        /// </summary>
        private IUIProvider GetAssociatedUIProvider(TableLayoutBox layoutBox)
        {
            TableColumnBordersResizeUIProvider provider =
                this.UIRegistry.GetUIProvider<TableColumnBordersResizeUIProvider>(layoutBox);
            if (provider == null)
            {
                provider = new TableColumnBordersResizeUIProvider(layoutBox);
                this.UIRegistry.RegisterUIProvider(layoutBox, provider);
            }
            return provider;
        }

        /// <summary>
        /// Removes a UI provider from the list of UI providers in the layer.
        /// </summary>
        /// <param name="provider">The UI provider that should be removed.</param>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            this.RemoveUIProviderNoRecycle(provider);

            // The cast assumes this layer only ever holds providers created by
            // GetAssociatedUIProvider.
            this.UIRegistry.ReleaseUIProvider<TableColumnBordersResizeUIProvider>(((TableColumnBordersResizeUIProvider)provider).TableLayoutBox);
        }
    }
}
