/*
 * Re-expresses a pixel click point so that it hits the same screen spot relative to a different
 * Silverlight element. The point is given from some anchor of the original element's rectangle;
 * the result is a top-left offset within the new element's rectangle. Both rectangles are read
 * from the elements at call time and rounded to whole pixels. Each case adds the anchor's position
 * in the old bounds and subtracts the new bounds' top-left.
 */
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using Silverlight = ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.Extensions
{
	internal static class ActionPointExtensions
	{
		public static ActionPoint TransformTo(this ActionPoint point,
											  Silverlight.FrameworkElement originalBase,
											  Silverlight.FrameworkElement newBase)
		{
			Rectangle bounds = Rectangle.Round(originalBase.GetScreenRectangle());
			Rectangle newBounds = Rectangle.Round(newBase.GetScreenRectangle());
			// The result is always FromTopLeft in pixels; an OffsetReference not listed below
			// leaves X and Y as the constructor sets them.
			var adjustedPoint = new ActionPoint();

			switch (point.ClickUnitType)
			{
				case ActionPointUnitType.Pixels:
					adjustedPoint.ClickUnitType = ActionPointUnitType.Pixels;
					adjustedPoint.OffsetReference = OffsetReference.FromTopLeft;

					switch (point.OffsetReference)
					{
						case OffsetReference.FromCenter :
							// Example: old Left 100 and Width 50 put the centre at 125; with new
							// Left 110, X = 5 becomes 5 - (110 - 125) = 20, which is the same
							// screen x of 130.
							adjustedPoint.X = point.X - (newBounds.Left - (bounds.Left + bounds.Width / 2));
							adjustedPoint.Y = point.Y - (newBounds.Top - (bounds.Top + bounds.Height / 2));
							break;
						
						case OffsetReference.FromBottomCenter:
							adjustedPoint.X = point.X - (newBounds.Left - (bounds.Left + bounds.Width / 2));
							// Bottom anchors use Top + Height, so positive Y values from them
							// point below the old element.
							adjustedPoint.Y = point.Y - (newBounds.Top - (bounds.Top + bounds.Height));
							break;

						case OffsetReference.FromBottomLeft :
							adjustedPoint.X = point.X - (newBounds.Left - bounds.Left);
							adjustedPoint.Y = point.Y - (newBounds.Top - (bounds.Top + bounds.Height));
							break;

						case OffsetReference.FromBottomRight:
							adjustedPoint.X = point.X - (newBounds.Left - (bounds.Left + bounds.Width));
							adjustedPoint.Y = point.Y - (newBounds.Top - (bounds.Top + bounds.Height));
							break;

						case OffsetReference.FromLeft :
							adjustedPoint.X = point.X - (newBounds.Left - bounds.Left);
							adjustedPoint.Y = point.Y - (newBounds.Top - (bounds.Top + bounds.Height / 2));
							break;

						case OffsetReference.FromRight:
							adjustedPoint.X = point.X - (newBounds.Left - (bounds.Left + bounds.Width));
							adjustedPoint.Y = point.Y - (newBounds.Top - (bounds.Top + bounds.Height / 2));
							break;

						case OffsetReference.FromTopCenter :
							adjustedPoint.X = point.X - (newBounds.Left - (bounds.Left + bounds.Width / 2));
							adjustedPoint.Y = point.Y - (newBounds.Top - bounds.Top);
							break;

						case OffsetReference.FromTopLeft :
							adjustedPoint.X = point.X - (newBounds.Left - bounds.Left);
							adjustedPoint.Y = point.Y - (newBounds.Top - bounds.Top);
							break;

						case OffsetReference.FromTopRight:
							adjustedPoint.X = point.X - (newBounds.Left - (bounds.Left + bounds.Width));
							adjustedPoint.Y = point.Y - (newBounds.Top - bounds.Top);
							break;
					}
					break;

				default:
					// Only pixel units are converted; any other unit type throws.
					throw new System.NotSupportedException();
			}
			return adjustedPoint;
		}
	}
}
