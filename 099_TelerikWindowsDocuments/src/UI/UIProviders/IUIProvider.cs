namespace Telerik.Windows.Documents.UI.UIProviders
{
    using System.Collections.Generic;
    using System.Windows;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI.Layers;

    /// <summary>
    /// Makes and places the UI elements that show one thing of the layout (a line, a background,
    /// a border...) in a UI layer.
    /// </summary>
    public interface IUIProvider
    {
        /// <summary>
        /// Gets the area the elements take, in document coordinates.
        /// </summary>
        RectangleF BoundingRectangle { get; }

        /// <summary>
        /// Gets or sets the layer the elements are in.
        /// </summary>
        IUILayer ContainingLayer { get; set; }

        /// <summary>
        /// Gets whether what the provider shows has left the layout, so the provider can go.
        /// </summary>
        bool IsRemoved { get; }

        /// <summary>
        /// Gets whether the elements must be updated.
        /// </summary>
        bool IsInvalidated { get; }

        IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context);

        void UpdateUI(UILayerUpdateContext context);

        void Arrange(UILayerUpdateContext context);

        /// <summary>
        /// Lets go of the elements, so that they can be used again.
        /// </summary>
        void ReleaseElements();
    }
}
