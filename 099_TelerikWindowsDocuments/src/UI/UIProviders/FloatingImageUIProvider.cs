using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    /// <summary>
    /// Represents the UI provider for floating images in the document.
    /// </summary>
    public class FloatingImageUIProvider : IUIProvider
    {
        public RectangleF BoundingRectangle
        {
            get
            {
                return this.FloatingBox.ContentBox.ControlBoundingRectangle;
            }
        }

        /// <summary>
        /// Gets the containing <see cref="IUILayer"/>.
        /// </summary>
        public IUILayer ContainingLayer
        {
            get;
            set;
        }

        public bool IsRemoved
        {
            get
            {
                return this.FloatingBox.IsRemoved;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the associated UI elements are invalidated.
        /// </summary>
        public bool IsInvalidated
        {
            get;
            protected set;            
        }

        /// <summary>
        /// Gets the floating image box.
        /// </summary>
        /// <value>The floating image box.</value>
        public FloatingBlockLayoutBox FloatingBox
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current UI layer update context.
        /// </summary>
        public UILayerUpdateContext CurrentUpdateContext
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the associated UI.
        /// </summary>
        /// <value>The associated UI.</value>
        public Image ImageUI
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the image box.
        /// </summary>
        /// <value>The image box.</value>
        public ImageLayoutBox ImageBox
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatingImageUIProvider"/> class.
        /// </summary>
        /// <param name="floatingImageBox">The floating image box.</param>
        public FloatingImageUIProvider(FloatingBlockLayoutBox floatingImageBox)
        {
            this.FloatingBox = floatingImageBox;
            // The cast throws if the floating box holds anything other than an image box.
            this.ImageBox = (ImageLayoutBox)this.FloatingBox.ContentBox;
            this.IsInvalidated = true;
        }

        /// <summary>
        /// Gets all associated UI elements.
        /// </summary>
        /// <returns>An enumeration of <see cref="UIElement"/> instances.</returns>
        public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;

            if (this.ImageUI == null)
            {
                this.ImageUI = this.CreateImage();
                // As with other providers, only clone boxes remain invalidated after the image is
                // created.
                this.IsInvalidated = this.FloatingBox.IsClone;
            }
            yield return this.ImageUI;
        }

        /// <summary>
        /// Creates the UI for the image.
        /// </summary>
        private Image CreateImage()
        {
            Image image = this.CurrentUpdateContext.ObjectPool.CreateObject<Image>();
            // Links the pooled image back to its floating box; cleared again on release so a
            // reused image does not point at a stale box.
            image.SetAssociatedLayoutBox(this.FloatingBox);
            // The editor scale factor is applied while setting up the image, and UpdateUI repeats
            // this so later scale changes are picked up.
            ImageDocumentElementHelper.SetupImage(this.ImageBox.AssociatedInlineImage, image, this.CurrentUpdateContext.Presenter.Owner.ScaleFactor);
            return image;
        }

        /// <summary>
        /// Arranges the UI elements.
        /// </summary>
        /// <param name="uILayerUpdateContext">The UI layer update context.</param>
        public void Arrange(UILayerUpdateContext uILayerUpdateContext)
        {
            Rect imageArrangeRect = UIHelper.GetUIElementRectangle(this.ImageBox);
            double elementY = imageArrangeRect.Top - uILayerUpdateContext.ViewOffset.Y;
            // A clone box is placed at its own top instead of the image's rectangle, while the
            // horizontal position still comes from the image.
            if (this.FloatingBox.IsClone)
            {
                elementY = this.FloatingBox.ControlBoundingRectangle.Top - uILayerUpdateContext.ViewOffset.Y;
            }

            UIHelper.SetCanvasPosition(this.ImageUI, imageArrangeRect.Left- uILayerUpdateContext.ViewOffset.X, elementY);
        }

        public virtual void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
        {
            ImageDocumentElementHelper.SetupImage(this.ImageBox.AssociatedInlineImage, this.ImageUI, uILayerUpdateContext.Presenter.Owner.ScaleFactor);
        }

        /// <summary>
        /// Gives an opportunity to release the UI elements.
        /// </summary>
        public void ReleaseElements()
        {
            // The association is removed before pooling so the next user of this Image starts
            // without a box.
            this.ImageUI.SetAssociatedLayoutBox(null);
            this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.ImageUI);

            this.ImageUI = null;
        }
    }
}
