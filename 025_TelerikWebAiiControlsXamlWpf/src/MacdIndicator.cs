/*
 * Wraps a chart indicator that draws at least two paths and adds access to the second one,
 * Paths[1]. Its stroke colour is read fresh on every call. Its points are read once from the first
 * figure of its PathGeometry and kept in a field, so a later change to the element is not seen
 * through that list. If there are fewer than two paths, every second-path member throws on the
 * index.
 */
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using System.Collections.Generic;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Point = ArtOfTest.WebAii.Controls.Xaml.Wpf.Point;
using PathFigure = ArtOfTest.WebAii.Controls.Xaml.Wpf.PathFigure;
using PathGeometry = ArtOfTest.WebAii.Controls.Xaml.Wpf.PathGeometry;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Macd
	/// </summary>
	public class MacdIndicator : ContinuousSeriesBase
	{
	/// <summary>
	/// Last colour read by SecondIndicatorColor; it is overwritten on each get and read nowhere
	/// else.
	/// </summary>
	private			Color secondIndicatorColor;
        /// <summary>
        /// Points cache; it stays null until the first read and is never cleared afterwards.
        /// </summary>
        private List<Point> secondIndicatorPointsCollection;
		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public MacdIndicator() {}
		#endregion
        
		#region Properties
		
		public Color SecondIndicatorColor
        {
            get 
            {
                // The stroke has to be a SolidColorBrush to give a colour; any other stroke gives
                // null.
                var brush = Paths[1].Stroke as SolidColorBrush;
                secondIndicatorColor = brush == null ? null : brush.Color;
                return secondIndicatorColor;
            }
        }
		
		public string SecondIndicatorColorValue
        {
            get
            {
                // Formats the current second-path colour through Helper.GetColorRGBPatternValue on
                // each read.
                return Helper.GetColorRGBPatternValue(SecondIndicatorColor);
            }
        }
		
	public		List<PathFigure> SecondIndicatorFigures
        {
            get
            {
				// If Data is not a PathGeometry, the as-cast gives null and reading Figures throws
				// NullReferenceException.
				return (Paths[1].Data as PathGeometry).Figures;
            }
        }
		
		public List<Point> SecondIndicatorPointsCollection
        {
            get
            {
                if (secondIndicatorPointsCollection == null)
                {
                    // Reads only the first figure, ignoring any later ones; an empty Figures list
                    // throws at index 0.
                    secondIndicatorPointsCollection = GetPoints(SecondIndicatorFigures[0]).ToList();
                }
                return secondIndicatorPointsCollection;
            }
        }
		#endregion
		
		#region XamlTag
		public override string XamlTag
		{
			// Lowercase tag string for this indicator's element type.
			get { return "macdindicator"; }
		}
		#endregion
		
		#region Methods
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
			// Only forwards to the base and does not clear the cached points.
			base.AssignReference(reference);
			
        }
		#endregion
	}
}
