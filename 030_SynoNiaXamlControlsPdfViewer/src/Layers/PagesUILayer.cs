/*
 * Shows one page through a single page provider, which is created on each Initialize, reported as
 * visible regardless of the viewport, and dropped by Clear.
 */
using System.Collections.Generic;
using SynoNia.Xaml.Controls.PdfViewer.UIProviders;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    internal class PagesUILayer : UIProviderLayerBase
    {
        private PageUIProvider pageProvider;

        public override string Name
        {
            get { return "PagesLayer"; }
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders(UILayerUpdateContext context)
        {
            // Yielded without any viewport test.
            yield return this.pageProvider;
        }

        public override void Initialize(UILayerInitializeContext context)
        {
            base.Initialize(context);

            this.pageProvider = new PageUIProvider(context);
        }

        public override void Clear()
        {
            base.Clear();

            this.pageProvider = null;
        }
    }
}
