/*
 * Base for page layers that place the elements of a set of UI providers on one Canvas and keep
 * only the providers in view. Initialize turns the layer on. Update ignores calls made before that
 * or with an unbounded viewport; otherwise it clips the canvas to the viewport and drops providers
 * whose bounds no longer meet it. It then adds each provider the subclass reports as visible, or
 * refreshes it if already shown. Clear removes and releases every provider and turns the layer off
 * until the next Initialize.
 */
using System.Collections.Generic;
using System.Linq;
using SynoNia.Xaml.Controls.PdfViewer.UIProviders;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Core.Data;
using Telerik.Windows.Documents.Utilities;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    internal abstract class UIProviderLayerBase : IUILayer, IStackCollectionElement
    {
        /// <summary>
        /// The canvas Tag points back to the layer, so code holding only the element can reach its
        /// layer.
        /// </summary>
        private readonly Canvas container;
        private readonly HashSet<IUIProvider> uiProviders;
        /// <summary>
        /// Set by Initialize and reset by Clear; Update and Clear do nothing while it is false.
        /// </summary>
        private bool isInitialized;

        public UIProviderLayerBase()
        {
            container = UIElementsHelper.CreateLayoutRootCanvas();
            container.Tag = this;
            this.uiProviders = new HashSet<IUIProvider>();
            this.isInitialized = false;
        }

        public abstract string Name { get; }

        public Canvas UIElement
        {
            get
            {
                return container;
            }
        }

        public virtual void Initialize(UILayerInitializeContext context)
        {
            isInitialized = true;
        }

        public virtual void Update(UILayerUpdateContext context)
        {
            // With an infinite width or height there is no finite rectangle to clip to or test
            // against, so the call is skipped.
            if (!isInitialized || double.IsInfinity(context.Viewport.Width) || double.IsInfinity(context.Viewport.Height))
                return;
            this.UpdateUI(context);
        }

        public virtual void Clear()
        {
            if (!isInitialized)
                return;
            // Each pass takes the first remaining provider instead of using foreach, because
            // RemoveUIProvider changes the set and a foreach over it would throw.
            while (this.uiProviders.Count > 0)
            {
                this.RemoveUIProvider(this.uiProviders.First<IUIProvider>());
            }
            this.isInitialized = false;
        }

        protected void UpdateUI(UILayerUpdateContext context)
        {
            // Elements reaching past the viewport edges are clipped and not drawn.
            container.Clip = new RectangleGeometry() { Rect = context.Viewport };
            // Out-of-view providers are collected first and removed afterwards, since removing
            // from the HashSet inside its own foreach would throw.
            var invisibleProviders = new List<IUIProvider>();
            foreach (IUIProvider uiProvider in this.uiProviders)
            {
                // For example, with viewport (0,0,800,600) a provider bounded by (0,900,100,50)
                // does not intersect, so it is removed.
                if (!context.Viewport.IntersectsWithRect(uiProvider.BoundingRectangle))
                {
                    invisibleProviders.Add(uiProvider);
                }
            }
            foreach (IUIProvider invisibleProvider in invisibleProviders)
            {
                this.RemoveUIProvider(invisibleProvider);
            }
            foreach (IUIProvider provider in this.EnumerateVisibleProviders(context))
            {
                // A false result means the provider was already shown, so its existing elements
                // are refreshed instead of added again.
                if (!this.AddUIProvider(context, provider))
                {
                    provider.UpdateUI(context);
                }
            }
        }

        protected bool AddUIProvider(UILayerUpdateContext context, IUIProvider provider)
        {
            Guard.ThrowExceptionIfNull<IUIProvider>(provider, "provider");
            // HashSet.Add returns false for a provider already in the set, so its elements reach
            // the canvas only once.
            bool isAdded = this.uiProviders.Add(provider);
            if (isAdded)
            {
                foreach (UIElement item in provider.GetUIElements(context))
                {
                    container.Children.Add(item);
                }
            }
            return isAdded;
        }

        protected bool RemoveUIProvider(IUIProvider provider)
        {
            Guard.ThrowExceptionIfNull<IUIProvider>(provider, "provider");
            // Elements are detached from the canvas before ReleaseElements runs, so nothing
            // released is still a child.
            bool isRemoved = this.RemoveUIProviderNoRecycle(provider);
            if (isRemoved)
            {
                provider.ReleaseElements();
            }
            return isRemoved;
        }

        private bool RemoveUIProviderNoRecycle(IUIProvider provider)
        {
            bool isRemoved = this.uiProviders.Remove(provider);
            if (isRemoved)
            {
                // Adding used GetUIElements(context) and removal uses UIElements, so both must
                // give the same elements for the canvas to be emptied.
                foreach (UIElement item in provider.UIElements)
                {
                    container.Children.Remove(item);
                }
            }
            return isRemoved;
        }

        /// <summary>
        /// Only providers whose bounds miss the viewport are removed, so one that is left out of
        /// this list but still intersects stays on the canvas.
        /// </summary>
        protected abstract IEnumerable<IUIProvider> EnumerateVisibleProviders(UILayerUpdateContext context);
    }
}
