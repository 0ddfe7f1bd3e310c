/*
 * Wraps a legend Path marker and reports its stroke thickness, the bounds of its geometry, and its
 * fill and stroke colors.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public class LegendPathItem : Control
	{
		public LegendPathItem(Path path)
		{
			this.Path = path;
		}

		public Path Path { get; private set; }

		public double StrokeThickness
		{
			get
			{ return Path.StrokeThickness; }
		}

		/// <summary>
		/// X, Y, Height and Width come from Path.Data.Bounds. They describe the geometry's bounding
		/// box, not the element's place on a Canvas.
		/// </summary>
		public double XValue { get{ return Path.Data.Bounds.X; } }

		public double YValue { get{ return Path.Data.Bounds.Y; } }

		public double Height{ get{ return Path.Data.Bounds.Height; } }

		public double Width{ get{ return Path.Data.Bounds.Width; } }

		public Color FillColor
		{
			get
			{
				// Returns null when the fill is missing or is not a solid color brush.
				var labelColor = Path.Fill as SolidColorBrush;
				if (labelColor != null)
					return labelColor.Color;
				else
					return null;
			}
		}

		public Color StrokeColor
		{
			get
			{
				var strokeColor = Path.Stroke as SolidColorBrush;
				if (strokeColor != null)
					return strokeColor.Color;
				else
					return null;
			}
		}
	}
}
