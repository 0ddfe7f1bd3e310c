using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A bar series of a RadCartesianChart.
    /// </summary>
    public class BarSeries : Control
    {
        public override string XamlTag
        {
            get { return "barseries"; }
        }
    }

    /// <summary>
    /// A scatter point series of a RadCartesianChart.
    /// </summary>
    public class ScatterPointSeries : Control
    {
        public override string XamlTag
        {
            get { return "scatterpointseries"; }
        }
    }
}
