/*
 * Wraps a single legend TextBlock and reads its text, font size, foreground color and Canvas
 * position straight from it on every access.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public class LegendLabel : Control
	{
		public LegendLabel(TextBlock label)
		{
			this.Label = label;
		}

		public TextBlock Label { get; private set; }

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
				var labelColor = Label.Foreground as SolidColorBrush;
				// Returns null unless the foreground is a solid color brush.
				if (labelColor != null)
					return labelColor.Color;
				else
					return null;
			}
		}

		public double CanvasLeft
		{
			get
			{
				// Reads the Canvas.Left attached property that the label's element carries.
				return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
			}
		}

		public double CanvasTop
		{
			get
			{
				return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
			}
		}
	}
}
