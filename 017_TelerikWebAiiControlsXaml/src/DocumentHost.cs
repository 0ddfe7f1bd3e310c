/*
 * Gives tests the split container inside a document host, found by type each time the property is
 * read.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class DocumentHost : ContentControl, IDocumentHost
    {
        public RadSplitContainer SplitContainer
        {
            get
            {
                return this.Find.ByType<RadSplitContainer>();
            }
        }
    }
}
