using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class DocumentPagePresenter : DocumentPresenterWrapperBase
    {
        public DocumentPagePresenter()
        {
            
        }

        /// <summary>
        /// In page layout the layer canvases are found under the canvas with automation id
        /// PageCanvas.
        /// </summary>
        protected override Canvas LayersCanvas
        {
            get
            {
                return PageCanvas;
            }
        }

        private Canvas PageCanvas
        {
            get
            {
                // Searched anew on every access, so each call reflects the current visual tree.
                return this.Find.ByAutomationId<Canvas>("PageCanvas");
            }
        }

        public Canvas HeaderFooterLayer
        {
            get
            {
                // Like every layer lookup, this returns null when the page has no child with this
                // automation id.
                return GetLayerCanvasByAutomationId("HeaderFooterLayer");
            }
        }

        public Canvas HeaderFooterOverlayLayer
        {
            get
            {
                return GetLayerCanvasByAutomationId("HeaderFooterOverlayLayer");
            }
        }

        public RadRichTextBox Header
        {
            get
            {
                // Throws or fails inside Find if no HeaderPresenter exists; unlike the layer
                // getters it does not return null.
                return this.Find.ByType("HeaderPresenter").Find.ByType<RadRichTextBox>();
            }
        }

        public RadRichTextBox Footer
        {
            get
            {
                return this.Find.ByType("FooterPresenter").Find.ByType<RadRichTextBox>();
            }
        }
    }
}
