using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// A layer that shows a fixed set of elements the presenter adds to it (the caret, the image adorner, the header
    /// and footer container and its overlay) on a canvas of its own. Unlike the decoration layers it builds nothing from
    /// the document; the elements place themselves.
    /// </summary>
    public class UIElementsLayer : IUILayer
    {
        private readonly Canvas container;
        private readonly string name;
        private readonly bool shouldUpdateWhenNotInvalidated;

        public UIElementsLayer(string name)
            : this(name, false)
        {
        }

        /// <param name="shouldUpdateWhenNotInvalidated">Whether the layer is updated on every view port change, also
        /// when the layout did not change (for elements that follow the view, such as the caret).</param>
        public UIElementsLayer(string name, bool shouldUpdateWhenNotInvalidated)
        {
            this.name = name;
            this.shouldUpdateWhenNotInvalidated = shouldUpdateWhenNotInvalidated;
            this.ShouldClip = true;
            this.container = new Canvas();
            this.container.Tag = this;
            if (!string.IsNullOrEmpty(name))
            {
                AutomationProperties.SetAutomationId(this.container, name);
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public bool IsHitTestVisible
        {
            get
            {
                return this.container.IsHitTestVisible;
            }
            set
            {
                this.container.IsHitTestVisible = value;
            }
        }

        public bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return this.shouldUpdateWhenNotInvalidated;
            }
        }

        public bool ShouldClip { get; set; }

        public void AddChild(UIElement element)
        {
            if (!this.container.Children.Contains(element))
            {
                this.container.Children.Add(element);
            }
        }

        public UIElement GetLayerUIElement()
        {
            return this.container;
        }

        public void UpdateViewPort(UILayerUpdateContext context)
        {
        }

        public void ArrangeChildren()
        {
        }

        public void ClearChildren()
        {
            this.container.Children.Clear();
        }

        public void DoOnPresentationChanged()
        {
        }
    }
}
