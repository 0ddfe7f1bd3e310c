/*
 * Supplies the UI providers for tab leader symbols in the visible part of the layout.
 * EnumerateVisibleProviders filters the current update context's visible layout boxes with
 * IsTabLeader, and GetAssociatedUIProvider either reuses the TabLeaderSymbolUIProvider that
 * UIRegistry holds for that symbol box or creates and registers a new one. RemoveUIProvider
 * removes the provider without recycling it and then releases its registry entry, keyed by the
 * same symbol box.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    public class TabLeaderUILayer : ProviderUILayerBase
    {
        public override string Name
        {
            get
            {
                return DefaultUILayers.TabLeaderUILayer;
            }
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders()
        {
            // With no current update context the enumeration yields no providers at all.
            if (this.CurrentUpdateContext != null)
            {
                foreach (var box in this.CurrentUpdateContext.GetVisibleLayoutBoxes().Where(this.IsTabLeader))
                {
                    // The cast cannot fail, because IsTabLeader only accepts
                    // FormattingSymbolLayoutBox instances.
                    var symbolBox = (FormattingSymbolLayoutBox)box;

                    var provider = this.GetAssociatedUIProvider(symbolBox);
                    
                    yield return provider;
                }
            }
        }

        bool IsTabLeader(LayoutBox box)
        {
            FormattingSymbolLayoutBox symbolBox = box as FormattingSymbolLayoutBox;

            if (symbolBox == null)
            {
                return false;
            }

            // A symbol box counts only when it has a tab stop and that tab stop's leader is
            // something other than None.
            return symbolBox.TabStop != null && symbolBox.TabStop.TabStopLeader != Model.TabStopLeader.None;
        }

        protected TabLeaderSymbolUIProvider GetAssociatedUIProvider(FormattingSymbolLayoutBox symbolBox)
        {
            var provider = UIRegistry.GetUIProvider<TabLeaderSymbolUIProvider>(symbolBox);
            // The first request for a box creates and registers its provider, and later requests
            // for the same box get that registered instance back.
            if (provider == null)
            {
                provider = new TabLeaderSymbolUIProvider(symbolBox);
                UIRegistry.RegisterUIProvider(symbolBox, provider);
            }

            return provider;
        }


        protected override void RemoveUIProvider(IUIProvider provider)
        {
            this.RemoveUIProviderNoRecycle(provider);
            // The cast assumes the provider came from this layer; the release uses the same symbol
            // box that was the key at registration.
            UIRegistry.ReleaseUIProvider<TabLeaderSymbolUIProvider>(((TabLeaderSymbolUIProvider)provider).FormattingSymbolBox);
        }
    }
}
