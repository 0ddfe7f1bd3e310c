using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Represents a layer that supports the watermark object.
    /// </summary>
    public class WatermarkUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the name of this layer.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.WatermarkLayer;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this layer should be clipped when rearranged during scrolling or when the associated data changes.
        /// </summary>
        public override bool ShouldClip
        {
            get
            {
                return false;
            }
        }

        protected override void UpdateUI()
        {
            base.UpdateUI();
            // The clip comes from the provider of the head box of the current section's slices, so
            // every slice of a page shares one watermark clipping geometry.
            Container.Clip = this.GetAssociatedUIProvider(this.CurrentUpdateContext.CurrentSectionBox.GetSectionSlicesHeadBox()).ClippingGeometry;
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            // Watermarks are produced only in paged layout mode; other modes yield no providers.
            if (this.CurrentUpdateContext != null && this.CurrentUpdateContext.Presenter.Owner.Document.LayoutMode == DocumentLayoutMode.Paged)
            {
                IUIProvider provider = this.GetAssociatedUIProvider(this.CurrentUpdateContext.CurrentSectionBox.GetSectionSlicesHeadBox());
                yield return provider;
            }
        }

        /// <summary>
        /// Looks up the provider registered for the section box and creates and registers one on
        /// first use, so repeated calls return the same instance.
        /// </summary>
        protected WatermarkUIProvider GetAssociatedUIProvider(SectionLayoutBox sectionBox)
        {
            WatermarkUIProvider associatedVisual = UIRegistry.GetUIProvider<WatermarkUIProvider>(sectionBox);
            if (associatedVisual == null)
            {
                associatedVisual = new WatermarkUIProvider(sectionBox);
                UIRegistry.RegisterUIProvider<WatermarkUIProvider>(sectionBox, associatedVisual);
            }
            return associatedVisual;
        }

        /// <summary>
        /// The provider is removed without recycling and its registry entry is released, so a later
        /// lookup for the same section box creates a new provider.
        /// </summary>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            this.RemoveUIProviderNoRecycle(provider);
            UIRegistry.ReleaseUIProvider<WatermarkUIProvider>(((WatermarkUIProvider)provider).SectionBox);
        }
    }
}
