using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// The vertical grid lines of a 2D chart area; the counterpart of ChartHorizontalGridLines2D.
    /// </summary>
    public class ChartVerticalGridLines2D : ContentControl
    {
        public override string XamlTag
        {
            get { return "verticalgridlines2d"; }
        }
    }
}
