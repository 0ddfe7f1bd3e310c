/*
 * Fills each visible paragraph box that has a visual representation with a rectangle in the
 * paragraph's Background color, placed at the box's control bounding rectangle. The class is
 * marked obsolete.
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
    [System.Obsolete("Paragraph backgrounds are visualized with Backgrounds layer")]
    internal class ParagraphBackgroundDecorationUILayer : DecorationUILayerBase
    {
        public override string Name
        {
            get
            {
                return DefaultUILayers.ParagraphBackgroundLayer;
            }
        }

        /// <summary>
        /// Creates the UIElement to visualize the paragraph background.
        /// </summary>
        /// <param name="paragraphBox">The paragraph box.</param>
        /// <returns>The UIElement to visualize the region.</returns>
        public UIElement CreateBoundariesUI(ParagraphLayoutBox paragraphBox)
        {
            RectangleF rect = paragraphBox.ControlBoundingRectangle;

            Rectangle shape = new Rectangle();
            shape.Width = rect.Width;
            // Height is rounded up, so 20.3 becomes 21, while width keeps its fractional value.
            shape.Height = System.Math.Ceiling(rect.Height);
            shape.Fill = new SolidColorBrush(paragraphBox.AssociatedParagraph.Background);

            Canvas.SetTop(shape, rect.Y);
            Canvas.SetLeft(shape, rect.X);

            return shape;
        }

        /// <summary>
        /// Each viewport update builds one new rectangle per qualifying paragraph box.
        /// </summary>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            foreach (ParagraphLayoutBox paragraphBox in context.GetVisibleLayoutBoxes<ParagraphLayoutBox>())
            {
                // Paragraph boxes without a visual representation get no rectangle.
                if (paragraphBox.HasVisualRepresentation)
                {
                    var backgroundUI = this.CreateBoundariesUI(paragraphBox);
                    this.AddDecorationElement(backgroundUI);
                }
            }
        }
    }
}
