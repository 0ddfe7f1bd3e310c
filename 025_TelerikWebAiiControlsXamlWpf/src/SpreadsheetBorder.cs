/*
 * Reads the Canvas.Left and Canvas.Top attached properties of a spreadsheet border as doubles,
 * naming the WPF Canvas type and each property.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class SpreadsheetBorder : Border
    {
        public double CanvasLeft
        {
            get
            {
                return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        public double CanvasTop
        {
            get
            {
                return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }
    }
}
