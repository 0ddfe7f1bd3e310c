/*
 * Draws floating blocks, which are floating images and floating UI containers, on one of two
 * layers chosen at construction. The front instance takes every visible floating block whose
 * wrapping style is not BehindText, and the back instance takes only BehindText blocks. For each
 * block it reuses or creates a UI provider cached in the shared UIRegistry, and RemoveUIProvider
 * later releases that provider under the same key it was registered with. Any other floating block
 * type makes both paths throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    public class FloatingBlocksUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Fixed for the life of the instance; it selects which half of the visible floating blocks
        /// this layer shows.
        /// </summary>
        bool isFrontFloatingBoxesLayer;
        string name;

        public override string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatingBlocksUILayer" /> class.
        /// </summary>
        /// <param name="isFrontFloatingBoxesLayer">Sets a value indicating whether this instance is front floating boxes layer.</param>
        public FloatingBlocksUILayer(bool isFrontFloatingBoxesLayer)
        {
            this.isFrontFloatingBoxesLayer = isFrontFloatingBoxesLayer;
            // The name must be set before the next line, because the automation id is read back
            // through Name.
            this.name = isFrontFloatingBoxesLayer ? DefaultUILayers.FloatingBlocksFrontLayer : DefaultUILayers.FloatingBlocksBackLayer;
            AutomationProperties.SetAutomationId(this.GetLayerUIElement(), this.Name);
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            // With no update in progress there is nothing to show, so the layer yields no
            // providers.
            if (this.CurrentUpdateContext == null)
            {
                return Enumerable.Empty<IUIProvider>();
            }
            // The comparison splits blocks between the two layers. A BehindText block gives false
            // and so matches only the back layer, and any other wrapping style gives true and
            // matches only the front layer.
            return this.CurrentUpdateContext.GetVisibleFloatingBlocks()
                .Where(block => (block.AssociatedFloatingBlock.WrappingStyle != Model.WrappingStyle.BehindText) == this.isFrontFloatingBoxesLayer)
                .Select(box => this.GetAssociatedUIProvider(box));
        }

        /// <summary>
        /// Gets the UI provider for Floating box.
        /// </summary>
        /// <param name="floatingBox">The floating box.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        protected IUIProvider GetAssociatedUIProvider(FloatingBlockLayoutBox floatingBox)
        {
            IUIProvider provider;

            // Image providers are keyed by the floating box itself. UI container providers below
            // are keyed by the inner UIElementLayoutBox instead, and RemoveUIProvider must release
            // each one with that same key.
            if (floatingBox.AssociatedFloatingBlock is Model.FloatingImageBlock)
            {
                FloatingImageUIProvider imageProvider = this.UIRegistry.GetUIProvider<FloatingImageUIProvider>(floatingBox);
                if (imageProvider == null)
                {
                    imageProvider = new FloatingImageUIProvider(floatingBox);
                    this.UIRegistry.RegisterUIProvider(floatingBox, imageProvider);
                }
                provider = imageProvider;
            }
            else if (floatingBox.AssociatedFloatingBlock is Model.FloatingUIContainer)
            {
                // The content box is cast directly, so a floating UI container is expected to hold
                // a UIElementLayoutBox.
                var layoutBoxUIElement = (UIElementLayoutBox)floatingBox.ContentBox;
                UIContainerUIProvider containerProvider = this.UIRegistry.GetUIProvider<UIContainerUIProvider>(layoutBoxUIElement);
                if (containerProvider == null)
                {
                    containerProvider = new UIContainerUIProvider(layoutBoxUIElement);
                    this.UIRegistry.RegisterUIProvider(layoutBoxUIElement, containerProvider);
                }
                provider = containerProvider;
            }
            else
            {
                throw new NotImplementedException("Not supported floating block: " + floatingBox.AssociatedFloatingBlock.GetType().Name);
            }

            return provider;
        }

        /// <exception cref="System.NotImplementedException"></exception>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            // The provider is detached first, then its registry entry is released under the key it
            // was registered with.
            this.RemoveUIProviderNoRecycle(provider);

            if (provider is FloatingImageUIProvider)
            {
                this.UIRegistry.ReleaseUIProvider<FloatingImageUIProvider>(((FloatingImageUIProvider)provider).FloatingBox);
            }
            else if (provider is UIContainerUIProvider)
            {
                this.UIRegistry.ReleaseUIProvider<UIContainerUIProvider>(((UIContainerUIProvider)provider).UIElementBox);
            }
            else
            {
                throw new NotImplementedException("Not supported floating block provider: " + provider.GetType().Name);
            }
        }
    }
}
