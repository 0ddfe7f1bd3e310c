/*
 * Draws the tab stops of each visible paragraph as thin vertical lines. UpdateUIViewPortOverride
 * calls CreateUI once per visible paragraph layout box and passes each result to
 * AddDecorationElement. CreateUI places a canvas over the box's control bounding rectangle. It
 * fills the canvas with lines for the paragraph's tab stops in a blue-based colour, then lines for
 * its trailing default tab stops in a red-based colour. CreateLineDecoration turns each tab stop
 * into a line whose X is the stop's position minus the paragraph's left indent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.ParagraphDecorationLayers
{
    public class ParagraphTabStopGridDecoration : DecorationUILayerBase
    {
        /// <summary>
        /// Returned by Name to identify this layer.
        /// </summary>
        private const string NAME = "ParagraphTabStopGrid";
        public override string Name
        {
            get
            {
                return NAME;
            }
        }

        public UIElement CreateUI(ParagraphLayoutBox paragraphBox)
        {
            RectangleF controlBoundingRectangle = paragraphBox.ControlBoundingRectangle;
            Canvas canvas = new Canvas();
            // The canvas sits at the box's top-left corner, so the child lines use coordinates
            // local to the paragraph box.
            Canvas.SetLeft(canvas, controlBoundingRectangle.X);
            Canvas.SetTop(canvas, controlBoundingRectangle.Y);
            canvas.Width = controlBoundingRectangle.Width;
            canvas.Height = controlBoundingRectangle.Height;

            // Read once and reused for every line, so that tab stop positions can be moved into
            // canvas coordinates.
            float leftIndent = (float)paragraphBox.AssociatedParagraph.LeftIndent;
            Color color = Colors.Blue.Lighter();
            foreach (TabStop tabStop in paragraphBox.AssociatedParagraph.TabStops.GetTabStopsByWidth(controlBoundingRectangle.Width + 1))
            {
                canvas.Children.Add(CreateLineDecoration(tabStop, leftIndent, controlBoundingRectangle.Height, color));
            }

            Color defaultTabStopLineColor = Colors.Red.Lighter();
            // Unlike the explicit-stop query above, this width limit also includes the left
            // indent.
            foreach (TabStop tabStop in paragraphBox.AssociatedParagraph.TabStops.GetTrailingDefaultTabStopsByWidth(leftIndent + controlBoundingRectangle.Width + 1))
            {
                canvas.Children.Add(CreateLineDecoration(tabStop, leftIndent, controlBoundingRectangle.Height, defaultTabStopLineColor));
            }

            return canvas;
        }

        /// <summary>
        /// Builds a line at X = Position - leftIndent that runs from Y 0 to the box height. For
        /// example, a stop at 96 with an indent of 36 is drawn at X 60.
        /// </summary>
        private static Line CreateLineDecoration(TabStop tabStop, double leftIndent, float height, Color color)
        {
            Line line = new Line();
            line.X1 = tabStop.Position - leftIndent;
            line.X2 = line.X1;
            // Y1 keeps its default of 0, so the line spans the full height of the paragraph box.
            line.Y2 = height;
            line.Stroke = new SolidColorBrush(color);
            line.StrokeThickness = 1;
            return line;
        }

        /// <summary>
        /// Each update builds a new canvas for every visible paragraph box. No element is reused
        /// between updates.
        /// </summary>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            foreach (ParagraphLayoutBox paragraphBox in context.GetVisibleLayoutBoxes<ParagraphLayoutBox>())
            {
                UIElement decorationElement = this.CreateUI(paragraphBox);
                AddDecorationElement(decorationElement);
            }
        }
    }
}
