using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for RadTreeMapPanel, the panel of a tree map's items (the Silverlight side; the WPF wrapper is
    /// part 025's).
    /// </summary>
    public class RadTreeMapPanel : Control
    {
        public override string XamlTag
        {
            get { return "radtreemappanel"; }
        }
    }
}
