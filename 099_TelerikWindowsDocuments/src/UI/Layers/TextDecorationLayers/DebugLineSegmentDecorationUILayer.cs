/*
 * Draws a red one-pixel outline around each paragraph line segment that has visible text, for
 * debugging line layout. UpdateUIViewPortOverride walks the visible span boxes in order and groups
 * runs of consecutive boxes that share the same LineSegmentInfo instance. While a group is open it
 * keeps the lowest top and the greatest height. When the segment changes, or the loop ends, the
 * group is closed into a rectangle and handed to AddRect, which places a Rectangle shape on the
 * canvas.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    internal class DebugLineSegmentDecorationUILayer : DecorationUILayerBase
    {
        public override string Name
        {
            get
            {
                return DefaultUILayers.DebugLineSegmentDecoration;
            }
        }

        void AddRect(Rect rect)
        {
            Rectangle rectangle = new Rectangle();
            rectangle.Width = rect.Width;
            rectangle.Height = rect.Height;
            rectangle.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Red);
            rectangle.StrokeThickness = 1;

            System.Windows.Controls.Canvas.SetTop(rectangle, rect.Top);
            System.Windows.Controls.Canvas.SetLeft(rectangle, rect.Left);

            this.AddDecorationElement(rectangle);
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            ParagraphLineSegmentInfo lastSegment = null;
            // Rect.Empty reports IsEmpty, so the first segment change closes nothing. Later groups
            // start as new Rect() with Y at double.MaxValue, which marks that no span has been
            // merged into them yet.
            Rect currentRect = Rect.Empty;

            foreach (SpanLayoutBox spanBox in context.GetVisibleTextLayoutBoxes())
            {
                if (!object.ReferenceEquals(lastSegment, spanBox.LineSegmentInfo))
                {
                    if (!currentRect.IsEmpty && currentRect.Y != double.MaxValue)
                    {
                        if (lastSegment.Paragraph.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                        {
                            // For right-to-left paragraphs ArrangeStartX is used as the segment's
                            // right edge, so the left edge is ArrangeStartX minus TotalWidth; for
                            // example, 300 and 120 give X 180.
                            currentRect.X = lastSegment.ArrangeStartX - lastSegment.TotalWidth;
                        }
                        else
                        {
                            currentRect.X = lastSegment.ArrangeStartX;
                        }

                        // The left edge of the paragraph's first layout box is added to the
                        // segment offset to get the control position.
                        currentRect.X += lastSegment.Paragraph.FirstLayoutBox.ControlBoundingRectangle.Left;

                        // WPF's Rect.Width setter rejects negative values, so segments with a
                        // negative TotalWidth are skipped instead of drawn.
                        if (!(lastSegment.TotalWidth < 0))
                        {
                            currentRect.Width = lastSegment.TotalWidth;
                            this.AddRect(currentRect);
                        }
                    }

                    currentRect = new Rect();
                    currentRect.Y = double.MaxValue;
                    lastSegment = spanBox.LineSegmentInfo;
                }

                // Height and top are folded across the group: spans with tops 10 and 12 and
                // heights 15 and 20 give Y 10 and Height 20.
                currentRect.Height = Math.Max(currentRect.Height, spanBox.ControlBoundingRectangle.Height);
                currentRect.Y = Math.Min(currentRect.Y, spanBox.ControlBoundingRectangle.Top);
            }

            // Closes the last open group, which the loop never closes itself because no further
            // segment change follows it.
            if (!currentRect.IsEmpty && currentRect.Y != double.MaxValue)
            {
                if (lastSegment.Paragraph.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                {
                    currentRect.X = lastSegment.ArrangeStartX - lastSegment.TotalWidth;
                }
                else
                {
                    currentRect.X = lastSegment.ArrangeStartX;
                }

                currentRect.X += lastSegment.Paragraph.FirstLayoutBox.ControlBoundingRectangle.Left;
                currentRect.Width = lastSegment.TotalWidth;

                this.AddRect(currentRect);
            }
        }
    }
}
