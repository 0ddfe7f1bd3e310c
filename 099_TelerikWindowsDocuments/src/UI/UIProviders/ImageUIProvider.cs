/*
 * Displays an inline image box as an Image nested inside a Canvas, and the Canvas is the element
 * handed to the layer. GetUIElements creates the Image lazily, and the first read of
 * ClippingParent builds the Canvas with that Image as its child. Arrange picks one of two
 * placements. Outside a columns layout, clipping is cleared and the Image is positioned directly.
 * In a columns layout, the Canvas is sized to the column-respecting width, clipped, placed at the
 * box, and the Image is offset inside it. Hyperlink handlers are attached only for inlines inside
 * a hyperlink. A flag ensures the matching unregistration in ReleaseElements.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
	public class ImageUIProvider : HyperlinkUIProviderBase
	{
		public override RectangleF BoundingRectangle
		{
			get
			{
				return this.ImageBox.ControlBoundingRectangle;
			}
		}

		public override bool IsRemoved
		{
			get
			{
				return this.ImageBox.IsRemoved;
			}
		}

		public override bool IsInvalidated
		{
			get
			{
				// A cloned layout box always reports the provider as invalidated.
				return this.ImageBox.IsClone;
			}
		}

		public override Inline HyperlinkInline
		{
			get
			{
				return this.ImageBox.AssociatedInline;
			}
		}

		public override FrameworkElement UIElement
		{
			get
			{
				return this.ImageUI;
			}
		}

		public UILayerUpdateContext CurrentUpdateContext { get; private set; }

		public Image ImageUI { get; private set; }

		public ImageLayoutBox ImageBox { get; private set; }

		internal Canvas ClippingParent
		{
			get
			{
				// This adds ImageUI as the child, so ImageUI must already be set; GetUIElements
				// creates it before the first read.
				if (this.clippingParent == null)
				{
					this.clippingParent = new Canvas();
					this.clippingParent.Children.Add(this.ImageUI);
				}

				return this.clippingParent;
			}

			set
			{
				this.clippingParent = value;
			}
		}

		private bool isUIElementRegisteredAsHyperlink;
		private Canvas clippingParent;

		public ImageUIProvider(ImageLayoutBox imageBox)
		{
			this.ImageBox = imageBox;
		}

		public override IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
		{
			this.CurrentUpdateContext = context;
			if (this.ImageUI == null)
			{
				this.ImageUI = this.CreateImage();
			}

			// The wrapper Canvas is returned instead of the Image so that clipping can be applied
			// around the Image in columns layouts.
			yield return this.ClippingParent;
		}

		private Image CreateImage()
		{
			Image image = new Image();

			// The flag pairs this registration with exactly one unregistration in ReleaseElements.
			if (this.HyperlinkInline.IsInHyperlink && !this.isUIElementRegisteredAsHyperlink)
			{
				this.RegisterHyperlinkHandlers(image);
				this.isUIElementRegisteredAsHyperlink = true;
			}

			image.SetAssociatedLayoutBox(this.ImageBox);
			ImageDocumentElementHelper.SetupImage(this.ImageBox.AssociatedInlineImage, image, this.CurrentUpdateContext.Presenter.Owner.ScaleFactor);
			return image;
		}

		public override void Arrange(UILayerUpdateContext uILayerUpdateContext)
		{
			// rectangle is the Image's own UI rectangle, while elementRectangle below is the
			// layout box's control rectangle; the two can differ.
			Rect rectangle = UIHelper.GetUIElementRectangle(this.ImageBox);
			SectionLayoutBox parentSection = uILayerUpdateContext.CurrentSectionBox;
			if (!parentSection.ShouldRenderColumnsLayout())
			{
				// Clearing the wrapper's Canvas.Left and Canvas.Top puts it back at its parent's
				// origin, so only the Image's own view-relative position applies.
				this.ClearClipping();

				UIHelper.SetCanvasPosition(this.ImageUI, rectangle.Left - uILayerUpdateContext.ViewOffset.X,
					rectangle.Top - uILayerUpdateContext.ViewOffset.Y);
			}
			else
			{
				Rect elementRectangle = this.ImageBox.ControlBoundingRectangle.ToRect();
				SizeF imageSize = ImageDocumentElementHelper.GetImageBoxLayoutSize(this.ImageBox.AssociatedInlineImage);
				this.SetClipping(parentSection, elementRectangle, imageSize);
				UIHelper.SetCanvasPosition(this.ClippingParent, elementRectangle.Left - uILayerUpdateContext.ViewOffset.X,
					elementRectangle.Top - uILayerUpdateContext.ViewOffset.Y);

				// The Image is placed relative to the clipped Canvas: an image X of 150 with an
				// element X of 100 gives a left of 50 inside the Canvas.
				double left = rectangle.X - elementRectangle.X;
				double top = rectangle.Y - elementRectangle.Y;
				UIHelper.SetCanvasPosition(this.ImageUI, left, top);
			}
		}

		private void ClearClipping()
		{
			this.ClippingParent.ClipToBounds = false;
			this.ClippingParent.ClearValue(Canvas.TopProperty);
			this.ClippingParent.ClearValue(Canvas.LeftProperty);
		}

		private void SetClipping(SectionLayoutBox sectionBox, Rect elementRectangle, SizeF imageLayoutSize)
		{
			this.ClippingParent.Height = imageLayoutSize.Height;
			// The width follows the section columns and the height follows the image layout size;
			// ClipToBounds hides whatever falls outside.
			this.ClippingParent.Width = this.ImageBox.GetImageWidthRespectingSectionColumns(sectionBox);
			this.ClippingParent.ClipToBounds = true;
		}

		public override void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
		{
			// The current scale factor is re-applied on each update, so a zoom change reaches the
			// existing Image.
			ImageDocumentElementHelper.SetupImage(this.ImageBox.AssociatedInlineImage, this.ImageUI, uILayerUpdateContext.Presenter.Owner.ScaleFactor);
		}

		public override void ReleaseElements()
		{
			if (this.isUIElementRegisteredAsHyperlink)
			{
				this.UnregisterHyperlinkHandlers(this.ImageUI);
				this.isUIElementRegisteredAsHyperlink = false;
			}

			this.ImageUI.SetAssociatedLayoutBox(null);
			this.ImageUI = null;
			// Setting the field to null makes the next ClippingParent read build a new Canvas
			// around the next Image.
			this.ClippingParent = null;
		}
	}
}
