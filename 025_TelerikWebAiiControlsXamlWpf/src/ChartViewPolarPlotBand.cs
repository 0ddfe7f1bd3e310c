/*
 * Wraps one Path drawn as a polar plot band and reads its visibility, stroke thickness, brush
 * colours and geometry bounds on each access. Position and size come from Data.Bounds, the box
 * that encloses the path's geometry, rather than from Canvas attached properties. So X, Y, width
 * and height describe the extent of the shape itself.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class ChartViewPolarPlotBand  
	{
	/// <summary>
	/// Stores the path as given; a null path makes every getter below throw.
	/// </summary>
	public		ChartViewPolarPlotBand(Path plotband)
		{
			PlotBand = plotband;
		}	
	
		public Path PlotBand
		{ get; private set; }
	

		public Visibility Visibility
		{
			get 
			{
				return PlotBand.Visibility;
			}
		}	
	
		
		public double PlotBandStrokeThickness
		{
			get 
			{			 
				return PlotBand.StrokeThickness;				
			}		
		}			
	
	
		/// <summary>
		/// Left edge of the geometry's bounding box; each read goes back to Data, so a path without
		/// Data throws here.
		/// </summary>
		public double PlotBandXValue
		{
			get 
			{			 
				return PlotBand.Data.Bounds.X;				
			}		
		}	
		
		
		/// <summary>
		/// Top edge of the same bounding box.
		/// </summary>
		public double PlotBandYValue
		{
			get 
			{			 
				return PlotBand.Data.Bounds.Y;				
			}		
		}		
		
		
		/// <summary>
		/// Height of the geometry's bounding box, not the element's layout height.
		/// </summary>
		public double PlotBandHeight
		{
			get 
			{			 
				return PlotBand.Data.Bounds.Height;				
			}		
		}	

	
		/// <summary>
		/// Width of the geometry's bounding box.
		/// </summary>
		public double PlotBandWidth
		{
			get 
			{			 
				return PlotBand.Data.Bounds.Width;				
			}		
		}
		
	
		public Color PlotBandFillColor
		{
			get 
			{			
				// Fill colour only for a SolidColorBrush; any other fill gives null.
				var brush = PlotBand.Fill as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;			
			}			
		}	

		
		public Color PlotBandStrokeColor
		{
			get 
			{			
				// Stroke colour, following the same solid-brush rule.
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
