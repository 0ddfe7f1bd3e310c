/*
 * Wraps a WPF rectangle and reports where it sits on a canvas by reading its Canvas.Left and
 * Canvas.Top attached properties as doubles.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using Wpf = ArtOfTest.WebAii.Controls.Xaml.Wpf;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{    
    public class SpreadsheetRectangle : ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle
    {
		public double CanvasLeft
		{
		   get
		   {
					// Reads the attached property by naming its owner type and property name.
					return base.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
		   }	
		}
		public double CanvasTop
		{
		   get
		   {
					return base.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
		   }	
		}

		public SpreadsheetRectangle() : base() { }

    }
}
