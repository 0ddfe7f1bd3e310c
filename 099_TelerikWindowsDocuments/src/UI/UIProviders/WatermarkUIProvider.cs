/*
 * Supplies the single watermark element drawn for one section's page, either an image or a rotated
 * text block. The element is taken from the update context's object pool and returned there on
 * release. The constructor records the section's header and subscribes to its watermark settings
 * change event; that event, or the section reporting a different header, marks the provider
 * invalidated. GetUIElements creates and arranges the element on its first call and then keeps
 * yielding the same element. ReleaseElements unsubscribes, clears the values set on the element
 * and returns it to the pool.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using windowsCanvas = System.Windows.Controls.Canvas;
using windowsFrameworkElement = System.Windows.FrameworkElement;
using windowsImage = System.Windows.Controls.Image;
using windowsMedia = System.Windows.Media;
using windowsPoint = System.Windows.Point;
using windowsRect = System.Windows.Rect;
using windowsShapes = System.Windows.Shapes;
using windowsSize = System.Windows.Size;
using windowsTextBlock = System.Windows.Controls.TextBlock;
using windowsUIElement = System.Windows.UIElement;
using windowsTransform = System.Windows.Media.Transform;
using windowsRotateTransform = System.Windows.Media.RotateTransform;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    public class WatermarkUIProvider : IUIProvider
    {
        /// <summary>
        /// Divisor applied to watermark opacity before it reaches the UI element; a text opacity of
        /// 0.8 is shown as 0.4.
        /// </summary>
        private const double BackwardsCompatibilityOpacityDelimiter = 2;

        /// <summary>
        /// The pooled element currently shown; null until GetUIElements creates it, and null again
        /// after ReleaseElements.
        /// </summary>
        private windowsUIElement elementToShow;
        private bool isInvalidated;

        public SectionLayoutBox SectionBox { get; private set; }

        public UILayerUpdateContext CurrentUpdateContext { get; private set; }

        public Header CurrentHeader { get; private set; }

        public IUILayer ContainingLayer { get; set; }

        public bool IsRemoved
        {
            get
            {
                return this.SectionBox.IsRemoved;
            }
        }

        /// <summary>
        /// True after a settings change event, or when the section box now returns a header other
        /// than the one captured in the constructor.
        /// </summary>
        public bool IsInvalidated
        {
            get
            {
                return this.isInvalidated || this.SectionBox.GetHeader() != this.CurrentHeader;
            }
        }

        public RectangleF BoundingRectangle
        {
            get
            {
                return this.SectionBox.ControlBoundingRectangle;
            }
        }

        public windowsMedia.Geometry ClippingGeometry { get; private set; }

        /// <summary>
        /// CurrentHeader is set only here, so the handler that ReleaseElements removes is the one
        /// added here.
        /// </summary>
        public WatermarkUIProvider(SectionLayoutBox sectionBox)
        {
            this.SectionBox = sectionBox;
            this.isInvalidated = false;

            this.CurrentHeader = this.SectionBox.GetHeader();
            this.CurrentHeader.WatermarkSettingsChanged += this.WatermarkUIProviderWatermarkSettingsChanged;
        }

        private void WatermarkUIProviderWatermarkSettingsChanged(object sender, System.EventArgs e)
        {
            this.isInvalidated = true;
        }

        public IEnumerable<windowsUIElement> GetUIElements(UILayerUpdateContext context)
        {
            // The context is kept because element creation and ReleaseElements both use its object
            // pool.
            this.CurrentUpdateContext = context;

            DocumentWatermarkSettings watermarkSettings = this.CurrentHeader.WatermarkSettings;

            // An invalidated provider without an element yields nothing; once an element exists,
            // it is yielded as is, even after invalidation.
            if (this.IsInvalidated && this.elementToShow == null)
            {
                yield break;
            }

            // The element is built and arranged only on the first call. When the watermark type is
            // Off, nothing is created and nothing is yielded.
            if (this.elementToShow == null)
            {
                if (watermarkSettings.Type == WatermarkType.ImageWatermark)
                {
                    this.elementToShow = this.CreateImage(watermarkSettings);
                }
                else if (watermarkSettings.Type == WatermarkType.TextWatermark)
                {
                    this.elementToShow = this.CreateTextBlock(watermarkSettings);
                }
                else if (watermarkSettings.Type == WatermarkType.Off)
                {
                    yield break;
                }

                this.Arrange(context);
            }

            yield return this.elementToShow;
        }

        /// <summary>
        /// Resets every value CreateTextBlock sets, so the pooled block carries no watermark state
        /// when it is reused.
        /// </summary>
        private static void ClearTextBlock(windowsTextBlock textBlock)
        {
            textBlock.ClearValue(windowsTextBlock.ForegroundProperty);
            textBlock.ClearValue(windowsTextBlock.FontSizeProperty);
            textBlock.ClearValue(windowsUIElement.RenderTransformProperty);
            textBlock.ClearValue(windowsTextBlock.FontFamilyProperty);
            textBlock.ClearValue(windowsUIElement.OpacityProperty);
            textBlock.ClearValue(windowsTextBlock.TextProperty);
            textBlock.ClearValue(windowsTextBlock.FontWeightProperty);
            textBlock.ClearValue(windowsTextBlock.FontStyleProperty);
            textBlock.ClearValue(windowsUIElement.IsHitTestVisibleProperty);
        }

        private static void ClearImage(windowsImage image)
        {
            image.ClearValue(windowsUIElement.OpacityProperty);
            image.ClearValue(windowsImage.SourceProperty);
            image.ClearValue(windowsUIElement.IsHitTestVisibleProperty);
        }

        private windowsTextBlock CreateTextBlock(DocumentWatermarkSettings settings)
        {
            // Pooled blocks may hold values from earlier use, so the transform, its origin and
            // padding are cleared before the watermark's own values are set.
            windowsTextBlock textBlock = this.CurrentUpdateContext.ObjectPool.CreateObject<windowsTextBlock>();
            textBlock.ClearValue(windowsUIElement.RenderTransformOriginProperty);
            textBlock.ClearValue(windowsUIElement.RenderTransformProperty);
            textBlock.ClearValue(windowsTextBlock.PaddingProperty);

            textBlock.Text = settings.TextSettings.Text;
            textBlock.Foreground = new windowsMedia.SolidColorBrush(settings.TextSettings.ForegroundColor);
            textBlock.FontFamily = settings.TextSettings.FontFamily;
            textBlock.FontSize = settings.TextSettings.FontSize;
            
            textBlock.Opacity = settings.TextSettings.Opacity / BackwardsCompatibilityOpacityDelimiter;

            // The rotation center is left at zero here; Arrange sets it to the middle of the
            // measured text.
            windowsRotateTransform windowsRotateTransform = new windowsRotateTransform();
            windowsRotateTransform.Angle = settings.TextSettings.RotateAngle;
            textBlock.RenderTransform = windowsRotateTransform;
            textBlock.FontWeight = System.Windows.FontWeights.Normal;
            textBlock.FontStyle = System.Windows.FontStyles.Normal;

            // Clearing width and height lets the block size itself to its text.
            textBlock.ClearValue(windowsFrameworkElement.HeightProperty);
            textBlock.ClearValue(windowsFrameworkElement.WidthProperty);
            return textBlock;
        }

        private windowsImage CreateImage(DocumentWatermarkSettings settings)
        {
            windowsImage image = this.CurrentUpdateContext.ObjectPool.CreateObject<windowsImage>();
            image.Source = settings.ImageSettings.ImageSource;
            image.Width = settings.ImageSettings.Width;
            image.Height = settings.ImageSettings.Height;
            // Image watermarks ignore any per-setting opacity and always use the fixed normal
            // watermark opacity, halved.
            image.Opacity = WatermarkImageSettings.NormalWatermarkOpacity / BackwardsCompatibilityOpacityDelimiter;
            return image;
        }

        public void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
        {
        }

        /// <summary>
        /// Places the element at the section's bounding rectangle minus the view offset, plus the
        /// offset that centers it on the page; for example, a 200-wide image on an 816-wide page is
        /// shifted 308. GetUIElements must first have created an element matching the current type,
        /// since elementToShow is cast to an image or a text block.
        /// </summary>
        public void Arrange(UILayerUpdateContext uILayerUpdateContext)
        {
            DocumentWatermarkSettings watermarkSettings = this.CurrentHeader.WatermarkSettings;
            windowsRect sectionBoundingRect = UIHelper.GetUIElementRectangle(this.SectionBox);

            SizeF actualSectionSize = this.SectionBox.AssociatedSection.ActualPageSize;

            if (watermarkSettings.Type == WatermarkType.ImageWatermark)
            {
                windowsImage image = (windowsImage)this.elementToShow;
                double offsetX = (actualSectionSize.Width - image.Width) / 2;
                double offsetY = (actualSectionSize.Height - image.Height) / 2;

                windowsCanvas.SetLeft(image, sectionBoundingRect.Left - uILayerUpdateContext.ViewOffset.X + offsetX);
                windowsCanvas.SetTop(image, sectionBoundingRect.Top - uILayerUpdateContext.ViewOffset.Y + offsetY);

                this.ClippingGeometry = new windowsMedia.RectangleGeometry()
                {
                    Rect = new windowsRect(0, 0, (double)actualSectionSize.Width, (double)actualSectionSize.Height),
                };
            }
            else if (watermarkSettings.Type == WatermarkType.TextWatermark)
            {
                windowsTextBlock textBlock = (windowsTextBlock)this.elementToShow;

                // Text is measured with the block's own font settings. Half its width and height
                // become the rotation center so the text turns about its middle, and the same size
                // centers it on the page.
                windowsSize textSize = Layout.RadTextMeasurer.Measure(textBlock.Text, textBlock.FontSize, textBlock.FontFamily, textBlock.FontWeight, textBlock.FontStyle).Size.ToSize();

                ((windowsMedia.RotateTransform)textBlock.RenderTransform).CenterX = textSize.Width / 2;
                ((windowsMedia.RotateTransform)textBlock.RenderTransform).CenterY = textSize.Height / 2;

                double textOffsetX = (actualSectionSize.Width - textSize.Width) / 2;
                double left = sectionBoundingRect.Left - uILayerUpdateContext.ViewOffset.X + textOffsetX;

                double textOffsetY = (actualSectionSize.Height - textSize.Height) / 2;
                double top = sectionBoundingRect.Top - uILayerUpdateContext.ViewOffset.Y + textOffsetY;

                windowsCanvas.SetLeft(textBlock, left);
                windowsCanvas.SetTop(textBlock, top);

                this.ClippingGeometry = new windowsMedia.RectangleGeometry()
                {
                    Rect = new windowsRect(0, 0, (double)actualSectionSize.Width, (double)actualSectionSize.Height),
                };
            }
            else
            {
                // With neither an image nor a text watermark there is nothing to clip.
                this.ClippingGeometry = null;
            }
        }

        /// <summary>
        /// Unsubscribes from the header and, if an element exists, clears it according to its
        /// actual type before returning it to the pool through the context saved by GetUIElements.
        /// </summary>
        public void ReleaseElements()
        {
            this.CurrentHeader.WatermarkSettingsChanged -= this.WatermarkUIProviderWatermarkSettingsChanged;

            if (this.elementToShow != null)
            {
                windowsImage image = this.elementToShow as windowsImage;
                if (image != null)
                {
                    ClearImage(image);
                }
                else
                {
                    windowsTextBlock textBlock = this.elementToShow as windowsTextBlock;
                    if (textBlock != null)
                    {
                        ClearTextBlock(textBlock);
                    }
                }

                this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.elementToShow);
                this.elementToShow = null;
            }
        }
    }
}
