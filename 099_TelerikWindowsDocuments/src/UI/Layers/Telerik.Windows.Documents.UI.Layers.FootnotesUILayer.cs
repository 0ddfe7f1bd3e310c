/*
 * Shows the footnotes of the section box in the current update context, giving each
 * FootnoteRangeStart one FootnoteUIProvider stored in UIRegistry. Unlike endnotes, footnotes are
 * always taken from the current section, whatever the document's layout mode.
 */
namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Automation;
    using Telerik.Windows.Documents.Model.Notes;
    using Telerik.Windows.Documents.UI.UIProviders;

    public class FootnotesUILayer : NotesUILayerBase
    {
        public override string Name
        {
            get
            {
                return DefaultUILayers.FootnotesLayer;
            }
        }

        /// <summary>
        /// Overridden to report false, while EndnotesUILayer keeps the ShouldClip value it inherits
        /// from the shared notes base.
        /// </summary>
        public override bool ShouldClip
        {
            get
            {
                return false;
            }
        }

        public FootnotesUILayer()
        {
            AutomationProperties.SetAutomationId(this.GetLayerUIElement(), this.Name);
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            if (this.CurrentUpdateContext == null)
            {
                return Enumerable.Empty<IUIProvider>();
            }

            return this.CurrentUpdateContext.CurrentSectionBox.GetFootnotes().Select(f => this.GetAssociatedUIProvider(f));
        }

        protected IUIProvider GetAssociatedUIProvider(FootnoteRangeStart footnoteStart)
        {
            FootnoteUIProvider provider = UIRegistry.GetUIProvider<FootnoteUIProvider>(footnoteStart);

            if (provider == null)
            {
                provider = new FootnoteUIProvider(footnoteStart);
                UIRegistry.RegisterUIProvider(footnoteStart, provider);
            }

            return provider;
        }

        protected override void RemoveUIProvider(IUIProvider provider)
        {
            // Removes the provider without recycling, then drops the registry entry keyed by the
            // footnote start, so the next lookup for that footnote creates a new provider.
            this.RemoveUIProviderNoRecycle(provider);
            UIRegistry.ReleaseUIProvider<FootnoteUIProvider>(((FootnoteUIProvider)provider).FootnoteStart);
        }
    }
}
