using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// A UILayer that provides visual UIElements for pages.
    /// </summary>
    public class PagesUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the name of the pages layer.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.PagesLayer;
            }
        }

        /// <summary>
        /// Gets a value that represents whether clipping is enabled for this UILayer.
        /// </summary>
        public override bool ShouldClip
        {
            get
            {
                // Page visuals are drawn unclipped by the layer bounds.
                return false;
            }
        }

        /// <summary>
        /// Enumerates each <see cref="IUIProvider"/> that should be visible on the screen, based on the viewport and the PageLayoutBox
        /// that is being processed.
        /// </summary>
        /// <returns>The method returns the IUIProviders that should be visible on the screen, based on the viewport and the 
        /// SectionLayoutBox that is being processed.</returns>
        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            // With no update in progress nothing is yielded, so the layer shows no page until a
            // context is set.
            if (this.CurrentUpdateContext != null)
            {
                yield return this.GetAssociatedUIProvider(this.CurrentUpdateContext.CurrentSectionBox);
            }
        }

        /// <summary>
        /// Gets the <see cref="PageUIProvider"/> based on the associated <see cref="sectionBox"/>.
        /// </summary>
        /// <param name="sectionBox">The section box to be associated with.</param>
        /// <returns>The <see cref="PageUIProvider"/> based on the associated <see cref="sectionBox"/>.</returns>
        protected PageUIProvider GetAssociatedUIProvider(SectionLayoutBox sectionBox)
        {
            // Providers are cached in the registry per section box. A new one is created and
            // registered only when none exists, so later viewport passes reuse it.
            PageUIProvider provider = this.UIRegistry.GetUIProvider<PageUIProvider>(sectionBox);

            if (provider == null)
            {
                provider = new PageUIProvider(sectionBox);
                this.UIRegistry.RegisterUIProvider(sectionBox, provider);
            }

            return provider;
        }

        /// <summary>
        /// Removes a <see cref="IUIProvider"/>. 
        /// </summary>
        /// <param name="provider">The provider to be removed.</param>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            // The provider is detached without recycling, and its registry entry, keyed by the
            // section box, is released. The next request for that box then builds a fresh
            // provider. The cast relies on this layer only registering PageUIProvider instances.
            this.RemoveUIProviderNoRecycle(provider);
            this.UIRegistry.ReleaseUIProvider<PageUIProvider>(((PageUIProvider)provider).SectionBox);
        }
    }
}
