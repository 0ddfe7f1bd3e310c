/*
 * For every visible document element whose properties carry revisions, a text description of its
 * revision formatting is stacked down the right side of the current section box. A connector line
 * runs from each description to the element's first layout box. Every layout box of those elements
 * is outlined as a rectangle figure in one shared path, which is added after the loop. currentY
 * carries the measured height of the descriptions placed so far, so each new description starts
 * below the previous one.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    public class FormattingRevisionDecorationUILayer : DecorationUILayerBase
    {
        private static readonly Brush HighlightBrush = new SolidColorBrush(Color.FromArgb(100, 200,100,0));
        private static readonly Brush StrokeBrush = new SolidColorBrush(Color.FromArgb(100, 100, 240, 70));
        private IDocumentEditorPresenterContainer editor;

        public override string Name
        {
            get { return DefaultUILayers.FormattingRevisionDecorationUILayer; }
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            editor = context.Presenter.Owner;

            Path path = new Path();
            path.Fill = HighlightBrush;
            path.Stroke = StrokeBrush;
            path.StrokeThickness = 1;
            double currentY = 0;

            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.FillRule = FillRule.Nonzero;
            path.Data = pathGeometry;

            // Distinct is needed because an element that spans several visible boxes would
            // otherwise get one description per box, and its rectangles, which come from all of
            // its associated boxes, would be drawn once per box.
            var se = context.GetVisibleLayoutBoxes().Select(s => s.AssociatedDocumentElement).Distinct().Where(span => span.Properties.HasRevisions);

            foreach (var span in se)
            {
                // AddDescription advances currentY through the ref parameter and also returns the
                // new value, so the assignment stores the same number.
                currentY = AddDescription(span, context, ref currentY);
                foreach (var layoutBox in span.GetAssociatedLayoutBoxes())
                {
                    pathGeometry.Figures.Add(CreateRectangleFigure(layoutBox.ControlBoundingRectangle));
                }
            }

            // The path is added once, holding the figures for every revised element; when no
            // element has revisions it is added with no figures.
            AddDecorationElement(path);
        }

        private double AddDescription(DocumentElement de, UILayerUpdateContext context, ref double currentY)
        {
            var ss = de.Properties.RevealRevisionFormatting();
            TextBlock textBlock = new TextBlock();
            textBlock.Text = ss;
            textBlock.Width = 350;
            textBlock.FontSize = 12;
            textBlock.FontFamily = new FontFamily("Calibri");
            // Left equals the section width minus the fixed 350 block width. For a 800-wide
            // section the description starts at 450.
            var top = context.CurrentSectionBox.ControlBoundingRectangle.Top + currentY;
            var left = context.CurrentSectionBox.ControlBoundingRectangle.Width - 350;

            Canvas.SetTop(textBlock, top);
            Canvas.SetLeft(textBlock, left);
            AddDecorationElement(textBlock);

            Line line = new Line();
            line.Stroke = HighlightBrush;
            line.StrokeThickness = 1;
            line.X1 = left;
            line.Y1 = top;
            // The connector goes from the description's top-left corner to the bottom-left corner
            // of the element's first layout box.
            line.X2 = de.FirstLayoutBox.ControlBoundingRectangle.Left;
            line.Y2 = de.FirstLayoutBox.ControlBoundingRectangle.Bottom;
            AddDecorationElement(line);

            // Measuring with unbounded size fills DesiredSize, and its height is how far the next
            // description moves down.
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            currentY += textBlock.DesiredSize.Height;
            return currentY;
        }

        /// <summary>
        /// The figure starts at the top-left corner and runs down the left edge, along the bottom
        /// and up the right edge. IsClosed draws the closing top edge, and the Nonzero fill rule
        /// fills overlapping figures.
        /// </summary>
        private static PathFigure CreateRectangleFigure(RectangleF currentRectangle)
        {
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsClosed = true;
            pathFigure.IsFilled = true;
            pathFigure.StartPoint = new Point(currentRectangle.Left, currentRectangle.Top);
            PolyLineSegment polyLineSegment = new PolyLineSegment();
            polyLineSegment.Points.Add(new Point(currentRectangle.Left, currentRectangle.Bottom));
            polyLineSegment.Points.Add(new Point(currentRectangle.Right, currentRectangle.Bottom));
            polyLineSegment.Points.Add(new Point(currentRectangle.Right, currentRectangle.Top));
            pathFigure.Segments.Add(polyLineSegment);
            return pathFigure;
        }
    }
}
