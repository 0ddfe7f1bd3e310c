/*
 * Wraps one Rectangle used as a point marker and reads its size and fill colour from the element
 * on every get.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{		
	public class ChartViewRectanglePointMark  
	{			
	public		ChartViewRectanglePointMark(Rectangle rectangle)
		{
			Rectangle = rectangle;
		}	
	
		public Rectangle Rectangle
		{ get; private set; }
	

		
		/// <summary>
		/// Width and Height are the rectangle's set properties, not ActualWidth or ActualHeight.
		/// </summary>
		public double Width
		{
			get 
			{
				return Rectangle.Width;
			}
		}	
	
		
		public double Height
		{
			get 
			{
				return Rectangle.Height;
			}
		}	
				
		
		/// <summary>
		/// Fill colour when the fill is a SolidColorBrush; any other brush, or none, gives null.
		/// </summary>
		public Color RectanglePMColor
		{
			get 
			{			
				var brush = Rectangle.Fill as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;					
			}		
		}					
	}		
}
