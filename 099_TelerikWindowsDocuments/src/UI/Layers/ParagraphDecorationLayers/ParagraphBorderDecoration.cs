/*
 * Outlines every visible paragraph box with a red rectangle, 2 units thick, placed over the box's
 * control bounding rectangle. Unlike the background layer, there is no visual-representation
 * filter.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers.ParagraphDecorationLayers
{
    internal class ParagraphBorderDecoration : DecorationUILayerBase
    {
        public override string Name
        {
            get
            {
                return DefaultUILayers.ParagraphBorderDecoration;
            }
        }

        /// <summary>
        /// Creates the UIElement to visualize the paragraph boundaries.
        /// </summary>
        /// <param name="paragraphBox">The paragraph box.</param>
        /// <returns>The UIElement to visualize the region.</returns>
        public UIElement CreateBoundariesUI(ParagraphLayoutBox paragraphBox)
        {
            // The outline uses the box's exact width and height with no rounding, and a new shape
            // and brush are built on each call.
            RectangleF rect = paragraphBox.ControlBoundingRectangle;

            Rectangle shape = new Rectangle();
            shape.Stroke = new SolidColorBrush(Colors.Red);
            shape.StrokeThickness = 2;
            shape.Width = rect.Width;
            shape.Height = rect.Height;

            Canvas.SetTop(shape, rect.Y);
            Canvas.SetLeft(shape, rect.X);

            return shape;
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            // Each viewport update adds one outline per visible paragraph box, whether or not it
            // is drawn elsewhere.
            foreach (ParagraphLayoutBox paragraphBox in context.GetVisibleLayoutBoxes<ParagraphLayoutBox>())
            {
                var boundariesUI = this.CreateBoundariesUI(paragraphBox);
                this.AddDecorationElement(boundariesUI);
            }
        }
    }
}
