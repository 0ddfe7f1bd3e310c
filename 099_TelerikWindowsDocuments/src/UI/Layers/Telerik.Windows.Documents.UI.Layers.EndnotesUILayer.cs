/*
 * Shows endnotes by mapping each EndnoteRangeStart of the chosen section box to an
 * EndnoteUIProvider kept in UIRegistry. A provider is created and registered the first time its
 * endnote is seen. It is released from the registry on removal, so a later appearance of that
 * endnote builds a fresh provider.
 */
namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Automation;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model.Notes;
    using Telerik.Windows.Documents.UI.UIProviders;

    public class EndnotesUILayer : NotesUILayerBase
    {
        public override string Name
        {
            get 
            { 
                return DefaultUILayers.EndnotesLayer;
            }
        }

        public EndnotesUILayer()
        {
            // Tags the layer's element with its Name as the automation id, so UI automation can
            // locate this layer.
            AutomationProperties.SetAutomationId(this.GetLayerUIElement(), this.Name);
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            if (this.CurrentUpdateContext == null)
            {
                return Enumerable.Empty<IUIProvider>();
            }

            var document = this.CurrentUpdateContext.Presenter.Owner.Document;
            var currentSection = this.CurrentUpdateContext.CurrentSectionBox;

            // Outside the paged layout the endnotes are taken from the last section.
            if (document.LayoutMode != Model.DocumentLayoutMode.Paged)
            {
                // In any non-paged mode, the current section box is ignored in favor of the last
                // layout box of the document's last section. That box must be a SectionLayoutBox,
                // or the cast throws.
                currentSection = (SectionLayoutBox)document.Sections.Last.LastLayoutBox;
            }

            // Deferred: the endnotes are read and providers fetched only when the result is
            // enumerated.
            return currentSection.GetEndnotes().Select(f => this.GetAssociatedUIProvider(f));
        }

        protected IUIProvider GetAssociatedUIProvider(EndnoteRangeStart endnoteStart)
        {
            EndnoteUIProvider provider = UIRegistry.GetUIProvider<EndnoteUIProvider>(endnoteStart);

            if (provider == null)
            {
                provider = new EndnoteUIProvider(endnoteStart);
                UIRegistry.RegisterUIProvider(endnoteStart, provider);
            }

            return provider;
        }

        protected override void RemoveUIProvider(IUIProvider provider)
        {
            this.RemoveUIProviderNoRecycle(provider);
            UIRegistry.ReleaseUIProvider<EndnoteUIProvider>(((EndnoteUIProvider)provider).EndnoteStart);
        }
    }
}
