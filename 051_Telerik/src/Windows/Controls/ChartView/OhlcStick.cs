/*
 * Builds the stick geometry for one OHLC data point: a vertical line across the layout slot's
 * height, a left tick at the open position and a right tick at the close position. UpdateGeometry
 * reads the slot size and values from the data point and skips all work when they match the
 * previous call. Otherwise it asks BuildBlurryPixelsContext for half-pixel offsets that line the
 * strokes up with device pixels.
 */
using System;
using System.Windows.Media;
namespace Telerik.Windows.Controls.ChartView
{
	
	public class OhlcStick : OhlcShape
	{
		internal override void UpdateGeometry()
		{
			if (this.dataPoint == null)
			{
				// Resetting the cached context ensures the next call that has a data point
				// rebuilds, instead of matching a stale context.
				this.previousDefiningGeometryContext = default(OhlcShape.DefiningGeometryContext);
				this.definingGeometry = new PathGeometry();
				return;
			}
			PathGeometry pathGeometry = new PathGeometry();
			Telerik.Charting.NumericalAxisOhlcPlotInfo numericalPlot = this.dataPoint.numericalPlot;
			double height = this.dataPoint.layoutSlot.Height;
			double width = this.dataPoint.layoutSlot.Width;
			OhlcShape.DefiningGeometryContext definingGeometryContext = new OhlcShape.DefiningGeometryContext(width, height, this.dataPoint.Low, this.dataPoint.High, this.dataPoint.Open, this.dataPoint.Close);
			// The same slot size and the same low, high, open and close mean the current geometry
			// is still valid, so nothing is reassigned or invalidated.
			if (this.previousDefiningGeometryContext.Equals(definingGeometryContext))
			{
				return;
			}
			this.previousDefiningGeometryContext = definingGeometryContext;
			double openPosition = numericalPlot.PhysicalOpen;
			double closePosition = numericalPlot.PhysicalClose;
			// Rounds half the width to a whole pixel. For example, a width of 7 gives 4 and a
			// width of 6 gives 3.
			double centerPosition = (int)(0.5 * width + 0.5);
			// Fix1 shifts the center x, Fix2 and Fix3 shift the open and close y, Fix4 offsets the
			// tick x ends and Fix5 insets both ends of the vertical line.
			OhlcShape.BlurryPixelsContext blurryPixelsContext = this.BuildBlurryPixelsContext(openPosition, closePosition, height);
			openPosition += blurryPixelsContext.Fix2;
			centerPosition += blurryPixelsContext.Fix1;
			closePosition += blurryPixelsContext.Fix3;
			PathFigure pathFigure = new PathFigure();
			pathFigure.IsClosed = false;
			pathFigure.StartPoint = new global::System.Windows.Point(centerPosition, blurryPixelsContext.Fix5);
			LineSegment value = new LineSegment
			{
				Point = new global::System.Windows.Point(centerPosition, height - blurryPixelsContext.Fix5)
			};
			pathFigure.Segments.Add(value);
			pathGeometry.Figures.Add(pathFigure);
			pathFigure = new PathFigure();
			pathFigure.IsClosed = false;
			pathFigure.StartPoint = new global::System.Windows.Point(blurryPixelsContext.Fix4, openPosition);
			value = new LineSegment
			{
				Point = new global::System.Windows.Point(centerPosition, openPosition)
			};
			pathFigure.Segments.Add(value);
			pathGeometry.Figures.Add(pathFigure);
			pathFigure = new PathFigure();
			pathFigure.IsClosed = false;
			pathFigure.StartPoint = new global::System.Windows.Point(centerPosition, closePosition);
			value = new LineSegment
			{
				Point = new global::System.Windows.Point(width + blurryPixelsContext.Fix4, closePosition)
			};
			pathFigure.Segments.Add(value);
			pathGeometry.Figures.Add(pathFigure);
			this.definingGeometry = pathGeometry;
			base.InvalidateVisual();
		}
		internal OhlcShape.BlurryPixelsContext BuildBlurryPixelsContext(double leftTickValue, double rightTickValue, double boxHeight)
		{
			// Example: thickness 2 without snapping gives 0.5 for the center and the ticks, but a
			// tick whose value equals boxHeight gets -0.5 so it stays inside the box. Thickness 2
			// with snapping gives all zeros.
			bool isEvenThickness = this.StrokeThickness % 2.0 == 0.0;
			double centerFix;
			double leftTickFix;
			double rightTickFix;
			double horizontalFix;
			double verticalFix;
			if (isEvenThickness)
			{
				bool noSnapping = !this.SnapsToDevicePixels;
				centerFix = (double)(noSnapping ? 1 : 0) / 2.0;
				leftTickFix = ((leftTickValue == boxHeight) ? (-centerFix) : centerFix);
				rightTickFix = ((rightTickValue == boxHeight) ? (-centerFix) : centerFix);
				horizontalFix = (double)(noSnapping ? 1 : 0) / 2.0;
				verticalFix = horizontalFix;
			}
			else
			{
				// In this branch isEvenThickness is false, so the flag equals SnapsToDevicePixels.
				// Thickness 1 with snapping gives center and tick offsets of 0.5 and edge offsets
				// of 0; without snapping it is the reverse.
				bool shiftToHalfPixel = this.SnapsToDevicePixels ^ isEvenThickness;
				centerFix = (double)(shiftToHalfPixel ? 1 : 0) / 2.0;
				leftTickFix = centerFix;
				rightTickFix = centerFix;
				horizontalFix = (double)(shiftToHalfPixel ? 0 : 1) / 2.0;
				verticalFix = horizontalFix;
			}
			return new OhlcShape.BlurryPixelsContext(centerFix, leftTickFix, rightTickFix, horizontalFix, verticalFix);
		}
	}
}
