/*
 * Wraps one Rectangle drawn as a chart strip line and reads its visibility, size, Canvas offsets
 * and fill colour from that element on each get. StriplineColorValue passes StriplineColor on to
 * Helper.GetColorRGBPatternValue, so a fill that is not solid reaches the helper as null.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class ChartViewStriplines  
	{
	/// <summary>
	/// Stores the rectangle without validation, so a null stripline only shows up when a property
	/// is read.
	/// </summary>
	public		ChartViewStriplines(Rectangle stripline)
		{
			Stripline = stripline;
		}
	
		public Visibility Visibility
		{
			get 
			{
				return Stripline.Visibility;
			}
		}		
	
		public Rectangle Stripline
		{ get; private set; }
	
		public double StriplineHeight
		{
			get
			{
				// Declared Height of the rectangle, not its rendered ActualHeight.
				return Stripline.Height;
			}
		}
		
		public double StriplineWidth
		{
			get
			{
				return Stripline.Width;
			}
		}
		
		
		public double CanvasLeft
        {
            get
            {
                // Canvas.Left attached value: the strip's horizontal offset within its Canvas.
                return Stripline.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }
		
		
		public double CanvasTop
        {
            get
            {
                // Canvas.Top attached value: the strip's vertical offset.
                return Stripline.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }
		
		
		public Color StriplineColor
		{
			get 
			{			
				// Fill colour for a SolidColorBrush; any other kind of fill gives null.
				var brush = Stripline.Fill as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;			
			}
		}
	 
		public string StriplineColorValue
		{
			get
			{
				// Worked out again from the element on every read.
				return Helper.GetColorRGBPatternValue(StriplineColor);
			}
		}	
	}		
}
