/*
 * Wraps one TextBlock used as a series item label and reads its text, font size, foreground
 * colour, visibility and layout attached properties straight from that element. Every property
 * asks the element on demand with no caching. So two reads can differ if the label changes between
 * them. Canvas offsets are read as double.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class ChartViewSeriesItemLabel  
	{
	public		ChartViewSeriesItemLabel(TextBlock label)
		{
			Label = label;
		}	
	
		/// <summary>
		/// Assigned only by the constructor; a null label makes every getter below throw.
		/// </summary>
		public		TextBlock Label
		{ get; private set; }
	
		  
		public string LabelText
		{
			get
			{
				// The text exactly as the element holds it, with no trimming or formatting.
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
		
		/// <summary>
		/// Foreground colour when it is a SolidColorBrush; gradients and unset foregrounds give
		/// null.
		/// </summary>
		public Color LabelColor
		{
			get
			{
				var brush = Label.Foreground as SolidColorBrush;
                if (brush != null)
				{
                    return brush.Color;
				}
				return null;
			}
		}
		
		
		 #region Attached Properties

        /// <summary>
        /// Canvas Left
        /// </summary>
        public double CanvasLeft
        {
            get
            {
                // Looks up Canvas.Left by owner type name and property name strings, which have to
                // match the WPF names exactly.
                return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }
		
		
        /// <summary>
        /// Canvas Top
        /// </summary>
        public double CanvasTop
        {
            get
            {
                // Same lookup for Canvas.Top.
                return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }
		
		
        /// <summary>
        /// Z Index
        /// </summary>
        public int ZIndex
        {
            get
            {
                // Read as int, matching the type of Panel.ZIndex.
                return Label.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
            }
        }
        #endregion
		
		
		public Visibility Visibility
        {
            get
            {
                // Visibility as the wrapped element reports it at the moment of reading.
                return Label.Visibility;
            }
        }
	}		
}
