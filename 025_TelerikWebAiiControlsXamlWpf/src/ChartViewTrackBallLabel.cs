/*
 * Wraps one TextBlock shown as a track ball label and reads its text, font size and foreground
 * colour from the element whenever asked.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class ChartViewTrackBallLabel  
	{
	public		ChartViewTrackBallLabel(TextBlock label)
		{
			Label = label;
		}	
	
		/// <summary>
		/// Set once in the constructor and read by every property below.
		/// </summary>
		public		TextBlock Label
		{ get; private set; }
	
		  
		public string LabelText
		{
			get
			{
				return Label.Text;
			}
		}
		
		
		public double LabelFontSize
		{
			get
			{
				return Label.FontSize;
			}
		}
		
		
		public Color LabelColor
		{
			get
			{
				// Gives a colour only for a SolidColorBrush foreground; anything else gives null.
				var brush = Label.Foreground as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;
			}
		}
	}		
}
