namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI.UIProviders;

    /// <summary>
    /// Represents a <see cref="IUILayer"/> that displays formatting symbols for line breaks, spaces and tabs.
    /// </summary>
    public class FormattingSymbolsUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the Layer's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.FormattingSymbolsLayer;
            }
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        protected override void UpdateUI()
        {
            // When formatting symbols are turned off, every symbol element is removed and provider
            // enumeration is skipped for this update.
            if (!this.CurrentUpdateContext.Presenter.Owner.ShowFormattingSymbols)
            {
                this.ClearChildren();
            }
            else
            {
                base.UpdateUI();
            }
        }

        /// <summary>
        /// Enumerates the visible UIProviders.
        /// </summary>
        /// <returns>The enumerable of visible UIProviders.</returns>
        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            // Only boxes that have a visual representation and are formatting symbol boxes get a
            // provider, so other layout boxes never reach this layer.
            IEnumerable<LayoutBox> symbolBoxes = this.CurrentUpdateContext.GetVisibleLayoutBoxes()
                .Where(layoutBox => layoutBox.HasVisualRepresentation && layoutBox is FormattingSymbolLayoutBox);

            foreach (LayoutBox box in symbolBoxes)
            {
                FormattingSymbolLayoutBox symbolBox = (FormattingSymbolLayoutBox)box;
                // The provider is looked up in the shared registry by its box, so a symbol that
                // stays visible across updates keeps the same provider instead of getting a new
                // one.
                IUIProvider provider = this.GetAssociatedUIProvider(symbolBox);
                yield return provider;
            }
        }

        /// <summary>
        /// Gets the associated UIProvider.
        /// </summary>
        /// <param name="symbolBox">The symbol box.</param>
        /// <returns>The associated UIProvider.</returns>
        protected FormattingSymbolUIProvider GetAssociatedUIProvider(FormattingSymbolLayoutBox symbolBox)
        {
            // Registry lookup comes first; a provider is created and registered only when none
            // exists yet for this box.
            FormattingSymbolUIProvider uiProvider = UIRegistry.GetUIProvider<FormattingSymbolUIProvider>(symbolBox);
            if (uiProvider == null)
            {
                uiProvider = new FormattingSymbolUIProvider(symbolBox);
                UIRegistry.RegisterUIProvider<FormattingSymbolUIProvider>(symbolBox, uiProvider);
            }

            return uiProvider;
        }

        /// <summary>
        /// Removes the UIProvider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        protected override void RemoveUIProvider(IUIProvider provider)
        {
            // Providers are not recycled; the registry entry is released so a later lookup for the
            // same box creates a fresh provider.
            this.RemoveUIProviderNoRecycle(provider);
            UIRegistry.ReleaseUIProvider<FormattingSymbolUIProvider>(((FormattingSymbolUIProvider)provider).FormattingSymbolBox);
        }
    }
}
