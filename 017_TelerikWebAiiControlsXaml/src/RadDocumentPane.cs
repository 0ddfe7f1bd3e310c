/*
 * A distinct pane type for document panes; all behavior comes from RadPane.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{    
    public class RadDocumentPane : RadPane, IRadDocumentPane
    {
    }
}
