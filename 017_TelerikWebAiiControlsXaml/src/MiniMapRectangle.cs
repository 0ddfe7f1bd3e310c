using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Wraps the rectangle of a mini map to expose its size and canvas position.
	/// </summary>
	public class MiniMapRectangle
	{		
		public MiniMapRectangle(Rectangle rect)
		{
			this.Rectangle = rect;
		}

		public Rectangle Rectangle { get; private set; }

		public double RectangleHeight
		{
			get
			{
				// The set Height, which can be NaN when only layout sizes the rectangle.
				return this.Rectangle.Height;
			}
		}

		public double RectangleWidth
		{
			get
			{
				return this.Rectangle.Width;
			}
		}

		// Return the left value of the Canvas control that the this miniMap rectangle is placed
		public double CanvasLeft
		{
			get
			{
				return this.Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
			}
		}


		// Return the top value of the Canvas control that the MiniMap rectangle is placed
		public double CanvasTop
		{
			get
			{
				return this.Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
			}
		}
	}
}
