namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.UI.UIProviders;

    /// <summary>
    /// Represents a <see cref="IUILayer"/> that displays the lines in a document.
    /// </summary>
    public class LineDocumentUILayer : ProviderUILayerBase
    {
        /// <summary>
        /// Gets the Layer's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.LinesDocumentLayer;
            }
        }

        /// <summary>
        /// Removes the UIProvider.
        /// </summary>
        /// <param name="lineProvider">The line provider.</param>
        protected override void RemoveUIProvider(IUIProvider lineProvider)
        {
            // Removal releases the registry entry keyed by the line info, matching the key used
            // when the provider was registered.
            this.RemoveUIProviderNoRecycle(lineProvider);
            LineUIProvider provider = (LineUIProvider)lineProvider;
            UIRegistry.ReleaseUIProvider<LineUIProvider>(provider.ParagraphLineInfo);
        }

        /// <summary>
        /// Enumerates the visible UIProviders.
        /// </summary>
        /// <returns>The enumerable of visible UIProviders.</returns>
        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            // Several span boxes on one line yield the same line info, so that line is returned
            // more than once; the registry hands back the same provider each time.
            IEnumerable<ParagraphLineInfo> lineInfos = this.CurrentUpdateContext.GetVisibleLayoutBoxes()
                .Where(layoutBox => layoutBox.HasVisualRepresentation && layoutBox is SpanLayoutBox)
                .Select(layoutBox => ((SpanLayoutBox)layoutBox).LineInfo);

            foreach (ParagraphLineInfo info in lineInfos)
            {
                IUIProvider provider = this.GetAssociatedUIProvider(info);
                yield return provider;
            }
        }

        /// <summary>
        /// Gets the associated UIProvider.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <returns>The associated UIProvider.</returns>
        private IUIProvider GetAssociatedUIProvider(ParagraphLineInfo info)
        {
            // Providers are keyed by line info rather than by span box, so all spans of one line
            // share a single provider.
            LineUIProvider uiProvider = UIRegistry.GetUIProvider<LineUIProvider>(info);
            if (uiProvider == null)
            {
                uiProvider = new LineUIProvider(info);
                UIRegistry.RegisterUIProvider<LineUIProvider>(info, uiProvider);
            }

            return uiProvider;
        }
    }
}
