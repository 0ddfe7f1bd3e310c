/*
 * Exposes the canvas's Clip property, read from the live element as a GeometryGroup.
 */
using ArtOfTest.WebAii.Silverlight.UI;
using Canvas = ArtOfTest.WebAii.Controls.Xaml.Wpf.Canvas;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class SpreadsheetCanvas : Canvas
    {
        public GeometryGroup Clip
        {
            get
            {
                return this.GetProperty<GeometryGroup>("Clip");
            }
        }
    }
}
