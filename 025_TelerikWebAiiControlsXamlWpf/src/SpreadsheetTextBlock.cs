/*
 * Reads the position and text details of a text panel on a spreadsheet canvas: its Canvas.Left and
 * Canvas.Top attached values, its TextAlignment property and the TextBlock found among its
 * descendants.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class SpreadsheetTextBlock : Panel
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

        public TextBlock TextBlock
        {
            get
            {
                // Searched by type on every read; the result is not cached.
                return this.Find.ByType<TextBlock>();
            }
        }

        public TextAlignment TextAlignment
        {
            get
            {
                return this.GetProperty<TextAlignment>("TextAlignment");
            }
        }
    }
}
