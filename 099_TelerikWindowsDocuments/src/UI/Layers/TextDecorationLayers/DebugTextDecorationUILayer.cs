/*
 * Draws debugging outlines over the visible text layout: a green 2-pixel rectangle for each
 * visible annotation marker box, and for each visible span box a gradient-stroked rectangle plus a
 * red baseline line. The gradient runs top to bottom. It starts with a color for the box's kind
 * and ends with a color that flips between cyan and blue whenever the box belongs to a different
 * Span than the previous one, so adjacent boxes of one span share an end color. The last span seen
 * is kept in the currSpan field across updates, while the flip flag restarts on each call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
	internal class DebugTextDecorationUILayer : DecorationUILayerBase
	{
		/// <summary>
		/// Compared by reference, so only a switch to another Span instance flips the alternating
		/// color.
		/// </summary>
		Span currSpan;

		public override string Name
		{
			get
			{
				return DefaultUILayers.DebugTextDecoration;
			}
		}

		public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
		{
			bool curr = false;

			Color startColor;
			Color color = System.Windows.Media.Colors.Cyan;
			foreach (AnnotationMarkerLayoutBox annotationMarkerBox in context.GetVisibleLayoutBoxes<AnnotationMarkerLayoutBox>())
			{
				System.Windows.Shapes.Rectangle annotationRect = new System.Windows.Shapes.Rectangle();
				// Markers get a width of at least 3 units so even very narrow markers stay
				// visible; otherwise the width is one less than the box.
				annotationRect.Width = Math.Max(3, annotationMarkerBox.ControlBoundingRectangle.Width - 1);
				annotationRect.Height = annotationMarkerBox.ControlBoundingRectangle.Height;
				annotationRect.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Green);
				annotationRect.StrokeThickness = 2;

				Canvas.SetTop(annotationRect, annotationMarkerBox.ControlBoundingRectangle.Top);
				Canvas.SetLeft(annotationRect, annotationMarkerBox.ControlBoundingRectangle.Left);

				this.AddDecorationElement(annotationRect);
			}

			foreach (SpanLayoutBox spanBox in context.GetVisibleTextLayoutBoxes())
			{
				System.Windows.Shapes.Rectangle rectangle = new System.Windows.Shapes.Rectangle();
				rectangle.Width = Math.Max(0, spanBox.ControlBoundingRectangle.Width - 1);
				rectangle.Height = spanBox.ControlBoundingRectangle.Height;

                // The top color encodes the box: magenta for decimal boxes, gray for left-to-right
                // spans, and red for everything else.
                if(spanBox.IsDecimal)
                {
                    startColor = System.Windows.Media.Colors.Magenta;
                }
                else if (spanBox.AssociatedSpan.FlowDirection == System.Windows.FlowDirection.LeftToRight)
                {                    
					startColor = System.Windows.Media.Colors.Gray;
                }
				else
				{
					startColor = System.Windows.Media.Colors.Red;
				}

				if (!object.ReferenceEquals(this.currSpan, spanBox.AssociatedSpan))
				{
					this.currSpan = spanBox.AssociatedSpan;
					// curr starts false on each call, so the first new span gets cyan, the next
					// blue, then cyan again.
					curr = !curr;

					if (curr)
					{
						color = System.Windows.Media.Colors.Cyan;
					}
					else
					{
						color = System.Windows.Media.Colors.Blue;
					}
				}

				LinearGradientBrush brush = new LinearGradientBrush();
				brush.StartPoint = new System.Windows.Point(.5, 0);
				brush.EndPoint = new System.Windows.Point(.5, 1);
				brush.GradientStops.Add(new GradientStop() { Color = startColor, Offset = 0 });
				brush.GradientStops.Add(new GradientStop() { Color = color, Offset = 1 });

				rectangle.Stroke = brush;
				rectangle.StrokeThickness = 1;

				Canvas.SetTop(rectangle, spanBox.ControlBoundingRectangle.Top);
				Canvas.SetLeft(rectangle, spanBox.ControlBoundingRectangle.Left);
				this.AddDecorationElement(rectangle);

				Line line = new Line();
				line.X1 = spanBox.ControlBoundingRectangle.Left;
				line.X2 = spanBox.ControlBoundingRectangle.Right - 1;
				// The line sits at the box's top plus BaselineOffset and marks the text baseline
				// across the box's width.
				line.Y1 = line.Y2 = spanBox.ControlBoundingRectangle.Top + spanBox.BaselineOffset;
				line.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Red);
				line.StrokeThickness = 1;
				this.AddDecorationElement(line);
			}
		}
	}
}
