/*
 * Keeps at most one UI provider per provider type for each document element, and supplies pooled
 * run and text block objects whose concrete classes depend on the current rendering mode.
 * Providers are stored in a two-level dictionary with the element as the outer key and the generic
 * argument T as the inner key. Registering, looking up and releasing must therefore use the same T
 * for the same element. Releasing calls the provider's ReleaseElements before dropping it and
 * discards an element's entry once it holds no providers. Runs and text blocks all come from the
 * one ObjectPool created with the registry.
 */
namespace Telerik.Windows.Documents.UI
{
    using System;
    using System.Collections.Generic;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.UI.TextBlocks;
    using Telerik.Windows.Documents.UI.TextBlocks.Direct2D;
    using Telerik.Windows.Documents.UI.TextBlocks.PropertyCache;
    using Telerik.Windows.Documents.UI.UIProviders;
    using Telerik.Windows.Documents.Utils;

    /// <summary>
    /// Database that holds UI providers for document elements.
    /// </summary>
    public class UIProviderRegistry
    {
        /// <summary>
        /// Outer keys are compared with the element's default equality. An inner dictionary remains
        /// only while it holds at least one provider, because ReleaseUIProvider removes empty ones.
        /// </summary>
        private readonly Dictionary<object, Dictionary<Type, IUIProvider>> registry = new Dictionary<object, Dictionary<Type, IUIProvider>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="UIProviderRegistry"/> class.
        /// </summary>
        public UIProviderRegistry()
        {
            // The mode is read once here. Changing it later affects only later CreateRun and
            // CreateTextBlock calls.
            this.TextBlockRenderingMode = RadRichTextBox.DefaultTextRenderingMode;
            this.ObjectPool = new ObjectPool();
        }

        internal ObjectPool ObjectPool { get; private set; }
        internal TextBlockRenderingMode TextBlockRenderingMode { get; set; }

        /// <summary>
        /// Gets the UI provider.
        /// </summary>
        /// <typeparam name="T">The type of the generic parameter.</typeparam>
        /// <param name="documentElement">The document element.</param>
        /// <returns>The UI provider.</returns>
        public T GetUIProvider<T>(object documentElement) where T : class, IUIProvider
        {
            Dictionary<Type, IUIProvider> uiProvidersDatabase;
            if (!this.registry.TryGetValue(documentElement, out uiProvidersDatabase))
            {
                // Returns null both when the element has no entry and when it has no provider for
                // T.
                return default(T);
            }

            Type uiProviderType = typeof(T);
            IUIProvider uiProvider;
            uiProvidersDatabase.TryGetValue(uiProviderType, out uiProvider);

            return uiProvider as T;
        }

        /// <summary>
        /// Registers the UI provider.
        /// </summary>
        /// <typeparam name="T">The type of the generic parameter.</typeparam>
        /// <param name="documentElement">The document element.</param>
        /// <param name="uiProvider">The UI provider.</param>
        public void RegisterUIProvider<T>(object documentElement, T uiProvider) where T : class, IUIProvider
        {
            Dictionary<Type, IUIProvider> uiProvidersDatabase;
            if (!this.registry.TryGetValue(documentElement, out uiProvidersDatabase))
            {
                uiProvidersDatabase = new Dictionary<Type, IUIProvider>();
                this.registry.Add(documentElement, uiProvidersDatabase);
            }

            Type uiProviderType = typeof(T);
            // Dictionary.Add throws ArgumentException if a provider is already registered for T on
            // this element, so the old provider must be released before another of the same T is
            // registered.
            uiProvidersDatabase.Add(uiProviderType, uiProvider);
        }

        /// <summary>
        /// Releases the UI provider.
        /// </summary>
        /// <typeparam name="T">The type of the generic parameter.</typeparam>
        /// <param name="documentElement">The document element.</param>
        public void ReleaseUIProvider<T>(object documentElement) where T : class, IUIProvider
        {
            // Both indexers throw KeyNotFoundException when the element or T was never registered,
            // unlike GetUIProvider, which returns null.
            Dictionary<Type, IUIProvider> uiProvidersDatabase = this.registry[documentElement];

            Type uiProviderType = typeof(T);

            IUIProvider uiProvider = uiProvidersDatabase[uiProviderType];
            // The provider releases its elements before it leaves the registry.
            uiProvider.ReleaseElements();
            uiProvidersDatabase.Remove(uiProviderType);

            if (uiProvidersDatabase.Count == 0)
            {
                this.registry.Remove(documentElement);
            }
        }

        internal IRadRun CreateRun(ObjectPool.PoolId poolId)
        {
            IRadRun toCreate = null;
            // Only Direct2D and TextBlockWithPropertyCaching have cases. Any other mode leaves
            // toCreate null for the Guard check below.
            switch (this.TextBlockRenderingMode)
            {
                case TextBlockRenderingMode.Direct2D:
                    toCreate = this.ObjectPool.CreateObject<RadRun>(poolId);
                    break;

                case TextBlockRenderingMode.TextBlockWithPropertyCaching:
                    toCreate = this.ObjectPool.CreateObject<RunProperties>(poolId);
                    break;
            }

            Guard.ThrowExceptionIfNull(toCreate, "Cannot create run");
            return toCreate;
        }

        internal IRadTextBlock CreateTextBlock()
        {
            IRadTextBlock toCreate = null;

            switch (this.TextBlockRenderingMode)
            {
                case TextBlockRenderingMode.Direct2D:
                    var direct2DTextBlock = this.ObjectPool.CreateObject<TextBlocks.Direct2D.RadTextBlock>(ObjectPool.PoolId.TextBlockPool);
                    // Formatting properties are cleared on every created text block, so it starts
                    // clean even if the pool hands back one used before.
                    direct2DTextBlock.ClearFormattingProperties();
                    toCreate = direct2DTextBlock;
                    break;

                case TextBlockRenderingMode.TextBlockWithPropertyCaching:
                    var cachedTextBlock = this.ObjectPool.CreateObject<TextBlocks.PropertyCache.RadTextBlock>(ObjectPool.PoolId.TextBlockPool);
                    cachedTextBlock.ClearFormattingProperties();
                    toCreate = cachedTextBlock;
                    break;
            }

            Guard.ThrowExceptionIfNull(toCreate, "Cannot create TextBlock");
            // This call comes after the Guard check because toCreate stays null until a case
            // matches. Clearing inlines here also keeps an earlier use's content out of the
            // returned block.
            toCreate.ClearInlines();
            return toCreate;
        }
    }
}
