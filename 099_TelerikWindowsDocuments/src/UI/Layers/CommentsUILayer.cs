/*
 * Keeps the comment balloons for the page of the current section inside a canvas that sits above a
 * comments pane, and adds and removes them as the view moves. UpdateViewPort with a context stores
 * that context, records whether the offset or viewport changed, and runs UpdateUI. UpdateUI drops
 * elements and registered boxes that no longer belong to the current section, measures the pane
 * layout and creates elements for newly visible comment start or end marker boxes through their
 * providers. It then refreshes every element, and ArrangeChildren later places the pane and the
 * elements. The addedBoxes set, the container's children and the object pool carry state between
 * calls. A context and a pool must have been supplied before UpdateUI, ArrangeChildren or element
 * removal run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Annotations;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// Represents a layer, displaying the comments tha are associetd with it.
    /// </summary>
    public class CommentsUILayer : IUILayer
    {
        /// <summary>
        /// Root element returned by GetLayerUIElement. The comments pane is added before the
        /// container, so the balloons in the container are drawn above the pane.
        /// </summary>
        private readonly Canvas content;

        /// <summary>
        /// Represents the panel that all of the comments/RichTextBox elements are added to.
        /// </summary>
        private readonly Canvas container;
        /// <summary>
        /// Background pane for the comments. UpdateUI sets its visibility, width and height, and
        /// ArrangeChildren sets its left position.
        /// </summary>
        private readonly CommentsPane commentsPane;
        /// <summary>
        /// Measured on every UpdateUI with the leaf boxes of the page, then handed to the providers
        /// when they check, update and arrange elements. It is invalidated on presentation changes
        /// and on ClearChildren.
        /// </summary>
        private readonly CommentsPaneLayout commentsPaneLayout;
        /// <summary>
        /// Assigned only by the three-argument UpdateViewPort. Removed elements are released back
        /// to this pool, so removal assumes that call has already run.
        /// </summary>
        private ObjectPool objectPool;
        private RectangleF viewPort;
        /// <summary>
        /// Boxes that already have UI elements. Boxes in this set are skipped when elements are
        /// created, and an entry is dropped once its box is hidden, removed or outside the current
        /// section.
        /// </summary>
        private HashSet<LayoutBox> addedBoxes;
        private readonly IUILayerContainer pagePresenter;
        /// <summary>
        /// This flag and viewportChanged are true only for the UpdateUI run that followed a change,
        /// and are reset right after it.
        /// </summary>
        private bool viewOffsetChanged;
        private bool viewportChanged;
        private UILayerUpdateContext currentUpdateContext;
        /// <summary>
        /// Starts at the (-1, -1) sentinel, which ViewOffset treats as "no offset supplied yet".
        /// </summary>
        private PointF viewOffset = InitialViewPoint;

        /// <summary>
        /// Gets the name of the layer.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return DefaultUILayers.CommentsLayer;
            }
        }

        /// <summary>
        /// Determines whether the layer should update when the interface isn't invalidated after the layout.
        /// </summary>
        public virtual bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the layer should clip its content.
        /// </summary>
        public virtual bool ShouldClip
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets and sets whether the hit test is visible for this layer.
        /// </summary>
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
        /// Gets a value indicating whether the new offset value is different from the previous one.
        /// It is set to false after the update of the layer.
        /// </summary>
        protected bool ViewOffsetChanged
        {
            get
            {
                return this.viewOffsetChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the new viewport value is different.
        /// It is set to false after the update of the layer.
        /// </summary>
        protected bool ViewportChanged
        {
            get
            {
                return this.viewportChanged;
            }
        }

        /// <summary>
        /// Gets whether the provider UI elements based on the command boxes.
        /// </summary>
        public virtual IEnumerable<AnnotationMarkerLayoutBox> ProvidersEnumerable
        {
            get
            {
                // With no context there is no section or presenter to search, so nothing is
                // yielded.
                if (this.CurrentUpdateContext == null)
                {
                    return Enumerable.Empty<AnnotationMarkerLayoutBox>();
                }

                // A web layout has no pages, so the whole document layout tree is searched.
                // Otherwise only the section boxes on the current page are searched.
                if (this.CurrentUpdateContext.Presenter is DocumentWebLayoutPresenter)
                {
                    return EnumerateCommentBoxes(this.CurrentUpdateContext.Presenter.Owner.Document.DocumentLayoutBox);
                }

                return EnumerateCommentBoxesOnPage(this.CurrentUpdateContext.CurrentSectionBox);
            }
        }

        /// <summary>
        /// Gets the object pool.
        /// </summary>
        protected ObjectPool ObjectPool
        {
            get
            {
                return this.objectPool;
            }
        }

        /// <summary>
        /// Gets the view offset (for the RichTextBox with comment balloons, it's the control left corner, converted in the document coordinates).
        /// </summary>
        public PointF ViewOffset
        {
            get
            {
                // Until an offset other than (-1, -1) arrives, the viewport location stands in for
                // it. A real offset of exactly (-1, -1) also falls back this way.
                if (this.viewOffset == InitialViewPoint)
                {
                    return this.ViewPort.Location;
                }

                return this.viewOffset;
            }
        }

        /// <summary>
        /// Gets the view port.
        /// </summary>
        protected RectangleF ViewPort
        {
            get
            {
                return this.viewPort;
            }
        }

        /// <summary>
        /// Gets the current update context.
        /// </summary>
        public UILayerUpdateContext CurrentUpdateContext
        {
            get
            {
                return this.currentUpdateContext;
            }

            private set
            {
                this.currentUpdateContext = value;
            }
        }

        /// <summary>
        /// Static, so it is initialized before any instance field initializer reads it, even though
        /// it is declared after them.
        /// </summary>
        private static PointF InitialViewPoint = new PointF(-1, -1);

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentsUILayer" /> class.
        /// </summary>
        /// <param name="pagePresenter">Thepage presenter.</param>
        public CommentsUILayer(IUILayerContainer pagePresenter)
        {
            this.container = new Canvas();
            this.addedBoxes = new HashSet<LayoutBox>();

            this.commentsPane = new CommentsPane();

            this.content = new Canvas();
            this.content.Children.Add(this.commentsPane);
            this.content.Children.Add(this.container);
            // Uses the virtual Name, so an override in a derived class supplies the automation id
            // here.
            AutomationProperties.SetAutomationId(this.content, this.Name);
            this.pagePresenter = pagePresenter;
            // Only the balloon container gets the text cursor. The pane keeps its own cursor.
            this.container.Cursor = System.Windows.Input.Cursors.IBeam;

            this.commentsPaneLayout = new CommentsPaneLayout();
        }

        /// <summary>
        /// Updates the layer when the editor get format provider or when the presentation changes.
        /// </summary>
        public void DoOnPresentationChanged()
        {
            // Forces the pane layout and each balloon's editor to lay out again on the next pass.
            // Children that are not CommentBalloon instances, or that have no rich text box, are
            // skipped.
            this.commentsPaneLayout.InvalidateMeasure();
            foreach (object child in this.container.Children)
            {
                CommentBalloon commentBalloon = child as CommentBalloon;
                if (commentBalloon != null && commentBalloon.CommentRichTextBox != null)
                {
                    commentBalloon.CommentRichTextBox.InvalidateEditorLayout();
                }
            }
        }

        /// <summary>
        /// Updates the view port.
        /// </summary>
        /// <param name="context">The update context.</param>
        public void UpdateViewPort(UILayerUpdateContext context)
        {
            // Stored first because UpdateUI and ProvidersEnumerable read the context.
            this.CurrentUpdateContext = context;
            this.UpdateViewPort(context.ViewOffset, context.ViewPort, context.ObjectPool);
        }

        /// <summary>
        /// Updates the view port.
        /// </summary>
        /// <param name="viewOffset">The view offset (for the <see cref="RichTextBox"/> with comment balloons, it's the control left corner, converted in the document coordinates).</param>
        /// <param name="viewPort">The view port.</param>
        /// <param name="uiElementPool">The object pool.</param>
        public void UpdateViewPort(PointF viewOffset, RectangleF viewPort, ObjectPool uiElementPool)
        {
            // The change flag is raised only when the value actually differs, so an unchanged
            // offset leaves viewOffsetChanged false.
            if (this.viewOffset != viewOffset)
            {
                this.viewOffsetChanged = true;
                this.viewOffset = viewOffset;
            }

            // Replaced on every call, even when the offset is unchanged.
            this.objectPool = uiElementPool;
            this.UpdateViewPort(viewPort);
        }

        /// <summary>
        /// Updates the view port.
        /// </summary>
        /// <param name="viewPort">The view port.</param>
        public void UpdateViewPort(RectangleF viewPort)
        {
            // An infinite size skips the whole update. An offset stored by the caller just before
            // this keeps its changed flag set until the next successful update.
            if (double.IsInfinity(viewPort.Width) || double.IsInfinity(viewPort.Height))
            {
                return;
            }

            if (this.viewPort != viewPort)
            {
                this.viewportChanged = true;
                this.viewPort = viewPort;
            }

            // Overrides of UpdateUI can read ViewportChanged and ViewOffsetChanged only during
            // this call, because both are cleared right after it.
            this.UpdateUI();
            this.viewportChanged = false;
            this.viewOffsetChanged = false;
        }

        /// <summary>
        /// Flattens container boxes depth first and yields every non-container descendant, of any
        /// box type.
        /// </summary>
        private static IEnumerable<LayoutBox> EnumerateAnnotationMarkerBoxes(LayoutBox topBox)
        {
            foreach (LayoutBox childBox in topBox.ChildLayoutBoxes)
            {
                if (childBox.IsContainerBox)
                {
                    foreach (LayoutBox commentBoxChild in EnumerateAnnotationMarkerBoxes(childBox))
                    {
                        yield return commentBoxChild;
                    }
                }
                else
                {
                    yield return childBox;
                }
            }
        }

        /// <summary>
        /// Updates the UI of the current LayoutBox.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor will affect performance.")]
        protected virtual void UpdateUI()
        {
            List<FrameworkElement> elementsToRemove = new List<FrameworkElement>();
            // Outside paged mode the pane uses a uniform margin of 10 and a right margin of 0. In
            // paged mode it uses the section's page margin.
            float sectionPageMarginRight = 0f;
            SectionLayoutBox sectionBox = this.GetCurrentSectionBox();
            Padding sectionPageMargin = new Padding(10);
            DocumentLayoutMode layoutMode = sectionBox.AssociatedSection.GetRootDocument().LayoutMode;
            if (layoutMode == DocumentLayoutMode.Paged)
            {
                sectionPageMargin = sectionBox.AssociatedSection.PageMargin;
                sectionPageMarginRight = sectionPageMargin.Right;
            }

            // The pane is at least CommentPaneMinWidth wide. For example, a right margin of 96
            // with a minimum of 250 gives 250. In web mode the width is always the minimum.
            float paneWidth = (float)Math.Max(sectionPageMarginRight, this.pagePresenter.Owner.CommentPaneMinWidth);

            // When comments are hidden, every element and box is removed below and the method
            // returns before creating anything.
            bool hideComments = !this.pagePresenter.Owner.ShowComments;
            this.commentsPane.Visibility = hideComments ? Visibility.Collapsed : Visibility.Visible;
            this.commentsPane.Width = paneWidth;
            this.commentsPane.Height = Math.Max(0, sectionBox.AssociatedSection.ActualPageSize.Height);

            // Elements are first collected into a list, because removing them from Children while
            // enumerating it would invalidate the enumeration.
            foreach (FrameworkElement child in this.container.Children)
            {
                AnnotationMarkerLayoutBox commentBox = CommentUIProviderBase.GetAssociatedLayoutBox(child);
                // An element goes when its box is marked removed or when its nearest ancestor
                // section is a different object than the current section box.
                bool shouldRemove = commentBox.IsRemoved || this.GetBoxSection(commentBox) != sectionBox;
                if (hideComments || shouldRemove)
                {
                    elementsToRemove.Add(child);
                }
            }

            foreach (FrameworkElement element in elementsToRemove)
            {
                // RemoveChild lets the provider unassociate the element before the element is
                // handed back to the pool.
                this.RemoveChild(element);
                this.ReleaseUIElement(element);
            }

            SectionLayoutBox currentSectionBox = this.GetCurrentSectionBox();
            if (!hideComments)
            {
                // For example, in paged mode a page height of 1056 with top and bottom margins of
                // 96 gives 864.
                float availableCommentHeight = 
                    this.GetAvailbleCommentHeight(sectionBox, sectionPageMargin);
                // Measures the pane from all leaf boxes of the section boxes on the page. The
                // width is the pane width less 10, and the origin is the current section's control
                // rectangle.
                this.commentsPaneLayout.Measure(
                    currentSectionBox.GetSectionBoxesOnCurrentPage(true).SelectMany(sectionBoxOnPage => EnumerateAnnotationMarkerBoxes(sectionBoxOnPage)),
                    new SizeF(paneWidth - 10f, availableCommentHeight),
                    this.CurrentUpdateContext.CurrentSectionBox.ControlBoundingRectangle.Location,
                    sectionPageMargin,
                    this.pagePresenter.Owner.CommentTemplateContentMargin);
            }

            // Registrations are pruned with the same rules as the elements, so a pruned box gets
            // new UI once it qualifies again.
            List<LayoutBox> boxesToRemove = new List<LayoutBox>();

            foreach (LayoutBox commentBox in this.addedBoxes)
            {
                if (commentBox is AnnotationMarkerLayoutBox)
                {
                    if (hideComments || commentBox.IsRemoved || this.GetBoxSection(commentBox) != currentSectionBox)
                    {
                        boxesToRemove.Add(commentBox);
                    }
                }
            }

            foreach (LayoutBox commentBox in boxesToRemove)
            {
                this.UnregisterBoxFromUI(commentBox);
            }

            if (hideComments)
            {
                return;
            }

            int numOfCommentBoxesAddedToUI = 0;
            foreach (LayoutBox commentBox in this.ProvidersEnumerable)
            {
                // Boxes that already have UI are skipped here. Their elements are still refreshed
                // in the final loop.
                if (this.IsLayoutBoxAddedToUI(commentBox))
                {
                    continue;
                }

                AnnotationMarkerLayoutBox globalCommentBox = commentBox as AnnotationMarkerLayoutBox;
                if (globalCommentBox == null)
                {
                    continue;
                }

                // The provider depends on the marker type. The enumeration yields only start and
                // end markers, so a provider is found.
                CommentUIProviderBase commentUIProviderBase = GetCommentUIProvider(globalCommentBox);
                // Boxes outside the viewport are not registered, so they are checked again on
                // every update until they become visible.
                bool hasVisibleElements = commentUIProviderBase.HasVisibleElements(
                    this.commentsPaneLayout,
                    globalCommentBox,
                    globalCommentBox.GetCurrentSectionBox(),
                    this.ViewPort,
                    this.ViewOffset);
                if (!hasVisibleElements)
                {
                    continue;
                }

                // The provider may return elements that are already children. Only new ones are
                // added, but every one is associated with the box.
                IEnumerable<FrameworkElement> childrenToAdd = commentUIProviderBase.CreateUIElements(this.pagePresenter, globalCommentBox, this.objectPool, this.ViewPort);
                foreach (FrameworkElement child in childrenToAdd)
                {
                    if (!this.IsUIElementAddedToUI(child))
                    {
                        this.AddChild(child);
                        numOfCommentBoxesAddedToUI++;
                    }

                    commentUIProviderBase.AssociateUIElementWithBox(child, globalCommentBox);
                }

                // Registered after its elements exist, so later updates skip creating UI for this
                // box.
                this.RegisterLayoutBoxToUI(commentBox);
            }

            // Every child, old or new, is updated each pass with the fresh pane layout and the
            // current view offset.
            foreach (FrameworkElement element in this.container.Children)
            {
                AnnotationMarkerLayoutBox commentBox = CommentUIProviderBase.GetAssociatedLayoutBox(element);
                CommentUIProviderBase provider = GetCommentUIProvider(commentBox);
                provider.UpdateUIElement(
                    this.pagePresenter, 
                    this.commentsPaneLayout,
                    element,
                    commentBox,
                    commentBox.GetCurrentSectionBox(),
                    this.ViewOffset);
            }
        }

        private float GetAvailbleCommentHeight(SectionLayoutBox sectionBox, Padding sectionPageMargin)
        {
            float availableCommentHeight;
            // Web layout: the larger of the viewport height and the section height, less the
            // vertical margin. Paged layout: the page height less the vertical margin.
            if (this.CurrentUpdateContext.Presenter is DocumentWebLayoutPresenter)
            {
                availableCommentHeight = Math.Max(this.CurrentUpdateContext.ViewPort.Height, sectionBox.BoundingRectangle.Height);
                availableCommentHeight -= sectionPageMargin.Vertical;
            }
            else
            {
                availableCommentHeight =
                            sectionBox.AssociatedSection.ActualPageSize.Height - sectionPageMargin.Vertical;
            }

            return availableCommentHeight;
        }

        private SectionLayoutBox GetCurrentSectionBox()
        {
            // Callers in UpdateUI and ArrangeChildren use the result without a null check, so they
            // need a context.
            if (this.CurrentUpdateContext == null)
            {
                return null;
            }

            return this.CurrentUpdateContext.CurrentSectionBox;
        }

        /// <summary>
        /// Walks up from the box's parent, not the box itself, to the nearest SectionLayoutBox. It
        /// returns null when no ancestor is a section.
        /// </summary>
        private SectionLayoutBox GetBoxSection(LayoutBox box)
        {
            LayoutBox parent = box.Parent;
            while (parent != null && parent as SectionLayoutBox == null)
            {
                parent = parent.Parent;
            }

            return parent as SectionLayoutBox;
        }

        private bool IsUIElementAddedToUI(UIElement element)
        {
            // Contains scans the children linearly.
            return this.container.Children.Contains(element);
        }

        private bool IsLayoutBoxAddedToUI(LayoutBox box)
        {
            return this.addedBoxes.Contains(box);
        }

        private void RegisterLayoutBoxToUI(LayoutBox box)
        {
            this.addedBoxes.Add(box);
        }

        private void UnregisterBoxFromUI(LayoutBox box)
        {
            this.addedBoxes.Remove(box);
        }

        /// <summary>
        /// Positions the child elements of the layer after the measure.
        /// </summary>
        public void ArrangeChildren()
        {
            SectionLayoutBox sectionLayoutBox = this.GetCurrentSectionBox();

            // The comments pane must be shown on each page
            foreach (SectionLayoutBox sectionBoxOnPage in sectionLayoutBox.GetSectionBoxesOnCurrentPage(true))
            {
                double paneRightOffset;
                if (pagePresenter.Owner.Document.LayoutMode == DocumentLayoutMode.Paged)
                {
                    paneRightOffset = sectionBoxOnPage.AssociatedSection.PageMargin.Right;
                }
                else
                {
                    paneRightOffset = 0d;
                }

                // For example, with a section right edge of 816, a right margin of 96 and an
                // offset X of 0, the pane's left is 720. In web mode the margin term is 0.
                Canvas.SetLeft(this.commentsPane, sectionBoxOnPage.ControlBoundingRectangle.Right - paneRightOffset - this.ViewOffset.X);
                foreach (FrameworkElement element in this.container.Children)
                {
                    AnnotationMarkerLayoutBox commentBox = CommentUIProviderBase.GetAssociatedLayoutBox(element);
                    // Children without an associated box are skipped.
                    if (commentBox != null)
                    {
                        CommentUIProviderBase provider = GetCommentUIProvider(commentBox);
                        provider.ArrangeUIElement(
                            this.pagePresenter,
                            this.commentsPaneLayout,
                            element,
                            commentBox,
                            commentBox.GetCurrentSectionBox(),
                            this.ViewOffset);
                    }
                }
            }

            this.InvalidateChildContainerLayout();
        }

        private void InvalidateChildContainerLayout()
        {
        }

        /// <summary>
        /// Adds the specified child to the layer.
        /// </summary>
        /// <param name="uiElement">The UI element to add.</param>
        public void AddChild(FrameworkElement uiElement)
        {
            // An element can have only one visual parent, so any existing panel parent gives it up
            // first.
            Panel oldParentPanel = VisualTreeHelper.GetParent(uiElement) as Panel;
            if (oldParentPanel != null)
            {
                bool wasAdded = false;
                CommentsUILayer layer = oldParentPanel.Tag as CommentsUILayer;
                // When the old panel is tagged with a comments layer, removal goes through that
                // layer so its provider unassociates the element. Otherwise the element is removed
                // from the panel directly.
                if (layer != null)
                {
                    layer.RemoveChild(uiElement);
                    wasAdded = true;
                }

                if (!wasAdded)
                {
                    oldParentPanel.Children.Remove(uiElement);
                }
            }
            
            this.container.Children.Add(uiElement);
        }

        /// <summary>
        /// Clears the layer's children and all the layout boxes
        /// that belongs to document.
        /// </summary>
        public void ClearChildren()
        {
            // Each child is unregistered and pooled while the collection is left intact. All
            // children and box registrations are then cleared at once.
            foreach (FrameworkElement element in this.container.Children)
            {
                this.UnregisterChildUIElement(element);
                this.ReleaseUIElement(element);
            }

            this.container.Children.Clear();
            this.addedBoxes.Clear();
            // Forces the pane to be measured again, since no boxes remain registered.
            this.commentsPaneLayout.InvalidateMeasure();
        }

        /// <summary>
        /// Removes the specified child from the layer.
        /// </summary>
        /// <param name="existingElement">The existing element that should be removed.</param>
        public void RemoveChild(FrameworkElement existingElement)
        {
            // The provider is notified while the element is still a child. Only then is the
            // element taken out of the container.
            this.UnregisterChildUIElement(existingElement);
            this.container.Children.Remove(existingElement);
        }

        /// <summary>
        /// Unregisters the child of the layer. This is a place where all the related information about the child should be removed.
        /// </summary>
        /// <param name="existingElement">The existing element to be unregistered.</param>
        public void UnregisterChildUIElement(FrameworkElement existingElement)
        {
            // The provider is null when the element has no box or its marker is neither a comment
            // start nor a comment end. In that case nothing is unassociated.
            AnnotationMarkerLayoutBox box = CommentUIProviderBase.GetAssociatedLayoutBox(existingElement);
            CommentUIProviderBase provider = GetCommentUIProvider(box);
            if (provider != null)
            {
                provider.UnassociateUIElementWithBox(existingElement);
                provider.ElementRemovingFromUI(existingElement);
            }
        }

        private void ReleaseUIElement(FrameworkElement existingElement)
        {
            // Requires the pool from a previous three-argument UpdateViewPort.
            this.objectPool.ReleaseObject(existingElement);
        }

        /// <summary>
        /// Returns the UI element that represents the layer.
        /// </summary>
        /// <returns>The <see cref="UIElement"/> instance.</returns>
        public UIElement GetLayerUIElement()
        {
            // This returns the root canvas that holds both the pane and the balloon container.
            return this.content;
        }

        private static IEnumerable<AnnotationMarkerLayoutBox> EnumerateCommentBoxes(LayoutBox parentBox)
        {
            // Pre-order traversal: the box itself is yielded when it is a comment start or end
            // marker, and then its children are searched.
            AnnotationMarkerLayoutBox commentBox = parentBox as AnnotationMarkerLayoutBox;
            if (GetCommentUIProvider(commentBox) != null)
            {
                yield return commentBox;
            }

            if (parentBox.IsContainerBox)
            {
                foreach (LayoutElement child in parentBox.Children)
                {
                    // The children of a container box are cast to LayoutBox, so each of them must
                    // be one.
                    LayoutBox childBox = (LayoutBox)child;
                    foreach (AnnotationMarkerLayoutBox childLayoutBox in EnumerateCommentBoxes(childBox))
                    {
                        yield return childLayoutBox;
                    }
                }
            }
        }

        /// <summary>
        /// Enumerates the command boxes from the current section box.
        /// </summary>
        /// <param name="currentSectionBox">The current section box.</param>
        /// <returns>An enumeration of the comment boxes.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "This int is in another context and should not be confused with CLR type.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor will affect performance.")]
        private static IEnumerable<AnnotationMarkerLayoutBox> EnumerateCommentBoxesOnPage(SectionLayoutBox currentSectionBox)
        {
            // Flattens the comment marker boxes of every section box on the current page,
            // including the current one.
            return currentSectionBox.GetSectionBoxesOnCurrentPage(true).SelectMany(s => EnumerateCommentBoxes(s));
        }

        private static CommentUIProviderBase GetCommentUIProvider(AnnotationMarkerLayoutBox box)
        {
            if (box == null)
            {
                return null;
            }

            CommentUIProviderBase provider = null;
            // Start and end markers each map to their own shared provider instance. Any other
            // marker type gets null, so callers skip it.
            if (box.AssociatedAnnotationMarker as CommentRangeStart != null)
            {
                provider = CommentStartUIProvider.Instance;
            }
            else if (box.AssociatedAnnotationMarker as CommentRangeEnd != null)
            {
                provider = CommentEndUIProvider.Instance;
            }

            return provider;
        }
    }
}
