using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// An inline that shows a UI element in the text, in a box of the given size (UIElementLayoutBox).
    /// </summary>
    public class InlineUIContainer : Inline
    {
        public InlineUIContainer()
        {
        }

        public InlineUIContainer(UIElement uiElement, Size size)
        {
            this.UiElement = uiElement;
            this.Width = size.Width;
            this.Height = size.Height;
        }

        public UIElement UiElement { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            return new UIElementLayoutBox(this, documentCollection);
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new InlineUIContainer();
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            InlineUIContainer other = (InlineUIContainer)fromElement;
            this.Width = other.Width;
            this.Height = other.Height;
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            this.UiElement = ((InlineUIContainer)fromElement).UiElement;
        }
    }
}
