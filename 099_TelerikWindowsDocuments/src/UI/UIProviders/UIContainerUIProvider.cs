/*
 * Wraps a layout box that hosts a UIElement so the UI layer can place it. It yields that one
 * element, and Arrange sets the element's canvas position to the box's control rectangle minus the
 * view offset. Bounds and the removed state are read from the box, the provider never reports
 * itself invalidated, and UpdateUI and ReleaseElements do nothing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    public class UIContainerUIProvider : IUIProvider
    {
        public IUILayer ContainingLayer { get; set; }

        public RectangleF BoundingRectangle
        {
            get
            {
                return this.UIElementBox.ControlBoundingRectangle;
            }
        }

        public bool IsRemoved
        {
            get
            {
                return this.UIElementBox.IsRemoved;
            }
        }

        public bool IsInvalidated
        {
            get
            {
                return false;
            }
        }

        public UIElementLayoutBox UIElementBox
        {
            get;
            private set;
        }

        /// <summary>
        /// Each read asks the box for its element again; Arrange goes through this property.
        /// </summary>
        public UIElement UIElement
        {
            get
            {
                return this.UIElementBox.GetUIElement();
            }
        }

        public UIContainerUIProvider( UIElementLayoutBox elementBox )
        {
            this.UIElementBox = elementBox;
        }

        public IEnumerable<UIElement> GetUIElements( UILayerUpdateContext context )
        {
            yield return this.UIElementBox.GetUIElement();
        }

        /// <summary>
        /// Example: a rectangle at left 120, top 300 with a view offset of (0, 250) places the
        /// element at (120, 50).
        /// </summary>
        public void Arrange( UILayerUpdateContext uILayerUpdateContext )
        {
            Canvas.SetLeft( this.UIElement, this.UIElementBox.ControlBoundingRectangle.Left - uILayerUpdateContext.ViewOffset.X );
            Canvas.SetTop( this.UIElement, this.UIElementBox.ControlBoundingRectangle.Top - uILayerUpdateContext.ViewOffset.Y );
        }

        /// <summary>
        /// Position is set only by Arrange, so there is nothing to refresh here.
        /// </summary>
        public void UpdateUI( UILayerUpdateContext uILayerUpdateContext )
        {
        }

        public void ReleaseElements()
        {
        }
    }
}
