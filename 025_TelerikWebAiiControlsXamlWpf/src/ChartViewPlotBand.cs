/*
 * Wraps one Rectangle from a chart's visual tree as a plot band. Each get reads visibility, size,
 * Canvas position or brush colour straight from that element. Nothing is cached, so a value shows
 * the element as it is at the moment of reading. Colours come back only for solid brushes and are
 * null otherwise.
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
	public class ChartViewPlotBand  
	{
	/// <summary>
	/// Stores the rectangle without checks; if it is null, every getter below throws.
	/// </summary>
	public		ChartViewPlotBand(Rectangle plotband)
		{
			PlotBand = plotband;
		}	
	
		/// <summary>
		/// Set only by the constructor; the private setter stops callers from swapping the wrapped
		/// rectangle.
		/// </summary>
		public Rectangle PlotBand
		{ get; private set; }
	
		
		public Visibility Visibility
		{
			get 
			{
				return PlotBand.Visibility;
			}
		}	
	
		
		/// <summary>
		/// Returns the element's Height property, not its rendered ActualHeight; the same holds for
		/// the width below.
		/// </summary>
		public double PlotBandHeight
		{
			get 
			{			 
				return PlotBand.Height;				
			}		
		}	

	
		public double PlotBandWidth
		{
			get 
			{			 
				return PlotBand.Width;				
			}		
		}	
		
		
		public double CanvasLeft
        {
            get
            {
                // Looks up Canvas.Left by owner type name and property name and returns it as a
                // double: the band's horizontal offset inside its Canvas.
                return PlotBand.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }
		
		
		public double CanvasTop
        {
            get
            {
                // Same lookup for Canvas.Top, the vertical offset.
                return PlotBand.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }	
	
		
		/// <summary>
		/// Fill colour when the fill is a SolidColorBrush; a gradient fill or no fill gives null.
		/// </summary>
		public Color PlotBandFillColor
		{
			get 
			{			
				var brush = PlotBand.Fill as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;			
			}			
		}	

		
		/// <summary>
		/// Outline colour, following the same solid-brush rule as the fill.
		/// </summary>
		public Color PlotBandStrokeColor
		{
			get 
			{			
				var brush = PlotBand.Stroke as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;			
			}			
		}	
	}		
}
