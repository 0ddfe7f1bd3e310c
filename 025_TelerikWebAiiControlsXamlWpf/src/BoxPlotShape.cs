/*
 * Maps the boxplotshape XAML tag to a Shape wrapper, so type searches such as those in
 * BoxPlotSeries can find and return it.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Runtime.CompilerServices;

    public class BoxPlotShape : ArtOfTest.WebAii.Controls.Xaml.Wpf.Shape
    {
        public BoxPlotShape()
        {
        }

        public override string XamlTag
        {
            get
            {
                return "boxplotshape";
            }
        }
    }
}
