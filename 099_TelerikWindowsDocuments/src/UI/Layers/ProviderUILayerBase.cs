using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Represents a special <see cref="IUILayer"/> that performs the job of the layer 
    /// ( UI generation update, arrange, clear ) by managing <see cref="IUIProvider"/> objects.
    /// </summary>
    public abstract class ProviderUILayerBase : IUILayer
    {
        private Canvas container;
        private List<IUIProvider> uiProviders;
        private bool isClearing;

        /// <summary>
        /// Gets the name of the layer. The name should be unique within one <see cref="IUIProvidersManager"/> instance.
        /// It is used to distinguish this layer from other layers when looking up for a specific one.  
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the container is able to participate in hit testing operations.
        /// </summary>
        public bool IsHitTestVisible
        {
            get
            {
                return this.container.IsHitTestVisible;
            }
            set
            {
                this.container.IsHitTestVisible = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UI generation update method should be called in case the view port has changed since the last update.
        /// </summary>
        public virtual bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the container should be clipped.
        /// </summary>
        public virtual bool ShouldClip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the current update context.
        /// </summary>
        public UILayerUpdateContext CurrentUpdateContext { get; private set; }

        /// <summary>
        /// Gets the registry that stores different <see cref="IUIProvider"/> objects.
        /// </summary>
        public UIProviderRegistry UIRegistry { get; private set; }

        internal Panel Container
        {
            get
            {
                return this.container;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderUILayerBase" /> class.
        /// </summary>
        public ProviderUILayerBase()
        {
            // The transparent background makes the whole canvas hit-testable, so it can receive
            // mouse input between the elements it holds.
            this.container = new Canvas();
            this.container.Background = new SolidColorBrush(Colors.Transparent);
            // The tag lets code holding only the panel find the layer that owns it.
            this.container.Tag = this;
            // Name is abstract and is read here, in the base constructor, so derived overrides
            // must not depend on fields set in their own constructors.
            if (!String.IsNullOrEmpty(this.Name))
            {
                //used for UI testing
                AutomationProperties.SetAutomationId(this.container, this.Name);
            }
            this.uiProviders = new List<IUIProvider>();
        }

        /// <summary>
        /// Gets the root UI element.
        /// </summary>
        /// <returns>The root UI element.</returns>
        public UIElement GetLayerUIElement()
        {
            return this.container;
        }

        /// <summary>
        /// Clears the children under the layer.
        /// </summary>
        public void ClearChildren()
        {
            // UpdateViewPort returns early while this is set, so a removal that triggers a view
            // port update does not re-add providers mid-clear.
            this.isClearing = true;
            // RemoveUIProvider is expected to take the provider out of the list; if an override
            // did not, this loop would never end.
            while (this.uiProviders.Count > 0)
            {
                this.RemoveUIProvider(this.uiProviders[0]);
            }
            this.isClearing = false;
        }

        /// <summary>
        /// Updates the view port of the layer by the passed context.
        /// </summary>
        /// <param name="context">The context that contains information about the updating operation.</param>
        public void UpdateViewPort(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;
            this.UIRegistry = context.Presenter.Owner.GetUIProviderRegistry();

            // The context and registry are still stored before this return, so later arrangement
            // uses the newest context even when the UI update is skipped.
            if (this.isClearing)
            {
                return;
            }
            // An infinite view port (for example during unconstrained measuring) would make every
            // provider intersect it, so no UI is generated then.
            if (double.IsInfinity(this.CurrentUpdateContext.ViewPort.Width) || double.IsInfinity(this.CurrentUpdateContext.ViewPort.Height))
            {
                return;
            }
            this.UpdateUI();
        }

        /// <summary>
        /// Updates the UI by comparing the generated UI providers with the UI providers from the <see cref="UILayerUpdateContext.Presenter"/> in the update context.
        /// </summary>
        protected virtual void UpdateUI()
        {
            // Removals are collected first because removing from uiProviders while enumerating it
            // would throw.
            List<IUIProvider> providersForRemove = new List<IUIProvider>();
            foreach (IUIProvider provider in this.uiProviders)
            {
                // Invalidated providers are removed and then re-added by the loop below if still
                // visible, which regenerates their UI elements.
                if (provider.IsRemoved || !this.CurrentUpdateContext.ViewPort.IntersectsWith(provider.BoundingRectangle) ||
                    provider.IsInvalidated)
                {
                    providersForRemove.Add(provider);
                }
                else
                {
                    provider.UpdateUI(this.CurrentUpdateContext);
                }
            }
            foreach (var provider in providersForRemove)
            {
                this.RemoveUIProvider(provider);
            }

            foreach (IUIProvider provider in this.EnumerateVisibleProviders())
            {
                // Contains is a linear search, so this pass costs providers times visible
                // providers.
                if (!this.IsProviderAdded(provider))
                {
                    this.AddUIProvider(provider);
                }
            }
        }

        private void AddUIProvider(IUIProvider provider)
        {
            // A provider lives in one layer at a time; it is detached from the old layer without
            // recycling because it is about to be reused here.
            if (provider.ContainingLayer != null)
            {
                ((ProviderUILayerBase)provider.ContainingLayer).RemoveUIProviderNoRecycle(provider);
            }
            this.uiProviders.Add(provider);
            provider.ContainingLayer = this;

            foreach (var uiElement in provider.GetUIElements(this.CurrentUpdateContext))
            {
                this.container.Children.Add(uiElement);
            }
        }

        private bool IsProviderAdded(IUIProvider provider)
        {
            return this.uiProviders.Contains(provider);
        }

        /// <summary>
        /// Arranges the children within the layer.
        /// </summary>
        public void ArrangeChildren()
        {
            foreach (var provider in this.uiProviders)
            {
                provider.Arrange(this.CurrentUpdateContext);
            }
        }

        /// <summary>
        /// Enumerate the <see cref="IUIProvider"/> objects that should be displayed.
        /// </summary>
        protected abstract IEnumerable<IUIProvider> EnumerateVisibleProviders();

        /// <summary>
        /// Attempts to remove the UI provider from the list of UI providers in the layer.
        /// </summary>
        /// <param name="provider">The UI provider that should be removed.</param>
        protected abstract void RemoveUIProvider(IUIProvider provider);

        /// <summary>
        /// An extension point called when the presentation of the layer has changed.
        /// </summary>
        public virtual void DoOnPresentationChanged()
        {
        }

        /// <summary>
        /// Removes the UI provider without recycling it.
        /// </summary>
        /// <param name="provider">The UI provider that should be removed.</param>
        protected void RemoveUIProviderNoRecycle(IUIProvider provider)
        {
            // This needs GetUIElements to return the same elements that were added, otherwise
            // stale children stay in the canvas.
            foreach (var uiElement in provider.GetUIElements(this.CurrentUpdateContext))
            {
                this.container.Children.Remove(uiElement);
            }
            provider.ContainingLayer = null;
            this.uiProviders.Remove(provider);
        }
    }
}
