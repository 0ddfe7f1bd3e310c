using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a control of type SpreadsheetRectangle.
    /// </summary>
    public class SpreadsheetRectangle : ArtOfTest.WebAii.Silverlight.UI.Rectangle
    {
        /// <summary>
        /// Gets Canvas.Left attached property value.
        /// </summary>
        public double CanvasLeft
        {
            get
            {
                // Reads the value the element carries for Canvas.Left, so it is only meaningful
                // when the rectangle is positioned inside a Canvas.
                return GetAttachedProperty<double>(@"System.Windows.Controls.Canvas", @"Left");
            }
        }

        /// <summary>
        /// Gets Canvas.Top attached property value.
        /// </summary>
        public double CanvasTop
        {
            get
            {
                // Reads Canvas.Top in the same way as CanvasLeft; both together give the
                // rectangle's offset within its parent canvas.
                return GetAttachedProperty<double>(@"System.Windows.Controls.Canvas", @"Top");
            }
        }
    }
}
