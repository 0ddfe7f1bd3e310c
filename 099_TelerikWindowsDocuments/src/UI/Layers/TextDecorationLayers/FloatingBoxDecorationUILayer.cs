using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    /// <summary>
    /// Class that represents the adorner for dragging floating block.
    /// </summary>
    internal class FloatingBoxDecorationUILayer : DecorationUILayerBase
    {
        /// <summary>
        /// Gets the name of the push layout box decoration layer. This property is used for sorting.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.FloatingBoxDecoration;
            }
        }

        /// <summary>
        /// Updates the UI (UIElements in this layer) based on the new viewport.
        /// </summary>
        /// <param name="context">The layer update context.</param>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {            
        }

        /// <summary>
        /// Draws an unfilled outline one unit outside the rect on every side. A 100×50 rect at
        /// (10,20) gives a 102×52 outline at (9,19).
        /// </summary>
        private void AddRect(Rect layoutRect, System.Windows.Media.Color color)
        {
            System.Windows.Shapes.Rectangle rectangle = new System.Windows.Shapes.Rectangle();
            rectangle.Width = layoutRect.Width + 2;
            rectangle.Height = layoutRect.Height + 2;
            rectangle.StrokeThickness = 1;
            rectangle.Stroke = new SolidColorBrush(color);
            rectangle.Fill = null;

            System.Windows.Controls.Canvas.SetLeft(rectangle, layoutRect.Left - 1);
            System.Windows.Controls.Canvas.SetTop(rectangle, layoutRect.Top - 1);
            this.AddDecorationElement(rectangle);
        }
    }
}
