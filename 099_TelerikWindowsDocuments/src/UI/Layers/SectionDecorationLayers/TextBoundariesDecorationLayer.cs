/*
 * Draws outlines for each visible section box: a magenta rectangle for the whole box, a gray one
 * for the text area inside the margins, and green and purple rectangles around each footnote and
 * endnote area reported by the section box. All shapes for one section go onto a single Canvas,
 * which is added as one decoration element.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers.SectionDecorationLayers
{
    /// <summary>
    /// Allows to visualize text boundaries for debug purposes.
    /// </summary>
    internal class TextBoundariesDecorationLayer : DecorationUILayerBase
    {
        /// <summary>
        /// Gets the name of the <see cref="DecorationUILayerBase"/>
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.TextBoundariesDecoration;
            }
        }

        private UIElement CreateBoundariesUI(SectionLayoutBox sectionBox)
        {
            var rect = sectionBox.ControlBoundingRectangle;

            Rectangle shape = new Rectangle();
            shape.Stroke = new SolidColorBrush(Colors.Gray);
            shape.StrokeThickness = 1;

            Padding actualMargin = Padding.Empty;
            // Paged layout insets the text area by the section's page margin; any other layout
            // mode insets it by the document's flow mode padding.
            if (sectionBox.GetRootDocument().LayoutMode == Model.DocumentLayoutMode.Paged)
            {
                actualMargin = sectionBox.AssociatedSection.ActualPageMargin;
            }
            else
            {
                actualMargin = sectionBox.AssociatedSection.GetRootDocument().FlowModePadding;
            }

            // The inner size is clamped to at least 1. For example, width 800 with a margin
            // Horizontal of 192 gives 608, while a margin wider than the box still gives 1.
            shape.Width = System.Math.Max(1f, rect.Width - actualMargin.Horizontal);
            shape.Height = System.Math.Max(1f, rect.Height - actualMargin.Vertical);

            // The inner rectangle is shifted by the top and left margin, so with X 0 and a left
            // margin of 96 it starts at 96.
            Canvas.SetTop(shape, rect.Y + actualMargin.Top);
            Canvas.SetLeft(shape, rect.X + actualMargin.Left);

            Rectangle outerShape = new Rectangle();
            outerShape.Stroke = new SolidColorBrush(Colors.Magenta);
            outerShape.StrokeThickness = 1;
            outerShape.Width = rect.Width;
            outerShape.Height = rect.Height;

            Canvas.SetTop(outerShape, rect.Y);
            Canvas.SetLeft(outerShape, rect.X);

            Canvas visuals = new Canvas();
            visuals.Children.Add(shape);
            visuals.Children.Add(outerShape);

            foreach (var reference in sectionBox.GetFootnotes())
            {
                Rectangle referenceShape = new Rectangle();
                referenceShape.Stroke = new SolidColorBrush(Colors.Green);
                referenceShape.StrokeThickness = 1;

                var info = sectionBox.GetFootnoteLayoutInfo(reference);
                // Each note outline is 2 units larger than the note's bounding rectangle on every
                // side: 4 is added to width and height, and 2 is subtracted from X and Y.
                referenceShape.Width = info.BoundingRectangle.Width + 4;
                referenceShape.Height = info.BoundingRectangle.Height + 4;

                Canvas.SetTop(referenceShape, info.BoundingRectangle.Y - 2);
                Canvas.SetLeft(referenceShape, info.BoundingRectangle.X - 2);

                visuals.Children.Add(referenceShape);
            }

            foreach (var reference in sectionBox.GetEndnotes())
            {
                // Endnotes use the same padding as footnotes and differ only in stroke color.
                Rectangle referenceShape = new Rectangle();
                referenceShape.Stroke = new SolidColorBrush(Colors.Purple);
                referenceShape.StrokeThickness = 1;

                var info = sectionBox.GetEndnoteLayoutInfo(reference);
                referenceShape.Width = info.BoundingRectangle.Width + 4;
                referenceShape.Height = info.BoundingRectangle.Height + 4;

                Canvas.SetTop(referenceShape, info.BoundingRectangle.Y - 2);
                Canvas.SetLeft(referenceShape, info.BoundingRectangle.X - 2);

                visuals.Children.Add(referenceShape);
            }

            return visuals;
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            foreach (SectionLayoutBox sectionBox in context.GetVisibleLayoutBoxes<SectionLayoutBox>())
            {
                var boundariesUI = this.CreateBoundariesUI(sectionBox);
                this.AddDecorationElement(boundariesUI);
            }
        }
    }
}
