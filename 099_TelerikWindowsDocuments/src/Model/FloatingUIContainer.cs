using System.Windows;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A floating block that shows a UI element (held by an inline UI container) at its own position.
    /// </summary>
    public class FloatingUIContainer : FloatingBlock
    {
        private InlineUIContainer container = new InlineUIContainer();

        public FloatingUIContainer()
        {
        }

        public FloatingUIContainer(UIElement uiElement, Size size)
        {
            this.container = new InlineUIContainer(uiElement, size);
        }

        public UIElement UiElement
        {
            get
            {
                return this.container.UiElement;
            }
            set
            {
                this.container.UiElement = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        public double Width
        {
            get
            {
                return this.container.Width;
            }
            set
            {
                this.container.Width = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        public double Height
        {
            get
            {
                return this.container.Height;
            }
            set
            {
                this.container.Height = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        public override DocumentElement Content
        {
            get
            {
                return this.container;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new FloatingUIContainer();
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            FloatingUIContainer other = (FloatingUIContainer)fromElement;
            this.container = new InlineUIContainer(other.UiElement, new Size(other.Width, other.Height));
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }
}
