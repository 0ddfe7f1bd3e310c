namespace Telerik.Windows.Documents.UI.Layers
{
    using System.Windows;

    /// <summary>
    /// A layer of the presenter of a page or the document: it holds the UI elements of one kind
    /// of decoration and updates them for the visible part.
    /// </summary>
    public interface IUILayer
    {
        /// <summary>
        /// Gets the name the layer is found by in a layer stack.
        /// </summary>
        string Name { get; }

        bool IsHitTestVisible { get; set; }

        /// <summary>
        /// Gets whether the layer is updated even when the layout did not change.
        /// </summary>
        bool ShouldUpdateWhenNotInvalidated { get; }

        /// <summary>
        /// Gets whether the layer's elements are cut to the page.
        /// </summary>
        bool ShouldClip { get; }

        /// <summary>
        /// Gets the element that holds the layer's elements.
        /// </summary>
        UIElement GetLayerUIElement();

        /// <summary>
        /// Updates the elements for the visible part described by <paramref name="context"/>.
        /// </summary>
        void UpdateViewPort(UILayerUpdateContext context);

        void ArrangeChildren();

        void ClearChildren();

        /// <summary>
        /// Called when the way the document is presented changes.
        /// </summary>
        void DoOnPresentationChanged();
    }
}
