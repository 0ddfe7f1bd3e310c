using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class DocumentWebLayoutPresenter : DocumentPresenterWrapperBase
    {
        public DocumentWebLayoutPresenter()
        {
            
        }

        /// <summary>
        /// In web layout there are no pages, and the layers sit under EditorCanvas instead of
        /// PageCanvas.
        /// </summary>
        protected override Canvas LayersCanvas
        {
            get
            {
                return EditorCanvas;
            }
        }

        private Canvas EditorCanvas
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("EditorCanvas");
            }
        }
    }
}
