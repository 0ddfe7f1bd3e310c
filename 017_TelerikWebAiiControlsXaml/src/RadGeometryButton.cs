/*
 * Button wrapper that adds no members, so it behaves exactly as its base Button.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadGeometryButton : Button
    {
        public RadGeometryButton()
        {
        }
    }
}
