using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    /// <summary>
    /// Class representing the anchor of a floating block.
    /// </summary>
    public class AnchorFloatingBlockDecorationUILayer : DecorationUILayerBase
    {
        /// <summary>
        /// Created once in the constructor and re-added on each update, so this layer shows at most
        /// one anchor image.
        /// </summary>
        private Image anchorImage;     

        /// <summary>
        /// Gets the name of this layer.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.FloatingBlockAnchorDecoration;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this layer should be updated when it is not invalidated.
        /// </summary>
        public override bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                // The anchor depends on the current selection, so it is refreshed even when the
                // layer was not invalidated.
                return true;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorFloatingBlockDecorationUILayer"/> class.
        /// </summary>
        public AnchorFloatingBlockDecorationUILayer()
            :base()
        {
            this.anchorImage = new Image();
            this.anchorImage.Source = new BitmapImage(TelerikUtils.GetResourceUri("Images/anchor.png")); 
        }

        /// <summary>
        /// Initializes the decorations.
        /// </summary>
        /// <param name="context">An instance of <see cref="UILayerUpdateContext"/>.</param>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            FloatingBlock selectedBlock = this.Document.Selection.GetSelectedSingleInline() as FloatingBlock;

            // The anchor is shown only when formatting symbols are on, a single floating block is
            // the selected inline, it has a layout box, and that box lies in the viewport.
            if (this.Document.ShowFormattingSymbols &&
                selectedBlock != null &&
                selectedBlock.FirstLayoutBox != null)
            {
                if(context.ViewPort.IntersectsWith(selectedBlock.FirstLayoutBox.ControlBoundingRectangle))
                {
                    AddAnchor(selectedBlock);
                }
            }
        }

        private void AddAnchor(FloatingBlock selectedBlock)
        {
            // Positioned from the parent box, not the image box: 16 units left of the parent's
            // left edge and level with its top. For example, a parent left of 100 puts the anchor
            // at X 84.
            LayoutBox parent = selectedBlock.FirstLayoutBox.Parent;

            Canvas.SetLeft(this.anchorImage, parent.ControlBoundingRectangle.Left - 16);
            Canvas.SetTop(this.anchorImage, parent.ControlBoundingRectangle.Top);

            this.AddDecorationElement(this.anchorImage);
        }
    }
}
