/*
 * Wraps one Polygon drawn as a triangle scatter point and exposes its declared size and its fill
 * colour, both as a colour object and as text from Helper.GetColorRGBPatternValue.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Polygon = ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class TriangleScatterPoint  
	{
		/// <summary>
		/// Stores the polygon without checks; a null triangle makes every getter throw.
		/// </summary>
		public TriangleScatterPoint(Polygon triangle)
		{
			Triangle = triangle;
		}	
	
		public Polygon Triangle
		{ get; private set; }
	

		/// <summary>
		/// Width and Height are the polygon's set properties, not ActualWidth or ActualHeight.
		/// </summary>
		public double Width
		{
			get 
			{
				return Triangle.Width;
			}
		}
	
		
		public double Height
		{
			get 
			{ 
				return Triangle.Height;
			}
		}	
		
		
		public Color TriangleScatterPointColor
		{
			get 
			{			
				// Null unless the fill is a SolidColorBrush.
				var brush = Triangle.Fill as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;					
			}		
		}	

		
		public string TriangleScatterPointColorValue
		{
			get
			{
				// Passes TriangleScatterPointColor, which may be null, to the helper on each read.
				return Helper.GetColorRGBPatternValue(TriangleScatterPointColor);
			}		
		}			
	}		
}
