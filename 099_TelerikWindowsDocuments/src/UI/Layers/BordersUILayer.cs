using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Represents the UI layer for the borders of the table cells
    /// </summary>
    public class BordersUILayer : IUILayer
    {
        #region Fields

        public Canvas container;

        readonly HashSet<LayoutBox> addedBoxes;
        readonly HashSet<TableBordersUIProvider> borderProviders;

        #endregion

        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="BordersUILayer"/> class.
        /// </summary>
        public BordersUILayer()
        {
            this.container = new Canvas();
            // A transparent background, not null, keeps the canvas rendered as a surface. Hit
            // testing is turned off just below.
            this.container.Background = new SolidColorBrush(Colors.Transparent);
            // The Tag lets AddChild recognise a canvas owned by a BordersUILayer when moving an
            // element between layers.
            this.container.Tag = this;

            AutomationProperties.SetAutomationId(this.container, this.Name);
            this.IsHitTestVisible = false;

            this.addedBoxes = new HashSet<LayoutBox>();
            this.borderProviders = new HashSet<TableBordersUIProvider>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this <see cref="BordersUILayer" /> is hit test visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is hit test visble; otherwise, <c>false</c>.
        /// </value>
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

        /// <summary>
        /// Gets the name of the layer.
        /// </summary>
        /// <value>The name of the layer.</value>
        public virtual string Name
        {
            get
            {
                return DefaultUILayers.BordersDecoration;
            }
        }

        /// <summary>
        /// Gets the UI registry of the current update context
        /// </summary>
        public UIProviderRegistry UIRegistry { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this layer should be forced to update when it is not invalidated (the batched visual changes are finished).
        /// </summary>
        /// <value>
        ///   <c>true</c> if the layer should update when it is not invalidated; otherwise, <c>false</c>.
        /// </value>
        public virtual bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the decorators layer should be clipped.
        /// </summary>
        /// <value><c>true</c> if the decorators layer should be clipped; otherwise, <c>false</c>.</value>
        public virtual bool ShouldClip
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the providers enumerable.
        /// </summary>
        /// <value>The providers enumerable.</value>
        public virtual IEnumerable<LayoutBox> ProvidersEnumerable
        {
            get
            {
                if (this.CurrentUpdateContext == null)
                {
                    // Before the first UpdateViewPort there is no context, so no boxes are
                    // yielded.
                    return Enumerable.Empty<LayoutBox>();
                }

                return this.CurrentUpdateContext.GetVisibleLayoutBoxes().Where(
                    box => box is TableCellLayoutBox
                        || box is TableLayoutBox);
            }
        }

        /// <summary>
        /// Gets the current update context.
        /// </summary>
        /// <value>The current update context.</value>
        protected UILayerUpdateContext CurrentUpdateContext { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Updates the layer.
        /// </summary>
        /// <param name="context">The update context.</param>
        public void UpdateViewPort(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;
            this.UIRegistry = context.Presenter.Owner.GetUIProviderRegistry();

            // With an unbounded viewport every box would intersect it, so no update is done. The
            // context and registry are still stored for ArrangeChildren and ClearChildren.
            if (double.IsInfinity(context.ViewPort.Width) || double.IsInfinity(context.ViewPort.Height))
            {
                return;
            }

            this.UpdateUI();
        }

        protected virtual void UpdateUI()
        {
            // Collected first and removed after the loop, because changing container.Children
            // while enumerating it would throw.
            List<TableBorderUIElement> toRemove = new List<TableBorderUIElement>();
            foreach (TableBorderUIElement child in this.container.Children)
            {
                TableBordersUIProvider associatedUIProvider = child.GetAssociatedTableBordersUIProvider();
                bool shouldRemoveElement = associatedUIProvider.AssociatedTableLayoutBox.IsRemoved
                                  || !this.CurrentUpdateContext.ViewPort.IntersectsWith(associatedUIProvider.AssociatedTableLayoutBox.BoundingRectangle);

                // Boxes are gathered here and unassociated after the inner loop, since
                // unassociating during enumeration would change the sequence being enumerated.
                List<LayoutBox> toDissasociate = new List<LayoutBox>();

                foreach (var box in associatedUIProvider.GetAssociatedLayoutBoxesForUIElement(child))
                {
                    bool shouldRemove = box.IsRemoved
                                     || !this.CurrentUpdateContext.ViewPort.IntersectsWith(box.BoundingRectangle);

                    // A box stays attached only when it is live, in view, its table is live and in
                    // view, the element is valid and the box is not a clone. Any one failure
                    // detaches the box and drops it from addedBoxes so it is rebuilt on a later
                    // pass.
                    if (shouldRemove == false && shouldRemoveElement == false && child.IsValid && !box.IsClone)
                    {
                        continue;
                    }

                    toDissasociate.Add(box);
                    this.RemoveCellLayoutToUI(box);
                }

                foreach (var toDissasociateBox in toDissasociate)
                {
                    associatedUIProvider.UnassociateUIElementWithBox(child, toDissasociateBox);
                }

                // An element with no remaining boxes is orphaned. It is taken off the canvas and
                // returned to the pool below.
                if (associatedUIProvider.HasAssociatedLayoutBoxes(child) == false)
                {
                    toRemove.Add(child);
                }
            }

            foreach (var obsoleteElement in toRemove)
            {
                // Removal comes before release so a pooled element is never still parented to this
                // canvas when it is handed out again.
                this.RemoveChild(obsoleteElement);
                this.ReleaseUIElement(obsoleteElement);
            }

            // This is a bug fix for some odd cases where the 
            // invalidation of the layout has caused a cell layout box
            // to be displayed incorrectly in tbhe UI. For example
            // a removed cell layout box may be added to the visuals on every layout
            // and remain there for ever. These are go for sure.
            List<LayoutBox> oldElements = new List<LayoutBox>();
            // This sweeps addedBoxes independently of the elements, so a box that went out of view
            // or was removed without an element pointing at it is still forgotten. It is collected
            // first because the set cannot be modified while enumerating it.
            foreach (var addedBox in this.addedBoxes)
            {
                bool shouldRemove = addedBox.IsRemoved
                                  || !this.CurrentUpdateContext.ViewPort.IntersectsWith(addedBox.BoundingRectangle);
                if (shouldRemove == false)
                {
                    continue;
                }

                oldElements.Add(addedBox);
            }

            foreach (var box in oldElements)
            {
                this.RemoveCellLayoutToUI(box);
            }
            int addedCount = 0;
            foreach (var box in this.ProvidersEnumerable)
            {
                var provider = this.GetAssociatedUIProvider(box);
                // Each box gets elements at most once while it stays in addedBoxes. Boxes detached
                // above fail this check and are recreated here.
                if (this.IsLayoutBoxAddedToUI(box) == false)
                {
                    var newElements = provider.CreateUIElements(box, this.CurrentUpdateContext.ObjectPool);
                    foreach (var element in newElements)
                    {
                        // A provider may return an element that is already on the canvas, for
                        // example one shared by several cells of the same table. It is then only
                        // associated again, not added twice.
                        if (!this.IsUIElementAddedToUI(element))
                        {
                            this.AddChild(element);
                            ++addedCount;
                        }
                       
                        provider.AssociateUIElementWithBox(element, box);
                    }
                    this.AddLayoutBoxToUI(box);
                }
            }

            // This is a bug fix for some odd cases where the 
            // invalidation of the layout has caused a table layout box
            // to be displayed incorrectly.
            foreach (var provider in borderProviders.ToList())
            {
                if (!this.CurrentUpdateContext.ViewPort.IntersectsWith(provider.AssociatedTableLayoutBox.BoundingRectangle) ||
                    provider.AssociatedTableLayoutBox.IsRemoved)
                {
                    borderProviders.Remove(provider);
                    this.UIRegistry.ReleaseUIProvider<TableBordersUIProvider>(provider.AssociatedTableLayoutBox);
                }
            }
        }

        bool IsUIElementAddedToUI(TableBorderUIElement element)
        {
            return container.Children.Contains(element);
        }

        bool IsLayoutBoxAddedToUI(LayoutBox box)
        {
            return this.addedBoxes.Contains(box);
        }

        void AddLayoutBoxToUI(LayoutBox box)
        {
            this.addedBoxes.Add(box);
        }

        void RemoveCellLayoutToUI(LayoutBox box)
        {
            this.addedBoxes.Remove(box);
        }

        TableBordersUIProvider GetAssociatedUIProvider(LayoutBox box)
        {
            TableLayoutBox tableLayoutBox = box as TableLayoutBox;
            if (tableLayoutBox == null)
            {
                // A cell box is expected two levels below its table, with a row in between. Any
                // other shape falls through to the exception.
                tableLayoutBox = box.Parent.Parent as TableLayoutBox;
            }

            if (tableLayoutBox == null)
            {
                throw new ArgumentException("Unexpected type: " + box.GetType().Name);
            }

            TableBordersUIProvider provider = this.UIRegistry.GetUIProvider<TableBordersUIProvider>(tableLayoutBox);

            // Only providers created here are tracked in borderProviders, so this layer releases
            // exactly the providers it registered.
            if (provider == null)
            {
                provider = new TableBordersUIProvider(tableLayoutBox);
                this.UIRegistry.RegisterUIProvider<TableBordersUIProvider>(tableLayoutBox, provider);
                borderProviders.Add(provider);
            }

            return provider;
        }

        /// <summary>
        /// Arranges the visual children of the layer.
        /// </summary>
        public void ArrangeChildren()
        {
            foreach (TableBorderUIElement borderUIElement in this.container.Children)
            {
                var uiProvider = borderUIElement.GetAssociatedTableBordersUIProvider();
                // The elements are repositioned against the current view offset on every arrange,
                // so they follow scrolling without being recreated.
                uiProvider.UpdateUIElement(borderUIElement, this.CurrentUpdateContext.ViewOffset);
            }
            this.InvalidateChildContainerLayout();
        }

        void InvalidateChildContainerLayout()
        {
        }

        /// <summary>
        /// Adds a child.
        /// </summary>
        /// <param name="uiElement">The UI element, which should be added.</param>
        public void AddChild(TableBorderUIElement uiElement)
        {
            // A pooled element may still be parented to another panel, and WPF throws if an
            // element with a parent is added to a second panel. When that panel belongs to a
            // BordersUILayer, its RemoveChild is used; otherwise it is removed directly.
            var panel = VisualTreeHelper.GetParent(uiElement) as Panel;
            if (panel != null)
            {
                bool removedFromLayer = false;
                var parentLayer = panel.Tag as BordersUILayer;
                if (parentLayer != null)
                {
                    parentLayer.RemoveChild(uiElement);
                    removedFromLayer = true;
                }

                if (!removedFromLayer)
                {
                    panel.Children.Remove(uiElement);
                }
            }

            this.container.Children.Add(uiElement);
        }

        /// <summary>
        /// Clears all children.
        /// </summary>
        public void ClearChildren()
        {
            // Every element is unassociated and returned to the pool before the collection is
            // cleared. The providers are then released and both sets emptied, so the next update
            // starts from nothing.
            foreach (TableBorderUIElement child in this.container.Children)
            {
                var provider = child.GetAssociatedTableBordersUIProvider();
                provider.UnassociateUIElementWithAllBoxes(child);
                provider.ReleaseUIElement(child, this.CurrentUpdateContext.ObjectPool);
            }

            foreach (TableBordersUIProvider provider in borderProviders)
            {
                this.UIRegistry.ReleaseUIProvider<TableBordersUIProvider>(provider.AssociatedTableLayoutBox);
            }
            borderProviders.Clear();
            this.container.Children.Clear();
            addedBoxes.Clear();
        }

        /// <summary>
        /// Removes the child from the UI.
        /// </summary>
        /// <param name="existingElement">The existing element.</param>
        public void RemoveChild(TableBorderUIElement existingElement)
        {
            this.container.Children.Remove(existingElement);
        }

        /// <summary>
        /// Releases the UI element.
        /// </summary>
        /// <param name="existingElement">The existing element.</param>
        void ReleaseUIElement(TableBorderUIElement existingElement)
        {
            TableBordersUIProvider uiProvider = existingElement.GetAssociatedTableBordersUIProvider();
            uiProvider.ReleaseUIElement(existingElement, this.CurrentUpdateContext.ObjectPool);
        }

        /// <summary>
        /// Gets the layer UI element.
        /// </summary>
        /// <returns><see cref="System.Windows.UIElement"/>.</returns>
        public UIElement GetLayerUIElement()
        {
            return this.container;
        }

        #region IUILayer
        void IUILayer.DoOnPresentationChanged()
        {
        }

        #endregion

        #endregion
    }
}
